/*
 * Extends the character buffer Chars, whose text lives in _items with the first _size slots in
 * use. It adds bulk removal and replacement of substrings, rendering of values in invariant form
 * for append and insert, composite formatting, and decoding or encoding through a CodePage. Value
 * overloads turn their argument into a string and pass it to the string overloads, so the buffer
 * logic stays in one place. Stream and byte inputs are decoded straight into _items: room for an
 * upper bound of characters is made first with EnsureAppend or Reserve, and any unused part is
 * then cut off with RemoveRange or left out by advancing _size only by what was produced.
 * AppendFormat parses its own copy of the format string and appends literal runs and formatted
 * arguments one at a time.
 */
using System;
using System.IO;
using LorviTro.Mem;
using LorviTro.Txt;
using LorviTro.Lit;

namespace LorviTro.Col
{
    public sealed partial class Chars
    {
        /// <summary>
        /// Deletes every occurrence of str inside the range [startIndex, startIndex + count) and
        /// returns how many were removed. TxtComp.Remove compacts the range in place, and the rest
        /// of the buffer is then moved up to close the gap.
        /// </summary>
        public unsafe int RemoveAll(string str, int startIndex, int count, Ordinal comp)
        {
            // The whole range must sit within the first _size characters.
            if (startIndex + count > _size || startIndex < 0 || count < 0)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int more;
            // A range shorter than str cannot hold a match, so nothing is done; more keeps
            // str.Length for the size update below.
            if (count == 0 || count < (more = str.Length))
                return 0;
            fixed (char* itemsPtr = _items, strPtr = str)
            {
                // basePtr is the first character of the range and is passed as both input and
                // output of the search, so kept characters are written back over the same range.
                char* basePtr = itemsPtr + startIndex;
                int outCount;
                int removed = TxtComp.Remove(false, basePtr, basePtr, count, out outCount, strPtr, more, false, comp);
                if (removed != 0)
                {
                    // The tail after the range starts at basePtr + count and is moved down so it
                    // follows directly after the outCount characters the search left in the range.
                    General.Copy(basePtr + count, basePtr + outCount, _size - (startIndex + count));
                    // Each match removed exactly more characters. For example, two matches of a
                    // 3-character str inside a 10-character range shrink _size by 6.
                    _size -= removed * more;
                }
                return removed;
            }
        }
        /// <summary>
        /// Replaces every occurrence of f in the whole buffer with r. An empty r turns into plain
        /// removal, and an empty f or a buffer shorter than f replaces nothing. The work is done by
        /// the pointer overload while both strings are pinned.
        /// </summary>
        public unsafe int ReplaceAll(string f, string r, Ordinal comp)
        {
            int count = r.Length;
            if (count == 0)
                return RemoveAll(f, comp);
            int length = f.Length;
            if (length == 0 || _size < length)
                return 0;
            fixed (char* fp = f, rp = r)
                return ReplaceAll(fp, length, rp, count, comp);
        }
        /// <summary>
        /// Same as the full-range overload, limited to the text from startIndex to the end of the
        /// used part.
        /// </summary>
        public int ReplaceAll(string f, string r, int startIndex, Ordinal comp)
        {
            return ReplaceAll(f, r, startIndex, _size - startIndex, comp);
        }
        /// <summary>
        /// Replaces occurrences of f with r only inside [startIndex, startIndex + count). An empty
        /// r delegates to RemoveAll, which checks the range, and a range shorter than f returns 0
        /// at once.
        /// </summary>
        public unsafe int ReplaceAll(string f, string r, int startIndex, int count, Ordinal comp)
        {
            int length = r.Length;
            if (length == 0)
                return RemoveAll(f, startIndex, count, comp);
            int count2 = f.Length;
            if (count2 == 0 || count < count2)
                return 0;
            fixed (char* fp = f, rp = r)
                return ReplaceAll(fp, count2, rp, length, startIndex, count, comp);
        }
        /// <summary>
        /// Each typed Append renders its value with Texts.CulInfoInvariant, so the text does not
        /// follow the current thread culture. For example, 1.5 is appended as "1.5" whatever the
        /// machine's decimal separator is.
        /// </summary>
        public void Append(bool obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(byte obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(sbyte obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(short obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(ushort obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(int obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(uint obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(long obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(ulong obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(float obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(double obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(decimal obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        public void Append(DateTime obj)
        {
            Append(obj.ToString(Texts.CulInfoInvariant));
        }
        /// <summary>
        /// A null object appends nothing. Other objects use their own parameterless ToString, so a
        /// boxed number does not get the invariant culture that the typed overloads use.
        /// </summary>
        public void Append(object obj)
        {
            if (obj != null)
                Append(obj.ToString());
        }
        /// <summary>
        /// The typed Insert overloads render like Append and place the text at startIndex through
        /// Insert(int, string).
        /// </summary>
        public void Insert(int startIndex, bool obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, byte obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, sbyte obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, short obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, ushort obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, int obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, uint obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, long obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, ulong obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, float obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, double obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, decimal obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void Insert(int startIndex, DateTime obj)
        {
            Insert(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        /// <summary>
        /// A null object inserts nothing; others use their parameterless ToString.
        /// </summary>
        public void Insert(int startIndex, object obj)
        {
            if (obj != null)
                Insert(startIndex, obj.ToString());
        }
        /// <summary>
        /// The AppendLine overloads render the same way and hand the text to AppendLine(string).
        /// </summary>
        public void AppendLine(bool obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(byte obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(sbyte obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(short obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(ushort obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(int obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(uint obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(long obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(ulong obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(float obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(double obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(decimal obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        public void AppendLine(DateTime obj)
        {
            AppendLine(obj.ToString(Texts.CulInfoInvariant));
        }
        /// <summary>
        /// A null object adds nothing at all, not even a line.
        /// </summary>
        public void AppendLine(object obj)
        {
            if (obj != null)
                AppendLine(obj.ToString());
        }
        /// <summary>
        /// The InsertLine overloads render the same way and hand the text to InsertLine(int,
        /// string).
        /// </summary>
        public void InsertLine(int startIndex, bool obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, byte obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, sbyte obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, short obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, ushort obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, int obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, uint obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, long obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, ulong obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, float obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, double obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, decimal obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, DateTime obj)
        {
            InsertLine(startIndex, obj.ToString(Texts.CulInfoInvariant));
        }
        public void InsertLine(int startIndex, object obj)
        {
            if (obj != null)
                InsertLine(startIndex, obj.ToString());
        }
        /// <summary>
        /// Formats with no provider, so no ICustomFormatter is consulted and IFormattable arguments
        /// receive a null provider.
        /// </summary>
        public void AppendFormat(string format, params object[] args)
        {
            AppendFormat(null, format, args);
        }
        /// <summary>
        /// Expands a composite format such as "{0,-5:X}" against args, appending each literal run
        /// and each formatted argument as soon as it is parsed. Doubled braces stand for single
        /// ones. A lone '}' outside a placeholder or a malformed placeholder throws FormatException
        /// with COL_FMT_INV, and an index at or beyond args.Length throws with COL_FMT_RANGE. Text
        /// appended before an exception stays in the buffer.
        /// </summary>
        public unsafe void AppendFormat(IFormatProvider provider, string format, params object[] args)
        {
            // A null or empty format appends nothing, even when args are given.
            int formatLength = (format == null) ? 0 : format.Length;
            if (formatLength == 0)
                return;
            // With null args valLength is 0, so every placeholder fails the index check below.
            int valLength = (args == null) ? 0 : args.Length;
            // Reserves room for at least the literal length before any appending begins.
            EnsureAppend(formatLength);
            char* fmt;
            Heap fmtHeap;
            // The working copy lives on the stack only for formats shorter than 1024 characters
            // and while the address of a local lies above General.MinimumStack. Otherwise a Heap
            // of two bytes per character is used, and every exit path below must dispose it before
            // returning or throwing.
            if ((void*)&formatLength > General.MinimumStack && formatLength < 1024)
            {
                char* stackBuffer = stackalloc char[formatLength];
                fmt = stackBuffer;
                fmtHeap = null;
            }
            else
            {
                fmtHeap = new Heap((formatLength << 1));
                fmt = (char*)fmtHeap.Pointer;
            }
            // A copy is needed because unescaping writes back into fmt; the caller's string is
            // never changed.
            fixed (char* source = format)
                General.Copy(source, fmt, formatLength);
            int i = 0;
            ICustomFormatter formatter = null;
            if (provider != null)
                formatter = (ICustomFormatter)provider.GetFormat(typeof(ICustomFormatter));
            while (true)
            {
                // endLit marks where the current literal run starts and nxtLit where its next
                // unescaped character goes. nxtLit never passes i, so compacting never overwrites
                // input that has not been read yet.
                int endLit = i;
                int nxtLit = i;
                while (i < formatLength)
                {
                    char ch = fmt[i++];
                    // '}}' becomes one '}'; a single '}' outside a placeholder is invalid.
                    if (ch == '}')
                    {
                        if (i < formatLength && fmt[i] == '}')
                            i++;
                        else
                        {
                            if (fmtHeap != null)
                                fmtHeap.Dispose();
                            throw new FormatException(Errors.COL_FMT_INV);
                        }
                    }
                    // '{{' becomes one '{'; a single '{' ends the literal run, with i moved back
                    // onto the brace.
                    if (ch == '{')
                    {
                        if (i < formatLength && fmt[i] == '{')
                            i++;
                        else
                        {
                            i--;
                            break;
                        }
                    }
                    fmt[nxtLit++] = ch;
                }
                // Flushes the compacted literal run. For example, "a{{b" is appended as "a{b".
                if (nxtLit > endLit)
                    Append(fmt + endLit, nxtLit - endLit);
                // Reaching the end of the format in literal text is the only normal exit.
                if (i == formatLength)
                {
                    if (fmtHeap != null)
                        fmtHeap.Dispose();
                    break;
                }
                // Skips the '{'; a placeholder must start with a digit.
                i++;
                if (i == formatLength || fmt[i] < '0' || fmt[i] > '9')
                {
                    if (fmtHeap != null)
                        fmtHeap.Dispose();
                    throw new FormatException(Errors.COL_FMT_INV);
                }
                int index = 0;
                // Reads the decimal argument index: "12}" gives 1, then 12. Reaching the end of
                // the format inside the index throws, because no '}' can follow. The loop stops
                // once index reaches 1000000 so it cannot overflow, and the digit left behind then
                // fails the closing-brace check.
                do
                {
                    index = index * 10 + fmt[i] - '0';
                    i++;
                    if (i == formatLength)
                    {
                        if (fmtHeap != null)
                            fmtHeap.Dispose();
                        throw new FormatException(Errors.COL_FMT_INV);
                    }
                } while (fmt[i] >= '0' && fmt[i] <= '9' && index < 1000000);
                // The index must name an existing argument; the error differs from the syntax
                // errors.
                if (index >= valLength)
                {
                    if (fmtHeap != null)
                        fmtHeap.Dispose();
                    throw new FormatException(Errors.COL_FMT_RANGE);
                }
                char ch2 = fmt[i];
                // Spaces between the index and ',', ':' or '}' are skipped.
                while (i < formatLength && (ch2 = fmt[i]) == ' ')
                    i++;
                bool leftJustify = false;
                int width = 0;
                // An alignment follows the comma: optional spaces, an optional '-' for left
                // justification, then at least one digit. The width is capped at 1000000 in the
                // same way as the index.
                if (ch2 == ',')
                {
                    i++;
                    while (i < formatLength && fmt[i] == ' ')
                        i++;
                    if (i == formatLength)
                    {
                        if (fmtHeap != null)
                            fmtHeap.Dispose();
                        throw new FormatException(Errors.COL_FMT_INV);
                    }
                    ch2 = fmt[i];
                    if (ch2 == '-')
                    {
                        leftJustify = true;
                        i++;
                        if (i == formatLength)
                        {
                            if (fmtHeap != null)
                                fmtHeap.Dispose();
                            throw new FormatException(Errors.COL_FMT_INV);
                        }
                        ch2 = fmt[i];
                    }
                    if (ch2 < '0' || ch2 > '9')
                    {
                        if (fmtHeap != null)
                            fmtHeap.Dispose();
                        throw new FormatException(Errors.COL_FMT_INV);
                    }
                    do
                    {
                        width = width * 10 + fmt[i] - '0';
                        i++;
                        if (i == formatLength)
                        {
                            if (fmtHeap != null)
                                fmtHeap.Dispose();
                            throw new FormatException(Errors.COL_FMT_INV);
                        }
                        ch2 = fmt[i];
                        if (ch2 < '0' || ch2 > '9')
                            break;
                    } while (width < 1000000);
                }
                // Spaces after the alignment are skipped as well.
                while (i < formatLength && (ch2 = fmt[i]) == ' ')
                    i++;
                object obj = args[index];
                string format2 = null;
                // The format string runs from after ':' to the next single '}'. Here a lone '{'
                // throws and a lone '}' ends the string, while doubled braces become single
                // characters in format2.
                if (ch2 == ':')
                {
                    i++;
                    endLit = i;
                    nxtLit = i;
                    while (true)
                    {
                        if (i == formatLength)
                        {
                            if (fmtHeap != null)
                                fmtHeap.Dispose();
                            throw new FormatException(Errors.COL_FMT_INV);
                        }
                        ch2 = fmt[i];
                        i++;
                        if (ch2 == '{')
                        {
                            if (i < formatLength && fmt[i] == '{')
                                i++;
                            else
                            {
                                if (fmtHeap != null)
                                    fmtHeap.Dispose();
                                throw new FormatException(Errors.COL_FMT_INV);
                            }
                        }
                        else if (ch2 == '}')
                        {
                            if (i < formatLength && fmt[i] == '}')
                                i++;
                            else
                            {
                                i--;
                                break;
                            }
                        }
                        fmt[nxtLit++] = ch2;
                    }
                    // An empty format string after ':' leaves format2 null.
                    if (nxtLit > endLit)
                        format2 = Mutables.Create(fmt + endLit, nxtLit - endLit);
                }
                // Whatever came before, the placeholder must now end in '}'.
                if (ch2 != '}')
                {
                    if (fmtHeap != null)
                        fmtHeap.Dispose();
                    throw new FormatException(Errors.COL_FMT_INV);
                }
                i++;
                string s = null;
                // The provider's ICustomFormatter gets the first try. A null result falls through
                // to IFormattable.ToString with format2 and the provider, then to plain ToString.
                // A null argument or a null string becomes Others.Empty.
                if (formatter != null)
                    s = formatter.Format(format2, obj, provider);
                if (s == null)
                {
                    if (obj is IFormattable)
                        s = ((IFormattable)obj).ToString(format2, provider);
                    else
                        if (obj != null)
                            s = obj.ToString();
                    if (s == null)
                        s = Others.Empty;
                }
                // padding counts the spaces needed to reach width, and a value wider than width is
                // never cut. For example, "{0,4}" with "ab" appends two spaces then "ab", and
                // "{0,-4}" appends "ab" then two spaces.
                int padding = width - s.Length;
                if (!leftJustify && padding > 0)
                    Append(' ', padding);
                Append(s);
                if (leftJustify && padding > 0)
                    Append(' ', padding);
            }
        }
        /// <summary>
        /// Decodes up to maxCount characters from stream straight into the free space after the
        /// text and returns how many were added. With detectSign, the code page is replaced before
        /// reading by one built from the stream and the passed code page. CalcStreamRead may lower
        /// maxCount; when it becomes 0 nothing is read, and the stream is closed only if close is
        /// set.
        /// </summary>
        public unsafe int Append(Stream stream, int maxCount, bool close, CodePage codePage, bool detectSign)
        {
            if (detectSign)
                codePage = new CodePage(stream, false, codePage);
            codePage.CalcStreamRead(stream, ref maxCount);
            if (maxCount != 0)
            {
                // Room for the bound is ensured first. _size then grows only by the count
                // StreamRead returns, so unused reserved slots stay outside the text.
                EnsureAppend(maxCount);
                fixed (char* buffPtr = _items)
                    maxCount = codePage.StreamRead(stream, close, buffPtr + _size, maxCount);
                _size += maxCount;
            }
            else
                if (close)
                    stream.Close();
            return maxCount;
        }
        /// <summary>
        /// Reads like Append, but into a gap opened at startIndex; inserting at the end is handed
        /// to Append.
        /// </summary>
        public unsafe int Insert(int startIndex, Stream stream, int maxCount, bool close, CodePage codePage, bool detectSign)
        {
            if (startIndex == _size)
                return Append(stream, maxCount, close, codePage, detectSign);
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (detectSign)
                codePage = new CodePage(stream, false, codePage);
            codePage.CalcStreamRead(stream, ref maxCount);
            if (maxCount != 0)
            {
                // Reserve opens maxCount slots at startIndex. If the stream yields fewer
                // characters, the unused part of the gap is removed again so the following text
                // closes up. For example, a 10-slot gap filled with 7 characters loses its last 3
                // slots.
                Reserve(startIndex, maxCount);
                int sizeOut;
                fixed (char* buffPtr = _items)
                    sizeOut = codePage.StreamRead(stream, close, buffPtr + startIndex, maxCount);
                if (sizeOut != maxCount)
                {
                    RemoveRange(startIndex + sizeOut, maxCount - sizeOut);
                    return sizeOut;
                }
            }
            else
                if (close)
                    stream.Close();
            return maxCount;
        }
        /// <summary>
        /// Drops everything from startIndex to the end and appends the decoded stream in its place;
        /// a startIndex equal to _size simply appends.
        /// </summary>
        public int ReplaceRange(int startIndex, Stream stream, int maxLR, bool close, CodePage codePage, bool detectSign)
        {
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
            return Append(stream, maxLR, close, codePage, detectSign);
        }
        /// <summary>
        /// Replaces the count characters at startIndex with up to maxLR decoded characters. A count
        /// of 0 becomes an Insert, and a range ending exactly at the end of the text becomes the
        /// truncate-and-append variant.
        /// </summary>
        public unsafe int ReplaceRange(int startIndex, int count, Stream stream, int maxLR, bool close, CodePage codePage, bool detectSign)
        {
            if (count < 1)
            {
                if (count == 0)
                    return Insert(startIndex, stream, maxLR, close, codePage, detectSign);
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            int overIndex = startIndex + count;
            if (overIndex >= _size)
            {
                if (overIndex == _size)
                    return ReplaceRange(startIndex, stream, maxLR, close, codePage, detectSign);
                else
                    throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
            }
            if (detectSign)
                codePage = new CodePage(stream, false, codePage);
            codePage.CalcStreamRead(stream, ref maxLR);
            // When the bound fits in the old range, characters are decoded over it and the
            // leftover old characters are removed. If nothing can be read, the whole range is
            // removed and 0 is returned.
            if (maxLR <= count)
            {
                if (maxLR != 0)
                {
                    fixed (char* buffPtr = _items)
                        maxLR = codePage.StreamRead(stream, close, buffPtr + startIndex, maxLR);
                }
                else
                    if (close)
                        stream.Close();
                if (maxLR < count)
                    RemoveRange(startIndex + maxLR, count - maxLR);
                return maxLR;
            }
            // Otherwise a gap is added after the range, so range plus gap holds maxLR slots. For
            // example, count 3 and maxLR 5 reserve 2 slots, and a read of 4 then removes 1 slot.
            Reserve(startIndex + count, maxLR - count);
            int read;
            fixed (char* buffPtr = _items)
                read = codePage.StreamRead(stream, close, buffPtr + startIndex, maxLR);
            if (read != maxLR)
                RemoveRange(startIndex + read, maxLR - read);
            return read;
        }
        /// <summary>
        /// Encodes the whole text into stream with codePage and returns the value StreamWrite
        /// reports. Empty text writes nothing and only closes the stream when close is set.
        /// </summary>
        public unsafe int StreamWrite(Stream stream, bool close, CodePage codePage, bool noBestFitChar, bool signCP)
        {
            int sizeOut = _size;
            if (sizeOut != 0)
            {
                fixed (char* buffPtr = _items)
                    sizeOut = codePage.StreamWrite(stream, signCP, false, close, buffPtr, sizeOut, noBestFitChar);
            }
            else
                if (close)
                stream.Close();
            return sizeOut;
        }
        /// <summary>
        /// Encodes only [startIndex, startIndex + count), after checking that the range lies inside
        /// the text. The close flag is honoured here even when the range is empty.
        /// </summary>
        public unsafe int StreamWrite(Stream stream, int startIndex, int count, bool close, CodePage codePage, bool noBestFitChar, bool signCP)
        {
            if (startIndex < 0 || count < 0 || (startIndex + count) > _size)
                throw new ArgumentOutOfRangeException("startIndex,count", Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            if (count != 0)
            {
                fixed (char* buffPtr = _items)
                    count = codePage.StreamWrite(stream, signCP, false, close, buffPtr + startIndex, count, noBestFitChar);
            }
            if (close)
                stream.Close();
            return count;
        }
        /// <summary>
        /// Prepares a byte input for decoding. With detectSign it builds a code page from the bytes
        /// and skips the leading bytes that construction reports in charsCount. It then sets
        /// charsCount to CalcMaxChars of what remains, and updates bytes, bytesCount and codePage
        /// for the caller. It returns false when nothing is left to decode, either because
        /// detection took every byte or because the character count is 0.
        /// </summary>
        static unsafe bool getchcount(out int charsCount, ref byte* bytes, ref int bytesCount, ref CodePage codePage, bool detectSign)
        {
            if (detectSign)
            {
                codePage = new CodePage(bytes, bytesCount, codePage, out charsCount);
                if (charsCount != 0)
                {
                    if (charsCount == bytesCount)
                        return false;
                    bytes = bytes + charsCount;
                    bytesCount = (bytesCount - charsCount);
                }
            }
            charsCount = codePage.CalcMaxChars(bytesCount);
            if (charsCount == 0)
                return false;
            return true;
        }
        /// <summary>
        /// Decodes bytes after the current text. Room for the computed count is ensured, and _size
        /// grows only by what BytesToChars produced.
        /// </summary>
        public unsafe int Append(byte* bytes, int bytesCount, CodePage codePage, bool detectSign)
        {
            int charCount;
            if (!getchcount(out charCount, ref bytes, ref bytesCount, ref codePage, detectSign))
                return 0;
            EnsureAppend(charCount);
            fixed (char* buffPtr = _items)
                charCount = codePage.BytesToChars(bytes, bytesCount, buffPtr + _size, charCount, false);
            _size += charCount;
            return charCount;
        }
        /// <summary>
        /// Decodes into a gap of charCount slots at startIndex. bytesCount is reused to hold the
        /// number of characters produced, and any unused tail of the gap is removed.
        /// </summary>
        public unsafe int Insert(int startIndex, byte* bytes, int bytesCount, CodePage codePage, bool detectSign)
        {
            if (startIndex == _size)
                return Append(bytes, bytesCount, codePage, detectSign);
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            int charCount;
            if (!getchcount(out charCount, ref bytes, ref bytesCount, ref codePage, detectSign))
                return 0;
            Reserve(startIndex, charCount);
            fixed (char* buffPtr = _items)
                bytesCount = codePage.BytesToChars(bytes, bytesCount, buffPtr + startIndex, charCount, false);
            if (bytesCount != charCount)
                RemoveRange(startIndex + bytesCount, charCount - bytesCount);
            return bytesCount;
        }
        /// <summary>
        /// Truncates the text at startIndex and appends the decoded bytes.
        /// </summary>
        public unsafe int ReplaceRange(int startIndex, byte* bytes, int bytesCount, CodePage codePage, bool detectSign)
        {
            if (startIndex < 0 || startIndex > _size)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE_OR_SUPERIOR_ARRAY);
            _size = startIndex;
            return Append(bytes, bytesCount, codePage, detectSign);
        }
        /// <summary>
        /// Byte counterpart of the stream ReplaceRange, with the same rules for count and for a
        /// range that ends at the text's end.
        /// </summary>
        public unsafe int ReplaceRange(int startIndex, int count, byte* bytes, int bytesCount, CodePage codePage, bool detectSign)
        {
            if (count < 1)
            {
                if (count == 0)
                    return Insert(startIndex, bytes, bytesCount, codePage, detectSign);
                throw new ArgumentOutOfRangeException("count", count, Errors.NEGATIVE);
            }
            if (startIndex < 0)
                throw new ArgumentOutOfRangeException("startIndex", startIndex, Errors.NEGATIVE);
            int overIndex = startIndex + count;
            if (overIndex >= _size)
            {
                if (overIndex == _size)
                    return ReplaceRange(startIndex, bytes, bytesCount, codePage, detectSign);
                else
                    throw new ArgumentOutOfRangeException("startIndex,count", Errors.SUPERIOR_ARRAY);
            }
            int charCount;
            if (!getchcount(out charCount, ref bytes, ref bytesCount, ref codePage, detectSign))
            {
                // Nothing is decodable, so the range is simply deleted.
                RemoveRange(startIndex, count);
                return 0;
            }
            // The character count fits the range: decode over it and drop the leftover old
            // characters.
            if (charCount <= count)
            {
                fixed (char* buffPtr = _items)
                    charCount = codePage.BytesToChars(bytes, bytesCount, buffPtr + startIndex, charCount, false);
                if (charCount < count)
                    RemoveRange(startIndex + charCount, count - charCount);
                return charCount;
            }
            // The character count is larger than the range: widen it with a gap of charCount -
            // count, decode, and cut any unused slots.
            Reserve(startIndex + count, charCount - count);
            fixed (char* buffPtr = _items)
                count = codePage.BytesToChars(bytes, bytesCount, buffPtr + startIndex, charCount, false);
            if (count != charCount)
                RemoveRange(startIndex + count, charCount - count);
            return count;
        }
    }
}
