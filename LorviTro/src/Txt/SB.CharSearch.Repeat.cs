/*
 * Searches, compares, counts and removes characters in the SB buffer, whose live text is the first
 * _size entries of _items. Each method checks its range arguments first and returns early on empty
 * input; otherwise it pins _items with fixed and passes a raw pointer and a length to a helper on
 * Comp, so the helper only sees the chosen slice. Helper results are offsets from the start of
 * that slice, and the methods add startIndex back before returning them. Bulk removals let Comp
 * compact the slice in place, then shift any following text and shrink _size. Single removals find
 * one match and pass its absolute position to RemoveAt.
 */
using System;
using LorviTro.Mem;

namespace LorviTro.Txt
{
    /// <summary>
    /// Sequential Buffer of characters
    /// Search and remove methods
    /// Default comparer (Ordinal / Ordinal_IgnoreCase) is used.
    /// </summary>
    public sealed partial class SB
    {
        /// <summary>
        /// Returns the zero-based position of the specified Unicode character
        /// in the current instance
        /// </summary>
        /// <param name="item">Character to search</param>
        /// <param name="first">Define whether return the first position of a run of equal characters</param>
        /// <returns>Zero-based index position of item from the start of the string</returns>
        public int BinarySearch(Char item, bool first)
        {
            // An empty buffer returns -1 straight away, so Comp.BinarySearch is never called with
            // a zero length.
            if (_size == 0)
                return -1;

            unsafe
            {
                // Pinning keeps _items from being moved by the garbage collector while Comp reads
                // it through a raw pointer. The pointer is valid only inside this block, which is
                // why the result is computed and returned here.
                fixed (Char* p = _items)
                {
                    // The search covers only the first _size characters and is meaningful only if
                    // that text is sorted ascending by char value. The backward walk below exists
                    // because the index found need not be the first of a run of equal characters.
                    int index = Comp.BinarySearch(p, _size, item);
                    // The walk runs only when the caller asks for the first of a run and the hit
                    // is past position 0, so a negative result also skips it. Example: sorted
                    // "aabbbc" and a hit at 3 for 'b': p[2] is 'b', so index becomes 2; p[1] is
                    // 'a', so the loop stops and 2 is returned.
                    if (first && index > 0)
                    {
                        while (p[index - 1] == item)
                        {
                            // The decrement is tested before the loop reads p[index - 1] again, so
                            // the walk stops at 0 and never reads before the array start. Example:
                            // "bbb" with a hit at 2 steps to 1, then to 0, and breaks.
                            if (--index == 0)
                                break;
                        }
                    }
                    return index;
                }
            }
        }

        /// <summary>
        /// Compares the current SB object with collection to determine whether the current
        /// SB is less than, equal to, or greater than the specified SequentialBuffer.
        /// NOTE: Use the method Slice to compare instance from a specified index by default to end.
        /// Equivalent to two String.Compare
        /// </summary>
        /// <param name="col2">The SB to compare with the current object.
        /// If col2 is null, return +1 (This is greater than null). If the same instance return 0</param>
        /// <returns>A 32-bit signed integer that indicates the relative order of the collectiones being compared</returns>
        public int CompareTo(SB col2)
        {
            // The same instance is equal to itself, so no characters are read.
            if (ReferenceEquals(this, col2))
                return 0;

            // Null sorts before any buffer, including an empty one.
            if (col2 == null)
                return 1;

            int ln, res;
            // Empty cases are settled before pinning: two empty buffers are equal, and otherwise
            // the empty side sorts first. This also keeps Comp.Compare from being called with a
            // zero length.
            if (col2._size == 0)
            {
                if (_size == 0)
                    return 0; // The same
                return 1;     // This string is greater than the col2
            }
            else if (_size == 0)
            {
                return -1; // Col2 string is greater than this
            }
            // ln becomes the length of the shorter text, the only range both arrays can be read
            // over, and res holds the answer to use if that whole common prefix matches: the
            // shorter text sorts first. Example: "abc" against "abcd" gives ln 3 and res -1;
            // "abcd" against "abc" gives ln 3 and res 1.
            if (col2._size > _size)
            {
                ln = _size; res = -1;
            }
            else if (col2._size != _size)
            {
                ln = col2._size; res = 1;
            }
            else
            {
                ln = _size; res = 0;
            }

            unsafe
            {
                fixed (Char* p0 = _items,
                             p1 = col2._items)
                {
                    // The result of Comp.Compare is treated as the offset of the first differing
                    // character, or -1 when all ln characters match, and ln is reused to hold it.
                    ln = Comp.Compare(p0, p1, ln);
                    if (ln == -1) // It was not found
                    {
                        return res;
                    }
                    // At the first difference the raw char values decide, so the order is ordinal
                    // and case-sensitive: 'B' (66) sorts before 'a' (97). Only -1 or 1 is
                    // returned, never the size of the difference.
                    return p0[ln] < p1[ln] ? -1 : 1;
                }
            }
        }

        /// <summary>
        /// Compares the current SB object with a specified array of characters to determine whether the current
        /// SB is less than, equal to, or greater than the specified array.
        /// NOTE: Use the method Slice to compare instance from a specified index by default to end.
        /// Equivalent to String.Compare with null char
        /// </summary>
        /// <param name="array2">The array of characters to compare with the current object
        /// If array2 is null, return +1 (This is greater than null). If the same instance return 0</param>
        /// <returns>A 32-bit signed integer that indicates the relative order of the collectiones being compared</returns>
        public int CompareTo(Char[] array2)
        {
            // A null array sorts before this buffer, even when the buffer is empty.
            if (array2 == null)
                return 1;

            // ln starts as the array length and is lowered to _size only when the array is longer,
            // so it ends up as the shorter of the two lengths.
            int ln = array2.Length, res;
            if (ln == 0)
            {
                if (_size == 0)
                    return 0; // The same
                return 1;     // This string is greater than the col2
            }
            else if (_size == 0)
            {
                return -1; // Col2 string is greater than this
            }
            // Example: buffer "ab" against array "abc" gives ln 2 and res -1; buffer "abc" against
            // array "ab" leaves ln at 2 with res 1; equal lengths keep ln and give res 0.
            if (ln > _size)
            {
                ln = _size; res = -1;
            }
            else if (ln != _size)
            {
                res = 1;
            }
            else
            {
                res = 0;
            }
            
            unsafe
            {
                fixed (Char* p0 = _items, p1 = array2)
                {
                    // Both pointers start at position 0, so this overload compares whole texts; ln
                    // is reused to hold the offset of the first difference, or -1.
                    ln = Comp.Compare(p0, p1, ln);
                    if (ln == -1) // It was not found
                    {
                        return res;
                    }
                    // The same ordinal rule as the SB overload decides at the first differing
                    // character.
                    return p0[ln] < p1[ln] ? -1 : 1;
                }
            }
        }

        /// <summary>
        /// Compares the current SB object from a specified index with a specified array to determine whether the current
        /// SB is less than, equal to, or greater than the specified array.
        /// NOTE: To compare by default to the end of the array pass array.Length
        /// Equivalent to String.Compare
        /// </summary>
        /// <param name="array2">The array of characters to compare with the current object
        /// If array2 is null return +1 (This is greater than null).</param>
        /// <returns>A 32-bit signed integer that indicates the relative order of the buffer being compared:
        /// less than 0 if this object is less than array2,
        /// 0 if this object is equal to array2, or
        /// greater than 0 if this object is greater than array2.</returns>
        public int CompareTo(Char[] array2, int startIndex, int arrIndex)
        {
            // Only negative offsets throw; offsets at or past either end are treated below as
            // empty remainders rather than errors.
            if (startIndex < 0 || arrIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE);

            if (array2 == null)
                return 1;

            // lb starts as the array length and later becomes what remains of the array after
            // arrIndex; lm becomes what remains of the buffer after startIndex.
            int lm, lb = array2.Length, res;
            // An offset at or past the end gives that side an empty remainder: two empty
            // remainders are equal and an empty one sorts first. Example: _size 5 with startIndex
            // 5 and arrIndex 2 on a 4-char array gives -1.
            if (arrIndex >= lb)
            {
                if (startIndex >= _size)
                    return 0; // The same
                return 1;     // Array instance string is greater then array2
            }
            else if (startIndex >= _size)
            {
                return -1; // Array2 string is greater then instance
            }
            else
            {
                lm = _size - startIndex;
                // The subtraction inside the test turns lb into the array remainder. Example:
                // _size 10 and startIndex 4 give lm 6; an 8-char array with arrIndex 5 gives lb 3;
                // lm is not less and differs, so lm becomes 3 and res 1 because the buffer has
                // more left.
                if (lm < (lb -= arrIndex))
                {
                    res = -1;
                }
                else if (lm != lb)
                {
                    lm = lb; res = 1;
                }
                else
                {
                    lm = lb; res = 0;
                }
            }

            unsafe
            {
                fixed (Char* p0 = _items, p1 = array2)
                {
                    // Each pointer is moved by its own offset, so the helper compares the two
                    // remainders over their common length lm.
                    lm = Comp.Compare(p0 + startIndex, p1 + arrIndex, lm);
                    if (lm == -1) // It was not found
                    {
                        return res;
                    }
                    // The returned offset is measured from both starts, so each side adds its own
                    // offset back before the deciding characters are read.
                    return p0[startIndex + lm] < p1[arrIndex + lm] ? -1 : 1;
                }
            }
        }

        /// <summary>
        /// Compares the current SB object from a specified index with a specified array to determine whether the current
        /// SB is less than, equal to, or greater than the specified array.
        /// NOTE: To compare by default to the end of the array pass array.Length
        /// Equivalent to String.Compare
        /// </summary>
        /// <param name="array2">The array of characters to compare with the current object
        /// If array2 is null return +1 (This is greater than null).</param>
        /// <returns>A 32-bit signed integer that indicates the relative order of the buffer being compared:
        /// less than 0 if this object is less than array2,
        /// 0 if this object is equal to array2, or
        /// greater than 0 if this object is greater than array2.</returns>
        public int CompareTo(Char[] array2, int startIndex, int arrIndex, int count)
        {
            // Negative offsets throw; offsets past the end are handled below as empty remainders.
            if (startIndex < 0 || arrIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex,arrIndex", Lit.Errors.NEGATIVE);

            // A zero count compares nothing and reports equality before the offsets are checked
            // against the lengths; a negative count throws.
            if (count < 1)
            {
                if (count == 0)
                    return 0;

                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
            }

            if (array2 == null)
                return 1;

            int lb = array2.Length;
            // Exhausted remainders are settled as in the three-argument overload, and count does
            // not change the outcome of these cases.
            if (arrIndex >= lb)
            {
                if (startIndex >= _size)
                    return 0; // The same
                return 1;     // Array instance string is greater then array2
            }
            else if (startIndex >= _size)
            {
                return -1; // Array2 string is greater then instance
            }

            int res;
            // After this and the next line, lb and lm hold the array and buffer remainders. count
            // caps how far either is compared, and whichever remainder falls short of count
            // decides res when the compared part matches.
            lb -= arrIndex;
            int lm = _size - startIndex;
            // Example: lm 3, lb 5, count 4: only the buffer falls short, so 3 characters are
            // compared and a match gives -1. With lm 6, lb 2, count 4 only the array falls short,
            // so 2 are compared and a match gives 1.
            if (lm < count)
            {
                if (lb < count)
                {
                    // Both remainders are shorter than count, so the shorter of the two is
                    // compared and, on a match, the longer remainder sorts after. Example: lm 2,
                    // lb 3, count 5 compares 2 characters and gives -1 on a match.
                    if (lm < lb)
                    {
                        count = lm; res = -1;
                    }
                    else if (lm != lb)
                    {
                        count = lb; res = 1;
                    }
                    else
                    {
                        count = lm; res = 0;
                    }
                }
                else
                {
                    count = lm; res = -1;
                }
            }
            else if (lb < count)
            {
                count = lb; res = 1;
            }
            else
            {
                res = 0;
            }

            unsafe
            {
                fixed (Char* p0 = _items,
                             p1 = array2)
                {
                    // count is reused to hold the offset of the first difference within the two
                    // remainders, or -1.
                    count = Comp.Compare(p0 + startIndex, p1 + arrIndex, count);
                    if (count == -1) // It was not found
                    {
                        return res;
                    }
                    return p0[startIndex + count] < p1[arrIndex + count] ? -1 : 1;
                }
            }
        }

        /// <summary>
        /// Compares the current SB object from a specified index and by a defined length
        /// with a specified array to determine whether the current SB is less than,
        /// equal to, or greater than the specified array.
        /// </summary>
        /// <param name="p2">The array to compare with the current object</param>
        /// <param name="startIndex">The beginning position of the search performed.</param>
        /// <param name="count">Length of the characters to compare</param>
        /// <returns>A 32-bit signed integer that indicates the relative order of the collectiones being compared</returns>
        public unsafe int CompareTo(Char* p2, int startIndex, int count)
        {
            // p2 comes with no length, so the caller must make sure it points to at least count
            // readable characters; only the buffer side is bounded by this method.
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);

            // A zero count compares nothing and is equal; a negative count throws.
            if (count < 1)
            {
                if (count == 0)
                    return 0;

                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
            }

            // A start at or past the end leaves the buffer side empty, and an empty side sorts
            // before count characters of p2.
            if (startIndex >= _size)
            {
                return -1;
            }
            else
            {
                int lb, res;
                lb = _size - startIndex;

                // Only the buffer can run short here. When it does, the comparison is cut to the
                // remainder and a match means the buffer side is shorter, so -1. Example: _size 5,
                // startIndex 3, count 4 gives lb 2; 2 characters are compared and a match returns
                // -1.
                if (lb < count)
                {
                    count = lb; res = -1;
                }
                else
                {
                    res = 0;
                }

                fixed (Char* p1 = _items)
                {
                    count = Comp.Compare(p1 + startIndex, p2, count);
                    if (count == -1) // It was not found
                    {
                        return res;
                    }
                    // The offset is added to startIndex on the buffer side only, because p2 is
                    // read from its own start.
                    return p1[startIndex + count] < p2[count] ? -1 : 1;
                }
            }
        }

        /// <summary>
        /// Determines whether the current string contains specified character.
        /// </summary>
        /// <param name="item">Characterto search</param>
        /// <param name="last">Define whether search from the first (false) or the last index (true)</param>
        /// <returns>Result of search</returns>
        public bool Contains(Char item, bool last)
        {
            // An empty buffer contains nothing, so Comp is not called with a zero length.
            if (_size == 0)
                return false;

            unsafe
            {
                fixed (Char* p = _items)
                {
                    // Both branches give the same true or false answer; last only decides whether
                    // the helper scans from the start or from the end.
                    if (last == false)
                    {
                        return Comp.Exist(p, _size, item);
                    }
                    
                    // LastIndexOf reports -1 when the character is absent, so any other value
                    // means it is present.
                    return Comp.LastIndexOf(p, _size, item) != -1;
                }
            }
        }

        /// <summary>
        /// Count items which have founded in the instance.
        /// </summary>
        /// <param name="item">Character to search</param>
        /// <param name="startIndex">The beginning position of the search performed.</param>
        /// <returns>Number of items in the instance greater than or equal to defined.</returns>
        public int CountOf(Char item, int startIndex)
        {
            // startIndex may equal _size, which means an empty tail, but may not exceed it.
            // Example: with _size 5, values 0 to 5 are accepted and 6 throws.
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty tail has nothing to count, so Comp is not called with a zero length.
            if (startIndex == _size)
                return 0;

            unsafe
            {
                fixed (Char* p = _items)
                {
                    // Only the tail from startIndex to _size is counted; characters before
                    // startIndex are never read.
                    return Comp.Count(p + startIndex, _size - startIndex, item);
                }
            }
        }

        /// <summary>
        /// Count items which have founded in the instance.
        /// </summary>
        /// <param name="item">Character to search</param>
        /// <param name="startIndex">The beginning position of the search performed.</param>
        /// <param name="count">Count of characters to compare</param>
        /// <returns>Number of items in the instance greater than or equal to defined.</returns>
        public int CountOf(Char item, int startIndex, int count)
        {
            // The window from startIndex to startIndex + count must lie inside the live text.
            // Example: _size 8 with startIndex 6 accepts count 2 and throws for count 3.
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty window counts nothing.
            if (count == 0)
                return 0;

            unsafe
            {
                fixed (Char* p = _items)
                {
                    // The count covers the window only, so matches after startIndex + count are
                    // not included.
                    return Comp.Count(p + startIndex, count, item);
                }
            }
        }

        /// <summary>
        /// Count items which have founded in the instance.
        /// </summary>
        /// <param name="items">Array of characters to search</param>
        /// <param name="startIndex">The beginning position of the search performed.</param>
        /// <returns>Returns the number of items existing on the array greater than or
        /// equal to specified. Return 0 if 'items' is empty.</returns>
        public int CountOfAny(int startIndex, Char[] items)
        {
            // As with CountOf, startIndex may equal _size but not exceed it.
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int ln = items.Length;
            // An empty set of characters or an empty tail counts nothing, and both are settled
            // before pinning.
            if (ln == 0 || startIndex == _size)
                return 0;

            unsafe
            {
                fixed (Char* p0 = _items, p = items)
                {
                    // Each tail character that equals any member of items adds one. Example: tail
                    // "a,b;c" with items {',', ';'} gives 2. The trailing false is the same fixed
                    // setting passed to every set search in this part.
                    return Comp.CountAny(p0 + startIndex, _size - startIndex, p, ln, false);
                }
            }
        }

        /// <summary>
        /// Count items which have founded in the instance.
        /// </summary>
        /// <param name="items">Array of characters to search</param>
        /// <param name="startIndex">The beginning position of the search performed.</param>
        /// <param name="count">Count of characters to compare</param>
        /// <returns>Returns the number of items existing on the array greater than or
        /// equal to specified. Return 0 if 'items' is empty.</returns>
        public int CountOfAny(int startIndex, int count, Char[] items)
        {
            // The same window rule as CountOf applies: startIndex + count may not pass _size.
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int ln = items.Length;
            // An empty set or an empty window gives 0 before pinning.
            if (ln == 0 || count == 0)
                return 0;

            unsafe
            {
                fixed (Char* p0 = _items, p = items)
                {
                    // Only the count characters of the window are checked against the set.
                    return Comp.CountAny(p0 + startIndex, count, p, ln, false);
                }
            }
        }

        /// <summary>
        /// Count items which have founded in the instance.
        /// </summary>
        /// <param name="pf">Characters onto the array</param>
        /// <param name="startIndex">The beginning position of the search performed.</param>
        /// <param name="lf">Length of the array</param>
        /// <returns>Returns the number of items found or 0 if pf is empty</returns>
        public unsafe int CountOfAny(int startIndex, Char* pf, int lf)
        {
            // pf and lf describe the character set; the caller must keep pf valid for lf
            // characters, since this method cannot check it.
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An lf below 1 is treated as an empty set and counts nothing, as does an empty tail.
            if (lf < 1 || startIndex == _size)
                return 0;

            fixed (Char* p2 = _items)
            {
                // Only _items is pinned here; pf is already a pointer supplied by the caller.
                return Comp.CountAny(p2 + startIndex, _size - startIndex, pf, lf, false);
            }
        }

        /// <summary>
        /// Count items which have founded in the instance.
        /// </summary>
        /// <param name="pf">Characters onto the array</param>
        /// <param name="startIndex">The beginning position of the search performed.</param>
        /// <param name="count">Count of characters to compare</param>
        /// <param name="lf">Length of the array</param>
        /// <returns>Returns the number of items found or 0 if pf is empty</returns>
        public unsafe int CountOfAny(int startIndex, int count, Char* pf, int lf)
        {
            // The window must lie inside the live text, as in the array overload.
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty set or an empty window counts nothing.
            if (lf < 1 || count == 0)
                return 0;

            fixed (Char* p2 = _items)
            {
                return Comp.CountAny(p2 + startIndex, count, pf, lf, false);
            }
        }

        /// <summary>
        /// Determines whether the current SB object and a specified SB object have the same value
        /// </summary>
        /// <param name="col2">The SB to compare to the current object.</param>
        /// <returns>True if the value of the value parameter is the same as the value of this instance; otherwise, false.
        /// If value is null, the method returns false.</returns>
        public bool Equals(SB col2)
        {
            // The same instance is equal to itself without reading any characters.
            if (ReferenceEquals(this, col2))
                return true;

            // Null and buffers of another length cannot be equal, so only same-size buffers reach
            // the character comparison.
            if (col2 == null ||
                _size != col2._size)
                return false;

            // Two empty buffers are equal, and Comp.Equal is not called with a zero length.
            if (_size == 0)
                return true;

            unsafe
            {
                fixed (Char* p0 = _items,
                             p1 = col2._items)
                {
                    // Every one of the _size characters must match for true.
                    return Comp.Equal(p0, p1, _size);
                }
            }
        }

        /// <summary>
        /// Determines whether the current SB object and a specified array
        /// of characters have the same value.
        /// 0 character end flow
        /// </summary>
        /// <param name="array2">The text to compare to the current object.</param>
        /// <returns>True if the value of the value parameter is the same as the value of this instance; otherwise, false.</returns>
        public bool Equals(Char[] array2)
        {
            // Only the first array2.Length characters of the buffer are compared, so the result is
            // true when the array matches the start of the text: buffer "abcdef" with array "abc"
            // gives true, and an empty array gives true.
            int ln = array2.Length;
            if (ln == 0)
                return true;

            // An array longer than the text cannot match, so it is rejected before reading past
            // _size.
            if (ln > _size)
                return false; // This instance have not the sufficient chars to compare.

            unsafe
            {
                fixed (Char* p0 = _items, p1 = array2)
                { 
                    // ln is the array length here, so exactly that many leading buffer characters
                    // are compared.
                    return Comp.Equal(p0, p1, ln);
                }
            }
        }

        /// <summary>
        /// Determines whether the current SB object and a specified array
        /// of characters have the same value in defined position.
        /// 0 character end flow
        /// </summary>
        /// <param name="array2">The text to compare to the current object.</param>
        /// <param name="startIndex">The beginning position of the search performed.</param>
        /// <returns>True if the value of the value parameter is the same as the value of this instance; otherwise, false.</returns>
        public bool Equals(Char[] array2, int startIndex)
        {
            // A negative start throws; a start past the end is caught by the length check below.
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);

            int ln = array2.Length;
            // An empty array matches at any non-negative start.
            if (ln == 0)
                return true;

            // The array must fit in the text from startIndex onward. Example: _size 6, startIndex
            // 4 and a 3-char array give 7 > 6, so false.
            if ((startIndex + ln) > _size)
                return false; // This instance have not the sufficient chars to compare.

            unsafe
            {
                fixed (Char* p0 = _items, p1 = array2)
                {
                    // Example: buffer "xxabcx", startIndex 2, array "abc" compares positions 2 to
                    // 4 and returns true.
                    return Comp.Equal(p0 + startIndex, p1, ln);
                }
            }
        }

        /// <summary>
        /// Determines whether the current SB object and a specified array
        /// of characters have the same value.
        /// </summary>
        /// <param name="p2">Pointer of reference array of Char</param>
        /// <param name="count">Length of the instance to compare</param>
        /// <returns>True if the value of the value parameter is the same as the value of this instance; otherwise, false.</returns>
        public unsafe bool Equals(Char* p2, int count)
        {
            // A zero count compares nothing and is equal; a negative count throws.
            if (count < 1)
            {
                if (count == 0)
                    return true;

                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
            }

            // The caller's count must fit in the text, otherwise the answer is false; p2 must hold
            // at least count readable characters.
            if (count > _size)
                return false; // This instance have not the sufficient chars to compare.

            fixed (Char* p1 = _items)
            {
                // The first count buffer characters are compared with the first count characters
                // at p2.
                return Comp.Equal(p1, p2, count);
            }
        }

        /// <summary>
        /// Determines whether the current SB object and a specified array
        /// of characters have the same value in defined position.
        /// </summary>
        /// <param name="p2">Pointer of reference array of Char</param>
        /// <param name="startIndex">The beginning position of the search performed.</param>
        /// <param name="count">Length of the instance to compare</param>
        /// <returns>True if the value of the value parameter is the same as the value of this instance; otherwise, false.</returns>
        public unsafe bool Equals(Char* p2, int startIndex, int count)
        {
            // A negative start throws; a start or count reaching past the end returns false below.
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE);

            // A zero count is trivially equal; a negative count throws.
            if (count < 1)
            {
                if (count == 0)
                    return true;

                throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
            }

            // Example: _size 10, startIndex 8, count 3 gives 11 > 10, so false without reading.
            if ((startIndex + count) > _size)
                return false; // This instance have not the sufficient chars to compare.

            fixed (Char* p1 = _items)
            {
                // Only the buffer pointer is moved by startIndex; p2 is read from its own start.
                return Comp.Equal(p1 + startIndex, p2, count);
            }
        }

        /// <summary>
        /// Reports the zero-based index of the first occurrence of the specified character in this instance.
        /// The search starts from index specified
        /// </summary>
        /// <param name="item">The Unicode char to seek.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <returns>Index position of first occurence</returns>
        public int IndexOf(Char item, int startIndex)
        {
            // startIndex may equal _size, which means an empty tail, and that returns -1 below.
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (startIndex == _size)
                return -1;

            int index;
            unsafe
            {
                fixed (Char* p = _items)
                {
                    // Comp.IndexOf returns an offset within the tail, and the code below adds
                    // startIndex back to it. Example: text "hello", startIndex 2, item 'l': the
                    // tail "llo" gives 0, so 2 is returned.
                    index = Comp.IndexOf(p + startIndex, _size - startIndex, item);
                }
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                // Converts the tail offset to a position counted from the start of the text.
                return index + startIndex;
            }
        }

        /// <summary>
        /// Reports the zero-based index of the first occurrence of the specified character in this instance.
        /// The search starts from index specified and by defined length
        /// </summary>
        /// <param name="item">The Unicode char to seek.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <param name="count">Count of items to search</param>
        /// <returns>Index position of first occurence</returns>
        public int IndexOf(Char item, int startIndex, int count)
        {
            // The window from startIndex to startIndex + count must lie inside the live text.
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty window cannot contain a match.
            if (count == 0)
                return -1;

            int index;
            unsafe
            {
                fixed (Char* p = _items)
                {
                    // Only the window is searched, so a match after startIndex + count is not
                    // reported. Example: "abcabc", startIndex 1, count 2, item 'a' gives -1 even
                    // though 'a' is at 3.
                    index = Comp.IndexOf(p + startIndex, count, item);
                }
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                // Converts the window offset to a position counted from the start of the text.
                return index + startIndex;
            }
        }

        /// <summary>
        /// Reports the zero-based index of the first occurrence of any character of a specified array.
        /// MSDN Note: If any of the specified character occurs multiple times in the instance,
        /// only the position of the first instance is returned.
        /// </summary>
        /// <param name="items">List of valid characters.</param>
        /// <param name="startIndex">The position to begin searching or start value of the sequence.</param>
        /// <returns>Returns the index position greater than or equal to one of the specified items
        /// or -1 if items is empty</returns>
        public int IndexOfAny(int startIndex, Char[] items)
        {
            // startIndex may equal _size but not exceed it.
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int li = items.Length, index;
            // An empty set or an empty tail returns -1 before pinning.
            if (li == 0 || startIndex == _size)
                return -1;

            unsafe
            {
                fixed (Char* p0 = _items, p = items)
                {
                    // The earliest tail character found in the set wins, whichever member it
                    // matches. Example: text "a,b;c", startIndex 2, items {';', ','}: the tail
                    // "b;c" gives offset 1, returned as 3.
                    index = Comp.IndexOfAny(p0 + startIndex, _size - startIndex, p, li, false);
                }
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                return index + startIndex;
            }
        }

        /// <summary>
        /// Reports the zero-based index of the first occurrence of any character of a specified array.
        /// MSDN Note: If any of the specified character occurs multiple times in the instance,
        /// only the position of the first instance is returned.
        /// </summary>
        /// <param name="items">List of valid characters.</param>
        /// <param name="startIndex">The position to begin searching or start value of the sequence.</param>
        /// <param name="count">Count of items to search</param>
        /// <returns>Returns the index position greater than or equal to one of the specified items
        /// or -1 if items is empty</returns>
        public int IndexOfAny(int startIndex, int count, Char[] items)
        {
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int li = items.Length, index;
            // An empty set or an empty window returns -1.
            if (li == 0 || count == 0)
                return -1;

            unsafe
            {
                fixed (Char* p0 = _items, p = items)
                {
                    // Only the count characters of the window are checked against the set; the
                    // offset is made absolute below.
                    index = Comp.IndexOfAny(p0 + startIndex, count, p, li, false);
                }
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                return index + startIndex;
            }
        }

        /// <summary>
        /// Reports the zero-based index of the first occurrence of any character of a specified array.
        /// MSDN Note: If any of the specified character occurs multiple times in the instance,
        /// only the position of the first instance is returned.
        /// </summary>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="startIndex">The position to begin searching or start value of the sequence.</param>
        /// <param name="lf">Length of the items</param>
        /// <returns>Returns the index position greater than or equal to one of the specified items
        /// or -1 if pf is empty</returns>
        public unsafe int IndexOfAny(int startIndex, Char* pf, int lf)
        {
            // startIndex may equal _size but not exceed it; the caller must keep pf valid for lf
            // characters.
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int index;
            // An lf below 1 means an empty set, and an empty tail cannot match; both return -1.
            if (lf < 1 || startIndex == _size)
                return -1;

            fixed (Char* p2 = _items)
            {
                // Only _items is pinned; pf is the caller's own pointer and is passed on as it is.
                index = Comp.IndexOfAny(p2 + startIndex, _size - startIndex, pf, lf, false);
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                return index + startIndex;
            }
        }

        /// <summary>
        /// Reports the zero-based index of the first occurrence of any character of a specified array.
        /// MSDN Note: If any of the specified character occurs multiple times in the instance,
        /// only the position of the first instance is returned.
        /// </summary>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="startIndex">The position to begin searching or start value of the sequence.</param>
        /// <param name="count">Count of items to search</param>
        /// <returns>Returns the index position greater than or equal to one of the specified items
        /// or -1 if pf is empty</returns>
        public unsafe int IndexOfAny(int startIndex, int count, Char* pf, int lf)
        {
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int index;
            // An empty set or an empty window returns -1.
            if (lf < 1 || count == 0)
                return -1;

            fixed (Char* p2 = _items)
            {
                // The search is limited to the window and its offset is made absolute below.
                index = Comp.IndexOfAny(p2 + startIndex, count, pf, lf, false);
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                return index + startIndex;
            }
        }

        /// <summary>
        /// Reports the zero-based index of the last occurrence of the specified character in this instance.
        /// The search covers the instance from startIndex to the end.
        /// </summary>
        /// <param name="item">The Unicode char to seek.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <returns>Position of item from the start of this instance, if last characters searched is found;
        /// OR -1, if any of characters are not found.</returns>
        public int LastIndexOf(Char item, int startIndex)
        {
            // startIndex may equal _size but not exceed it.
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            if (startIndex == _size)
                return -1;

            int index;
            unsafe
            {
                fixed (Char* p = _items)
                {
                    // The tail is searched for its last match, so characters before startIndex are
                    // ignored. Example: "abcabc", startIndex 1, item 'a': the tail "bcabc" gives
                    // offset 2, returned as 3.
                    index = Comp.LastIndexOf(p + startIndex, _size - startIndex, item);
                }
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                // Converts the tail offset to a position counted from the start of the text.
                return index + startIndex;
            }
        }

        /// <summary>
        /// Reports the zero-based index of the last occurrence of the specified character in this instance.
        /// The search covers the instance from startIndex by defined length.
        /// </summary>
        /// <param name="item">The Unicode char to seek.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <param name="count">Count of items to search</param>
        /// <returns>Position of item from the start of this instance, if last characters searched is found;
        /// OR -1, if any of characters are not found.</returns>
        public int LastIndexOf(Char item, int startIndex, int count)
        {
            if (startIndex + count > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty window cannot contain a match.
            if (count == 0)
                return -1;

            int index;
            unsafe
            {
                fixed (Char* p = _items)
                {
                    // The last match inside the window is reported, not the last in the whole
                    // text. Example: "abcabc", startIndex 0, count 3, item 'a' gives 0 although
                    // another 'a' is at 3.
                    index = Comp.LastIndexOf(p + startIndex, count, item);
                }
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                return index + startIndex;
            }
        }

        /// <summary>
        /// Reports the zero-based index of the last occurrence of any of characters of a specified array.
        /// The search starts from index specified and all positions searched must be within the instance
        /// </summary>
        /// <param name="items">List of valid characters.</param>
        /// <param name="startIndex">The position to begin searching or start value of the sequence.</param>
        /// <returns>Position from the start of the instance of the elements
        /// in items if any of characters searched is found; OR -1, if any of characters are not found.</returns>
        public int LastIndexOfAny(int startIndex, Char[] items)
        {
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int li = items.Length, index;
            // An empty set or an empty tail returns -1 before pinning.
            if (li == 0 || startIndex == _size)
                return -1;

            unsafe
            {
                fixed (Char* p0 = _items, p = items)
                {
                    // The latest tail character that is in the set wins. Example: text "a,b;c",
                    // startIndex 0, items {',', ';'} gives 3.
                    index = Comp.LastIndexOfAny(p0 + startIndex, _size - startIndex, p, li, false);
                }
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                return index + startIndex;
            }
        }

        /// <summary>
        /// Reports the zero-based index of the last occurrence of any of characters of a specified array.
        /// The search starts from index specified and all positions searched must be within the instance
        /// </summary>
        /// <param name="items">List of valid characters.</param>
        /// <param name="startIndex">The position to begin searching or start value of the sequence.</param>
        /// <param name="count">Count of items to search</param>
        /// <returns>Position from the start of the instance of the elements
        /// in items if any of characters searched is found; OR -1, if any of characters are not found.</returns>
        public int LastIndexOfAny(int startIndex, int count, Char[] items)
        {
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int li = items.Length, index;
            // An empty set or an empty window returns -1.
            if (li == 0 || count == 0)
                return -1;

            unsafe
            {
                fixed (Char* p0 = _items, p = items)
                {
                    // The search is limited to the window; the offset is made absolute below.
                    index = Comp.LastIndexOfAny(p0 + startIndex, count, p, li, false);
                }
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                return index + startIndex;
            }
        }

        /// <summary>
        /// Reports the zero-based index of the last occurrence of any of characters of a specified array.
        /// The search starts from index specified and all positions searched must be within the instance
        /// </summary>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="startIndex">The position to begin searching or start value of the sequence.</param>
        /// <param name="lf">Length of the items</param>
        /// <returns>Position from the start of the instance of the elements
        /// in items if any of characters searched is found; OR -1, if any of characters are not found.</returns>
        public unsafe int LastIndexOfAny(int startIndex, Char* pf, int lf)
        {
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int index;
            // An lf below 1 means an empty set, and an empty tail cannot match; both return -1.
            if (lf < 1 || startIndex == _size)
                return -1;

            fixed (Char* p2 = _items)
            {
                // pf is the caller's pointer and is not pinned here; only _items is.
                index = Comp.LastIndexOfAny(p2 + startIndex, _size - startIndex, pf, lf, false);
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                return index + startIndex;
            }
        }

        /// <summary>
        /// Reports the zero-based index of the last occurrence of any of characters of a specified array.
        /// The search starts from index specified and all positions searched must be within the instance
        /// </summary>
        /// <param name="pf">Pointer to items array.</param>
        /// <param name="startIndex">The position to begin searching or start value of the sequence.</param>
        /// <param name="count">Count of items to search</param>
        /// <returns>Position from the start of the instance of the elements
        /// in items if any of characters searched is found; OR -1, if any of characters are not found.</returns>
        public unsafe int LastIndexOfAny(int startIndex, int count, Char* pf, int lf)
        {
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int index;
            // An empty set or an empty window returns -1.
            if (lf < 1 || count == 0)
                return -1;

            fixed (Char* p2 = _items)
            {
                // The last set member inside the window is reported, and its offset is made
                // absolute below.
                index = Comp.LastIndexOfAny(p2 + startIndex, count, pf, lf, false);
            }

            if (index == -1)
            {
                return -1;
            }
            else
            {
                return index + startIndex;
            }
        }

        /// <summary>
        /// Removes all characters objects that matches the conditions defined
        /// by the specified predicate.
        /// All elementse will be remove from '0' to the end
        /// </summary>
        /// <param name="item">Item to remove.</param>
        /// <returns>Number of characters removed.</returns>
        public int RemoveAll(Char item)
        {
            // An empty buffer removes nothing, and Comp.Remove is not called with a zero length.
            if (_size == 0)
                return 0;

            unsafe
            {
                // Reading and writing both start at p, so the whole text is compacted in place and
                // the new length goes straight into _size through the out argument; the return
                // value is the number removed. Example: "banana" without 'a' becomes "bnn", _size
                // 3, and 3 is returned.
                fixed (Char* p = _items)
                {
                    // ref, ini, end, out, item, ignore, between
                    return Comp.Remove(false, p, p, _size, out _size, item, false);
                }
            }
        }

        /// <summary>
        /// Removes all characters objects by 'startIndex' to the end that matches the conditions defined
        /// by the specified predicate.
        /// </summary>
        /// <param name="item">Item to remove.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <returns>Number of characters removed.</returns>
        public int RemoveAll(Char item, int startIndex)
        {
            // startIndex may equal _size but not exceed it.
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty tail has nothing to remove.
            if (startIndex == _size)
                return 0;

            unsafe
            {
                fixed (Char* p = _items)
                {
                    // Reading and writing both start at pf, so only the tail is compacted in place
                    // and the text before startIndex stays untouched.
                    Char* pf = p + startIndex;
                    int lb, ln;
                    ln = Comp.Remove(false, pf, pf, _size - startIndex, out lb, item, false);
                    // The tail runs to the end, so shrinking _size by the removed count gives the
                    // new length and lb is not needed. Example: "aXbXc" from startIndex 2 removes
                    // one 'X' in "bXc", leaving "aXbc" with _size 4.
                    _size -= ln;
                    return ln;
                }
            }
        }

        /// <summary>
        /// Removes all characters objects by 'count' and 'startIndex' that matches the conditions defined
        /// by the specified predicate.
        /// </summary>
        /// <param name="item">Item to remove.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <param name="count">Length of characters to remove.</param>
        /// <returns>Number of characters removed.</returns>
        public int RemoveAll(Char item, int startIndex, int count)
        {
            // The window from startIndex to startIndex + count must lie inside the live text.
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty window removes nothing.
            if (count == 0)
                return 0;

            unsafe
            {
                fixed (Char* p = _items)
                {
                    Char* pf = p + startIndex;
                    int lb, ln;
                    // Only the count characters of the window are compacted; lb receives the
                    // window's new length, count minus ln, and the characters after the window
                    // have not moved yet.
                    ln = Comp.Remove(false, pf, pf, count, out lb, item, false);

                    // When something was removed, the text after the window is moved from pf +
                    // count down to pf + lb so it follows the kept characters, then _size shrinks.
                    // Example: "aXXbYcd" (_size 7), startIndex 1, count 3, item 'X': the window
                    // "XXb" becomes "b", lb 1, ln 2; "Ycd" moves from 4 to 2, giving "abYcd",
                    // _size 5.
                    if (ln != 0)
                    {
                        General.Copy(pf + count,
                                     pf + lb,
                                     _size - (startIndex + count));
                        _size -= ln;
                    }

                    // Returns the number removed; 0 means the text and _size were left as they
                    // were.
                    return ln;
                }
            }
        }

        /// <summary>
        /// Removes all characters which are in the items defined by the specified array.
        /// All elementse will be remove from '0' to the end
        /// </summary>
        /// <param name="items">List of valid characters.</param>
        /// <returns>Number of characters removed.</returns>
        public int RemoveAllAny(Char[] items)
        {
            // An empty set or an empty buffer removes nothing.
            int li = items.Length;
            if (li == 0 || _size == 0)
                return 0;

            unsafe
            {
                // The whole text is compacted in place and the new length is written straight into
                // _size through the out argument. Example: "a-b_c" with items {'-', '_'} becomes
                // "abc" and 2 is returned.
                fixed (Char* p0 = _items, p1 = items)
                {
                    // ref, ini, end, out, items, li, inverse, between
                    return Comp.RemoveAny(false, p0, p0, _size, out _size, p1, li, false, false);
                }
            }
        }

        /// <summary>
        /// Removes all characters which are in the items defined by the specified array.
        /// </summary>
        /// <param name="items">List of valid characters.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <returns>Number of characters removed.</returns>
        public int RemoveAllAny(int startIndex, Char[] items)
        {
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty set or an empty tail removes nothing.
            int li = items.Length;
            if (li == 0 || startIndex == _size)
                return 0;

            unsafe
            {
                fixed (Char* p0 = _items, p1 = items)
                {
                    // pf marks the tail start; the text before it is never rewritten.
                    Char* pf = p0 + startIndex;
                    int lb, ln;
                    // ref, ini, end, out, items, li, inverse, between
                    ln = Comp.RemoveAny(false, pf, pf, _size - startIndex, out lb, p1, li, false, false);
                    // The tail runs to the end, so _size drops by exactly the removed count and lb
                    // is not needed.
                    _size -= ln;
                    return ln;
                }
            }
        }

        /// <summary>
        /// Removes all characters which are in the items defined by the specified array.
        /// </summary>
        /// <param name="items">List of valid characters.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <param name="count">Length of characters to search.</param>
        /// <returns>Number of characters removed.</returns>
        public int RemoveAllAny(int startIndex, int count, Char[] items)
        {
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int li = items.Length;
            // An empty set or an empty window removes nothing.
            if (li == 0 || count == 0)
                return 0;

            unsafe
            {
                fixed (Char* p0 = _items, p1 = items)
                {
                    // Only the window starting at pf is compacted, and lb receives its new length.
                    Char* pf = p0 + startIndex;
                    int lb, ln;
                    // ref, ini, end, out, items, li, inverse, between
                    ln = Comp.RemoveAny(false, pf, pf, count, out lb, p1, li, false, false);

                    // The text after the window is moved from pf + count down to pf + lb and _size
                    // shrinks. Example: "a-b_cd" with startIndex 0, count 4 and items {'-', '_'}:
                    // "a-b_" becomes "ab", lb 2, and "cd" moves from 4 to 2, giving "abcd".
                    if (ln != 0)
                    {
                        General.Copy(pf + count,
                                     pf + lb,
                                     _size - (startIndex + count));
                        _size -= ln;
                    }

                    return ln;
                }
            }
        }

        /// <summary>
        /// Removes all characters which are in the items defined by the specified array.
        /// </summary>
        /// <param name="pf">Pointer to reference array of chars.</param>
        /// <param name="lf">Length of chars</param>
        /// <returns>Number of characters removed.</returns>
        public unsafe int RemoveAllAny(Char* pf, int lf)
        {
            // An lf below 1 means an empty set; both that and an empty buffer remove nothing.
            if (lf < 1 || _size == 0)
                return 0;

            // The whole text is compacted in place and _size is set through the out argument; pf
            // must stay valid for lf characters.
            fixed (Char* p2 = _items)
            {
                // ref, ini, end, out, items, lf, inverse, between
                return Comp.RemoveAny(false, p2, p2, _size, out _size, pf, lf, false, false);
            }
        }

        /// <summary>
        /// Removes all characters which are in the items defined by the specified array.
        /// </summary>
        /// <param name="pf">Pointer to reference array of chars.</param>
        /// <param name="lf">Length of chars</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <returns>Number of characters removed.</returns>
        public unsafe int RemoveAllAny(int startIndex, Char* pf, int lf)
        {
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty set or an empty tail removes nothing.
            if (lf < 1 || startIndex == _size)
                return 0;

            fixed (Char* p2 = _items)
            {
                // pf2 marks the tail start inside _items, separate from the caller's set pointer
                // pf.
                Char* pf2 = p2 + startIndex;
                int lb, ln;
                // ref, ini, end, out, items, lf, inverse, between
                ln = Comp.RemoveAny(false, pf2, pf2, _size - startIndex, out lb, pf, lf, false, false);
                // The tail runs to the end, so reducing _size by the removed count is enough and
                // lb is not needed.
                _size -= ln;
                return ln;
            }
        }

        /// <summary>
        /// Removes all characters which are in the items defined by the specified array.
        /// </summary>
        /// <param name="pf">Pointer to reference array of chars.</param>
        /// <param name="lf">Length of chars</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <param name="count">Length of characters to search.</param>
        /// <returns>Number of characters removed.</returns>
        public unsafe int RemoveAllAny(int startIndex, int count, Char* pf, int lf)
        {
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty set or an empty window removes nothing.
            if (lf < 1 || count == 0)
                return 0;

            fixed (Char* p2 = _items)
            {
                // pf2 is the window start; compaction stays within count characters from there.
                Char* pf2 = p2 + startIndex;
                int lb, ln;
                // ref, ini, end, out, items, lf, inverse, between
                ln = Comp.RemoveAny(false, pf2, pf2, count, out lb, pf, lf, false, false);

                // When something was removed, the text after the window is moved from pf2 + count
                // down to pf2 + lb to close the gap, then _size shrinks by ln.
                if (ln != 0)
                {
                    General.Copy(pf2 + count,
                                 pf2 + lb,
                                 _size - (startIndex + count));
                    _size -= ln;
                }

                return ln;
            }
        }

        /// <summary>
        /// Removes the last occurrence of the specified character in this instance.
        /// All elementse will be remove from '0' to the end
        /// </summary>
        /// <param name="item">The Unicode char to remove.</param>
        /// <returns>Position from the start of the instance of the element removed,
        /// if item is found; OR -1 if item is not found.
        /// </returns>
        public int RemoveLastOf(Char item)
        {
            // An empty buffer has nothing to remove, so -1 is returned.
            if (_size == 0)
                return -1;

            unsafe
            {
                fixed (Char* p = _items)
                {
                    // The whole text is searched, so the index is already absolute; it is passed
                    // to RemoveAt and returned so the caller knows where the text was cut.
                    // Example: "a.b.c" with '.' returns 3 and leaves "a.bc".
                    int index = Comp.LastIndexOf(p, _size, item);
                    if (index != -1)
                    {
                        RemoveAt(index);
                    }
                    return index;
                }
            }
        }

        /// <summary>
        /// Removes the last occurrence of the specified character by 'startIndex' in this instance.
        /// </summary>
        /// <param name="item">The Unicode char to remove.</param>
        /// <returns>Position from the start of the instance of the element removed,
        /// if item is found; OR -1 if item is not found.
        /// </returns>
        public int RemoveLastOf(Char item, int startIndex)
        {
            // startIndex may equal _size but not exceed it.
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty tail cannot contain the character, so -1 is returned.
            if (startIndex == _size)
                return -1;

            unsafe
            {
                fixed (Char* p = _items)
                {
                    // Only the tail is searched, so a match before startIndex stays in place.
                    int index = Comp.LastIndexOf(p + startIndex, _size - startIndex, item);
                    if (index != -1)
                    {
                        // The tail offset is turned into an absolute index in place, so RemoveAt
                        // and the return value both use the position counted from the start of the
                        // text. Example: "a.b.c", startIndex 2: tail offset 1 becomes 3.
                        RemoveAt(index += startIndex);
                    }
                    return index;
                }
            }
        }

        /// <summary>
        /// Removes the last occurrence of the specified character by 'startIndex' and 'count' in this instance.
        /// </summary>
        /// <param name="item">The Unicode char to remove.</param>
        /// <returns>Position from the start of the instance of the element removed,
        /// if item is found; OR -1 if item is not found.
        /// </returns>
        public int RemoveLastOf(Char item, int startIndex, int count)
        {
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty window cannot contain the character, so -1 is returned.
            if (count == 0)
                return -1;

            unsafe
            {
                fixed (Char* p = _items)
                {
                    // Only the window is searched, so the last match in the whole text may
                    // survive. Example: "a.b.c", startIndex 0, count 3 removes the '.' at 1, not
                    // the one at 3.
                    int index = Comp.LastIndexOf(p + startIndex, count, item);
                    if (index != -1)
                    {
                        RemoveAt(index += startIndex);
                    }
                    return index;
                }
            }
        }

        /// <summary>
        /// Removes the last occurrence of the specified character which is in the items defined
        /// by the specified array.
        /// All elementse will be remove from '0' to the end
        /// </summary>
        /// <param name="items">Array where search chars to remove.</param>
        /// <returns>Position from the start of the instance of the element removed,
        /// if item is found; OR -1 if item is not found.
        /// </returns>
        public int RemoveLastOfAny(Char[] items)
        {
            int li = items.Length;
            // An empty set or an empty buffer returns -1 and removes nothing.
            if (li == 0 || _size == 0)
                return -1;

            unsafe
            {
                fixed (Char* p0 = _items, p = items)
                {
                    // The whole text is searched, so the index is absolute. Example: "a-b_c" with
                    // items {'-', '_'} removes the '_' at 3 and returns 3.
                    int index = Comp.LastIndexOfAny(p0, _size, p, li, false);
                    if (index != -1)
                    {
                        RemoveAt(index);
                    }
                    return index;
                }
            }
        }

        /// <summary>
        /// Removes the last occurrence of the specified character by 'startIndex'
        /// which is in the items defined by the specified array.
        /// </summary>
        /// <param name="items">Array where search chars to remove.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <returns>Position from the start of the instance of the element removed,
        /// if item is found; OR -1 if item is not found.
        /// </returns>
        public int RemoveLastOfAny(int startIndex, Char[] items)
        {
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int li = items.Length;
            // An empty set or an empty tail returns -1 and removes nothing.
            if (li == 0 || startIndex == _size)
                return -1;
        
            unsafe
            {
                fixed (Char* p0 = _items, p = items)
                {
                    // The offset comes back relative to the tail and is made absolute before
                    // RemoveAt.
                    int index = Comp.LastIndexOfAny(p0 + startIndex, _size - startIndex, p, li, false);
                    if (index != -1)
                    {
                        RemoveAt(index += startIndex);
                    }
                    return index;
                }
            }
        }

        /// <summary>
        /// Removes the last occurrence of the specified character by 'startIndex' and 'count'
        /// which is in the items defined by the specified array.
        /// </summary>
        /// <param name="items">Array where search chars to remove.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <param name="count">The search Length.</param>
        /// <returns>Position from the start of the instance of the element removed,
        /// if item is found; OR -1 if item is not found.
        /// </returns>
        public int RemoveLastOfAny(int startIndex, int count, Char[] items)
        {
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            int li = items.Length;
            // An empty set or an empty window returns -1.
            if (li == 0 || count == 0)
                return -1;

            unsafe
            {
                fixed (Char* p0 = _items, p = items)
                {
                    // Only the window is searched; the offset is made absolute before RemoveAt and
                    // before being returned.
                    int index = Comp.LastIndexOfAny(p0 + startIndex, count, p, li, false);
                    if (index != -1)
                    {
                        RemoveAt(index += startIndex);
                    }
                    return index;
                }
            }
        }

        /// <summary>
        /// Removes the last occurrence of the specified character which is in the items defined
        /// by the specified array.
        /// All elementse will be remove from '0' to the end
        /// </summary>
        /// <param name="pf">Pointer to reference array of chars.</param>
        /// <param name="lf">Length of the array where search chars to remove.</param>
        /// <returns>Position from the start of the instance of the element removed,
        /// if item is found; OR -1 if item is not found.
        /// </returns>
        public unsafe int RemoveLastOfAny(Char* pf, int lf)
        {
            // An lf below 1 means an empty set; that or an empty buffer returns -1.
            if (lf < 1 || _size == 0)
                return -1;

            fixed (Char* p2 = _items)
            {
                // The whole text is searched, so the index is absolute and goes to RemoveAt as it
                // is.
                int index = Comp.LastIndexOfAny(p2, _size, pf, lf, false);
                if (index != -1)
                {
                    RemoveAt(index);
                }
                return index;
            }
        }

        /// <summary>
        /// Removes the last occurrence of the specified character by 'startIndex'
        /// which is in the items defined by the specified array.
        /// </summary>
        /// <param name="pf">Pointer to reference array of chars.</param>
        /// <param name="lf">Length of the array where search chars to remove.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <returns>Position from the start of the instance of the element removed,
        /// if item is found; OR -1 if item is not found.
        /// </returns>
        public unsafe int RemoveLastOfAny(int startIndex, Char* pf, int lf)
        {
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty set or an empty tail returns -1.
            if (lf < 1 || startIndex == _size)
                return -1;

            fixed (Char* p2 = _items)
            {
                // The tail offset is made absolute below before RemoveAt.
                int index = Comp.LastIndexOfAny(p2 + startIndex, _size - startIndex, pf, lf, false);
                if (index != -1)
                {
                    RemoveAt(index += startIndex);
                }
                return index;
            }
        }

        /// <summary>
        /// Removes the last occurrence of the specified character by 'startIndex' and 'count'
        /// which is in the items defined by the specified array.
        /// </summary>
        /// <param name="pf">Pointer to reference array of chars.</param>
        /// <param name="lf">Length of the array where search chars to remove.</param>
        /// <param name="startIndex">The search starting position.</param>
        /// <param name="count">The search Length.</param>
        /// <returns>Position from the start of the instance of the element removed,
        /// if item is found; OR -1 if item is not found.
        /// </returns>
        public unsafe int RemoveLastOfAny(int startIndex, int count, Char* pf, int lf)
        {
            if ((startIndex + count) > _size ||
                 startIndex < 0 ||
                 count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty set or an empty window returns -1.
            if (lf < 1 || count == 0)
                return -1;

            fixed (Char* p2 = _items)
            {
                // Only the window is searched; the offset is made absolute before RemoveAt and
                // before being returned.
                int index = Comp.LastIndexOfAny(p2 + startIndex, count, pf, lf, false);
                if (index != -1)
                {
                    RemoveAt(index += startIndex);
                }
                return index;
            }
        }

        /// <summary>
        /// Removes the first occurrence of the specified character in this instance.
        /// All elementse will be remove from '0' to the end
        /// </summary>
        /// <param name="item">The Unicode char to remove.</param>
        /// <returns>Position from the start of the instance of the element removed,
        /// if item is found; OR -1 if item is not found.
        /// </returns>
        public int RemoveOf(Char item)
        {
            // An empty buffer has nothing to remove, so -1 is returned.
            if (_size == 0)
                return -1;

            unsafe
            {
                fixed (Char* p = _items)
                {
                    // The first match over the whole text is already an absolute index. Example:
                    // "a.b.c" with '.' removes position 1, leaving "ab.c", and returns 1.
                    int index = Comp.IndexOf(p, _size, item);
                    if (index != -1)
                    {
                        RemoveAt(index);
                    }
                    return index;
                }
            }
        }

        /// <summary>
        /// Removes the first occurrence of the specified character by 'startIndex' in this instance.
        /// </summary>
        /// <param name="item">The Unicode char to remove.</param>
        /// <returns>Position from the start of the instance of the element removed,
        /// if item is found; OR -1 if item is not found.
        /// </returns>
        public int RemoveOf(Char item, int startIndex)
        {
            if (startIndex > _size ||
                startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

            // An empty tail cannot contain the character, so -1 is returned.
            if (startIndex == _size)
                return -1;

            unsafe
            {
                fixed (Char* p = _items)
                {
                    // Only the tail is searched; a match before startIndex is left in place.
                    int index = Comp.IndexOf(p + startIndex, _size - startIndex, item);
                    if (index != -1)
                    {
                        // The offset is made absolute in place, so RemoveAt and the caller both
                        // get the position counted from the start of the text. Example: "a.b.c",
                        // startIndex 2: tail offset 1 becomes 3.
                        RemoveAt(index += startIndex);
                    }
                    return index;
                }
            }
        }
    }
}
