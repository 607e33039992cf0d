/*
 * Searches, replaces, removes and counts chars in the used part of _items (positions 0 to _size -
 * 1), and tests its start and end against char sequences. Nearly every method checks its range,
 * returns early for empty input, pins _items with fixed and passes a raw pointer and length to a
 * Comp routine. Comp results are relative to the pointer it was given, so ranged overloads add
 * startIndex back before writing, removing or returning. Each operation comes in three shapes
 * (whole buffer, from startIndex, and a startIndex plus count window), and set-based operations
 * take either a char[] or a char pointer with a length. The constructors and the Unix property
 * share _flags, where bit 512 means the line-break answer is decided and bit 1024 holds that
 * answer.
 */
using System;

using LorviTro.Lit;
using LorviTro.Mem;

namespace LorviTro.Col
{
    /// <summary>
    /// Tha main list class of LorviTro. {Extremely Bare}
    /// </summary>
    public sealed partial class Chars
    {
        #region Auxiliary Methods

        /// <summary>
        /// Remove the first ocurrence of the char item, if it is found
        /// starting from the specified index.
        /// </summary>
        /// <returns>The index of the 'char item' removed | -1.
        /// </returns>
        public unsafe int RemoveOf(char item, int startIndex)
        {
            // startIndex may equal _size, which is the empty tail; it is accepted and answered
            // with -1 below, so only values past _size or below zero throw.
            if (startIndex > _size || startIndex < 0)
            {
                // Casting startIndex to object selects the ArgumentOutOfRangeException overload
                // that records the actual value; the window overloads use the form that records no
                // value.
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // Nothing is left to search when startIndex equals _size, so the method returns before
            // pinning; for example, size 5 and startIndex 5 give -1.
            if (startIndex == _size)
            {
                return -1;
            }

            // The pin lasts only for this block, so the pointer and anything derived from it must
            // not be used after the closing brace.
            fixed (char* pf = _items)
            {
                // Only the tail from startIndex is searched, so the index returned here is
                // relative to that tail, not to the whole buffer.
                int index = Comp.IndexOf(pf + startIndex, _size - startIndex, item);
                if (index != -1)
                {
                    // The += converts the relative hit into an absolute position for RemoveAt and
                    // also leaves that absolute value in index for the return; with startIndex 3
                    // and a hit at tail offset 2, position 5 is removed and returned.
                    RemoveAt(index += startIndex);
                }

                return index;
            }
        }

        /// <summary>
        /// Remove the first ocurrence of the char item, if it is found
        /// starting from the specified index and searching within the
        /// specified amount of items.
        /// </summary>
        /// <returns>The index of the 'char item' removed | -1.
        /// </returns>
        public unsafe int RemoveOf(char item, int startIndex, int count)
        {
            // The window startIndex to startIndex + count - 1 must lie inside the used length, and
            // a window ending exactly at _size is allowed; with size 10 and startIndex 7, count 3
            // passes and count 4 throws.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // A zero-length window is valid but cannot hold the char, so -1 is returned without
            // searching; this also covers startIndex equal to _size with count 0.
            if (count == 0)
            {
                return -1;
            }

            fixed (char* pf = _items)
            {
                // Only count chars from startIndex are examined, so an occurrence after the window
                // is never removed even when one exists.
                int index = Comp.IndexOf(pf + startIndex, count, item);
                if (index != -1)
                {
                    RemoveAt(index += startIndex);
                }

                return index;
            }
        }

        /// <summary>
        /// Remove the first ocurrence of the array of chars, if any of
        /// them are found.
        /// </summary>
        /// <returns>The index of the 'array of chars' removed | -1.
        /// </returns>
        public unsafe int RemoveOfAny(char[] items)
        {
            // Reading Length first means a null items array fails here with a
            // NullReferenceException before any other check runs.
            int itemsLen = items.Length;
            // An empty set matches nothing and an empty buffer has nothing to match, so both give
            // -1; this overload takes no index and never throws a range error.
            if (itemsLen == 0 || _size == 0)
            {
                return -1;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // The whole used length is searched from position 0, so the hit is already
                // absolute and goes to RemoveAt unchanged.
                int index = Comp.IndexOfAny(pf, _size, p2, itemsLen, false);
                if (index != -1)
                {
                    RemoveAt(index);
                }

                return index;
            }
        }

        /// <summary>
        /// Remove the first ocurrence of the array of chars, if any of
        /// them are found, starting from the specified index.
        /// </summary>
        /// <returns>The index of the 'array of chars' removed | -1.
        /// </returns>
        public unsafe int RemoveOfAny(int startIndex, char[] items)
        {
            // Same bounds rule as RemoveOf: startIndex from 0 to _size inclusive, where _size
            // itself means an empty tail.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int itemsLen = items.Length;
            // The empty-set test and the empty-tail test share one early return, so an empty items
            // array never throws as long as startIndex is in range.
            if (itemsLen == 0 || startIndex == _size)
            {
                return -1;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // The tail length _size - startIndex is at least 1 here, because equality with
                // _size already returned.
                int index = Comp.IndexOfAny(pf + startIndex, _size - startIndex, p2, itemsLen, false);
                if (index != -1)
                {
                    // The relative hit is shifted by startIndex before removal, so the returned
                    // value names the position the char occupied before it was removed.
                    RemoveAt(index += startIndex);
                }

                return index;
            }
        }

        /// <summary>
        /// Remove the first ocurrence of the array of chars, if any of
        /// them are found within the specified amount of items,
        /// starting from the specified index.
        /// </summary>
        /// <returns>The index of the 'array of chars' removed | -1.
        /// </returns>
        public unsafe int RemoveOfAny(int startIndex, int count, char[] items)
        {
            // Both parameters are checked together: negative values throw, and so does a window
            // that runs past _size.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int itemsLen = items.Length;
            // An empty set or a zero-length window gives -1 without pinning either array.
            if (itemsLen == 0 || count == 0)
            {
                return -1;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // Both _items and items are pinned together in one fixed statement, and the search
                // is confined to count chars from startIndex.
                int index = Comp.IndexOfAny(pf + startIndex, count, p2, itemsLen, false);
                if (index != -1)
                {
                    RemoveAt(index += startIndex);
                }

                return index;
            }
        }

        /// <summary>
        /// Remove the first ocurrence of the array of chars, if any of
        /// them are found.
        /// </summary>
        /// <returns>The index of the 'array of chars' removed | -1.
        /// </returns>
        public unsafe int RemoveOfAny(char* pf, int lf)
        {
            // lf < 1 covers both an empty set and a negative length, so a negative lf quietly
            // gives -1 instead of throwing; pf itself is not checked.
            if (lf < 1 || _size == 0)
            {
                return -1;
            }

            // Only _items is pinned here, because pf is already a raw pointer; the caller must
            // keep the memory behind it valid for lf chars for the whole call.
            fixed (char* pf2 = _items)
            {
                // The set comes from pf and lf instead of a managed array, but the search and the
                // removal follow the char[] overload exactly.
                int index = Comp.IndexOfAny(pf2, _size, pf, lf, false);
                if (index != -1)
                {
                    RemoveAt(index);
                }

                return index;
            }
        }

        /// <summary>
        /// Remove the first ocurrence of the array of chars, if any of
        /// them are found, starting from the specified index.
        /// </summary>
        /// <returns>The index of the 'array of chars' removed | -1.
        /// </returns>
        public unsafe int RemoveOfAny(int startIndex, char* pf, int lf)
        {
            // Range errors are raised before lf is looked at, so a bad startIndex throws even when
            // lf is zero or negative.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // Either an empty set or an empty tail ends the call with -1 before pinning.
            if (lf < 1 || startIndex == _size)
            {
                return -1;
            }

            fixed (char* pf2 = _items)
            {
                // pf2 names the pinned buffer here, because pf is already the caller's set
                // pointer.
                int index = Comp.IndexOfAny(pf2 + startIndex, _size - startIndex, pf, lf, false);
                if (index != -1)
                {
                    // Adding startIndex restores the absolute position; with startIndex 4 and a
                    // hit at tail offset 0, position 4 is removed and returned.
                    RemoveAt(index += startIndex);
                }

                return index;
            }
        }

        /// <summary>
        /// Remove the first ocurrence of the array of chars, if any of
        /// them are found within the specified amount of items,
        /// starting from the specified index.
        /// </summary>
        /// <returns>The index of the 'array of chars' removed | -1.
        /// </returns>
        public unsafe int RemoveOfAny(int startIndex, int count, char* pf, int lf)
        {
            // The window must fit inside _size, and both startIndex and count must be
            // non-negative.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // A zero-length window or a set of length below 1 means no search and a result of -1.
            if (lf < 1 || count == 0)
            {
                return -1;
            }

            fixed (char* pf2 = _items)
            {
                // Only the count chars from startIndex are compared against the lf chars at pf.
                int index = Comp.IndexOfAny(pf2 + startIndex, count, pf, lf, false);
                if (index != -1)
                {
                    RemoveAt(index += startIndex);
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces all the ocurrences of the char item by char rep.
        /// </summary>
        /// <returns>The Total of replacements made | 0.</returns>
        public unsafe int ReplaceAll(char item, char rep)
        {
            // An empty buffer has nothing to replace, so 0 is returned without pinning.
            if (_size == 0)
            {
                return 0;
            }

            fixed (char* pf = _items)
            {
                // The count comes straight from Comp.Replace; the chars are changed through the
                // pinned pointer, and _size is never touched, so the length stays the same.
                return Comp.Replace(pf, _size, item, rep);
            }
        }

        /// <summary>
        /// Replaces all the ocurrences of the char item by char rep,
        /// starting from the specified index.
        /// </summary>
        /// <returns>The Total of replacements made | 0.</returns>
        public unsafe int ReplaceAll(char item, char rep, int startIndex)
        {
            // startIndex may equal _size, which gives a count of 0 below rather than an exception.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // An empty tail cannot hold any occurrence, so 0 is returned.
            if (startIndex == _size)
            {
                return 0;
            }

            fixed (char* pf = _items)
            {
                // Replacement is limited to the tail from startIndex; chars before it are left
                // unchanged even if they match item.
                return Comp.Replace(pf + startIndex, _size - startIndex, item, rep);
            }
        }

        /// <summary>
        /// Replaces all the ocurrences of the char item by char rep,
        /// starting from the specified index and searching within the
        /// specified amount of items.
        /// </summary>
        /// <returns>The Total of replacements made | 0.</returns>
        public unsafe int ReplaceAll(char item, char rep, int startIndex, int count)
        {
            // Negative values and windows that end past _size throw; a window ending exactly at
            // _size is fine.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // A zero-length window has no chars to replace, so the count is 0.
            if (count == 0)
            {
                return 0;
            }

            fixed (char* pf = _items)
            {
                // The returned total counts only the replacements inside the window, not matches
                // elsewhere in the buffer.
                return Comp.Replace(pf + startIndex, count, item, rep);
            }
        }

        /// <summary>
        /// Replaces all the ocurrences of any of the items by char rep.
        /// </summary>
        /// <returns>The Total of replacements made | 0.</returns>
        public unsafe int ReplaceAllAny(char rep, char[] items)
        {
            // A null items array throws a NullReferenceException here, before the empty checks
            // run.
            int itemsLen = items.Length;
            // Nothing can be replaced with an empty set or an empty buffer, so the total is 0.
            if (itemsLen == 0 || _size == 0)
            {
                return 0;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // Every position holding any member of items is overwritten with rep, and the
                // number of overwritten positions is returned.
                return Comp.ReplaceAny(pf, _size, p2, itemsLen, rep, false);
            }
        }

        /// <summary>
        /// Replaces all the ocurrences of any of the items by char rep,
        /// starting from the specified index.
        /// </summary>
        /// <returns>The Total of replacements made | 0.</returns>
        public unsafe int ReplaceAllAny(int startIndex, char rep, char[] items)
        {
            // The bounds are checked before items is read, so an out-of-range startIndex throws
            // even when items is null.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int itemsLen = items.Length;
            // An empty set or an empty tail gives 0 with no pinning.
            if (itemsLen == 0 || startIndex == _size)
            {
                return 0;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // Only the tail from startIndex is rewritten, so chars before it keep their
                // values.
                return Comp.ReplaceAny(pf + startIndex, _size - startIndex, p2, itemsLen, rep, false);
            }
        }

        /// <summary>
        /// Replaces all the ocurrences of any of the items by char rep,
        /// starting from the specified index and searching within the
        /// specified amount of items.
        /// </summary>
        /// <returns>The Total of replacements made | 0.</returns>
        public unsafe int ReplaceAllAny(int startIndex, int count, char rep, char[] items)
        {
            // Both values must be non-negative, and the window must fit inside _size.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int itemsLen = items.Length;
            // Nothing is replaced when the set is empty or the window has zero length.
            if (itemsLen == 0 || count == 0)
            {
                return 0;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // The total covers only positions inside the window starting at startIndex.
                return Comp.ReplaceAny(pf + startIndex, count, p2, itemsLen, rep, false);
            }
        }

        /// <summary>
        /// Replaces all the ocurrences of any of the items by char rep.
        /// </summary>
        /// <returns>The Total of replacements made | 0.</returns>
        public unsafe int ReplaceAllAny(char rep, char* pf, int lf)
        {
            // lf < 1 treats a negative length like an empty set and returns 0 instead of throwing.
            if (lf < 1 || _size == 0)
            {
                return 0;
            }

            fixed (char* pf2 = _items)
            {
                // The caller's pf must point at lf readable chars, because only the buffer is
                // pinned here.
                return Comp.ReplaceAny(pf2, _size, pf, lf, rep, false);
            }
        }

        /// <summary>
        /// Replaces all the ocurrences of any of the items by char rep,
        /// starting from the specified index.
        /// </summary>
        /// <returns>The Total of replacements made | 0.</returns>
        public unsafe int ReplaceAllAny(int startIndex, char rep, char* pf, int lf)
        {
            // The range check comes first, so a bad startIndex throws regardless of lf.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // An empty set or an empty tail gives 0.
            if (lf < 1 || startIndex == _size)
            {
                return 0;
            }

            fixed (char* pf2 = _items)
            {
                // Writes happen only in the tail from startIndex through the pinned buffer pointer
                // pf2.
                return Comp.ReplaceAny(pf2 + startIndex, _size - startIndex, pf, lf, rep, false);
            }
        }

        /// <summary>
        /// Replaces all the ocurrences of any of the items by char rep,
        /// starting from the specified index and searching within the
        /// specified amount of items.
        /// </summary>
        /// <returns>The Total of replacements made | 0.</returns>
        public unsafe int ReplaceAllAny(int startIndex, int count, char rep, char* pf, int lf)
        {
            // Same window rule as the other count overloads: non-negative values and an end no
            // later than _size.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // A zero-length window or a set length below 1 yields 0 without pinning.
            if (lf < 1 || count == 0)
            {
                return 0;
            }

            fixed (char* pf2 = _items)
            {
                // The returned total covers only the count chars from startIndex.
                return Comp.ReplaceAny(pf2 + startIndex, count, pf, lf, rep, false);
            }
        }

        /// <summary>
        /// Replaces the last ocurrence of the char item by char rep.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceLastOf(char item, char rep)
        {
            // An empty buffer has no last occurrence, so -1 is returned.
            if (_size == 0)
            {
                return -1;
            }

            fixed (char* pf = _items)
            {
                // The search covers the whole used length, so index is already absolute and can be
                // written through pf directly.
                int index = Comp.LastIndexOf(pf, _size, item);
                if (index != -1)
                {
                    // The write goes through the pinned pointer, so _items changes in place and
                    // _size is unchanged.
                    pf[index] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the last ocurrence of the char item by char rep,
        /// starting from the specified index.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceLastOf(char item, char rep, int startIndex)
        {
            // startIndex may equal _size, which means an empty tail and gives -1 below.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // With no tail left, nothing can be replaced, so the call returns before pinning.
            if (startIndex == _size)
            {
                return -1;
            }

            fixed (char* pf = _items)
            {
                // startIndex is a lower bound for the backward search, not its starting point; in
                // "a.b.c" with startIndex 2 the tail is "b.c", its last '.' is at offset 1, and
                // position 3 is replaced.
                int index = Comp.LastIndexOf(pf + startIndex, _size - startIndex, item);
                if (index != -1)
                {
                    // The relative hit is shifted back to an absolute position, used for the
                    // write, and kept in index for the return.
                    pf[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the last ocurrence of the char item by char rep,
        /// starting from the specified index and searching within the
        /// specified amount of items.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceLastOf(char item, char rep, int startIndex, int count)
        {
            // The window must lie inside the used length, and neither value may be negative.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // A zero-length window has no last occurrence.
            if (count == 0)
            {
                return -1;
            }

            fixed (char* pf = _items)
            {
                // The search finds the last match inside the window only; matches after startIndex
                // + count are ignored.
                int index = Comp.LastIndexOf(pf + startIndex, count, item);
                if (index != -1)
                {
                    pf[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the last ocurrence of any of the items by char rep.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceLastOfAny(char rep, char[] items)
        {
            // Reading Length first means a null items array throws before the empty checks.
            int itemsLen = items.Length;
            // An empty set or an empty buffer gives -1.
            if (itemsLen == 0 || _size == 0)
            {
                return -1;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // The hit is the highest position whose char is in items, already absolute because
                // the whole buffer is searched.
                int index = Comp.LastIndexOfAny(pf, _size, p2, itemsLen, false);
                if (index != -1)
                {
                    pf[index] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the last ocurrence of any of the items by char rep,
        /// starting from the specified index.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceLastOfAny(int startIndex, char rep, char[] items)
        {
            // The range check runs before items is touched.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int itemsLen = items.Length;
            // An empty set or an empty tail returns -1 without pinning.
            if (itemsLen == 0 || startIndex == _size)
            {
                return -1;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // Only positions at or after startIndex are eligible, so the last match before
                // startIndex is never replaced.
                int index = Comp.LastIndexOfAny(pf + startIndex, _size - startIndex, p2, itemsLen, false);
                if (index != -1)
                {
                    // Adding startIndex turns the tail offset into the absolute position that is
                    // written and returned.
                    pf[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the last ocurrence of any of the items by char rep,
        /// starting from the specified index and searching within the
        /// specified amount of items.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceLastOfAny(int startIndex, int count, char rep, char[] items)
        {
            // Negative values and windows ending past _size throw.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int itemsLen = items.Length;
            // An empty set or a zero-length window gives -1.
            if (itemsLen == 0 || count == 0)
            {
                return -1;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // The search runs backward within the window only.
                int index = Comp.LastIndexOfAny(pf + startIndex, count, p2, itemsLen, false);
                if (index != -1)
                {
                    pf[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the last ocurrence of any of the items by char rep.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceLastOfAny(char rep, char* pf, int lf)
        {
            // A negative lf is treated like an empty set and gives -1 rather than an exception.
            if (lf < 1 || _size == 0)
            {
                return -1;
            }

            fixed (char* pf2 = _items)
            {
                // Only the buffer is pinned; the caller's pf must stay valid for lf chars during
                // the call.
                int index = Comp.LastIndexOfAny(pf2, _size, pf, lf, false);
                if (index != -1)
                {
                    // The write goes through pf2, the pinned buffer, not through the caller's set
                    // pointer pf.
                    pf2[index] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the last ocurrence of any of the items by char rep,
        /// starting from the specified index.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceLastOfAny(int startIndex, char rep, char* pf, int lf)
        {
            // Bounds are checked before lf, so a bad startIndex always throws.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // An empty set or an empty tail ends the call with -1.
            if (lf < 1 || startIndex == _size)
            {
                return -1;
            }

            fixed (char* pf2 = _items)
            {
                // Only the tail from startIndex is searched, backward.
                int index = Comp.LastIndexOfAny(pf2 + startIndex, _size - startIndex, pf, lf, false);
                if (index != -1)
                {
                    // With startIndex 2 and a hit at tail offset 5, position 7 is replaced and 7
                    // is returned.
                    pf2[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the last ocurrence of any of the items by char rep,
        /// starting from the specified index and searching within the
        /// specified amount of items.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceLastOfAny(int startIndex, int count, char rep, char* pf, int lf)
        {
            // The window must fit inside _size, with non-negative startIndex and count.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // A zero-length window or a set length below 1 means -1 without a search.
            if (lf < 1 || count == 0)
            {
                return -1;
            }

            fixed (char* pf2 = _items)
            {
                // Matches outside the window are ignored even if they come later in the buffer.
                int index = Comp.LastIndexOfAny(pf2 + startIndex, count, pf, lf, false);
                if (index != -1)
                {
                    pf2[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the first ocurrence of the char item by char rep.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceOf(char item, char rep)
        {
            // An empty buffer has no occurrence to replace.
            if (_size == 0)
            {
                return -1;
            }

            fixed (char* pf = _items)
            {
                // The whole buffer is searched, so the index is absolute and is written without
                // adjustment.
                int index = Comp.IndexOf(pf, _size, item);
                if (index != -1)
                {
                    pf[index] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the first ocurrence of the char item by char rep,
        /// starting from the specified index.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceOf(char item, char rep, int startIndex)
        {
            // startIndex equal to _size is allowed and gives -1 below.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // An empty tail has nothing to replace.
            if (startIndex == _size)
            {
                return -1;
            }

            fixed (char* pf = _items)
            {
                // The hit is relative to startIndex because only the tail is passed to
                // Comp.IndexOf.
                int index = Comp.IndexOf(pf + startIndex, _size - startIndex, item);
                if (index != -1)
                {
                    // The += makes index absolute before the write, so the caller receives the
                    // buffer position that was changed.
                    pf[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the first ocurrence of the char item by char rep,
        /// starting from the specified index and searching within the
        /// specified amount of items.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceOf(char item, char rep, int startIndex, int count)
        {
            // Negative values and windows ending past _size throw.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // A zero-length window has no first occurrence.
            if (count == 0)
            {
                return -1;
            }

            fixed (char* pf = _items)
            {
                // Only the window is searched, so an earlier or later occurrence outside it is
                // left alone.
                int index = Comp.IndexOf(pf + startIndex, count, item);
                if (index != -1)
                {
                    pf[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the first ocurrence of any of the items by char rep.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceOfAny(char rep, char[] items)
        {
            // A null items array throws here through the Length read.
            int itemsLen = items.Length;
            // An empty set or an empty buffer gives -1.
            if (itemsLen == 0 || _size == 0)
            {
                return -1;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // The whole buffer is searched, so the first position holding any member of items
                // is already absolute.
                int index = Comp.IndexOfAny(pf, _size, p2, itemsLen, false);
                if (index != -1)
                {
                    pf[index] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the first ocurrence of any of the items by char rep,
        /// starting from the specified index.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceOfAny(int startIndex, char rep, char[] items)
        {
            // The range is validated before items is read.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int itemsLen = items.Length;
            // An empty set or an empty tail returns -1.
            if (itemsLen == 0 || startIndex == _size)
            {
                return -1;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // Positions before startIndex are never considered, even if they hold a member of
                // items.
                int index = Comp.IndexOfAny(pf + startIndex, _size - startIndex, p2, itemsLen, false);
                if (index != -1)
                {
                    // The tail offset plus startIndex gives the absolute position that is replaced
                    // and returned.
                    pf[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the first ocurrence of any of the items by char rep,
        /// starting from the specified index and searching within the
        /// specified amount of items.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceOfAny(int startIndex, int count, char rep, char[] items)
        {
            // The window must lie inside the used length.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int itemsLen = items.Length;
            // An empty set or a zero-length window means no replacement and -1.
            if (itemsLen == 0 || count == 0)
            {
                return -1;
            }

            fixed (char* pf = _items, p2 = items)
            {
                // The search stops at startIndex + count, so matches after the window are left
                // unchanged.
                int index = Comp.IndexOfAny(pf + startIndex, count, p2, itemsLen, false);
                if (index != -1)
                {
                    pf[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the first ocurrence of any of the items by char rep.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceOfAny(char rep, char* pf, int lf)
        {
            // lf < 1 covers empty and negative set lengths alike and returns -1.
            if (lf < 1 || _size == 0)
            {
                return -1;
            }

            fixed (char* pf2 = _items)
            {
                // pf must point at lf chars owned by the caller; only _items is pinned here.
                int index = Comp.IndexOfAny(pf2, _size, pf, lf, false);
                if (index != -1)
                {
                    // The write goes through the pinned buffer pointer pf2.
                    pf2[index] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the first ocurrence of any of the items by char rep,
        /// starting from the specified index.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceOfAny(int startIndex, char rep, char* pf, int lf)
        {
            // Bounds are checked first, independent of lf.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // An empty set or an empty tail gives -1.
            if (lf < 1 || startIndex == _size)
            {
                return -1;
            }

            fixed (char* pf2 = _items)
            {
                // Only the tail from startIndex is searched, forward.
                int index = Comp.IndexOfAny(pf2 + startIndex, _size - startIndex, pf, lf, false);
                if (index != -1)
                {
                    // Shifting by startIndex yields the absolute position for both the write and
                    // the return.
                    pf2[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Replaces the first ocurrence of any of the items by char rep,
        /// starting from the specified index and searching within the
        /// specified amount of items.
        /// </summary>
        /// <returns>The index of the 'char item' replaced | -1.
        /// </returns>
        public unsafe int ReplaceOfAny(int startIndex, int count, char rep, char* pf, int lf)
        {
            // Both values must be non-negative, and the window must end no later than _size.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // A set length below 1 or a zero-length window returns -1.
            if (lf < 1 || count == 0)
            {
                return -1;
            }

            fixed (char* pf2 = _items)
            {
                // Only count chars from startIndex are examined.
                int index = Comp.IndexOfAny(pf2 + startIndex, count, pf, lf, false);
                if (index != -1)
                {
                    pf2[index += startIndex] = rep;
                }

                return index;
            }
        }

        /// <summary>
        /// Checks if the array of chars given is contained at the end 
        /// of the items.
        /// </summary>
        public unsafe bool EndsWith(char[] array2)
        {
            // Reading Length first means a null array2 throws a NullReferenceException.
            int array2Len = array2.Length;
            // Lengths 0 and 1 are answered without pinning or calling Comp.
            if (array2Len < 2)
            {
                // && binds tighter than ||, so this reads as: empty array2, or a non-empty buffer
                // whose last char equals array2[0]; an empty suffix matches even an empty buffer.
                if (array2Len == 0 || _size != 0 && array2[0] == _items[_size - 1])
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // A suffix longer than the buffer cannot match, and this check also keeps _size -
            // array2Len from going negative in the offset below.
            if (array2Len > _size)
            {
                return false;
            }

            fixed (char* pf = _items, p2 = array2)
            {
                // The tail starting at _size - array2Len is compared with array2; for "hello" and
                // "lo" the comparison starts at position 3 and covers 2 chars.
                return Comp.Equal(pf + (_size - array2Len), p2, array2Len);
            }
        }

        /// <summary>
        /// Checks if the array of chars given is contained at the end 
        /// of the items.
        /// </summary>
        public unsafe bool EndsWith(char* p2, int count)
        {
            // Lengths 0 and 1 are handled without pinning; only a negative count throws here,
            // whereas the pointer overloads of the Remove and Replace methods treat lf < 1 as no
            // match.
            if (count < 2)
            {
                if (count == 1)
                {
                    // *p2 is read only when count is 1, and an empty buffer returns false before
                    // the buffer is indexed.
                    if (_size != 0 && _items[_size - 1] == *p2)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (count == 0)
                {
                    // An empty suffix matches any buffer, including an empty one, and p2 is never
                    // dereferenced in that case.
                    return true;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("count", (object)count,
                                                          Errors.NEGATIVE);
                }
            }

            // A suffix longer than the buffer cannot match, and returning here keeps the pointer
            // offset below non-negative.
            if (count > _size)
            {
                return false;
            }

            fixed (char* pf = _items)
            {
                // The last count chars of the buffer are compared with the count chars at p2.
                return Comp.Equal(pf + (_size - count), p2, count);
            }
        }

        /// <summary>
        /// Checks if the array of chars given is contained at the start 
        /// of the items.
        /// </summary>
        public bool StartsWith(char[] array2)
        {
            // The result is exactly what Equals returns for array2; no prefix logic runs in this
            // method.
            return Equals(array2);
        }

        /// <summary>
        /// Checks if the array of chars given is contained at the start 
        /// of the items.
        /// </summary>
        public unsafe bool StartsWith(char* p2, int count)
        {
            // Delegates to the pointer overload of Equals with the same arguments and adds nothing
            // of its own.
            return Equals(p2, count);
        }

        #endregion

        #region Complex methods

        /// <summary>
        /// The Chars Constructor. {User-defined capacity}.
        /// </summary>
        public Chars(int cap, bool appendExact, bool unix)
            : this(cap)
        {
            // This is an assignment rather than |=, so anything the chained this(cap) left in
            // _flags is replaced; starting from 512 marks the Unix answer as already decided, so
            // the getter does not scan while that bit stays set.
            _flags = 512;

            if (appendExact)
            {
                // The 256 bit records appendExact; the Unix getter masks it out, so it never
                // changes that answer.
                _flags += 256;
            }

            if (unix)
            {
                // 1024 combined with 512 is the getter's true case; with appendExact and unix both
                // true, _flags is 512 + 256 + 1024 = 1792.
                _flags += 1024;
            }
        }

        /// <summary>
        /// The Chars Constructor.
        /// </summary>
        public Chars(bool appendExact, bool unix)
        {
            // Same flag setup as the capacity constructor: 512 always, plus 256 for appendExact
            // and 1024 for unix.
            _flags = 512;

            if (appendExact)
            {
                _flags += 256;
            }

            if (unix)
            {
                _flags += 1024;
            }
        }

        /// <summary>
        /// Checks if last newline was unix or not.
        /// </summary>
        public bool Unix
        {
            get
            {
                // Masking with 512 + 1024 drops 256 and any other bits, so only the decided bit
                // and the Unix bit choose the case.
                switch (_flags & (512 + 1024))
                {
                    // 512 alone is a decided false answer, returned without looking at the text.
                    case 512: return false;
                    // Both bits set is a decided true answer.
                    case 512 + 1024: return true;
                    // Any state without 512 (0, or 1024 alone) counts as undecided and falls
                    // through to a scan of the text.
                    default:
                        // A carriage return anywhere rules out Unix style, even when the final
                        // line break is a bare line feed; LastIndexOf is used here only as an
                        // existence test.
                        if (LastIndexOf('\r') != -1)
                        {
                            // The false answer is cached by setting 512, so later reads take the
                            // fast case.
                            _flags |= 512;
                            return false;
                        }
                        else
                        {
                            // Reached only when no '\r' exists, so any '\n' means every line break
                            // is a bare line feed.
                            if (LastIndexOf('\n') != -1)
                            {
                                // Both bits are set so the next read returns true without
                                // rescanning.
                                _flags |= 512 + 1024;
                                return true;
                            }
                            else
                            {
                                // With neither char present the answer defaults to false and is
                                // cached; line breaks appended later are not rescanned while 512
                                // stays set.
                                _flags |= 512;
                                return false;
                            }
                        }
                }
            }
            set
            {
                // Setting true sets both bits, which makes the answer decided and true at once.
                if (value)
                {
                    _flags |= 512 + 1024;
                    return;
                }

                // Turning the value off when 1024 is set clears only that bit and leaves 512 as it
                // was, so an object whose 512 bit was clear becomes undecided and the next read
                // rescans.
                if ((_flags & 1024) != 0)
                {
                    // ~1024u is a mask with every bit but 1024 set, so 256 and 512 survive this
                    // operation.
                    _flags &= ~1024u;
                    return;
                }

                // When 1024 was already clear, setting 512 records a decided false; for example, 0
                // becomes 512.
                _flags |= 512;
            }
        }

        /// <summary>
        /// Checks if this array2 is contained in 
        /// the array of chars.
        /// </summary>
        public unsafe bool Contains(char[] arr, bool last)
        {
            // An empty buffer reports false for any arr, including an empty one, and a pattern
            // longer than the buffer is ruled out before pinning; a null arr throws here only when
            // _size is not 0, because of short-circuiting.
            if (_size == 0 || _size < arr.Length)
            {
                return false;
            }

            fixed (char* pf = _items, p2 = arr)
            {
                // last only chooses the direction of the search, and since only -1 against any hit
                // is tested, the caller learns whether a match exists, not where it is.
                if (!last)
                {
                    return Comp.IndexOf(pf, _size, p2, arr.Length, false) != -1;
                }
                else
                {
                    return Comp.LastIndexOf(pf, _size, p2, arr.Length, false) != -1;
                }
            }
        }

        /// <summary>
        /// Checks if this array2 is contained in 
        /// the array of chars.
        /// </summary>
        public unsafe bool Contains(char* pf, int lf, bool last)
        {
            // The same early rules apply with lf in place of arr.Length; a negative lf is not
            // rejected here and goes on to Comp.
            if (_size == 0 || _size < lf)
            {
                return false;
            }

            fixed (char* pf2 = _items)
            {
                // Either search direction produces the same boolean result, because the position
                // found is discarded.
                if (!last)
                {
                    return Comp.IndexOf(pf2, _size, pf, lf, false) != -1;
                }
                else
                {
                    return Comp.LastIndexOf(pf2, _size, pf, lf, false) != -1;
                }
            }
        }

        /// <summary>
        /// Counts how many of this array2 are contained in 
        /// the array of chars.
        /// </summary>
        /// <returns>The total of occurrences | 0</returns>
        public unsafe int CountOf(char[] arr, int startIndex)
        {
            // startIndex equal to _size is allowed and leads to a count of 0.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // rest is the number of chars from startIndex to the end of the used part.
            int rest = _size - startIndex;
            int arrLen;
            // arrLen is assigned inside the condition; when rest is 0, short-circuiting skips that
            // assignment, which is harmless only because the method returns right away.
            if (rest == 0 || rest < (arrLen = arr.Length))
            {
                return 0;
            }

            fixed (char* pf = _items, p2 = arr)
            {
                // Counting covers only the tail from startIndex; for example, size 10 and
                // startIndex 4 search 6 chars.
                return Comp.Count(pf + startIndex, rest, p2, arrLen, false);
            }
        }

        /// <summary>
        /// Counts how many of this array2 are contained in 
        /// the array of chars.
        /// </summary>
        /// <returns>The total of occurrences | 0</returns>
        public unsafe int CountOf(char[] arr, int startIndex, int count)
        {
            // The window must fit inside _size, and neither value may be negative.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int arrLen;
            // A zero-length window, or a window shorter than the pattern, holds no occurrence, so
            // 0 is returned.
            if (count == 0 || count < (arrLen = arr.Length))
            {
                return 0;
            }

            fixed (char* pf = _items, p2 = arr)
            {
                // Only the count chars from startIndex are counted against the arrLen pattern
                // chars.
                return Comp.Count(pf + startIndex, count, p2, arrLen, false);
            }
        }

        /// <summary>
        /// Counts how many of this array2 are contained in 
        /// the array of chars.
        /// </summary>
        /// <returns>The total of occurrences | 0</returns>
        public unsafe int CountOf(char* pf, int lf, int startIndex)
        {
            // The bounds rule matches the char[] overload, with startIndex allowed to equal _size.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int rest = _size - startIndex;
            // A tail shorter than lf cannot hold the pattern; a negative lf passes this test and
            // goes on to Comp.
            if (rest == 0 || rest < lf)
            {
                return 0;
            }

            fixed (char* pf2 = _items)
            {
                // The caller's pf must stay valid for lf chars; only the buffer is pinned.
                return Comp.Count(pf2 + startIndex, rest, pf, lf, false);
            }
        }
        
        /// <summary>
        /// Counts how many of this array2 are contained in 
        /// the array of chars.
        /// </summary>
        /// <returns>The total of occurrences | 0</returns>
        public unsafe int CountOf(char* pf, int lf, int startIndex, int count)
        {
            // Negative values and windows that end past _size throw.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // A zero-length window, or one shorter than lf, returns 0 without pinning.
            if (count == 0 || count < lf)
            {
                return 0;
            }

            fixed (char* pf2 = _items)
            {
                // The count is confined to the window from startIndex.
                return Comp.Count(pf2 + startIndex, count, pf, lf, false);
            }
        }

        /// <summary>
        /// Index of this array2 contained in the 
        /// array of chars will be returned.
        /// </summary>
        /// <returns>The first array2 index | -1</returns>
        public unsafe int IndexOf(char[] arr, int startIndex)
        {
            // startIndex may equal _size, which gives -1 below.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // rest is the length of the tail still searchable from startIndex.
            int rest = _size - startIndex;
            int arrLen;
            // arrLen is set only when rest is non-zero, thanks to short-circuiting, and is needed
            // only past this return.
            if (rest == 0 || rest < (arrLen = arr.Length))
            {
                return -1;
            }

            int i;
            fixed (char* pf = _items, p2 = arr)
            {
                // The pin ends at the closing brace, and only the relative offset i is carried out
                // of the block.
                i = Comp.IndexOf(pf + startIndex, rest, p2, arrLen, false);
            }

            // -1 must pass through unshifted; adding startIndex to it would turn not-found into a
            // valid-looking index, for example -1 + 3 = 2.
            if (i == -1)
            {
                return -1;
            }
            else
            {
                // A match at tail offset 2 with startIndex 4 is reported as position 6 in the
                // whole buffer.
                return i + startIndex;
            }
        }

        /// <summary>
        /// Index of this array2 contained in the 
        /// array of chars will be returned.
        /// </summary>
        /// <returns>The first array2 index | -1</returns>
        public unsafe int IndexOf(char[] arr, int startIndex, int count)
        {
            // The window must lie inside the used length, with non-negative startIndex and count.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int arrLen;
            // A window that is empty or shorter than the pattern cannot contain it, so -1 is
            // returned.
            if (count == 0 || count < (arrLen = arr.Length))
            {
                return -1;
            }

            int i;
            // Both the buffer and arr are pinned only for the duration of the search.
            fixed (char* pf = _items, p2 = arr)
            {
                i = Comp.IndexOf(pf + startIndex, count, p2, arrLen, false);
            }

            if (i == -1)
            {
                return -1;
            }
            else
            {
                // The window offset is converted back to an absolute buffer position.
                return i + startIndex;
            }
        }

        /// <summary>
        /// Index of this array2 contained in the 
        /// array of chars will be returned.
        /// </summary>
        /// <returns>The first array2 index | -1</returns>
        public unsafe int IndexOf(char* pf, int lf, int startIndex)
        {
            // Bounds are checked before anything at pf is read.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int rest = _size - startIndex;
            // A tail shorter than lf cannot hold the pattern, so -1 is returned early.
            if (rest == 0 || rest < lf)
            {
                return -1;
            }

            int i;
            fixed (char* pf2 = _items)
            {
                // The caller's pf is used directly, and only the buffer needs pinning.
                i = Comp.IndexOf(pf2 + startIndex, rest, pf, lf, false);
            }

            // Not-found stays -1 rather than being shifted by startIndex.
            if (i == -1)
            {
                return -1;
            }
            else
            {
                return i + startIndex;
            }
        }

        /// <summary>
        /// Index of this array2 contained in the 
        /// array of chars will be returned.
        /// </summary>
        /// <returns>The first array2 index | -1</returns>
        public unsafe int IndexOf(char* pf, int lf, int startIndex, int count)
        {
            // Both values must be non-negative, and the window must end no later than _size.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // An empty window, or one shorter than lf, cannot contain the pattern.
            if (count == 0 || count < lf)
            {
                return -1;
            }

            int i;
            fixed (char* pf2 = _items)
            {
                // The search is limited to count chars from startIndex.
                i = Comp.IndexOf(pf2 + startIndex, count, pf, lf, false);
            }

            if (i == -1)
            {
                return -1;
            }
            else
            {
                // The relative match is turned back into a position in the whole buffer.
                return i + startIndex;
            }
        }

        /// <summary>
        /// Last Index of this array2 contained in the 
        /// array of chars will be returned.
        /// </summary>
        /// <returns>The last array2 index | -1</returns>
        public unsafe int LastIndexOf(char[] arr, int startIndex)
        {
            // startIndex equal to _size is allowed and leads to -1.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // rest counts the chars from startIndex to the end of the used part.
            int rest = _size - startIndex;
            int arrLen;
            // As in IndexOf, arrLen is assigned only when rest is non-zero, which is enough
            // because the zero case returns.
            if (rest == 0 || rest < (arrLen = arr.Length))
            {
                return -1;
            }

            int i;
            fixed (char* pf = _items, p2 = arr)
            {
                // startIndex bounds the backward search from below; it is not where the scan
                // begins, so the last match anywhere at or after startIndex is found.
                i = Comp.LastIndexOf(pf + startIndex, rest, p2, arrLen, false);
            }

            if (i == -1)
            {
                return -1;
            }
            else
            {
                // The tail offset is shifted back, so a last match at offset 1 with startIndex 5
                // is reported as 6.
                return i + startIndex;
            }
        }

        /// <summary>
        /// Last Index of this array2 contained in the 
        /// array of chars will be returned.
        /// </summary>
        /// <returns>The last array2 index | -1</returns>
        public unsafe int LastIndexOf(char[] arr, int startIndex, int count)
        {
            // Negative values and windows ending past _size throw.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int arrLen;
            // An empty window, or one shorter than the pattern, gives -1.
            if (count == 0 || count < (arrLen = arr.Length))
            {
                return -1;
            }

            int i;
            fixed (char* pf = _items, p2 = arr)
            {
                // Only the window is searched, so a later match past startIndex + count is not
                // reported.
                i = Comp.LastIndexOf(pf + startIndex, count, p2, arrLen, false);
            }

            if (i == -1)
            {
                return -1;
            }
            else
            {
                // Adding startIndex converts the window offset into an absolute position.
                return i + startIndex;
            }
        }

        /// <summary>
        /// Last Index of this array2 contained in the 
        /// array of chars will be returned.
        /// </summary>
        /// <returns>The last array2 index | -1</returns>
        public unsafe int LastIndexOf(char* pf, int lf, int startIndex)
        {
            // The range check runs before lf or pf are used.
            if (startIndex > _size || startIndex < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex", (object)startIndex,
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            int rest = _size - startIndex;
            // A tail shorter than lf cannot contain the pattern.
            if (rest == 0 || rest < lf)
            {
                return -1;
            }

            int i;
            fixed (char* pf2 = _items)
            {
                // The backward search covers only the tail, with the caller's pf as the pattern.
                i = Comp.LastIndexOf(pf2 + startIndex, rest, pf, lf, false);
            }

            if (i == -1)
            {
                // Not-found is returned as -1 without a shift.
                return -1;
            }
            else
            {
                return i + startIndex;
            }
        }

        /// <summary>
        /// Last Index of this array2 contained in the 
        /// array of chars will be returned.
        /// </summary>
        /// <returns>The last array2 index | -1</returns>
        public unsafe int LastIndexOf(char* pf, int lf, int startIndex, int count)
        {
            // The window must fit inside _size, with non-negative values.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
            {
                throw new ArgumentOutOfRangeException("startIndex,count",
                                                      Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            }

            // A zero-length window, or one shorter than lf, returns -1 before pinning.
            if (count == 0 || count < lf)
            {
                return -1;
            }

            int i;
            fixed (char* pf2 = _items)
            {
                // The last match is sought only inside the count chars from startIndex.
                i = Comp.LastIndexOf(pf2 + startIndex, count, pf, lf, false);
            }

            if (i == -1)
            {
                return -1;
            }
            else
            {
                // The relative match is shifted by startIndex to give its position in the whole
                // buffer.
                return i + startIndex;
            }
        }

        #endregion
    }
}
