/*
 * Adds string-argument operations to the char buffer held in _items, of which the first _size
 * chars are in use: prefix, suffix and positional comparison, existence and counting, removal,
 * replacement, and appending or inserting a line. Most methods follow one path. They check the
 * index arguments, return early when the buffer or window is empty or shorter than the pattern,
 * and pin _items and the string with fixed. They then pass raw pointers and lengths to the Comp or
 * TxtComp helpers. Window searches return indices relative to the window, which are shifted by
 * startIndex before RemoveRange or ReplaceRange edit the buffer. Every removal keeps _size equal
 * to the remaining content length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Txt;
using LorviTro.Uti;
namespace LorviTro.Col
{
    public sealed partial class Chars
    {
        public char[] Array { get; set; }
        public int Length { get; set; }
        #endregion
        #endregion
        #endregion

        #region CompareAndExist - ByChars

        #region Equals & Begins & Ends
        /// <summary>
        /// Checks that the buffer begins with str2, not that the two are the same length: a buffer
        /// "abcd" with str2 "ab" returns true, which is why StartsWith simply forwards here. An
        /// empty str2 returns true. A single char is compared directly without pinning. A null str2
        /// throws NullReferenceException at the Length read.
        /// </summary>
        public unsafe bool Equals(string str2)
        {
            int lenS2 = str2.Length;
            if (lenS2 < 2)
                return (lenS2 == 0 || (_size > 0 && str2[0] == _items[0]));
            if (lenS2 > _size)
                return false;
            fixed (char* p1 = _items, p2 = str2)
                return Comp.Equal(p1, p2, lenS2);
        }
        /// <summary>
        /// Same prefix test, but anchored at startIndex, so it checks whether str2 occurs exactly
        /// at that position. A negative startIndex throws. An empty str2 returns true for any
        /// non-negative startIndex, even one past _size. A one-char str2 is false when startIndex
        /// is not below _size.
        /// </summary>
        public unsafe bool Equals(string str2, int startIndex)
        {
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            int lenS2 = str2.Length;
            if (lenS2 < 2)
                return (lenS2 == 0 || ((_size > startIndex) && str2[0] == _items[startIndex]));
            // Rejects a match that would run past the used length before any pointer arithmetic is
            // done.
            if (startIndex + lenS2 > _size)
                return false;
            fixed (char* p1 = _items, p2 = str2)
                return Comp.Equal(p1 + startIndex, p2, lenS2);
        }
        /// <summary>
        /// Compares str2 against the last lenS2 used chars: for buffer "hello" and str2 "lo" the
        /// comparison starts at offset 5 - 2 = 3. A one-char str2 is checked against _items[_size -
        /// 1] without pinning.
        /// </summary>
        public unsafe bool EndsWith(string str2)
        {
            int lenS2 = str2.Length;
            if (lenS2 < 2)
                return (lenS2 == 0 || (_size > 0 && str2[0] == _items[_size - 1]));
            if (lenS2 > _size)
                return false;
            fixed (char* p1 = _items, p2 = str2)
                return Comp.Equal(p1 + (_size - lenS2), p2, lenS2);
        }
        public bool StartsWith(string str2) => Equals(str2);
        #endregion

        #region Exist & Count
        /// <summary>
        /// The last flag only picks the search direction, forward IndexOf or backward LastIndexOf.
        /// Either way the answer is whether the index is not -1. An empty buffer returns false even
        /// for an empty str.
        /// </summary>
        public unsafe bool Contains(string str, bool last)
        {
            int lStr;
            if (_size == 0 || _size < (lStr = str.Length))
                return false;
            fixed (char* pt = _items, ps = str)
                if (!last)
                    return (Comp.IndexOf(pt, _size, ps, lStr, false) != -1);
                else
                    return (Comp.LastIndexOf(pt, _size, ps, lStr, false) != -1);
        }
        /// <summary>
        /// Counts matches of str in the tail from startIndex to _size. startIndex equal to _size is
        /// allowed and yields 0 through the newSize == 0 check.
        /// </summary>
        public unsafe int CountOf(string str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int newSize = _size - startIndex;
            int lStr;
            if (newSize == 0 || newSize < (lStr = str.Length))
                return 0;
            fixed (char* pt = _items, ps = str)
                return Comp.Count(pt + startIndex, newSize, ps, lStr, false);
        }
        public unsafe int CountOf(string str, int startIndex, int count)
        {
            // The window is [startIndex, startIndex + count), and it must end at or before _size.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lStr;
            if (count == 0 || count < (lStr = str.Length))
                return 0;
            fixed (char* pt = _items, ps = str)
                return Comp.Count(pt + startIndex, count, ps, lStr, false);
        }
        #endregion

        #region Remove
        /// <summary>
        /// Compacts the buffer in place: the same pointer is passed as read, write and start
        /// position, and the out argument writes the new length straight into _size.
        /// </summary>
        public unsafe int RemoveAll(string str)
        {
            int lStr;
            if (_size == 0 || _size < (lStr = str.Length))
                return 0;
            fixed (char* pi = _items, ps = str)
                return Comp.Remove(false, pi, pi, pi, _size, out _size, ps, lStr, false, false);
        }
        public unsafe int RemoveAll(string str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int newSize = _size - startIndex, lStr;
            if (newSize == 0 || newSize < (lStr = str.Length))
                return 0;
            fixed (char* pi = _items, ps = str)
            {
                var ptrI = pi + startIndex;
                int count;
                // The window runs to the end of the used chars, so nothing follows it and no tail
                // has to move. _size shrinks by matches times pattern length: buffer "xxabab",
                // startIndex 2, str "ab" gives 2 matches and _size 6 - 4 = 2. The out value
                // newSize is not used afterwards.
                if ((count = Comp.Remove(false, ptrI, ptrI, ptrI, newSize, out newSize, ps, lStr, false, false)) != 0)
                    _size -= count * lStr;
                return count;
            }
        }
        /// <summary>
        /// The local count2 holds the number of removed matches, because count already names the
        /// window length parameter.
        /// </summary>
        public unsafe int RemoveAll(string str, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lStr;
            if (count == 0 || count < (lStr = str.Length))
                return 0;
            fixed (char* pi = _items, ps = str)
            {
                int val;
                var ptrI = pi + startIndex;
                int count2;
                // Only the window is compacted, and val receives its new length. The chars after
                // the window are then moved down to close the gap. For "abXabY", startIndex 0,
                // count 5 and str "ab", the window becomes "X" (val 1). The tail "Y" moves from
                // offset 5 to offset 1, and _size becomes 6 - 2*2 = 2, giving "XY".
                if ((count2 = Comp.Remove(false, ptrI, ptrI, ptrI, count, out val, ps, lStr, false, false)) != 0)
                {
                    General.Copy(ptrI + count, ptrI + val, _size - (startIndex + count));
                    _size -= count2 * lStr;
                }
                return count2;
            }
        }

        /// <summary>
        /// Removes the last occurrence of str and returns its index, or -1 if there is none or the
        /// buffer is empty or too short.
        /// </summary>
        public unsafe int RemoveLastOf(string str)
        {
            int lStr;
            if (_size == 0 || _size < (lStr = str.Length))
                return -1;
            fixed (char* pi = _items, ps = str)
            {
                int count;
                if ((count = Comp.LastIndexOf(pi, _size, ps, lStr, false)) != -1)
                    RemoveRange(count, lStr);
                return count;
            }
        }
        public unsafe int RemoveLastOf(string str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int newSize = _size - startIndex, lStr;
            if (newSize == 0 || newSize < (lStr = str.Length))
                return -1;
            fixed (char* pi = _items, ps = str)
            {
                int count;
                // LastIndexOf returns an index relative to pi + startIndex. The += converts it to
                // an absolute index before both RemoveRange and the return value use it; the local
                // named count holds that index.
                if ((count = Comp.LastIndexOf(pi + startIndex, newSize, ps, lStr, false)) != -1)
                    RemoveRange(count += startIndex, lStr);
                return count;
            }
        }
        public unsafe int RemoveLastOf(string str, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lStr;
            if (count == 0 || count < (lStr = str.Length))
                return -1;
            fixed (char* pi = _items, ps = str)
            {
                int val;
                // Searches only inside [startIndex, startIndex + count) and shifts the found index
                // by startIndex before removing.
                if ((val = Comp.LastIndexOf(pi + startIndex, count, ps, lStr, false)) != -1)
                    RemoveRange(val += startIndex, lStr);
                return val;
            }
        }

        /// <summary>
        /// Forward counterpart of RemoveLastOf: removes the first occurrence and returns its
        /// absolute index or -1.
        /// </summary>
        public unsafe int RemoveOf(string str)
        {
            int lStr;
            if (_size == 0 || _size < (lStr = str.Length))
                return -1;
            fixed (char* pi = _items, ps = str)
            {
                int val;
                if ((val = Comp.IndexOf(pi, _size, ps, lStr, false)) != -1)
                    RemoveRange(val, lStr);
                return val;
            }
        }
        public unsafe int RemoveOf(string str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int newSize = _size - startIndex, lStr;
            if (newSize == 0 || newSize < (lStr = str.Length))
                return -1;
            fixed (char* pi = _items, ps = str)
            {
                int count;
                // Window-relative index from IndexOf is made absolute with += startIndex before
                // RemoveRange.
                if ((count = Comp.IndexOf(pi + startIndex, newSize, ps, lStr, false)) != -1)
                    RemoveRange(count += startIndex, lStr);
                return count;
            }
        }
        public unsafe int RemoveOf(string str, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lStr;
            if (count == 0 || count < (lStr = str.Length))
                return -1;
            fixed (char* pi = _items, ps = str)
            {
                int val;
                if ((val = Comp.IndexOf(pi + startIndex, count, ps, lStr, false)) != -1)
                    RemoveRange(val += startIndex, lStr);
                return val;
            }
        }
        #endregion

        #endregion

        #region ReplaceOf&ReplaceAll - ByChars
        #region ReplaceAll & Define Methods
        #region ReplaceAll
        /// <summary>
        /// An empty replacement is handled as a removal, and that check comes before the pattern
        /// length is looked at. An empty pattern or a buffer shorter than f returns 0. Otherwise
        /// the pointer overload does the work; its return is passed through unchanged.
        /// </summary>
        public unsafe int ReplaceAll(string f, string r)
        {
            int lr = r.Length;
            if (lr == 0)
                return RemoveAll(f);
            int lf = f.Length;
            if (lf == 0 || _size < lf)
                return 0;
            fixed (char* pf = f, pr = r)
                return ReplaceAll(pf, lf, pr, lr);
        }
        public int ReplaceAll(string f, string r, int startIndex)
        {
            // The window runs from startIndex to the end of the used chars. All checks happen in
            // the four-argument overload.
            return ReplaceAll(f, r, startIndex, _size - startIndex);
        }
        public unsafe int ReplaceAll(string f, string r, int startIndex, int count)
        {
            int lr = r.Length;
            // With an empty r, RemoveAll applies its range check on startIndex and count and does
            // the removal.
            if (lr == 0)
                return RemoveAll(f, startIndex, count);
            int lf = f.Length;
            // A window shorter than f cannot contain a match, so 0 is returned before anything is
            // pinned.
            if (lf == 0 || count < lf)
                return 0;
            fixed (char* pf = f, pr = r)
                return ReplaceAll(pf, lf, pr, lr, startIndex, count);
        }
        #endregion

        #region ReplaceOf
        /// <summary>
        /// Replaces only the first occurrence of f with r through ReplaceRange and returns its
        /// index, or -1. Unlike ReplaceAll, an empty r is not routed to a removal here.
        /// </summary>
        public unsafe int ReplaceOf(string f, string r)
        {
            int lf;
            if (_size == 0 || _size < (lf = f.Length))
                return -1;
            fixed (char* pt = _items, pf = f)
            {
                int index;
                if ((index = Comp.IndexOf(pt, _size, pf, lf, false)) != -1)
                    ReplaceRange(index, lf, r);
                return index;
            }
        }
        public unsafe int ReplaceOf(string f, string r, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int i = _size - startIndex, lf;
            if (i == 0 || i < (lf = f.Length))
                return -1;
            fixed (char* pt = _items, pf = f)
            {
                int index;
                // i is the length of the window from startIndex to _size. The found index is
                // window-relative and is shifted by startIndex before ReplaceRange and the return.
                if ((index = Comp.IndexOf(pt + startIndex, i, pf, lf, false)) != -1)
                    ReplaceRange(index += startIndex, lf, r);
                return index;
            }
        }
        public unsafe int ReplaceOf(string f, string r, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if (count == 0 || count < (lf = f.Length))
                return -1;
            fixed (char* pt = _items, pf = f)
            {
                int index;
                // Window-relative match index is made absolute before replacing, so callers always
                // get a position in the whole buffer.
                if ((index = Comp.IndexOf(pt + startIndex, count, pf, lf, false)) != -1)
                    ReplaceRange(index += startIndex, lf, r);
                return index;
            }
        }
        #endregion

        #region ReplaceLastOf
        /// <summary>
        /// Backward counterpart of ReplaceOf: the last occurrence of f is replaced and its index
        /// returned, or -1.
        /// </summary>
        public unsafe int ReplaceLastOf(string f, string r)
        {
            int lf;
            if (_size == 0 || _size < (lf = f.Length))
                return -1;
            fixed (char* pt = _items, pf = f)
            {
                int index;
                if ((index = Comp.LastIndexOf(pt, _size, pf, lf, false)) != -1)
                    ReplaceRange(index, lf, r);
                return index;
            }
        }
        public unsafe int ReplaceLastOf(string f, string r, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int i = _size - startIndex, lf;
            if (i == 0 || i < (lf = f.Length))
                return -1;
            fixed (char* pt = _items, pf = f)
            {
                int index;
                // Same absolute-index conversion as the forward version, using LastIndexOf over
                // the tail window.
                if ((index = Comp.LastIndexOf(pt + startIndex, i, pf, lf, false)) != -1)
                    ReplaceRange(index += startIndex, lf, r);
                return index;
            }
        }
        public unsafe int ReplaceLastOf(string f, string r, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if (count == 0 || count < (lf = f.Length))
                return -1;
            fixed (char* pt = _items, pf = f)
            {
                int index;
                // Searches backward inside [startIndex, startIndex + count) only. A match that
                // lies partly outside the window is not found.
                if ((index = Comp.LastIndexOf(pt + startIndex, count, pf, lf, false)) != -1)
                    ReplaceRange(index += startIndex, lf, r);
                return index;
            }
        }
        #endregion
        #endregion
        #endregion

        #region SearchAndReplace - ByChars - Define
        #region AppendLine
        /// <summary>
        /// A null or empty str is treated like no text and falls back to the parameterless
        /// AppendLine.
        /// </summary>
        public unsafe void AppendLine(string str)
        {
            int l;
            if ((l = str == null ? 0 : str.Length) != 0)
                fixed (char* ptr = str)
                    AppendLine(ptr, l);
            else
                AppendLine();
        }
        /// <summary>
        /// Appends the first count chars of str. count above str.Length throws, and a count of 0
        /// falls back to the parameterless overload.
        /// </summary>
        public unsafe void AppendLine(string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    AppendLine(ptr, count);
            else
                AppendLine();
        }
        /// <summary>
        /// Appends str[strIndex .. strIndex + count), and the slice must lie inside str. The
        /// pointer is offset by strIndex before the call.
        /// </summary>
        public unsafe void AppendLine(string str, int strIndex, int count)
        {
            if (strIndex < 0 || str.Length < strIndex + count)
                throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    AppendLine(ptr + strIndex, count);
            else
                AppendLine();
        }
        #endregion
        #region InsertLine
        /// <summary>
        /// A null or empty str falls back to the overload that takes only startIndex. startIndex is
        /// passed on as given and checked by the called overload, if at all.
        /// </summary>
        public unsafe void InsertLine(int startIndex, string str)
        {
            int l;
            if ((l = str == null ? 0 : str.Length) != 0)
                fixed (char* ptr = str)
                    InsertLine(startIndex, ptr, l);
            else
                InsertLine(startIndex);
        }
        /// <summary>
        /// Inserts the first count chars of str at startIndex. A zero count falls back to
        /// InsertLine(startIndex).
        /// </summary>
        public unsafe void InsertLine(int startIndex, string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    InsertLine(startIndex, ptr, count);
            else
                InsertLine(startIndex);
        }
        /// <summary>
        /// Inserts the slice str[strIndex .. strIndex + count) at startIndex, using the same slice
        /// check as the matching AppendLine.
        /// </summary>
        public unsafe void InsertLine(int startIndex, string str, int strIndex, int count)
        {
            if (strIndex < 0 || str.Length < strIndex + count)
                throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    InsertLine(startIndex, ptr + strIndex, count);
            else
                InsertLine(startIndex);
        }
        #endregion
        #endregion
        #region CompareAndExist - ByChars - Define
        /// <summary>
        /// Same as Contains(string, bool), but the match uses the Ordinal comparison mode given by
        /// comp through TxtComp.Exist, with last passed straight to it.
        /// </summary>
        public unsafe bool Contains(string str, Ordinal comp, bool last)
        {
            int lStr;
            if (_size == 0 || _size < (lStr = str.Length))
                return false;
            fixed (char* pstr = _items, ps = str)
                return TxtComp.Exist(pstr, _size, ps, lStr, false, comp, last);
        }
        /// <summary>
        /// Counts matches from startIndex to the end under the comparison mode comp. startIndex
        /// equal to _size gives 0.
        /// </summary>
        public unsafe int CountOf(string str, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int newSize = _size - startIndex, lStr;
            if (newSize == 0 || newSize < (lStr = str.Length))
                return 0;
            fixed (char* pstr = _items, ps = str)
                return TxtComp.Count(pstr + startIndex, newSize, ps, lStr, false, comp);
        }
        #endregion
    }
}
