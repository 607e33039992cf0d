using System;
using System.Collections.Generic;
using System.Globalization;
using LorviTro.Mem;

namespace LorviTro.Txt
{
    /// <summary>
    /// Text helpers shared by the library: the cultures used to format, in-place case changes
    /// through a <see cref="TableCase"/>, splitting, joining and blank normalizing.
    /// </summary>
    public static class Texts
    {
        /// <summary>Culture used to write numbers and dates that must read back the same anywhere.</summary>
        public static CultureInfo CulInfoInvariant { get { return CultureInfo.InvariantCulture; } }

        /// <summary>Culture of the running thread.</summary>
        public static CultureInfo CulInfoCurrent { get { return CultureInfo.CurrentCulture; } }

        /// <summary>
        /// Case table taken by the builders that were not given one. Normal follows the culture
        /// of the running thread.
        /// </summary>
        public static TableCase TableCurrent = TableCase.Normal;

        static TextInfo turkish;

        /// <summary>The case rules of a table; Invariant has none (null).</summary>
        static TextInfo textInfo(TableCase table)
        {
            switch (table)
            {
                case TableCase.Normal: return CultureInfo.CurrentCulture.TextInfo;
                case TableCase.Turkish: return turkish ?? (turkish = CultureInfo.GetCultureInfo("tr-TR").TextInfo);
                default: return null;
            }
        }

        /// <summary>Formats with the invariant culture (library messages).</summary>
        public static string Format(string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        #region Case
        public static unsafe void ToUpper(char* p, int count, TableCase table)
        {
            TextInfo ti = textInfo(table);
            if (ti == null) { ToUpperInvariant(p, count); return; }
            for (int i = 0; i < count; i++) p[i] = ti.ToUpper(p[i]);
        }

        public static unsafe void ToLower(char* p, int count, TableCase table)
        {
            TextInfo ti = textInfo(table);
            if (ti == null) { ToLowerInvariant(p, count); return; }
            for (int i = 0; i < count; i++) p[i] = ti.ToLower(p[i]);
        }

        public static unsafe void ToUpperInvariant(char* p, int count)
        {
            for (int i = 0; i < count; i++) p[i] = char.ToUpperInvariant(p[i]);
        }

        public static unsafe void ToLowerInvariant(char* p, int count)
        {
            for (int i = 0; i < count; i++) p[i] = char.ToLowerInvariant(p[i]);
        }

        /// <summary>Returns str in lower case by the table; null stays null.</summary>
        public static unsafe string ToLower(string str, TableCase table)
        {
            if (string.IsNullOrEmpty(str)) return str;
            string s = Mutables.Create(str, 0, str.Length, 0);
            fixed (char* p = s) ToLower(p, s.Length, table);
            return s;
        }

        /// <summary>
        /// Proper case of every word: the first letter of each word goes to upper case and the
        /// others to lower case.
        /// </summary>
        public static unsafe void ToProper(char* p, int count, TableCase table)
        {
            ToProper(p, count, ParagraphMode.Nothing, true, table);
        }

        /// <summary>
        /// Proper case. With <see cref="ParagraphMode.Nothing"/> every word starts in upper case;
        /// Sentence only the first word after '.', '!' or '?'; SingleLine the first word of each
        /// line; DoubleLine the first word after an empty line. The first word of the text always
        /// starts in upper case. With stopUpLow the other letters go to lower case; without it
        /// they keep their case.
        /// </summary>
        public static unsafe void ToProper(char* p, int count, ParagraphMode mPar, bool stopUpLow, TableCase table)
        {
            TextInfo ti = textInfo(table);
            bool start = true, inWord = false;
            int lines = 0;
            for (int i = 0; i < count; i++)
            {
                char c = p[i];
                if (char.IsLetterOrDigit(c))
                {
                    if (!inWord && (start || mPar == ParagraphMode.Nothing))
                        p[i] = ti == null ? char.ToUpperInvariant(c) : ti.ToUpper(c);
                    else if (stopUpLow)
                        p[i] = ti == null ? char.ToLowerInvariant(c) : ti.ToLower(c);
                    inWord = true;
                    start = false;
                    lines = 0;
                    continue;
                }
                // An apostrophe inside a word does not start a new one ("don't").
                if (inWord && c == '\'' && i + 1 < count && char.IsLetter(p[i + 1])) continue;
                inWord = false;
                switch (mPar)
                {
                    case ParagraphMode.Sentence:
                        if (c == '.' || c == '!' || c == '?') start = true;
                        break;
                    case ParagraphMode.SingleLine:
                        if (c == '\n') start = true;
                        break;
                    case ParagraphMode.DoubleLine:
                        if (c == '\n' && ++lines >= 2) start = true;
                        break;
                }
            }
        }

        /// <summary>Returns str in proper case (see the pointer overload); null stays null.</summary>
        public static unsafe string ToProper(string str, ParagraphMode mPar, bool stopUpLow, TableCase table)
        {
            if (string.IsNullOrEmpty(str)) return str;
            string s = Mutables.Create(str, 0, str.Length, 0);
            fixed (char* p = s) ToProper(p, s.Length, mPar, stopUpLow, table);
            return s;
        }
        #endregion

        #region Split / Join
        /// <summary>
        /// Splits str at any of the separators. trim removes the blanks around each part and
        /// removeEmpty drops the parts left empty. A null or empty str gives no parts.
        /// </summary>
        public static string[] Split(string str, bool trim, bool removeEmpty, params char[] separators)
        {
            if (string.IsNullOrEmpty(str)) return new string[0];
            string[] parts = str.Split(separators);
            if (!trim && !removeEmpty) return parts;
            var list = new List<string>(parts.Length);
            foreach (string part in parts)
            {
                string s = trim ? part.Trim() : part;
                if (!removeEmpty || s.Length != 0) list.Add(s);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Joins the items with the separator. trim removes the blanks around each item and
        /// skipEmpty leaves out null or empty items (after trimming). Null items count as empty.
        /// </summary>
        public static string Join(char separator, bool trim, bool skipEmpty, string[] items)
        {
            if (items == null || items.Length == 0) return Lit.Others.Empty;
            var sb = new System.Text.StringBuilder();
            bool first = true;
            foreach (string item in items)
            {
                string s = item ?? Lit.Others.Empty;
                if (trim) s = s.Trim();
                if (skipEmpty && s.Length == 0) continue;
                if (!first) sb.Append(separator);
                sb.Append(s);
                first = false;
            }
            return sb.ToString();
        }
        #endregion

        #region Normalize
        /// <summary>
        /// Copies count chars from src to dst (which may be the same buffer), writing each run of
        /// blanks as one blank char. Line breaks count as blanks unless keepLineBreaks, and then
        /// they are copied as they are. trimStart and trimEnd drop the runs at the ends. Returns
        /// the number of chars written.
        /// </summary>
        public static unsafe int NormalizeBlanks(char* src, char* dst, int count, bool keepLineBreaks, bool trimStart, bool trimEnd, char blank)
        {
            int n = 0;
            bool pending = false;
            for (int i = 0; i < count; i++)
            {
                char c = src[i];
                if ((char.IsWhiteSpace(c) || c == '\u200B') && !(keepLineBreaks && (c == '\n' || c == '\r')))
                {
                    pending = true;
                    continue;
                }
                if (pending && (n != 0 || !trimStart)) dst[n++] = blank;
                pending = false;
                dst[n++] = c;
            }
            if (pending && !trimEnd && (n != 0 || !trimStart)) dst[n++] = blank;
            return n;
        }

        /// <summary>
        /// Applies the filter and then the case change to str. When nothing changes the same
        /// instance is returned, unless newCopy asks for a new string always.
        /// </summary>
        public static unsafe string NormalizeString(bool newCopy, string str, NormalizeFilter filter, NormalizeCase nCase)
        {
            if (str == null) return null;
            int l = str.Length;
            string s = Mutables.Create(str, 0, l, 0);
            fixed (char* p0 = s)
            {
                char* p = p0;
                bool trimL = (filter & NormalizeFilter.TrimLeft) != 0, trimR = (filter & NormalizeFilter.TrimRight) != 0;
                if ((filter & NormalizeFilter.RemoveQuotes) != 0)
                {
                    var pc = new PChar(p, l, RemoveQuotesMode.RemoveOneNoTrim, trimL, trimR);
                    p = pc.Pointer; l = pc.Length;
                }
                else if (trimL || trimR)
                {
                    var pc = new PChar(p, l, trimL, trimR);
                    p = pc.Pointer; l = pc.Length;
                }
                if (l != 0 && (filter & (NormalizeFilter.RemoveBlanks | NormalizeFilter.FilterNoDigits | NormalizeFilter.FilterNoDigitsHex)) != 0)
                {
                    int n = 0;
                    for (int i = 0; i < l; i++)
                    {
                        char c = p[i];
                        if ((filter & NormalizeFilter.RemoveBlanks) != 0 && char.IsWhiteSpace(c)) continue;
                        if ((filter & NormalizeFilter.FilterNoDigitsHex) != 0)
                        {
                            if (!(c >= '0' && c <= '9' || c >= 'a' && c <= 'f' || c >= 'A' && c <= 'F')) continue;
                        }
                        else if ((filter & NormalizeFilter.FilterNoDigits) != 0 && (c < '0' || c > '9')) continue;
                        p[n++] = c;
                    }
                    l = n;
                }
                if (l != 0 && (filter & NormalizeFilter.NormalizeBlanks) != 0)
                    l = NormalizeBlanks(p, p, l, false, trimL, trimR, ' ');
                switch (nCase)
                {
                    case NormalizeCase.ToUpperCurrent: ToUpper(p, l, TableCurrent); break;
                    case NormalizeCase.ToUpperInvariant: ToUpperInvariant(p, l); break;
                    case NormalizeCase.ToLowerCurrent: ToLower(p, l, TableCurrent); break;
                    case NormalizeCase.ToLowerInvariant: ToLowerInvariant(p, l); break;
                    case NormalizeCase.ToProperCurrent: ToProper(p, l, TableCurrent); break;
                    case NormalizeCase.ToProperInvariant: ToProper(p, l, TableCase.Invariant); break;
                }
                string r = new string(p, 0, l);
                return !newCopy && r == str ? str : r;
            }
        }
        #endregion
    }
}
