/*
 * Adds search-and-edit, formatting and decoding operations to the SB character buffer, whose live
 * text is the first _size chars of _items. The single-match Remove and Replace methods pin _items
 * and the pattern, find a match with TxtComp.IndexOf over a window, and pass the absolute index to
 * RemoveRange or ReplaceRange. The RemoveAll methods compact a window in place with TxtComp.Remove
 * and then correct _size. The stream and byte-pointer methods size the input through a CodePage,
 * make room with EnsureAppend or Reserve before pinning, decode straight into _items, and then
 * trim any reserved slots the decoder left unfilled.
 */
using System;
using System.IO;
using LorviTro.Mem;
using LorviTro.Lit;

namespace LorviTro.Txt
{
	public sealed partial class SB
	{
		// REMOVE OF
		public unsafe int RemoveLastOf(string str, int startIndex, Ordinal comp)
		{
			// startIndex equal to _size is accepted; it gives an empty window, which the next
			// check turns into -1.
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			// The window runs from startIndex to the end of the text; e.g. _size 10 and startIndex
			// 4 give 6 chars.
			int size1 = _size - startIndex;
			int size2;

			// A window that is empty or shorter than the pattern cannot hold a match, so -1 is
			// returned before anything is pinned. size2 is assigned inside the condition and is
			// only read when the left operand is false.
			if (size1 == 0 || size1 < (size2 = str.Length))
				return -1;

			fixed (char* p1 = this._items, p2 = str)
			{
				// This differs from the RemoveOf overloads only in passing true as the last
				// IndexOf argument. The index it returns is relative to p1 + startIndex.
				int i = TxtComp.IndexOf(p1 + startIndex, size1, p2, size2, false, comp, true);

				// The relative index is shifted to an absolute one before removal, and that
				// absolute value is also returned; e.g. startIndex 4 and relative 2 remove at
				// index 6 and return 6.
				if (i != -1)
					RemoveRange(i = i + startIndex, size2);

				return i;
			}
		}
		/// <summary>
		/// Works like the overload above, but the window is exactly count chars at startIndex, so
		/// text after startIndex + count is never searched.
		/// </summary>
		public unsafe int RemoveLastOf(string str, int startIndex, int count, Ordinal comp)
		{
			// startIndex + count may equal _size, which lets the window reach the end of the text.
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int size2;

			// A zero count, or a count shorter than the pattern, returns -1 and leaves the buffer
			// untouched.
			if (count == 0 || count < (size2 = str.Length))
				return -1;

			fixed (char* p1 = this._items, p2 = str)
			{
				int i = TxtComp.IndexOf(p1 + startIndex, count, p2, size2, false, comp, true);

				if (i != -1)
					RemoveRange(i = i + startIndex, size2);

				return i;
			}
		}
		/// <summary>
		/// Searches the whole text; no offset is added to the result because the window starts at
		/// index 0.
		/// </summary>
		public unsafe int RemoveOf(string str, Ordinal comp)
		{
			int size2;

			if (_size == 0 || _size < (size2 = str.Length))
				return -1;

			fixed (char* p1 = this._items, p2 = str)
			{
				// The false final argument is the only difference from the search in the LastOf
				// variants.
				int i = TxtComp.IndexOf(p1, _size, p2, size2, false, comp, false);

				if (i != -1)
					RemoveRange(i, size2);

				return i;
			}
		}
		/// <summary>
		/// The window runs from startIndex to the end of the text. Returns the absolute index of
		/// the removed match, or -1.
		/// </summary>
		public unsafe int RemoveOf(string str, int startIndex, Ordinal comp)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int size1 = _size - startIndex;
			int size2;

			if (size1 == 0 || size1 < (size2 = str.Length))
				return -1;

			fixed (char* p1 = this._items, p2 = str)
			{
				int i = TxtComp.IndexOf(p1 + startIndex, size1, p2, size2, false, comp, false);

				if (i != -1)
					RemoveRange(i = i + startIndex, size2);

				return i;
			}
		}
		/// <summary>
		/// IndexOf is given only count chars, so a match must lie wholly inside the window at
		/// startIndex.
		/// </summary>
		public unsafe int RemoveOf(string str, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int size2;

			if (count == 0 || count < (size2 = str.Length))
				return -1;

			fixed (char* p1 = this._items, p2 = str)
			{
				int i = TxtComp.IndexOf(p1 + startIndex, count, p2, size2, false, comp, false);

				if (i != -1)
					RemoveRange(i = i + startIndex, size2);

				return i;
			}
		}

		// REPLACE OF
		public unsafe int ReplaceLastOf(string f, string r, Ordinal comp)
		{
			int size2;

			if (_size == 0 || _size < (size2 = f.Length))
				return -1;

			fixed (char* p1 = this._items, p2 = f)
			{
				// The index is already absolute because the search starts at p1. ReplaceRange then
				// swaps the size2 matched chars for r, and r may differ in length from f.
				int i = TxtComp.IndexOf(p1, this._size, p2, size2, false, comp, true);

				if (i != -1)
					this.ReplaceRange(i, size2, r);

				return i;
			}
		}
		/// <summary>
		/// Limits ReplaceLastOf to the chars from startIndex to the end. Returns the absolute index
		/// where r was written, or -1.
		/// </summary>
		public unsafe int ReplaceLastOf(string f, string r, int startIndex, Ordinal comp)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int size1 = _size - startIndex;
			int size2;

			if (size1 == 0 || size1 < (size2 = f.Length))
				return -1;

			fixed (char* p1 = this._items, p2 = f)
			{
				int i = TxtComp.IndexOf(p1 + startIndex, size1, p2, size2, false, comp, true);

				// The index is made absolute before ReplaceRange is called, because the search
				// pointer was offset by startIndex.
				if (i != -1)
					this.ReplaceRange(i = i + startIndex, size2, r);

				return i;
			}
		}
		/// <summary>
		/// The window is count chars at startIndex; a window shorter than f yields -1.
		/// </summary>
		public unsafe int ReplaceLastOf(string f, string r, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int size2;

			if (count == 0 || count < (size2 = f.Length))
				return -1;

			fixed (char* p1 = this._items, p2 = f)
			{
				int i = TxtComp.IndexOf(p1 + startIndex, count, p2, size2, false, comp, true);

				if (i != -1)
					this.ReplaceRange(i = i + startIndex, size2, r);

				return i;
			}
		}
		/// <summary>
		/// First-match counterpart of ReplaceLastOf(f, r, comp); it differs only in the false
		/// IndexOf flag.
		/// </summary>
		public unsafe int ReplaceOf(string f, string r, Ordinal comp)
		{
			int size2;

			if (_size == 0 || _size < (size2 = f.Length))
				return -1;

			fixed (char* p1 = this._items, p2 = f)
			{
				int i = TxtComp.IndexOf(p1, this._size, p2, size2, false, comp, false);

				if (i != -1)
					this.ReplaceRange(i, size2, r);

				return i;
			}
		}
		/// <summary>
		/// The window runs from startIndex to the end of the text, and the returned index is
		/// absolute.
		/// </summary>
		public unsafe int ReplaceOf(string f, string r, int startIndex, Ordinal comp)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int size1 = _size - startIndex;
			int size2;

			if (size1 == 0 || size1 < (size2 = f.Length))
				return -1;

			fixed (char* p1 = this._items, p2 = f)
			{
				int i = TxtComp.IndexOf(p1 + startIndex, size1, p2, size2, false, comp, false);

				if (i != -1)
					this.ReplaceRange(i = i + startIndex, size2, r);

				return i;
			}
		}
		/// <summary>
		/// The window is count chars at startIndex; a match must fit inside it for r to be written.
		/// </summary>
		public unsafe int ReplaceOf(string f, string r, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int size2;

			if (count == 0 || count < (size2 = f.Length))
				return -1;

			fixed (char* p1 = this._items, p2 = f)
			{
				int i = TxtComp.IndexOf(p1 + startIndex, count, p2, size2, false, comp, false);

				if (i != -1)
					this.ReplaceRange(i = i + startIndex, size2, r);

				return i;
			}
		}

		// STARTWITH & ENDSWITH
		public unsafe bool EndsWith(string str2, Ordinal comp)
		{
			int size2 = str2.Length;

			// A string length is never negative, so this branch is taken only for an empty suffix,
			// and it always reports a match.
			if (size2 < 1)
				return size2 == 0;

			// A suffix longer than the text cannot match.
			if (size2 > _size)
				return false;

			fixed (char* p1 = _items, p2 = str2)
			{
				// Ordinal.Current and Ordinal.Invariant compare through TxtComp.EqualNC, using
				// Texts.TableCurrent or TableCase.Invariant as the table. Every other Ordinal
				// value falls through to an exact char comparison with Comp.Equal.
				switch (comp)
				{
					case Ordinal.Current:
						// The comparison starts at _size - size2, which covers the last size2
						// chars; e.g. _size 10 and a 3-char suffix compare chars 7 to 9.
						return TxtComp.EqualNC(p1 + (_size - size2), p2, false, size2, Texts.TableCurrent);

					case Ordinal.Invariant:
						return TxtComp.EqualNC(p1 + (_size - size2), p2, false, size2, TableCase.Invariant);

					default:
						return Comp.Equal(p1 + (_size - size2), p2, size2);
				}
			}
		}
		/// <summary>
		/// Returns whatever the Equals(string, Ordinal) overload returns for the same two
		/// arguments.
		/// </summary>
		public bool StartsWith(string str2, Ordinal comp)
		{
			return Equals(str2, comp);
		}

		// REMOVE ALL
		public unsafe int RemoveAll(string str, Ordinal comp)
		{
			int size2;

			// An empty buffer, or a pattern longer than the text, removes nothing and reports 0
			// matches.
			if (_size == 0 || _size < (size2 = str.Length))
				return 0;

			fixed (char* p1 = this._items, p2 = str)
			{
				// Source and destination are the same pointer, so Remove compacts the text in
				// place and writes the new length directly into _size. r is the number of removed
				// matches.
				int r = TxtComp.Remove(false, p1, p1, _size, out _size, p2, size2, false, comp);

				return r;
			}
		}
		/// <summary>
		/// The window reaches the end of the text, so no tail has to be moved after compaction.
		/// </summary>
		public unsafe int RemoveAll(string str, int startIndex, Ordinal comp)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int size1 = _size - startIndex;
			int size2;

			if (size1 == 0 || size1 < (size2 = str.Length))
				return 0;

			fixed (char* p1 = this._items, p2 = str)
			{
				char* ptr = p1 + startIndex;
				// The compacted window length that Remove writes back into size1 is not used;
				// _size is reduced from the match count instead.
				int r = TxtComp.Remove(false, ptr, ptr, size1, out size1, p2, size2, false, comp);

				if (r != 0)
					_size -= r * size2;

				return r;
			}
		}
		/// <summary>
		/// Unlike the open-ended overload, the text after the window must be moved down once the
		/// window is compacted.
		/// </summary>
		public unsafe int RemoveAll(string str, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int size2;

			if (count == 0 || count < (size2 = str.Length))
				return 0;

			fixed (char* p1 = this._items, p2 = str)
			{
				char* ptr = p1 + startIndex;
				int end;
				// end receives the compacted length of the window, measured from ptr.
				int r = TxtComp.Remove(false, ptr, ptr, count, out end, p2, size2, false, comp);

				if (r != 0)
				{
					// The _size - (startIndex + count) chars after the window are brought next to
					// the compacted window. For example, startIndex 2, count 10, _size 15 and two
					// 2-char matches give end 6, so 3 chars move from index 12 to index 8.
					General.Copy(ptr + count, ptr + end, _size - (startIndex + count));
					_size -= r * size2;
				}
				return r;
			}
		}

		// REPLACE ALL
		public unsafe int ReplaceAll(string f, string r, Ordinal comp)
		{
			// An empty replacement amounts to removal, so the call is handed to RemoveAll with the
			// same comparison.
			if (r.Length == 0)
				return RemoveAll(f, comp);

			int size2 = f.Length;

			// An empty pattern, or a text shorter than the pattern, produces no replacements.
			if (size2 == 0 || _size < size2)
				return 0;

			// Both strings are pinned and passed with their lengths to the pointer-based
			// ReplaceAll overload, which does the work.
			fixed (char* p1 = f, p2 = r)
				return ReplaceAll(p1, size2, p2, r.Length, comp);
		}
		/// <summary>
		/// The window is taken from startIndex to the end by computing count as _size - startIndex;
		/// e.g. _size 20 and startIndex 5 give count 15.
		/// </summary>
		public int ReplaceAll(string f, string r, int startIndex, Ordinal comp)
		{
			return ReplaceAll(f, r, startIndex, _size - startIndex, comp);
		}
		public unsafe int ReplaceAll(string f, string r, int startIndex, int count, Ordinal comp)
		{
			// An empty replacement delegates to the windowed RemoveAll, which checks startIndex
			// and count.
			if (r.Length == 0)
				return RemoveAll(f, startIndex, count, comp);

			int size2 = f.Length;

			// An empty pattern, or a window shorter than the pattern, makes no replacements.
			if (size2 == 0 || count < size2)
				return 0;

			fixed (char* p1 = f, p2 = r)
				return ReplaceAll(p1, size2, p2, r.Length, startIndex, count, comp);
		}

		// APPEND & INSERT
		public void Append(bool   obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		/// <summary>
		/// Each value-type overload formats with Texts.CulInfoInvariant as the provider rather than
		/// the thread's current culture, then appends the resulting string.
		/// </summary>
		public void Append(byte   obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(sbyte  obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(short  obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(ushort obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(int    obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(uint   obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(long   obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(ulong  obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(float  obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(double obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(decimal obj)		{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(DateTime obj)	{ this.Append(obj.ToString(Texts.CulInfoInvariant)); }

		/// <summary>
		/// A null object appends nothing. Otherwise its parameterless ToString() is used, without
		/// the provider.
		/// </summary>
		public void Append(object obj)
		{
			if (obj != null)
				this.Append(obj.ToString());
		}
		 
		/// <summary>
		/// Formats the same way as the Append overloads and inserts at startIndex; range checking
		/// is left to Insert(int, string).
		/// </summary>
		public void Insert(int startIndex, bool   obj)	{ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, byte   obj)	{ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, sbyte  obj)	{ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, short  obj)	{ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, ushort obj)	{ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, int    obj)	{ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, uint   obj)	{ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, long   obj)	{ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, ulong  obj)	{ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, float  obj)	{ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, double obj)  { this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, decimal obj)	{ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, DateTime obj){ this.Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }

		/// <summary>
		/// A null object inserts nothing, so startIndex is not checked in that case.
		/// </summary>
		public void Insert(int startIndex, object obj)
		{
			if (obj != null)
				this.Insert(startIndex, obj.ToString());
		}



		// APPENDLINE
		public void AppendLine(bool   obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		/// <summary>
		/// Formats exactly like Append and passes the text to AppendLine(string).
		/// </summary>
		public void AppendLine(byte   obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(sbyte  obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(short  obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(ushort obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(int    obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(uint   obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(long   obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(ulong  obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(float  obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(double obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(decimal obj)	{ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(DateTime obj){ this.AppendLine(obj.ToString(Texts.CulInfoInvariant)); }

		/// <summary>
		/// A null object adds nothing, not even a line break, because AppendLine(string) is never
		/// called.
		/// </summary>
		public void AppendLine(object obj)
		{
			if (obj != null)
				this.AppendLine(obj.ToString());
		}
		 
		// INSERTLINE
		public void InsertLine(int startIndex, bool   obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		/// <summary>
		/// Formats like Insert and passes the text to InsertLine(int, string).
		/// </summary>
		public void InsertLine(int startIndex, byte   obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, sbyte  obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, short  obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, ushort obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, int    obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, uint   obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, long   obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, ulong  obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, float  obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, double obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, decimal obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, DateTime obj){ this.InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }

		/// <summary>
		/// A null object inserts nothing, and startIndex is not checked.
		/// </summary>
		public void InsertLine(int startIndex, object obj)
		{
			if (obj != null)
				this.InsertLine(startIndex, obj.ToString());
		}
		 
		/// <summary>
		/// Passes null as the first argument of the three-argument AppendFormat; format and args
		/// are forwarded unchanged.
		/// </summary>
		public void AppendFormat(string format, params object[] args)
		{
			this.AppendFormat(null, format, args);
		}

		// STREAM
		public unsafe int Append(Stream stream, int maxCount, bool close, CodePage codePage, bool detectSign)
		{
			// With detectSign, codePage is replaced by one built from the stream and the given
			// code page before anything is sized or read.
			if (detectSign)
				codePage = new CodePage(stream, false, codePage);

			// maxCount is adjusted in place to the number of chars to make room for.
			codePage.CalcStreamRead(stream, ref maxCount);

			// When the count is zero, StreamRead, which receives the close flag, is skipped, so
			// the else branch closes the stream itself.
			if (maxCount != 0)
			{
				// Capacity must grow before _items is pinned, because growing may replace the
				// array and leave a pointer into the old one.
				EnsureAppend(maxCount);
	
				fixed (char* p1 = this._items)
					maxCount = codePage.StreamRead(stream, close, p1 + this._size, maxCount, null, 0);

				this._size += maxCount;
			}
			else if (close)
				stream.Close();

			return maxCount;
		}
		/// <summary>
		/// The test for startIndex equal to _size comes before the range check, so inserting at the
		/// end goes through Append and no gap is reserved.
		/// </summary>
		public unsafe int Insert(int startIndex, Stream stream, int maxCount, bool close, CodePage codePage, bool detectSign)
		{
			//===============================
			if (startIndex == _size)
				return Append(stream, maxCount, close, codePage, detectSign);

			if (startIndex < 0 || startIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			//===============================

			if (detectSign)
				codePage = new CodePage(stream, false, codePage);

			codePage.CalcStreamRead(stream, ref maxCount);

			if (maxCount != 0)
			{
				// Reserve opens maxCount slots at startIndex and shifts the tail right; this must
				// happen before pinning.
				this.Reserve(startIndex, maxCount);
	
				int count;
				fixed (char* p1 = this._items)
					count = codePage.StreamRead(stream, close, p1 + startIndex, maxCount, null, 0);

				// If fewer chars are read than were reserved, the unused slots are removed; e.g.
				// 100 reserved and 60 read removes 40 at startIndex + 60.
				if (count != maxCount)
				{
					RemoveRange(startIndex + count, maxCount - count);
					return count;
				}
			}
			else if (close)
				stream.Close();

			return maxCount;
		}
		/// <summary>
		/// Truncates the text at startIndex and then appends the stream's chars, so everything from
		/// startIndex onward is replaced.
		/// </summary>
		public int ReplaceRange(int startIndex, Stream stream, int maxLR, bool close, CodePage codePage, bool detectSign)
		{
			if (startIndex < 0 || startIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			this._size = startIndex;
			return this.Append(stream, maxLR, close, codePage, detectSign);
		}
		/// <summary>
		/// A count of 0 becomes an insert, a range ending exactly at _size becomes
		/// truncate-and-append, and a range past the end throws.
		/// </summary>
		public unsafe int ReplaceRange(int startIndex, int count, Stream stream, int maxLR, bool close, CodePage codePage, bool detectSign)
		{
			//================
			if (count < 1)
			{
				if (count == 0)
					return this.Insert(startIndex, stream, maxLR, close, codePage, detectSign);

				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);


			// n is the end of the range being replaced.
			int n = startIndex + count;

			if (n >= this._size)
			{
				if (n == this._size)
					return ReplaceRange(startIndex, stream, maxLR, close, codePage, detectSign);

				throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
			}
			//================
			
			if (detectSign)
				codePage = new CodePage(stream, false, codePage);

			codePage.CalcStreamRead(stream, ref maxLR);

			// When no more chars than count are to be read, they overwrite the range in place and
			// no capacity is needed.
			if (maxLR <= count)
			{
				if (maxLR != 0)
				{
					fixed (char* p1 = this._items)
						maxLR = codePage.StreamRead(stream, close, p1 + startIndex, maxLR, null, 0);
				}
				else if (close)
					stream.Close();

				// Old chars left in the range are removed; e.g. count 5 with 3 read removes 2 at
				// startIndex + 3.
				if (maxLR < count)
					RemoveRange(startIndex + maxLR, count - maxLR);
				
				return maxLR;
			}

			// Only the surplus, maxLR - count, is reserved after the range, so the range plus the
			// new slots hold maxLR chars; e.g. count 5 and maxLR 8 reserve 3 at startIndex + 5.
			this.Reserve(startIndex + count, maxLR - count);
	
			fixed (char* p1 = this._items)
				n = codePage.StreamRead(stream, close, p1 + startIndex, maxLR, null, 0);

			// A short read trims the unfilled slots; in that example, 6 read removes 2 at
			// startIndex + 6.
			if (n != maxLR)
				this.RemoveRange(startIndex + n, maxLR - n);
			
			return n;
		}
		/// <summary>
		/// Encodes all live chars to the stream with codePage and returns the count from
		/// StreamWrite. An empty buffer writes nothing and only closes the stream when asked.
		/// </summary>
		public unsafe int StreamWrite(Stream stream, bool close, CodePage codePage, bool noBestFitChar, bool signCP)
		{
			int count = this._size;

			if (count != 0)
			{
				fixed(char* p1 = this._items)
					count = codePage.StreamWrite(stream, signCP, false, close, p1, count, noBestFitChar, null, null, null, 0);
			}
			else if (close)
				stream.Close();

			return count;
		}
		/// <summary>
		/// Validates the range, then writes count chars starting at startIndex.
		/// </summary>
		public unsafe int StreamWrite(Stream stream, int startIndex, int count, bool close, CodePage codePage, bool noBestFitChar, bool signCP)
		{
			if (startIndex < 0 || count < 0 || startIndex + count > this._size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (count != 0)
			{
				fixed(char* p1 = this._items)
					count = codePage.StreamWrite(stream, signCP, false, close, p1 + startIndex, count, noBestFitChar, null, null, null, 0);
			}
			if (close)
				stream.Close();

			return count;
		}

		// BYTE POINTER
		private static unsafe bool getchcount(out int charsCount, ref byte* bytes, ref int bytesCount, ref CodePage codePage, bool detectSign)
		{
			// Returns false when there is nothing to decode. Otherwise it sets charsCount to the
			// upper bound of chars the bytes can produce, after moving bytes past any leading
			// bytes the new code page consumes.
			if (detectSign)
			{
				// The out value here is used as a number of leading bytes to skip, not as a char
				// count.
				codePage = new CodePage(bytes, bytesCount, codePage, out charsCount);

				if (charsCount != 0)
				{
					// If those leading bytes make up the whole input, nothing remains to decode.
					if (charsCount == bytesCount)
						return false;

					// bytes and bytesCount are passed by ref, so the caller decodes only the bytes
					// that follow.
					bytes += charsCount;
					bytesCount -= charsCount;
				}
			}
			// CalcMaxChars gives the room to reserve; the count actually decoded may be smaller.
			charsCount = codePage.CalcMaxChars(bytesCount);

			return charsCount != 0;
		}
		public unsafe int Append(byte* bytes, int bytesCount, CodePage codePage, bool detectSign)
		{
			int count;

			if (getchcount(out count, ref bytes, ref bytesCount, ref codePage, detectSign) == false)
				return 0;

			// Capacity grows before pinning, and _size then rises only by the count BytesToChars
			// reports.
			this.EnsureAppend(count);
	
			fixed (char* p1 = this._items)
				count = codePage.BytesToChars(bytes, bytesCount, p1 + this._size, count, false);

			this._size += count;
			return count;
		}
		public unsafe int Insert(int startIndex, byte* bytes, int bytesCount, CodePage codePage, bool detectSign)
		{
			//===============================
			if (startIndex == _size)
				return Append(bytes,  bytesCount, codePage, detectSign);

			if (startIndex < 0 || startIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			//===============================

			int count;
			if (getchcount(out count, ref bytes, ref bytesCount, ref codePage, detectSign) == false)
				return 0;

			// Reserve opens the maximum char count at startIndex; any slots BytesToChars leaves
			// unfilled are removed afterward.
			this.Reserve(startIndex, count);
	
			fixed (char* p1 = this._items)
				bytesCount = codePage.BytesToChars(bytes, bytesCount, p1 + startIndex, count, false);

			if (bytesCount != count)
				RemoveRange(startIndex + bytesCount, count - bytesCount);

			return bytesCount;
		}
		/// <summary>
		/// Truncates the text at startIndex and appends the decoded bytes, replacing everything
		/// from startIndex onward.
		/// </summary>
		public unsafe int ReplaceRange(int startIndex, byte* bytes, int bytesCount, CodePage codePage, bool detectSign)
		{
			if (startIndex < 0 || startIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			this._size = startIndex;
			return this.Append(bytes, bytesCount, codePage, detectSign);
		}
		public unsafe int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount, CodePage codePage, bool detectSign)
		{
			//================
			if (count < 1)
			{
				if (count == 0)
					return this.Insert(startIndex, bytes, bytesCount, codePage, detectSign);

				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);


			int n = startIndex + count;

			if (n >= this._size)
			{
				if (n == this._size)
					return ReplaceRange(startIndex, bytes, bytesCount, codePage, detectSign);

				throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
			}
			//================
			int charsCount;
			// When there are no chars to decode, the range is still removed, so an empty input
			// deletes it.
			if (getchcount(out charsCount, ref bytes, ref bytesCount, ref codePage, detectSign) == false)
			{
				RemoveRange(startIndex, count);
				return 0;
			}

			// When the input fits within the range, it is decoded in place and the leftover old
			// chars are removed.
			if (charsCount <= count)
			{
				fixed (char* p1 = this._items)
					charsCount = codePage.BytesToChars(bytes, bytesCount, p1 + startIndex, charsCount, false);

				if (charsCount < count)
					RemoveRange(startIndex + charsCount, count - charsCount);
				
				return charsCount;
			}

			// Only the surplus beyond count is reserved; a short decode then trims the unfilled
			// slots, as in the stream overload.
			this.Reserve(startIndex + count, charsCount - count);
	
			fixed (char* p1 = this._items)
				n = codePage.BytesToChars(bytes, bytesCount, p1 + startIndex, charsCount, false);

			if (n != charsCount)
				this.RemoveRange(startIndex + n, charsCount - n);
			
			return n;
		}
	}
}
