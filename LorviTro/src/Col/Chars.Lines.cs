/*
 * Edits the character buffer of Chars in place: it removes quotes, appends or inserts a run of
 * characters followed by a line break, converts case over the whole buffer or a range, replaces
 * blanks, and word-wraps text. Every method that writes a line reads the Unix property to pick the
 * break: CarriageReturn plus LineFeed when it is false, a lone LineFeed when it is true. Space is
 * therefore reserved for one or two extra chars. The pointer overloads do the writing; the array
 * overloads validate, pin with fixed and forward, or write only the break when the count is zero.
 * The private wrap routine emits its lines through Append and AppendLine, so its output lands at
 * the end of this same buffer.
 */
using System;
using LorviTro.Mem;
using LorviTro.Txt;

namespace LorviTro.Col
{
    public sealed partial class Chars
    {
        /// <summary>
        /// PChar works out the span to keep (Pointer, Length) over the pinned buffer from the mode
        /// and the two trim flags. The buffer is then shifted and shortened to that span without
        /// reallocating.
        /// </summary>
        public unsafe void RemoveQuotes(RemoveQuotesMode mode, Boolean afterTrimL, Boolean afterTrimR)
        {
            // An empty buffer is left alone, so PChar is never built over zero chars.
            if (_size == 0) return;
            fixed (char* p = _items)
            {
                PChar pc = new PChar(p, _size, mode, afterTrimL, afterTrimR);
                // An unchanged length means nothing was removed, and the buffer stays as it is.
                if (pc.Length == _size) return;
                // The kept span may start after index 0, so it is moved to the front. With a zero
                // length nothing is copied and the buffer just becomes empty.
                if (pc.Length != 0 && pc.Pointer != p) General.Copy(pc.Pointer, p, pc.Length);
                _size = pc.Length;
            }
        }

        public void AppendLine()
        {
            if (!Unix)
            {
                AppendItems(LineBreak.CarriageReturn,
                            LineBreak.LineFeed);
                return;
            }
            Append(LineBreak.LineFeed);
        }
        /// <summary>
        /// Appends item and the break in one AppendItems call.
        /// </summary>
        public void AppendLine(char item)
        {
            if (!Unix)
            {
                AppendItems(item,
                            LineBreak.CarriageReturn,
                            LineBreak.LineFeed);
                return;
            }
            AppendItems(item,
                        LineBreak.LineFeed);
        }
        /// <summary>
        /// Appends count copies of item and then the break. Count 0 and count 1 reuse the simpler
        /// overloads, and a negative count throws ArgumentOutOfRangeException. From 2 upward, room
        /// is reserved once and the chars are written straight into the pinned array.
        /// </summary>
        public unsafe void AppendLine(char item, Int32 count)
        {
            if (count < 2)
            {
                if (count == 1) AppendLine(item);
                else if (count == 0) AppendLine();
                else throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                return;
            }
            // Unix is read once so that the space reserved and the break written below come from
            // the same value.
            Boolean unix = Unix;
            // Reserves the run plus one or two break chars. For example, count 5 on the non-Unix
            // path needs 7 slots past _size.
            EnsureAppend((unix ? 1 : 2) + count);
            fixed (char* p = _items)
            {
                // Fill starts at p + _size, the first free slot, and _size moves past the run
                // before the break is written after it.
                General.Fill(p + _size, count, item);
                _size += count;
                // On the non-Unix path the two break chars are written as one 32-bit store at the
                // new end, and _size then advances by 2. The else branch writes a single LineFeed.
                if (!unix)
                {
                    *(Int32*)(p + _size) = 655373;
                    _size += 2;
                }
                else p[_size++] = LineBreak.LineFeed;
            }
        }
        /// <summary>
        /// An empty array appends only the break; otherwise the whole array is pinned and handed to
        /// the pointer overload.
        /// </summary>
        public unsafe void AppendLine(char[] arr)
        {
            Int32 l = arr.Length;
            if (l != 0)
            {
                fixed (char* p = arr) AppendLine(p, l);
                return;
            }
            AppendLine();
        }
        /// <summary>
        /// Only a count larger than arr.Length is rejected here; a negative count reaches the
        /// pointer overload, which throws.
        /// </summary>
        public unsafe void AppendLine(char[] arr, Int32 count)
        {
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
            if (count != 0)
            {
                fixed (char* p = arr) AppendLine(p, count);
                return;
            }
            AppendLine();
        }
        /// <summary>
        /// Rejects a negative arrIndex or a range that runs past the end of arr. For example, an
        /// array of length 6 with arrIndex 4 and count 3 throws, because 4 + 3 &gt; 6.
        /// </summary>
        public unsafe void AppendLine(char[] arr, Int32 arrIndex, Int32 count)
        {
            if (arrIndex < 0 || arr.Length < (arrIndex + count)) throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
            {
                fixed (char* p = arr) AppendLine(p + arrIndex, count);
                return;
            }
            AppendLine();
        }
        /// <summary>
        /// Core append: copies count chars from arr and then adds the break. Count 0 and count 1 go
        /// to AppendLine() and AppendLine(char), and a negative count throws. Only the count is
        /// checked, so arr must point to at least count readable chars.
        /// </summary>
        public unsafe void AppendLine(char* arr, Int32 count)
        {
            if (count < 2)
            {
                if (count == 1) AppendLine(*arr);
                else if (count == 0) AppendLine();
                else throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                return;
            }
            Boolean unix = Unix;
            EnsureAppend(count + (unix ? 1 : 2));
            fixed (char* p = _items)
            {
                // The copy goes to the first free slot, which EnsureAppend sized for count plus
                // the break chars.
                General.Copy(arr, p + _size, count);
                _size += count;
                if (!unix)
                {
                    *(Int32*)(p + _size) = 655373;
                    _size += 2;
                }
                else p[_size++] = LineBreak.LineFeed;
            }
        }

        /// <summary>
        /// Inserts a break alone at startIndex, which pushes the chars after it to the right.
        /// </summary>
        public void InsertLine(Int32 startIndex)
        {
            if (!Unix)
            {
                InsertItems(startIndex, LineBreak.CarriageReturn,
                                        LineBreak.LineFeed);
                return;
            }
            Insert(startIndex, LineBreak.LineFeed);
        }
        /// <summary>
        /// Inserts item followed by the break at startIndex.
        /// </summary>
        public void InsertLine(Int32 startIndex, char item)
        {
            if (!Unix)
            {
                InsertItems(startIndex, item,
                                        LineBreak.CarriageReturn,
                                        LineBreak.LineFeed);
                return;
            }
            InsertItems(startIndex, item,
                                    LineBreak.LineFeed);
        }
        /// <summary>
        /// Inserts count copies of item and a break at startIndex. Counts below 2 go to the simpler
        /// overloads, and a negative count throws. Reserve opens the gap first; then Set writes the
        /// run, and SetItems or Set writes the break right after it, at startIndex + count.
        /// </summary>
        public void InsertLine(Int32 startIndex, char item, Int32 count)
        {
            if (count < 2)
            {
                if (count == 1) InsertLine(startIndex, item);
                else if (count == 0) InsertLine(startIndex);
                else throw new ArgumentOutOfRangeException("count", count, Lit.Errors.NEGATIVE);
                return;
            }
            if (!Unix)
            {
                // The gap is the run plus two break chars. For example, startIndex 3 with count 4
                // fills positions 3 to 6 with item and puts the break at 7 and 8.
                Reserve(startIndex, count + 2);
                Set(startIndex, item, count);
                SetItems(startIndex + count, LineBreak.CarriageReturn,
                                             LineBreak.LineFeed);
                return;
            }
            Reserve(startIndex, count + 1);
            Set(startIndex, item, count);
            Set(startIndex + count, LineBreak.LineFeed);
        }
        /// <summary>
        /// An empty array inserts only the break.
        /// </summary>
        public unsafe void InsertLine(Int32 startIndex, char[] arr)
        {
            Int32 l = arr.Length;
            if (l != 0)
            {
                fixed (char* p = arr) InsertLine(startIndex, p, l);
                return;
            }
            InsertLine(startIndex);
        }
        /// <summary>
        /// As in the matching AppendLine overload, only a count beyond arr.Length is checked here.
        /// </summary>
        public unsafe void InsertLine(Int32 startIndex, char[] arr, Int32 count)
        {
            if (arr.Length < count) throw new ArgumentOutOfRangeException("count", count, Lit.Errors.SUPERIOR_ARRAY);
            if (count != 0)
            {
                fixed (char* p = arr) InsertLine(startIndex, p, count);
                return;
            }
            InsertLine(startIndex);
        }
        /// <summary>
        /// arrIndex is an offset into arr and startIndex is a position in this buffer; the pointer
        /// passed on is already advanced by arrIndex.
        /// </summary>
        public unsafe void InsertLine(Int32 startIndex, char[] arr, Int32 arrIndex, Int32 count)
        {
            if (arrIndex < 0 || arr.Length < (arrIndex + count)) throw new ArgumentOutOfRangeException("arrIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
            {
                fixed (char* p = arr) InsertLine(startIndex, p + arrIndex, count);
                return;
            }
            InsertLine(startIndex);
        }
        /// <summary>
        /// Core insert from a pointer. Reserve opens count plus the break width at startIndex, and
        /// those slots are then overwritten, so the old chars after startIndex end up after the
        /// break. Unlike the pointer overload of AppendLine, it has no separate path for counts
        /// below 2.
        /// </summary>
        public unsafe void InsertLine(Int32 startIndex, char* arr, Int32 count)
        {
            if (!Unix)
            {
                Reserve(startIndex, count + 2);
                Set(startIndex, arr, count);
                SetItems(startIndex + count, LineBreak.CarriageReturn,
                                             LineBreak.LineFeed);
                return;
            }
            Reserve(startIndex, count + 1);
            Set(startIndex, arr, count);
            Set(startIndex + count, LineBreak.LineFeed);
        }

        /// <summary>
        /// Converts every char in place through TableCase; an empty buffer returns before pinning.
        /// </summary>
        public unsafe void ToUpper()
        {
            if (_size == 0) return;
            fixed (char* p = _items) Txt.Texts.ToUpper(p, _size, TableCase);
        }
        /// <summary>
        /// Throws when startIndex or count is negative or when startIndex + count passes _size. For
        /// example, with _size 10, startIndex 8 and count 3 throws. A zero count does nothing.
        /// </summary>
        public unsafe void ToUpper(Int32 startIndex, Int32 count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* p = _items) Txt.Texts.ToUpper(p + startIndex, count, TableCase);
        }
        /// <summary>
        /// The invariant form passes no case table to Texts.
        /// </summary>
        public unsafe void ToUpperInvariant()
        {
            if (_size == 0) return;
            fixed (char* p = _items) Txt.Texts.ToUpperInvariant(p, _size);
        }
        public unsafe void ToUpperInvariant(Int32 startIndex, Int32 count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* p = _items) Txt.Texts.ToUpperInvariant(p + startIndex, count);
        }
        /// <summary>
        /// Lowercase counterpart of ToUpper, also using TableCase.
        /// </summary>
        public unsafe void ToLower()
        {
            if (_size == 0) return;
            fixed (char* p = _items) Txt.Texts.ToLower(p, _size, TableCase);
        }
        public unsafe void ToLower(Int32 startIndex, Int32 count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* p = _items) Txt.Texts.ToLower(p + startIndex, count, TableCase);
        }
        public unsafe void ToLowerInvariant()
        {
            if (_size == 0) return;
            fixed (char* p = _items) Txt.Texts.ToLowerInvariant(p, _size);
        }
        public unsafe void ToLowerInvariant(Int32 startIndex, Int32 count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* p = _items) Txt.Texts.ToLowerInvariant(p + startIndex, count);
        }
        /// <summary>
        /// Converts the whole buffer to proper case through TableCase.
        /// </summary>
        public unsafe void ToProper()
        {
            if (_size == 0) return;
            fixed (char* p = _items) Txt.Texts.ToProper(p, _size, TableCase);
        }
        public unsafe void ToProper(Int32 startIndex, Int32 count)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* p = _items) Txt.Texts.ToProper(p + startIndex, count, TableCase);
        }
        /// <summary>
        /// mPar and stopUpLow are passed unchanged to Texts.ToProper together with TableCase.
        /// </summary>
        public unsafe void ToProper(ParagraphMode mPar, Boolean stopUpLow)
        {
            if (_size == 0) return;
            fixed (char* p = _items) Txt.Texts.ToProper(p, _size, mPar, stopUpLow, TableCase);
        }
        public unsafe void ToProper(Int32 startIndex, Int32 count, ParagraphMode mPar, Boolean stopUpLow)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size) throw new ArgumentOutOfRangeException("startIndex,count", Lit.Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count == 0) return;
            fixed (char* p = _items) Txt.Texts.ToProper(p + startIndex, count, mPar, stopUpLow, TableCase);
        }
        /// <summary>
        /// TxtComp.ReplaceBlanks rewrites blanks over the whole buffer as a plain space; which
        /// chars count as blanks is decided there.
        /// </summary>
        public unsafe void BlankToSpace()
        {
            if (_size == 0) return;
            fixed (char* p = _items) Txt.TxtComp.ReplaceBlanks(p, _size, ' ');
        }

        /// <summary>
        /// Word-wraps the l chars at pc and appends the resulting lines to this buffer. The first
        /// pText chars of pc form a prefix that is repeated on every output line, after the li
        /// chars at pi when li is not 0. Each pass scans backward from wrap - 1 down to medioWrap
        /// for a space or separator char to break on. The routine writes into the source text while
        /// compacting it, so pc must be writable.
        /// </summary>
        private unsafe void wrap(char* pc, Int32 l, Int32 medioWrap, Int32 wrap, Int32 pText, char* pi, Int32 li)
        {
            PChar sub_pc, pt;
            Int32 i;
            Boolean found;
            char* pt2;
            // l, wrap and medioWrap are rebased past the prefix, so every index after this is
            // relative to pt2. For example, pText 4 with wrap 40 gives 36.
            if (pText != 0)
            {
                pt2 = pc + pText;
                l -= pText;
                wrap -= pText;
                medioWrap -= pText;
            }
            else pt2 = pc;
            // A hard break keeps wrap - 2 chars and adds " -", so the line stays wrap chars wide.
            // For example, wrap 10 gives 8 text chars plus 2.
            Int32 wrap2 = wrap - 2;
            do
            {
                i = wrap;
                found = false;
                // The pre-decrement starts the scan at wrap - 1. The loop stops at the first break
                // char found, or when i drops below medioWrap.
                while (!found && --i >= medioWrap)
                {
                    // The listed tab, space and Unicode space and separator code points are the
                    // only chars that end the scan.
                    switch (pt2[i])
                    {
                        case ' ':
                        case '\t':
                        case '\u0085':
                        case '\u00a0':
                        case '\u1680':
                        case '\u2000':
                        case '\u2001':
                        case '\u2002':
                        case '\u2003':
                        case '\u2004':
                        case '\u2005':
                        case '\u2006':
                        case '\u2007':
                        case '\u2008':
                        case '\u2009':
                        case '\u200a':
                        case '\u200b':
                        case '\u2028':
                        case '\u2029':
                        case '\u202f':
                        case '\u3000':
                            found = true;
                            break;
                    }
                }
                // When no break char lies between medioWrap and wrap, the line is cut hard after
                // wrap2 chars and ends with " -" and a break. The source then advances by wrap2.
                if (i < medioWrap)
                {
                    if (li != 0) Append(pi, li);
                    if (pText != 0) Append(pc, pText);
                    Append(pt2, wrap2);
                    if (!Unix) AppendItems(' ', '-', LineBreak.CarriageReturn, LineBreak.LineFeed);
                    else AppendItems(' ', '-', LineBreak.LineFeed);
                    l -= wrap2;
                    pt2 += wrap2;
                }
                else
                {
                    // sub_pc covers the i chars before the break char, as PChar reduces them with
                    // these flags.
                    sub_pc = new PChar(pt2, i, false, true);
                    // A kept span shorter than medioWrap is not emitted yet. A space is written
                    // after it, the text past the break char is moved up to join it, and l becomes
                    // the compacted length. The next pass then searches again from the same start.
                    if (sub_pc.Length < medioWrap)
                    {
                        pt2[sub_pc.Length++] = ' ';
                        i++;
                        // The flag is true only when the break char was found at wrap - 2, since i
                        // now points one past it.
                        pt = new PChar(pt2 + i, l - (i), i == wrap - 1, false);
                        General.Copy(pt.Pointer, pt2 + sub_pc.Length, pt.Length);
                        l = pt.Length + sub_pc.Length;
                    }
                    else
                    {
                        // Otherwise the prefixes and the kept span are emitted as one line.
                        if (li != 0) Append(pi, li);
                        if (pText != 0) Append(pc, pText);
                        AppendLine(sub_pc.Pointer, sub_pc.Length);
                        // ++i turns the break index into the number of chars consumed, including
                        // the break char, which is not output. For example, a break at 30 consumes
                        // 31 chars.
                        pt2 += ++i;
                        l -= i;
                    }
                }
            }
            while (l > wrap);
            // What remains after the loop, at most wrap chars, becomes the last line with the same
            // prefixes; an empty remainder writes nothing.
            if (l != 0)
            {
                if (li != 0) Append(pi, li);
                if (pText != 0) Append(pc, pText);
                AppendLine(pt2, l);
            }
        }
    }
}
