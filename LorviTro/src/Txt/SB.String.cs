/*
 * Adds string-based overloads to SB that work on its char array _items. Of that array, the first
 * _size chars are in use and _cap holds the capacity. Most methods first validate index arguments
 * and return early on empty or too-short input. They then pin the managed string and _items with
 * fixed and pass raw char pointers to pointer-based overloads, or to the Comp and TxtComp
 * routines. Search routines report positions relative to the pinned window start, so each overload
 * adds startIndex back before returning, or before handing the position to RemoveRange or
 * ReplaceRange. Overloads without an Ordinal compare chars exactly through Comp, while the closing
 * region routes comparisons through TxtComp with the Ordinal value.
 */
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Uti;
using System;

namespace LorviTro.Txt
{
    public sealed unsafe partial class SB
    {
        /// <summary>
        /// Replaces, in place within [startIndex, startIndex + count), each char that matches one
        /// of items under comp with rep, and returns what TxtComp.ReplaceAny reports. The range is
        /// checked before the empty test, so a bad range throws even when items is empty. Items
        /// must be non-null because its Length is read.
        /// </summary>
        public int ReplaceAllAny(int startIndex, int count, char rep, Ordinal comp, char[] items)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int li = items.Length;
            // An empty set or an empty range returns 0 without pinning anything.
            if (li == 0 || count == 0) return 0;
            fixed (char* pi = _items, pf = items)
            {
                // Source and destination are both pd, so the replacement rewrites _items where it
                // stands; every ReplaceAllAny overload passes the same leading false.
                char* pd = pi + startIndex;
                return TxtComp.ReplaceAny(false, pd, pd, count, pf, li, rep, comp);
            }
        }

        /// <summary>
        /// Pointer form over the whole used buffer. Nothing here pins pf, so the caller must keep
        /// it valid for lf chars during the call.
        /// </summary>
        public int ReplaceAllAny(char rep, char* pf, int lf, Ordinal comp)
        {
            // An lf below 1 or an empty buffer returns 0 with no call made.
            if (lf < 1 || _size == 0) return 0;
            fixed (char* pi = _items)
                return TxtComp.ReplaceAny(false, pi, pi, _size, pf, lf, rep, comp);
        }

        /// <summary>
        /// Covers [startIndex, _size). A startIndex equal to _size is allowed and yields 0, while
        /// one past it throws.
        /// </summary>
        public int ReplaceAllAny(int startIndex, char rep, char* pf, int lf, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return 0;
            fixed (char* pi = _items)
            {
                char* pd = pi + startIndex;
                return TxtComp.ReplaceAny(false, pd, pd, _size - startIndex, pf, lf, rep, comp);
            }
        }

        /// <summary>
        /// Same window rules as the array overload, but the set arrives as a pointer and length, so
        /// only lf can be tested here.
        /// </summary>
        public int ReplaceAllAny(int startIndex, int count, char rep, char* pf, int lf, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;
            fixed (char* pi = _items)
            {
                char* pd = pi + startIndex;
                return TxtComp.ReplaceAny(false, pd, pd, count, pf, lf, rep, comp);
            }
        }

        /// <summary>
        /// A null str is accepted: it becomes count 0 with strIndex 0, which the main constructor
        /// treats as an empty buffer.
        /// </summary>
        public SB(string str) : this(str, 0, str == null ? 0 : str.Length, 4)
        {
        }

        /// <summary>
        /// Takes the first count chars of str with the default extra room of 4. Str must be
        /// non-null when count is above 0.
        /// </summary>
        public SB(string str, int count) : this(str, 0, count, 4)
        {
        }

        /// <summary>
        /// Copies str[strIndex, strIndex + count) with the default extra room of 4.
        /// </summary>
        public SB(string str, int strIndex, int count) : this(str, strIndex, count, 4)
        {
        }

        /// <summary>
        /// For count above 0 the slice [strIndex, strIndex + count) must lie inside str. Then _size
        /// becomes count, _cap becomes Calc.AddIfEven(extraCap + count), and _cap - count spare
        /// chars go to Mutables.Create. Example: SB("abc") arrives as (str, 0, 3, 4), passes 0 + 3
        /// &lt;= 3, and sets _size 3 and _cap to AddIfEven(7).
        /// </summary>
        public SB(string str, int strIndex, int count, int extraCap)
        {
            if (count > 0)
            {
                if (-1 < strIndex && strIndex + count <= str.Length)
                    fixed (char* ps = str)
                        _items = Mutables.Create(ps + strIndex, _size = count, (_cap = Calc.AddIfEven(extraCap + count)) - count);
                else throw new ArgumentOutOfRangeException("strIndex,count,extraCap", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            else if (count == 0 && strIndex == 0)
            {
                // With count 0 and strIndex 0, an array is created only for a positive extraCap,
                // with _cap = Calc.AddIfEven(extraCap) and _size left at 0. Any other mix, such as
                // a negative count or count 0 with a nonzero strIndex, reaches the throw below.
                if (extraCap > 0)
                    _items = Mutables.Create(0, _cap = Calc.AddIfEven(extraCap));
            }
            else throw new ArgumentOutOfRangeException("strIndex,count,extraCap", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        /// <summary>
        /// Get returns a new string of the first _size chars, or Others.Empty when there are none.
        /// Set replaces the content with value.
        /// </summary>
        public string StringCopy
        {
            get
            {
                fixed (char* ps = _items)
                    return _size == 0 ? Others.Empty : Mutables.Create(ps, _size);
            }

            set
            {
                // _size is assigned inside the condition, so a null or empty value just sets _size
                // to 0 and keeps the array and _cap. When _cap already fits value, the chars are
                // copied over the start of the existing _items.
                if ((_size = value == null ? 0 : value.Length) != 0)
                    if (_cap < _size)
                    {
                        // Growth takes round(_size + 4) as the new capacity and builds a fresh
                        // array holding value plus _cap - _size spare chars. For example, _cap 8
                        // with a 10-char value computes round(14).
                        _cap = round(_size + 4);
                        fixed (char* ps = value)
                            _items = Mutables.Create(ps, _size, _cap - _size);
                    }
                    else fixed (char* ps = value, pi = _items)
                            General.Copy(ps, pi, _size);
            }
        }

        /// <summary>
        /// A null or empty str appends nothing; otherwise str is pinned and forwarded to the
        /// pointer overload.
        /// </summary>
        public void Append(string str)
        {
            int ic = str == null ? 0 : str.Length;
            if (ic != 0) fixed (char* ps = str) Append(ps, ic);
        }

        /// <summary>
        /// Unlike Append(string), str must be non-null here. A count above str.Length throws, and a
        /// count of 0 does nothing.
        /// </summary>
        public void Append(string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (char* ps = str) Append(ps, count);
        }

        /// <summary>
        /// The slice [strIndex, strIndex + count) must lie inside str. A valid count of 0 is a
        /// no-op after that check.
        /// </summary>
        public void Append(string str, int strIndex, int count)
        {
            if (0 <= strIndex && str.Length >= strIndex + count)
            { if (count != 0) fixed (char* ps = str) Append(ps + strIndex, count); }
            else throw new ArgumentOutOfRangeException("strIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        /// <summary>
        /// A null or empty str inserts nothing. In that case startIndex is not checked here,
        /// because the pointer overload is never reached.
        /// </summary>
        public void Insert(int startIndex, string str)
        {
            int ic = str == null ? 0 : str.Length;
            if (ic != 0) fixed (char* ps = str) Insert(startIndex, ps, ic);
        }

        /// <summary>
        /// Str must be non-null, and a count above its length throws. A count of 0 skips the
        /// pointer call, so startIndex goes unchecked.
        /// </summary>
        public void Insert(int startIndex, string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (char* ps = str) Insert(startIndex, ps, count);
        }

        /// <summary>
        /// Validates the source slice of str first; the target startIndex is left to the pointer
        /// Insert.
        /// </summary>
        public void Insert(int startIndex, string str, int strIndex, int count)
        {
            if (0 <= strIndex && str.Length >= strIndex + count)
            { if (count != 0) fixed (char* ps = str) Insert(startIndex, ps + strIndex, count); }
            else throw new ArgumentOutOfRangeException("strIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        /// <summary>
        /// An empty r becomes RemoveRange(startIndex) instead of a zero-length pointer call. R must
        /// be non-null since its Length is read.
        /// </summary>
        public void ReplaceRange(int startIndex, string r)
        {
            int lr = r.Length;
            if (lr == 0) { RemoveRange(startIndex); return; }
            fixed (char* pr = r) ReplaceRange(startIndex, pr, lr);
        }

        /// <summary>
        /// An empty r becomes RemoveRange(startIndex, count); otherwise the range and r's chars go
        /// to the pointer overload.
        /// </summary>
        public void ReplaceRange(int startIndex, int count, string r)
        {
            int lr = r.Length;
            if (lr == 0) { RemoveRange(startIndex, count); return; }
            fixed (char* pr = r) ReplaceRange(startIndex, count, pr, lr);
        }

        /// <summary>
        /// Str must be non-null. An empty str leaves the buffer untouched and skips any startIndex
        /// check.
        /// </summary>
        public void Set(int startIndex, string str)
        {
            int ic = str.Length;
            if (ic != 0) fixed (char* ps = str) Set(startIndex, ps, ic);
        }

        /// <summary>
        /// A count above str.Length throws before anything is pinned.
        /// </summary>
        public void Set(int startIndex, string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (char* ps = str) Set(startIndex, ps, count);
        }

        /// <summary>
        /// Checks that the source slice lies inside str before forwarding it to the pointer Set.
        /// </summary>
        public void Set(int startIndex, string str, int strIndex, int count)
        {
            if (0 <= strIndex && str.Length >= strIndex + count)
            { if (count != 0) fixed (char* ps = str) Set(startIndex, ps + strIndex, count); }
            else throw new ArgumentOutOfRangeException("strIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        /// <summary>
        /// Compares only the first str2.Length chars of the buffer, so content after them does not
        /// matter: with buffer "hello", "he" gives true. An empty str2 always gives true, and a
        /// str2 longer than _size gives false without comparing.
        /// </summary>
        public bool Equals(string str2)
        {
            int ic = str2.Length;
            if (ic == 0) return true;
            if (_size < ic) return false;
            fixed (char* pi = _items, pc = str2)
                return Comp.Equal(pi, pc, ic);
        }

        /// <summary>
        /// Same leading-chars test, starting at offset startIndex, and it needs startIndex +
        /// str2.Length &lt;= _size. An empty str2 returns true before that check, even for a
        /// startIndex past _size.
        /// </summary>
        public bool Equals(string str2, int startIndex)
        {
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
            int ic = str2.Length;
            if (ic == 0) return true;
            if (_size < startIndex + ic) return false;
            fixed (char* pi = _items, pc = str2)
                return Comp.Equal(pi + startIndex, pc, ic);
        }

        /// <summary>
        /// Compares the last ic chars by starting at _size - ic. With _size 5 and "lo", the
        /// comparison starts at offset 3.
        /// </summary>
        public bool EndsWith(string str2)
        {
            int ic = str2.Length;
            if (ic == 0) return true;
            if (_size < ic) return false;
            fixed (char* pi = _items, pc = str2)
                return Comp.Equal(pi + (_size - ic), pc, ic);
        }

        /// <summary>
        /// Delegates to Equals, because that test already checks only the leading str2.Length
        /// chars.
        /// </summary>
        public bool StartsWith(string str2)
        {
            return Equals(str2);
        }

        /// <summary>
        /// Exact search over the whole used buffer. The last flag only chooses between the forward
        /// and the backward Comp routine, and either one answers whether a match exists.
        /// </summary>
        public bool Contains(string str, bool last)
        {
            int ic;
            if (_size == 0 || _size < (ic = str.Length)) return false;
            fixed (char* pi = _items, pc = str)
                if (last == false) return Comp.IndexOf(pi, _size, pc, ic, false) != -1;
                else return Comp.LastIndexOf(pi, _size, pc, ic, false) != -1;
        }

        /// <summary>
        /// Counts exact occurrences in [startIndex, _size). A window shorter than str returns 0
        /// without searching.
        /// </summary>
        public int CountOf(string str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int cs = _size - startIndex;
            int ic;
            if (cs == 0 || cs < (ic = str.Length)) return 0;
            fixed (char* pi = _items, pc = str) return Comp.Count(pi + startIndex, cs, pc, ic, false);
        }

        /// <summary>
        /// Comp.Count receives only count chars, so a match must fit entirely inside [startIndex,
        /// startIndex + count) to be counted.
        /// </summary>
        public int CountOf(string str, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ic;
            if (count == 0 || count < (ic = str.Length)) return 0;
            fixed (char* pi = _items, pc = str)
                return Comp.Count(pi + startIndex, count, pc, ic, false);
        }

        /// <summary>
        /// Comp.IndexOf reports a position relative to pi + startIndex, so startIndex is added
        /// back. For "abcab" and "b" from 2, the window "cab" gives 1 and the method returns 3.
        /// </summary>
        public int IndexOf(string str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int cs = _size - startIndex;
            int ic;
            if (cs == 0 || cs < (ic = str.Length)) return -1;
            int r;
            fixed (char* pi = _items, pc = str) r = Comp.IndexOf(pi + startIndex, cs, pc, ic, false);
            return r == -1 ? -1 : r + startIndex;
        }

        /// <summary>
        /// Same re-basing as the two-argument form. A match that would run past startIndex + count
        /// is not found because the window ends there.
        /// </summary>
        public int IndexOf(string str, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ic;
            if (count == 0 || count < (ic = str.Length)) return -1;
            int r;
            fixed (char* pi = _items, pc = str) r = Comp.IndexOf(pi + startIndex, count, pc, ic, false);
            return r == -1 ? -1 : r + startIndex;
        }

        /// <summary>
        /// The window runs from startIndex to the end, not backward from startIndex. For "abab" and
        /// "ab" from 1, the window "bab" yields 1 and the result is 2.
        /// </summary>
        public int LastIndexOf(string str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int cs = _size - startIndex;
            int ic;
            if (cs == 0 || cs < (ic = str.Length)) return -1;
            int r;
            fixed (char* pi = _items, pc = str) r = Comp.LastIndexOf(pi + startIndex, cs, pc, ic, false);
            return r == -1 ? -1 : r + startIndex;
        }

        /// <summary>
        /// Finds the last match inside [startIndex, startIndex + count) and converts it to an
        /// absolute index.
        /// </summary>
        public int LastIndexOf(string str, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ic;
            if (count == 0 || count < (ic = str.Length)) return -1;
            int r;
            fixed (char* pi = _items, pc = str) r = Comp.LastIndexOf(pi + startIndex, count, pc, ic, false);
            return r == -1 ? -1 : r + startIndex;
        }

        /// <summary>
        /// Passes _size itself as the out argument, so Comp.Remove writes the shortened length
        /// straight into it. The return is the number of occurrences removed.
        /// </summary>
        public int RemoveAll(string str)
        {
            int ic;
            if (_size == 0 || _size < (ic = str.Length)) return 0;
            fixed (char* pi = _items, pc = str)
                return Comp.Remove(false, pi, pi, pi, _size, out _size, pc, ic, false, false);
        }

        /// <summary>
        /// The window reaches the end of the buffer, so no tail has to move. Here cs only receives
        /// the out length, and _size instead drops by rs * ic: "xabab" from 1 with "ab" removes 2
        /// occurrences and takes _size from 5 to 1.
        /// </summary>
        public int RemoveAll(string str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int cs = _size - startIndex;
            int ic;
            if (cs == 0 || cs < (ic = str.Length)) return 0;
            fixed (char* pi = _items, pc = str)
            {
                char* pd = pi + startIndex;
                int rs = Comp.Remove(false, pd, pd, pd, cs, out cs, pc, ic, false, false);
                if (rs != 0) _size -= rs * ic;
                return rs;
            }
        }

        /// <summary>
        /// After Comp.Remove compacts the window to oc chars, the chars past the window (_size -
        /// (startIndex + count) of them, from pd + count) move down to pd + oc to close the gap.
        /// Then _size drops by rs * ic. Example: "abXabY" with "ab" over (0, 4) removes one "ab"
        /// from "abXa", giving oc 2. "bY" then moves to offset 2, leaving "XabY" with _size 4.
        /// </summary>
        public int RemoveAll(string str, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ic;
            if (count == 0 || count < (ic = str.Length)) return 0;
            fixed (char* pi = _items, pc = str)
            {
                int oc;
                char* pd = pi + startIndex;
                int rs = Comp.Remove(false, pd, pd, pd, count, out oc, pc, ic, false, false);
                if (rs != 0)
                {
                    General.Copy(pd + count, pd + oc, _size - (startIndex + count));
                    _size -= rs * ic;
                }
                return rs;
            }
        }

        /// <summary>
        /// Removes the last exact occurrence through RemoveRange and returns its index. Returns -1
        /// when there is no match or str is longer than the buffer.
        /// </summary>
        public int RemoveLastOf(string str)
        {
            int ic;
            if (_size == 0 || _size < (ic = str.Length)) return -1;
            fixed (char* pi = _items, pc = str)
            {
                int i = Comp.LastIndexOf(pi, _size, pc, ic, false);
                if (i != -1) RemoveRange(i, ic);
                return i;
            }
        }

        /// <summary>
        /// Adds startIndex to the window-relative index before RemoveRange, so both the removal and
        /// the returned value use absolute positions.
        /// </summary>
        public int RemoveLastOf(string str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int cs = _size - startIndex;
            int ic;
            if (cs == 0 || cs < (ic = str.Length)) return -1;
            fixed (char* pi = _items, pc = str)
            {
                int i = Comp.LastIndexOf(pi + startIndex, cs, pc, ic, false);
                if (i != -1) RemoveRange(i += startIndex, ic);
                return i;
            }
        }

        /// <summary>
        /// Only an occurrence lying fully inside [startIndex, startIndex + count) can be removed.
        /// </summary>
        public int RemoveLastOf(string str, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ic;
            if (count == 0 || count < (ic = str.Length)) return -1;
            fixed (char* pi = _items, pc = str)
            {
                int i = Comp.LastIndexOf(pi + startIndex, count, pc, ic, false);
                if (i != -1) RemoveRange(i += startIndex, ic);
                return i;
            }
        }

        /// <summary>
        /// Removes the first exact occurrence and returns where it was, or -1.
        /// </summary>
        public int RemoveOf(string str)
        {
            int ic;
            if (_size == 0 || _size < (ic = str.Length)) return -1;
            fixed (char* pi = _items, pc = str)
            {
                int i = Comp.IndexOf(pi, _size, pc, ic, false);
                if (i != -1) RemoveRange(i, ic);
                return i;
            }
        }

        /// <summary>
        /// Searches [startIndex, _size) and re-bases the hit before removing it.
        /// </summary>
        public int RemoveOf(string str, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int cs = _size - startIndex;
            int ic;
            if (cs == 0 || cs < (ic = str.Length)) return -1;
            fixed (char* pi = _items, pc = str)
            {
                int i = Comp.IndexOf(pi + startIndex, cs, pc, ic, false);
                if (i != -1) RemoveRange(i += startIndex, ic);
                return i;
            }
        }

        /// <summary>
        /// The first match inside the bounded window is removed, and its absolute index is
        /// returned.
        /// </summary>
        public int RemoveOf(string str, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ic;
            if (count == 0 || count < (ic = str.Length)) return -1;
            fixed (char* pi = _items, pc = str)
            {
                int i = Comp.IndexOf(pi + startIndex, count, pc, ic, false);
                if (i != -1) RemoveRange(i += startIndex, ic);
                return i;
            }
        }

        /// <summary>
        /// An empty r is tested first and turns the call into RemoveAll(f). Otherwise an empty f,
        /// or one longer than _size, returns 0. Here pi points at f, not _items, and goes to the
        /// pointer overload along with r.
        /// </summary>
        public int ReplaceAll(string f, string r) //F 'For': Find. Search text. 
        {
            int lr = r.Length;
            if (lr == 0) return RemoveAll(f);
            int l = f.Length;
            if (l == 0 || _size < l) return 0;
            fixed (char* pi = f, pr = r)
                return ReplaceAll(pi, l, pr, lr);
        }

        /// <summary>
        /// Computes count as _size - startIndex and reuses the four-argument overload, which
        /// handles the arguments from there.
        /// </summary>
        public int ReplaceAll(string f, string r, int startIndex)
        {
            return ReplaceAll(f, r, startIndex, _size - startIndex);
        }

        /// <summary>
        /// An empty r goes to RemoveAll(f, startIndex, count), which validates the range. With a
        /// non-empty r, an empty f or an f longer than count returns 0 before the range reaches the
        /// pointer overload.
        /// </summary>
        public int ReplaceAll(string f, string r, int startIndex, int count)
        {
            int lr = r.Length;
            if (lr == 0) return RemoveAll(f, startIndex, count);
            int l = f.Length;
            if (l == 0 || count < l) return 0;
            fixed (char* pi = f, pr = r)
                return ReplaceAll(pi, l, pr, lr, startIndex, count);
        }

        /// <summary>
        /// Finds the first exact f and passes it to ReplaceRange(i, ic, r), so an empty r removes
        /// the match. Returns the match index or -1.
        /// </summary>
        public int ReplaceOf(string f, string r)
        {
            int ic;
            if (_size == 0 || _size < (ic = f.Length)) return -1;
            fixed (char* pi = _items, pf = f)
            {
                int i = Comp.IndexOf(pi, _size, pf, ic, false);
                if (i != -1) ReplaceRange(i, ic, r);
                return i;
            }
        }

        /// <summary>
        /// The hit inside [startIndex, _size) is re-based with i += startIndex, so ReplaceRange and
        /// the caller both get the absolute index.
        /// </summary>
        public int ReplaceOf(string f, string r, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int cs = _size - startIndex;
            int ic;
            if (cs == 0 || cs < (ic = f.Length)) return -1;
            fixed (char* pi = _items, pf = f)
            {
                int i = Comp.IndexOf(pi + startIndex, cs, pf, ic, false);
                if (i != -1) ReplaceRange(i += startIndex, ic, r);
                return i;
            }
        }

        /// <summary>
        /// Only an f lying wholly inside [startIndex, startIndex + count) is replaced.
        /// </summary>
        public int ReplaceOf(string f, string r, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ic;
            if (count == 0 || count < (ic = f.Length)) return -1;
            fixed (char* pi = _items, pf = f)
            {
                int i = Comp.IndexOf(pi + startIndex, count, pf, ic, false);
                if (i != -1) ReplaceRange(i += startIndex, ic, r);
                return i;
            }
        }

        /// <summary>
        /// Like ReplaceOf, but it replaces the last exact occurrence in the buffer.
        /// </summary>
        public int ReplaceLastOf(string f, string r)
        {
            int ic;
            if (_size == 0 || _size < (ic = f.Length)) return -1;
            fixed (char* pi = _items, pf = f)
            {
                int i = Comp.LastIndexOf(pi, _size, pf, ic, false);
                if (i != -1) ReplaceRange(i, ic, r);
                return i;
            }
        }

        /// <summary>
        /// Replaces the last match in [startIndex, _size) and returns its absolute index.
        /// </summary>
        public int ReplaceLastOf(string f, string r, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int cs = _size - startIndex;
            int ic;
            if (cs == 0 || cs < (ic = f.Length)) return -1;
            fixed (char* pi = _items, pf = f)
            {
                int i = Comp.LastIndexOf(pi + startIndex, cs, pf, ic, false);
                if (i != -1) ReplaceRange(i += startIndex, ic, r);
                return i;
            }
        }

        /// <summary>
        /// The backward search is limited to count chars from startIndex, and the result is
        /// re-based before ReplaceRange.
        /// </summary>
        public int ReplaceLastOf(string f, string r, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ic;
            if (count == 0 || count < (ic = f.Length)) return -1;
            fixed (char* pi = _items, pf = f)
            {
                int i = Comp.LastIndexOf(pi + startIndex, count, pf, ic, false);
                if (i != -1) ReplaceRange(i += startIndex, ic, r);
                return i;
            }
        }

        /// <summary>
        /// Unlike Append, a null or empty str still calls the parameterless AppendLine(), so empty
        /// input is not simply skipped.
        /// </summary>
        public void AppendLine(string str)
        {
            int ic = str == null ? 0 : str.Length;
            if (ic != 0) fixed (char* ps = str) AppendLine(ps, ic);
            else AppendLine();
        }

        /// <summary>
        /// A count of 0 also falls back to AppendLine(), after the length check on the non-null
        /// str.
        /// </summary>
        public void AppendLine(string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (char* ps = str) AppendLine(ps, count);
            else AppendLine();
        }

        /// <summary>
        /// A valid empty slice calls AppendLine(), and an out-of-bounds slice throws.
        /// </summary>
        public void AppendLine(string str, int strIndex, int count)
        {
            if (0 <= strIndex && str.Length >= strIndex + count)
            { if (count != 0) fixed (char* ps = str) AppendLine(ps + strIndex, count); else AppendLine(); }
            else throw new ArgumentOutOfRangeException("strIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        /// <summary>
        /// A null or empty str goes to InsertLine(startIndex) instead of doing nothing.
        /// </summary>
        public void InsertLine(int startIndex, string str)
        {
            int ic = str == null ? 0 : str.Length;
            if (ic != 0) fixed (char* ps = str) InsertLine(startIndex, ps, ic);
            else InsertLine(startIndex);
        }

        /// <summary>
        /// A count of 0 becomes InsertLine(startIndex), and a count above str.Length throws first.
        /// </summary>
        public void InsertLine(int startIndex, string str, int count)
        {
            if (str.Length < count)
                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
            if (count != 0) fixed (char* ps = str) InsertLine(startIndex, ps, count);
            else InsertLine(startIndex);
        }

        /// <summary>
        /// The source slice must lie inside str. An empty valid slice still calls
        /// InsertLine(startIndex).
        /// </summary>
        public void InsertLine(int startIndex, string str, int strIndex, int count)
        {
            if (0 <= strIndex && str.Length >= strIndex + count)
            { if (count != 0) fixed (char* ps = str) InsertLine(startIndex, ps + strIndex, count); else InsertLine(startIndex); }
            else throw new ArgumentOutOfRangeException("strIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        #region The methods below work by culture or by cases.

        /// <summary>
        /// The same existence test as Contains(str, last), but TxtComp.Exist applies comp and takes
        /// last as its direction.
        /// </summary>
        public bool Contains(string str, Ordinal comp, bool last)
        {
            int ic;
            if (_size == 0 || _size < (ic = str.Length)) return false;
            fixed (char* pi = _items, pc = str)
                return TxtComp.Exist(pi, _size, pc, ic, false, comp, last);
        }

        /// <summary>
        /// Counts occurrences under comp in [startIndex, _size). A window shorter than str gives 0.
        /// </summary>
        public int CountOf(string str, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int cs = _size - startIndex;
            int ic;
            if (cs == 0 || cs < (ic = str.Length)) return 0;
            fixed (char* pi = _items, pc = str) return TxtComp.Count(pi + startIndex, cs, pc, ic, false, comp);
        }

        /// <summary>
        /// Same as the exact CountOf window rules, with the comparison done by TxtComp under comp.
        /// </summary>
        public int CountOf(string str, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ic;
            if (count == 0 || count < (ic = str.Length)) return 0;
            fixed (char* pi = _items, pc = str)
                return TxtComp.Count(pi + startIndex, count, pc, ic, false, comp);
        }

        /// <summary>
        /// Leading-chars comparison under comp. Ordinal.Current pairs TxtComp.EqualNC with
        /// Texts.TableCurrent, and Ordinal.Invariant pairs it with TableCase.Invariant. Every other
        /// Ordinal value falls to the exact Comp.Equal. An empty str2 is true and a str2 longer
        /// than the buffer is false before any table is used.
        /// </summary>
        public bool Equals(string str2, Ordinal comp)
        {
            int ic = str2.Length;
            if (ic == 0) return true;
            if (_size < ic) return false;
            fixed (char* pi = _items, pc = str2)
                switch (comp)
                {
                    case Ordinal.Current:
                        return TxtComp.EqualNC(pi, pc, false, ic, Texts.TableCurrent);

                    case Ordinal.Invariant:
                        return TxtComp.EqualNC(pi, pc, false, ic, LorviTro.Txt.TableCase.Invariant);
                    default:
                        return Comp.Equal(pi, pc, ic);
                }
        }

        /// <summary>
        /// Same dispatch on comp, applied at offset startIndex. An empty str2 is true before the
        /// size check.
        /// </summary>
        public bool Equals(string str2, int startIndex, Ordinal comp)
        {
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
            int ic = str2.Length;
            if (ic == 0) return true;
            if (_size < startIndex + ic) return false;
            fixed (char* pi = _items, pc = str2)
                switch (comp)
                {
                    case Ordinal.Current:
                        return TxtComp.EqualNC(pi + startIndex, pc, false, ic, Texts.TableCurrent);

                    case Ordinal.Invariant:
                        return TxtComp.EqualNC(pi + startIndex, pc, false, ic, LorviTro.Txt.TableCase.Invariant);
                    default:
                        return Comp.Equal(pi + startIndex, pc, ic);
                }
        }

        /// <summary>
        /// TxtComp.IndexOf gets false as its final argument here for a forward search, and its
        /// window-relative result is re-based by startIndex.
        /// </summary>
        public int IndexOf(string str, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int cs = _size - startIndex;
            int ic;
            if (cs == 0 || cs < (ic = str.Length)) return -1;
            int r;
            fixed (char* pi = _items, pc = str) r = TxtComp.IndexOf(pi + startIndex, cs, pc, ic, false, comp, false);
            return r == -1 ? -1 : r + startIndex;
        }

        /// <summary>
        /// Forward search under comp, bounded to count chars from startIndex.
        /// </summary>
        public int IndexOf(string str, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ic;
            if (count == 0 || count < (ic = str.Length)) return -1;
            int r;
            fixed (char* pi = _items, pc = str) r = TxtComp.IndexOf(pi + startIndex, count, pc, ic, false, comp, false);
            return r == -1 ? -1 : r + startIndex;
        }

        /// <summary>
        /// The same TxtComp.IndexOf call as IndexOf, but with the final flag true, which makes it a
        /// last-occurrence search. The window is still [startIndex, _size).
        /// </summary>
        public int LastIndexOf(string str, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int cs = _size - startIndex;
            int ic;
            if (cs == 0 || cs < (ic = str.Length)) return -1;
            int r;
            fixed (char* pi = _items, pc = str) r = TxtComp.IndexOf(pi + startIndex, cs, pc, ic, false, comp, true);
            return r == -1 ? -1 : r + startIndex;
        }

        /// <summary>
        /// Backward search under comp inside [startIndex, startIndex + count), re-based to an
        /// absolute index.
        /// </summary>
        public int LastIndexOf(string str, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int ic;
            if (count == 0 || count < (ic = str.Length)) return -1;
            int r;
            fixed (char* pi = _items, pc = str) r = TxtComp.IndexOf(pi + startIndex, count, pc, ic, false, comp, true);
            return r == -1 ? -1 : r + startIndex;
        }

        /// <summary>
        /// Finds the last match under comp over the whole buffer (final flag true), removes it with
        /// RemoveRange, and returns its index or -1.
        /// </summary>
        public int RemoveLastOf(string str, Ordinal comp)
        {
            int ic;
            if (_size == 0 || _size < (ic = str.Length)) return -1;
            fixed (char* pi = _items, pc = str)
            {
                int i = TxtComp.IndexOf(pi, _size, pc, ic, false, comp, true);
                if (i != -1) RemoveRange(i, ic);
                return i;
            }
        }

        #endregion The methods below work by culture or by cases.
    }
}
