/*
 * Finds characters, character sets or substrings inside the SB text buffer and replaces or removes
 * them in place, under an Ordinal comparison mode. Every method pins `_items`, hands a pointer
 * window to a TxtComp routine, converts any window-relative index back to a buffer index, and then
 * adjusts `_size` (and `_items`/`_cap` when the text must grow). Most families come in three
 * scopes (whole buffer, from `startIndex` to the end, or a `startIndex`/`count` window), each with
 * a `char[]` and a raw-pointer form. When a window ends before `_size`, the text after the window
 * has to be shifted by hand, because the TxtComp routines only compact inside the range they are
 * given.
 */
using System;

namespace LorviTro.Txt
{
	public sealed partial class SB
    {
        #region ReplaceLastOfAny

        /// <summary>
        /// Validates `startIndex` against 0..`_size`, where `_size` itself is allowed and means an
        /// empty tail. It then searches `[startIndex, _size)` for any character in `items` and
        /// overwrites that one position with `rep`. The returned index is absolute, or -1. An empty
        /// `items` array or an empty tail returns -1 without touching the buffer.
        /// </summary>
        public unsafe int ReplaceLastOfAny(int startIndex, char rep, Ordinal comp, char[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int count = items.Length;
            if (count == 0 || startIndex == _size)
                return -1;

            fixed (char* p = _items)
            fixed (char* p2 = items)
            {
                // The trailing `true` is the only argument that differs from the matching
                // ReplaceOfAny call, which passes `false`. The search runs over `_size -
                // startIndex` characters starting at `p + startIndex`.
                int index = TxtComp.IndexOfAny(p + startIndex, _size - startIndex, p2, count, false, comp, true);

                // TxtComp returns an index relative to the window, so `startIndex` is added before
                // writing. For example, with `startIndex` 3 and a relative hit at 2, `p[5]` is
                // replaced and 5 is returned.
                if (index != -1)
                    p[index += startIndex] = rep;

                return index;
            }
        }

        /// <summary>
        /// Window variant: searches only `[startIndex, startIndex + count)`. The range check
        /// rejects a window that runs past `_size`; for example, `_size` 6, `startIndex` 4, `count`
        /// 3 gives 7 &gt; 6 and throws. A zero `count` is valid and returns -1.
        /// </summary>
        public unsafe int ReplaceLastOfAny(int startIndex, int count, char rep, Ordinal comp, char[] items)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // Named `_count` so it does not clash with the `count` parameter; it is the number of
            // candidate characters, not the window length.
            int _count = items.Length;
            if (_count == 0 || count == 0)
                return -1;

            fixed (char* p = _items)
            fixed (char* p2 = items)
            {
                int index = TxtComp.IndexOfAny(p + startIndex, count, p2, _count, false, comp, true);

                if (index != -1)
                    p[index += startIndex] = rep;

                return index;
            }
        }

        /// <summary>
        /// Pointer form over the whole buffer. `pf`/`lf` is the candidate set, and `lf` below 1 is
        /// treated as an empty set, so -1 is returned rather than throwing.
        /// </summary>
        public unsafe int ReplaceLastOfAny(char rep, char* pf, int lf, Ordinal comp)
        {
            if (lf < 1 || _size == 0)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOfAny(p, _size, pf, lf, false, comp, true);

                if (index != -1)
                    p[index] = rep;

                return index;
            }
        }

        /// <summary>
        /// Pointer form from `startIndex` to the end. Validation and index translation match the
        /// `char[]` overload; only the candidate set comes from `pf`/`lf`.
        /// </summary>
        public unsafe int ReplaceLastOfAny(int startIndex, char rep, char* pf, int lf, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (lf < 1 || startIndex == _size)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOfAny(p + startIndex, _size - startIndex, pf, lf, false, comp, true);

                if (index != -1)
                    p[index += startIndex] = rep;

                return index;
            }
        }

        /// <summary>
        /// Pointer form over a window. It behaves the same as the `char[]` window overload, with
        /// `lf &lt; 1` giving -1.
        /// </summary>
        public unsafe int ReplaceLastOfAny(int startIndex, int count, char rep, char* pf, int lf, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (lf < 1 || count == 0)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOfAny(p + startIndex, count, pf, lf, false, comp, true);

                if (index != -1)
                    p[index += startIndex] = rep;

                return index;
            }
        }
        #endregion ReplaceLastOfAny

        #region ReplaceOf

        /// <summary>
        /// Replaces the first position that `TxtComp.IndexOf` reports for `item` under `comp` with
        /// `rep`, and returns that index or -1. The buffer length never changes because exactly one
        /// char is overwritten.
        /// </summary>
        public unsafe int ReplaceOf(char item, char rep, Ordinal comp)
        {
            if (_size == 0)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOf(p, _size, item, comp, false);

                if (index != -1)
                    p[index] = rep;

                return index;
            }
        }

        /// <summary>
        /// Same as above, but the search starts at `startIndex`. For example, with the buffer
        /// "abcabc", `startIndex` 2 and `item` 'a', the window "cabc" reports 1, so `p[3]` is set
        /// and 3 is returned.
        /// </summary>
        public unsafe int ReplaceOf(char item, char rep, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (startIndex == _size)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOf(p + startIndex, _size - startIndex, item, comp, false);

                if (index != -1)
                    p[index += startIndex] = rep;

                return index;
            }
        }

        /// <summary>
        /// Window form: only `[startIndex, startIndex + count)` is searched, and a hit is mapped
        /// back by adding `startIndex`.
        /// </summary>
        public unsafe int ReplaceOf(char item, char rep, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOf(p + startIndex, count, item, comp, false);

                if (index != -1)
                    p[index += startIndex] = rep;

                return index;
            }
        }

        /// <summary>
        /// Substring form: finds `f` and swaps the matched `lf` characters for the whole of `r`
        /// through ReplaceRange, so the buffer can grow or shrink. Returns the start of the match,
        /// or -1. A buffer shorter than `f` returns -1 early because no match is possible.
        /// </summary>
        public unsafe int ReplaceOf(char[] f, char[] r, Ordinal comp)
        {
            int lf;
            // `lf` is assigned inside the condition, but only when `_size` is nonzero; on the
            // early return it stays unassigned and is not used.
            if (_size == 0 || _size < (lf = f.Length))
                return -1;

            fixed (char* p2 = _items)
            fixed (char* pf = f)
            {
                int index = TxtComp.IndexOf(p2, _size, pf, lf, false, comp, false);

                // ReplaceRange is called while `_items` is still pinned, with the absolute start
                // index and the matched length.
                if (index != -1)
                    ReplaceRange(index, lf, r);

                return index;
            }
        }

        /// <summary>
        /// Searches the tail starting at `startIndex`. `size` is the tail length, and a tail
        /// shorter than `f` returns -1 without searching.
        /// </summary>
        public unsafe int ReplaceOf(char[] f, char[] r, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int size = _size - startIndex;
            int lf;
            if (size == 0 || size < (lf = f.Length))
                return -1;

            fixed (char* p2 = _items)
            fixed (char* pf = f)
            {
                int index = TxtComp.IndexOf(p2 + startIndex, size, pf, lf, false, comp, false);

                // `index` is made absolute before it is both passed to ReplaceRange and returned.
                if (index != -1)
                    ReplaceRange(index += startIndex, lf, r);

                return index;
            }
        }

        /// <summary>
        /// Window form: the window must be at least `f.Length` long to contain a match. A `count`
        /// of 0 returns -1 after the range check has passed.
        /// </summary>
        public unsafe int ReplaceOf(char[] f, char[] r, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int lf;
            if (count == 0 || count < (lf = f.Length))
                return -1;

            fixed (char* p2 = _items)
            fixed (char* pf = f)
            {
                int index = TxtComp.IndexOf(p2 + startIndex, count, pf, lf, false, comp, false);

                if (index != -1)
                    ReplaceRange(index += startIndex, lf, r);

                return index;
            }
        }

        /// <summary>
        /// Pointer form of the substring replace. `pf`/`lf` is the text to find and `pr`/`lr` the
        /// replacement, and the replacement goes through the pointer overload of ReplaceRange.
        /// </summary>
        public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr, Ordinal comp)
        {
            if (_size == 0 || _size < lf)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOf(p, _size, pf, lf, false, comp, false);

                if (index != -1)
                    ReplaceRange(index, lf, pr, lr);

                return index;
            }
        }

        /// <summary>
        /// Pointer substring replace from `startIndex` to the end, with the same tail-length guard
        /// as the `char[]` form.
        /// </summary>
        public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int size = _size - startIndex;
            if (size == 0 || size < lf)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOf(p + startIndex, size, pf, lf, false, comp, false);

                if (index != -1)
                    ReplaceRange(index += startIndex, lf, pr, lr);

                return index;
            }
        }

        /// <summary>
        /// Pointer substring replace within a window. `count &lt; lf` returns -1 because the
        /// pattern cannot fit in the window.
        /// </summary>
        public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0 || count < lf)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOf(p + startIndex, count, pf, lf, false, comp, false);

                if (index != -1)
                    ReplaceRange(index += startIndex, lf, pr, lr);

                return index;
            }
        }
        #endregion ReplaceOf

        #region ReplaceOfAny

        /// <summary>
        /// Overwrites the position reported by `TxtComp.IndexOfAny` for any char of `items`,
        /// searching the whole buffer; the length stays the same. Empty `items` or an empty buffer
        /// returns -1.
        /// </summary>
        public unsafe int ReplaceOfAny(char rep, Ordinal comp, char[] items)
        {
            int count = items.Length;
            if (count == 0 || _size == 0)
                return -1;

            fixed (char* p = _items)
            fixed (char* p2 = items)
            {
                int index = TxtComp.IndexOfAny(p, _size, p2, count, false, comp, false);

                if (index != -1)
                    p[index] = rep;

                return index;
            }
        }

        /// <summary>
        /// ReplaceOfAny from `startIndex`. `startIndex == _size` passes validation and returns -1
        /// because the tail is empty.
        /// </summary>
        public unsafe int ReplaceOfAny(int startIndex, char rep, Ordinal comp, char[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int count = items.Length;
            if (count == 0 || startIndex == _size)
                return -1;

            fixed (char* p = _items)
            fixed (char* p2 = items)
            {
                int index = TxtComp.IndexOfAny(p + startIndex, _size - startIndex, p2, count, false, comp, false);

                if (index != -1)
                    p[index += startIndex] = rep;

                return index;
            }
        }

        /// <summary>
        /// ReplaceOfAny over a window. The result is an absolute index inside `[startIndex,
        /// startIndex + count)`, or -1.
        /// </summary>
        public unsafe int ReplaceOfAny(int startIndex, int count, char rep, Ordinal comp, char[] items)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int _count = items.Length;
            if (_count == 0 || count == 0)
                return -1;

            fixed (char* p = _items)
            fixed (char* p2 = items)
            {
                int index = TxtComp.IndexOfAny(p + startIndex, count, p2, _count, false, comp, false);

                if (index != -1)
                    p[index += startIndex] = rep;

                return index;
            }
        }

        /// <summary>
        /// Pointer candidate-set form over the whole buffer; `lf &lt; 1` returns -1.
        /// </summary>
        public unsafe int ReplaceOfAny(char rep, char* pf, int lf, Ordinal comp)
        {
            if (lf < 1 || _size == 0)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOfAny(p, _size, pf, lf, false, comp, false);

                if (index != -1)
                    p[index] = rep;

                return index;
            }
        }

        /// <summary>
        /// Pointer candidate-set form from `startIndex`; the window-relative hit is shifted by
        /// `startIndex` before writing.
        /// </summary>
        public unsafe int ReplaceOfAny(int startIndex, char rep, char* pf, int lf, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (lf < 1 || startIndex == _size)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOfAny(p + startIndex, _size - startIndex, pf, lf, false, comp, false);

                if (index != -1)
                    p[index += startIndex] = rep;

                return index;
            }
        }

        /// <summary>
        /// Pointer candidate-set form over a window, mirroring the `char[]` window overload.
        /// </summary>
        public unsafe int ReplaceOfAny(int startIndex, int count, char rep, char* pf, int lf, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (lf < 1 || count == 0)
                return -1;

            fixed (char* p = _items)
            {
                int index = TxtComp.IndexOfAny(p + startIndex, count, pf, lf, false, comp, false);

                if (index != -1)
                    p[index += startIndex] = rep;

                return index;
            }
        }
        #endregion ReplaceOfAny

        #region StartsWith, EndsWith

        /// <summary>
        /// Compares the last `array2.Length` characters of the buffer with `array2`. Because an
        /// array length cannot be negative, `count &lt; 1` only occurs for an empty array, which
        /// returns true. A suffix longer than the buffer returns false.
        /// </summary>
        public unsafe bool EndsWith(char[] array2, Ordinal comp)
        {
            int count = array2.Length;

            if (count < 1)
                return count == 0;

            if (count > _size)
                return false;

            fixed (char* p = _items)
            fixed (char* p2 = array2)
            {
                // `Ordinal.Current` and `Ordinal.Invariant` go to `TxtComp.EqualNC` with a table
                // (`Texts.TableCurrent` or `TableCase.Invariant`). Every other value falls to
                // `Mem.Comp.Equal`, a direct comparison of `count` chars.
                switch(comp)
                {
                    case Ordinal.Current:
                        // `p + (_size - count)` is the start of the suffix. For example, with
                        // `_size` 8 and `count` 3, the comparison covers positions 5..7.
                        return TxtComp.EqualNC(p + (_size - count), p2, false, count, Texts.TableCurrent);

                    case Ordinal.Invariant:
                        return TxtComp.EqualNC(p + (_size - count), p2, false, count, TableCase.Invariant);

                    default:
                        return Mem.Comp.Equal(p + (_size - count), p2, count);
                }
            }
        }

        /// <summary>
        /// Pointer suffix test. Unlike the array form, a negative `count` is possible here and
        /// throws, while a zero `count` returns true.
        /// </summary>
        public unsafe bool EndsWith(char* p2, int count, Ordinal comp)
        {
            if (count < 1)
            {
                if (count == 0)
                    return true;

                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
            }

            if (count > _size)
                return false;

            fixed (char* p = _items)
            {
                switch(comp)
                {
                    case Ordinal.Current:
                        return TxtComp.EqualNC(p + (_size - count), p2, false, count, Texts.TableCurrent);

                    case Ordinal.Invariant:
                        return TxtComp.EqualNC(p + (_size - count), p2, false, count, TableCase.Invariant);

                    default:
                        return Mem.Comp.Equal(p + (_size - count), p2, count);
                }
            }
        }
        // This method exist for added convenience
        public bool StartsWith(char[] array2, Ordinal comp)
        {
            // The result is whatever Equals returns for the same array and mode.
            return Equals(array2, comp);
        }
        // This method exist for added convenience
        public unsafe bool StartsWith(char* p2, int count, Ordinal comp)
        {
            // The result is whatever the pointer overload of Equals returns for the same
            // arguments.
            return Equals(p2, count, comp);
        }
        #endregion StartsWith, EndsWith

        #region RemoveAll

        /// <summary>
        /// Removes every occurrence of `item` across the whole buffer and returns how many chars
        /// were removed. Source and destination are both `p`, so TxtComp compacts in place and
        /// writes the new length straight into `_size` through the `out` argument.
        /// </summary>
        public unsafe int RemoveAll(char item, Ordinal comp)
        {
            if (_size == 0)
                return 0;

            // `&item` is the address of the parameter; together with the length 1 it passes the
            // char as a one-character pattern.
            fixed (char* p = _items)
                return TxtComp.Remove(false, p, p, _size, out _size, &item, 1, false, comp);
        }

        /// <summary>
        /// Removes every occurrence of `item` from `startIndex` to the end. The window reaches the
        /// end of the text, so nothing follows it and no tail shift is needed; `_size` only shrinks
        /// by the number of chars removed.
        /// </summary>
        public unsafe int RemoveAll(char item, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (startIndex == _size)
                return 0;

            fixed (char* p = _items)
            {
                int newCount;
                char* p2 = p + startIndex;
                int removed = TxtComp.Remove(false, p2, p2, _size - startIndex, out newCount, &item, 1, false, comp);
                _size -= removed;

                return removed;
            }
        }

        /// <summary>
        /// Window removal. After TxtComp compacts `[startIndex, startIndex + count)` to `newCount`
        /// chars, the text after the window is moved left to close the gap. For example, with
        /// `_size` 10, `startIndex` 2, `count` 5 and two matches, `newCount` is 3, the 3 trailing
        /// chars move from `p2 + 5` to `p2 + 3`, and `_size` becomes 8.
        /// </summary>
        public unsafe int RemoveAll(char item, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0)
                return 0;

            fixed (char* p = _items)
            {
                int newCount;
                char* p2 = p + startIndex;
                int removed = TxtComp.Remove(false, p2, p2, count, out newCount, &item, 1, false, comp);

                // When nothing was removed the tail is already in place, so the copy and the size
                // update are skipped.
                if (removed != 0)
                {
                    Mem.General.Copy(p2 + count, p2 + newCount, _size - (startIndex + count));
                    _size -= removed;
                }

                return removed;
            }
        }

        /// <summary>
        /// Removes every occurrence of the substring `arr` from the whole buffer. `lim` is the
        /// pattern length, and a buffer shorter than the pattern returns 0.
        /// </summary>
        public unsafe int RemoveAll(char[] arr, Ordinal comp)
        {
            int lim;
            if (_size == 0 || _size < (lim = arr.Length))
                return 0;

            fixed (char* p = _items)
            fixed (char* p2 = arr)
                return TxtComp.Remove(false, p, p, _size, out _size, p2, lim, false, comp);
        }

        /// <summary>
        /// Substring removal from `startIndex` to the end. The return value is multiplied by `lim`
        /// to shrink `_size`, which shows that Remove returns a count of matches here. For example,
        /// two matches of a 3-char pattern shrink `_size` by 6.
        /// </summary>
        public unsafe int RemoveAll(char[] arr, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int count = _size - startIndex;
            int lim;
            if (count == 0 || count < (lim = arr.Length ))
                return 0;

            fixed (char* p = _items)
            fixed (char* p3 = arr)
            {
                char* p2 = p + startIndex;
                // `count` is reused as the `out` target for the compacted window length, which
                // this method does not read afterwards.
                int removed = TxtComp.Remove(false, p2, p2, count, out count, p3, lim, false, comp);

                if (removed != 0)
                    _size -= removed * lim;

                return removed;
            }
        }

        /// <summary>
        /// Substring removal inside a window. As in the single-char window form, the chars after
        /// the window are shifted left to `p2 + newCount`, and `_size` drops by matches × pattern
        /// length.
        /// </summary>
        public unsafe int RemoveAll(char[] arr, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int lim;
            if (count == 0 || count < (lim = arr.Length))
                return 0;

            fixed (char* p = _items)
            fixed (char* p3 = arr)
            {
                int newCount;
                char* p2 = p + startIndex;
                int removed = TxtComp.Remove(false, p2, p2, count, out newCount, p3, lim, false, comp);

                if (removed != 0)
                {
                    Mem.General.Copy(p2 + count, p2 + newCount, _size - (startIndex + count));
                    _size -= removed * lim;
                }

                return removed;
            }
        }

        /// <summary>
        /// Pointer-pattern removal over the whole buffer, with `_size` updated directly by the
        /// `out` argument.
        /// </summary>
        public unsafe int RemoveAll(char* pf, int lf, Ordinal comp)
        {
            if (_size == 0 || _size < lf)
                return 0;

            fixed (char* p = _items)
                return TxtComp.Remove(false, p, p, _size, out _size, pf, lf, false, comp);
        }

        /// <summary>
        /// Pointer-pattern removal from `startIndex` to the end. It returns the number of matches,
        /// and `_size` drops by `removed * lf`.
        /// </summary>
        public unsafe int RemoveAll(char* pf, int lf, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int count = _size - startIndex;
            if (count == 0 || count < lf)
                return 0;

            fixed (char* p = _items)
            {
                char* p2 = p + startIndex;
                int removed = TxtComp.Remove(false, p2, p2, count, out count, pf, lf, false, comp);

                if (removed != 0)
                    _size -= removed * lf;

                return removed;
            }
        }

        /// <summary>
        /// Pointer-pattern removal within a window, followed by a shift of the remaining tail and a
        /// size decrease of matches × `lf`.
        /// </summary>
        public unsafe int RemoveAll(char* pf, int lf, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0 || count < lf)
                return 0;

            fixed (char* p = _items)
            {
                int newCount;
                char* p2 = p + startIndex;
                int removed = TxtComp.Remove(false, p2, p2, count, out newCount, pf, lf, false, comp);

                if (removed != 0)
                {
                    Mem.General.Copy(p2 + count, p2 + newCount, _size - (startIndex + count));
                    _size -= removed * lf;
                }

                return removed;
            }
        }
        #endregion RemoveAll

        #region RemoveAllAny

        /// <summary>
        /// Removes every char that matches any element of `items` across the whole buffer,
        /// compacting in place. `_size` receives the new length through `out`, and the method
        /// returns the number removed.
        /// </summary>
        public unsafe int RemoveAllAny(Ordinal comp, char[] items)
        {
            int lim = items.Length;
            if (lim == 0 || _size == 0)
                return 0;

            fixed (char* p = _items)
            fixed (char* p2 = items)
                return TxtComp.RemoveAny(false, p, p, _size, out _size, p2, lim, false, comp);
        }

        /// <summary>
        /// RemoveAllAny from `startIndex` to the end. `_size` is reduced by the return value of
        /// `RemoveAny`, which counts removed chars because each match is a single char.
        /// </summary>
        public unsafe int RemoveAllAny(int startIndex, Ordinal comp, char[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int lim = items.Length;
            if (lim == 0 || startIndex == _size)
                return 0;

            fixed (char* p = _items)
            fixed (char* p3 = items)
            {
                int removed;
                char* p2 = p + startIndex;
                removed = TxtComp.RemoveAny(false, p2, p2, _size - startIndex, out removed, p3, lim, false, comp);
                _size -= removed;

                return removed;
            }
        }

        /// <summary>
        /// RemoveAllAny within a window. The compacted window ends at `newCount`, and the chars
        /// after the window are moved back to it before `_size` is reduced.
        /// </summary>
        public unsafe int RemoveAllAny(int startIndex, int count, Ordinal comp, char[] items)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int lim;
            if ((lim = items.Length) == 0 || count == 0)
                return 0;

            fixed (char* p = _items)
            fixed (char* p3 = items)
            {
                int removed, newCount;
                char* p2 = p + startIndex;
                removed = TxtComp.RemoveAny(false, p2, p2, count, out newCount, p3, lim, false, comp);
                if (removed != 0)
                {
                    Mem.General.Copy(p2 + count, p2 + newCount, _size -  (startIndex + count));
                    _size -= removed;
                }

                return removed;
            }
        }

        /// <summary>
        /// Pointer candidate-set form over the whole buffer. `lf &lt; 1` or an empty buffer removes
        /// nothing and returns 0.
        /// </summary>
        public unsafe int RemoveAllAny(char* pf, int lf, Ordinal comp)
        {
            if (lf < 1 || _size == 0)
                return 0;

            fixed (char* p = _items)
                return TxtComp.RemoveAny(false, p, p, _size, out _size, pf, lf, false, comp);
        }

        /// <summary>
        /// Pointer candidate-set removal from `startIndex` to the end. The window reaches the end
        /// of the text, so no tail copy is made.
        /// </summary>
        public unsafe int RemoveAllAny(int startIndex, char* pf, int lf, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (lf < 1 || startIndex == _size)
                return 0;

            fixed (char* p = _items)
            {
                int removed;
                char* p2 = p + startIndex;
                removed = TxtComp.RemoveAny(false, p2, p2, _size - startIndex, out removed, pf, lf, false, comp);
                _size -= removed;

                return removed;
            }
        }

        /// <summary>
        /// Pointer candidate-set removal in a window, with a tail shift when anything was removed.
        /// </summary>
        public unsafe int RemoveAllAny(int startIndex, int count, char* pf, int lf, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (lf < 1 || count == 0)
                return 0;

            fixed (char* p = _items)
            {
                int removed, newCount;
                char* p2 = p + startIndex;
                removed = TxtComp.RemoveAny(false, p2, p2, count, out newCount, pf, lf, false, comp);
                if (removed != 0)
                {
                    Mem.General.Copy(p2 + count, p2 + newCount, _size - (startIndex + count));
                    _size -= removed;
                }

                return removed;
            }
        }
        #endregion RemoveAllAny

        #region ReplaceAll

        /// <summary>
        /// Replaces every `item` with `rep` through `TxtComp.ReplaceEqual` using equal one-char
        /// patterns. The length never changes, and the number of replacements is returned.
        /// </summary>
        public unsafe int ReplaceAll(char item, char rep, Ordinal comp)
        {
            if (_size == 0)
                return 0;

            fixed (char* p = _items)
                return TxtComp.ReplaceEqual(false, p, p, _size, &item, &rep, 1, comp);
        }

        /// <summary>
        /// Single-char ReplaceAll from `startIndex` to the end; `startIndex == _size` returns 0.
        /// </summary>
        public unsafe int ReplaceAll(char item, char rep, int startIndex, Ordinal comp)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (startIndex == _size)
                return 0;

            fixed (char* p = _items)
            {
                char* p2 = p + startIndex;
                return TxtComp.ReplaceEqual(false, p2, p2, _size - startIndex, &item, &rep, 1, comp);
            }
        }

        /// <summary>
        /// Single-char ReplaceAll restricted to `[startIndex, startIndex + count)`.
        /// </summary>
        public unsafe int ReplaceAll(char item, char rep, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0)
                return 0;

            fixed (char* p = _items)
            {
                char* p2 = p + startIndex;
                return TxtComp.ReplaceEqual(false, p2, p2, count, &item, &rep, 1, comp);
            }
        }

        /// <summary>
        /// Substring ReplaceAll over the whole buffer. An empty replacement turns the operation
        /// into a removal and is delegated to RemoveAll. Otherwise both arrays are pinned and
        /// passed to the pointer overload, which chooses the strategy based on length.
        /// </summary>
        public unsafe int ReplaceAll(char[] f, char[] r, Ordinal comp)
        {
            int lr = r.Length;
            if (lr == 0)
                return RemoveAll(f, comp);

            int lf = f.Length;
            if (lf == 0 || _size < lf)
                return 0;

            fixed (char* pf = f)
            fixed (char* pr = r)
                return ReplaceAll(pf, lf, pr, lr, comp);
        }

        /// <summary>
        /// Covers `startIndex` to the end by passing `_size - startIndex` as the window length.
        /// </summary>
        public int ReplaceAll(char[] f, char[] r, int startIndex, Ordinal comp)
        {
            return ReplaceAll(f, r, startIndex, _size - startIndex, comp);
        }

        /// <summary>
        /// Window form of the array ReplaceAll. It takes the same removal shortcut for an empty `r`
        /// and returns 0 when the window cannot hold `f`.
        /// </summary>
        public unsafe int ReplaceAll(char[] f, char[] r, int startIndex, int count, Ordinal comp)
        {
            int lr = r.Length;
            if (lr == 0)
                return RemoveAll(f, startIndex, count, comp);

            int lf = f.Length;
            if (lf == 0 || count < lf)
                return 0;

            fixed (char* pf = f)
            fixed (char* pr = r)
                return ReplaceAll(pf, lf, pr, lr, startIndex, count, comp);
        }

        // REPLACE ALL
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, Ordinal comp)
        {
            // Nothing to do when the buffer is empty, the pattern is empty, or the pattern is
            // longer than the text.
            if (_size == 0 || lf < 1 || _size < lf)
                return 0;

            fixed (char* p = _items)
            {
                int replaced;
                // When the replacement is no longer than the pattern, the result fits in the
                // existing buffer. Equal lengths are overwritten in place by ReplaceEqual, and a
                // shorter replacement is compacted by ReplaceMinor, which sets `_size` through
                // `out`.
                if (lf >= lr)
                {
                    if (lf == lr)
                        replaced = TxtComp.ReplaceEqual(false, p, p, _size, pf, pr, lf, comp);
                    else
                        replaced = TxtComp.ReplaceMinor(false, p, p, _size, out _size, pf, lf, pr, lr, false, comp);

                    return replaced;
                }

                // A longer replacement needs the match positions up front, so that the final
                // length can be computed before anything is written.
                var ia = TxtComp.Locations(null, 0, p, _size, pf, lf, false, comp);
                if (ia == null || (replaced = ia.Length) == 0)
                    return 0;

                // Each match adds `lr - lf` chars. For example, `_size` 10 with `lf` 2, `lr` 5 and
                // 3 matches gives `finish` = 3 × 3 + 10 = 19.
                int finish = (lr - lf) * replaced + _size;
                // If `_cap` cannot hold `finish`, the rewritten text goes into a new buffer from
                // `newArraySum(finish - _size)`, and `_items` is switched to that buffer
                // afterwards. Otherwise `ReplaceLocations` writes into `p` itself.
                if (_cap < finish)
                {
                    string s = newArraySum(finish - _size);

                    fixed (char* p2 = s)
                    fixed (int* ii = ia.Array)
                        Mem.Comp.ReplaceLocations(ii, replaced, p, _size, p2, lf, pr, lr, false, false);

                    _items = s;
                }
                else
                fixed (int* ii = ia.Array)
                    Mem.Comp.ReplaceLocations(ii, replaced, p, _size, p, lf, pr, lr, false, false);

                // `_size` is set to the precomputed length on both the new-buffer and the in-place
                // path.
                _size = finish;
                return replaced;
            }
        }

        /// <summary>
        /// Pointer ReplaceAll from `startIndex`, passing `_size - startIndex` as the window length.
        /// </summary>
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex, Ordinal comp)
        {
            return ReplaceAll(pf, lf, pr, lr, startIndex, _size - startIndex, comp);
        }

        /// <summary>
        /// Pointer ReplaceAll within a window, with the same three strategies as the whole-buffer
        /// form. Because the window may end before `_size`, the shrinking path shifts the tail
        /// itself, and the growing path rewrites everything from `startIndex` onward.
        /// </summary>
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex, int count, Ordinal comp)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0 || lf < 1 || count < lf)
                return 0;

            fixed (char* p = _items)
            {
                char* p2 = p + startIndex;
                int replaced;
                if (lf >= lr)
                {
                    if (lf == lr)
                        replaced = TxtComp.ReplaceEqual(false, p2, p2, count, pf, pr, lf, comp);
                    else
                    {
                        int newCount;
                        // ReplaceMinor compacts only the window. The chars after the window are
                        // then moved down to `p2 + newCount`, and `_size` drops by `count -
                        // newCount`.
                        if ((replaced = TxtComp.ReplaceMinor(false, p2, p2, count, out newCount, pf, lf, pr, lr, false, comp)) != 0)
                        {
                            Mem.General.Copy(p2 + count, p2 + newCount, _size - (startIndex + count));
                            _size -= count - newCount;
                        }
                    }

                    return replaced;
                }

                // Match positions are found only inside the window, so matches after `startIndex +
                // count` are left unchanged.
                var ia = TxtComp.Locations(null, 0, p2, count, pf, lf, false, comp);
                if (ia == null || (replaced = ia.Length) == 0)
                    return 0;

                // `finish` is computed against the whole buffer length because the growth shifts
                // every char after the first match.
                int finish = (lr - lf) * replaced + _size;
                if (_cap < finish)
                {
                    string s = newArraySum(finish - _size);

                    fixed (char* p3 = s)
                    {
                        // A new buffer receives the untouched prefix `[0, startIndex)` first, so
                        // the rewritten text starting at `p3 + startIndex` lines up with it.
                        Mem.General.Copy(p, p3, startIndex);
                        fixed (int* ii = ia.Array)
                            Mem.Comp.ReplaceLocations(ii, replaced, p2, _size - startIndex, p3 + startIndex, lf, pr, lr, false, false);
                    }
                    _items = s;
                }
                else
                fixed (int* ii = ia.Array)
                    Mem.Comp.ReplaceLocations(ii, replaced, p2, _size - startIndex, p2, lf, pr, lr, false, false);

                _size = finish;
                return replaced;
            }
        }
        #endregion ReplaceAll

        #region ReplaceAllAny

        /// <summary>
        /// Replaces every char matching any element of `items` with `rep` across the whole buffer,
        /// in place and without any change in length. Returns the number replaced.
        /// </summary>
        public unsafe int ReplaceAllAny(char rep, Ordinal comp, char[] items)
        {
            int count = items.Length;
            if (count == 0 || _size == 0)
                return 0;

            fixed (char* p = _items)
            fixed (char* pf = items)
                return TxtComp.ReplaceAny(false, p, p, _size, pf, count, rep, comp);
        }

        /// <summary>
        /// ReplaceAllAny from `startIndex` to the end. An empty `items` array or `startIndex ==
        /// _size` returns 0 after validation.
        /// </summary>
        public unsafe int ReplaceAllAny(int startIndex, char rep, Ordinal comp, char[] items)
        {
            if (startIndex > _size || startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int count = items.Length;
            if (count == 0 || startIndex == _size)
                return 0;

            fixed (char* p = _items)
            fixed (char* pf = items)
            {
                char* p2 = p + startIndex;
                return TxtComp.ReplaceAny(false, p2, p2, _size - startIndex, pf, count, rep, comp);
            }
        }
        #endregion ReplaceAllAny
    }
}
