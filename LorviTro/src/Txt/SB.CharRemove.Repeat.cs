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
    }
}
