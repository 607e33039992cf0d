using System;
using LorviTro.Runtime.CompilerServices;
using LorviTro.Runtime.Utilities;
using Lit = LorviTro.Lit;
using Mem = LorviTro.Mem.Comp;

namespace LorviTro.Txt;

public sealed partial class SB
{
    /// <summary>
    /// Removes the last occurrence of any character from a buffer.
    /// </summary>
    /// <param name="pf">A character pointer that specifies a sequence of characters to search for.</param>
    /// <param name="lf">The length of the specified sequence of characters <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the character that was removed; otherwise, <c>-1</c>.</returns>
    public unsafe int RemoveLastOfAny(char* pf, int lf, Ordinal comp)
    {
        // An empty or negative-length set, or an empty text, cannot match, so -1 is returned
        // before anything is pinned and the text is left unchanged.
        if (lf < 1 || _size == 0)
            return -1;

        // Pinning _items stops the garbage collector from moving the array while TxtComp reads it
        // through pd; the pin is released when the block is left by the return.
        fixed (char* pd = _items)
        {
            // The search covers pd[0] through pd[_size - 1], so spare capacity past _size is never
            // examined. The trailing true is the only argument that differs from the matching
            // RemoveOfAny call, and this method depends on it to get the last match rather than
            // the first.
            var index = TxtComp.IndexOfAny(pd, _size, pf, lf, false, comp, true);
            // No offset is added because the search started at index 0, so the result is already a
            // buffer index; for the text "a,b,c" and the set {','} the last comma is at 3, and
            // RemoveAt(3) is called.
            if (index != -1)
                RemoveAt(index);

            // On -1 nothing was removed and the text is exactly as before the call.
            return index;
        }
    }

    /// <summary>
    /// Removes the last occurrence of any character from a buffer.
    /// </summary>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="pf">A character pointer that specifies a sequence of characters to search for.</param>
    /// <param name="lf">The length of the specified sequence of characters <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the character that was removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int RemoveLastOfAny(int startIndex, char* pf, int lf, Ordinal comp)
    {
        // startIndex equal to _size is accepted as an empty tail, while a negative value or
        // anything past _size throws; this constructor also records the offending value.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // These checks come after validation, so an out-of-range startIndex still throws even when
        // lf is 0; an empty set or an empty tail then gives -1.
        if (lf < 1 || startIndex == _size)
            return -1;

        // Pins _items only; pf is already a raw pointer, and keeping it valid for lf characters is
        // left to the caller.
        fixed (char* pd = _items)
        {
            // Only the tail is searched: with _size 10 and startIndex 4 the call receives pd + 4
            // and length 6, so any index it returns is counted from position 4.
            int index = TxtComp.IndexOfAny(pd + startIndex, _size - startIndex, pf, lf, false, comp, true);
            // The compound assignment turns the tail-relative index into a buffer index before
            // both RemoveAt and the return use it; a match at tail index 2 in the example above
            // becomes buffer index 6. On -1 no addition happens, so -1 is returned unchanged.
            if (index != -1)
                RemoveAt(index += startIndex);

            return index;
        }
    }

    /// <summary>
    /// Removes the last occurrence of any character from a buffer.
    /// </summary>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="pf">A character pointer that specifies a sequence of characters to search for.</param>
    /// <param name="lf">The length of the specified sequence of characters <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the character that was removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int RemoveLastOfAny(int startIndex, int count, char* pf, int lf, Ordinal comp)
    {
        // The section [startIndex, startIndex + count) must lie inside the text, and an end
        // exactly at _size is allowed. With _size 10, startIndex 7 and count 3 pass, while count 4
        // or count -1 throws.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            // Either value can be at fault, so both names are joined into one paramName string;
            // this constructor takes only paramName and message, with no actual value.
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // A zero-length section returns -1, including startIndex equal to _size with count 0,
        // which the test above lets through.
        if (lf < 1 || count == 0)
            return -1;

        fixed (char* pd = _items)
        {
            // The length passed is count, not _size - startIndex, so characters after the section
            // are never considered; with startIndex 2 and count 5 only buffer indices 2 to 6 are
            // searched.
            int index = TxtComp.IndexOfAny(pd + startIndex, count, pf, lf, false, comp, true);
            // A match at section index 4 with startIndex 2 is removed at buffer index 6, and 6 is
            // returned.
            if (index != -1)
                RemoveAt(index += startIndex);

            // The returned value is always a buffer index or -1, never a section-relative index.
            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of a specified character from a buffer.
    /// </summary>
    /// <param name="item">The character to remove.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the character removed; otherwise, <c>-1</c>.</returns>
    public unsafe int RemoveOf(char item, Ordinal comp)
    {
        // A single character always has length one, so the empty text is the only case that needs
        // an early return.
        if (_size == 0)
            return -1;

        // The character is passed by value, so only _items has to be pinned.
        fixed (char* pd = _items)
        {
            // The trailing false is where ReplaceLastOf(char, char, Ordinal) passes true, so this
            // call takes the first match.
            var index = TxtComp.IndexOf(pd, _size, item, comp, false);
            // For the text "banana" and 'a' the first match is at 1, so RemoveAt(1) runs and 1 is
            // returned.
            if (index != -1)
                RemoveAt(index);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of a specified character from a buffer.
    /// </summary>
    /// <param name="item">The character to remove.</param>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the character removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int RemoveOf(char item, int startIndex, Ordinal comp)
    {
        // startIndex may equal _size but may not exceed it or be negative; either of those throws
        // before anything is read.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // startIndex at _size leaves an empty tail, so there is nothing to search and -1 is
        // returned.
        if (startIndex == _size)
            return -1;

        // The pin covers only the call to TxtComp and the removal inside the block.
        fixed (char* pd = _items)
        {
            // The search length is the tail length: for _size 6 and startIndex 2 the call gets pd
            // + 2 and 4 characters.
            int index = TxtComp.IndexOf(pd + startIndex, _size - startIndex, item, comp, false);
            // For "banana", 'a' and startIndex 2 the tail "nana" has its first 'a' at 1, which
            // becomes buffer index 3 before RemoveAt(3).
            if (index != -1)
                RemoveAt(index += startIndex);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of a specified character from a buffer.
    /// </summary>
    /// <param name="item">The character to remove.</param>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the character removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int RemoveOf(char item, int startIndex, int count, Ordinal comp)
    {
        // Same section rule as the other range overloads: start and end must lie within 0 to
        // _size, and a negative count throws even when startIndex + count is in range.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // An empty section returns -1 without pinning.
        if (count == 0)
            return -1;

        fixed (char* pd = _items)
        {
            // Only count characters starting at startIndex are examined; for "banana", startIndex
            // 1 and count 1 only the 'a' at buffer index 1 is tested.
            int index = TxtComp.IndexOf(pd + startIndex, count, item, comp, false);
            // The section-relative result is shifted by startIndex so that both the removal and
            // the return value refer to the whole text.
            if (index != -1)
                RemoveAt(index += startIndex);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of a specified sequence of characters from a buffer.
    /// </summary>
    /// <param name="arr">A <see cref="char"/> sequence to search for.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the first character of the sequence that was removed; otherwise, <c>-1</c>.</returns>
    public unsafe int RemoveOf(char[] arr, Ordinal comp)
    {
        // lfind is assigned inside the condition below and is used later as both the pattern
        // length and the number of characters to remove.
        int lfind;
        // The || short-circuits, so arr.Length is read only when the text is non-empty, and a null
        // arr throws NullReferenceException only in that case. A pattern longer than the text can
        // never fit, so -1 comes back before anything is pinned.
        if (_size == 0 || _size < (lfind = arr.Length))
            return -1;

        // Both the text and the pattern array are pinned in one fixed statement, and both pointers
        // are valid only inside this block.
        fixed (char* pd = _items, pf = arr)
        {
            // No trailing argument follows comp here, whereas the ReplaceLastOf sequence overloads
            // add true, so this is the first-match search over the whole text.
            var index = TxtComp.IndexOf(pd, _size, pf, lfind, false, comp);
            // The whole matched run is removed: lfind characters from index. For "abcabc" and "bc"
            // the first match is at 1, so RemoveRange(1, 2) is called.
            if (index != -1)
                RemoveRange(index, lfind);

            // Nothing after RemoveRange reads pd, so the result does not depend on what
            // RemoveRange does to _items.
            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of a specified sequence of characters from a buffer.
    /// </summary>
    /// <param name="arr">A <see cref="char"/> sequence to search for.</param>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the first character of the sequence that was removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int RemoveOf(char[] arr, int startIndex, Ordinal comp)
    {
        // Checked before arr is touched, so a bad startIndex throws ArgumentOutOfRangeException
        // even when arr is null.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // l0 is the length of the tail that will be searched; lfind is assigned in the condition
        // below only when l0 is non-zero.
        int l0 = _size - startIndex,
            lfind;

        // -1 when the tail is empty or shorter than the pattern: with _size 6 and startIndex 5, l0
        // is 1, so a two-character pattern cannot fit.
        if (l0 == 0 || l0 < (lfind = arr.Length))
            return -1;

        // The pattern array is pinned next to _items so that TxtComp can read both through
        // pointers.
        fixed (char* pd = _items, pf = arr)
        {
            // The search starts at pd + startIndex and runs for l0 characters, so the result
            // counts from startIndex.
            int index = TxtComp.IndexOf(pd + startIndex, l0, pf, lfind, false, comp);
            // For "abcabc", "bc" and startIndex 2 the tail "cabc" holds "bc" at 2, so
            // RemoveRange(4, 2) is called and 4 is returned.
            if (index != -1)
                RemoveRange(index += startIndex, lfind);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of a specified sequence of characters from a buffer.
    /// </summary>
    /// <param name="arr">A <see cref="char"/> sequence to search for.</param>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the first character of the sequence that was removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int RemoveOf(char[] arr, int startIndex, int count, Ordinal comp)
    {
        // The section must lie inside the text before the pattern length is considered at all.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // lfind is filled in only when count is non-zero, through the short-circuit in the next
        // condition.
        int lfind;

        // The pattern must fit inside the section, not merely inside the text: a section of 3
        // characters returns -1 for a 4-character pattern even when the text is longer.
        if (count == 0 || count < (lfind = arr.Length))
            return -1;

        // Both arrays stay pinned for the search and the removal.
        fixed (char* pd = _items, pf = arr)
        {
            // The search length is count, so a match that would run past the end of the section is
            // not reported.
            int index = TxtComp.IndexOf(pd + startIndex, count, pf, lfind, false, comp);
            // The start of the match is shifted by startIndex and lfind characters are removed
            // from there.
            if (index != -1)
                RemoveRange(index += startIndex, lfind);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of a specified sequence of characters from a buffer.
    /// </summary>
    /// <param name="pf">A character pointer that specifies a sequence of characters to search for.</param>
    /// <param name="lf">The length of the specified sequence of characters <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the first character of the sequence that was removed; otherwise, <c>-1</c>.</returns>
    public unsafe int RemoveOf(char* pf, int lf, Ordinal comp)
    {
        // Only an empty text and a pattern longer than the text end the call early; a zero or
        // negative lf goes on to TxtComp.
        if (_size == 0 || _size < lf)
            return -1;

        // Only _items is pinned; pf must already point at lf readable characters for the whole
        // call.
        fixed (char* pd = _items)
        {
            // Same first-match search as RemoveOf(char[], Ordinal), with the caller's pointer in
            // place of a pinned array.
            var index = TxtComp.IndexOf(pd, _size, pf, lf, false, comp);
            // lf characters are removed starting at the match; for "xxabyy" and "ab" that is
            // RemoveRange(2, 2).
            if (index != -1)
                RemoveRange(index, lf);

            // The return value is where the removed run began, or -1.
            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of a specified sequence of characters from a buffer.
    /// </summary>
    /// <param name="pf">A character pointer that specifies a sequence of characters to search for.</param>
    /// <param name="lf">The length of the specified sequence of characters <paramref name="pf"/>.</param>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the first character of the sequence that was removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int RemoveOf(char* pf, int lf, int startIndex, Ordinal comp)
    {
        // startIndex must be between 0 and _size inclusive; outside that range this throws before
        // pf is read.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // l0 is the number of characters from startIndex to the end of the text.
        int l0 = _size - startIndex;
        // -1 when nothing is left to search or the pattern is longer than the tail.
        if (l0 == 0 || l0 < lf)
            return -1;

        // The pin lasts for the search and the removal.
        fixed (char* pd = _items)
        {
            // With _size 8 and startIndex 3 the call sees pd + 3 and 5 characters.
            int index = TxtComp.IndexOf(pd + startIndex, l0, pf, lf, false, comp);
            // A tail match at 1 with startIndex 3 removes lf characters at buffer index 4 and
            // returns 4.
            if (index != -1)
                RemoveRange(index += startIndex, lf);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of a specified sequence of characters from a buffer.
    /// </summary>
    /// <param name="pf">A character pointer that specifies a sequence of characters to search for.</param>
    /// <param name="lf">The length of the specified sequence of characters <paramref name="pf"/>.</param>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the first character of the sequence that was removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int RemoveOf(char* pf, int lf, int startIndex, int count, Ordinal comp)
    {
        // A section ending exactly at _size is allowed; any part outside the text throws.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // A section that is empty or shorter than lf cannot hold the pattern.
        if (count == 0 || count < lf)
            return -1;

        // Only the text is pinned here; pf belongs to the caller.
        fixed (char* pd = _items)
        {
            // The search is limited to the section [startIndex, startIndex + count).
            int index = TxtComp.IndexOf(pd + startIndex, count, pf, lf, false, comp);
            // The section-relative match becomes a buffer index before lf characters are removed
            // from it.
            if (index != -1)
                RemoveRange(index += startIndex, lf);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of any of the specified characters from a buffer.
    /// </summary>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <param name="items">A <see cref="char"/> collection to search for.</param>
    /// <returns>If successful, the zero-based index of the character that was removed; otherwise, <c>-1</c>.</returns>
    public unsafe int RemoveOfAny(Ordinal comp, char[] items)
    {
        // items.Length is read before any other check, so a null items throws
        // NullReferenceException even when the text is empty.
        int lfind = items.Length;
        // An empty set matches nothing, and an empty text has nothing to match, so either returns
        // -1.
        if (lfind == 0 || _size == 0)
            return -1;

        // The set array is pinned along with _items for the duration of the search.
        fixed (char* pd = _items, pf = items)
        {
            // No trailing true, unlike RemoveLastOfAny, so the earliest position holding any
            // character of the set is returned.
            var index = TxtComp.IndexOfAny(pd, _size, pf, lfind, false, comp);
            // For "a,b;c" and the set {';', ','} the first hit is the ',' at 1, so RemoveAt(1)
            // runs and 1 is returned.
            if (index != -1)
                RemoveAt(index);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of any of the specified characters from a buffer.
    /// </summary>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <param name="items">A <see cref="char"/> collection to search for.</param>
    /// <returns>If successful, the zero-based index of the character that was removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int RemoveOfAny(int startIndex, Ordinal comp, char[] items)
    {
        // The range check runs before items is read, so a bad startIndex throws
        // ArgumentOutOfRangeException before a null items could throw.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // An empty set or an empty tail gives -1 without pinning.
        int lfind = items.Length;
        if (lfind == 0 || startIndex == _size)
            return -1;

        // Both arrays are pinned; pf is read-only input for TxtComp.
        fixed (char* pd = _items, pf = items)
        {
            // The tail from startIndex to _size is searched; with _size 5 and startIndex 2 that is
            // pd + 2 for 3 characters.
            int index = TxtComp.IndexOfAny(pd + startIndex, _size - startIndex, pf, lfind, false, comp);
            // A tail hit at 1 with startIndex 2 removes buffer index 3 and returns 3.
            if (index != -1)
                RemoveAt(index += startIndex);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of any of the specified characters from a buffer.
    /// </summary>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <param name="items">A <see cref="char"/> collection to search for.</param>
    /// <returns>If successful, the zero-based index of the character that was removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int RemoveOfAny(int startIndex, int count, Ordinal comp, char[] items)
    {
        // The section must fit inside the text, and count may not be negative.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // items.Length is read only after validation has passed.
        int lfind = items.Length;
        // Nothing to search or nothing to search for gives -1.
        if (lfind == 0 || count == 0)
            return -1;

        // Pins the text and the set together.
        fixed (char* pd = _items, pf = items)
        {
            // Only count characters are examined, so set characters after the section are ignored.
            int index = TxtComp.IndexOfAny(pd + startIndex, count, pf, lfind, false, comp);
            // startIndex is added back so that RemoveAt and the caller see a buffer index.
            if (index != -1)
                RemoveAt(index += startIndex);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of any of the specified characters from a buffer.
    /// </summary>
    /// <param name="pf">A character pointer that specifies a sequence of characters to search for.</param>
    /// <param name="lf">The length of the specified sequence of characters <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the character that was removed; otherwise, <c>-1</c>.</returns>
    public unsafe int RemoveOfAny(char* pf, int lf, Ordinal comp)
    {
        // lf below 1 is treated as an empty set, so a negative lf returns -1 here rather than
        // reaching TxtComp.
        if (lf < 1 || _size == 0)
            return -1;

        // Only _items needs pinning because the set arrives as a pointer.
        fixed (char* pd = _items)
        {
            // First-match search over the whole text; the caller's pf must stay valid for lf
            // characters.
            var index = TxtComp.IndexOfAny(pd, _size, pf, lf, false, comp);
            // The result needs no offset because the search started at index 0.
            if (index != -1)
                RemoveAt(index);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of any of the specified characters from a buffer.
    /// </summary>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="pf">A character pointer that specifies a sequence of characters to search for.</param>
    /// <param name="lf">The length of the specified sequence of characters <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the character that was removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int RemoveOfAny(int startIndex, char* pf, int lf, Ordinal comp)
    {
        // The same startIndex rule as the other tail overloads: 0 to _size inclusive.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // Checked after validation, so an invalid startIndex throws even with an empty set.
        if (lf < 1 || startIndex == _size)
            return -1;

        // The pin covers the search and the single-character removal.
        fixed (char* pd = _items)
        {
            // For _size 7 and startIndex 3 the call reads pd + 3 for 4 characters.
            int index = TxtComp.IndexOfAny(pd + startIndex, _size - startIndex, pf, lf, false, comp);
            // A tail hit at 0 with startIndex 3 removes buffer index 3.
            if (index != -1)
                RemoveAt(index += startIndex);

            return index;
        }
    }

    /// <summary>
    /// Removes the first occurrence of any of the specified characters from a buffer.
    /// </summary>
    /// <param name="startIndex">The zero-based index in the <see cref="SB"/> of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="pf">A character pointer that specifies a sequence of characters to search for.</param>
    /// <param name="lf">The length of the specified sequence of characters <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>If successful, the zero-based index of the character that was removed; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int RemoveOfAny(int startIndex, int count, char* pf, int lf, Ordinal comp)
    {
        // Rejects a negative startIndex or count and any section that ends past _size.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // An empty set or an empty section returns -1 without pinning.
        if (lf < 1 || count == 0)
            return -1;

        // Only the text is pinned; the set is the caller's pointer.
        fixed (char* pd = _items)
        {
            // The search length is count, so it stops at the end of the section and not at the end
            // of the text.
            int index = TxtComp.IndexOfAny(pd + startIndex, count, pf, lf, false, comp);
            // The found position is shifted by startIndex before removal and return.
            if (index != -1)
                RemoveAt(index += startIndex);

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of a specified character with another specified character.
    /// </summary>
    /// <param name="item">The character to be replaced.</param>
    /// <param name="rep">The character that replaces <paramref name="item"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    public unsafe int ReplaceLastOf(char item, char rep, Ordinal comp)
    {
        // Replacing one character never changes _size, so the value is written straight into the
        // pinned array instead of going through ReplaceRange.
        if (_size == 0)
            return -1;

        // pd points into _items, so writing through pd changes the text itself.
        fixed (char* pd = _items)
        {
            // The trailing true selects the last match, where ReplaceOf(char, char, Ordinal)
            // passes false.
            int index = TxtComp.IndexOf(pd, _size, item, comp, true);
            // For "banana" with 'a' replaced by 'o' the last 'a' is at 5, so the text becomes
            // "banano" and 5 is returned.
            if (index != -1)
                pd[index] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of a specified character with another specified character.
    /// </summary>
    /// <param name="item">The character to be replaced.</param>
    /// <param name="rep">The character that replaces <paramref name="item"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int ReplaceLastOf(char item, char rep, int startIndex, Ordinal comp)
    {
        // startIndex may equal _size; a negative value or one past _size throws.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // An empty tail has nothing to replace.
        if (startIndex == _size)
            return -1;

        fixed (char* pd = _items)
        {
            // lfind here is the tail length, not a pattern length, and index is computed from it
            // in the same declaration.
            int lfind = _size - startIndex, index = TxtComp.IndexOf(pd + startIndex, lfind, item, comp, true);
            // The compound assignment both converts to a buffer index and supplies the return
            // value: for "banana" with startIndex 2 the last 'a' in "nana" is at 3, so pd[5] is
            // overwritten and 5 is returned.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of a specified character with another specified character.
    /// </summary>
    /// <param name="item">The character to be replaced.</param>
    /// <param name="rep">The character that replaces <paramref name="item"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int ReplaceLastOf(char item, char rep, int startIndex, int count, Ordinal comp)
    {
        // Validates the section before anything is read or written.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // A zero-length section returns -1.
        if (count == 0)
            return -1;

        // The character is written in place inside the pin, so _size and capacity stay the same.
        fixed (char* pd = _items)
        {
            // Searches backward within the section only: for "banana" with startIndex 0 and count
            // 4 the section is "bana" and the last 'a' is at 3.
            int index = TxtComp.IndexOf(pd + startIndex, count, item, comp, true);
            // The section index is shifted by startIndex before the write, so the right slot in
            // _items is changed.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="f">The sequence of characters to be replaced.</param>
    /// <param name="r">The sequence of characters that replaces <paramref name="f"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    public unsafe int ReplaceLastOf(char[] f, char[] r, Ordinal comp)
    {
        // lfind is assigned in the next condition and is used as the length of the run to replace.
        int lfind;
        // The short-circuit means f.Length is read only for a non-empty text; a pattern longer
        // than the text returns -1 early.
        if (_size == 0 || _size < (lfind = f.Length))
            return -1;

        // Only f is pinned with the text; r goes to ReplaceRange as an array.
        fixed (char* pd = _items, pf = f)
        {
            // These are the same arguments as the RemoveOf(char[], Ordinal) search plus a trailing
            // true, which selects the last match.
            int index = TxtComp.IndexOf(pd, _size, pf, lfind, false, comp, true);
            // ReplaceRange gets the start, the old length lfind and r; r's length can differ from
            // lfind. For "abcabc" and "bc" the last match is at 4, so the replacement covers
            // indices 4 and 5.
            if (index != -1)
                ReplaceRange(index, lfind, r);

            // The return value is the start of the replaced run, measured in the text as it was
            // before the replacement.
            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="f">The sequence of characters to be replaced.</param>
    /// <param name="r">The sequence of characters that replaces <paramref name="f"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int ReplaceLastOf(char[] f, char[] r, int startIndex, Ordinal comp)
    {
        // Validated before f is read, so a bad startIndex throws first.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // l0 is the length of the tail searched; lfind is filled in only if l0 is non-zero.
        int l0 = _size - startIndex,
            lfind;

        // A tail shorter than the pattern cannot contain it: with _size 5, startIndex 3 and a
        // 3-character f, l0 is 2 and -1 is returned.
        if (l0 == 0 || l0 < (lfind = f.Length))
            return -1;

        // Pins the text and the pattern for the search and the splice.
        fixed (char* pd = _items, pf = f)
        {
            // Backward search over pd + startIndex for l0 characters, so the result counts from
            // startIndex.
            int index = TxtComp.IndexOf(pd + startIndex, l0, pf, lfind, false, comp, true);
            // startIndex is added before ReplaceRange so that the splice targets the right part of
            // the whole text.
            if (index != -1)
                ReplaceRange(index += startIndex, lfind, r);

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="f">The sequence of characters to be replaced.</param>
    /// <param name="r">The sequence of characters that replaces <paramref name="f"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int ReplaceLastOf(char[] f, char[] r, int startIndex, int count, Ordinal comp)
    {
        // The section [startIndex, startIndex + count) must lie inside the text.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // lfind stays unassigned when count is 0 because of the short-circuit below.
        int lfind;
        // The pattern has to fit within count characters; otherwise no match is possible and -1 is
        // returned.
        if (count == 0 || count < (lfind = f.Length))
            return -1;

        // Both the text and f stay pinned until the splice returns.
        fixed (char* pd = _items, pf = f)
        {
            // Last-match search limited to the section.
            int index = TxtComp.IndexOf(pd + startIndex, count, pf, lfind, false, comp, true);
            // The start of the match is shifted to a buffer index and lfind characters there are
            // replaced by r.
            if (index != -1)
                ReplaceRange(index += startIndex, lfind, r);

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="pf">A character pointer to the sequence of characters to be replaced.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="pr">A character pointer to the sequence of characters that replaces <paramref name="pf"/>.</param>
    /// <param name="lr">The length of <paramref name="pr"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    public unsafe int ReplaceLastOf(char* pf, int lf, char* pr, int lr, Ordinal comp)
    {
        // A pattern longer than the text returns -1; a zero or negative lf is not stopped here.
        if (_size == 0 || _size < lf)
            return -1;

        // Only _items is pinned; pf and pr must both stay valid for the caller's lengths during
        // the call.
        fixed (char* pd = _items)
        {
            // Last match of the lf-character pattern over the whole text.
            int index = TxtComp.IndexOf(pd, _size, pf, lf, false, comp, true);
            // The pointer form of ReplaceRange receives the replacement as pr and lr, so the text
            // can grow or shrink by lr - lf.
            if (index != -1)
                ReplaceRange(index, lf, pr, lr);

            // The index returned is where the replaced run began.
            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="pf">A character pointer to the sequence of characters to be replaced.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="pr">A character pointer to the sequence of characters that replaces <paramref name="pf"/>.</param>
    /// <param name="lr">The length of <paramref name="pr"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int ReplaceLastOf(char* pf, int lf, char* pr, int lr, int startIndex, Ordinal comp)
    {
        // startIndex must be between 0 and _size inclusive.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // l0 is the number of characters from startIndex to the end.
        int l0 = _size - startIndex;
        // An empty tail, or a tail shorter than lf, returns -1.
        if (l0 == 0 || l0 < lf)
            return -1;

        // The pin covers the search and ReplaceRange.
        fixed (char* pd = _items)
        {
            // With _size 9 and startIndex 4 the backward search reads pd + 4 for 5 characters.
            int index = TxtComp.IndexOf(pd + startIndex, l0, pf, lf, false, comp, true);
            // A tail match at 2 with startIndex 4 is replaced at buffer index 6, and 6 is
            // returned.
            if (index != -1)
                ReplaceRange(index += startIndex, lf, pr, lr);

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="pf">A character pointer to the sequence of characters to be replaced.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="pr">A character pointer to the sequence of characters that replaces <paramref name="pf"/>.</param>
    /// <param name="lr">The length of <paramref name="pr"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int ReplaceLastOf(char* pf, int lf, char* pr, int lr, int startIndex, int count, Ordinal comp)
    {
        // Any part of the section outside the text throws.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // A section that is empty or shorter than lf returns -1.
        if (count == 0 || count < lf)
            return -1;

        // pr is not pinned here; it is the caller's pointer.
        fixed (char* pd = _items)
        {
            // The last match is taken within the section only.
            int index = TxtComp.IndexOf(pd + startIndex, count, pf, lf, false, comp, true);
            // The match is shifted to a buffer index and ReplaceRange swaps lf characters for lr
            // characters from pr.
            if (index != -1)
                ReplaceRange(index += startIndex, lf, pr, lr);

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <param name="items">The characters to search for.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    public unsafe int ReplaceLastOfAny(char rep, Ordinal comp, char[] items)
    {
        // items.Length is read first, so a null items throws NullReferenceException even on an
        // empty text.
        int lfind = items.Length;
        // An empty set or an empty text returns -1.
        if (lfind == 0 || _size == 0)
            return -1;

        // Pins the text and the set; the write below goes through pd into _items.
        fixed (char* pd = _items, pf = items)
        {
            // The trailing true gives the last position holding any character of the set.
            int index = TxtComp.IndexOfAny(pd, _size, pf, lfind, false, comp, true);
            // One character is overwritten in place, so the length of the text never changes;
            // "a,b;c" with {',', ';'} and '|' becomes "a,b|c" and 3 is returned.
            if (index != -1)
                pd[index] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <param name="items">The characters to search for.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int ReplaceLastOfAny(int startIndex, char rep, Ordinal comp, char[] items)
    {
        // Validation runs before items is read.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // lfind is the size of the set, not a length within the text.
        int lfind = items.Length;
        // An empty set or startIndex at _size leaves nothing to match.
        if (lfind == 0 || startIndex == _size)
            return -1;

        // Both arrays are pinned for the search and the write.
        fixed (char* pd = _items, pf = items)
        {
            // The tail starting at startIndex is searched backward for any set character.
            int index = TxtComp.IndexOfAny(pd + startIndex, _size - startIndex, pf, lfind, false, comp, true);
            // The tail-relative index is shifted before the write, so pd[index] targets the right
            // slot in _items.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <param name="items">The characters to search for.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int ReplaceLastOfAny(int startIndex, int count, char rep, Ordinal comp, char[] items)
    {
        // The section must fit inside the text and count may not be negative.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // The set length is read only after the range has been accepted.
        int lfind = items.Length;
        // Nothing to match in an empty section or with an empty set.
        if (lfind == 0 || count == 0)
            return -1;

        // Pins the text and the set.
        fixed (char* pd = _items, pf = items)
        {
            // Only count characters from startIndex are searched; set characters after the section
            // are not seen.
            int index = TxtComp.IndexOfAny(pd + startIndex, count, pf, lfind, false, comp, true);
            // For "x;y;z;" with startIndex 0, count 4 and the set {';'} the last hit in "x;y;" is
            // at 3, so pd[3] is replaced.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="pf">A character pointer to the characters to search for.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    public unsafe int ReplaceLastOfAny(char rep, char* pf, int lf, Ordinal comp)
    {
        // lf below 1 counts as an empty set.
        if (lf < 1 || _size == 0)
            return -1;

        // Only _items is pinned; the set pointer belongs to the caller.
        fixed (char* pd = _items)
        {
            // Last match of any set character across the whole text.
            int index = TxtComp.IndexOfAny(pd, _size, pf, lf, false, comp, true);
            // No offset is needed because the search began at 0.
            if (index != -1)
                pd[index] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="pf">A character pointer to the characters to search for.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int ReplaceLastOfAny(int startIndex, char rep, char* pf, int lf, Ordinal comp)
    {
        // startIndex outside 0 to _size throws.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // Checked after validation, so an empty set does not hide an invalid startIndex.
        if (lf < 1 || startIndex == _size)
            return -1;

        // The pin covers the search and the in-place write.
        fixed (char* pd = _items)
        {
            // For _size 6 and startIndex 2 the call reads pd + 2 for 4 characters.
            int index = TxtComp.IndexOfAny(pd + startIndex, _size - startIndex, pf, lf, false, comp, true);
            // Shifting by startIndex makes the write and the return value refer to the whole text.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the last occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="pf">A character pointer to the characters to search for.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int ReplaceLastOfAny(int startIndex, int count, char rep, char* pf, int lf, Ordinal comp)
    {
        // Rejects a section that starts before 0, has a negative length, or ends past _size.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // An empty set or an empty section returns -1.
        if (lf < 1 || count == 0)
            return -1;

        // Only the text is pinned; pf is read as given.
        fixed (char* pd = _items)
        {
            // Backward search confined to the section.
            int index = TxtComp.IndexOfAny(pd + startIndex, count, pf, lf, false, comp, true);
            // The hit is shifted to a buffer index and overwritten with rep.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of a specified character with another specified character.
    /// </summary>
    /// <param name="item">The character to be replaced.</param>
    /// <param name="rep">The character that replaces <paramref name="item"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    public unsafe int ReplaceOf(char item, char rep, Ordinal comp)
    {
        // An empty text returns -1 without pinning.
        if (_size == 0)
            return -1;

        // Writing through pd changes _items directly.
        fixed (char* pd = _items)
        {
            // The trailing false takes the first match, where ReplaceLastOf passes true.
            int index = TxtComp.IndexOf(pd, _size, item, comp, false);
            // For "banana", 'a' to 'o' the first 'a' is at 1, giving "bonana" and returning 1.
            if (index != -1)
                pd[index] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of a specified character with another specified character.
    /// </summary>
    /// <param name="item">The character to be replaced.</param>
    /// <param name="rep">The character that replaces <paramref name="item"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int ReplaceOf(char item, char rep, int startIndex, Ordinal comp)
    {
        // startIndex may equal _size; beyond it, or negative, throws.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // An empty tail has nothing to replace.
        if (startIndex == _size)
            return -1;

        // The pin covers the search and the single write.
        fixed (char* pd = _items)
        {
            // lfind is the tail length: _size 6 and startIndex 3 give 3 characters read from pd +
            // 3.
            int lfind = _size - startIndex, index = TxtComp.IndexOf(pd + startIndex, lfind, item, comp, false);
            // For "banana" with startIndex 2 the first 'a' in "nana" is at 1, so pd[3] is replaced
            // and 3 is returned.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of a specified character with another specified character.
    /// </summary>
    /// <param name="item">The character to be replaced.</param>
    /// <param name="rep">The character that replaces <paramref name="item"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int ReplaceOf(char item, char rep, int startIndex, int count, Ordinal comp)
    {
        // Validates that the section lies inside the text.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // An empty section returns -1.
        if (count == 0)
            return -1;

        // The write stays inside the text because the found index lies within the section.
        fixed (char* pd = _items)
        {
            // First match within the count characters from startIndex.
            int index = TxtComp.IndexOf(pd + startIndex, count, item, comp, false);
            // The section index is shifted by startIndex before the write and the return.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="f">The sequence of characters to be replaced.</param>
    /// <param name="r">The sequence of characters that replaces <paramref name="f"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    public unsafe int ReplaceOf(char[] f, char[] r, Ordinal comp)
    {
        // lfind is assigned in the next condition and becomes the length of the run that gets
        // replaced.
        int lfind;
        // f.Length is read only for a non-empty text; a pattern longer than the text returns -1
        // before pinning.
        if (_size == 0 || _size < (lfind = f.Length))
            return -1;

        // f is pinned with the text for the search; r goes to ReplaceRange as an array.
        fixed (char* pd = _items, pf = f)
        {
            // First-match search over the whole text, the same call RemoveOf(char[], Ordinal)
            // makes.
            int index = TxtComp.IndexOf(pd, _size, pf, lfind, false, comp);
            // For "abcabc", "bc" to "Z" the first match is at 1, so indices 1 and 2 are handed to
            // ReplaceRange with r.
            if (index != -1)
                ReplaceRange(index, lfind, r);

            // The return value is the start of the replaced run in the text as it was before the
            // call.
            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="f">The sequence of characters to be replaced.</param>
    /// <param name="r">The sequence of characters that replaces <paramref name="f"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int ReplaceOf(char[] f, char[] r, int startIndex, Ordinal comp)
    {
        // A bad startIndex throws before f is read.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // lfind is declared first but assigned only in the condition below; l0 is the tail length.
        int lfind,
            l0 = _size - startIndex;

        // An empty tail, or one too short for f, returns -1.
        if (l0 == 0 || l0 < (lfind = f.Length))
            return -1;

        // Pins the text and the pattern.
        fixed (char* pd = _items, pf = f)
        {
            // First match in the tail; the result counts from startIndex.
            int index = TxtComp.IndexOf(pd + startIndex, l0, pf, lfind, false, comp);
            // For "abcabc", "bc" and startIndex 2 the tail match at 2 becomes buffer index 4 for
            // ReplaceRange.
            if (index != -1)
                ReplaceRange(index += startIndex, lfind, r);

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="f">The sequence of characters to be replaced.</param>
    /// <param name="r">The sequence of characters that replaces <paramref name="f"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int ReplaceOf(char[] f, char[] r, int startIndex, int count, Ordinal comp)
    {
        // The section must lie within 0 to _size.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // lfind is set only when count is non-zero.
        int lfind;
        // The pattern must fit within the section for a match to be possible.
        if (count == 0 || count < (lfind = f.Length))
            return -1;

        // The text and f stay pinned through the splice.
        fixed (char* pd = _items, pf = f)
        {
            // First-match search limited to count characters.
            int index = TxtComp.IndexOf(pd + startIndex, count, pf, lfind, false, comp);
            // The match is shifted to a buffer index, then lfind characters there are replaced by
            // r.
            if (index != -1)
                ReplaceRange(index += startIndex, lfind, r);

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="pf">A character pointer to the sequence of characters to be replaced.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="pr">A character pointer to the sequence of characters that replaces <paramref name="pf"/>.</param>
    /// <param name="lr">The length of <paramref name="pr"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr, Ordinal comp)
    {
        // Only an empty text and a pattern longer than the text return early; lf below 1 is passed
        // on.
        if (_size == 0 || _size < lf)
            return -1;

        // Only _items is pinned; pf and pr are the caller's pointers.
        fixed (char* pd = _items)
        {
            // First match of the lf-character pattern over the whole text.
            int index = TxtComp.IndexOf(pd, _size, pf, lf, false, comp);
            // ReplaceRange receives the replacement as pr and lr, so the text changes length by lr
            // - lf.
            if (index != -1)
                ReplaceRange(index, lf, pr, lr);

            // The return value is where the replaced run began.
            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="pf">A character pointer to the sequence of characters to be replaced.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="pr">A character pointer to the sequence of characters that replaces <paramref name="pf"/>.</param>
    /// <param name="lr">The length of <paramref name="pr"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr, int startIndex, Ordinal comp)
    {
        // startIndex must lie within 0 to _size inclusive.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // l0 counts the characters from startIndex to the end.
        int l0 = _size - startIndex;
        // -1 when the tail is empty or shorter than lf.
        if (l0 == 0 || l0 < lf)
            return -1;

        // The pin lasts through the search and the splice.
        fixed (char* pd = _items)
        {
            // For _size 8 and startIndex 5 the search reads pd + 5 for 3 characters.
            int index = TxtComp.IndexOf(pd + startIndex, l0, pf, lf, false, comp);
            // The tail-relative match is shifted by startIndex before ReplaceRange and the return.
            if (index != -1)
                ReplaceRange(index += startIndex, lf, pr, lr);

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of a specified sequence of characters with another sequence.
    /// </summary>
    /// <param name="pf">A character pointer to the sequence of characters to be replaced.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="pr">A character pointer to the sequence of characters that replaces <paramref name="pf"/>.</param>
    /// <param name="lr">The length of <paramref name="pr"/>.</param>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the sequence replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int ReplaceOf(char* pf, int lf, char* pr, int lr, int startIndex, int count, Ordinal comp)
    {
        // Throws when the section reaches outside the text or count is negative.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // An empty section, or one shorter than lf, returns -1.
        if (count == 0 || count < lf)
            return -1;

        // pr is not pinned here; it must stay valid during ReplaceRange.
        fixed (char* pd = _items)
        {
            // First match within the section only.
            int index = TxtComp.IndexOf(pd + startIndex, count, pf, lf, false, comp);
            // The match is moved to a buffer index and its lf characters are swapped for lr
            // characters from pr.
            if (index != -1)
                ReplaceRange(index += startIndex, lf, pr, lr);

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <param name="items">The characters to search for.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    public unsafe int ReplaceOfAny(char rep, Ordinal comp, char[] items)
    {
        // items.Length is read before the size check, so a null items throws
        // NullReferenceException even on an empty text.
        int lfind = items.Length;
        // An empty set or an empty text returns -1.
        if (lfind == 0 || _size == 0)
            return -1;

        // Pins the text and the set; the write goes through pd.
        fixed (char* pd = _items, pf = items)
        {
            // No trailing true, so the earliest position holding any set character is found.
            int index = TxtComp.IndexOfAny(pd, _size, pf, lfind, false, comp);
            // For "a,b;c" with {';', ','} and '|' the first hit is at 1, giving "a|b;c" and
            // returning 1.
            if (index != -1)
                pd[index] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <param name="items">The characters to search for.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int ReplaceOfAny(int startIndex, char rep, Ordinal comp, char[] items)
    {
        // Validated before items is read.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // lfind is the size of the set.
        int lfind = items.Length;
        // An empty set or an empty tail returns -1.
        if (lfind == 0 || startIndex == _size)
            return -1;

        // Pins both arrays for the search and the write.
        fixed (char* pd = _items, pf = items)
        {
            // Forward search over the tail from startIndex.
            int index = TxtComp.IndexOfAny(pd + startIndex, _size - startIndex, pf, lfind, false, comp);
            // The tail index is shifted by startIndex so that the correct slot in _items is
            // overwritten.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <param name="items">The characters to search for.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int ReplaceOfAny(int startIndex, int count, char rep, Ordinal comp, char[] items)
    {
        // The section must fit inside the text.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // The set length is read only once the range has been accepted.
        int lfind = items.Length;
        // An empty set or an empty section returns -1.
        if (lfind == 0 || count == 0)
            return -1;

        // Pins the text and the set.
        fixed (char* pd = _items, pf = items)
        {
            // First match of any set character within count characters from startIndex.
            int index = TxtComp.IndexOfAny(pd + startIndex, count, pf, lfind, false, comp);
            // For "x;y;z" with startIndex 2, count 3 and {';'} the hit at section index 1 becomes
            // buffer index 3 and is replaced.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="pf">A character pointer to the characters to search for.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    public unsafe int ReplaceOfAny(char rep, char* pf, int lf, Ordinal comp)
    {
        // lf below 1 counts as an empty set.
        if (lf < 1 || _size == 0)
            return -1;

        // Only _items is pinned; the set is read through the caller's pointer.
        fixed (char* pd = _items)
        {
            // First-match search over the whole text.
            int index = TxtComp.IndexOfAny(pd, _size, pf, lf, false, comp);
            // The index is already a buffer index because the search started at 0.
            if (index != -1)
                pd[index] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="pf">A character pointer to the characters to search for.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> is outside the current instance.</exception>
    public unsafe int ReplaceOfAny(int startIndex, char rep, char* pf, int lf, Ordinal comp)
    {
        // startIndex outside 0 to _size throws.
        if (startIndex > _size || startIndex < 0)
            throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);

        // An empty set or startIndex at _size returns -1.
        if (lf < 1 || startIndex == _size)
            return -1;

        // The pin covers the search and the write.
        fixed (char* pd = _items)
        {
            // The tail is searched forward: _size 6 and startIndex 4 give pd + 4 and 2 characters.
            int index = TxtComp.IndexOfAny(pd + startIndex, _size - startIndex, pf, lf, false, comp);
            // The tail index is shifted by startIndex before rep is written.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    /// <summary>
    /// Replaces the first occurrence of any of the specified characters with another specified character.
    /// </summary>
    /// <param name="startIndex">The zero-based index of the search.</param>
    /// <param name="count">The length of the section to search.</param>
    /// <param name="rep">The character that replaces the character found.</param>
    /// <param name="pf">A character pointer to the characters to search for.</param>
    /// <param name="lf">The length of <paramref name="pf"/>.</param>
    /// <param name="comp">One of the enumeration values that specifies how the comparison should be treated.</param>
    /// <returns>The zero-based index of the character replaced; otherwise, <c>-1</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="startIndex"/> or <paramref name="count"/> is outside the current instance.</exception>
    public unsafe int ReplaceOfAny(int startIndex, int count, char rep, char* pf, int lf, Ordinal comp)
    {
        // Rejects a negative startIndex or count and any section ending past _size.
        if (startIndex + count > _size || startIndex < 0 || count < 0)
        {
            throw new ArgumentOutOfRangeException($"{nameof(startIndex)},{nameof(count)}", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
        }

        // An empty set or an empty section returns -1.
        if (lf < 1 || count == 0)
            return -1;

        // Only the text is pinned; pf is used as given.
        fixed (char* pd = _items)
        {
            // First match limited to the section.
            int index = TxtComp.IndexOfAny(pd + startIndex, count, pf, lf, false, comp);
            // The section index is shifted to a buffer index, then rep is written there and that
            // index is returned.
            if (index != -1)
                pd[index += startIndex] = rep;

            return index;
        }
    }

    // EndsWith
    /// <summary>
    /// Determines whether the end of this instance matches the specified character substring when compared using the specified comparison option.
    /// </summary>
    /// <param name="array2">The characters to compare.</param>
    /// <param name="comp">One of the enumeration values that determines how this and value are compared.</param>
    /// <returns><c>true</c> if this parameter matches the end of this string; otherwise, <c>false</c>.</returns>
    public unsafe bool EndsWith(char[] array2, Ordinal comp)
    {
        // array2.Length is read first, so a null array throws NullReferenceException.
        int lparam = array2.Length;
        // An array length is never negative, so this branch only runs for an empty array and
        // returns true: every text, even an empty one, ends with the empty sequence.
        if (lparam < 1) return lparam == 0;

        // A sequence longer than the text cannot be its tail; this check also keeps _size - lparam
        // from going negative, so the offset below stays inside the text.
        if (lparam > _size)
            return false;

        // Pins the text and the compared array for the duration of the comparison.
        fixed (char* pd = _items, pf = array2)
        {
            // The comparison starts at _size - lparam: for "report.txt" (_size 10) and ".txt" (4)
            // it begins at index 6. Ordinal.Current and Ordinal.Invariant call TxtComp.EqualNC
            // with Texts.TableCurrent or TableCase.Invariant, and every other Ordinal value goes
            // to Mem.Equal over lparam characters.
            return comp switch
            {
                Ordinal.Current => TxtComp.EqualNC(pd + (_size - lparam), pf, false, lparam, Texts.TableCurrent),
                Ordinal.Invariant => TxtComp.EqualNC(pd + (_size - lparam), pf, false, lparam, TableCase.Invariant),
                _ => Mem.Equal(pd + (_size - lparam), pf, lparam),
            };
        }
    }

    /// <summary>
    /// Determines whether the end of this instance matches the specified character substring when compared using the specified comparison option.
    /// </summary>
    /// <param name="p2">The char pointer string to compare.</param>
    /// <param name="count">The size to compare in <paramref name="p2"/>.</param>
    /// <param name="comp">One of the enumeration values that determines how this and value are compared.</param>
    /// <returns><c>true</c> if this parameter matches the end of this string; otherwise, <c>false</c>.</returns>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="count"/> is less than 0.</exception>
    public unsafe bool EndsWith(char* p2, int count, Ordinal comp)
    {
        // count 0 returns true, just as for an empty array; a negative count is only possible with
        // a pointer and throws through the throw expression.
        if (count < 1)
            return count == 0 ? true : throw new ArgumentOutOfRangeException(nameof(count), count, Lit.Errors.NEGATIVE);

        // A count longer than the text returns false; this also keeps the offset _size - count
        // from going negative.
        if (count > _size)
            return false;

        // Only _items is pinned; p2 must point at count readable characters.
        fixed (char* pd = _items)
        {
            // Same three-way choice as the array overload: with _size 5 and count 2 the last two
            // characters, pd[3] and pd[4], are compared with p2[0] and p2[1].
            return comp switch
            {
                Ordinal.Current => TxtComp.EqualNC(pd + (_size - count), p2, false, count, Texts.TableCurrent),
                Ordinal.Invariant => TxtComp.EqualNC(pd + (_size - count), p2, false, count, TableCase.Invariant),
                _ => Mem.Equal(pd + (_size - count), p2, count),
            };
        }
    }
}
