/*
 * Searches, counts, compares, tests equality of and removes chars in a Chars collection whose live
 * contents are the first _size entries of the _items buffer. Each method checks its arguments,
 * pins _items with fixed and hands a pointer plus a length to a Comp helper, so those helpers only
 * see a window of live chars. Window-relative results from Comp become collection indices by
 * adding startIndex back, and -1 means nothing was found. Overloads taking only startIndex accept
 * startIndex == _size as an empty window, while those taking count require the window to end at or
 * before _size. Bulk removals pack the buffer in place and lower _size; single removals locate one
 * index and pass it to RemoveAt.
 */
using LorviTro.Lit;
using LorviTro.Mem;
using System;

namespace LorviTro.Col
{
    public sealed partial class Chars
    {
        /// <summary>
        /// Binary search over the first _size chars, so they must already be in ascending order for
        /// the result to mean anything. When first is true and a match is found, the index is
        /// walked back to the earliest equal char.
        /// </summary>
        public unsafe int BinarySearch(char item, bool first)
        {
            if (_size == 0) return -1;
            fixed (char* p = _items)
            {
                int i = Comp.BinarySearch(p, _size, item);
                // Only a result above 0 can move back: 0 is already the first slot, and any result
                // of 0 or below skips the walk. The loop stops at 0 before it could read p[-1].
                // Example: in "abbbc" a search for 'b' may land on 2; p[1] is 'b' so i becomes 1,
                // p[0] is 'a' so 1 is returned.
                if (first && i > 0)
                    while (p[i - 1] == item)
                        if ((i = i - 1) == 0)
                            break;
                return i;
            }
        }
        /// <summary>
        /// Orders two collections char by char by numeric char value; when one is a prefix of the
        /// other the shorter sorts first, and a null argument sorts below this collection.
        /// </summary>
        public unsafe int CompareTo(Chars col2)
        {
            // i2 becomes the number of chars both sides have, and _i the answer to return if those
            // chars all match, decided by which side is longer.
            int _i, i2;
            if (object.ReferenceEquals(this, col2)) return 0;
            if (col2 == null) return 1;
            if (col2._size == 0) return (_size == 0) ? 0 : 1;
            if (_size == 0) return -1;
            // Example: this "abd" (3) against "abcd" (4) compares 3 chars with _i = -1; they
            // differ at position 2 and 'd' > 'c', so 1 is returned although this side is shorter.
            if (col2._size > _size)
            {
                i2 = _size;
                _i = -1;
            }
            else if (col2._size != _size)
            {
                i2 = col2._size;
                _i = 1;
            }
            else
            {
                i2 = _size;
                _i = 0;
            }
            fixed (char* p1 = _items) fixed (char* p2 = col2._items)
            {
                // The result of Comp.Compare is read as -1 when all i2 chars match and otherwise
                // as the position of the first differing char, whose two values decide the sign.
                i2 = Comp.Compare(p1, p2, i2);
                return (i2 == -1) ? _i : (p1[i2] < p2[i2] ? -1 : 1);
            }
        }
        /// <summary>
        /// Same ordering as the Chars overload, against a whole array; there is no reference
        /// shortcut, and a null array sorts below this collection.
        /// </summary>
        public unsafe int CompareTo(char[] array2)
        {
            int i2, _i;
            if (array2 == null) return 1;
            if ((i2 = array2.Length) == 0) return (_size == 0) ? 0 : 1;
            if (_size == 0) return -1;
            // In the shorter-array branch i2 already holds the array length, which is exactly the
            // count to compare, so only _i has to be set.
            if (i2 > _size)
            {
                i2 = _size;
                _i = -1;
            }
            else if (i2 != _size)
                _i = 1;
            else
                _i = 0;
            fixed (char* p1 = _items, p2 = array2)
            {
                i2 = Comp.Compare(p1, p2, i2);
                return (i2 == -1) ? _i : (p1[i2] < p2[i2] ? -1 : 1);
            }
        }
        /// <summary>
        /// Compares this collection from startIndex to its end with array2 from arrIndex to its
        /// end, using the same prefix rule; array2 must not be null because its Length is read
        /// directly. Indices past either end are allowed and count as an empty remainder.
        /// </summary>
        public unsafe int CompareTo(char[] array2, int startIndex, int arrIndex)
        {
            int _i, len2;
            if (startIndex < 0 || arrIndex < 0) throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
            len2 = array2.Length;
            if (arrIndex >= len2) return (startIndex >= _size) ? 0 : 1; // y xq no hay nada por comparar o xq en este array (array2) no hay suficiente para comparar, asi que o se termina aqui o este array es, por definición, menor.
            if (startIndex >= _size) return -1; // este array s menor xq el otro, que sí tiene, nada por encima de su indice anterior.
            // _i starts as this side's remaining length and len2 as the array's; afterwards _i is
            // the count to compare and len2 is reused as the tie result. Example: _size 10 and
            // startIndex 4 leave 6; array length 5 and arrIndex 1 leave 4; so 4 chars are compared
            // and a full match returns 1.
            _i = _size - startIndex;
            if (_i < (len2 = len2 - arrIndex))
                len2 = -1;
            else if (_i != len2)
            {
                _i = len2;
                len2 = 1;
            }
            else
                len2 = 0;
            fixed (char* p1 = _items, p2 = array2)
            {
                _i = Comp.Compare(p1 + startIndex, p2 + arrIndex, _i);
                // The differing char is read at startIndex or arrIndex plus the offset, because
                // Comp.Compare was given pointers already moved to those starts.
                return (_i == -1) ? len2 : (p1[startIndex + _i] < p2[arrIndex + _i] ? -1 : 1);
            }
        }
        /// <summary>
        /// Compares at most count chars from each side's start; a zero count always gives 0, even
        /// when startIndex is past the end. If both sides hold at least count chars and those
        /// match, 0 is returned whatever follows them.
        /// </summary>
        public unsafe int CompareTo(char[] array2, int startIndex, int arrIndex, int count)
        {
            int _i, len2;
            if (startIndex < 0 || arrIndex < 0) throw new ArgumentOutOfRangeException("startIndex,arrIndex", Errors.NEGATIVE);
            if (count < 1)
                if (count == 0)
                    return 0;
                else throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            len2 = array2.Length;
            if (arrIndex >= len2) return (startIndex >= _size) ? 0 : 1; // y xq no hay nada por comparar o xq en este array (array2) no hay suficiente para comparar, asi que o se termina aqui o este array es, por definición, menor.
            if (startIndex >= _size) return -1; // este array s menor xq el otro, que sí tiene, nada por encima de su indice anterior.
            len2 = len2 - arrIndex;
            _i = _size - startIndex;
            // Each side is cut to what it really has, and the side that runs out first is the
            // lesser when the compared chars match. Example: count 5 with 3 left here and 4 in the
            // array compares 3 and ties to -1; with 6 here and 4 in the array, 4 are compared and
            // a tie gives 1.
            if (_i < count)
                if (len2 < count)
                    if (_i < len2)
                    {
                        count = _i;
                        len2 = -1;
                    }
                    else if (_i != len2)
                    {
                        count = len2;
                        len2 = 1;
                    }
                    else
                    {
                        count = _i;
                        len2 = 0;
                    }
                else
                {
                    count = _i;
                    len2 = -1;
                }
            else if (len2 < count)
            {
                count = len2;
                len2 = 1;
            }
            else
                len2 = 0;
            fixed (char* p1 = _items, p2 = array2)
            {
                count = Comp.Compare(p1 + startIndex, p2 + arrIndex, count);
                return (count == -1) ? len2 : (p1[startIndex + count] < p2[arrIndex + count] ? -1 : 1);
            }
        }
        /// <summary>
        /// Compares up to count chars from startIndex against p2, which must point to at least
        /// count readable chars; only this side can run short, so a tie is either 0 or -1.
        /// </summary>
        public unsafe int CompareTo(char* p2, int startIndex, int count)
        {
            int _i;
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            if (count < 1)
                if (count == 0)
                    return 0;
                else throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            if (startIndex >= _size) return -1; // este array s menor xq el otro, que sí tiene, nada por encima de su indice anterior.
            _i = _size - startIndex;
            if (_i < count)
            {
                count = _i;
                _i = -1;
            }
            else
                _i = 0;
            fixed (char* p1 = _items)
            {
                count = Comp.Compare(p1 + startIndex, p2, count);
                return (count == -1) ? _i : (p1[startIndex + count] < p2[count] ? -1 : 1);
            }
        }
        /// <summary>
        /// With last set the answer is whether Comp.LastIndexOf finds item among the first _size
        /// chars; otherwise it comes from Comp.Exist over the same range.
        /// </summary>
        public unsafe bool Contains(char item, bool last)
        {
            if (_size == 0) return false;
            fixed (char* p = _items) return (!last) ? Comp.Exist(p, _size, item) : (Comp.LastIndexOf(p, _size, item) != -1);
        }
        public unsafe int CountOf(char item, int startIndex)
        {
            // startIndex may equal _size, giving an empty window and a count of 0; a negative or
            // larger value throws.
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return 0;
            fixed (char* p = _items) return Comp.Count(p + startIndex, _size - startIndex, item);
        }
        public unsafe int CountOf(char item, int startIndex, int count)
        {
            // The window startIndex..startIndex+count-1 must fit inside the live chars; a count of
            // 0 returns 0 without pinning the buffer.
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            fixed (char* p = _items) return Comp.Count(p + startIndex, count, item);
        }
        /// <summary>
        /// Counts chars from startIndex to the end that equal any char in items; items must not be
        /// null, and an empty set counts 0. Both buffers are pinned together for the call.
        /// </summary>
        public unsafe int CountOfAny(int startIndex, char[] items)
        {
            int len1;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if ((len1 = items.Length) == 0 || startIndex == _size) return 0;
            fixed (char* p = _items, pf = items) return Comp.CountAny(p + startIndex, _size - startIndex, pf, len1, false);
        }
        public unsafe int CountOfAny(int startIndex, int count, char[] items)
        {
            int len1;
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if ((len1 = items.Length) == 0 || count == 0) return 0;
            fixed (char* p = _items, pf = items) return Comp.CountAny(p + startIndex, count, pf, len1, false);
        }
        /// <summary>
        /// Pointer form of the set: lf is its length, and any value below 1 is treated as an empty
        /// set, so pf is not read.
        /// </summary>
        public unsafe int CountOfAny(int startIndex, char* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return 0;
            fixed (char* p = _items) return Comp.CountAny(p + startIndex, _size - startIndex, pf, lf, false);
        }
        public unsafe int CountOfAny(int startIndex, int count, char* pf, int lf)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;
            fixed (char* p = _items) return Comp.CountAny(p + startIndex, count, pf, lf, false);
        }
        /// <summary>
        /// Equal when both hold the same number of chars and these match position by position;
        /// capacity past _size is never looked at. Sizes 0 and 1 are settled without pinning.
        /// </summary>
        public unsafe bool Equals(Chars col2)
        {
            if (object.ReferenceEquals(this, col2)) return true;
            if ((col2 == null) || (_size != col2._size)) return false;
            if (_size < 2) return ((_size == 0) || (_items[0] == col2._items[0]));
            fixed (char* p1 = _items, p2 = col2._items) return Comp.Equal(p1, p2, _size);
        }
        /// <summary>
        /// True when array2 matches the first array2.Length chars of this collection, so a longer
        /// collection still equals an array that is its prefix; an empty array always matches.
        /// Example: "abc" against ['a','b'] is true, against ['a','b','c','d'] false.
        /// </summary>
        public unsafe bool Equals(char[] array2)
        {
            int len2;
            if ((len2 = array2.Length) < 2) return ((len2 == 0) || ((_size != 0) && (array2[0] == _items[0])));
            if (len2 > _size) return false;
            fixed (char* p1 = _items, p2 = array2) return Comp.Equal(p1, p2, len2);
        }
        /// <summary>
        /// Like the array overload above but the match is tested from startIndex; an empty array
        /// matches even when startIndex is past the end, while a one-char array needs startIndex to
        /// be a live index.
        /// </summary>
        public unsafe bool Equals(char[] array2, int startIndex)
        {
            int len2;
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            if ((len2 = array2.Length) < 2) return ((len2 == 0) || ((_size > startIndex) && (array2[0] == _items[startIndex])));
            if (startIndex + len2 > _size) return false;
            fixed (char* p1 = _items, p2 = array2) return Comp.Equal(p1 + startIndex, p2, len2);
        }
        /// <summary>
        /// Prefix test against count chars at p2; with count 1 the short-circuit reads *p2 only
        /// when the collection is not empty, and count 0 is true without reading p2.
        /// </summary>
        public unsafe bool Equals(char* p2, int count)
        {
            if (count < 2)
                if (count == 1)
                    return ((_size != 0) && (_items[0] == *p2));
                else if (count == 0)
                    return true;
                else throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            if (count > _size) return false;
            fixed (char* p1 = _items) return Comp.Equal(p1, p2, count);
        }
        /// <summary>
        /// Same as the previous overload with the match anchored at startIndex; the one-char path
        /// checks that startIndex is a live index before reading either side.
        /// </summary>
        public unsafe bool Equals(char* p2, int startIndex, int count)
        {
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            if (count < 2)
                if (count == 1)
                    return ((_size > startIndex) && (_items[startIndex] == *p2));
                else if (count == 0)
                    return true;
                else throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            if (startIndex + count > _size) return false;
            fixed (char* p1 = _items) return Comp.Equal(p1 + startIndex, p2, count);
        }
        /// <summary>
        /// Comp.IndexOf works on the window that begins at startIndex, so a hit is shifted back by
        /// startIndex. Example: startIndex 3 and a hit at window offset 2 give 5.
        /// </summary>
        public unsafe int IndexOf(char item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;
            int i;
            fixed (char* p = _items) i = Comp.IndexOf(p + startIndex, _size - startIndex, item);
            // A miss must be passed through before the shift, or it would come back as startIndex
            // - 1.
            if (i == -1) return -1;
            return i + startIndex;
        }
        /// <summary>
        /// Searches only startIndex..startIndex+count-1; an empty window returns -1.
        /// </summary>
        public unsafe int IndexOf(char item, int startIndex, int count)
        {
            int i;
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (char* p = _items) i = Comp.IndexOf(p + startIndex, count, item);
            if (i == -1) return -1;
            return i + startIndex;
        }
        /// <summary>
        /// First position at or after startIndex holding any char of items; an empty items set
        /// finds nothing.
        /// </summary>
        public unsafe int IndexOfAny(int startIndex, char[] items)
        {
            int len1, i;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if ((len1 = items.Length) == 0 || startIndex == _size) return -1;
            fixed (char* p = _items, pf = items) i = Comp.IndexOfAny(p + startIndex, _size - startIndex, pf, len1, false);
            if (i == -1) return -1;
            return i + startIndex;
        }
        public unsafe int IndexOfAny(int startIndex, int count, char[] items)
        {
            int len1, i;
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if ((len1 = items.Length) == 0 || count == 0) return -1;
            fixed (char* p = _items, pf = items) i = Comp.IndexOfAny(p + startIndex, count, pf, len1, false);
            if (i == -1) return -1;
            return i + startIndex;
        }
        /// <summary>
        /// Same search with the set given as lf chars at pf; lf below 1 finds nothing.
        /// </summary>
        public unsafe int IndexOfAny(int startIndex, char* pf, int lf)
        {
            int i;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;
            fixed (char* p = _items) i = Comp.IndexOfAny(p + startIndex, _size - startIndex, pf, lf, false);
            if (i == -1) return -1;
            return i + startIndex;
        }
        /// <summary>
        /// Windowed form of the pointer-set search, limited to count chars from startIndex.
        /// </summary>
        public unsafe int IndexOfAny(int startIndex, int count, char* pf, int lf)
        {
            int i;
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (char* p = _items) i = Comp.IndexOfAny(p + startIndex, count, pf, lf, false);
            if (i == -1) return -1;
            return i + startIndex;
        }
        /// <summary>
        /// startIndex is the lower end of the searched range, not a point to search back from: the
        /// result is the last match at or after startIndex. Example: in "abab", searching 'a' from
        /// 1 gives 2, and from 3 gives -1.
        /// </summary>
        public unsafe int LastIndexOf(char item, int startIndex)
        {
            int i;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;
            fixed (char* p = _items) i = Comp.LastIndexOf(p + startIndex, _size - startIndex, item);
            if (i == -1) return -1;
            return i + startIndex;
        }
        /// <summary>
        /// Last match inside startIndex..startIndex+count-1, returned as a collection index.
        /// </summary>
        public unsafe int LastIndexOf(char item, int startIndex, int count)
        {
            int i;
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (char* p = _items) i = Comp.LastIndexOf(p + startIndex, count, item);
            if (i == -1) return -1;
            return i + startIndex;
        }
        /// <summary>
        /// Last position at or after startIndex holding any char of items.
        /// </summary>
        public unsafe int LastIndexOfAny(int startIndex, char[] items)
        {
            int len1, i;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if ((len1 = items.Length) == 0 || startIndex == _size) return -1;
            fixed (char* p = _items, pf = items) i = Comp.LastIndexOfAny(p + startIndex, _size - startIndex, pf, len1, false);
            if (i == -1) return -1;
            return i + startIndex;
        }
        /// <summary>
        /// Last position inside the count-char window holding any char of items.
        /// </summary>
        public unsafe int LastIndexOfAny(int startIndex, int count, char[] items)
        {
            int len1, i;
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if ((len1 = items.Length) == 0 || count == 0) return -1;
            fixed (char* p = _items, pf = items) i = Comp.LastIndexOfAny(p + startIndex, count, pf, len1, false);
            if (i == -1) return -1;
            return i + startIndex;
        }
        /// <summary>
        /// Pointer-set form of the backward search to the end of the collection.
        /// </summary>
        public unsafe int LastIndexOfAny(int startIndex, char* pf, int lf)
        {
            int i;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;
            fixed (char* p = _items) i = Comp.LastIndexOfAny(p + startIndex, _size - startIndex, pf, lf, false);
            if (i == -1) return -1;
            return i + startIndex;
        }
        /// <summary>
        /// Pointer-set form of the backward search limited to the count-char window.
        /// </summary>
        public unsafe int LastIndexOfAny(int startIndex, int count, char* pf, int lf)
        {
            int i;
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (char* p = _items) i = Comp.LastIndexOfAny(p + startIndex, count, pf, lf, false);
            if (i == -1) return -1;
            return i + startIndex;
        }
        /// <summary>
        /// Comp.Remove gets the buffer as both source and destination, so kept chars are packed
        /// toward the front in place, and the new live length is written straight into _size
        /// through the out argument; the return value is the number removed.
        /// </summary>
        public unsafe int RemoveAll(char item)
        {
            if (_size == 0) return 0;
            fixed (char* p = _items) return Comp.Remove(false, p, p, _size, out _size, item, false);
        }
        /// <summary>
        /// The window runs to the end, so nothing follows it: the packed length llst is not needed
        /// and _size simply drops by the removed count.
        /// </summary>
        public unsafe int RemoveAll(char item, int startIndex)
        {
            int _i;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return 0;
            fixed (char* p = _items)
            {
                char* p3 = p + startIndex;
                _i = Comp.Remove(false, p3, p3, _size - startIndex, out int llst, item, false);
                _size -= _i;
                return _i;
            }
        }
        /// <summary>
        /// Removal inside a window that may have chars after it: the window is packed first, then
        /// the tail is moved down to close the gap.
        /// </summary>
        public unsafe int RemoveAll(char item, int startIndex, int count)
        {
            int _i;
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            fixed (char* p = _items)
            {
                char* p3 = p + startIndex;
                _i = Comp.Remove(false, p3, p3, count, out int llst, item, false);
                // Skipping the move when nothing was removed avoids copying the tail onto itself.
                if (_i != 0)
                {
                    // llst is the window's packed length, so the tail that began at p3 + count now
                    // starts at p3 + llst; the length uses the old _size, so this must run before
                    // _size is lowered. Example: _size 10, startIndex 2, count 5 with 2 matches
                    // gives llst 3, the 3 chars from index 7 move to index 5, and _size becomes 8.
                    General.Copy(p3 + count, p3 + llst, _size - (startIndex + count));
                    _size -= _i;
                }
                return _i;
            }
        }
        /// <summary>
        /// Packs out every char found in items across the whole collection, writing the new length
        /// into _size and returning how many were removed.
        /// </summary>
        public unsafe int RemoveAllAny(char[] items)
        {
            int len;
            if ((len = items.Length) == 0 || _size == 0) return 0;
            fixed (char* p = _items, pf = items) return Comp.RemoveAny(false, p, p, _size, out _size, pf, len, false, false);
        }
        /// <summary>
        /// Removes set members from startIndex to the end; nothing follows the window, so only
        /// _size needs lowering.
        /// </summary>
        public unsafe int RemoveAllAny(int startIndex, char[] items)
        {
            int _i;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if ((_i = items.Length) == 0 || startIndex == _size) return 0;
            fixed (char* p = _items, pf = items)
            {
                char* p3 = p + startIndex;
                _i = Comp.RemoveAny(false, p3, p3, _size - startIndex, out int llst, pf, _i, false, false);
                _size -= _i;
                return _i;
            }
        }
        /// <summary>
        /// Windowed removal of set members, closing the gap with the same tail move as the windowed
        /// RemoveAll.
        /// </summary>
        public unsafe int RemoveAllAny(int startIndex, int count, char[] items)
        {
            int _i;
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if ((_i = items.Length) == 0 || count == 0) return 0;
            fixed (char* p = _items, pf = items)
            {
                char* p3 = p + startIndex;
                _i = Comp.RemoveAny(false, p3, p3, count, out int llst, pf, _i, false, false);
                if (_i != 0)
                {
                    General.Copy(p3 + count, p3 + llst, _size - (startIndex + count));
                    _size -= _i;
                }
                return _i;
            }
        }
        /// <summary>
        /// Pointer-set form of removing every matching char from the whole collection.
        /// </summary>
        public unsafe int RemoveAllAny(char* pf, int lf)
        {
            if (lf < 1 || _size == 0) return 0;
            fixed (char* p = _items) return Comp.RemoveAny(false, p, p, _size, out _size, pf, lf, false, false);
        }
        /// <summary>
        /// lf is reused to hold the removed count once the set length has been passed on.
        /// </summary>
        public unsafe int RemoveAllAny(int startIndex, char* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return 0;
            fixed (char* p = _items)
            {
                char* p3 = p + startIndex;
                lf = Comp.RemoveAny(false, p3, p3, _size - startIndex, out int llst, pf, lf, false, false);
                _size -= lf;
                return lf;
            }
        }
        /// <summary>
        /// lf again becomes the removed count, and the tail move runs only when something went.
        /// </summary>
        public unsafe int RemoveAllAny(int startIndex, int count, char* pf, int lf)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;
            fixed (char* p = _items)
            {
                char* p3 = p + startIndex;
                lf = Comp.RemoveAny(false, p3, p3, count, out int llst, pf, lf, false, false);
                if (lf != 0)
                {
                    General.Copy(p3 + count, p3 + llst, _size - (startIndex + count));
                    _size -= lf;
                }
                return lf;
            }
        }
        /// <summary>
        /// Removes the last occurrence of item and returns the index it had, or -1 with nothing
        /// changed.
        /// </summary>
        public unsafe int RemoveLastOf(char item)
        {
            if (_size == 0) return -1;
            fixed (char* p = _items)
            {
                int i = Comp.LastIndexOf(p, _size, item);
                if (i != -1) RemoveAt(i);
                return i;
            }
        }
        /// <summary>
        /// i is turned into a collection index before RemoveAt, so the value returned is a
        /// collection index too.
        /// </summary>
        public unsafe int RemoveLastOf(char item, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;
            fixed (char* p = _items)
            {
                int i = Comp.LastIndexOf(p + startIndex, _size - startIndex, item);
                if (i != -1) RemoveAt(i += startIndex);
                return i;
            }
        }
        /// <summary>
        /// Removes the last occurrence inside the count-char window from startIndex.
        /// </summary>
        public unsafe int RemoveLastOf(char item, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (char* p = _items)
            {
                int i = Comp.LastIndexOf(p + startIndex, count, item);
                if (i != -1) RemoveAt(i += startIndex);
                return i;
            }
        }
        /// <summary>
        /// Removes the last char that is any of items, returning its former index, or -1 when none
        /// matches or either side is empty.
        /// </summary>
        public unsafe int RemoveLastOfAny(char[] items)
        {
            int len1;
            if ((len1 = items.Length) == 0 || _size == 0) return -1;
            fixed (char* p = _items, pf = items)
            {
                int i = Comp.LastIndexOfAny(p, _size, pf, len1, false);
                if (i != -1) RemoveAt(i);
                return i;
            }
        }
        /// <summary>
        /// Removes the last set member found at or after startIndex.
        /// </summary>
        public unsafe int RemoveLastOfAny(int startIndex, char[] items)
        {
            int len1;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if ((len1 = items.Length) == 0 || startIndex == _size) return -1;
            fixed (char* p = _items, pf = items)
            {
                int i = Comp.LastIndexOfAny(p + startIndex, _size - startIndex, pf, len1, false);
                if (i != -1) RemoveAt(i += startIndex);
                return i;
            }
        }
        /// <summary>
        /// Removes the last set member found inside the count-char window.
        /// </summary>
        public unsafe int RemoveLastOfAny(int startIndex, int count, char[] items)
        {
            int len1;
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if ((len1 = items.Length) == 0 || count == 0) return -1;
            fixed (char* p = _items, pf = items)
            {
                int i = Comp.LastIndexOfAny(p + startIndex, count, pf, len1, false);
                if (i != -1) RemoveAt(i += startIndex);
                return i;
            }
        }
        /// <summary>
        /// Pointer-set form of removing the last matching char; lf below 1 changes nothing.
        /// </summary>
        public unsafe int RemoveLastOfAny(char* pf, int lf)
        {
            if (lf < 1 || _size == 0) return -1;
            fixed (char* p = _items)
            {
                int i = Comp.LastIndexOfAny(p, _size, pf, lf, false);
                if (i != -1) RemoveAt(i);
                return i;
            }
        }
        /// <summary>
        /// Pointer-set form limited to chars at or after startIndex.
        /// </summary>
        public unsafe int RemoveLastOfAny(int startIndex, char* pf, int lf)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return -1;
            fixed (char* p = _items)
            {
                int i = Comp.LastIndexOfAny(p + startIndex, _size - startIndex, pf, lf, false);
                if (i != -1) RemoveAt(i += startIndex);
                return i;
            }
        }
        /// <summary>
        /// Pointer-set form limited to the count-char window from startIndex.
        /// </summary>
        public unsafe int RemoveLastOfAny(int startIndex, int count, char* pf, int lf)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return -1;
            fixed (char* p = _items)
            {
                int i = Comp.LastIndexOfAny(p + startIndex, count, pf, lf, false);
                if (i != -1) RemoveAt(i += startIndex);
                return i;
            }
        }
        /// <summary>
        /// Removes the first occurrence of item and returns its former index, or -1 with nothing
        /// changed.
        /// </summary>
        public unsafe int RemoveOf(char item)
        {
            if (_size == 0) return -1;
            fixed (char* p = _items)
            {
                int i = Comp.IndexOf(p, _size, item);
                if (i != -1) RemoveAt(i);
                return i;
            }
        }
    }
}
