/*
 * Decodes a raw byte buffer through a CodePage and splices the resulting characters into this
 * list, either inserting them at a position or replacing a range. Each method asks getchcount for
 * a character count, which may also adjust the byte pointer, byte count and code page. It then
 * makes room, decodes straight into the pinned _items array, and removes with RemoveRange any
 * slots the decoder left unfilled. Inserting at the end goes to Append. A replacement that reaches
 * the end cuts _size and appends.
 */
using System;
using LorviTro.Lit;
using LorviTro.Txt;

namespace LorviTro.Col {
    public sealed partial class Chars {
        /// <summary>
        /// Returns the number of characters decoded into the list, or 0 with the list unchanged
        /// when getchcount reports nothing to decode.
        /// </summary>
        public unsafe int Insert(int startIndex,
                                 byte* bytes,
                                 int bytesCount,
                                 CodePage codePage,
                                 bool detectSign) {
            // Inserting at the end is plain appending, so this case is handed to Append before the
            // range check runs.
            if (startIndex == _size) {
                return Append(bytes, bytesCount, codePage, detectSign);
            }
            if (startIndex < 0 || startIndex > _size) {
                throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // bytes, bytesCount and codePage are passed by ref, so the decode below uses whatever
            // values getchcount leaves in them.
            if (!getchcount(out var charsCount,
                            ref bytes,
                            ref bytesCount,
                            ref codePage,
                            detectSign)) {
                return 0;
            }
            // The decode below writes up to charsCount chars starting at startIndex, so Reserve is
            // called with that offset and count first.
            Reserve(startIndex, charsCount);
            fixed (char* ptr = _items) {
                bytesCount = codePage.BytesToChars(bytes,
                                                   bytesCount,
                                                   ptr + startIndex,
                                                   charsCount,
                                                   false);
            }
            // bytesCount now holds the chars actually written. Any shortfall is trimmed from the
            // reserved gap, so 5 reserved and 4 written gives RemoveRange(startIndex + 4, 1).
            if (bytesCount != charsCount) {
                RemoveRange(startIndex + bytesCount, charsCount - bytesCount);
            }
            return bytesCount;
        }

        /// <summary>
        /// Replaces everything from startIndex to the end with the decoded text. When startIndex
        /// equals _size, this only appends.
        /// </summary>
        public unsafe int ReplaceRange(int startIndex,
                                       byte* bytes,
                                       int bytesCount,
                                       CodePage codePage,
                                       bool detectSign) {
            if (startIndex < 0 || startIndex > _size) {
                throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }
            // Lowering _size discards the old tail, so Append writes the decoded chars from
            // startIndex onward.
            _size = startIndex;
            return Append(bytes,
                          bytesCount,
                          codePage,
                          detectSign);
        }

        public unsafe int ReplaceRange(int startIndex,
                                       int count,
                                       byte* bytes,
                                       int bytesCount,
                                       CodePage codePage,
                                       bool detectSign) {
            // A count of 0 replaces nothing and becomes an insert. A negative count throws.
            if (count < 1) {
                if (count == 0) {
                    return Insert(startIndex,
                                  bytes,
                                  bytesCount,
                                  codePage,
                                  detectSign);
                }
                throw new ArgumentOutOfRangeException(nameof(count), count, Errors.NEGATIVE);
            }
            if (startIndex < 0) {
                throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Errors.NEGATIVE);
            }
            var remaining = startIndex + count;
            // A range ending exactly at _size is the tail case handled by the other overload. A
            // range ending past _size throws.
            if (remaining >= _size) {
                if (remaining == _size) {
                    return ReplaceRange(startIndex,
                                        bytes,
                                        bytesCount,
                                        codePage,
                                        detectSign);
                }
                throw new ArgumentOutOfRangeException(nameof(startIndex) + "," + nameof(count), Errors.SUPERIOR_ARRAY);
            }
            if (!getchcount(out var charsCount,
                            ref bytes,
                            ref bytesCount,
                            ref codePage,
                            detectSign)) {
                // With nothing to decode, the replacement is just a deletion of the range.
                RemoveRange(startIndex, count);
                return 0;
            }
            // When the decoded text fits in the old range, it overwrites in place. Leftover old
            // chars are then removed, so count 5 with 3 written gives RemoveRange(startIndex + 3,
            // 2).
            if (charsCount <= count) {
                fixed (char* ptr = _items) {
                    charsCount = codePage.BytesToChars(bytes,
                                                       bytesCount,
                                                       ptr + startIndex,
                                                       charsCount,
                                                       false);
                }
                if (charsCount < count) {
                    RemoveRange(startIndex + charsCount, count - charsCount);
                }
                return charsCount;
            }
            // Only the extra charsCount - count slots are reserved, right after the old range. For
            // example, startIndex 2, count 3 and charsCount 5 give Reserve(5, 2), and the decode
            // then fills indices 2 to 6.
            Reserve(startIndex + count, charsCount - count);
            fixed (char* ptr = _items) {
                remaining = codePage.BytesToChars(bytes,
                                                  bytesCount,
                                                  ptr + startIndex,
                                                  charsCount,
                                                  false);
            }
            // remaining is reused to hold the chars written. Any reserved slots left unfilled are
            // removed.
            if (remaining != charsCount) {
                RemoveRange(startIndex + remaining, charsCount - remaining);
            }
            return remaining;
        }
    }
}
