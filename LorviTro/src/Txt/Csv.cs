/*
 * Turns a jagged array of string fields into one CSV string in three passes over the rows. The
 * first pass stores each row's field count in an unmanaged int table and counts separators and
 * line ends. The second pass marks, in an unmanaged bool table with one slot per field, which
 * fields get quotes, and adds up the field lengths. The third pass writes into a string created at
 * exactly the counted size. Both tables are indexed the same way in each pass and are disposed
 * before the method returns.
 */
using LorviTro.Col;
using LorviTro.Lit;
using LorviTro.Mem;
using System;

namespace LorviTro.Txt
{
    /// <summary>
    /// Methods to generate CSV files following RCF 4180 standard.
    /// <para>The global class is composed by lot of methods for compatibility with CSV industry standard.
    /// <para>CSV means Comma Separated Values, or better saying, separated values, in this case, because you can choose any character as separator in others.
    /// <para>You can override default settings, but with some restrictions. Ex. you cannot use EOL as quote, or not allowed by standard (exists always rare systems that with a little bit of effort are
    /// usable) as separator.
    /// <para>Also you have the possibility to transform or replace values embedded in quotes that contains EOL sequences, that for most simple CSV parsers is a problem, because RFC 4180 allows any text
    /// embedded in quotes and that cause multilines.
    /// <para>When you have this problem you can just change EOL to `\x0D` or other character that will be well interpreted as value and not as EOL.
    /// <para>For portability CSV files in RFC 4180 standard uses `CR LF` (`\x0D\x0A`) for EOL, but optionally you can use `LF` (`\x0A`), that usually will be well interpreted.
    /// </summary>
    public static class Csv
    {
        /// <summary>
        /// Transforms a `string[..][]` into a CSV `string`.
        /// <para>For now only supported `string` values, so you need to make parsing manually if you need types.
        /// </summary>
        /// <remarks>Optimized method for fast transforming big strings, based mainly in pointers. Fast process but use a lot of memory for special cases.</remarks>
        /// <param name="csv">The `string[..][]` jagged array links with String to parse.</param>
        /// <param name="sep">The character to be used for separator (normally is `,`but really this is a CSV standard of last 40 years but can be any).</param>
        /// <param name="iQuote">The character to use as initial quote in fields with problematic values (normally `"`, double quote).</param>
        /// <param name="fQuote">The character to use as final quote in fields with problematic values (normally `"`, double quote).</param>
        /// <param name="repCrLf">Character for replace eol string for numbers problems (normally `⏎`). If you don't need this just left default.</param>
        /// <param name="commText">If is `true` adds iQuote char en fQuote when encounters emptry string (normally `""` shows an empty cell).</param>
        /// <param name="decimalDot">Use DOT (`.`) or comma for decimal symbol.</param>
        /// <param name="allowBool">`true` for allow `true` or `false` keywords as valid, without need iQuote.</param>
        /// <param name="unix">`true` for use `\n` en Unix style instead of Windows `CR LF`.</param>
        /// <param name="ignoreEmpty">Don't output lines that are a null reference or have no fields.</param>
        /// <exception cref="FormatException">Throws if separator, quotes or replacement character are equal to each other or are EOL characters.</exception>
        public static unsafe string CreateCsv(string[][] csv, char sep, char iQuote, char fQuote, char repCrLf, bool commText,//params...
                                              bool decimalDot, bool allowBool, bool unix, bool ignoreEmpty)
        {
            // With no rows there is nothing to write, so no buffers are allocated and no argument
            // checks run.
            var lines = csv.Length;
            if (lines is 0) return Others.Empty;
            // One int per row (lines × 4 bytes), later read as o0[i]. Only rows with fields are
            // written here, so the later passes rely on a null or empty row's slot reading 0.
            var hc = new Heap(lines << 2, true);
            var o0 = (int*)hc.Pointer;
            int l, i, i2, li, val;
            string[] osc;
            string s;
            // len counts every field across all rows, which sizes the quote-flag table. val counts
            // output characters. l2 is the line-end width: 1 for LF, 2 for CR LF.
            var len = val = 0;
            var l2 = unix ? 1 : 2;
            int o;
            for (i = 0; i < lines; i++)
            {
                osc = csv[i];
                if ((l = osc is null ? 0 : osc.Length) is not 0)
                {
                    o0[i] = l;
                    len += l;
                    // A row of l fields needs l - 1 separators and one line end. Example: 3 fields
                    // with CR LF add 3 + 2 - 1 = 4.
                    val += l + l2 - 1;
                    continue;
                }
                // A null or fieldless row still produces a bare line end unless ignoreEmpty drops
                // it.
                if (!ignoreEmpty) val += l2;
            }
            // Reached when every row is empty and ignoreEmpty is set. The row table is freed and
            // an empty string is returned.
            if (val is 0)
            {
                hc.Dispose();
                return Others.Empty;
            }
            // The separator, both quotes and the line-break replacement must differ from each
            // other and from CR and LF, because the writer below emits them without any escaping.
            if (sep == iQuote || sep == fQuote || sep == repCrLf || iQuote == repCrLf || fQuote == repCrLf || sep == '\r' || sep == '\n'
                || iQuote =='\r' || iQuote == '\n' || fQuote == '\r' || fQuote == '\n' || repCrLf == '\r' || repCrLf == '\n')
                throw new FormatException(Errors.CSV_ITEMS);
            // One flag per field in row-major order. It is indexed by the running counter i2 here
            // and by len in the writing pass, so both passes must visit fields in the same order.
            var hb = new Heap(len, true);
            var b0 = (bool*)hb.Pointer;
            char ch0;
            // len is reused here and is unused in this pass. i2 starts at -1 so that the
            // pre-increment gives the first field index 0.
            len = i2 = -1;
            for (i = 0; i < lines; i++)
            {
                if ((l = o0[i]) is 0) continue;
                osc = csv[i];
                for (li = 0; li < l; li++)
                {
                    i2++;
                    s = osc[li];
                    if ((o = s is null ? 0: s.Length) is not 0)
                    {
                        fixed (char* p2 = s)
                        {
                            // A field gets quotes if it contains the separator, or, with commText,
                            // if Validate.IsNumber rejects it. A field that already starts with
                            // iQuote and ends with fQuote is left as is, unless it is a single
                            // character.
                            if ((Comp.Exist(p2, o, sep) || commText && !Validate.IsNumber(true, p2, o, decimalDot, allowBool)) &&
                                (o is 1 || p2[0] != iQuote || p2[o - 1] != fQuote))
                            {
                                b0[i2] = true;
                                val += 2;
                                for (var q = 0; q < o; q++) if (p2[q] == iQuote || p2[q] == fQuote) val++;
                            }
                        }
                        // Characters are counted at full length here. A CR LF pair inside a field
                        // later collapses to one repCrLf, so the real output can be shorter than
                        // this count.
                        val += o;
                        continue;
                    }
                    // With commText, a null or empty field is written as an empty quote pair, so 2
                    // characters are reserved.
                    if (commText) val += 2;
                }
            }
            var total = val;
            // The result string is allocated at the counted size and filled through a pinned
            // pointer. val becomes the write position.
            var z = Mutables.Create(total);
            fixed (char* pd = z)
            {
                len = -1;
                val = 0;
                for (i = 0; i < lines; i++)
                {
                    // A row with no fields writes nothing here. If it is not skipped, it falls
                    // through to the line end below as a blank line.
                    if ((l = o0[i]) is 0)
                    {
                        if (ignoreEmpty) continue;
                    }
                    else
                    {
                        osc = csv[i];
                        for (li = 0; li < l; li++)
                        {
                            len++;
                            // The separator goes before every field except the first, so a row
                            // never ends with a trailing separator.
                            if (li is not 0) pd[val++] = sep;
                            s = osc[li];
                            if ((o = s is null ? 0 : s.Length) is not 0)
                            {
                                fixed (char* p2 = s)
                                {
                                    // The quote flag set in the counting pass decides whether
                                    // iQuote and fQuote wrap this field.
                                    if (b0[len]) pd[val++] = iQuote;
                                    for (i2 = 0; i2 < o; i2++)
                                    {
                                        switch (ch0 = p2[i2])
                                        {
                                            case '\n':                  //OPTIONAL SINGLE LF
                                                pd[val++] = repCrLf;
                                                break;
                                            // A CR followed by LF is consumed as one line end.
                                            // Example: "x\r\ny" is written as x, repCrLf, y, which
                                            // is 3 characters against 4 counted.
                                            case '\r':                  //CR, or CR LF as a single EOL
                                                pd[val++] = repCrLf;
                                                if (i2 + 1 < o && p2[i2 + 1] == '\n') i2++;
                                                break;
                                            default:                    //OUTPUT ANY CHARACTER
                                                pd[val++] = ch0;
                                                if (b0[len] && (ch0 == iQuote || ch0 == fQuote)) pd[val++] = ch0;
                                                break;
                                        }
                                    }
                                    if (b0[len]) pd[val++] = fQuote;
                                }
                            }
                            else if (commText)
                            {
                                pd[val++] = iQuote;
                                pd[val++] = fQuote;
                            }
                        }
                    }
                    // The Windows line end is written as one int, 0x000A000D. On a little-endian
                    // machine its low half (CR) is stored first and its high half (LF) second.
                    if (unix) pd[val++] = '\n';
                    else
                    {
                        *(int*)(pd + val) = 0x000A000D;
                        val += 2;
                    }
                }
                // When CR LF pairs shrank the output, the int just before the first character is
                // overwritten with val. In the .NET string layout that int is the string's length.
                // Example: rows {"a","b,c"} and an empty row, with CR LF: total = 3 + 2 + 1 + 2 +
                // 3 = 11, matching a,"b,c" CR LF CR LF.
                if (total != val) *((int*)pd - 1) = val;
                hc.Dispose();
                hb.Dispose();
                return z;
            }
        }
    }
}
