/*
 * Finds a single character, or the first or last character that belongs to a set, inside the
 * buffer. It then removes that character or overwrites it in place, and the EndsWith methods test
 * the buffer's tail against a given sequence. The remove and replace overloads share one path.
 * Each validates the range against _size, returns early on empty input, pins _items with fixed,
 * and lets a Comp routine scan the pinned span. Where a position is returned, the span-relative
 * result is turned back into a buffer index by adding startIndex. Overloads taking a char[] pin it
 * alongside _items. Pointer overloads use pf and lf as given and only check that lf is at least 1.
 * A miss is reported as _NPOS.
 */
using System;
using LorviTro.Lit;
using LorviTro.Mem;

namespace LorviTro.Txt {
    public sealed unsafe partial class SB {
        /// <summary>
        /// Removes the first occurrence of the specified character from the SB object.
        /// </summary>
        ///<param name="item">The character to remove from the SB object.</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of characters examined.</param>
        public unsafe int RemoveOf(char item, int startIndex, int count) {
            // The window must lie inside 0.._size. With _size 10, startIndex 4 and count 6 reach
            // exactly the end and pass, while count 7 throws. Both names go into one exception
            // because either value can push the window past the end.
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty window cannot hold a match, so _NPOS is returned before anything is pinned.
            // This also covers startIndex equal to _size with count 0, which the check above lets
            // through.
            if (count == 0) return _NPOS;
            // Pinning keeps the garbage collector from moving _items while Comp reads through the
            // raw pointer.
            fixed (char* ptr = _items) {
                // The scan starts at ptr + startIndex, so the offset it yields counts from
                // startIndex, not from the start of the buffer.
                var offset = Comp.IndexOf(ptr + startIndex, count, item);
                // The compound assignment turns the offset into a buffer index before RemoveAt and
                // keeps it for the return value. A hit at offset 2 with startIndex 4 removes index
                // 6 and returns 6. On a miss the sentinel is returned unchanged.
                if (offset != _NPOS) RemoveAt(offset += startIndex);
                return offset;
            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        /// <param name="items">The arrays of characters to remove .</param>
        public int RemoveOfAny(char[] items) {
            // items.Length is read before any other test, so a null set fails here even when the
            // buffer is empty.
            var length = items.Length;
            // With no set to match or no text to search, nothing is pinned and _NPOS comes back.
            // This overload needs no bounds check because it always scans the whole buffer.
            if (length == 0 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The set is pinned as well, because Comp receives it only as a raw pointer and a
                // length.
                fixed (char* p = items) {
                    // The scan looks for the first character that equals any element of items. The
                    // scan starts at ptr, so the offset is already a buffer index and needs no
                    // adjustment.
                    var offset = Comp.IndexOfAny(ptr, _size, p, length, false);
                    // Only that one character is removed; any later matches stay in the text.
                    if (offset != _NPOS) RemoveAt(offset);
                    return offset;
                }
            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="items">The arrays of characters to search in .</param>
        public int RemoveOfAny(int startIndex, char[] items) {
            // startIndex may equal _size, which names the empty tail; a larger or negative value
            // throws.
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // startIndex == _size leaves zero characters to scan, so _NPOS is returned instead of
            // calling Comp with a zero length.
            if (length == 0 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The length passed is the tail from startIndex: with _size 10 and startIndex
                    // 3, seven characters are examined.
                    var offset = Comp.IndexOfAny(ptr + startIndex, _size - startIndex, p, length, false);
                    // Adding startIndex turns the tail-relative offset into the index that is
                    // removed and reported.
                    if (offset != _NPOS) RemoveAt(offset += startIndex);
                    return offset;
                }
            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of characters examined.</param>
        /// <param name="items">The arrays of characters to remove .</param>
        public int RemoveOfAny(int startIndex, int count, char[] items) {
            // A negative startIndex or count throws even when their sum stays inside the buffer;
            // for example, startIndex -2 with count 5 sums to 3 but is still rejected.
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // count == 0 returns _NPOS even when startIndex equals _size, so that call never
            // throws.
            if (length == 0 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // Only count characters from startIndex are examined, so a set member just
                    // past the window is not found.
                    var offset = Comp.IndexOfAny(ptr + startIndex, count, p, length, false);
                    if (offset != _NPOS) RemoveAt(offset += startIndex);
                    return offset;
                }
            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        ///<param name="pf">Pointer to the first array of characters to remove.</param>
        ///<param name="lf">Length of the array of characters to remove.</param>
        public int RemoveOfAny(char* pf, int lf) {
            // An lf below 1 covers both an empty and a negative length, and either returns _NPOS
            // instead of throwing; pf itself is not examined.
            if (lf < 1 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // pf is handed straight to Comp without pinning. The caller has to keep that
                // memory fixed and at least lf characters long for the whole call.
                var offset = Comp.IndexOfAny(ptr, _size, pf, lf, false);
                if (offset != _NPOS) RemoveAt(offset);
                return offset;
            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        /// <param name="pf">Pointer to the first array to remove .</param>
        /// <param name="lf">Length of the array to remove.</param>
        ///<param name="startIndex">The start position of the search.</param> 
        public int RemoveOfAny(int startIndex, char* pf, int lf) {
            // The startIndex check runs before lf is looked at, so an out-of-range startIndex
            // throws even when lf is 0.
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                // The span is the remaining tail of _size - startIndex characters, beginning at
                // the pinned base plus startIndex.
                var offset = Comp.IndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
                if (offset != _NPOS) RemoveAt(offset += startIndex);
                return offset;
            }
        }
        /// <summary>
        /// Removes the first occurrence of chracters from the SB object that match any of the specified array elements.
        /// </summary>
        /// <param name="pf">Pointer to the first array to remove .</param>
        /// <param name="lf">Length of the array to remove.</param>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="count">The number of characters to examine.</param>
        public int RemoveOfAny(int startIndex, int count, char* pf, int lf) {
            // Validation comes before the lf test, so an empty set does not excuse a bad window.
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The offset is relative to ptr + startIndex. With startIndex 5 and a hit at
                // relative 0, the character at index 5 is removed and 5 is returned.
                var offset = Comp.IndexOfAny(ptr + startIndex, count, pf, lf, false);
                if (offset != _NPOS) RemoveAt(offset += startIndex);
                return offset;
            }
        }
        /// <summary>
        /// Replaces each occurrence of the specified values in the instance with the specified replacement character.
        /// </summary>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces each occurrence of 'item'.</param>
        public int ReplaceAll(char item, char rep) {
            // An empty buffer gives 0 without pinning. This family uses 0 for "nothing done",
            // where the position-returning methods use _NPOS.
            if (_size == 0) return 0;
            fixed (char* ptr = _items) {
                // Comp.Replace overwrites matches in place through the pointer. Each match is
                // swapped for exactly one character, so _size is left as it is, and Comp's result
                // is returned directly.
                return Comp.Replace(ptr, _size, item, rep);
            }
        }
        /// <summary>
        /// Replaces each occurrence of the specified values in the instance with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="item">The character to replace</param>
        /// <param name="rep">This value replaces each occurrence of 'item'.</param>
        public int ReplaceAll(char item, char rep, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A start at the very end leaves nothing to rewrite, so 0 is returned.
            if (startIndex == _size) return 0;
            fixed (char* ptr = _items) {
                // Characters before startIndex are never touched: with _size 8 and startIndex 5,
                // only indices 5 to 7 can change.
                return Comp.Replace(ptr + startIndex, _size - startIndex, item, rep);
            }
        }
        /// <summary>
        /// Replaces each occurrence of the specified values in the instance with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters to examine.</param>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces each occurrence of 'item'.</param>
        public int ReplaceAll(char item, char rep, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A zero count returns 0 even when startIndex equals _size, which the range check
            // above accepts.
            if (count == 0) return 0;
            fixed (char* ptr = _items) {
                // The window ends at startIndex + count, so for startIndex 2 and count 3 only
                // indices 2, 3 and 4 can be rewritten.
                return Comp.Replace(ptr + startIndex, count, item, rep);
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="items">The arrays of characters to replace .</param>
        /// <param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(char rep, char[] items) {
            // items is read before the empty-buffer test, so a null set fails even when there is
            // no text.
            var length = items.Length;
            if (length == 0 || _size == 0) return 0;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // Every character in the span equal to any element of items becomes rep. The
                    // buffer length stays the same, and Comp's result is passed back unchanged.
                    return Comp.ReplaceAny(ptr, _size, p, length, rep, false);
                }
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="items">The arrays of characters to replace .</param>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(int startIndex, char rep, char[] items) {
            // The range is checked before items is read, so a bad startIndex throws
            // ArgumentOutOfRangeException even when items is null.
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            if (length == 0 || startIndex == _size) return 0;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The span is the tail from startIndex. No index adjustment follows because no
                    // position is reported.
                    return Comp.ReplaceAny(ptr + startIndex, _size - startIndex, p, length, rep, false);
                }
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="items">The arrays of characters to replace .</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters to examine.</param>
        /// <param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(int startIndex, int count, char rep, char[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // An empty set or an empty window returns 0 before either array is pinned.
            if (length == 0 || count == 0) return 0;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // Only the count characters starting at startIndex are candidates; text on
                    // either side of the window keeps its characters.
                    return Comp.ReplaceAny(ptr + startIndex, count, p, length, rep, false);
                }
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(char rep, char* pf, int lf) {
            // A non-positive lf returns 0, so a negative length is treated like an empty set.
            if (lf < 1 || _size == 0) return 0;
            fixed (char* ptr = _items) {
                // pf is read unpinned for lf characters, so it must already point at fixed or
                // unmanaged memory.
                return Comp.ReplaceAny(ptr, _size, pf, lf, rep, false);
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(int startIndex, char rep, char* pf, int lf) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // The lf test follows the range check, so startIndex is validated even for an empty
            // set.
            if (lf < 1 || startIndex == _size) return 0;
            fixed (char* ptr = _items) {
                // Replacement covers the tail of _size - startIndex characters; earlier text is
                // left untouched.
                return Comp.ReplaceAny(ptr + startIndex, _size - startIndex, pf, lf, rep, false);
            }
        }
        /// <summary>
        /// Replaces each occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="pf">Pointer to the first array to replace .</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters to examine.</param>
        /// <param name="rep">This value replaces each occurrence of any valus in items.</param>
        public int ReplaceAllAny(int startIndex, int count, char rep, char* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty window or a non-positive lf returns 0 without pinning _items.
            if (lf < 1 || count == 0) return 0;
            fixed (char* ptr = _items) {
                // Rewrites set members only inside [startIndex, startIndex + count), with no
                // adjustment of Comp's result.
                return Comp.ReplaceAny(ptr + startIndex, count, pf, lf, rep, false);
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceLastOf(char item, char rep) {
            // An empty buffer yields _NPOS here, whereas the ReplaceAll family answers 0 in the
            // same case.
            if (_size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The scan finds the final match in the span; with text "a-b-c" and item '-' it
                // yields 3.
                var pos = Comp.LastIndexOf(ptr, _size, item);
                // The write goes through the pinned pointer, so it lands directly in _items and
                // only that one character changes.
                if (pos != _NPOS) ptr[pos] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceLastOf(char item, char rep, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                // The last match is sought only in the tail, so a match before startIndex is never
                // reached.
                var pos = Comp.LastIndexOf(ptr + startIndex, _size - startIndex, item);
                // ptr is the unshifted base, so pos is shifted by startIndex in the same
                // expression that indexes it. For startIndex 4 and a relative hit at 1, ptr[5] is
                // set and 5 is returned.
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceLastOf(char item, char rep, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A zero count returns _NPOS without a scan, even when startIndex equals _size.
            if (count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The last match inside [startIndex, startIndex + count) is chosen, even if a
                // later match lies beyond the window.
                var pos = Comp.LastIndexOf(ptr + startIndex, count, item);
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="items">The arrays of characters to replace .</param>
        /// <param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceLastOfAny(char rep, char[] items) {
            var length = items.Length;
            // A null items throws on the Length read; an empty set or an empty buffer returns
            // _NPOS.
            if (length == 0 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // Finds the highest index holding any character from items: text "x,y;z" with
                    // items {',', ';'} gives 3.
                    var pos = Comp.LastIndexOfAny(ptr, _size, p, length, false);
                    // Only the found position is overwritten; earlier set members keep their
                    // characters.
                    if (pos != _NPOS) ptr[pos] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements against the desired parameters with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="items">The arrays of characters to replace .</param>
        /// <param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceLastOfAny(int startIndex, char rep, char[] items) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // With startIndex equal to _size the tail is empty, so _NPOS is returned without
            // pinning.
            if (length == 0 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The backward scan covers only the tail, so a set member before startIndex is
                    // never the answer.
                    var pos = Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, p, length, false);
                    // Shifting pos by startIndex before indexing the base pointer makes the write
                    // and the returned index agree.
                    if (pos != _NPOS) ptr[pos += startIndex] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements against the desired parameters with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        /// <param name="items">The arrays of characters to replace .</param>
        public int ReplaceLastOfAny(int startIndex, int count, char rep, char[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // An empty set or a zero count returns _NPOS; a null items has already thrown on
            // Length.
            if (length == 0 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The last set member within the count-character window is chosen, regardless
                    // of matches after startIndex + count.
                    var pos = Comp.LastIndexOfAny(ptr + startIndex, count, p, length, false);
                    if (pos != _NPOS) ptr[pos += startIndex] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceLastOfAny(char rep, char* pf, int lf) {
            // lf below 1 returns _NPOS rather than throwing.
            if (lf < 1 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The whole buffer is scanned backward against the lf characters at pf, which stay
                // unpinned.
                var pos = Comp.LastIndexOfAny(ptr, _size, pf, lf, false);
                if (pos != _NPOS) ptr[pos] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements against the desired parameters with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceLastOfAny(int startIndex, char rep, char* pf, int lf) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // The lf check comes after the range check, so an invalid startIndex throws even for
            // an empty set.
            if (lf < 1 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                // The span passed is the tail of _size - startIndex characters.
                var pos = Comp.LastIndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the last occurrence of the occurrence of any of the specified array elements against the desired parameters with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        /// <param name="pf">Pointer to the first array to replace .</param>
        /// <param name="lf">Length of the array to replace.</param>
        public int ReplaceLastOfAny(int startIndex, int count, char rep, char* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (lf < 1 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The result is relative to ptr + startIndex and is shifted before the write.
                // startIndex 6 with a relative hit at 2 overwrites and returns index 8.
                var pos = Comp.LastIndexOfAny(ptr + startIndex, count, pf, lf, false);
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceOf(char item, char rep) {
            // With no text there is nothing to replace, so _NPOS is returned.
            if (_size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The forward scan stops at the first match; with text "a-b-c" and item '-' it
                // yields 1, and the '-' at 3 is left alone.
                var pos = Comp.IndexOf(ptr, _size, item);
                // The position is already a buffer index because the scan started at the pinned
                // base.
                if (pos != _NPOS) ptr[pos] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceOf(char item, char rep, int startIndex) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // A start equal to _size names an empty tail, so _NPOS is returned.
            if (startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                // The search begins at startIndex, so earlier occurrences are skipped even if they
                // come first in the buffer.
                var pos = Comp.IndexOf(ptr + startIndex, _size - startIndex, item);
                // pos is converted to a buffer index in the same step that writes rep. With
                // startIndex 3 and a relative hit at 0, index 3 is changed and 3 is returned.
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the specified character from the SB object with the specified replacement.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        /// <param name="item">The character to find</param>
        /// <param name="rep">This value replaces the found occurrence of the 'item'.</param>
        public int ReplaceOf(char item, char rep, int startIndex, int count) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty window returns _NPOS before pinning.
            if (count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // Only matches inside [startIndex, startIndex + count) count; the first one in
                // that window is the one replaced.
                var pos = Comp.IndexOf(ptr + startIndex, count, item);
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        /// <param name="items">The arrays of characters to replace .</param>
        /// <param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceOfAny(char rep, char[] items) {
            var length = items.Length;
            // An empty set or empty buffer returns _NPOS; a null set throws on the Length read.
            if (length == 0 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // Finds the lowest index holding any set member: text "key=val;x" with items
                    // {'=', ';'} gives 3.
                    var pos = Comp.IndexOfAny(ptr, _size, p, length, false);
                    if (pos != _NPOS) ptr[pos] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        /// <param name="items">The arrays of characters to replace .</param>
        /// <param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceOfAny(int startIndex, char rep, char[] items) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // startIndex equal to _size leaves nothing to scan, so _NPOS is returned without
            // pinning.
            if (length == 0 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The scan covers the tail only, so a set member before startIndex is never
                    // chosen.
                    var pos = Comp.IndexOfAny(ptr + startIndex, _size - startIndex, p, length, false);
                    if (pos != _NPOS) ptr[pos += startIndex] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        /// <param name="items">The arrays of characters to replace .</param>
        public int ReplaceOfAny(int startIndex, int count, char rep, char[] items) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            var length = items.Length;
            // An empty set or zero count yields _NPOS before either array is pinned.
            if (length == 0 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                fixed (char* p = items) {
                    // The first set member inside the count-character window wins, and its
                    // relative offset is shifted by startIndex before the write.
                    var pos = Comp.IndexOfAny(ptr + startIndex, count, p, length, false);
                    if (pos != _NPOS) ptr[pos += startIndex] = rep;
                    return pos;
                }
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceOfAny(char rep, char* pf, int lf) {
            // A non-positive lf returns _NPOS without examining the buffer.
            if (lf < 1 || _size == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // pf is read for lf characters without being pinned here.
                var pos = Comp.IndexOfAny(ptr, _size, pf, lf, false);
                if (pos != _NPOS) ptr[pos] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="pf">Pointer to the first array to replace.</param>
        ///<param name="lf">Length of the array to replace.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        public int ReplaceOfAny(int startIndex, char rep, char* pf, int lf) {
            if (startIndex > _size || startIndex < 0) throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty set returns _NPOS only after startIndex has passed validation.
            if (lf < 1 || startIndex == _size) return _NPOS;
            fixed (char* ptr = _items) {
                var pos = Comp.IndexOfAny(ptr + startIndex, _size - startIndex, pf, lf, false);
                // Converting pos before indexing ptr keeps the write and the returned index
                // pointing at the same character.
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Replaces the first occurrence of the occurrence of any of the specified array elements versus the desired parameters with the specified replacement character.
        /// </summary>
        ///<param name="startIndex">The start position of the search.</param>
        ///<param name="count">The number of chracters examined.</param>
        ///<param name="rep">This value replaces the found occurrence of any valus in items.</param>
        /// <param name="pf">Pointer to the first array to replace .</param>
        /// <param name="lf">Length of the array to replace.</param>
        public int ReplaceOfAny(int startIndex, int count, char rep, char* pf, int lf) {
            if (startIndex + count > _size || startIndex < 0 || count < 0) throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            // An empty window or a non-positive lf returns _NPOS.
            if (lf < 1 || count == 0) return _NPOS;
            fixed (char* ptr = _items) {
                // The first set member in [startIndex, startIndex + count) is found; with
                // startIndex 2 and a relative hit at 1, index 3 is overwritten and returned.
                var pos = Comp.IndexOfAny(ptr + startIndex, count, pf, lf, false);
                if (pos != _NPOS) ptr[pos += startIndex] = rep;
                return pos;
            }
        }
        /// <summary>
        /// Determines whether the end of the SB object matches the specified chars.
        /// </summary>
        ///<param name="array2">Array to find.</param>
        public bool EndsWith(char[] array2) {
            // array2.Length is read first, so a null array throws before any size test.
            var lar2 = array2.Length;
            // An empty suffix matches any buffer, including an empty one.
            if (lar2 == 0) return true;
            // A suffix longer than the text cannot match, and returning here keeps _size - lar2
            // from going negative.
            if (lar2 > _size) return false;
            fixed (char* ptr2 = _items) {
                fixed (char* p2 = array2) {
                    // Compares the final lar2 characters: with _size 8 and lar2 3, positions 5, 6
                    // and 7 are checked against array2.
                    return Comp.Equal(ptr2 + (_size - lar2), p2, lar2);
                }
            }
        }
        /// <summary>
        /// Determines whether the end of the SB object matches the specified chars.
        /// </summary>
        ///<param name="count">Length of string to find.</param>
        ///<param name="p2">Pointer to beginning of string to find.</param>
        public bool EndsWith(char* p2, int count) {
            // A negative count throws here, unlike the pointer overloads above that return quietly
            // when lf is below 1; a count of 0 is a match.
            if (count < 1) {
                if(count == 0) return true;
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            // A count above _size cannot match and would put the comparison start before the
            // buffer.
            if (count > _size) return false;
            fixed (char* ptr = _items) {
                // p2 is read for count characters without pinning, starting at buffer index _size
                // - count.
                return Comp.Equal(ptr + (_size - count), p2, count);
            }
        }
        /// <summary>
        /// Determines whether the beginning of the SB object matches the specified chars.
        /// </summary>
        ///<param name="array2">Array to find.</param>
        public bool StartsWith(char[] array2) {
            // The answer comes from the Equals overload taking the same array, and what it
            // compares is defined there.
            return Equals(array2);
        }
        /// <summary>
        /// Determines whether the beginning of the SB object matches the specified chars.
        /// </summary>
        ///<param name="count">Length of string to find.</param>
        ///<param name="p2">Pointer to beginning of string to find.</param>
        public bool StartsWith(char* p2, int count) {
            // Delegates to the pointer-and-length Equals overload with the same arguments.
            return Equals(p2, count);
        }
    }
}
