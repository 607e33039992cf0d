/*
 * Adds comparison, search, counting and in-place removal to SB, whose content is the first _size
 * chars of the _items array. Most methods follow one pattern. They reject bad offsets, return
 * early on an empty window, pin _items with fixed, and pass a pointer and a length to a Comp
 * routine that does the scanning. Positions that Comp returns are relative to the window start, so
 * callers add startIndex back before returning. Removal methods either let Comp compact a range
 * and then shrink _size, or find one position and hand it to RemoveAt.
 */
using System;
using LorviTro.Mem;
using LorviTro.Lit;

namespace LorviTro.Txt
{
	public sealed partial class SB
	{
		/// <summary>
		/// Orders two buffers by char code, one char at a time. A buffer that is a prefix of a
		/// longer one sorts first. Null, empty and same-instance cases are settled before pinning,
		/// so Comp.Compare always gets a positive length.
		/// </summary>
		public unsafe int CompareTo(SB col2)
		{
			if (object.ReferenceEquals(this, col2))
				return 0;

			if (col2 == null)
				return 1;

			if (col2._size == 0) {
				if (_size == 0)
					return 0;

				return 1;
			}

			if (_size == 0)
				return -1;

			// cComp becomes the length both buffers share. icomp2 is the answer to use if that
			// shared prefix matches: -1 when col2 is longer, 1 when it is shorter, 0 when the
			// lengths are equal.
			int icomp2;
			int cComp;

			if (col2._size > _size) {
				cComp = _size;
				icomp2 = -1;
			}
			else if (col2._size != _size) {
				cComp = col2._size;
				icomp2 = 1;
			}
			else {
				cComp = _size;
				icomp2 = 0;
			}

			// Both arrays are pinned in one fixed statement. The code reads Comp.Compare's result
			// as -1 when the first cComp chars match, and otherwise as the index of the first
			// differing char.
			fixed (char* pf1 = _items, pf2 = col2._items) {
				cComp = Comp.Compare(pf1, pf2, cComp);

				// For "abc" against "abcd", cComp is 3 and icomp2 is -1. No difference is found,
				// so the shorter buffer sorts first and -1 is returned.
				if (cComp == -1)
					return icomp2;

				// For "abd" against "abcd", the difference is at index 2 and 'd' > 'c', so 1 is
				// returned even though this buffer is shorter.
				if (pf1[cComp] < pf2[cComp])
					return -1;

				return 1;
			}
		}

		/// <summary>
		/// Uses the same ordering as CompareTo(SB), against a whole char array. A null array sorts
		/// before any buffer, even an empty one.
		/// </summary>
		public unsafe int CompareTo(char[] array2)
		{
			if (array2 == null)
				return 1;

			int lComp = array2.Length;

			if (lComp == 0) {
				if (_size == 0)
					return 0;

				return 1;
			}

			if (_size == 0)
				return -1;

			int icomp2;

			// lComp ends as the shorter of the two lengths. When the array is the shorter one,
			// lComp already holds its length, so only icomp2 needs setting.
			if (lComp > _size) {
				lComp = _size;
				icomp2 = -1;
			}
			else if (lComp != _size)
				icomp2 = 1;
			else
				icomp2 = 0;

			fixed (char* pf1 = _items) {
				// Both pointers start at index 0, so the index of the first difference can read
				// both arrays directly.
				fixed (char* pf2 = array2) {
					lComp = Comp.Compare(pf1, pf2, lComp);

					if (lComp == -1)
						return icomp2;

					if (pf1[lComp] < pf2[lComp])
						return -1;

					return 1;
				}
			}
		}

		/// <summary>
		/// Compares the buffer tail from startIndex with the array tail from arrIndex. An offset at
		/// or past its end counts as an empty tail, so two empty tails compare as 0. A null array
		/// sorts before the buffer.
		/// </summary>
		public unsafe int CompareTo(char[] array2, int startIndex, int arrIndex)
		{
			// Negative offsets throw before the null check, so a null array with a negative index
			// throws instead of returning 1.
			if (startIndex < 0 || arrIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);

			if (array2 == null)
				return 1;

			int lArr2 = array2.Length;

			if (arrIndex >= lArr2) {
				if (startIndex >= _size)
					return 0;

				return 1;
			}

			if (startIndex >= _size)
				return -1;

			// lComp is the buffer tail length. The condition turns lArr2 into the array tail
			// length in place, and lComp keeps the smaller of the two. Example: _size 8,
			// startIndex 5, array length 6 and arrIndex 1 give tails of 3 and 5, so 3 chars are
			// compared and icomp2 is -1.
			int lComp = _size - startIndex;
			int icomp2;

			if (lComp < (lArr2 -= arrIndex))
				icomp2 = -1;
			else if (lComp != lArr2) {
				lComp = lArr2;
				icomp2 = 1;
			}
			else
				icomp2 = 0;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = array2) {
					// Both pointers are moved to their tail starts, so the returned index is
					// relative to those starts. The lines below add the offsets back before
					// reading the differing chars.
					lComp = Comp.Compare(pf1 + startIndex, pf2 + arrIndex, lComp);

					if (lComp == -1)
						return icomp2;

					if (pf1[startIndex + lComp] < pf2[arrIndex + lComp])
						return -1;

					return 1;
				}
			}
		}

		/// <summary>
		/// Works like the previous overload, but neither side is compared past count chars. A zero
		/// count returns 0 before the null and range checks, so even a null array then compares
		/// equal.
		/// </summary>
		public unsafe int CompareTo(char[] array2, int startIndex, int arrIndex, int count)
		{
			if (startIndex < 0 || arrIndex < 0)
				throw new  ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);

			if (count < 1) {
				if (count == 0)
					return 0;

				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}

			if (array2 == null)
				return 1;

			int lArr2 = array2.Length;

			if (arrIndex >= lArr2) {
				if (startIndex >= _size)
					return 0;

				return 1;
			}

			if (startIndex >= _size)
				return -1;

			// Each tail is clipped to count. icomp2 compares the clipped lengths min(lComp, count)
			// and min(lArr2, count), and count becomes the smaller of them.
			lArr2 -= arrIndex;
			int lComp = _size - startIndex;
			int icomp2;

			// Example: tails of 3 and 5 with count 4 clip to 3 and 4, so count becomes 3 and
			// icomp2 is -1. With count 2 both tails clip to 2, which reaches the final else with
			// icomp2 0 and count unchanged.
			if (lComp < count) {
				if (lArr2 < count) {
					if (lComp < lArr2) {
						count = lComp;
						icomp2 = -1;
					}
					else if (lComp != lArr2) {
						count = lArr2;
						icomp2 = 1;
					}
					else {
						count = lComp;
						icomp2 = 0;
					}
				}
				else {
					count = lComp;
					icomp2 = -1;
				}
			}
			else if (lArr2 < count) {
				count = lArr2;
				icomp2 = 1;
			}
			else
				icomp2 = 0;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = array2) {
					count = Comp.Compare(pf1 + startIndex, pf2 + arrIndex, count);

					if (count == -1)
						return icomp2;

					if (pf1[startIndex + count] < pf2[arrIndex + count])
						return -1;

					return 1;
				}
			}
		}

		/// <summary>
		/// Compares up to count chars of the buffer tail from startIndex with memory at p2. No
		/// length is passed for p2, so it is read as holding at least count chars. icomp2 is
		/// therefore only -1, when the buffer tail is shorter than count, or 0.
		/// </summary>
		public unsafe int CompareTo(char* p2, int startIndex, int count)
		{
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);

			if (count < 1) {
				if (count == 0)
					return 0;

				throw new  ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}

			// With a positive count, an empty buffer tail sorts before p2.
			if (startIndex >= _size)
				return -1;

			int icomp2;
			int lComp;

			// Example: _size 6, startIndex 4 and count 5 leave a tail of 2. Only 2 chars are
			// compared, and a matching pair returns -1.
			if ((lComp = _size - startIndex) < count) {
				count = lComp;
				icomp2 = -1;
			}
			else
				icomp2 = 0;

			fixed (char* p1 = _items) {
				count = Comp.Compare(p1 + startIndex, p2, count);

				if (count == -1)
					return icomp2;

				if (p1[startIndex + count] < p2[count])
					return -1;

				return 1;
			}
		}

		/// <summary>
		/// last selects the Comp routine that scans the content: a forward existence check, or a
		/// backward index search tested against -1.
		/// </summary>
		public unsafe bool Contains(char item, bool last)
		{
			if (_size == 0)
				return false;

			fixed (char* pf = _items) {
				if (!last)
					return Comp.Exist(pf, _size, item);

				return Comp.LastIndexOf(pf, _size, item) != -1;
			}
		}

		/// <summary>
		/// startIndex may equal _size. That names an empty tail and returns 0 without pinning.
		/// Otherwise Comp.Count counts matches among the _size - startIndex chars from there.
		/// </summary>
		public unsafe int CountOf(char item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (startIndex == _size)
				return 0;

			fixed (char* pf = _items) {
				return Comp.Count(pf + startIndex, _size - startIndex, item);
			}
		}

		/// <summary>
		/// The window [startIndex, startIndex + count) must lie within the content. A zero count
		/// returns 0.
		/// </summary>
		public unsafe int CountOf(char item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (count == 0)
				return 0;

			fixed (char* pf = _items) {
				return Comp.Count(pf + startIndex, count, item);
			}
		}

		/// <summary>
		/// Counts chars in the tail from startIndex that equal any char in items. An empty items
		/// array or an empty tail gives 0.
		/// </summary>
		public unsafe int CountOfAny(int startIndex, char[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int lc = items.Length;

			if (lc == 0 || startIndex == _size)
				return 0;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					return Comp.CountAny(pf1 + startIndex, _size - startIndex, pf2, lc, false);
				}
			}
		}

		public unsafe int CountOfAny(int startIndex, int count, char[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int lc = items.Length;

			if (lc == 0 || count == 0)
				return 0;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					return Comp.CountAny(pf1 + startIndex, count, pf2, lc, false);
				}
			}
		}

		/// <summary>
		/// Pointer form of CountOfAny, where the set is lf chars at pf. An lf below 1 is treated as
		/// an empty set rather than an error.
		/// </summary>
		public unsafe int CountOfAny(int startIndex, char* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (lf < 1 || startIndex == _size)
				return 0;

			fixed (char* p = _items) {
				return Comp.CountAny(p + startIndex, _size - startIndex, pf, lf, false);
			}
		}

		public unsafe int CountOfAny(int startIndex, int count, char* pf, int lf)
		{
			// The window is checked against _size before lf is looked at, so a bad window throws
			// even when the set is empty.
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (lf < 1 || count == 0)
				return 0;

			fixed (char* p = _items) {
				return Comp.CountAny(p + startIndex, count, pf, lf, false);
			}
		}

		/// <summary>
		/// Two buffers are equal only with the same length and the same chars. Reference identity
		/// is checked first, and two empty buffers are equal without pinning.
		/// </summary>
		public unsafe bool Equals(SB col2)
		{
			if (object.ReferenceEquals(this, col2))
				return true;

			if (col2 == null || _size != col2._size)
				return false;

			if (_size == 0)
				return true;

			fixed (char* pf1 = _items, pf2 = col2._items) {
				return Comp.Equal(pf1, pf2, _size);
			}
		}

		/// <summary>
		/// Returns true when the array matches the buffer's first array.Length chars. Chars past
		/// that length are not looked at.
		/// </summary>
		public unsafe bool Equals(char[] array2)
		{
			int lc = array2.Length;

			if (lc == 0)
				return true;

			if (lc > _size)
				return false;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = array2) {
					return Comp.Equal(pf1, pf2, lc);
				}
			}
		}

		/// <summary>
		/// Applies the same test starting at startIndex. The array must fit inside the content from
		/// there, otherwise the result is false.
		/// </summary>
		public unsafe bool Equals(char[] array2, int startIndex)
		{
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);

			int lc = array2.Length;

			if (lc == 0)
				return true;

			if (startIndex + lc > _size)
				return false;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = array2) {
					return Comp.Equal(pf1 + startIndex, pf2, lc);
				}
			}
		}
		/// <summary>
		/// Checks the first count chars of the buffer against count chars at p2. A count larger
		/// than _size gives false rather than an exception.
		/// </summary>
		public unsafe bool Equals(char* p2, int count)
		{
			if (count < 1) {
				if (count == 0)
					return true;

				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}
			if (count > _size)
				return false;

			fixed (char* pf = _items) {
				return  Comp.Equal(pf, p2, count);
			}
		}

		public unsafe bool Equals(char* p2, int startIndex, int count)
		{
			if (startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);

			if (count < 1) {
				if (count == 0)
					return true;

				throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
			}

			// A window that runs past the content gives false. Only negative arguments throw.
			if (startIndex + count > _size)
				return false;

			fixed (char* pf = _items) {
				return  Comp.Equal(pf + startIndex, p2, count);
			}
		}

		/// <summary>
		/// Comp.IndexOf returns a position relative to the tail start, so startIndex is added back,
		/// while -1 is passed through. Example: _size 10, startIndex 4 and a match 2 chars into the
		/// tail return 6.
		/// </summary>
		public unsafe int IndexOf(char item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (startIndex == _size)
				return -1;

			int pos;

			fixed (char* pf = _items) {
				pos = Comp.IndexOf(pf + startIndex, _size - startIndex, item);
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		/// <summary>
		/// Only the window [startIndex, startIndex + count) is searched, and the result is still a
		/// content index.
		/// </summary>
		public unsafe int IndexOf(char item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (count == 0)
				return -1;

			int pos;

			fixed (char* pf = _items) {
				pos = Comp.IndexOf(pf + startIndex, count, item);
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		/// <summary>
		/// Returns the first position at or after startIndex of any char in items. An empty set or
		/// an empty tail gives -1.
		/// </summary>
		public unsafe int IndexOfAny(int startIndex, char[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int lc = items.Length;

			if (lc == 0 || startIndex == _size)
				return -1;

			int pos;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					pos = Comp.IndexOfAny(pf1 + startIndex, _size - startIndex, pf2, lc, false);
				}
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		public unsafe int IndexOfAny(int startIndex, int count, char[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int lc = items.Length;

			if (lc == 0 || count == 0)
				return -1;

			int pos;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					pos = Comp.IndexOfAny(pf1 + startIndex, count, pf2, lc, false);
				}
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		/// <summary>
		/// Pointer form, where the set is lf chars at pf. An lf below 1 gives -1.
		/// </summary>
		public unsafe int IndexOfAny(int startIndex, char* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (lf < 1 || startIndex == _size)
				return -1;

			int pos;

			fixed (char* pv1 = _items) {
				pos = Comp.IndexOfAny(pv1 + startIndex, _size - startIndex, pf, lf, false);
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		public unsafe int IndexOfAny(int startIndex, int count, char* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (lf < 1 || count == 0)
				return -1;

			int pos;

			fixed (char* pv1 = _items) {
				pos = Comp.IndexOfAny(pv1 + startIndex, count, pf, lf, false);
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		/// <summary>
		/// Last position of item in the whole content, or -1.
		/// </summary>
		public int LastIndexOf(char item) => LastIndexOf(item, 0);

		/// <summary>
		/// startIndex is the lower bound of the searched range, which runs to the end of the
		/// content. The last match in that range is returned. Example: "abcab" with item 'a' and
		/// startIndex 1 searches "bcab" and returns 3.
		/// </summary>
		public unsafe int LastIndexOf(char item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (startIndex == _size)
				return -1;

			int pos;

			fixed (char* pf = _items) {
				pos = Comp.LastIndexOf(pf + startIndex, _size - startIndex, item);
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		/// <summary>
		/// The window [startIndex, startIndex + count) is scanned, and the last match inside it is
		/// returned as a content index.
		/// </summary>
		public unsafe int LastIndexOf(char item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (count == 0)
				return -1;

			int pos;

			fixed (char* pf = _items) {
				pos = Comp.LastIndexOf(pf + startIndex, count, item);
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		/// <summary>
		/// Returns the last position, within the tail from startIndex, of any char in items.
		/// </summary>
		public unsafe int LastIndexOfAny(int startIndex, char[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int lc = items.Length;

			if (lc == 0 || startIndex == _size)
				return -1;

			int pos;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					pos = Comp.LastIndexOfAny(pf1 + startIndex, _size - startIndex, pf2, lc, false);
				}
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		public unsafe int LastIndexOfAny(int startIndex, int count, char[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int lc = items.Length;

			if (lc == 0 || count == 0)
				return -1;

			int pos;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					pos = Comp.LastIndexOfAny(pf1 + startIndex, count, pf2, lc, false);
				}
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		/// <summary>
		/// Pointer form, where the set is lf chars at pf. An lf below 1 gives -1.
		/// </summary>
		public unsafe int LastIndexOfAny(int startIndex, char* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (lf < 1 || startIndex == _size)
				return -1;

			int pos;

			fixed (char* pv1 = _items) {
				pos = Comp.LastIndexOfAny(pv1 + startIndex, _size - startIndex, pf, lf, false);
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		public unsafe int LastIndexOfAny(int startIndex, int count, char* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (lf < 1 || count == 0)
				return -1;

			int pos;

			fixed (char* pv1 = _items) {
				pos = Comp.LastIndexOfAny(pv1 + startIndex, count, pf, lf, false);
			}

			if (pos == -1)
				return -1;

			return pos + startIndex;
		}

		/// <summary>
		/// pf is passed as both source and destination, so Comp.Remove compacts the kept chars in
		/// place. The new length goes straight into _size through out, and the return value is the
		/// number of chars removed.
		/// </summary>
		public unsafe int RemoveAll(char item)
		{
			if (_size == 0)
				return 0;

			fixed (char* pf = _items) {
				return Comp.Remove(false, pf, pf, _size, out _size, item, false);
			}
		}

		/// <summary>
		/// The compacted range reaches the end of the content, so no tail has to move. _size only
		/// drops by the removed count, and pos, the kept length, is not needed.
		/// </summary>
		public unsafe int RemoveAll(char item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (startIndex == _size)
				return 0;

			fixed (char* pf = _items) {
				int pos;

				char* pt = pf + startIndex;

				int count = Comp.Remove(false, pt, pt, _size - startIndex, out pos, item, false);

				_size -= count;

				return count;
			}
		}

		public unsafe int RemoveAll(char item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (count == 0)
				return 0;

			int pos;

			fixed (char* pf = _items) {
				char* pt = pf + startIndex;

				int icount = Comp.Remove(false, pt, pt, count, out pos, item, false);

				// Comp.Remove leaves the kept chars of the window packed at its start, pos chars
				// long. The content after the window is shifted down to close the gap. Example:
				// _size 10, startIndex 2 and count 5 with 2 matches give pos 3. The 3 chars from
				// index 7 move to index 5, and _size becomes 8.
				if (icount != 0) {
					General.Copy(pt + count, pt + pos, _size - (startIndex + count));

					_size -= icount;
				}

				return icount;
			}
		}

		/// <summary>
		/// Removes every char found in items from the whole content in place, with _size updated
		/// through out.
		/// </summary>
		public unsafe int RemoveAllAny(char[] items)
		{
			int lc = items.Length;

			if (lc == 0 || _size == 0)
				return 0;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					return Comp.RemoveAny(false, pf1, pf1, _size, out _size, pf2, lc, false, false);
				}
			}
		}

		public unsafe int RemoveAllAny(int startIndex, char[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int lc = items.Length;

			if (lc == 0 || startIndex == _size)
				return 0;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					int pos;

					char* pt = pf1 + startIndex;

					// The range runs to the end of the content, so subtracting the removed count
					// from _size is all that is needed.
					int count = Comp.RemoveAny(false, pt, pt, _size - startIndex, out pos, pf2, lc, false, false);

					_size -= count;

					return count;
				}
			}
		}

		public unsafe int RemoveAllAny(int startIndex, int count, char[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int lc = items.Length;

			if (lc == 0 || count == 0)
				return 0;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					int pos;

					char* pt = pf1 + startIndex;

					int icount = Comp.RemoveAny(false, pt, pt, count, out pos, pf2, lc, false, false);

					// Shifts the content after the window down to the end of the kept chars, as in
					// RemoveAll with a count.
					if (icount != 0) {
						General.Copy(pt + count, pt + pos, _size - (startIndex + count));

						_size -= icount;
					}

					return icount;
				}
			}
		}


		/// <summary>
		/// Pointer form, where the set is lf chars at pf. An lf below 1 removes nothing.
		/// </summary>
		public unsafe int RemoveAllAny(char* pf, int lf)
		{
			if (lf < 1 || _size == 0)
				return 0;

			fixed (char* pv1 = _items) {
				return Comp.RemoveAny(false, pv1, pv1, _size, out _size, pf, lf, false, false);
			}
		}

		public unsafe int RemoveAllAny(int startIndex, char* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (lf < 1 || startIndex == _size)
				return 0;

			fixed (char* pv1 = _items) {
				int pos;

				char* pt = pv1 + startIndex;
				// The range runs to the end, so no shift follows. Only _size shrinks.
				int icount = Comp.RemoveAny(false, pt, pt, _size - startIndex, out pos, pf, lf, false, false);

				_size -= icount;

				return icount;
			}
		}

		public unsafe int RemoveAllAny(int startIndex, int count, char* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (lf < 1 || count == 0)
				return 0;

			fixed (char* pv1 = _items) {
				int pos;

				char* pt = pv1 + startIndex;
				int icount = Comp.RemoveAny(false, pt, pt, count, out pos, pf, lf, false, false);

				// The tail after the window is moved only when something was removed. Otherwise
				// pos equals count and the copy would change nothing.
				if (icount != 0) {
					General.Copy(pt + count, pt + pos, _size - (startIndex + count));

					_size -= icount;
				}

				return icount;
			}
		}

		/// <summary>
		/// Finds the last occurrence and removes that single char through RemoveAt. It returns the
		/// char's former position, or -1 with the content unchanged.
		/// </summary>
		public unsafe int RemoveLastOf(char item)
		{
			if (_size == 0)
				return -1;

			fixed (char* pf = _items) {
				int pos = Comp.LastIndexOf(pf, _size, item);

				if (pos != -1)
					RemoveAt(pos);

				return pos;
			}
		}

		public unsafe int RemoveLastOf(char item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (startIndex == _size)
				return -1;

			fixed (char* pf = _items) {
				int pos = Comp.LastIndexOf(pf + startIndex, _size - startIndex, item);

				// pos += startIndex turns the tail-relative result into a content index, which
				// both RemoveAt and the return value use.
				if (pos != -1)
					RemoveAt(pos += startIndex);

				return pos;
			}
		}

		public unsafe int RemoveLastOf(char item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (count == 0)
				return -1;

			fixed (char* pf = _items) {
				int pos = Comp.LastIndexOf(pf + startIndex, count, item);

				if (pos != -1)
					RemoveAt(pos += startIndex);

				return pos;
			}
		}

		/// <summary>
		/// Removes the last char that matches any char in items and returns its former index. An
		/// empty set or an empty buffer gives -1.
		/// </summary>
		public unsafe int RemoveLastOfAny(char[] items)
		{
			int lc = items.Length;

			if (lc == 0 || _size == 0)
				return -1;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					int pos = Comp.LastIndexOfAny(pf1, _size, pf2, lc, false);

					if (pos != -1)
						RemoveAt(pos);

					return pos;
				}
			}
		}

		public unsafe int RemoveLastOfAny(int startIndex, char[] items)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int lc = items.Length;

			if (lc == 0 || startIndex == _size)
				return -1;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					int pos = Comp.LastIndexOfAny(pf1 + startIndex, _size - startIndex, pf2, lc, false);

					if (pos != -1)
						RemoveAt(pos += startIndex);

					return pos;
				}
			}
		}

		public unsafe int RemoveLastOfAny(int startIndex, int count, char[] items)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			int lc = items.Length;

			if (lc == 0 || count == 0)
				return -1;

			fixed (char* pf1 = _items) {
				fixed (char* pf2 = items) {
					int pos = Comp.LastIndexOfAny(pf1 + startIndex, count, pf2, lc, false);

					if (pos != -1)
						RemoveAt(pos += startIndex);

					return pos;
				}
			}
		}

		/// <summary>
		/// Pointer form, where the set is lf chars at pf. An lf below 1 gives -1.
		/// </summary>
		public unsafe int RemoveLastOfAny(char* pf, int lf)
		{
			if (lf < 1 || _size == 0)
				return -1;

			fixed (char* pv1 = _items) {
				int pos = Comp.LastIndexOfAny(pv1, _size, pf, lf, false);

				if (pos != -1)
					RemoveAt(pos);

				return pos;
			}
		}

		public unsafe int RemoveLastOfAny(int startIndex, char* pf, int lf)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (lf < 1 || startIndex == _size)
				return -1;

			fixed (char* pv1 = _items) {
				int pos = Comp.LastIndexOfAny(pv1 + startIndex, _size - startIndex, pf, lf, false);

				if (pos != -1)
					RemoveAt(pos += startIndex);

				return pos;
			}
		}

		public unsafe int RemoveLastOfAny(int startIndex, int count, char* pf, int lf)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (lf < 1 || count == 0)
				return -1;

			fixed (char* pv1 = _items) {
				int pos = Comp.LastIndexOfAny(pv1 + startIndex, count, pf, lf, false);

				if (pos != -1)
					RemoveAt(pos += startIndex);

				return pos;
			}
		}

		/// <summary>
		/// Mirrors RemoveLastOf but removes the first occurrence. It returns that char's former
		/// index, or -1.
		/// </summary>
		public unsafe int RemoveOf(char item)
		{
			if (_size == 0)
				return -1;

			fixed (char* pf = _items) {
				int pos = Comp.IndexOf(pf, _size, item);

				if (pos != -1)
					RemoveAt(pos);

				return pos;
			}
		}

		public unsafe int RemoveOf(char item, int startIndex)
		{
			if (startIndex > _size || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (startIndex == _size)
				return -1;

			fixed (char* pf = _items) {
				int pos = Comp.IndexOf(pf + startIndex, _size - startIndex, item);

				if (pos != -1)
					RemoveAt(pos += startIndex);

				return pos;
			}
		}

		public unsafe int RemoveOf(char item, int startIndex, int count)
		{
			if (startIndex + count > _size || startIndex < 0 || count < 0)
				throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

			if (count == 0)
				return -1;

			fixed (char* pf = _items) {
				int pos = Comp.IndexOf(pf + startIndex, count, item);

				// The offset is added before RemoveAt, because the search ran on a pointer that
				// starts at startIndex.
				if (pos != -1)
					RemoveAt(pos += startIndex);

				return pos;
			}
		}
	}
}
