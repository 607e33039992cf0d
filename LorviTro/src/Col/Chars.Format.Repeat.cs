/*
 * Extends the Chars character buffer, whose live text is the first _size slots of _items, with
 * substring counting, prefix and suffix tests, single-match removal and replacement, bulk
 * RemoveAll and ReplaceAll, typed Append and Insert overloads, and reading from streams or byte
 * buffers and writing to streams. Search methods pin _items and the pattern, hand a window to
 * TxtComp with an Ordinal mode, convert the window-relative result to a buffer index, then call
 * RemoveRange or ReplaceRange. Stream and byte input first sizes the read through CodePage, grows
 * the buffer or opens a gap in it, decodes into that space, then trims the gap or adjusts _size to
 * the count actually produced.
 */
using System;
using System.IO;
using LorviTro.Lit;
using LorviTro.Txt;
using LorviTro.Col;
using LorviTro.Mem;

namespace LorviTro.Col
{
	/// <summary>
	/// Chars
	/// </summary>
	public sealed unsafe partial class Chars
	{
		/// <summary>
		/// Counts matches of str inside the window [startIndex, startIndex+count) by passing
		/// TxtComp.Count a pointer offset to startIndex; a window that reaches past _size, or a
		/// negative argument, throws ArgumentOutOfRangeException.
		/// </summary>
		public int CountOf(string str, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int strCount;
			// An empty window, or one shorter than str, cannot hold a match, so 0 is returned
			// without pinning; e.g. count 3 with a 4-char str gives 0. strCount is only assigned
			// when count is non-zero.
			if (count == 0 || count < (strCount = str.Length))
				return 0;

			fixed (char* p = _items, pStr = str)
				return TxtComp.Count(p + startIndex, count, pStr, strCount, false, comp);
		}

		/// <summary>
		/// Compares only the first str2.Length characters of the buffer with str2, so this is a
		/// prefix test, and StartsWith forwards here. An empty str2 gives true; a str2 longer than
		/// the text gives false.
		/// </summary>
		public bool Equals(string str2, Ordinal comp)
		{
			int str2Count = str2.Length;
			if (str2Count == 0)
				return true;
			if (str2Count > _size)
				return false;

			fixed (char* p = _items, p2 = str2)
				switch (comp)
				{
					// Current and Invariant compare through TxtComp.EqualNC with a case table,
					// Texts.TableCurrent or TableCase.Invariant; every other Ordinal value falls
					// to Comp.Equal on the raw chars.
					case Ordinal.Current:
						return TxtComp.EqualNC(p, p2, false, str2Count, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(p, p2, false, str2Count, TableCase.Invariant);
					default:
						return Comp.Equal(p, p2, str2Count);
				}
		}
		/// <summary>
		/// Same comparison anchored at startIndex: true when the text at startIndex begins with
		/// str2. A match that would run past _size returns false, e.g. _size 10, startIndex 8, and
		/// a 3-char str2.
		/// </summary>
		public bool Equals(string str2, int startIndex, Ordinal comp)
		{
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);

			int str2Count = str2.Length;
			// An empty str2 matches at any non-negative startIndex, even one beyond _size, because
			// this test comes before the length check.
			if (str2Count == 0)
				return str2Count == 0;
			if (startIndex + str2Count > _size)
				return false;

			fixed (char* p = _items, p2 = str2)
				switch (comp)
				{
					case Ordinal.Current:
						return TxtComp.EqualNC(p + startIndex, p2, false, str2Count, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(p + startIndex, p2, false, str2Count, TableCase.Invariant);
					default:
						return Comp.Equal(p + startIndex, p2, str2Count);
				}
		}
		/// <summary>
		/// Searches the whole text with the final IndexOf flag set to true, the flag that separates
		/// the LastOf variants from RemoveOf. It deletes the strCount matched chars and returns the
		/// match index, or -1 when there is no match.
		/// </summary>
		public int RemoveLastOf(string str, Ordinal comp)
		{
			int strCount;
			// Empty text, or a str longer than the text, returns -1 without running the search.
			if (_size == 0 || _size < (strCount = str.Length))
				return -1;

			fixed (char* p = _items, pStr = str)
			{
				int i = TxtComp.IndexOf(p, _size, pStr, strCount, false, comp, true);
				if (i != -1)
					RemoveRange(i, strCount);

				return i;
			}
		}
		/// <summary>
		/// Searches the tail from startIndex to the end; startIndex may equal _size, which leaves
		/// an empty window and returns -1.
		/// </summary>
		public int RemoveLastOf(string str, int startIndex, Ordinal comp)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int count = _size - startIndex;
			int strCount;
			if (count == 0 || count < (strCount = str.Length))
				return -1;

			fixed (char* p = _items, pStr = str)
			{
				int i = TxtComp.IndexOf(p + startIndex, count, pStr, strCount, false, comp, true);
				if (i != -1)
					RemoveRange(i += startIndex, strCount);

				return i;
			}
		}
		/// <summary>
		/// Bounded form: the match must fit wholly inside [startIndex, startIndex+count), yet the
		/// returned index is relative to the whole buffer.
		/// </summary>
		public int RemoveLastOf(string str, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int strCount;
			if (count == 0 || count < (strCount = str.Length))
				return -1;

			fixed (char* p = _items, pStr = str)
			{
				int i = TxtComp.IndexOf(p + startIndex, count, pStr, strCount, false, comp, true);
				if (i != -1)
					RemoveRange(i += startIndex, strCount);

				return i;
			}
		}

		/// <summary>
		/// Same flow as RemoveLastOf but with the final IndexOf flag false; only one occurrence is
		/// removed.
		/// </summary>
		public int RemoveOf(string str, Ordinal comp)
		{
			int strCount;
			if (_size == 0 || _size < (strCount = str.Length))
				return -1;

			fixed (char* p = _items, pStr = str)
			{
				int i = TxtComp.IndexOf(p, _size, pStr, strCount, false, comp, false);
				if (i != -1)
					RemoveRange(i, strCount);

				return i;
			}
		}
		public int RemoveOf(string str, int startIndex, Ordinal comp)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int count = _size - startIndex;
			int strCount;
			if (count == 0 || count < (strCount = str.Length))
				return -1;

			fixed (char* p = _items, pStr = str)
			{
				int i = TxtComp.IndexOf(p + startIndex, count, pStr, strCount, false, comp, false);
				if (i != -1)
					RemoveRange(i += startIndex, strCount);

				return i;
			}
		}
		/// <summary>
		/// Bounded window like the RemoveLastOf counterpart, with the index translated back by
		/// startIndex before use.
		/// </summary>
		public int RemoveOf(string str, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int strCount;
			if (count == 0 || count < (strCount = str.Length))
				return -1;

			fixed (char* p = _items, pStr = str)
			{
				int i = TxtComp.IndexOf(p + startIndex, count, pStr, strCount, false, comp, false);
				if (i != -1)
					RemoveRange(i += startIndex, strCount);

				return i;
			}
		}

		/// <summary>
		/// Locates f with the last-match flag and hands the matched span to ReplaceRange, which
		/// puts r in its place. Because r may be longer or shorter than f, the text after the match
		/// shifts. Returns the index where r now begins, or -1.
		/// </summary>
		public int ReplaceLastOf(string f, string r, Ordinal comp)
		{
			int fCount;
			if (_size == 0 || _size < (fCount = f.Length))
				return -1;

			fixed (char* p = _items, pF = f)
			{
				int i = TxtComp.IndexOf(p, _size, pF, fCount, false, comp, true);
				if (i != -1)
					ReplaceRange(i, fCount, r);

				return i;
			}
		}
		public int ReplaceLastOf(string f, string r, int startIndex, Ordinal comp)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int count = _size - startIndex;
			int fCount;
			if (count == 0 || count < (fCount = f.Length))
				return -1;

			fixed (char* p = _items, pF = f)
			{
				int i = TxtComp.IndexOf(p + startIndex, count, pF, fCount, false, comp, true);
				if (i != -1)
					ReplaceRange(i += startIndex, fCount, r);

				return i;
			}
		}
		public int ReplaceLastOf(string f, string r, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int fCount;
			if (count == 0 || count < (fCount = f.Length))
				return -1;

			fixed (char* p = _items, pF = f)
			{
				int i = TxtComp.IndexOf(p + startIndex, count, pF, fCount, false, comp, true);
				if (i != -1)
					ReplaceRange(i += startIndex, fCount, r);

				return i;
			}
		}

		/// <summary>
		/// First-match counterpart of ReplaceLastOf; only one occurrence is replaced, and
		/// ReplaceAll handles every occurrence.
		/// </summary>
		public int ReplaceOf(string f, string r, Ordinal comp)
		{
			int fCount;
			if (_size == 0 || _size < (fCount = f.Length))
				return -1;

			fixed (char* p = _items, pF = f)
			{
				int i = TxtComp.IndexOf(p, _size, pF, fCount, false, comp, false);
				if (i != -1)
					ReplaceRange(i, fCount, r);

				return i;
			}
		}
		public int ReplaceOf(string f, string r, int startIndex, Ordinal comp)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int count = _size - startIndex;
			int fCount;
			if (count == 0 || count < (fCount = f.Length))
				return -1;

			fixed (char* p = _items, pF = f)
			{
				int i = TxtComp.IndexOf(p + startIndex, count, pF, fCount, false, comp, false);
				if (i != -1)
					ReplaceRange(i += startIndex, fCount, r);

				return i;
			}
		}
		/// <summary>
		/// Bounded form: f must match entirely inside the window, while r may make the text grow or
		/// shrink past the window's end.
		/// </summary>
		public int ReplaceOf(string f, string r, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int fCount;
			if (count == 0 || count < (fCount = f.Length))
				return -1;

			fixed (char* p = _items, pF = f)
			{
				int i = TxtComp.IndexOf(p + startIndex, count, pF, fCount, false, comp, false);
				if (i != -1)
					ReplaceRange(i += startIndex, fCount, r);

				return i;
			}
		}

		/// <summary>
		/// Suffix test: compares the last str2.Length characters, starting at _size - str2Count,
		/// using the same three Ordinal branches as Equals. E.g. text "abcde" and "de" compares
		/// from index 3.
		/// </summary>
		public bool EndsWith(string str2, Ordinal comp)
		{
			int str2Count = str2.Length;
			if (str2Count == 0)
				return true;
			if (str2Count > _size)
				return false;

			fixed (char* p = _items, p2 = str2)
				switch (comp)
				{
					case Ordinal.Current:
						return TxtComp.EqualNC(p + _size - str2Count, p2, false, str2Count, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(p + _size - str2Count, p2, false, str2Count, TableCase.Invariant);
					default:
						return Comp.Equal(p + _size - str2Count, p2, str2Count);
				}
		}
		/// <summary>
		/// A prefix test is exactly the two-argument Equals, which compares from index 0.
		/// </summary>
		public bool StartsWith(string str2, Ordinal comp) { return Equals(str2, comp); }

		/// <summary>
		/// Removes every match of str in the text and returns how many were removed. TxtComp.Remove
		/// gets the same pointer as source and destination, so it compacts in place, and it writes
		/// the new length straight into _size through the out argument.
		/// </summary>
		public int RemoveAll(string str, Ordinal comp)
		{
			int strCount;
			if (_size == 0 || _size < (strCount = str.Length))
				return 0;

			fixed (char* p = _items, pStr = str)
				return TxtComp.Remove(false, p, p, _size, out _size, pStr, strCount, false, comp);
		}
		/// <summary>
		/// The window runs to the end of the text, so nothing follows it and no tail move is
		/// needed; the out window length is discarded and _size shrinks by removedCount * strCount
		/// instead. E.g. _size 10, startIndex 2, a 3-char str removed twice leaves _size 4.
		/// </summary>
		public int RemoveAll(string str, int startIndex, Ordinal comp)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int count = _size - startIndex;
			int strCount;
			if (count == 0 || count < (strCount = str.Length))
				return 0;

			fixed (char* p = _items, pStr = str)
			{
				char* pStart = p + startIndex;

				int removedCount = TxtComp.Remove(false, pStart, pStart, count, out count, pStr, strCount, false, comp);
				if (removedCount != 0)
					_size -= removedCount * strCount;

				return removedCount;
			}
		}
		/// <summary>
		/// Bounded form: compaction happens only inside the window, so the chars after the window
		/// must be moved down afterwards to close the gap.
		/// </summary>
		public int RemoveAll(string str, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int strCount;
			if (count == 0 || count < (strCount = str.Length))
				return 0;

			fixed (char* p = _items, pStr = str)
			{
				char* pStart = p + startIndex;
				int newCount;

				int removedCount = TxtComp.Remove(false, pStart, pStart, count,
					out newCount, pStr, strCount, false, comp);

				if (removedCount != 0)
				{
					// Moves the tail that followed the original window down to the end of the
					// compacted window, then shrinks _size. E.g. _size 20, startIndex 5, count 10,
					// a 2-char str removed 3 times: newCount 4, the 5 tail chars move from index
					// 15 to 9, and _size becomes 14.
					General.Copy(pStart + count, pStart + newCount, _size - (startIndex + count));
					_size -= removedCount * strCount;
				}

				return removedCount;
			}
		}

		/// <summary>
		/// Replaces every match of f with r. An empty r is routed to RemoveAll; an empty f or a
		/// text shorter than f yields 0. Otherwise both strings are pinned and the pointer-based
		/// ReplaceAll overload does the work.
		/// </summary>
		public int ReplaceAll(string f, string r, Ordinal comp)
		{
			int rCount = r.Length;
			if (rCount == 0)
				return RemoveAll(f, comp);

			int fCount = f.Length;
			if (fCount == 0 || _size < fCount)
				return 0;

			fixed (char* pF = f, pR = r)
				return ReplaceAll(pF, fCount, pR, rCount, comp);
		}
		/// <summary>
		/// Covers startIndex to the end of the text by deriving count as _size - startIndex.
		/// </summary>
		public int ReplaceAll(string f, string r, int startIndex, Ordinal comp) { return ReplaceAll(f, r, startIndex, _size - startIndex, comp); }
		/// <summary>
		/// Bounded form with the same empty-r and empty-f rules; a count smaller than f.Length
		/// returns 0 because no match fits.
		/// </summary>
		public int ReplaceAll(string f, string r, int startIndex, int count, Ordinal comp)
		{
			int rCount = r.Length;
			if (rCount == 0)
				return RemoveAll(f, startIndex, count, comp);

			int fCount = f.Length;
			if (fCount == 0 || count < fCount)
				return 0;

			fixed (char* pF = f, pR = r)
				return ReplaceAll(pF, fCount, pR, rCount, startIndex, count, comp);
		}

		#region Methods

		#region Append

		/// <summary>
		/// Each value-type overload formats its value with the Texts.CulInfoInvariant provider and
		/// appends the resulting string.
		/// </summary>
		public void Append(bool obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(byte obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(sbyte obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(short obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(ushort obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(int obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(uint obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(long obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(ulong obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(float obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(double obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(decimal obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		public void Append(DateTime obj) { Append(obj.ToString(Texts.CulInfoInvariant)); }
		/// <summary>
		/// A null object appends nothing; other objects use their own parameterless ToString, so no
		/// provider is applied.
		/// </summary>
		public void Append(object obj) { if (obj != null) Append(obj.ToString()); }

		#endregion

		#region Insert

		/// <summary>
		/// Formatted the same way as Append, then inserted; startIndex passes unchanged to the
		/// string Insert overload.
		/// </summary>
		public void Insert(int startIndex, bool obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, byte obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, sbyte obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, short obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, ushort obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, int obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, uint obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, long obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, ulong obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, float obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, double obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, decimal obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void Insert(int startIndex, DateTime obj) { Insert(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		/// <summary>
		/// A null object inserts nothing.
		/// </summary>
		public void Insert(int startIndex, object obj) { if (obj != null) Insert(startIndex, obj.ToString()); }

		#endregion

		#region AppendLine

		/// <summary>
		/// Formatted like Append, then handed to the string AppendLine overload.
		/// </summary>
		public void AppendLine(bool obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(byte obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(sbyte obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(short obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(ushort obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(int obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(uint obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(long obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(ulong obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(float obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(double obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(decimal obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		public void AppendLine(DateTime obj) { AppendLine(obj.ToString(Texts.CulInfoInvariant)); }
		/// <summary>
		/// A null object adds nothing, not even the line break.
		/// </summary>
		public void AppendLine(object obj) { if (obj != null) AppendLine(obj.ToString()); }

		#endregion

		#region InsertLine

		/// <summary>
		/// Formatted like Insert, then handed to the string InsertLine overload at startIndex.
		/// </summary>
		public void InsertLine(int startIndex, bool obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, byte obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, sbyte obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, short obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, ushort obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, int obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, uint obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, long obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, ulong obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, float obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, double obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, decimal obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, DateTime obj) { InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant)); }
		public void InsertLine(int startIndex, object obj) { if (obj != null) InsertLine(startIndex, obj.ToString()); }

		#endregion

		#region Stream I/O

		/// <summary>
		/// Forwards with a null provider, so the provider-taking AppendFormat decides how the
		/// arguments are formatted.
		/// </summary>
		public void AppendFormat(string format, params object[] args) { AppendFormat((IFormatProvider)null, format, args); }

		/// <summary>
		/// Reads chars from stream onto the end of the text and returns how many arrived. With
		/// detectSign, a CodePage is built from the stream with codePage as the fallback.
		/// CalcStreamRead may lower maxCount; capacity is ensured for that count, StreamRead
		/// decodes into the space after _size, and _size grows only by the count it returns.
		/// </summary>
		public int Append(Stream stream, int maxCount, bool close, CodePage codePage, bool detectSign)
		{
			if (detectSign)
				codePage = new CodePage(stream, false, codePage);

			codePage.CalcStreamRead(stream, ref maxCount);
			// When nothing is to be read, StreamRead is skipped, so the stream is closed here if
			// requested.
			if (maxCount != 0)
			{
				EnsureAppend(maxCount);
				fixed (char* items = _items)
					maxCount = codePage.StreamRead(stream, close, items + _size, maxCount);
				_size += maxCount;
			}
			else if (close)
				stream.Close();

			return maxCount;
		}
		/// <summary>
		/// Inserts stream content at startIndex. A startIndex equal to _size is treated as an
		/// append before the range check.
		/// </summary>
		public int Insert(int startIndex, Stream stream, int maxCount, bool close, CodePage codePage, bool detectSign)
		{
			if (startIndex == _size)
				return Append(stream, maxCount, close, codePage, detectSign);

			if (startIndex < 0 || startIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (detectSign)
				codePage = new CodePage(stream, false, codePage);

			codePage.CalcStreamRead(stream, ref maxCount);
			if (maxCount != 0)
			{
				// Reserve opens a gap of maxCount chars at startIndex, which StreamRead then
				// fills.
				Reserve(startIndex, maxCount);

				int readCount;
				fixed (char* items = _items)
					readCount = codePage.StreamRead(stream, close, items + startIndex, maxCount);

				// A short read leaves part of the gap unfilled, and that part is removed. E.g.
				// maxCount 100 with 60 read removes 40 chars at startIndex + 60 and returns 60.
				if (readCount != maxCount)
				{
					RemoveRange(startIndex + readCount, maxCount - readCount);
					return readCount;
				}
			}
			else if (close)
				stream.Close();

			return maxCount;
		}
		/// <summary>
		/// Truncates _size to startIndex and then appends, so the stream content replaces the whole
		/// tail of the text.
		/// </summary>
		public int ReplaceRange(int startIndex, Stream stream, int maxLR, bool close, CodePage codePage, bool detectSign)
		{
			if (startIndex < 0 || startIndex > _size)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			_size = startIndex;
			return Append(stream, maxLR, close, codePage, detectSign);
		}
		/// <summary>
		/// Replaces the count chars at startIndex with stream content. A count of 0 becomes an
		/// Insert; a range ending exactly at _size goes to the truncating overload; a range past
		/// _size throws.
		/// </summary>
		public int ReplaceRange(int startIndex, int count, Stream stream, int maxLR, bool close, CodePage codePage, bool detectSign)
		{
			if (count < 1)
			{
				if (count == 0)
					return Insert(startIndex, stream, maxLR, close, codePage, detectSign);
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			if (startIndex < 0)	throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);

			int aux = startIndex + count;
			if (aux >= _size)
			{
				if (aux == _size)
					return ReplaceRange(startIndex, stream, maxLR, close, codePage, detectSign);
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
			}

			if (detectSign)
				codePage = new CodePage(stream, false, codePage);

			codePage.CalcStreamRead(stream, ref maxLR);
			// When the content fits in the old range, it is decoded over the old chars and any
			// unused remainder of the range is removed. With nothing to read, the whole range is
			// removed. E.g. count 5 with 3 read removes 2 chars at startIndex + 3.
			if (maxLR <= count)
			{
				if (maxLR != 0)
					fixed (char* items = _items)
						maxLR = codePage.StreamRead(stream, close, items + startIndex, maxLR);
				else if (close)
					stream.Close();

				if (maxLR < count)
					RemoveRange(startIndex + maxLR, count - maxLR);

				return maxLR;
			}

			// For longer content, maxLR - count extra slots are opened right after the old range,
			// so the read overwrites the range and spills into them. A short read trims the
			// excess; e.g. count 5, maxLR 8, 6 read removes 2 chars at startIndex + 6.
			Reserve(startIndex + count, maxLR - count);
			fixed (char* items = _items)
				aux = codePage.StreamRead(stream, close, items + startIndex, maxLR);

			if (aux != maxLR)
				RemoveRange(startIndex + aux, maxLR - aux);

			return aux;
		}

		/// <summary>
		/// Encodes the whole text to stream through codePage and returns what its StreamWrite
		/// reports; signCP and noBestFitChar pass through. Empty text writes nothing and only
		/// closes the stream if asked.
		/// </summary>
		public int StreamWrite(Stream stream, bool close, CodePage codePage, bool noBestFitChar, bool signCP)
		{
			int count = _size;
			if (count != 0)
				fixed (char* items = _items)
					count = codePage.StreamWrite(stream, signCP, false, close, items, count, noBestFitChar, null, null);
			else if (close)
				stream.Close();
			return count;
		}
		/// <summary>
		/// Writes the range [startIndex, startIndex+count) after a bounds check; when close is set
		/// the stream is closed here, including for an empty range.
		/// </summary>
		public int StreamWrite(Stream stream, int startIndex, int count, bool close, CodePage codePage, bool noBestFitChar, bool signCP)
		{
			if (startIndex < 0 || count < 0 || startIndex + count > _size)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (count != 0)
				fixed (char* items = _items)
					count = codePage.StreamWrite(stream, signCP, false, close, items + startIndex, count, noBestFitChar, null, null);

			if (close)
				stream.Close();

			return count;
		}

		/// <summary>
		/// Decides how many chars to reserve for decoding bytes. With detectSign, a CodePage is
		/// built from the bytes, and its out count is taken as leading bytes to skip. If that
		/// covers every byte, false is returned; otherwise the pointer and length move past them.
		/// CalcMaxChars then gives the char count, and zero also returns false.
		/// </summary>
		unsafe static bool getchcount(out int charsCount, ref byte* bytes, ref int bytesCount, ref CodePage codePage, bool detectSign)
		{
			if (detectSign)
			{
				codePage = new CodePage(bytes, bytesCount, codePage, out charsCount);
				if (charsCount != 0)
				{
					if (charsCount == bytesCount)
						return false;

					bytes += charsCount;
					bytesCount -= charsCount;
				}
			}

			charsCount = codePage.CalcMaxChars(bytesCount);
			return charsCount != 0;
		}

		/// <summary>
		/// Decodes bytes onto the end of the text. getchcount may replace codePage and advance
		/// bytes. Capacity is ensured for its count, and _size grows only by what BytesToChars
		/// actually produced, which may be less.
		/// </summary>
		public int Append(byte* bytes, int bytesCount, CodePage codePage, bool detectSign)
		{
			int charsCount;
			if (!getchcount(out charsCount, ref bytes, ref bytesCount, ref codePage, detectSign))
				return 0;

			EnsureAppend(charsCount);
			fixed (char* items = _items)
				charsCount = codePage.BytesToChars(bytes, bytesCount, items + _size, charsCount);
			_size += charsCount;

			return charsCount;
		}
		#endregion

		#endregion
	}
}
