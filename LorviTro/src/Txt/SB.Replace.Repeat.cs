/*
 * Removes and replaces occurrences of a char pattern in the SB buffer, and also holds
 * constructors, the packed _flags accessors, length normalisation, null-char scanning, substring
 * extraction and trimming. Most search methods pin _items with fixed and run an EnComp routine
 * over a window that starts at startIndex and spans count chars. They then add startIndex back to
 * the window-relative result before handing it to RemoveRange or ReplaceRange. Bulk operations
 * compact the window in place, then slide the text after the window left with Mem.Copy and adjust
 * _size. _flags packs the compaction tolerance in its low byte, with option and table-case bits
 * above it.
 */
using System.Runtime.CompilerServices;
using EnErr=LorviTro.Lit.Errors;
using EnOth=LorviTro.Lit.Others;
using Mem=LorviTro.Mem.General;
using EnComp=LorviTro.Mem.Comp;
using PChar=LorviTro.Mem.PChar;



namespace LorviTro.Txt
{
    public sealed partial class SB
    {
        #region Remove

        /// <summary>
        /// Removes every occurrence of arr inside the window [startIndex, startIndex+count) and
        /// returns how many were removed. EnComp.Remove compacts the window in place and reports
        /// the window's new length in nSize. The text after the window is then slid left to close
        /// the gap.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveAll(char[] arr, int startIndex, int count)
        {
            // The range check runs first, so a bad range throws even when arr is longer than the
            // window.
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            // An empty window, or one shorter than the pattern, cannot hold a match, so 0 is
            // returned before anything is pinned.
            if (count == 0 || count < (lf = arr.Length)) return 0;
            fixed (char* pitems = _items)
            fixed (char* pf = arr)
            {
                int nSize;
                char* pi = pitems + startIndex;
                // All three buffer pointers are the window start, so the compaction writes over
                // chars it has already read.
                int num = EnComp.Remove(false, pi, pi, pi,
                    count, out nSize,
                    pf, lf, false, false);

                // When nothing matched, the window is unchanged, so the tail shift and size update
                // are skipped.
                if (num != 0)
                {
                    // Example: buffer "xabyabZZ", startIndex 0, count 6, pattern "ab". The window
                    // compacts to "xy" (nSize 2, num 2). The two chars after the window move from
                    // offset 6 to offset 2, and _size drops by 2*2 = 4, to 4.
                    Mem.Copy(pi + count, pi + nSize, _size - (startIndex + count));
                    _size -= num * lf;
                }
                return num;
            }
        }
        /// <summary>
        /// Removes every occurrence of the lf chars at pf from the whole buffer. The window is the
        /// entire text, so nothing follows it, and the new length comes straight from the out
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveAll(char* pf, int lf)
        {
            // An empty buffer or one shorter than the pattern returns 0 without pinning.
            if (_size == 0 || _size < lf) return 0;
            fixed (char* pitems = _items)
            {
                int rsi;

                int num = EnComp.Remove(false, pitems, pitems, pitems,
                    _size, out rsi,
                    pf, lf, false, false);

                _size = rsi;

                return num;
            }

        }
        /// <summary>
        /// Removes every occurrence from startIndex to the end of the text. csf first holds the
        /// remaining length and is then reused as the out value, which is not read afterwards.
        /// _size is lowered by num*lf instead, since each removal takes lf chars and nothing
        /// follows the window.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveAll(char* pf, int lf, int startIndex)
        {
            // startIndex equal to _size is accepted and reaches the empty-window return of 0.
            if (startIndex > _size || startIndex < 0) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            int csf = _size - startIndex;

            if (csf == 0 || csf < lf) return 0;

            fixed (char* pitems = _items)
            {
                char* pi = pitems + startIndex;
                int num = EnComp.Remove(false, pi, pi, pi,
                    csf, out csf,
                    pf, lf, false, false);

                _size -= num * lf;

                return num;
            }
        }
        /// <summary>
        /// Pointer form of the ranged RemoveAll. It uses the same compaction, tail shift and size
        /// update as the char[] overload, and the caller must keep pf valid for lf chars during the
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveAll(char* pf, int lf, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || count < lf) return 0;
            fixed (char* pitems = _items)
            {
                int nsf;
                char* pi = pitems + startIndex;
                int num = EnComp.Remove(false, pi, pi, pi,
                    count, out nsf,
                    pf, lf, false, false);

                if (num != 0)
                {
                    // Example: with _size 12, startIndex 2 and count 6, the 4 chars after the
                    // window move from offset 6 to offset nsf past the window start.
                    Mem.Copy(pi + count, pi + nsf, _size - (startIndex + count));
                    _size -= num * lf;
                }
                return num;
            }

        }



        /// <summary>
        /// Finds the last occurrence of arr in the whole buffer and removes it through RemoveRange.
        /// Returns the index where it was found, or -1 when there is no match or the buffer is
        /// empty or shorter than arr.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveLastOf(char[] arr)
        {
            int lf;
            if (_size == 0 || _size < (lf = arr.Length)) return -1;
            fixed (char* pitems = _items)
            fixed (char* pf = arr)
            {
                int num = EnComp.LastIndexOf(pitems, _size, pf, lf, false);
                if (num != -1) RemoveRange(num, lf);
                return num;
            }

        }
        /// <summary>
        /// Searches only from startIndex to the end for the last occurrence. LastIndexOf returns an
        /// index relative to the pointer it was given, so startIndex is added back before
        /// RemoveRange and before returning. Example: startIndex 4 and a match 3 chars into the
        /// window gives 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveLastOf(char[] arr, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);

            int csf = _size - startIndex;

            int lf;
            if (csf == 0 || csf < (lf = arr.Length)) return -1;
            fixed (char* pitems = _items)
            fixed (char* pf = arr)
            {
                int num = EnComp.LastIndexOf(pitems + startIndex, csf, pf, lf, false);
                // The assignment inside the call makes the returned value the absolute buffer
                // index, not the window offset.
                if (num != -1) RemoveRange(num = num + startIndex, lf);

                return num;
            }

        }

        /// <summary>
        /// Like the startIndex form, but the search covers only count chars, so a match must lie
        /// fully inside [startIndex, startIndex+count).
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveLastOf(char[] arr, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            int lf;
            if (count == 0 || count < (lf = arr.Length)) return -1;
            fixed (char* pitems = _items)
            fixed (char* pf = arr)
            {
                int num = EnComp.LastIndexOf(pitems + startIndex, count, pf, lf, false);
                if (num != -1) RemoveRange(num = num + startIndex, lf);

                return num;
            }

        }
        /// <summary>
        /// Pointer-pattern form of RemoveLastOf over the whole buffer; -1 means nothing was
        /// removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveLastOf(char* pf, int lf)
        {
            if (_size == 0 || _size < lf) return -1;
            fixed (char* pitems = _items)
            {
                int num = EnComp.LastIndexOf(pitems, _size, pf, lf, false);
                if (num != -1) RemoveRange(num, lf);
                return num;
            }

        }
        /// <summary>
        /// Pointer-pattern form searching from startIndex to the end; the result is shifted by
        /// startIndex before removal and return.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveLastOf(char* pf, int lf, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            int csf = _size - startIndex;

            if (csf == 0 || csf < lf) return -1;

            fixed (char* pitems = _items)
            {
                int num = EnComp.LastIndexOf(pitems + startIndex, csf, pf, lf, false);
                if (num != -1) RemoveRange(num = num + startIndex, lf);

                return num;
            }
        }
        /// <summary>
        /// Pointer-pattern form limited to count chars from startIndex; returns the absolute index
        /// removed or -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveLastOf(char* pf, int lf, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || count < lf) return -1;

            fixed (char* pitems = _items)
            {
                int num = EnComp.LastIndexOf(pitems + startIndex, count, pf, lf, false);
                if (num != -1) RemoveRange(num = num + startIndex, lf);

                return num;
            }

        }

        /// <summary>
        /// Removes the first occurrence of arr and returns its index, or -1 when there is none or
        /// the buffer is empty or shorter than arr.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveOf(char[] arr)
        {
            int lf;
            if (_size == 0 || _size < (lf = arr.Length)) return -1;
            fixed (char* pitems = _items)
            fixed (char* pf = arr)
            {
                int num = EnComp.IndexOf(pitems, _size, pf, lf, false);
                if (num != -1) RemoveRange(num, lf);

                return num;
            }
        }
        /// <summary>
        /// Removes the first occurrence at or after startIndex. The window-relative index is
        /// shifted by startIndex, so the return value is an absolute buffer index.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveOf(char[] arr, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);

            int csf = _size - startIndex;

            int lf;
            if (csf == 0 || csf < (lf = arr.Length)) return -1;

            fixed (char* pitems = _items)
            fixed (char* pf = arr)
            {
                int num = EnComp.IndexOf(pitems + startIndex, csf, pf, lf, false);
                if (num != -1) RemoveRange(num = num + startIndex, lf);

                return num;
            }

        }
        /// <summary>
        /// Removes the first occurrence lying fully inside [startIndex, startIndex+count). The
        /// range is validated before the length checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveOf(char[] arr, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);


            int lf;
            if (count == 0 || count < (lf = arr.Length)) return -1;
            fixed (char* pitems = _items)
            fixed (char* pf = arr)
            {
                int num = EnComp.IndexOf(pitems + startIndex, count, pf, lf, false);
                if (num != -1) RemoveRange(num = num + startIndex, lf);

                return num;
            }

        }
        /// <summary>
        /// Pointer-pattern form of RemoveOf over the whole buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveOf(char* pf, int lf)
        {
            if (_size == 0 || _size < lf) return -1;
            fixed (char* pitems = _items)
            {
                int num = EnComp.IndexOf(pitems, _size, pf, lf, false);
                if (num != -1) RemoveRange(num, lf);

                return num;
            }
        }
        /// <summary>
        /// Pointer-pattern form of RemoveOf from startIndex to the end of the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveOf(char* pf, int lf, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            int csf = _size - startIndex;

            if (csf == 0 || csf < lf) return -1;

            fixed (char* pitems = _items)
            {
                int num = EnComp.IndexOf(pitems + startIndex, csf, pf, lf, false);
                if (num != -1) RemoveRange(num = num + startIndex, lf);

                return num;
            }
        }

        /// <summary>
        /// Pointer-pattern form of RemoveOf limited to count chars from startIndex.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int RemoveOf(char* pf, int lf, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || count < lf) return -1;

            fixed (char* pitems = _items)
            {
                int num = EnComp.IndexOf(pitems + startIndex, count, pf, lf, false);
                if (num != -1) RemoveRange(num = num + startIndex, lf);

                return num;
            }

        }


        #endregion

        #region Replace



        /// <summary>
        /// Replaces every occurrence of f with r across the whole buffer and returns the number
        /// replaced. An empty r turns the call into RemoveAll(f). An empty f, or a buffer shorter
        /// than f, gives 0. Otherwise both arrays are pinned and the pointer overload does the
        /// work.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceAll(char[] f, char[] r)
        {
            int lr = r.Length;
            if (lr == 0) return RemoveAll(f);

            int lf = f.Length;
            if (lf == 0 || _size < lf) return 0;

            fixed (char* pf = f)
            fixed (char* pr = r)
            {
                int num = ReplaceAll(pf, lf, pr, lr);

                return num;
            }
        }
        /// <summary>
        /// Takes count as _size - startIndex and uses the ranged overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public int ReplaceAll(char[] f, char[] r, int startIndex)
        {
            return ReplaceAll(f, r, startIndex, _size - startIndex);
        }

        /// <summary>
        /// Ranged replace with arrays. An empty r goes to the ranged RemoveAll, which checks the
        /// bounds. Otherwise an empty f or a count shorter than f returns 0 before any bounds
        /// check, and the bounds are validated in the pointer overload.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceAll(char[] f, char[] r, int startIndex, int count)
        {
            int lr = r.Length;
            if (lr == 0) return RemoveAll(f, startIndex, count);

            int lf = f.Length;

            if (lf == 0 || count < lf) return 0;

            fixed (char* pf = f)
            fixed (char* pr = r)
            {
                int num = ReplaceAll(pf, lf, pr, lr, startIndex, count);

                return num;
            }
        }



        /// <summary>
        /// Whole-buffer replace that picks a strategy by comparing the two lengths. Equal lengths
        /// are overwritten in place by ReplaceEqual. A shorter replacement is compacted in place by
        /// ReplaceMinor, which writes the new length straight into _size. A longer replacement
        /// first collects all match positions with Locations, so the final length is known before
        /// any char moves, and then rebuilds the text from those positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr)
        {
            // lf < 1 is rejected here, so an empty pattern never reaches the EnComp routines.
            if (_size == 0 || lf < 1 || _size < lf) return 0;
            fixed (char* pitems = _items)
            {
                if (lf >= lr)
                {
                    if (lf == lr)
                    {
                        return EnComp.ReplaceEqual(pitems, pitems, _size, pf, pr, lf, false);
                    }
                    return EnComp.ReplaceMinor(false, pitems, pitems, pitems, _size, out _size, pf, lf, pr, lr, false, false);
                }
                
                //Greater
                var locs = EnComp.Locations(null, 0, pitems, _size,
                    pf, lf, false);

                // A null result or an empty list both mean no match, and 0 is returned with the
                // buffer untouched.
                if (locs == null) return 0;
                int num = locs.Length;
                if (num == 0) return num;
                // Each match grows the text by lr - lf. Example: _size 10, lf 2, lr 5 and three
                // matches give (5-2)*3 + 10 = 19.
                int lRes = (-lf + lr) * num + _size;


                // When _cap cannot hold the grown text, newArraySum is called with the growth
                // amount. ReplaceLocations writes the rebuilt text from the old buffer into the
                // new one, which then becomes _items.
                if (_cap < lRes)
                {
                    string s = newArraySum(lRes - _size);

                    fixed (char* po = s)
                    fixed (int* pl = locs.Array)
                    {
                        EnComp.ReplaceLocations(pl, num,
                            pitems, _size,
                            po, lf, pr, lr, false, false);
                    }
                    _items = s;
                }
                else
                {
                    // With enough capacity the rebuild is written over the same buffer it reads
                    // from.
                    fixed (int* pl = locs.Array)
                    {
                        EnComp.ReplaceLocations(pl, num,
                         pitems, _size,
                         pitems, lf, pr, lr, false, false);
                    }
                }

                // _size is updated only after the rebuild, because ReplaceLocations is given the
                // old length as its source size.
                _size = lRes;

                return num;
            }

        }
        /// <summary>
        /// Replaces from startIndex to the end by passing count = _size - startIndex to the ranged
        /// overload. That overload throws for a startIndex outside [0, _size], because the count
        /// then turns negative or the start is negative.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex)
        {
            return ReplaceAll(pf, lf, pr, lr, startIndex, _size - startIndex);
        }
        /// <summary>
        /// Replaces every occurrence inside [startIndex, startIndex+count) with the same three
        /// strategies as the whole-buffer form. Here the text after the window has to be carried
        /// along as the window shrinks or grows.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceAll(char* pf, int lf, char* pr, int lr, int startIndex, int count)
        {

            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty window, an empty pattern or a window shorter than the pattern gives 0.
            if (count == 0 || lf < 1 || count < lf) return 0;

            fixed (char* pitems = _items)
            {
                char* pi = pitems + startIndex;


                int num;
                if (lf >= lr)
                {
                    if (lf == lr)
                    {
                        // Equal lengths keep every char position, so no tail move or size change
                        // is needed.
                        return EnComp.ReplaceEqual(pi, pi, count, pf, pr, lf, false);
                    }

                    // ReplaceMinor reports the window's new length in _nsf. The tail then moves
                    // from the old window end to the new one, and _size drops by the shrink.
                    // Example: a window of 8 shrinking to 5 takes 3 off _size.
                    if ((num = EnComp.ReplaceMinor(false, pi, pi, pi, count, out int _nsf, pf, lf, pr, lr, false, false)) != 0)
                    {
                        Mem.Copy(pi + count, pi + _nsf, _size - (startIndex + count));
                        _size -= count - _nsf;
                    }
                    return num;
                }
                //greater

                var locs = EnComp.Locations(null, 0, pi, count, pf, lf, false);

                if (locs == null) return 0;

                num = locs.Length;

                if (num == 0) return num;


                // Locations were gathered relative to pi. The growth is (lr - lf) per match, as in
                // the whole-buffer form.
                int lRes = (-lf + lr) * num + _size;


                // For a new buffer, the prefix before startIndex is first copied over unchanged.
                // ReplaceLocations then rebuilds from pi through the old end of the text, so chars
                // after the window follow the replaced text.
                if (_cap < lRes)
                {
                    string s = newArraySum(lRes - _size);

                    fixed (char* po = s)
                    {

                        Mem.Copy(pitems, po, startIndex);

                        fixed (int* pl = locs.Array)
                        {
                            EnComp.ReplaceLocations(pl, num,
                              pi, _size - startIndex,
                              po + startIndex, lf, pr, lr, false, false);
                        }
                    }
                    _items = s;
                }
                else
                {

                    // With enough capacity the rebuild writes over the same chars, starting at pi.
                    fixed (int* pl = locs.Array)
                    {
                        EnComp.ReplaceLocations(pl, num,
                         pi, _size - startIndex,
                         pi, lf, pr, lr, false, false);
                    }
                }

                // The new length is set after the rebuild, since the source size passed above is
                // based on the old _size.
                _size = lRes;

                return num;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of f with r through ReplaceRange and returns its index.
        /// Returns -1 when there is no match or the buffer is empty or shorter than f.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceOf(char[] f, char[] r)
        {
            int lf;
            if (_size == 0 || _size < (lf = f.Length)) return -1;
            fixed (char* pitems = _items)
            fixed (char* pf = f)
            {
                int num = EnComp.IndexOf(pitems, _size, pf, lf, false);
                if (num != -1) ReplaceRange(num, lf, r);

                return num;
            }

        }
        /// <summary>
        /// Replaces the first occurrence at or after startIndex; the found index is made absolute
        /// before ReplaceRange and the return.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceOf(char[] f, char[] r, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            int csf = _size - startIndex;

            int lf;
            if (csf == 0 || csf < (lf = f.Length)) return -1;

            fixed (char* pitems = _items)
            fixed (char* pf = f)
            {
                int num = EnComp.IndexOf(pitems + startIndex, csf, pf, lf, false);
                if (num != -1) ReplaceRange(num = num + startIndex, lf, r);
                return num;
            }

        }
        /// <summary>
        /// Replaces the first occurrence lying fully inside [startIndex, startIndex+count); returns
        /// its absolute index or -1.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceOf(char[] f, char[] r, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);

            int lf;
            if (count == 0 || count < (lf = f.Length)) return -1;

            fixed (char* pitems = _items)
            fixed (char* pf = f)
            {
                int num = EnComp.IndexOf(pitems + startIndex, count, pf, lf, false);
                if (num != -1) ReplaceRange(num = num + startIndex, lf, r);

                return num;
            }
        }
        /// <summary>
        /// Pointer form of ReplaceOf over the whole buffer; r is given as pr with lr chars.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr)
        {
            if (_size == 0 || _size < lf) return -1;
            fixed (char* pitems = _items)
            {
                int num = EnComp.IndexOf(pitems, _size, pf, lf, false);
                if (num != -1) ReplaceRange(num, lf, pr, lr);
                return num;
            }
        }
        /// <summary>
        /// Pointer form of ReplaceOf from startIndex to the end of the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            int csf = _size - startIndex;

            if (csf == 0 || csf < lf) return -1;

            fixed (char* pitems = _items)
            {
                int num = EnComp.IndexOf(pitems + startIndex, csf, pf, lf, false);
                if (num != -1) ReplaceRange(num = num + startIndex, lf, pr, lr);
                return num;
            }
        }
        /// <summary>
        /// Pointer form of ReplaceOf limited to count chars from startIndex.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr,
            int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || count < lf) return -1;

            fixed (char* pitems = _items)
            {
                int num = EnComp.IndexOf(pitems + startIndex, count, pf, lf, false);
                if (num != -1) ReplaceRange(num = num + startIndex, lf, pr, lr);
                return num;
            }

        }



        /// <summary>
        /// Replaces the last occurrence of f with r and returns its index, or -1 when there is none
        /// or the buffer is empty or shorter than f.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceLastOf(char[] f, char[] r)
        {
            int lf;
            if (_size == 0 || _size < (lf = f.Length)) return -1;
            fixed (char* pitems = _items)
            fixed (char* pf = f)
            {
                int num = EnComp.LastIndexOf(pitems, _size, pf, lf, false);
                if (num != -1) ReplaceRange(num, lf, r);

                return num;
            }
        }
        /// <summary>
        /// Replaces the last occurrence at or after startIndex; LastIndexOf's window-relative
        /// result is shifted by startIndex.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceLastOf(char[] f, char[] r, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);

            int csf = _size - startIndex;
            int lf;
            if (csf == 0 || csf < (lf = f.Length)) return -1;
            fixed (char* pitems = _items)
            fixed (char* pf = f)
            {
                int num = EnComp.LastIndexOf(pitems + startIndex, csf, pf, lf, false);
                if (num != -1) ReplaceRange(num = num + startIndex, lf, r);

                return num;
            }

        }
        /// <summary>
        /// Replaces the last occurrence lying fully inside [startIndex, startIndex+count).
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceLastOf(char[] f, char[] r, int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);

            int lf;
            if (count == 0 || count < (lf = f.Length)) return -1;
            fixed (char* pitems = _items)
            fixed (char* pf = f)
            {
                int num = EnComp.LastIndexOf(pitems + startIndex, count, pf, lf, false);
                if (num != -1) ReplaceRange(num = num + startIndex, lf, r);

                return num;
            }

        }
        /// <summary>
        /// Pointer form of ReplaceLastOf over the whole buffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceLastOf(char* pf, int lf, char* pr, int lr)
        {
            if (_size == 0 || _size < lf) return -1;
            fixed (char* pitems = _items)
            {
                int num = EnComp.LastIndexOf(pitems, _size, pf, lf, false);
                if (num != -1) ReplaceRange(num, lf, pr, lr);
                return num;
            }

        }
        /// <summary>
        /// Pointer form of ReplaceLastOf from startIndex to the end of the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceLastOf(char* pf, int lf, char* pr, int lr, int startIndex)
        {
            if (startIndex > _size || startIndex < 0) throw new System.ArgumentOutOfRangeException("startIndex", startIndex, EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            int csf = _size - startIndex;

            if (csf == 0 || csf < lf) return -1;

            fixed (char* pitems = _items)
            {
                int num = EnComp.LastIndexOf(pitems + startIndex, csf, pf, lf, false);
                if (num != -1) ReplaceRange(num = num + startIndex, lf, pr, lr);
                return num;
            }
        }
        /// <summary>
        /// Pointer form of ReplaceLastOf limited to count chars from startIndex.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int ReplaceLastOf(char* pf, int lf, char* pr, int lr,
            int startIndex, int count)
        {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || count < lf) return -1;

            fixed (char* pitems = _items)
            {
                int num = EnComp.LastIndexOf(pitems + startIndex, count, pf, lf, false);
                if (num != -1) ReplaceRange(num = num + startIndex, lf, pr, lr);
                return num;
            }
        }


        #endregion    

        #region Normalize Length

        /// <summary>
        /// Forces the text to exactly length chars. A longer text is cut by lowering _size, and the
        /// chars stay in the buffer. A shorter text is padded with fill, appended at the end, or
        /// inserted at the front when fillLeft is set. Example: "ab" with length 5, fill '*' and
        /// fillLeft gives "***ab".
        /// </summary>
        public void NormalizeLength(int length, char fill
            , bool fillLeft
            )
        {
            if (_size != length)
            {
                // A negative length never takes the truncate branch, so it reaches the else branch
                // and throws there even when _size is larger.
                if (_size > length && length >= 0)
                {

                    _size = length;

                }
                else
                {
                    if (length < 0) throw new System.ArgumentOutOfRangeException("length", length, EnErr.NEGATIVE);

                    // With an empty text there is nothing to shift, so the full length is appended
                    // whatever fillLeft says.
                    if (_size == 0)
                    {
                        Append(fill, length);
                        return;
                    }

                    if (!fillLeft)
                    {
                        Append(fill, length - _size);//Dont use fill method
                    }
                    else
                    {

                        // Inserting at index 0 pushes the existing text right by the padding
                        // amount.
                        Insert(0, fill, length - _size);
                    }
                }

            }

        }


        #endregion

        #region new SB
        /// <summary>
        /// Sets _flags from the options after this(cap) has run, replacing any value it left. Each
        /// table case is a pattern on top of 512: Normal 2560 = 512+2048, Turkish 4608 = 512+4096,
        /// Invariant 6656 = 512+6144, and None leaves the table-case bits clear. appendExact adds
        /// 256 and unix adds 1024. The low byte stays 0, which TolCompact reads as 4.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public SB(int cap
            , bool appendExact
            , bool unix
            , TableCase tableCase
            ) : this(cap)
        {

            switch (tableCase)
            {
                case TableCase.Normal:
                    _flags = 2560u;
                    break;
                case TableCase.Turkish:
                    _flags = 4608u;
                    break;
                case TableCase.Invariant:
                    _flags = 6656u;

                    break;
                default://None
                    _flags = 512u;

                    break;
            }

            if (appendExact) _flags += 256u;

            if (unix) _flags += 1024u;

        }
        /// <summary>
        /// Same flag layout as the cap constructor, but without chaining to this(cap).
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public SB(
            bool appendExact
            , bool unix
            , TableCase tableCase
            )
        {
            switch (tableCase)
            {
                case TableCase.Normal:
                    _flags = 2560u;
                    break;
                case TableCase.Turkish:
                    _flags = 4608u;
                    break;
                case TableCase.Invariant:
                    _flags = 6656u;

                    break;
                default://None
                    _flags = 512u;

                    break;
            }

            if (appendExact) _flags += 256u;

            if (unix) _flags += 1024u;

        }
        /// <summary>
        /// Get Table.Current{EN/TICA} to fill flags
        /// </summary>
        public TableCase TableCase
        {
            // Bits 2048 and 4096 (mask 6144) hold the table case. When both are clear,
            // Texts.TableCurrent is read and stored into those bits, so later reads return it
            // directly. The bits are known to be zero there, so adding sets them.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                switch (_flags & 6144u)
                {
                    case 2048u:
                        return TableCase.Normal;
                    case 4096u:
                        return TableCase.Turkish;
                    case 6144u:
                        return TableCase.Invariant;
                }

                switch (Texts.TableCurrent)
                {
                    case TableCase.Normal:
                        _flags += 2048u;
                        return TableCase.Normal;
                    case TableCase.Turkish:
                        _flags += 4096u;
                        return TableCase.Turkish;
                    default:
                        _flags += 6144u;
                        return TableCase.Invariant;
                }
            }
            // Clears the two table-case bits and sets them for the chosen value. Any other value
            // leaves them clear, so the next get falls back to Texts.TableCurrent.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                _flags &= ~6144u;

                switch (value)
                {
                    case TableCase.Normal:
                        _flags += 2048u;
                        break;

                    case TableCase.Turkish:
                        _flags += 4096u;
                        break;
                    case TableCase.Invariant:
                        _flags += 6144u;
                        break;

                }
            }
        }


        /// <summary>
        /// Like the other cap constructor, but also stores a compaction tolerance in the low byte
        /// of _flags. 0 becomes 4, a negative value throws, and anything above 255 is clamped so it
        /// cannot spill into the option bits. Example: Turkish with tolCompact 10 gives 4608 + 10 =
        /// 4618 before the option bits are added.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public SB(int cap
            , bool appendExact
            , bool unix
            , TableCase tableCase
            , int tolCompact) : this(cap)
        {


            if (tolCompact < 1)
            {
                if (tolCompact != 0) throw new System.ArgumentOutOfRangeException("tolCompact", tolCompact, EnErr.NEGATIVE);
                tolCompact = 4;
            }
            else if (tolCompact > 255) tolCompact = 255;

            switch (tableCase)
            {
                case TableCase.Normal:
                    _flags = (uint)(2560 + tolCompact);
                    break;
                case TableCase.Turkish:
                    _flags = (uint)(4608 + tolCompact);
                    break;
                case TableCase.Invariant:
                    _flags = (uint)(6656 + tolCompact);

                    break;
                default://None
                    _flags = (uint)(512 + tolCompact);

                    break;
            }


            if (appendExact) _flags += 256u;
            if (unix) _flags += 1024u;



        }

        /// <summary>
        /// Same tolerance handling and flag layout as the previous constructor, without chaining to
        /// this(cap).
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public SB(bool appendExact
            , bool unix
            , TableCase tableCase
            , int tolCompact)
        {
            if (tolCompact < 1)
            {
                if (tolCompact != 0) throw new System.ArgumentOutOfRangeException("tolCompact", tolCompact, EnErr.NEGATIVE);
                tolCompact = 4;
            }
            else if (tolCompact > 255) tolCompact = 255;

            switch (tableCase)
            {
                case TableCase.Normal:
                    _flags = (uint)(2560 + tolCompact);
                    break;
                case TableCase.Turkish:
                    _flags = (uint)(4608 + tolCompact);
                    break;
                case TableCase.Invariant:
                    _flags = (uint)(6656 + tolCompact);

                    break;
                default://None
                    _flags = (uint)(512 + tolCompact);

                    break;
            }


            if (appendExact) _flags += 256u;
            if (unix) _flags += 1024u;


        }



        #endregion

        #region TolCompact
        /// <summary>
        /// when minimum free chars left of a string( .Lengt - buffersize>= variable), then release memory.
        /// minimum is 1, by default is 4, 0 sets default. 
        /// Each class instance can have distinc tol
        /// </summary>
        public int TolCompact
        {
            // The tolerance is the low byte of _flags. A 0 there means none was stored, and it is
            // reported as the default 4.
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get
            {
                int val = (int)(_flags & 255u);
                if (val == 0) return 4;
                return val;
            }
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            set
            {
                if (value < 1)
                {
                    if (value != 0) throw new System.ArgumentOutOfRangeException("value", value, EnErr.NEGATIVE);
                    value = 4;
                }
                else if (value > 255) value = 255;

                // Replaces only the low byte. value is between 1 and 255 here, so the sum cannot
                // carry into the option bits.
                _flags = (_flags & ~255u) + (uint)value;

            }
        }

        /// <summary>
        /// True when there is text and the spare capacity _cap - _size is below TolCompact.
        /// Example: _cap 20, _size 17 and tolerance 4 give 3 &lt; 4, so true.
        /// </summary>
        public bool IsCompact
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return _size != 0
                    && _cap - _size < TolCompact; }
        }

        #endregion

        #region Length related

        /// <summary>
        /// Returns the position of the first '\0' within the first _size chars, or _size when there
        /// is none. With setLength, the length is cut to that position. Example: "ab\0cd" returns 2
        /// and, with setLength, leaves _size at 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe int StrLen(bool setLength)
        {
            int num = _size, i = 0;
            if (num != 0)
            {
                fixed (char* pr = _items)
                {
                    do
                    {
                        if (pr[i] == '\0') break;
                        i++;
                    } while (i != num);
                }
            }
            // _size changes only when a '\0' was found before the end.
            if (setLength && i != num) _size = i;
            return i;
        }
        #endregion

        #region ToString

        /// <summary>
        /// Returns the value of the String property.
        /// </summary>
        public override string ToString()
        {
            return String;
        }

        /// <summary>
        /// Creates a string from the first count chars. count must lie in [0, _size], and 0 returns
        /// EnOth.Empty without pinning.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe string ToString(int count)
        {
            if (count < 0 || count > _size) throw new System.ArgumentOutOfRangeException("count", count, EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return EnOth.Empty;

            fixed (char* pr = _items)
            {
                string ret = Mutables.Create(pr, count);
                return ret;
            }
        }

        /// <summary>
        /// Creates a string from count chars starting at startIndex. The whole range must lie
        /// inside the current text, and an empty range returns EnOth.Empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe string ToString(int startIndex, int count)
        {
            if (startIndex < 0 || count < 0 || startIndex + count > _size) throw new System.ArgumentOutOfRangeException("startIndex,count", EnErr.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return EnOth.Empty;

            fixed (char* pr = _items)
            {
                string ret = Mutables.Create((pr + startIndex), count);
                return ret;
            }
        }
        #endregion

        #region Trim
        /// <summary>
        /// Trims both ends.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public void Trim()
        {
            Trim(true, true);
        }




        /// <summary>
        /// Trims the sides chosen by left and right. The PChar built over the text gives the
        /// pointer and length of the span to keep. If that span does not start at the buffer start,
        /// it is moved down to index 0, and _size becomes its length. A fully trimmed text just
        /// ends with _size 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe void Trim(bool left, bool right)
        {

            if (_size == 0) return;
            fixed (char* pr = _items)
            {
                var p = new PChar(pr, _size, left, right);


                if (p.Length != _size)
                {//copy back whole array

                    // No copy is needed when the kept span already starts at pr, which is the case
                    // when only the right side shrank.
                    if (p.Length != 0 && p.Pointer != pr)
                        Mem.Copy(p.Pointer, pr, p.Length);
                    _size = p.Length;
                }



            }
        }
        /// <summary>
        /// Same as Trim(left, right), but the eight further flags are passed to PChar with the
        /// sides. The kept span is copied back and _size set in the same way.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public unsafe void Trim(bool left, bool right,
            bool sp, bool lat1, bool uni, bool tab, bool crlf, bool control
            )
        {


            if (_size == 0) return;
            fixed (char* pr = _items)
            {
                var p = new PChar(pr, _size, left, right,
                    sp, lat1, uni, tab, crlf, control);


                if (p.Length != _size)
                {//copy back whole array

                    // An empty kept span skips the copy and only sets _size to 0.
                    if (p.Length != 0 && p.Pointer != pr)
                        Mem.Copy(p.Pointer, pr, p.Length);
                    _size = p.Length;
                }



            }
        }



        #endregion

    }
}
