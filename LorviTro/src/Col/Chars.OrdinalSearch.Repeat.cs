/*
 * Counts, searches, compares and removes characters inside a Chars buffer's `_items` array, of
 * which the first `_size` slots are in use. Every public method follows the same path. It
 * validates the range, returns early for an empty range, set or pattern, pins `_items` with
 * `fixed`, and hands a pointer offset by startIndex to TxtComp or Comp. Search results come back
 * relative to that pointer, so they are shifted by startIndex before being returned or used for
 * removal. Overloads differ only in how the range is given (a tail from startIndex, or a window of
 * count) and how the target is given (one char, a char array, or a raw pointer plus length).
 */
using System;
using LorviTro.Mem;
using LorviTro.Lit;
using LorviTro.Txt;

namespace LorviTro.Col
{
	public sealed partial class Chars
	{
		//
		// Counting
		//
		public unsafe int CountOf(char item, int startIndex, Ordinal comp)
		{
			// The tail form lets startIndex equal _size, which names an empty tail rather than an
			// error; only negative values or values past _size throw.
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			// An empty tail is answered before pinning, so TxtComp never receives a zero length
			// from this overload.
			if (startIndex == this._size)
			{
				return 0;
			}

			// Pinning keeps _items from moving while raw pointers into it are live. With _size 10
			// and startIndex 4, the scan starts at slot 4 and covers 6 chars.
			fixed (char* pi = this._items)
			{
				var current = pi + startIndex;
				var size = this._size - startIndex;

				var count = TxtComp.Count(current, size, item, comp);

				return count;
			}
		}
		/// <summary>
		/// The window form checks the window's end against _size: with _size 10 and startIndex 4,
		/// count 6 passes (4 + 6 = 10) but count 7 throws.
		/// </summary>
		public unsafe int CountOf(char item, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			// A zero-length window holds nothing to count and returns before the buffer is pinned.
			if (count == 0)
			{
				return 0;
			}

			fixed (char* pi = this._items)
			{
				var current = pi + startIndex;

				var countR = TxtComp.Count(current, count, item, comp);

				return countR;
			}
		}
		/// <summary>
		/// The target run is given as a char array, and the count is taken over the tail from
		/// startIndex to _size.
		/// </summary>
		public unsafe int CountOf(char[] arr, int startIndex, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else
			{
				var size = this._size - startIndex;
				int l;

				// l is assigned inside the condition, and the code below runs only if both
				// operands were evaluated, so l always holds arr.Length there. A run longer than
				// the tail cannot fit: a 3-char tail with a 5-char array returns 0.
				if (size == 0 || size < (l = arr.Length))
				{
					return 0;
				}

				// Both the buffer and the target array are pinned together, so both pointers stay
				// valid for the single TxtComp.Count call.
				fixed (char* pi = this._items, pf = arr)
				{
					var current = pi + startIndex;

					var count = TxtComp.Count(current, size, pf, l, false, comp);

					return count;
				}
			}
		}
		public unsafe int CountOf(char[] arr, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else
			{
				//
				// Counting
				//
				int l;

				// Same fitting rule as the tail form, applied to the window length instead: count
				// 2 with a 3-char array returns 0.
				if (count == 0 || count < (l = arr.Length))
				{
					return 0;
				}

				fixed (char* pi = this._items, pf = arr)
				{
					var current = pi + startIndex;

					var countR = TxtComp.Count(current, count, pf, l, false, comp);

					return countR;
				}
			}
		}
		/// <summary>
		/// The target is a raw pointer plus its length lf. Only _items is pinned here, so the
		/// caller must keep pf valid for lf chars during the call.
		/// </summary>
		public unsafe int CountOf(char* pf, int lf, int startIndex, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else
			{
				var size = this._size - startIndex;
				
				// lf is compared with the tail length the same way arr.Length is in the array
				// form, so a pattern longer than the tail returns 0.
				if (size == 0 || size < lf)
				{
					return 0;
				}
				
				fixed (char* pi = this._items)
				{
					var current = pi + startIndex;
					
					var count = TxtComp.Count(current, size, pf, lf, false, comp);
					
					return count;
				}
			}
		}
		public unsafe int CountOf(char* pf, int lf, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else
			{
				//
				// Counting
				//
				if (count == 0 || count < lf)
				{
					return 0;
				}

				fixed (char* pi = this._items)
				{
					var current = pi + startIndex;

					var countR = TxtComp.Count(current, count, pf, lf, false, comp);

					return countR;
				}
			}
		}
		/// <summary>
		/// The set of candidate chars comes last as a params array, so callers may list chars
		/// individually after comp. The whole set is passed to TxtComp.CountAny over the tail.
		/// </summary>
		public unsafe int CountOfAny(int startIndex, Ordinal comp, params char[] items)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			//
			// Counting
			//
			var l = items.Length;

			// An empty set or an empty tail gives 0 before pinning, so CountAny always receives a
			// non-empty set and range.
			if (l == 0 || startIndex == this._size)
			{
				return 0;
			}

			fixed (char* pi = this._items, pf = items)
			{
				var current = pi + startIndex;
				var size = this._size - startIndex;

				// The false argument matches the one every other TxtComp call in this file passes
				// in the same position.
				var countR = TxtComp.CountAny(current, size, pf, l, false, comp);

				return countR;
			}
		}
		public unsafe int CountOfAny(int startIndex, int count, Ordinal comp, params char[] items)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			//
			// Counting
			//
			var l = items.Length;

			// In the window form the count is checked instead of the tail, and an empty set again
			// short-circuits to 0.
			if (l == 0 || count == 0)
			{
				return 0;
			}

			fixed (char* pi = this._items, pf = items)
			{
				var current = pi + startIndex;

				var countR = TxtComp.CountAny(current, count, pf, l, false, comp);

				return countR;
			}
		}
		/// <summary>
		/// Pointer form of the set count. The set is read from pf for lf chars and is not pinned
		/// here.
		/// </summary>
		public unsafe int CountOfAny(int startIndex, char* pf, int lf, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else
			{			
				//
				// Counting
				//
				if (lf < 1 || startIndex == this._size)
				{
					return 0;
				}

				fixed (char* pi = this._items)
				{
					var current = pi + startIndex;
					var size = this._size - startIndex;

					var countR = TxtComp.CountAny(current, size, pf, lf, false, comp);

					return countR;
				}
			}
		}
		public unsafe int CountOfAny(int startIndex, int count, char* pf, int lf, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else
			{
				//
				// Counting
				//
				if (lf < 1 || count == 0)
				{
					return 0;
				}

				fixed (char* pi = this._items)
				{
					var current = pi + startIndex;

					var countR = TxtComp.CountAny(current, count, pf, lf, false, comp);

					return countR;
				}
			}
		}
		//
		// True/False
		//
		public unsafe bool Equals(Chars col2, Ordinal comp)
		{
			//
			// Common
			//
			if (object.ReferenceEquals(this, col2))
			{
				// The same instance equals itself under every comparison mode, so no characters
				// are read.
				return true;
			}

			//
			// Different length: false
			//
			if (col2 == null || this._size != col2._size)
			{
				// Null or a different _size is unequal before pinning. This guarantees the
				// comparers below receive two buffers of the same length.
				return false;
			}

			//
			// Size0
			//
			if (this._size < 1)
			{
				// Reached only when both sizes are below 1. An empty buffer compares equal to
				// another empty buffer.
				return this._size == 0;
			}
			//
			// Compare
			//
			fixed (char* p1 = this._items, p2 = col2._items)
			{
				// Current uses Texts.TableCurrent and Invariant uses TableCase.Invariant, both
				// through TxtComp.EqualNC. Any other Ordinal value falls to Comp.Equal, which
				// compares the raw chars.
				switch (comp)
				{
					case Ordinal.Current:
						return TxtComp.EqualNC(p1, p2, false, this._size, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(p1, p2, false, this._size, TableCase.Invariant);
					default:
						return Comp.Equal(p1, p2, this._size);
				}
			}
		}
		/// <summary>
		/// Only the first size2 chars of the buffer are compared, so this tests whether the array
		/// is a prefix. With buffer "abcdef", the array "abc" can match, while "abcdefg" fails the
		/// length check.
		/// </summary>
		public unsafe bool Equals(char[] array2, Ordinal comp)
		{
			//
			// Size1
			//
			var size2 = array2.Length;

			// An empty array is equal to every buffer, including an empty one, without pinning.
			if (size2 < 1)
			{
				return size2 == 0;
			}
			//
			// Superior
			//
			if (size2 > this._size)
			{
				// An array longer than the buffer's used part cannot be a prefix and returns false
				// instead of reading past _size.
				return false;
			}
			//
			// Common
			//
			fixed (char* p1 = this._items, p2 = array2)
			{
				switch (comp)
				{
					case Ordinal.Current:
						return TxtComp.EqualNC(p1, p2, false, size2, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(p1, p2, false, size2, TableCase.Invariant);
					default:
						return Comp.Equal(p1, p2, size2);
				}
			}
		}
		public unsafe bool Equals(char[] array2, int startIndex, Ordinal comp)
		{
			// Only a negative startIndex throws. A startIndex beyond the end is handled by the
			// length check below, which returns false.
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
			}
			//
			// Size1
			//
			var size2 = array2.Length;

			// An empty array returns true for any valid startIndex, even one past _size, because
			// this check precedes the bound check.
			if (size2 < 1)
			{
				return size2 == 0;
			}
			//
			// Superior
			//
			if(startIndex + size2 > this._size)
			{
				return false;
			}
			//
			// Common
			//
			fixed (char* p1 = this._items, p2 = array2)
			{
				// The comparison starts at slot startIndex of the buffer but at the first char of
				// array2.
				var cur1 = p1 + startIndex;

				switch (comp)
				{
					case Ordinal.Current:
						return TxtComp.EqualNC(cur1, p2, false, size2, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(cur1, p2, false, size2, TableCase.Invariant);
					default:
						return Comp.Equal(cur1, p2, size2);
				}
			}
		}
		/// <summary>
		/// Pointer prefix test: p2 is compared with the buffer's first count chars. A negative
		/// count throws, and zero returns true without reading p2.
		/// </summary>
		public unsafe bool Equals(char* p2, int count, Ordinal comp)
		{
			//
			// Size1
			//
			if (count < 1)
			{
				//
				// Size0
				//
				if (count == 0)
				{
					return true;
				}
				//
				// Error
				//
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			//
			// Superior
			//
			if (count > this._size)
			{
				// A count past _size cannot be a prefix and returns false rather than throwing.
				return false;
			}
			//
			// Compare
			//
			fixed (char* p1 = this._items)
			{
				switch (comp)
				{
					case Ordinal.Current:
						return TxtComp.EqualNC(p1, p2, false, count, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(p1, p2, false, count, TableCase.Invariant);
					default:
						return Comp.Equal(p1, p2, count);
				}
			}
		}
		public unsafe bool Equals(char* p2, int startIndex, int count, Ordinal comp)
		{
			// Negative startIndex throws before count is examined, so an invalid startIndex is
			// reported even when count is 0.
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
			}
			//
			// Size1
			//
			if (count < 1)
			{
				//
				// Size0
				//
				if (count == 0)
				{
					return true;
				}
				//
				// Error
				//
				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);			
			}
			//
			// Superior
			//
			if (startIndex + count > this._size)
			{
				return false;
			}
			//
			// Compare
			//
			fixed (char* p1 = this._items)
			{
				// As in the array overload, only the buffer side is offset; p2 is read from its
				// start for count chars.
				var cur1 = p1 + startIndex;

				switch (comp)
				{
					case Ordinal.Current:
						return TxtComp.EqualNC(cur1, p2, false, count, Texts.TableCurrent);
					case Ordinal.Invariant:
						return TxtComp.EqualNC(cur1, p2, false, count, TableCase.Invariant);
					default:
						return Comp.Equal(cur1, p2, count);
				}
			}
		}
		//
		// Index
		//
		public unsafe int IndexOf(char item, int startIndex, Ordinal comp)
		{
			// Forward search for one char in the tail. The result is an index into the whole
			// buffer, or -1.
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			// An empty tail returns -1 directly, matching the not-found result.
			if (startIndex == this._size)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items)
			{
				var current = pi + startIndex;
				var size = this._size - startIndex;

				// The final false argument here is what the LastIndexOf overloads replace with
				// true; the search range is the same.
				index = TxtComp.IndexOf(current, size, item, comp, false);
			}

			// TxtComp returns a position relative to current. With startIndex 3 and a match 2
			// chars in, the method returns 5; -1 passes through unchanged.
			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		public unsafe int IndexOf(char item, int startIndex, int count, Ordinal comp)
		{
			// Window search: only slots startIndex through startIndex + count - 1 are examined.
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			// A zero-length window cannot contain the char and returns -1 without pinning.
			if (count == 0)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items)
			{
				var current = pi + startIndex;

				index = TxtComp.IndexOf(current, count, item, comp, false);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// Searches the tail for the whole char run in arr and returns where that run starts in the
		/// buffer.
		/// </summary>
		public unsafe int IndexOf(char[] arr, int startIndex, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			var size = this._size - startIndex;
			int l;

			// l is set inside the condition and holds arr.Length below. A run longer than the tail
			// returns -1 up front.
			if (size == 0 || size < (l = arr.Length))
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items, pf = arr)
			{
				var current = pi + startIndex;

				index = TxtComp.IndexOf(current, size, pf, l, false, comp, false);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				// The run's start is converted from tail-relative to buffer-relative.
				return index + startIndex;
			}
		}
		public unsafe int IndexOf(char[] arr, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			int l;

			// A run that cannot fit in the window returns -1; with count 2 and a 3-char array
			// there is no position to try.
			if (count == 0 || count < (l = arr.Length))
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items, pf = arr)
			{
				var current = pi + startIndex;

				index = TxtComp.IndexOf(current, count, pf, l, false, comp, false);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// Pointer version of the run search; pf must stay valid for lf chars, since only _items is
		/// pinned.
		/// </summary>
		public unsafe int IndexOf(char* pf, int lf, int startIndex, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			var size = this._size - startIndex;

			// A pattern longer than the tail gives -1 without calling TxtComp.
			if (size == 0 || size < lf)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items)

			{
				var current = pi + startIndex;

				index = TxtComp.IndexOf(current, size, pf, lf, false, comp, false);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		public unsafe int IndexOf(char* pf, int lf, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			// Window version of the pointer run search, with the same fitting rule applied to
			// count.
			if (count == 0 || count < lf)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items)

			{
				var current = pi + startIndex;

				index = TxtComp.IndexOf(current, count, pf, lf, false, comp, false);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// Finds the first tail position holding any char in items. Only the position is returned,
		/// not which candidate matched.
		/// </summary>
		public unsafe int IndexOfAny(int startIndex, Ordinal comp, params char[] items)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			var l = items.Length;

			// An empty set matches nothing, so -1 is returned even for a non-empty tail.
			if (l == 0 || startIndex == this._size)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items, pf = items)
			{
				var current = pi + startIndex;
				var size = this._size - startIndex;

				// CountAny and IndexOfAny receive the same set arguments; the final flag selects
				// the search direction used by LastIndexOfAny.
				index = TxtComp.IndexOfAny(current, size, pf, l, false, comp, false);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		public unsafe int IndexOfAny(int startIndex, int count, Ordinal comp, params char[] items)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			var l = items.Length;

			// Window form: an empty set or zero-length window yields -1.
			if (l == 0 || count == 0)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items, pf = items)
			{
				var current = pi + startIndex;

				index = TxtComp.IndexOfAny(current, count, pf, l, false, comp, false);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		public unsafe int IndexOfAny(int startIndex, char* pf, int lf, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else
			{
				// A non-positive lf is treated as an empty set and gives -1 instead of an error.
				if (lf < 1 || startIndex == this._size)
				{
					return -1;
				}

				int index;

				fixed (char* pi = this._items)
				{
					var current = pi + startIndex;
					var size = this._size - startIndex;

					index = TxtComp.IndexOfAny(current, size, pf, lf, false, comp, false);
				}

				if (index == -1)
				{
					return -1;
				}
				else
				{
					return index + startIndex;
				}
			}
		}
		public unsafe int IndexOfAny(int startIndex, int count, char* pf, int lf, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			// Same early exit for the windowed pointer set search.
			if (lf < 1 || count == 0)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items)
			{
				var current = pi + startIndex;

				index = TxtComp.IndexOfAny(current, count, pf, lf, false, comp, false);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// The range searched runs from startIndex to the end of the buffer, not from the start up
		/// to startIndex. The only difference from IndexOf is the true flag passed to
		/// TxtComp.IndexOf.
		/// </summary>
		public unsafe int LastIndexOf(char item, int startIndex, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (startIndex == this._size)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items)
			{
				var current = pi + startIndex;
				var size = this._size - startIndex;

				// The result is relative to current and is shifted by startIndex below, exactly as
				// in the forward search.
				index = TxtComp.IndexOf(current, size, item, comp, true);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// Window variant: only the count chars from startIndex are searched, with the true flag.
		/// </summary>
		public unsafe int LastIndexOf(char item, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (count == 0)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items)
			{
				var current = pi + startIndex;

				index = TxtComp.IndexOf(current, count, item, comp, true);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// Run search over the tail with the true flag. The returned index marks where the matched
		/// run starts.
		/// </summary>
		public unsafe int LastIndexOf(char[] arr, int startIndex, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			var size = this._size - startIndex;
			int l;

			// l is assigned in the condition, and a run longer than the tail returns -1.
			if (size == 0 || size < (l = arr.Length))
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items, pf = arr)
			{
				var current = pi + startIndex;

				index = TxtComp.IndexOf(current, size, pf, l, false, comp, true);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// Windowed run search with the true flag; the run must lie wholly inside the window.
		/// </summary>
		public unsafe int LastIndexOf(char[] arr, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			int l;

			if (count == 0 || count < (l = arr.Length))
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items, pf = arr)
			{
				var current = pi + startIndex;

				index = TxtComp.IndexOf(current, count, pf, l, false, comp, true);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// Pointer run search over the tail with the true flag; pf is not pinned here.
		/// </summary>
		public unsafe int LastIndexOf(char* pf, int lf, int startIndex, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			var size = this._size - startIndex;

			if (size == 0 || size < lf)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items)

			{
				var current = pi + startIndex;

				index = TxtComp.IndexOf(current, size, pf, lf, false, comp, true);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// Windowed pointer run search with the true flag, after the count and lf fitting check.
		/// </summary>
		public unsafe int LastIndexOf(char* pf, int lf, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (count == 0 || count < lf)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items)

			{
				var current = pi + startIndex;

				index = TxtComp.IndexOf(current, count, pf, lf, false, comp, true);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// Set search over the tail with the true flag; an empty set or tail gives -1.
		/// </summary>
		public unsafe int LastIndexOfAny(int startIndex, Ordinal comp, params char[] items)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			var l = items.Length;

			if (l == 0 || startIndex == this._size)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items, pf = items)
			{
				var current = pi + startIndex;
				var size = this._size - startIndex;

				index = TxtComp.IndexOfAny(current, size, pf, l, false, comp, true);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// Windowed set search with the true flag.
		/// </summary>
		public unsafe int LastIndexOfAny(int startIndex, int count, Ordinal comp, params char[] items)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			var l = items.Length;

			if (l == 0 || count == 0)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items, pf = items)
			{
				var current = pi + startIndex;

				index = TxtComp.IndexOfAny(current, count, pf, l, false, comp, true);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		/// <summary>
		/// Pointer set search over the tail with the true flag; lf below 1 gives -1.
		/// </summary>
		public unsafe int LastIndexOfAny(int startIndex, char* pf, int lf, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}
			else
			{
				if (lf < 1 || startIndex == this._size)
				{
					return -1;
				}

				int index;

				fixed (char* pi = this._items)
				{
					var current = pi + startIndex;
					var size = this._size - startIndex;

					index = TxtComp.IndexOfAny(current, size, pf, lf, false, comp, true);
				}

				if (index == -1)
				{
					return -1;
				}
				else
				{
					return index + startIndex;
				}
			}
		}
		/// <summary>
		/// Windowed pointer set search with the true flag.
		/// </summary>
		public unsafe int LastIndexOfAny(int startIndex, int count, char* pf, int lf, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (lf < 1 || count == 0)
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items)
			{
				var current = pi + startIndex;

				index = TxtComp.IndexOfAny(current, count, pf, lf, false, comp, true);
			}

			if (index == -1)
			{
				return -1;
			}
			else
			{
				return index + startIndex;
			}
		}
		//
		// Remove
		//
		public unsafe int RemoveLastOf(char item, Ordinal comp)
		{
			// Whole-buffer removal: an empty buffer has nothing to remove and returns -1.
			if (this._size == 0)
			{
				return -1;
			}

			fixed (char* pi = this._items)
			{
				// Searching from pi with the full _size means the index is already buffer-relative
				// and needs no offset.
				var index = TxtComp.IndexOf(pi, this._size, item, comp, true);

				if (index != -1)
				{
					// After removal, the returned index names the slot now holding the char that
					// followed the removed one. If there was no match, the buffer is unchanged.
					this.RemoveAt(index);
				}

				return index;
			}
		}
		public unsafe int RemoveLastOf(char item, int startIndex, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (startIndex == this._size)
			{
				return -1;
			}

			fixed (char* pi = this._items)
			{
				// The pointer and length describe only the tail, so the result must be shifted
				// before it can address the buffer.
				var index = TxtComp.IndexOf(pi + startIndex, this._size - startIndex, item, comp, true);

				if (index != -1)
				{
					// RemoveAt takes a buffer index. Without adding startIndex it would remove a
					// char that many places earlier, near the buffer's start.
					index = index + startIndex;
					this.RemoveAt(index);
				}

				return index;
			}
		}
		public unsafe int RemoveLastOf(char item, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			if (count == 0)
			{
				return -1;
			}

			fixed (char* pi = this._items)
			{
				// The search is limited to the window, but removal still acts on the buffer at the
				// absolute index.
				var index = TxtComp.IndexOf(pi + startIndex, count, item, comp, true);

				if (index != -1)
				{
					index = index + startIndex;

					this.RemoveAt(index);
				}

				return index;
			}
		}
		public unsafe int RemoveLastOf(char[] arr, Ordinal comp)
		{
			int l;

			// l is set in the condition, and a buffer shorter than arr returns -1 before pinning.
			if (this._size == 0 || this._size < (l = arr.Length))
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items, pf = arr)
			{
				index = TxtComp.IndexOf(pi, this._size, pf, l, false, comp, true);
			}

			// Removal happens after the fixed block ends, once no pointer into _items is still in
			// use.
			if (index != -1)
			{
				// RemoveRange removes l chars, the whole run, so _size drops by arr.Length.
				// Matching "XY" in "abXYcd" at 2 leaves "abcd". The buffer's own chars are what
				// get removed, even under a case-insensitive match.
				this.RemoveRange(index, l);
			}

			return index;
		}
		public unsafe int RemoveLastOf(char[] arr, int startIndex, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			var size = this._size - startIndex;
			int l;

			// Same fitting rule as the tail search: an empty tail or a run longer than the tail
			// returns -1.
			if (size == 0 || size < (l = arr.Length))
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items, pf = arr)
			{
				index = TxtComp.IndexOf(pi + startIndex, size, pf, l, false, comp, true);
			}

			if (index != -1)
			{
				// The tail-relative index is made absolute before both the removal and the return.
				index = index + startIndex;

				this.RemoveRange(index, l);
			}

			return index;
		}
		public unsafe int RemoveLastOf(char[] arr, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			int l;

			// The window must be able to hold the run, or nothing is searched or removed.
			if (count == 0 || count < (l = arr.Length))
			{
				return -1;
			}

			int index;

			fixed (char* pi = this._items, pf = arr)
			{
				index = TxtComp.IndexOf(pi + startIndex, count, pf, l, false, comp, true);
			}

			if (index != -1)
			{
				// The returned index is buffer-relative, the same as the position passed to
				// RemoveRange.
				index = index + startIndex;

				this.RemoveRange(index, l);
			}

			return index;
		}
		public unsafe int RemoveLastOf(char* pf, int lf, Ordinal comp)
		{
			// Pointer form over the whole buffer. A pattern longer than _size cannot match and
			// returns -1.
			if (this._size == 0 || this._size < lf)
			{
				return -1;
			}

			fixed (char* pi = this._items)

			{
				var index = TxtComp.IndexOf(pi, this._size, pf, lf, false, comp, true);

				if (index != -1)
				{
					// lf chars are removed at the match, so callers must pass the true pattern
					// length, not a buffer capacity.
					this.RemoveRange(index, lf);
				}

				return index;
			}
		}
		public unsafe int RemoveLastOf(char* pf, int lf, int startIndex, Ordinal comp)
		{
			if (startIndex > this._size || startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			var size = this._size - startIndex;

			// Tail form: an empty tail or lf longer than the tail returns -1.
			if (size == 0 || size < lf)
			{
				return -1;
			}

			fixed (char* pi = this._items)

			{
				var index = TxtComp.IndexOf(pi + startIndex, size, pf, lf, false, comp, true);

				if (index != -1)
				{
					// The shift to an absolute index must happen before RemoveRange, which works
					// on buffer positions.
					index = index + startIndex;

					this.RemoveRange(index, lf);
				}

				return index;
			}
		}
		public unsafe int RemoveLastOf(char* pf, int lf, int startIndex, int count, Ordinal comp)
		{
			if (startIndex + count > this._size || startIndex < 0 || count < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
			}

			// Window form: a zero window or lf larger than count returns -1 with nothing removed.
			if (count == 0 || count < lf)
			{
				return -1;
			}

			fixed (char* pi = this._items)
			{
				var index = TxtComp.IndexOf(pi + startIndex, count, pf, lf, false, comp, true);

				if (index != -1)
				{
					// The match found inside the window is converted to its buffer position, then
					// that run of lf chars is removed from the buffer.
					index = index + startIndex;

					this.RemoveRange(index, lf);
				}

				return index;
			}
		}
	}
}
