/*
 * Extends the SB character buffer, whose text is the first _size chars of _items, with _cap as
 * capacity. It adds search-and-edit operations over the whole text, from a start offset to the
 * end, or over a start/count window. Single-match removes and replaces find a match with
 * Mem.Comp.IndexOf or LastIndexOf relative to the window, add startIndex to make the offset
 * absolute, and hand the splice to RemoveRange or ReplaceRange. The all-match variants let
 * Mem.Comp compact or rewrite _items directly, then move any tail after the window and fix _size
 * themselves. Constructors and properties pack a compaction tolerance, a case table and option
 * bits into the single _flags word, and the remaining members pad, trim, cut at '\0' or copy out
 * substrings.
 */
using System;
using LorviTro.Lit;
using LorviTro.Col;
using LorviTro.Mem;

#pragma warning disable IDE1006, CA1065
namespace LorviTro.Txt
    {
    public sealed partial class SB
        {
        /// <summary>
        /// Removes every occurrence of arr from startIndex to the end of the text and returns the
        /// match count. Because the window reaches the end, no tail has to be moved afterwards: the
        /// compaction happens in place and _size drops by matches times pattern length. For
        /// example, 'x--y--' with '--' from 0 gives 2 matches and _size 6 - 2 * 2 = 2.
        /// </summary>
        public unsafe int RemoveAll(char[] arr, int startIndex)
            {
            // startIndex equal to _size is accepted; it yields an empty window and a result of 0
            // through the check below.
            if (startIndex > _size || startIndex < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex), (object)startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iLeft = _size - startIndex, iRight;

            // iRight is assigned inside the condition. When the window is empty, short-circuiting
            // skips that assignment, which is harmless because the method returns at once. A
            // window shorter than the pattern cannot hold a match, so the call is skipped.
            if (iLeft == 0 || iLeft < (iRight = arr.Length))
              return 0;

            fixed (char* p1 = _items, p2 = arr)
                {
                // The same pointer is given as all three buffer arguments, so Remove reads and
                // writes _items itself from startIndex on. Its out length is discarded because
                // _size is recomputed from the match count.
                int i = Mem.Comp.Remove(false, p1+startIndex, p1+startIndex, p1+startIndex, iLeft, out _, p2, iRight, false, false);

                if (i != 0)
                    _size -= i * iRight;

                return i;

                }
            }

        /// <summary>
        /// Range form: only the count chars from startIndex are searched, so after compaction the
        /// text that followed the window has to be pulled down to close the gap left by removed
        /// chars.
        /// </summary>
        public unsafe int RemoveAll(char[] arr, int startIndex, int count)
            {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iRight;

            if (count == 0 || count < (iRight = arr.Length))
              return 0;

            fixed (char* p1 = _items, p2 = arr)
                {
                char* p3 = p1 + startIndex;

                // num receives the window's length after compaction, that is count minus the chars
                // removed; the tail copy below writes to p3 + num.
                int i = Mem.Comp.Remove(false, p3, p3, p3, count, out int num, p2, iRight, false, false);

                // Example: _size 10, startIndex 2, count 6 and two matches of length 2 give i = 2
                // and num = 2. The 2 chars after the window are copied from p3 + 6 down to p3 + 2,
                // and _size becomes 10 - 4 = 6.
                if (i != 0)
                    {
                    // Mover sólo si hay eliminaciones.
                    Mem.General.Copy(p3 + count, p3 + num, _size - (startIndex + count));
                    _size -= i * iRight;
                    }

                return i;

                }
            }

        /// <summary>
        /// Whole-text form with the pattern given as pointer and length. The out argument is _size
        /// itself, so Remove stores the compacted length straight into the field, and its return
        /// value, the match count, is passed back unchanged.
        /// </summary>
        public unsafe int RemoveAll(char* pf, int lf)
            {
            if (_size == 0 || _size < lf)
              return 0;

            fixed (char* p1 = _items)
                return Mem.Comp.Remove(false,p1, p1, p1, _size, out _size, pf, lf, false, false);

            }

        /// <summary>
        /// Same steps as the char[] start-offset form. Subtracting i * lf without a test is
        /// harmless, because i is 0 when nothing matched.
        /// </summary>
        public unsafe int RemoveAll(char* pf, int lf, int startIndex)
            {
            if (startIndex > _size || startIndex < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex), (object)startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iLeft = _size - startIndex;

            if (iLeft == 0 || iLeft < lf)
              return 0;

            fixed (char* p1 = _items)
                {
                char* p3 = p1 + startIndex;

                int i = Mem.Comp.Remove(false, p3, p3, p3, iLeft, out _, pf, lf, false, false);

                _size -= i * lf;

                return i;

                }
            }

        /// <summary>
        /// Pointer-pattern range form, following the char[] range overload: compact the window,
        /// then move the tail down to the window's new end.
        /// </summary>
        public unsafe int RemoveAll(char* pf, int lf, int startIndex, int count)
            {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0 || count < lf)
              return 0;

            fixed (char* p1 = _items)
                {
                char* p3 = p1 + startIndex;

                int i = Mem.Comp.Remove(false, p3, p3, p3, count, out int num, pf, lf, false, false);

                if (i != 0)
                    {
                    // Mover sólo si hay eliminaciones.
                    Mem.General.Copy(p3 + count, p3 + num, _size - (startIndex + count));
                    _size -= i * lf;
                    }

                return i;

                }
            }

        /// <summary>
        /// Removes only the last occurrence of arr and returns its offset. It returns -1 for empty
        /// text, for text shorter than arr, or when there is no match. RemoveRange deletes
        /// arr.Length chars at the found offset while _items is still pinned.
        /// </summary>
        public unsafe int RemoveLastOf(char[] arr)
            {
            if (_size == 0 || _size < arr.Length)
              return -1;

            fixed (char* p1 = _items, p2 = arr)
                {
                int num = Mem.Comp.LastIndexOf(p1, _size, p2, arr.Length, false);

                if (num != -1)
                  RemoveRange(num, arr.Length);

                return num;

                }
            }

        /// <summary>
        /// LastIndexOf reports the match relative to p1 + startIndex, so startIndex is added back
        /// before RemoveRange and before returning. For example, 'abcabc' with 'bc' from 2 searches
        /// 'cabc', finds 2, and removes at 4, leaving 'abca'.
        /// </summary>
        public unsafe int RemoveLastOf(char[] arr, int startIndex)
            {
            if (startIndex > _size || startIndex < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex), (object)startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iLeft = _size - startIndex, iRight;

            if (iLeft == 0 || iLeft < (iRight = arr.Length))
              return -1;

            fixed (char* p1 = _items, p2 = arr)
                {
                int num = Mem.Comp.LastIndexOf(p1 + startIndex, iLeft, p2, iRight, false);

                if (num != -1)
                  RemoveRange(num = num + startIndex, iRight);

                return num;

                }
            }

        /// <summary>
        /// Range form: count is passed as the search length, so the window's end bounds the search
        /// as well as its start. The returned offset is absolute, not relative to startIndex.
        /// </summary>
        public unsafe int RemoveLastOf(char[] arr, int startIndex, int count)
            {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iRight;

            if (count == 0 || count < (iRight = arr.Length))
              return -1;

            fixed (char* p1 = _items, p2 = arr)
                {
                int num = Mem.Comp.LastIndexOf(p1 + startIndex, count, p2, iRight, false);

                if (num != -1)
                  RemoveRange(num = num + startIndex, iRight);

                return num;

                }
            }

        /// <summary>
        /// Pointer-pattern form of the whole-text last-match removal. The window is the whole text,
        /// so the found index is already absolute.
        /// </summary>
        public unsafe int RemoveLastOf(char* pf, int lf)
            {
            if (_size == 0 || _size < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.LastIndexOf(p1, _size, pf, lf, false);

                if (num != -1)
                  RemoveRange(num, lf);

                return num;

                }
            }

        /// <summary>
        /// Pointer-pattern form of the start-offset last-match removal; the index is shifted by
        /// startIndex as in the char[] overload.
        /// </summary>
        public unsafe int RemoveLastOf(char* pf, int lf, int startIndex)
            {
            if (startIndex > _size || startIndex < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex), (object)startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iLeft = _size - startIndex;

            if (iLeft == 0 || iLeft < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.LastIndexOf(p1 + startIndex, iLeft, pf, lf, false);

                if (num != -1)
                  RemoveRange(num = num + startIndex, lf);

                return num;

                }
            }

        /// <summary>
        /// Pointer-pattern form of the range last-match removal; the bounds checks and the -1 cases
        /// match the char[] overload.
        /// </summary>
        public unsafe int RemoveLastOf(char* pf, int lf, int startIndex, int count)
            {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0 || count < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.LastIndexOf(p1 + startIndex, count, pf, lf, false);

                if (num != -1)
                  RemoveRange(num = num + startIndex, lf);

                return num;

                }
            }

        /// <summary>
        /// Removes only the first occurrence of arr and returns its offset, or -1 when the text is
        /// empty, shorter than arr, or has no match. RemoveRange does the actual splice.
        /// </summary>
        public unsafe int RemoveOf(char[] arr)
            {
            if (_size == 0 || _size < arr.Length)
              return -1;

            fixed (char* p1 = _items, p2 = arr)
                {
                int num = Mem.Comp.IndexOf(p1, _size, p2, arr.Length, false);

                if (num != -1)
                  RemoveRange(num, arr.Length);

                return num;

                }
            }

        /// <summary>
        /// The first match is found relative to p1 + startIndex and converted to an absolute
        /// offset, which is also the value returned.
        /// </summary>
        public unsafe int RemoveOf(char[] arr, int startIndex)
            {
            if (startIndex > _size || startIndex < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex), (object)startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iLeft = _size - startIndex, iRight;

            if (iLeft == 0 || iLeft < (iRight = arr.Length))
              return -1;

            fixed (char* p1 = _items, p2 = arr)
                {
                int num = Mem.Comp.IndexOf(p1 + startIndex, iLeft, p2, iRight, false);

                if (num != -1)
                  RemoveRange(num = num + startIndex, iRight);

                return num;

                }
            }

        /// <summary>
        /// Range form of the first-match removal: the search covers exactly count chars from
        /// startIndex.
        /// </summary>
        public unsafe int RemoveOf(char[] arr, int startIndex, int count)
            {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iRight;

            if (count == 0 || count < (iRight = arr.Length))
              return -1;

            fixed (char* p1 = _items, p2 = arr)
                {
                int num = Mem.Comp.IndexOf(p1 + startIndex, count, p2, iRight, false);

                if (num != -1)
                  RemoveRange(num = num + startIndex, iRight);

                return num;

                }
            }

        /// <summary>
        /// Pointer-pattern form of the whole-text first-match removal.
        /// </summary>
        public unsafe int RemoveOf(char* pf, int lf)
            {
            if (_size == 0 || _size < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.IndexOf(p1, _size, pf, lf, false);

                if (num != -1)
                  RemoveRange(num, lf);

                return num;

                }
            }

        /// <summary>
        /// Pointer-pattern form of the start-offset first-match removal.
        /// </summary>
        public unsafe int RemoveOf(char* pf, int lf, int startIndex)
            {
            if (startIndex > _size || startIndex < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex), (object)startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iLeft = _size - startIndex;

            if (iLeft == 0 || iLeft < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.IndexOf(p1 + startIndex, iLeft, pf, lf, false);

                if (num != -1)
                  RemoveRange(num = num + startIndex, lf);

                return num;

                }
            }

        /// <summary>
        /// Pointer-pattern form of the range first-match removal.
        /// </summary>
        public unsafe int RemoveOf(char* pf, int lf, int startIndex, int count)
            {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0 || count < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.IndexOf(p1 + startIndex, count, pf, lf, false);

                if (num != -1)
                  RemoveRange(num = num + startIndex, lf);

                return num;

                }
            }

        /// <summary>
        /// An empty replacement turns the operation into removal and is delegated to RemoveAll. An
        /// empty pattern, or one longer than the text, replaces nothing and returns 0 before
        /// anything is pinned.
        /// </summary>
        public unsafe int ReplaceAll(char[] f, char[] r)
            {
            int left_r = r.Length; if (left_r == 0)
              return RemoveAll(f);

            int left_f = f.Length; if (left_f == 0 || _size < left_f)
              return 0;

            fixed (char* p1 = f, p2 = r)
              return ReplaceAll(p1, left_f, p2, left_r);

            }

        /// <summary>
        /// Covers the rest of the text from startIndex. The range overload checks the bounds: a
        /// negative startIndex is rejected there, and a startIndex above _size makes count
        /// negative, which is rejected too.
        /// </summary>
        public int ReplaceAll(char[] f, char[] r, int startIndex)
            => ReplaceAll(f, r, startIndex, _size - startIndex);

        /// <summary>
        /// Range form for arrays. An empty replacement routes to the range RemoveAll, which checks
        /// its own bounds. Otherwise startIndex and count are checked by the pointer overload.
        /// </summary>
        public unsafe int ReplaceAll(char[] f, char[] r, int startIndex, int count)
            {
            int left_r = r.Length; if (left_r == 0)
              return RemoveAll(f, startIndex, count);

            int left_f = f.Length; if (left_f == 0 || count < left_f)
              return 0;

            fixed (char* p1 = f, p2 = r)
              return ReplaceAll(p1, left_f, p2, left_r, startIndex, count);

            }

        /// <summary>
        /// <para>
        /// Método principal para reemplazar un arreglo "pf" por "pr" en el espacio variable "_size".
        /// </para>
        /// </summary>
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr)
            {
            // Picks one of three strategies by length. Equal lengths are rewritten in place by
            // ReplaceEqual, and _size does not change. A shorter replacement lets ReplaceMinor
            // compact and store the new length in _size through its out argument. A longer one
            // needs the final size before anything is written, so the matches are located first.
            if (_size == 0 || lf < 1 || _size < lf)
              return 0;

            fixed (char* p1 = _items)
                {
                if (lf >= lr)
                    {
                    if (lf == lr)
                      return Mem.Comp.ReplaceEqual(p1, p1, _size, pf, pr, lf, false);

                    return Mem.Comp.ReplaceMinor(false, p1, p1, p1, _size, out _size, pf, lf, pr, lr, false, false);

                    }

                // Locations collects the offset of each match into an Ints. A null result and an
                // empty one both mean nothing to replace.
                var spaces = Mem.Comp.Locations((Ints)null, 0, p1, _size, pf, lf, false);

                if (spaces == null || spaces.Length == 0)
                    return 0;

                int num = spaces.Length;

                // Each match grows the text by lr - lf chars. For example, 10 chars with two 'ab'
                // replaced by 'xyz' give (3 - 2) * 2 + 10 = 12.
                int lenghtNew = (lr - lf) * num + _size;

                // When capacity is short, newArraySum is given the growth amount, the rewrite goes
                // from the old array into the new one, and the new array then becomes _items.
                // Otherwise the rewrite happens within _items.
                if (_cap < lenghtNew)
                    {
                    var chars = newArraySum(lenghtNew - _size);

                    fixed (char* p2 = chars)
                    fixed (int* p4 = spaces.Array)
                        Mem.Comp.ReplaceLocations(p4, num, p1, _size, p2, lf, pr, lr, false, false);

                    _items = chars;

                    }
                else
                    {
                    fixed (int* p4 = spaces.Array)
                        Mem.Comp.ReplaceLocations(p4, num, p1, _size, p1, lf, pr, lr, false, false);
                    }

                // _size is updated only after the rewrite, because ReplaceLocations is given the
                // old length as the source length.
                _size = lenghtNew;

                return num;

                }
            }

        /// <summary>
        /// <para>
        /// Reemplaza un arreglo "pf" por "pr" desde el desplazamiento "startIndex" hasta el final
        /// del espacio variable "_size".
        /// </para>
        /// </summary>
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex)
            => ReplaceAll(pf, lf, pr, lr, startIndex, _size - startIndex);

        /// <summary>
        /// <para>
        /// Reemplaza un arreglo "pf" por "pr" en la parte del espacio variable "_size" que empieza
        /// en "startIndex" y abarca "count" caracteres.
        /// </para>
        /// </summary>
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex, int count)
            {
            // startIndex + count above _size, a negative startIndex and a negative count all
            // throw. An empty window, an empty pattern and a window shorter than the pattern
            // return 0.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0 || lf < 1 || count < lf)
              return 0;

            fixed (char* p1 = _items)
                {
                // The window start is the base for every call below, so match offsets from
                // Mem.Comp are relative to p3.
                char* p3 = p1+startIndex;

                if (lf >= lr)
                    {
                    if (lf == lr)
                      return Mem.Comp.ReplaceEqual(p3, p3, count, pf, pr, lf, false);

                    int num;

                    // num2 is the window's length after the shorter replacements. The tail after
                    // the window is moved down to follow it, and _size shrinks by count - num2.
                    // For example, count 8 holding two 'abc' replaced by 'x' gives num2 = 4 and a
                    // shrink of 4.
                    if ((num = Mem.Comp.ReplaceMinor(false, p3, p3, p3, count, out int num2, pf, lf, pr, lr, false, false)) != 0)
                        {
                        // Mover sólo si hay reemplazos.
                        Mem.General.Copy(p3 + count, p3 + num2, _size - (startIndex + count));
                        _size -= (count - num2);
                        }

                    return num;

                    }

                // Matches are located only within the count window, with offsets relative to p3.
                var spaces = Mem.Comp.Locations((Ints)null, 0, p3, count, pf, lf, false);

                if (spaces == null || spaces.Length == 0)
                    return 0;

                int num3 = spaces.Length;

                // Growth is computed from matches inside the window only; the prefix and the tail
                // keep their lengths.
                int lenghtNew = (lr - lf) * num3 + _size;

                if (_cap < lenghtNew)
                    {
                    var chars = newArraySum(lenghtNew - _size);

                    // ReplaceLocations writes from p2 + startIndex, so the first startIndex chars
                    // are copied into the new array first.
                    fixed (char* p2 = chars)
                        {
                        Mem.General.Copy(p1, p2, startIndex);

                        // The source length is _size - startIndex rather than count, so the chars
                        // after the window are part of the span passed to the rewrite. Unlike the
                        // shrinking branch, there is no separate tail move.
                        fixed (int* p4 = spaces.Array)
                            Mem.Comp.ReplaceLocations(p4, num3, p3, _size - startIndex, p2 + startIndex, lf, pr, lr, false, false);

                        }

                    _items = chars;
                    }
                else
                    {
                    // In-place rewrite with the same source span, starting at the window.
                    fixed (int* p4 = spaces.Array)
                        Mem.Comp.ReplaceLocations(p4, num3, p3, _size - startIndex, p3, lf, pr, lr, false, false);
                    }

                _size = lenghtNew;

                return num3;

                }
            }

        /// <summary>
        /// Replaces only the first occurrence of f with r through ReplaceRange and returns its
        /// offset. It returns -1 when the text is empty, shorter than f, or has no match.
        /// </summary>
        public unsafe int ReplaceOf(char[] f, char[] r)
            {
            int left_f; if (_size == 0 || _size < (left_f = f.Length))
              return -1;

            fixed (char* p1 = _items, p2 = f)
                {
                int num = Mem.Comp.IndexOf(p1, _size, p2, left_f, false);

                if (num != -1)
                  ReplaceRange(num, left_f, r);

                return num;

                }
            }

        /// <summary>
        /// The first match is searched from startIndex and converted to an absolute offset before
        /// ReplaceRange and before returning.
        /// </summary>
        public unsafe int ReplaceOf(char[] f, char[] r, int startIndex)
            {
            if (startIndex > _size || startIndex < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex), (object)startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iLeft = _size - startIndex, left_f;

            if (iLeft == 0 || iLeft < (left_f = f.Length))
              return -1;

            fixed (char* p1 = _items, p2 = f)
                {
                int num = Mem.Comp.IndexOf(p1 + startIndex, iLeft, p2, left_f, false);

                if (num != -1)
                  ReplaceRange(num = num + startIndex, left_f, r);

                return num;

                }
            }

        /// <summary>
        /// Range form: the search length is count, so only the window is searched, and the returned
        /// offset is absolute.
        /// </summary>
        public unsafe int ReplaceOf(char[] f, char[] r, int startIndex, int count)
            {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int left_f;

            if (count == 0 || count < (left_f = f.Length))
              return -1;

            fixed (char* p1 = _items, p2 = f)
                {
                int num = Mem.Comp.IndexOf(p1 + startIndex, count, p2, left_f, false);

                if (num != -1)
                  ReplaceRange(num = num + startIndex, left_f, r);

                return num;

                }
            }

        /// <summary>
        /// Pointer form of the whole-text first-match replace; ReplaceRange gets the replacement as
        /// pointer and length.
        /// </summary>
        public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr)
            {
            if (_size == 0 || _size < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.IndexOf(p1, _size, pf, lf, false);

                if (num != -1)
                  ReplaceRange(num, lf, pr, lr);

                return num;

                }
            }

        /// <summary>
        /// Pointer form of the start-offset first-match replace.
        /// </summary>
        public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr, int startIndex)
            {
            if (startIndex > _size || startIndex < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex), (object)startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iLeft = _size - startIndex;

            if (iLeft == 0 || iLeft < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.IndexOf(p1 + startIndex, iLeft, pf, lf, false);

                if (num != -1)
                  ReplaceRange(num = num + startIndex, lf, pr, lr);

                return num;

                }
            }

        /// <summary>
        /// Pointer form of the range first-match replace.
        /// </summary>
        public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr, int startIndex, int count)
            {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0 || count < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.IndexOf(p1 + startIndex, count, pf, lf, false);

                if (num != -1)
                  ReplaceRange(num = num + startIndex, lf, pr, lr);

                return num;

                }
            }

        /// <summary>
        /// Replaces only the last occurrence of f with r and returns its offset, or -1 for empty
        /// text, text shorter than f, or no match.
        /// </summary>
        public unsafe int ReplaceLastOf(char[] f, char[] r)
            {
            int left_f;

            if (_size == 0 || _size < (left_f = f.Length))
                return -1;

            fixed (char* p1 = _items, p2 = f)
                {
                int num = Mem.Comp.LastIndexOf(p1, _size, p2, left_f, false);

                if (num != -1)
                  ReplaceRange(num, left_f, r);

                return num;

                }
            }

        /// <summary>
        /// The last match is searched from startIndex to the end, and its offset is shifted by
        /// startIndex.
        /// </summary>
        public unsafe int ReplaceLastOf(char[] f, char[] r, int startIndex)
            {
            if (startIndex > _size || startIndex < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex), (object)startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iLeft = _size - startIndex, left_f;

            if (iLeft == 0 || iLeft < (left_f = f.Length))
                return -1;

            fixed (char* p1 = _items, p2 = f)
                {
                int num = Mem.Comp.LastIndexOf(p1 + startIndex, iLeft, p2, left_f, false);

                if (num != -1)
                  ReplaceRange(num = num + startIndex, left_f, r);

                return num;

                }
            }

        /// <summary>
        /// Range form of the last-match replace, bounded to count chars from startIndex.
        /// </summary>
        public unsafe int ReplaceLastOf(char[] f, char[] r, int startIndex, int count)
            {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int left_f;

            if (count == 0 || count < (left_f = f.Length))
                return -1;

            fixed (char* p1 = _items, p2 = f)
                {
                int num = Mem.Comp.LastIndexOf(p1 + startIndex, count, p2, left_f, false);

                if (num != -1)
                  ReplaceRange(num = num + startIndex, left_f, r);

                return num;

                }
            }

        /// <summary>
        /// Pointer form of the whole-text last-match replace.
        /// </summary>
        public unsafe int ReplaceLastOf(char* pf, int lf, char* pr, int lr)
            {
            if (_size == 0 || _size < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.LastIndexOf(p1, _size, pf, lf, false);

                if (num != -1)
                  ReplaceRange(num, lf, pr, lr);

                return num;

                }
            }

        /// <summary>
        /// Pointer form of the start-offset last-match replace.
        /// </summary>
        public unsafe int ReplaceLastOf(char* pf, int lf, char* pr, int lr, int startIndex)
            {
            if (startIndex > _size || startIndex < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex), (object)startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int iLeft = _size - startIndex;

            if (iLeft == 0 || iLeft < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.LastIndexOf(p1 + startIndex, iLeft, pf, lf, false);

                if (num != -1)
                  ReplaceRange(num = num + startIndex, lf, pr, lr);

                return num;

                }
            }

        /// <summary>
        /// Pointer form of the range last-match replace.
        /// </summary>
        public unsafe int ReplaceLastOf(char* pf, int lf, char* pr, int lr, int startIndex, int count)
            {
            if (startIndex + count > _size || startIndex < 0 || count < 0)
              throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0 || count < lf)
              return -1;

            fixed (char* p1 = _items)
                {
                int num = Mem.Comp.LastIndexOf(p1 + startIndex, count, pf, lf, false);

                if (num != -1)
                  ReplaceRange(num = num + startIndex, lf, pr, lr);

                return num;

                }
            }

        /// <summary>
        /// <para>
        /// length representa el nuevo tamaño del objeto SB.
        /// </para>
        /// </summary>
        public void NormalizeLength(int length, char fill, bool fillLeft)
            {
            // Equal length does nothing. Shrinking only lowers _size and leaves the cut chars in
            // _items. Growing pads on the right with Append, or at offset 0 with Insert when
            // fillLeft is set; for example, 'ab' to 5 with '*' and fillLeft gives '***ab'. An
            // empty buffer is filled by Append whichever side is asked for.
            if (_size != length)
                {
                if (length < 0)
                    throw new ArgumentOutOfRangeException(nameof(length), (object)length, Errors.NEGATIVE);
                else if (_size > length)
                    _size = length;
                else if (_size == 0)
                    Append(fill, length);
                else if (!fillLeft)
                    Append(fill, length - _size);
                else
                    Insert(0, fill, length - _size);
                }

            }

        /// <summary>
        /// Runs the capacity constructor, then assigns _flags outright. Each table adds its bits to
        /// 512, which is set for every table. An unlisted TableCase leaves the table bits clear,
        /// and the TableCase getter resolves them later. appendExact adds 256 and unix adds 1024.
        /// The low byte stays 0, which TolCompact reads as 4.
        /// </summary>
        public SB(int cap, bool appendExact, bool unix, TableCase tableCase) : this(cap)
          {
          this._flags = tableCase switch
            {
            TableCase.Normal => 2560u,
            TableCase.Turkish => 4608u,
            TableCase.Invariant => 6656u,
            _ => 512u,
            };

          if (appendExact) this._flags += 256u;
          if (unix) this._flags += 1024u;
          }

        /// <summary>
        /// Same flag layout as the capacity overload, without chaining to it.
        /// </summary>
        public SB(bool appendExact, bool unix, TableCase tableCase)
          {
          this._flags = tableCase switch
            {
            TableCase.Normal => 2560u,
            TableCase.Turkish => 4608u,
            TableCase.Invariant => 6656u,
            _ => 512u,
            };

          if (appendExact) this._flags += 256u;
          if (unix) this._flags += 1024u;
          }

        public TableCase TableCase
          {
          get
            {
            // Bits 2048 and 4096 (mask 6144) hold the table: 2048 is Normal, 4096 is Turkish, and
            // both together are Invariant. All three nonzero patterns are matched, so the default
            // arm is reached only when both bits are clear, and getMaxTable then picks a table and
            // records it.
            return (this._flags & 6144u) switch
              {
              2048u => TableCase.Normal,
              4096u => TableCase.Turkish,
              6144u => TableCase.Invariant,
              _ => this.getMaxTable(),
              };
            }

          set
            {
            // 0xffffe7ff clears exactly bits 2048 and 4096, so the additions below cannot carry
            // into other flags. A value outside the three cases leaves both bits clear, and the
            // next read resolves the table again from Texts.TableCurrent.
            this._flags = (this._flags & 0xffffe7ff);

            switch (value)
              {
              case TableCase.Normal: this._flags += 2048u; break;
              case TableCase.Turkish: this._flags += 4096u; break;
              case TableCase.Invariant: this._flags += 6144u; break;
              }
            }
          }

        /// <summary>
        /// Reads Texts.TableCurrent and adds its bits to _flags. Adding is correct only because the
        /// sole caller reaches this point with both table bits clear. Any value other than Normal
        /// or Turkish is stored and returned as Invariant.
        /// </summary>
        private TableCase getMaxTable()
          {
          switch (Texts.TableCurrent)
            {
            case TableCase.Normal:
              this._flags += 2048u;
              return TableCase.Normal;

            case TableCase.Turkish:
              this._flags += 4096u;
              return TableCase.Turkish;

            default:
              this._flags += 6144u;
              return TableCase.Invariant;
            }
          }

        /// <summary>
        /// A negative tolCompact throws, 0 becomes the default 4, and values above 255 are clamped
        /// so they fit the low byte. For example, Normal with appendExact and 300 gives 2560 + 255
        /// + 256 = 3071.
        /// </summary>
        public SB(int cap, bool appendExact, bool unix, TableCase tableCase, int tolCompact) : this(cap)
          {
          if (tolCompact < 1)
            { if (tolCompact != 0) throw new ArgumentOutOfRangeException(nameof(tolCompact), (object)tolCompact, Errors.NEGATIVE); else tolCompact = 4; }
          else if (tolCompact > 255) tolCompact = 255;

          this._flags = tableCase switch
            {
            TableCase.Normal => (2560u + (uint)tolCompact),
            TableCase.Turkish => (4608u + (uint)tolCompact),
            TableCase.Invariant => (6656u + (uint)tolCompact),
            _ => (512u + (uint)tolCompact),
            };

          if (appendExact) this._flags += 256u;
          if (unix) this._flags += 1024u;
          }

        /// <summary>
        /// Same tolerance rules and flag layout as the capacity overload, without chaining to it.
        /// </summary>
        public SB(bool appendExact, bool unix, TableCase tableCase, int tolCompact)
          {
          if (tolCompact < 1)
            { if (tolCompact != 0) throw new ArgumentOutOfRangeException(nameof(tolCompact), (object)tolCompact, Errors.NEGATIVE); else tolCompact = 4; }
          else if (tolCompact > 255) tolCompact = 255;

          this._flags = tableCase switch
            {
            TableCase.Normal => (2560u + (uint)tolCompact),
            TableCase.Turkish => (4608u + (uint)tolCompact),
            TableCase.Invariant => (6656u + (uint)tolCompact),
            _ => (512u + (uint)tolCompact),
            };

          if (appendExact) this._flags += 256u;
          if (unix) this._flags += 1024u;
          }

        public int TolCompact
          {
          get
            {
            // The tolerance lives in the low byte of _flags. Constructors without a tolCompact
            // argument leave that byte 0.
            int n = (int)this._flags & 0xff;

            // TolCompact = 0 => 4 ;
            if (n == 0) return 4;

            return n;
            }

          set
            {
            // Same rules as the constructors: negative throws, 0 becomes 4, above 255 is clamped
            // to 255.
            if (value < 1) { if (value != 0) throw new ArgumentOutOfRangeException(nameof(value), (object)value, Errors.NEGATIVE); else value = 4; }
            else if (value > 255) value = 255;
            // Only the low byte is replaced; the table and option bits above it are kept.
            _flags = (_flags & 0xffffff00) + (uint)value;
            }
          }

        /// <summary>
        /// True when the text is nonempty and the spare capacity is below the tolerance. For
        /// example, _cap 20 and _size 17 with the default tolerance 4 give 3 &lt; 4, so the result
        /// is true.
        /// </summary>
        public bool IsCompact
          { get { return _size != 0 && (_cap - _size < TolCompact); } }

        /// <summary>
        /// <para>
        /// Cantidad máxima de longitud de un arreglo, donde está recortado por el carácter '\0'.
        /// </para>
        /// </summary>
        public unsafe int StrLen(bool setLength)
            {
            // Scans at most _size chars for the first '\0' and returns its index, or _size when
            // there is none; for example, 'ab\0cd' gives 2. With setLength the text is cut at that
            // index, and the chars after it stay in _items.
            int num = _size;
            int i = 0;

            fixed (char* p1 = _items)
               { while (i != num && p1[i] != '\0') ++i; }

            if (setLength && i != num)
                _size = i;

            return i;
            }

        /// <summary>
        /// Delegates to the String property.
        /// </summary>
        public override string ToString() => String;

        /// <summary>
        /// <para>
        /// count no puede ser superior a _size.
        /// </para>
        /// </summary>
        public unsafe string ToString(int count)
            {
            // Returns the first count chars; count may equal _size but not exceed it.
            if (count < 0 || count > _size)
                throw new ArgumentOutOfRangeException(nameof(count), count, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // A zero count returns Lit.Others.Empty without pinning _items.
            if (count == 0)
                return Lit.Others.Empty;

            fixed (char* p1 = _items)
              return Mutables.Create(p1, count);

            }

        public unsafe string ToString(int startIndex, int count)
            {
            // startIndex and count must both be non-negative, and the window must end at or before
            // _size.
            if (startIndex < 0 || count < 0 || startIndex + count > _size)
                throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (count == 0)
                return Lit.Others.Empty;

            fixed (char* p1 = _items)
              return Mutables.Create(p1 + startIndex, count);

            }

        /// <summary>
        /// Trims both ends with the default PChar settings.
        /// </summary>
        public void Trim()
            { Trim(true, true); }

        public unsafe void Trim(bool left, bool right)
            {
            if (_size != 0)
                {
                fixed (char* p1 = _items)
                    {
                    // PChar computes the kept window as a start pointer and a length from the
                    // pinned text and the side flags.
                    PChar p = new PChar(p1, _size, left, right);

                    int num = p.Length;

                    // Work is needed only when the length changed. If the start moved, the kept
                    // chars are copied down to index 0. If only the right side shrank, lowering
                    // _size is enough. A fully trimmed buffer skips the copy and ends with _size
                    // 0.
                    if (num != _size)
                        {
                        if (num != 0 && (nint)p.Pointer != (nint)p1)
                            Mem.General.Copy(p.Pointer, p1, num);

                        _size = num;
                        }

                    }

                }
            }

        /// <summary>
        /// Same steps as the two-flag Trim. The extra flags are passed to PChar unchanged, and
        /// PChar uses them to decide the kept window.
        /// </summary>
        public unsafe void Trim(bool left, bool right, bool sp, bool lat1, bool uni, bool tab, bool crlf, bool control)
            {
            if (_size != 0)
                {
                fixed (char* p1 = _items)
                    {
                    PChar p = new PChar(p1, _size, left, right, sp, lat1, uni, tab, crlf, control);

                    int num = p.Length;

                    if (num != _size)
                        {
                        if (num != 0 && (nint)p.Pointer != (nint)p1)
                            Mem.General.Copy(p.Pointer, p1, num);

                        _size = num;
                        }

                    }

                }
            }

        }

    }
