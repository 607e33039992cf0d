/*
 * Runs ordinal searches over the Chars buffer: presence tests, occurrence counts, equality tests
 * and first-index lookups for a single char, an array or a raw char span. Each can be limited to a
 * startIndex, or to a startIndex plus a count. Every method validates its range, returns early on
 * empty input, pins _items with fixed, and hands a pointer offset by startIndex to TxtComp or
 * Comp. The Ordinal value is passed on to TxtComp; in Equals it instead chooses between the
 * current case table, the invariant table and a raw char comparison. Index results come back
 * relative to the pinned start and are shifted by startIndex.
 */
using System;
using System.Runtime.CompilerServices;
using LorviTro.Mem;
using LorviTro.Txt;

namespace LorviTro.Col
{
    public sealed partial class Chars
    {
        /// <summary>
        /// The last flag is passed unchanged to TxtComp.Exist. An empty buffer returns false
        /// without the call.
        /// </summary>
        public unsafe bool Contains(char item, Ordinal comp, bool last)
        {
            if (_size == 0) return false;
            fixed (char* p = _items)
                return TxtComp.Exist(p, _size, item, comp, last);
        }
        /// <summary>
        /// A needle longer than the buffer cannot occur, so the method returns false before
        /// pinning. l is assigned inside the condition and reused below.
        /// </summary>
        public unsafe bool Contains(char[] arr, Ordinal comp, bool last)
        {
            Int32 l;
            if (_size == 0 || _size < (l = arr.Length)) return false;
            fixed (char* pf = arr)
            fixed (char* p = _items)
                return TxtComp.Exist(p, _size, pf, l, false, comp, last);
        }
        /// <summary>
        /// Same as the array form, but the caller supplies the span, and pf must point to lf
        /// readable chars.
        /// </summary>
        public unsafe bool Contains(char* pf, Int32 lf, Ordinal comp, bool last)
        {
            if (_size == 0 || _size < lf) return false;
            fixed (char* p = _items)
                return TxtComp.Exist(p, _size, pf, lf, false, comp, last);
        }

        /// <summary>
        /// startIndex may equal _size, which gives an empty tail and a count of 0; a larger or
        /// negative value throws. Counting covers the _size - startIndex chars from startIndex.
        /// </summary>
        public unsafe Int32 CountOf(char item, Int32 startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return 0;
            fixed (char* p = _items) return TxtComp.Count(p + startIndex, _size - startIndex, item, comp);
        }
        /// <summary>
        /// For example, with _size 10, startIndex 6 and count 4 is accepted, but startIndex 6 and
        /// count 5 throws.
        /// </summary>
        public unsafe Int32 CountOf(char item, Int32 startIndex, Int32 count, Ordinal comp)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return 0;
            fixed (char* p = _items) return TxtComp.Count(p + startIndex, count, item, comp);
        }
        /// <summary>
        /// restSize is the length of the tail; a needle longer than the tail counts 0 without a
        /// search.
        /// </summary>
        public unsafe Int32 CountOf(char[] arr, Int32 startIndex, Ordinal comp)
        {
            Int32 l, restSize;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            restSize = _size - startIndex;
            if (restSize == 0 || restSize < (l = arr.Length)) return 0;
            fixed (char* pf = arr)
            fixed (char* p = _items) return TxtComp.Count(p + startIndex, restSize, pf, l, false, comp);
        }
        /// <summary>
        /// Counts occurrences of arr inside the count chars from startIndex; a needle longer than
        /// count gives 0.
        /// </summary>
        public unsafe Int32 CountOf(char[] arr, Int32 startIndex, Int32 count, Ordinal comp)
        {
            Int32 l;
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || count < (l = arr.Length)) return 0;
            fixed (char* pf = arr)
            fixed (char* p = _items) return TxtComp.Count(p + startIndex, count, pf, l, false, comp);
        }
        /// <summary>
        /// Pointer form of the tail count, with the same early 0 when lf is larger than the tail.
        /// </summary>
        public unsafe Int32 CountOf(char* pf, Int32 lf, Int32 startIndex, Ordinal comp)
        {
            Int32 l;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            l = _size - startIndex;
            if (l == 0 || l < lf) return 0;
            fixed (char* p = _items) return TxtComp.Count(p + startIndex, l, pf, lf, false, comp);
        }
        public unsafe Int32 CountOf(char* pf, Int32 lf, Int32 startIndex, Int32 count, Ordinal comp)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || count < lf) return 0;
            fixed (char* p = _items) return TxtComp.Count(p + startIndex, count, pf, lf, false, comp);
        }

        /// <summary>
        /// Counts the tail chars that match any char of items. No items, or an empty tail, gives 0.
        /// </summary>
        public unsafe Int32 CountOfAny(Int32 startIndex, Ordinal comp, params char[] items)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            Int32 l = items.Length;
            if (l == 0 || startIndex == _size) return 0;
            fixed (char* pi = items)
            fixed (char* p = _items) return TxtComp.CountAny(p + startIndex, _size - startIndex, pi, l, false, comp);
        }
        public unsafe Int32 CountOfAny(Int32 startIndex, Int32 count, Ordinal comp, params char[] items)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            Int32 l = items.Length;
            if (l == 0 || count == 0) return 0;
            fixed (char* pi = items)
            fixed (char* p = _items) return TxtComp.CountAny(p + startIndex, count, pi, l, false, comp);
        }
        /// <summary>
        /// An lf below 1 gives 0, so a negative length never reaches TxtComp.
        /// </summary>
        public unsafe Int32 CountOfAny(Int32 startIndex, char* pf, Int32 lf, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return 0;
            fixed (char* p = _items) return TxtComp.CountAny(p + startIndex, _size - startIndex, pf, lf, false, comp);
        }
        public unsafe Int32 CountOfAny(Int32 startIndex, Int32 count, char* pf, Int32 lf, Ordinal comp)
        {
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return 0;
            fixed (char* p = _items) return TxtComp.CountAny(p + startIndex, count, pf, lf, false, comp);
        }

        /// <summary>
        /// The same reference is equal at once, while null or a different size is unequal.
        /// Otherwise every char is compared under comp.
        /// </summary>
        public unsafe Boolean Equals(Chars col2, Ordinal comp)
        {
            if (ReferenceEquals(this, col2)) return true;
            if (col2 == null || _size != col2._size) return false;
            // The sizes already match here, so this line only handles two empty buffers, without
            // pinning.
            if (_size < 1) return _size == 0;
            // Current uses Texts.TableCurrent, not this instance's TableCase, and Invariant uses
            // TableCase.Invariant. Any other value falls to Comp.Equal on raw chars.
            switch (comp)
            {
                case Ordinal.Current:
                    fixed (char* p2 = col2._items, p = _items)
                        return TxtComp.EqualNC(p, p2, false, _size, Texts.TableCurrent);
                case Ordinal.Invariant:
                    fixed (char* p2 = col2._items, p = _items)
                        return TxtComp.EqualNC(p, p2, false, _size, TableCase.Invariant);
                default:
                    fixed (char* p2 = col2._items, p = _items)
                        return Comp.Equal(p, p2, _size);
            }
        }
        /// <summary>
        /// Compares array2 with only the first array2.Length chars of the buffer, so a longer
        /// buffer can still match. For example, a buffer "abcd" and an array "ab" compare just 2
        /// chars. An empty array returns true.
        /// </summary>
        public unsafe Boolean Equals(char[] array2, Ordinal comp)
        {
            Int32 l = array2.Length;
            if (l < 1) return l == 0;
            if (l > _size) return false;
            switch (comp)
            {
                case Ordinal.Current:
                    fixed (char* pf = array2)
                    fixed (char* p = _items)
                        return TxtComp.EqualNC(p, pf, false, l, Texts.TableCurrent);
                case Ordinal.Invariant:
                    fixed (char* pf = array2)
                    fixed (char* p = _items)
                        return TxtComp.EqualNC(p, pf, false, l, TableCase.Invariant);
                default:
                    fixed (char* pf = array2)
                    fixed (char* p = _items)
                        return Comp.Equal(p, pf, l);
            }
        }
        /// <summary>
        /// As in the previous overload, but matching starts at startIndex. A negative startIndex
        /// throws, while an array that runs past _size returns false.
        /// </summary>
        public unsafe Boolean Equals(char[] array2, Int32 startIndex, Ordinal comp)
        {
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
            Int32 l = array2.Length;
            if (l < 1) return l == 0;
            if ((startIndex + l) > _size) return false;
            switch (comp)
            {
                case Ordinal.Current:
                    fixed (char* pf = array2)
                    fixed (char* p = _items)
                        return TxtComp.EqualNC(p + startIndex, pf, false, l, Texts.TableCurrent);
                case Ordinal.Invariant:
                    fixed (char* pf = array2)
                    fixed (char* p = _items)
                        return TxtComp.EqualNC(p + startIndex, pf, false, l, TableCase.Invariant);
                default:
                    fixed (char* pf = array2)
                    fixed (char* p = _items)
                        return Comp.Equal(p + startIndex, pf, l);
            }
        }
        /// <summary>
        /// Pointer form matched at index 0: count 0 returns true, a negative count throws, and a
        /// count above _size returns false.
        /// </summary>
        public unsafe Boolean Equals(char* p2, Int32 count, Ordinal comp)
        {
            if (count < 1)
            {
                if (count == 0) return true;
                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
            }
            if (count > _size) return false;
            switch (comp)
            {
                case Ordinal.Current:
                    fixed (char* p = _items)
                        return TxtComp.EqualNC(p, p2, false, count, Texts.TableCurrent);
                case Ordinal.Invariant:
                    fixed (char* p = _items)
                        return TxtComp.EqualNC(p, p2, false, count, TableCase.Invariant);
                default:
                    fixed (char* p = _items)
                        return Comp.Equal(p, p2, count);
            }
        }
        /// <summary>
        /// startIndex is checked before count, so a negative startIndex throws even when count is
        /// 0.
        /// </summary>
        public unsafe Boolean Equals(char* p2, Int32 startIndex, Int32 count, Ordinal comp)
        {
            if (startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);
            if (count < 1)
            {
                if (count == 0) return true;
                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
            }
            if ((startIndex + count) > _size) return false;
            switch (comp)
            {
                case Ordinal.Current:
                    fixed (char* p = _items)
                        return TxtComp.EqualNC(p + startIndex, p2, false, count, Texts.TableCurrent);
                case Ordinal.Invariant:
                    fixed (char* p = _items)
                        return TxtComp.EqualNC(p + startIndex, p2, false, count, TableCase.Invariant);
                default:
                    fixed (char* p = _items)
                        return Comp.Equal(p + startIndex, p2, count);
            }
        }

        /// <summary>
        /// TxtComp reports the hit relative to p + startIndex, so startIndex is added back, while
        /// -1 is returned unchanged. For example, startIndex 5 and a relative hit at 2 give 7.
        /// </summary>
        public unsafe Int32 IndexOf(char item, Int32 startIndex, Ordinal comp)
        {
            Int32 index;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return -1;
            fixed (char* p = _items) index = TxtComp.IndexOf(p + startIndex, _size - startIndex, item, comp, false);
            return index == -1 ? -1 : index + startIndex;
        }
        public unsafe Int32 IndexOf(char item, Int32 startIndex, Int32 count, Ordinal comp)
        {
            Int32 index;
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return -1;
            fixed (char* p = _items) index = TxtComp.IndexOf(p + startIndex, count, item, comp, false);
            return index == -1 ? -1 : index + startIndex;
        }
        public unsafe Int32 IndexOf(char[] arr, Int32 startIndex, Ordinal comp)
        {
            Int32 l, restSize, index;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            restSize = _size - startIndex;
            if (restSize == 0 || restSize < (l = arr.Length)) return -1;
            fixed (char* pf = arr)
            fixed (char* p = _items) index = TxtComp.IndexOf(p + startIndex, restSize, pf, l, false, comp, false);
            return index == -1 ? -1 : index + startIndex;
        }
        /// <summary>
        /// The search is confined to count chars from startIndex. A needle longer than count
        /// returns -1 without a search.
        /// </summary>
        public unsafe Int32 IndexOf(char[] arr, Int32 startIndex, Int32 count, Ordinal comp)
        {
            Int32 l, index;
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || count < (l = arr.Length)) return -1;
            fixed (char* pf = arr)
            fixed (char* p = _items) index = TxtComp.IndexOf(p + startIndex, count, pf, l, false, comp, false);
            return index == -1 ? -1 : index + startIndex;
        }
        /// <summary>
        /// Pointer form of the tail search; lf must not exceed the tail length, or -1 is returned.
        /// </summary>
        public unsafe Int32 IndexOf(char* pf, Int32 lf, Int32 startIndex, Ordinal comp)
        {
            Int32 l, index;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            l = _size - startIndex;
            if (l == 0 || l < lf) return -1;
            fixed (char* p = _items) index = TxtComp.IndexOf(p + startIndex, l, pf, lf, false, comp, false);
            return index == -1 ? -1 : index + startIndex;
        }
        public unsafe Int32 IndexOf(char* pf, Int32 lf, Int32 startIndex, Int32 count, Ordinal comp)
        {
            Int32 index;
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || count < lf) return -1;
            fixed (char* p = _items) index = TxtComp.IndexOf(p + startIndex, count, pf, lf, false, comp, false);
            return index == -1 ? -1 : index + startIndex;
        }

        /// <summary>
        /// Finds the first tail char matching any char in items, and converts it to a buffer index
        /// as IndexOf does.
        /// </summary>
        public unsafe Int32 IndexOfAny(Int32 startIndex, Ordinal comp, params char[] items)
        {
            Int32 index, l;
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            l = items.Length;
            if (l == 0 || startIndex == _size) return -1;
            fixed (char* pi = items)
            fixed (char* p = _items) index = TxtComp.IndexOfAny(p + startIndex, _size - startIndex, pi, l, false, comp, false);
            return index == -1 ? -1 : index + startIndex;
        }
        /// <summary>
        /// Range form: no items or a zero count returns -1 before pinning.
        /// </summary>
        public unsafe Int32 IndexOfAny(Int32 startIndex, Int32 count, Ordinal comp, params char[] items)
        {
            Int32 index, l;
            if ((startIndex + count) > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            l = items.Length;
            if (l == 0 || count == 0) return -1;
            fixed (char* pi = items)
            fixed (char* p = _items) index = TxtComp.IndexOfAny(p + startIndex, count, pi, l, false, comp, false);
            return index == -1 ? -1 : index + startIndex;
        }
    }
}
