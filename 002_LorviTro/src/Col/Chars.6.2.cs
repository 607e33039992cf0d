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

        #region Replace -  SearchAndReplace
        /// <summary>
        /// An empty replacement is treated as removal, which delegates to RemoveAll.
        /// </summary>
        public unsafe int ReplaceAll(char[] f, char[] r, Ordinal comp)
        {
            int lr = r.Length;
            if (lr == 0)
                return RemoveAll(f, comp);
            int lf = f.Length;
            // An empty search, or one longer than the content, can never match, so 0 is returned
            // without pinning anything.
            if (lf == 0 || _size < lf)
                return 0;
            fixed (char* pf = f, pr = r)
                return ReplaceAll(pf, lf, pr, lr, comp);
        }
        public int ReplaceAll(char[] f, char[] r, int startIndex, Ordinal comp) =>
            ReplaceAll(f, r, startIndex, _size - startIndex, comp);
        public unsafe int ReplaceAll(char[] f, char[] r, int startIndex, int count, Ordinal comp)
        {
            int lr = r.Length;
            if (lr == 0)
                return RemoveAll(f, startIndex, count, comp);
            int lf = f.Length;
            // Here only the range length matters, since a match must fit inside count chars.
            if (lf == 0 || count < lf)
                return 0;
            fixed (char* pf = f, pr = r)
                return ReplaceAll(pf, lf, pr, lr, startIndex, count, comp);
        }
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, Ordinal comp)
        {
            if (_size == 0 || lf < 1 || _size < lf)
                return 0;
            fixed (char* items = _items)
            {
                // A replacement that is no longer than the match never needs more room, so it is
                // done in place without collecting locations first.
                if (lf >= lr)
                {
                    if (lf == lr)
                        return TxtComp.ReplaceEqual(false, items, items, _size, pf, pr, lf, comp);
                    else
                        return TxtComp.ReplaceMinor(false, items, items, _size, out _size, pf, lf, pr, lr, false, comp);
                }
                // All match positions are collected before anything is written. Growing
                // replacements shift later text, so the positions must be known up front.
                var locations = TxtComp.Locations(null, 0, items, _size, pf, lf, false, comp);
                // A null result and an empty result both mean no match, so the buffer is left
                // untouched.
                if (locations == null)
                    return 0;
                int mLen = locations.Length;
                if (mLen == 0)
                    return 0;
                // Each match changes the length by lr - lf. For example, 10 chars with 3 matches
                // of lf = 2 and lr = 5 give 10 + 3 * 3 = 19.
                int newSize = (lr - lf) * mLen + _size;
                if (_cap < newSize)
                {
                    // The new array is sized by the growth alone. ReplaceLocations then reads from
                    // the old items and writes straight into the new buffer, so the old contents
                    // are copied and expanded in one pass.
                    var newItems = newArraySum(newSize - _size);
                    fixed (char* newItemsPtr = newItems)
                        fixed (int* lPtr = locations.Array)
                            Comp.ReplaceLocations(lPtr, mLen, items, _size, newItemsPtr, lf, pr, lr, false, false);
                    _items = newItems;
                }
                else
                    fixed (int* lPtr = locations.Array)
                        Comp.ReplaceLocations(lPtr, mLen, items, _size, items, lf, pr, lr, false, false);
                // _size is set only after the rewrite, because ReplaceLocations is given the old
                // length.
                _size = newSize;
                return mLen;
            }
        }
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex, Ordinal comp)
        {
            return ReplaceAll(pf, lf, pr, lr, startIndex, _size - startIndex, comp);
        }
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex, int count, Ordinal comp)
        {
            // The range is validated before the empty and too-short shortcuts, so a bad startIndex
            // or count throws even when nothing would be replaced.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || lf < 1 || count < lf)
                return 0;
            fixed (char* items = _items)
            {
                // Match positions and rewrites are relative to this pointer, not to the start of
                // the buffer.
                var ptrI = items + startIndex;
                if (lf >= lr)
                {
                    if (lf == lr)
                        return TxtComp.ReplaceEqual(false, ptrI, ptrI, count, pf, pr, lf, comp);
                    int m;
                    // ReplaceMinor compacts only the count chars of the range. newCount is the
                    // range length after shrinking.
                    if ((m = TxtComp.ReplaceMinor(false, ptrI, ptrI, count, out int newCount, pf, lf, pr, lr, false, comp)) != 0)
                    {
                        // The text after the range is moved left to close the gap left by
                        // shrinking. For example, with startIndex 2, count 6 and newCount 4, the
                        // tail starting at 8 is moved to 6.
                        General.Copy(ptrI + count, ptrI + newCount, _size - (startIndex + count));
                        // The total length shrinks by exactly what the range lost.
                        _size -= count - newCount;
                    }
                    return m;
                }
                var locations = TxtComp.Locations(null, 0, ptrI, count, pf, lf, false, comp);
                if (locations == null)
                    return 0;
                int mLen;
                if ((mLen = locations.Length) == 0)
                    return 0;
                // The growth is computed from matches found inside the range only, but it is added
                // to the whole length.
                int newSize = (lr - lf) * mLen + _size;
                if (_cap < newSize)
                {
                    var newItems = newArraySum(newSize - _size);
                    fixed (char* newItemsPtr = newItems)
                    {
                        // The new buffer is filled from startIndex on by ReplaceLocations, so the
                        // untouched prefix has to be copied over by hand first.
                        General.Copy(items, newItemsPtr, startIndex);
                        fixed (int* lPtr = locations.Array)
                            Comp.ReplaceLocations(lPtr, mLen, ptrI, _size - startIndex, newItemsPtr + startIndex, lf, pr, lr, false, false);
                    }
                    _items = newItems;
                }
                else
                    fixed (int* lPtr = locations.Array)
                        Comp.ReplaceLocations(lPtr, mLen, ptrI, _size - startIndex, ptrI, lf, pr, lr, false, false);
                _size = newSize;
                return mLen;
            }
        }

        /// <summary>
        /// Each char of the buffer that is found in items is overwritten by rep. The length never
        /// changes. The return value is whatever ReplaceAny reports.
        /// </summary>
        public unsafe int ReplaceAllAny(char rep, Ordinal comp, char[] items)
        {
            int lf = items.Length;
            if (lf == 0 || _size == 0)
                return 0;
            fixed (char* ptrI = _items, ptrF = items)
                return TxtComp.ReplaceAny(false, ptrI, ptrI, _size, ptrF, lf, rep, comp);
        }
        public unsafe int ReplaceAllAny(int startIndex, char rep, Ordinal comp, char[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            // startIndex may equal _size, which leaves an empty tail, and then nothing is
            // replaced.
            if (lf == 0 || startIndex == _size)
                return 0;
            fixed (char* ptrI = _items, ptrF = items)
            {
                var ptrIS = ptrI + startIndex;
                return TxtComp.ReplaceAny(false, ptrIS, ptrIS, _size - startIndex, ptrF, lf, rep, comp);
            }
        }
        public unsafe int ReplaceAllAny(int startIndex, int count, char rep, Ordinal comp, char[] items)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf = items.Length;
            if (lf == 0 || count == 0)
                return 0;
            fixed (char* ptrI = _items, ptrF = items)
            {
                var ptrIS = ptrI + startIndex;
                return TxtComp.ReplaceAny(false, ptrIS, ptrIS, count, ptrF, lf, rep, comp);
            }
        }
        public unsafe int ReplaceAllAny(char rep, char* pf, int lf, Ordinal comp)
        {
            if (lf < 1 || _size == 0)
                return 0;
            fixed (char* ptrI = _items)
                return TxtComp.ReplaceAny(false, ptrI, ptrI, _size, pf, lf, rep, comp);
        }
        public unsafe int ReplaceAllAny(int startIndex, char rep, char* pf, int lf, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size)
                return 0;
            fixed (char* ptrI = _items)
            {
                var ptrIS = ptrI + startIndex;
                return TxtComp.ReplaceAny(false, ptrIS, ptrIS, _size - startIndex, pf, lf, rep, comp);
            }
        }
        public unsafe int ReplaceAllAny(int startIndex, int count, char rep, char* pf, int lf, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0)
                return 0;
            fixed (char* ptrI = _items)
            {
                var ptrIS = ptrI + startIndex;
                return TxtComp.ReplaceAny(false, ptrIS, ptrIS, count, pf, lf, rep, comp);
            }
        }
        #endregion
        #region Construction
        public Chars(string str) : this(str, 0, str == null ? 0 : str.Length, 4) { }
        public Chars(string str, int count) : this(str, 0, count, 4) { }
        public Chars(string str, int strIndex, int count) : this(str, strIndex, count, 4) { }
        /// <summary>
        /// extraCap is spare capacity added on top of count, and the total is passed through
        /// Calc.AddIfOdd.
        /// </summary>
        public unsafe Chars(string str, int strIndex, int count, int extraCap)
        {
            // A count of zero is accepted only with strIndex 0, which also allows a null str. Any
            // negative count, or a zero count with another index, throws.
            if (count < 1)
                if (count == 0 && strIndex == 0)
                {
                    // With no chars and no extra capacity, no array is allocated at all.
                    if (extraCap > 0)
                    {
                        _cap = Calc.AddIfOdd(extraCap);
                        _items = new char[_cap];
                    }
                    return;
                }
                else
                    throw new ArgumentOutOfRangeException("strIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // str is dereferenced here, so a null str with a positive count fails at this point.
            if (strIndex < 0 || strIndex + count > str.Length)
                throw new ArgumentOutOfRangeException("strIndex,count,extraCap", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _items = new char[_cap = Calc.AddIfOdd(extraCap + count)];
            fixed (char* pf = str, pr = _items)
                General.Copy(pf + strIndex, pr, count);
            // Only count chars are live. The rest of the capacity is spare room.
            _size = count;
        }
        #endregion
        #region SimpleMethods
        public unsafe string StringCopy
        {
            get => ToString();
            set
            {
                // null and "" both set the length to 0 and keep the existing buffer.
                _size = value == null ? 0 : value.Length;
                if (_size == 0)
                    return;
                // The buffer is replaced only when it is too small. Old contents need not survive
                // because they are overwritten right after.
                if (_cap < _size)
                    _items = newArrayMin(_size);
                fixed (char* pf = value, pr = _items)
                    General.Copy(pf, pr, _size);
            }
        }
        #endregion

        #region Append - ByChars
        #region Append
        public unsafe void Append(string str)
        {
            int l;
            // null is treated like an empty string and appends nothing.
            if ((l = str == null ? 0 : str.Length) != 0)
                fixed (char* ptr = str)
                    Append(ptr, l);
        }
        public unsafe void Append(string str, int count)
        {
            // Only the upper bound is checked here. count == 0 appends nothing.
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Append(ptr, count);
        }
        public unsafe void Append(string str, int strIndex, int count)
        {
            // The sum strIndex + count is checked against the string length together with a
            // non-negative strIndex.
            if (strIndex < 0 || str.Length < strIndex + count)
                throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Append(ptr + strIndex, count);
        }
        #endregion

        #region Defines
        #region Insert
        public unsafe void Insert(int startIndex, string str)
        {
            int l;
            if ((l = (str == null ? 0 : str.Length)) != 0)
                fixed (char* ptr = str)
                    Insert(startIndex, ptr, l);
        }
        public unsafe void Insert(int startIndex, string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Insert(startIndex, ptr, count);
        }
        public unsafe void Insert(int startIndex, string str, int strIndex, int count)
        {
            if (strIndex < 0 || str.Length < strIndex + count)
                throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Insert(startIndex, ptr + strIndex, count);
        }
        #endregion

        #region Replace
        public unsafe void ReplaceRange(int startIndex, string r)
        {
            int lr = r.Length;
            // An empty replacement removes everything from startIndex to the end instead.
            if (lr == 0)
                RemoveRange(startIndex);
            else
                fixed (char* pr = r)
                    ReplaceRange(startIndex, pr, lr);
        }
        public unsafe void ReplaceRange(int startIndex, int count, string r)
        {
            int lr = r.Length;
            // An empty replacement just removes the range.
            if (lr == 0)
                RemoveRange(startIndex, count);
            else
                fixed (char* pr = r)
                    ReplaceRange(startIndex, count, pr, lr);
        }
        #endregion

        #region Set
        public unsafe void Set(int startIndex, string str)
        {
            int l;
            // An empty str writes nothing, so startIndex is not validated in that case.
            if ((l = str.Length) != 0)
                fixed (char* ptr = str)
                    Set(startIndex, ptr, l);
        }
        public unsafe void Set(int startIndex, string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Set(startIndex, ptr, count);
        }
        public unsafe void Set(int startIndex, string str, int strIndex, int count)
        {
            if (strIndex < 0 || str.Length < strIndex + count)
                throw new ArgumentOutOfRangeException("strIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
                fixed (char* ptr = str)
                    Set(startIndex, ptr + strIndex, count);
        }
        #endregion
        #endregion
        #endregion

        #region CompareAndExist - ByChars

        #region Equals & Begins & Ends
        public unsafe bool Equals(string str2)
        {
            int lenS2 = str2.Length;
            // Strings of length 0 or 1 are compared directly. An empty str always matches, and a
            // single char needs a non-empty buffer.
            if (lenS2 < 2)
                return (lenS2 == 0 || (_size > 0 && str2[0] == _items[0]));
            // Only the first lenS2 chars are compared, so this is a prefix test, not full
            // equality.
            if (lenS2 > _size)
                return false;
            fixed (char* p1 = _items, p2 = str2)
                return Comp.Equal(p1, p2, lenS2);
        }
        public unsafe bool Equals(string str2, int startIndex)
        {
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            int lenS2 = str2.Length;
            // A single char needs startIndex to lie inside the content. Longer strings must fit
            // before the end.
            if (lenS2 < 2)
                return (lenS2 == 0 || ((_size > startIndex) && str2[0] == _items[startIndex]));
            if (startIndex + lenS2 > _size)
                return false;
            fixed (char* p1 = _items, p2 = str2)
                return Comp.Equal(p1 + startIndex, p2, lenS2);
        }
        public unsafe bool EndsWith(string str2)
        {
            int lenS2 = str2.Length;
            // A single char is compared with the last char of the content.
            if (lenS2 < 2)
                return (lenS2 == 0 || (_size > 0 && str2[0] == _items[_size - 1]));
            if (lenS2 > _size)
                return false;
            fixed (char* p1 = _items, p2 = str2)
                return Comp.Equal(p1 + (_size - lenS2), p2, lenS2);
        }
        /// <summary>
        /// Equals already performs a prefix comparison, so it serves as StartsWith.
        /// </summary>
        public bool StartsWith(string str2) => Equals(str2);
        #endregion

        #region Exist & Count
        public unsafe bool Contains(string str, bool last)
        {
            int lStr;
            // A str longer than the content can never be found.
            if (_size == 0 || _size < (lStr = str.Length))
                return false;
            fixed (char* pt = _items, ps = str)
                if (!last)
                    return (Comp.IndexOf(pt, _size, ps, lStr, false) != -1);
                else
                    return (Comp.LastIndexOf(pt, _size, ps, lStr, false) != -1);
        }
        public unsafe int CountOf(string str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int newSize = _size - startIndex;
            int lStr;
            // The tail is empty or shorter than str, so no occurrence is possible.
            if (newSize == 0 || newSize < (lStr = str.Length))
                return 0;
            fixed (char* pt = _items, ps = str)
                return Comp.Count(pt + startIndex, newSize, ps, lStr, false);
        }
        public unsafe int CountOf(string str, int startIndex, int count)
        {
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
        public unsafe int RemoveAll(string str)
        {
            int lStr;
            // Remove compacts the whole buffer in place and writes the new length into _size.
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
                // The range runs to the end of the content, so no tail shift is needed. _size
                // drops by one str length per removal.
                if ((count = Comp.Remove(false, ptrI, ptrI, ptrI, newSize, out newSize, ps, lStr, false, false)) != 0)
                    _size -= count * lStr;
                return count;
            }
        }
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
                if ((count2 = Comp.Remove(false, ptrI, ptrI, ptrI, count, out val, ps, lStr, false, false)) != 0)
                {
                    // The text after the range is moved left onto the compacted end of the range.
                    // val is the range length after removal.
                    General.Copy(ptrI + count, ptrI + val, _size - (startIndex + count));
                    // Each removal takes out lStr chars. For example, 2 removals of "ab" shrink
                    // the length by 4.
                    _size -= count2 * lStr;
                }
                return count2;
            }
        }

        public unsafe int RemoveLastOf(string str)
        {
            int lStr;
            if (_size == 0 || _size < (lStr = str.Length))
                return -1;
            fixed (char* pi = _items, ps = str)
            {
                int count;
                // The index is taken before RemoveRange runs. The returned index is the one that
                // was removed, or -1 if nothing matched.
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
                // The search is limited to count chars. The result is made absolute before it is
                // removed or returned.
                if ((val = Comp.LastIndexOf(pi + startIndex, count, ps, lStr, false)) != -1)
                    RemoveRange(val += startIndex, lStr);
                return val;
            }
        }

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
        public unsafe int ReplaceAll(string f, string r)
        {
            int lr = r.Length;
            // An empty replacement turns into a plain removal of every match.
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
            // The count runs from startIndex to the end. Range checking is left to the count
            // overload.
            return ReplaceAll(f, r, startIndex, _size - startIndex);
        }
        public unsafe int ReplaceAll(string f, string r, int startIndex, int count)
        {
            int lr = r.Length;
            if (lr == 0)
                return RemoveAll(f, startIndex, count);
            int lf = f.Length;
            if (lf == 0 || count < lf)
                return 0;
            fixed (char* pf = f, pr = r)
                return ReplaceAll(pf, lf, pr, lr, startIndex, count);
        }
        #endregion

        #region ReplaceOf
        public unsafe int ReplaceOf(string f, string r)
        {
            int lf;
            if (_size == 0 || _size < (lf = f.Length))
                return -1;
            fixed (char* pt = _items, pf = f)
            {
                int index;
                // ReplaceRange takes care of any size change, so a replacement may be longer or
                // shorter than f.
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
                // A match position relative to startIndex is made absolute, and that absolute
                // value is returned.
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
                if ((index = Comp.IndexOf(pt + startIndex, count, pf, lf, false)) != -1)
                    ReplaceRange(index += startIndex, lf, r);
                return index;
            }
        }
        #endregion

        #region ReplaceLastOf
        public unsafe int ReplaceLastOf(string f, string r)
        {
            int lf;
            if (_size == 0 || _size < (lf = f.Length))
                return -1;
            fixed (char* pt = _items, pf = f)
            {
                int index;
                // Only the last match in the searched span is replaced.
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
        public unsafe void AppendLine(string str)
        {
            int l;
            if ((l = str == null ? 0 : str.Length) != 0)
                fixed (char* ptr = str)
                    AppendLine(ptr, l);
            else
                AppendLine();
        }
        public unsafe void AppendLine(string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Errors.SUPERIOR_ARRAY);
            // A zero count still appends a line break rather than doing nothing.
            if (count != 0)
                fixed (char* ptr = str)
                    AppendLine(ptr, count);
            else
                AppendLine();
        }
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
        public unsafe void InsertLine(int startIndex, string str)
        {
            int l;
            if ((l = str == null ? 0 : str.Length) != 0)
                fixed (char* ptr = str)
                    InsertLine(startIndex, ptr, l);
            else
                InsertLine(startIndex);
        }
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
        public unsafe bool Contains(string str, Ordinal comp, bool last)
        {
            int lStr;
            if (_size == 0 || _size < (lStr = str.Length))
                return false;
            fixed (char* pstr = _items, ps = str)
                return TxtComp.Exist(pstr, _size, ps, lStr, false, comp, last);
        }
        public unsafe int CountOf(string str, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int newSize = _size - startIndex, lStr;
            // An empty tail, or one shorter than str, yields 0 without calling the comparer.
            if (newSize == 0 || newSize < (lStr = str.Length))
                return 0;
            fixed (char* pstr = _items, ps = str)
                return TxtComp.Count(pstr + startIndex, newSize, ps, lStr, false, comp);
        }
        #endregion
    }
}
