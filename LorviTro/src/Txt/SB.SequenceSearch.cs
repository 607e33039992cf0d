/*
 * Searches the buffer for a whole character sequence rather than a single character. It tests
 * presence, counts occurrences, locates the first or last one, and removes them all. Each overload
 * validates startIndex, and count where given, against _size. It returns early when the span is
 * empty or shorter than the sequence, pins _items and any char[] argument, and calls the matching
 * Comp routine on the span. Position results are relative to the span start and are shifted back
 * by startIndex. RemoveAll is the only method here that changes the buffer, updating _size through
 * an out argument.
 */
using System;
using LorviTro.Lit;
using LorviTro.Mem;

namespace LorviTro.Txt {
    public sealed unsafe partial class SB {
        /// <summary>
        /// Determines whether the SB object conatins an occurrence of specified array.
        /// </summary>
        ///<param name="arr">Array to find.</param>
        ///<param name="last">If True the system will search from the end of the SB object. Forwards otherwise.</param>
        public bool Contains(char[] arr, bool last) {
            int llen;
            // llen is assigned inside the condition and is skipped by short-circuiting when _size
            // is 0. It is only read after the test passes, so it is set by then, and an empty
            // buffer returns false without touching arr.
            if(_size == 0 || _size < (llen = arr.Length)) return false;
            fixed (char* ptr2 = _items) {
                fixed (char* p2 = arr) {
                    // The result is only compared with _NPOS, so no position escapes; last just
                    // selects Comp.LastIndexOf over Comp.IndexOf.
                    return last ? Comp.LastIndexOf(ptr2, _size, p2, llen, false) != _NPOS : Comp.IndexOf(ptr2, _size, p2, llen, false) != _NPOS;
                }
            }
        }
        /// <summary>
        /// Determines whether the SB object conatins an occurrence of specified array.
        /// </summary>
        ///<param name="pf">Pointer to the first array to find.</param>
        ///<param name="lf">Length of the array to find.</param>
        ///<param name="last">If True the system will search from the end of the SB object. Forwards otherwise.</param>
        public bool Contains(char* pf, int lf, bool last) {
            // Only an empty buffer or a sequence longer than the text returns early; lf is passed
            // on otherwise.
            if(_size == 0 || _size < lf) return false;
            fixed (char* ptr = _items) {
                return last ? Comp.LastIndexOf(ptr, _size, pf, lf, false) != _NPOS : Comp.IndexOf(ptr, _size, pf, lf, false) != _NPOS;
            }
        }
        /// <summary>
        /// Reports the number of occurrences of a specified array in the SB object. The search starts at a specified character position.
        /// </summary>
        ///<param name="arr">Array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        public int CountOf(char[] arr, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // len is the tail length: with _size 12 and startIndex 4 it is 8.
            var len = _size - startIndex;
            int llen;
            // A tail shorter than the sequence holds no occurrence, so 3 remaining characters
            // against a 4-character arr give 0.
            if (len == 0 || len < (llen = arr.Length)) return 0;
            fixed (char* ptr = _items) {
                fixed (char* cptr = arr) {
                    // Comp.Count's result is returned as is; it is not a position, so no
                    // startIndex shift applies.
                    return Comp.Count(ptr + startIndex, len, cptr, llen, false);
                }
            }
        }
        /// <summary>
        /// Reports the occurrences of a specified array in the SB object. The search starts at a specified character position.
        /// </summary>
        ///<param name="arr">Array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        public int CountOf(char[] arr, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int llen;
            // Here the window length count takes the place of len: an empty window or one shorter
            // than arr gives 0.
            if (count == 0 || count < (llen = arr.Length)) return 0;
            fixed (char* ptr = _items) {
                fixed (char* cptr = arr) {
                    return Comp.Count(ptr + startIndex, count, cptr, llen, false);
                }
            }
        }
        /// <summary>
        /// Reports the number of occurrences of a specified array in the SB object. The search starts at a specified array position.
        /// </summary>
        ///<param name="pf">Pointer to the first array to find.</param>
        ///<param name="lf">Length of the array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        public int CountOf(char* pf, int lf, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var len = _size - startIndex;
            // With startIndex equal to _size, len is 0 and the count is 0 without pinning.
            if(len == 0 || len < lf) return 0;
            fixed (char* ptr = _items) {
                return Comp.Count(ptr + startIndex, len, pf, lf, false);
            }
        }
        /// <summary>
        /// Reports the occurrences of a specified array in the SB object. The search starts at a specified array position.
        /// </summary>
        ///<param name="pf">Pointer to the first array to find.</param>
        ///<param name="lf">Length of the array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        public int CountOf(char* pf, int lf, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A window of 2 characters cannot hold a 3-character sequence, so 0 is returned
            // without a scan.
            if (count == 0 || count < lf) return 0;
            fixed (char* ptr = _items) {
                return Comp.Count(ptr + startIndex, count, pf, lf, false);
            }
        }
        /// <summary>
        /// Reports the first occurrence of a specified array in this SB object. The search starts at a specified character position.
        /// </summary>
        ///<param name="arr">Array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        public int IndexOf(char[] arr, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var len = _size - startIndex;
            int llen;
            if (len == 0 || len < (llen = arr.Length)) return _NPOS;
            int offset;
            // Both arrays are pinned in one fixed statement. The block closes before the offset is
            // adjusted, so the pins are released as soon as Comp returns.
            fixed (char* ptr = _items, cptr = arr) {
                offset = Comp.IndexOf(ptr + startIndex, len, cptr, llen, false);
            }
            // A miss has to pass through unchanged, because adding startIndex to it would make it
            // look like an index.
            if (offset == _NPOS) return _NPOS;
            // Example: startIndex 5 and a relative hit at 2 return 7.
            return offset + startIndex;
        }
        /// <summary>
        /// Reports the first occurrence of a specified array in this SB object. The search starts at a specified array position.
        /// </summary>
        ///<param name="arr">Array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        public int IndexOf(char[] arr, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int llen;
            // count smaller than arr.Length returns _NPOS; for instance, a 2-character window
            // cannot hold a 3-character arr.
            if (count == 0 || count < (llen = arr.Length)) return _NPOS;
            int offset;
            fixed (char* ptr = _items, cptr = arr) {
                // The scan is confined to [startIndex, startIndex + count), so an occurrence that
                // would run past the window end is outside the span Comp sees.
                offset = Comp.IndexOf(ptr + startIndex, count, cptr, llen, false);
            }
            if (offset == _NPOS) return _NPOS;
            return offset + startIndex;
        }
        /// <summary>
        /// Reports the first occurrence of a specified array in this SB object. The search starts at a specified character position.
        /// </summary>
        ///<param name="pf">Pointer to the first array to find.</param>
        ///<param name="lf">Length of the array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        public int IndexOf(char* pf, int lf, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var len = _size - startIndex;
            // An empty tail or one shorter than lf returns _NPOS before pinning.
            if(len == 0 || len < lf) return _NPOS;
            int offset;
            fixed (char* ptr = _items) {
                // pf is not pinned here; only _items is fixed for the scan.
                offset = Comp.IndexOf(ptr + startIndex, len, pf, lf, false);
            }
            if (offset == _NPOS) return _NPOS;
            return offset + startIndex;
        }
        /// <summary>
        /// Reports the first occurrence of a specified array in this SB object. The search starts at a specified array position.
        /// </summary>
        ///<param name="pf">Pointer to the first array to find.</param>
        ///<param name="lf">Length of the array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        public int IndexOf(char* pf, int lf, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty window or one shorter than lf returns _NPOS.
            if (count == 0 || count < lf) return _NPOS;
            int offset;
            fixed (char* ptr = _items) {
                offset = Comp.IndexOf(ptr + startIndex, count, pf, lf, false);
            }
             if (offset == _NPOS) return _NPOS;
            // The relative offset becomes a buffer index: startIndex 10 and relative 4 give 14.
            return offset + startIndex;
        }
        /// <summary>
        /// Reports the last occurrence of a specified array in this SB object. The search starts at a specified character position.
        /// </summary>
        ///<param name="arr">Array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        public int LastIndexOf(char[] arr, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var len = _size - startIndex;
            int llen;
            if (len == 0 || len < (llen = arr.Length)) return _NPOS;
            int offset;
            fixed (char* ptr = _items, cptr = arr) {
                // Comp.LastIndexOf scans only the tail, so the result is the last occurrence Comp
                // finds at or after startIndex.
                offset = Comp.LastIndexOf(ptr + startIndex, len, cptr, llen, false);
            }
             if (offset == _NPOS) return _NPOS;
            // Shifting by startIndex makes the returned index comparable with ones from the
            // whole-buffer methods.
            return offset + startIndex;
        }
        /// <summary>
        /// Reports the last occurrence of a specified array in this SB object. The search starts at a specified array position.
        /// </summary>
        ///<param name="arr">Array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        public int LastIndexOf(char[] arr, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int llen;
            if (count == 0 || count < (llen = arr.Length)) return _NPOS;
            int offset;
            fixed (char* ptr = _items, cptr = arr) {
                // The last occurrence within the window is reported even if another one starts
                // after startIndex + count.
                offset = Comp.LastIndexOf(ptr + startIndex, count, cptr, llen, false);
            }
             if (offset == _NPOS) return _NPOS;
            return offset + startIndex;
        }
        /// <summary>
        /// Reports the last occurrence of a specified array in this SB object. The search starts at a specified character position.
        /// </summary>
        ///<param name="pf">Pointer to the first array to find.</param>
        ///<param name="lf">Length of the array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        public int LastIndexOf(char* pf, int lf, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var len = _size - startIndex;
            if(len == 0 || len < lf) return _NPOS;
            int offset;
            fixed (char* ptr = _items) {
                // The tail of _size - startIndex characters is searched backward for the lf
                // characters at pf.
                offset = Comp.LastIndexOf(ptr + startIndex, len, pf, lf, false);
            }
             if (offset == _NPOS) return _NPOS;
            return offset + startIndex;
        }
        /// <summary>
        /// Reports the last occurrence of a specified array in this SB object. The search starts at a specified array position.
        /// </summary>
        ///<param name="pf">Pointer to the first array to find.</param>
        ///<param name="lf">Length of the array to find.</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        public int LastIndexOf(char* pf, int lf, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0 || count < lf) return _NPOS;
            int offset;
            fixed (char* ptr = _items) {
                // The window scan is relative to ptr + startIndex; the offset is shifted after the
                // fixed block ends.
                offset = Comp.LastIndexOf(ptr + startIndex, count, pf, lf, false);
            }
             if (offset == _NPOS) return _NPOS;
            return offset + startIndex;
        }
        /// <summary>
        /// Removes all the occurrences of the specified array from SB object.
        /// </summary>
        ///<param name="arr">Array to remove.</param>
        public int RemoveAll(char[] arr) {
            int llen;
            // Nothing can be removed from an empty buffer or one shorter than arr, and arr is only
            // read when _size is nonzero.
            if (_size == 0 || _size < (llen = arr.Length)) return 0;
            fixed (char* ptr = _items) {
                fixed (char* cptr = arr) {
                    // The out argument writes the new length straight into _size, so the text
                    // shrinks in place with no separate update. ptr is passed three times, and
                    // Comp.Remove's return value becomes the method's result.
                    return Comp.Remove(false, ptr, ptr, ptr, _size, out _size, cptr, llen, false, false);
                }
            }
        }
    }
}
