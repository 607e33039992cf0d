using System;
using System.Globalization;

namespace LorviTro.Txt
{
    /// <summary>
    /// Reads numbers from text. The static helpers read plain forms; an instance reads a text once
    /// by a <see cref="NumericMode"/>, a <see cref="NumericDecimal"/> mark rule and the
    /// <see cref="NumericAccept"/> extra chars, and then hands the value to ReplaceIfRange.
    /// </summary>
    public struct StrToNum
    {
        /// <summary>
        /// Reads l decimal digits at p. Returns -1 when l is not positive, a char is not a digit,
        /// or the value is outside min..max.
        /// </summary>
        public static unsafe int StrToPositiveInt(char* p, int l, int min, int max)
        {
            if (l < 1) return -1;
            long v = 0;
            for (int i = 0; i < l; i++)
            {
                int d = p[i] - '0';
                if (d < 0 || d > 9) return -1;
                v = v * 10 + d;
                if (v > int.MaxValue) return -1;
            }
            return v < min || v > max ? -1 : (int)v;
        }

        /// <summary>Same as the char overload for l ASCII digit bytes at p.</summary>
        public static unsafe int StrToPositiveInt(byte* p, int l, int min, int max)
        {
            if (l < 1) return -1;
            long v = 0;
            for (int i = 0; i < l; i++)
            {
                int d = p[i] - '0';
                if (d < 0 || d > 9) return -1;
                v = v * 10 + d;
                if (v > int.MaxValue) return -1;
            }
            return v < min || v > max ? -1 : (int)v;
        }

        /// <summary>
        /// Reads a yes/no answer in Spanish or English. trim ignores outer blanks and ignoreCase
        /// the case. digits takes "1"/"0"; words "si", "sí", "yes", "true", "verdadero" / "no",
        /// "false", "falso"; letters "s", "y", "t", "v" / "n", "f"; numbers any integer (not zero
        /// is yes); onOff "on"/"off". Any other text gives <see cref="CompType.None"/>.
        /// </summary>
        public static CompType StrToBoolSpEn(string str, bool trim, bool ignoreCase, bool digits, bool words, bool letters, bool numbers, bool onOff)
        {
            if (str == null) return CompType.None;
            if (trim) str = str.Trim();
            if (str.Length == 0) return CompType.None;
            if (ignoreCase) str = str.ToLowerInvariant();
            if (digits)
            {
                if (str == "1") return CompType.Yes;
                if (str == "0") return CompType.No;
            }
            if (words)
                switch (str)
                {
                    case "si": case "sí": case "yes": case "true": case "verdadero": return CompType.Yes;
                    case "no": case "false": case "falso": return CompType.No;
                }
            if (letters)
                switch (str)
                {
                    case "s": case "y": case "t": case "v": return CompType.Yes;
                    case "n": case "f": return CompType.No;
                }
            if (onOff)
            {
                if (str == "on") return CompType.Yes;
                if (str == "off") return CompType.No;
            }
            long n;
            if (numbers && long.TryParse(str, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out n))
                return n != 0 ? CompType.Yes : CompType.No;
            return CompType.None;
        }

        private readonly bool valid;
        private readonly decimal value;

        /// <summary>
        /// Reads str. The number may be signed only with <see cref="NumericMode.Negative"/>, may
        /// have a decimal mark only when not <see cref="NumericMode.Integer"/>, is read in base 16
        /// (optional "0x") with <see cref="NumericMode.Hex"/>, and with
        /// <see cref="NumericMode.Bool"/> a yes/no word reads as 1/0. Chars before and after the
        /// number are allowed only by the External bits of accept, and blanks, dashes, colons,
        /// slashes and bars inside it only by the Internal bits (they are skipped). The thousands
        /// mark is skipped; which of '.' and ',' is the decimal mark follows floatPoint.
        /// </summary>
        public StrToNum(string str, NumericMode mode, NumericDecimal floatPoint, NumericAccept accept)
        {
            valid = false;
            value = 0;
            if (string.IsNullOrEmpty(str)) return;
            if ((mode & NumericMode.Bool) != 0)
            {
                CompType b = StrToBoolSpEn(str, true, true, false, true, true, false, true);
                if (b != CompType.None) { valid = true; value = b == CompType.Yes ? 1 : 0; return; }
            }
            bool hex = (mode & NumericMode.Hex) != 0;
            int l = str.Length, s = 0, e = l;
            // The number starts at a digit, or at a sign or mark that a digit follows.
            while (s < e && !isDigit(str[s], hex) && !((str[s] == '-' || str[s] == '+' || str[s] == '.' || str[s] == ',') && s + 1 < e && isDigit(str[s + 1], hex)))
                if (!external(str[s++], accept)) return;
            while (e > s && !isDigit(str[e - 1], hex))
                if (!external(str[--e], accept)) return;
            if (s == e) return;
            bool neg = false;
            if (str[s] == '-' || str[s] == '+')
            {
                neg = str[s] == '-';
                if (neg && (mode & NumericMode.Negative) == 0) return;
                s++;
            }
            if (hex && e - s > 2 && str[s] == '0' && (str[s + 1] == 'x' || str[s + 1] == 'X')) s += 2;
            char dec = hex || (mode & NumericMode.Integer) != 0 ? '\0' : decimalMark(str, s, e, floatPoint);
            char th = dec == '.' ? ',' : dec == ',' ? '.' : '\0';
            decimal v = 0, scale = 0;
            bool any = false;
            try
            {
                for (int i = s; i < e; i++)
                {
                    char c = str[i];
                    int d = digit(c, hex);
                    if (d >= 0)
                    {
                        any = true;
                        if (scale == 0) v = v * (hex ? 16 : 10) + d;
                        else { v += d / scale; scale *= 10; }
                        continue;
                    }
                    if (c == dec && scale == 0) { scale = 10; continue; }
                    if (c == th && scale == 0 || internalChar(c, accept)) continue;
                    return;
                }
            }
            catch (OverflowException) { return; }
            if (!any) return;
            valid = true;
            value = neg ? -v : v;
        }

        static bool isDigit(char c, bool hex) { return digit(c, hex) >= 0; }

        static int digit(char c, bool hex)
        {
            if (c >= '0' && c <= '9') return c - '0';
            if (hex)
            {
                if (c >= 'a' && c <= 'f') return c - 'a' + 10;
                if (c >= 'A' && c <= 'F') return c - 'A' + 10;
            }
            return -1;
        }

        /// <summary>Whether accept allows c before or after the number.</summary>
        static bool external(char c, NumericAccept accept)
        {
            switch (char.GetUnicodeCategory(c))
            {
                case UnicodeCategory.SpaceSeparator: case UnicodeCategory.LineSeparator: case UnicodeCategory.ParagraphSeparator:
                case UnicodeCategory.Control: case UnicodeCategory.Format:
                case UnicodeCategory.NonSpacingMark: case UnicodeCategory.SpacingCombiningMark: case UnicodeCategory.EnclosingMark:
                    return (accept & NumericAccept.ExternalBlanksAndMarks) != 0;
                case UnicodeCategory.ConnectorPunctuation: case UnicodeCategory.DashPunctuation: case UnicodeCategory.OpenPunctuation:
                case UnicodeCategory.ClosePunctuation: case UnicodeCategory.InitialQuotePunctuation: case UnicodeCategory.FinalQuotePunctuation:
                case UnicodeCategory.OtherPunctuation:
                    return (accept & NumericAccept.ExternalPunctuation) != 0;
                case UnicodeCategory.MathSymbol: case UnicodeCategory.CurrencySymbol: case UnicodeCategory.ModifierSymbol: case UnicodeCategory.OtherSymbol:
                    return (accept & NumericAccept.ExternalSymbols) != 0;
                default:
                    return (accept & NumericAccept.ExternalLettersNumbers) != 0;
            }
        }

        /// <summary>Whether accept allows c (skipped) between the digits.</summary>
        static bool internalChar(char c, NumericAccept accept)
        {
            switch (c)
            {
                case ' ': case '\u00A0': return (accept & NumericAccept.InternalSpaces) != 0;
                case '-': return (accept & NumericAccept.InternalDashs) != 0;
                case '.': return (accept & NumericAccept.InternalDot) != 0;
                case ',': return (accept & NumericAccept.InternalComma) != 0;
                case ':': return (accept & NumericAccept.InternalColons) != 0;
                case '/': case '\\': return (accept & NumericAccept.InternalSlashs) != 0;
                case '|': return (accept & NumericAccept.InternalBars) != 0;
            }
            return false;
        }

        /// <summary>
        /// The decimal mark, '.' or ','. With both present the last one is the mark; a mark seen
        /// more than once is the thousands mark; a single mark is resolved by floatPoint.
        /// </summary>
        static char decimalMark(string str, int s, int e, NumericDecimal floatPoint)
        {
            char current = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator == "," ? ',' : '.';
            switch (floatPoint)
            {
                case NumericDecimal.UseComma: return ',';
                case NumericDecimal.UseDot: return '.';
                case NumericDecimal.UseCurrent: return current;
            }
            int dots = 0, commas = 0, lastDot = -1, lastComma = -1;
            for (int i = s; i < e; i++)
            {
                if (str[i] == '.') { dots++; lastDot = i; }
                else if (str[i] == ',') { commas++; lastComma = i; }
            }
            if (dots != 0 && commas != 0) return lastDot > lastComma ? '.' : ',';
            if (dots + commas == 0) return '\0';
            char m = dots != 0 ? '.' : ',';
            char other = m == '.' ? ',' : '.';
            if (dots + commas > 1) return other;
            switch (floatPoint)
            {
                case NumericDecimal.IsDecimalOnProbable: return m;
                case NumericDecimal.IsThousandsOnProbable:
                    int last = m == '.' ? lastDot : lastComma, n = 0;
                    for (int i = last + 1; i < e && str[i] >= '0' && str[i] <= '9'; i++) n++;
                    return n == 3 ? other : m;
                case NumericDecimal.DotOnProbable: return '.';
                case NumericDecimal.CommaOnProbable: return ',';
                default: return current;
            }
        }

        bool inRange(decimal min, decimal max, bool round, out decimal v)
        {
            v = round ? Math.Round(value, MidpointRounding.AwayFromZero) : value;
            return valid && v == decimal.Truncate(v) && v >= min && v <= max;
        }

        /// <summary>Writes the value to num when it was read and lies in min..max.</summary>
        public bool ReplaceIfRange(ref decimal num, decimal min, decimal max)
        {
            if (!valid || value < min || value > max) return false;
            num = value;
            return true;
        }

        /// <summary>Writes the value to num when it was read and lies in min..max.</summary>
        public bool ReplaceIfRange(ref double num, double min, double max)
        {
            double v = (double)value;
            if (!valid || v < min || v > max) return false;
            num = v;
            return true;
        }

        /// <summary>Writes the value to num when it is whole and lies in min..max.</summary>
        public bool ReplaceIfRange(ref ulong num, ulong min, ulong max) { decimal v; if (!inRange(min, max, false, out v)) return false; num = (ulong)v; return true; }
        /// <summary>Same, but a fraction is first rounded (halves away from zero).</summary>
        public bool ReplaceIfRangeRound(ref ulong num, ulong min, ulong max) { decimal v; if (!inRange(min, max, true, out v)) return false; num = (ulong)v; return true; }
        public bool ReplaceIfRange(ref long num, long min, long max) { decimal v; if (!inRange(min, max, false, out v)) return false; num = (long)v; return true; }
        public bool ReplaceIfRangeRound(ref long num, long min, long max) { decimal v; if (!inRange(min, max, true, out v)) return false; num = (long)v; return true; }
        public bool ReplaceIfRange(ref uint num, uint min, uint max) { decimal v; if (!inRange(min, max, false, out v)) return false; num = (uint)v; return true; }
        public bool ReplaceIfRangeRound(ref uint num, uint min, uint max) { decimal v; if (!inRange(min, max, true, out v)) return false; num = (uint)v; return true; }
        public bool ReplaceIfRange(ref int num, int min, int max) { decimal v; if (!inRange(min, max, false, out v)) return false; num = (int)v; return true; }
        public bool ReplaceIfRangeRound(ref int num, int min, int max) { decimal v; if (!inRange(min, max, true, out v)) return false; num = (int)v; return true; }
    }
}
