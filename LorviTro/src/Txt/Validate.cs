/*
 * Character-level checks (ASCII decimal digits, ASCII hex digits, a loose signed-decimal syntax,
 * separated positive integers) and typed validators that parse a string into a number or a digit
 * code and report a ValidateResult. Each string overload turns null or empty input into false or
 * Empty, pins the string with fixed, and hands the raw char span to the pointer overload. The
 * ValidateNumber family builds a StrToNum, lets it update num within [min, max], and can then
 * overwrite the caller's string with num formatted by format and provider. The overloads taking
 * extraMin and extraMax wrap these and check a second, narrower range.
 */
using System;
using LorviTro.Lit;
using LorviTro.Mem;

namespace LorviTro.Txt {
    public static class Validate {
        public static bool OnlyDigits(char c) {
            return c >= '0' && c <= '9';
        }
        /// <summary>
        /// The loop stops at the first non-digit, so true means it ran to the end; null and "" both
        /// give false.
        /// </summary>
        public static unsafe bool OnlyDigits(string str) {
            int l = str != null ? str.Length : 0;
            if (l != 0) {
                fixed (char* p = str) {
                    int i = 0;
                    do {
                        if (p[i] < '0' || p[i] > '9') break;
                        ++i;
                    } while (i != l);
                    return i == l;
                }
            }
            return false;
        }
        /// <summary>
        /// The caller must ensure l chars are readable from p; l of zero or below gives false
        /// rather than the vacuous true.
        /// </summary>
        public static unsafe bool OnlyDigits(char * p, int l) {
            if (l > 0) {
                int i = 0;
                do {
                    if (p[i] < '0' || p[i] > '9') return false;
                    ++i;
                } while (i != l);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only ASCII 0-9, a-f and A-F count; no "0x" prefix or other Unicode digits are accepted.
        /// </summary>
        public static bool OnlyHex(char c) {
            switch (c) {
                case '0': case '1': case '2': case '3': case '4':
                case '5': case '6': case '7': case '8': case '9':
                case 'a': case 'b': case 'c': case 'd':	case 'e': case 'f':
                case 'A': case 'B': case 'C': case 'D':	case 'E': case 'F':
                    return true;
                default: return false;
            }
        }
        /// <summary>
        /// Null or empty gives false; otherwise the pinned buffer goes to the pointer overload,
        /// which returns false at the first non-hex char.
        /// </summary>
        public static unsafe bool OnlyHex(string str) {
            int l = str != null ? str.Length : 0;
            if (l != 0) {
                fixed (char* p = str) {
                    return OnlyHex(p, l);
                }
            }
            return false;
        }
        public static unsafe bool OnlyHex(char * p, int l) {
            if (l > 0) {
                int i = 0;
                do {
                    switch (p[i]) {
                        case '0': case '1': case '2': case '3': case '4':
                        case '5': case '6': case '7': case '8': case '9':
                        case 'a': case 'b': case 'c': case 'd':	case 'e': case 'f':
                        case 'A': case 'B': case 'C': case 'D':	case 'E': case 'F':
                            break;
	                   default: return false;
	               }
                    ++i;
                } while (i != l);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Always asks the pointer overload to trim, so surrounding blanks do not fail the check
        /// here.
        /// </summary>
        public static unsafe bool IsNumber(string str, bool decimalDot, bool allowBool) {
            int l = str != null ? str.Length : 0;
            if (l != 0) {
                fixed (char * p = str) {
                    return IsNumber(true, p, l, decimalDot, allowBool);
                }
            }
            return false;
        }
        /// <summary>
        /// Checks syntax only and converts nothing: an optional single leading '-', digits, and at
        /// most one separator that must sit between digits. With decimalDot the separator is '.',
        /// otherwise ','.
        /// </summary>
        public static unsafe bool IsNumber(bool trim, char * p, int l, bool decimalDot, bool allowBool) {
            if (trim) {
                // The trimmed span from PChar replaces p and l; if nothing is left the text is
                // rejected. Without trim, any blank fails later in the default case.
                var strTrim = new PChar(p, l, true, true);
                if (strTrim.Length < 1) return false;
                p = strTrim.Pointer;
                l = strTrim.Length;
            }
            else if (l < 1) return false;
            // With allowBool, one digit or a single T/t/F/f, and "true" or "false" in any letter
            // case, are accepted before the numeric scan. Example: "TrUe" has length 4 and matches
            // case 4.
            if (allowBool) {
                switch (l) {
                    case 1:
                        if ((*p >= '0' && *p <= '9') || *p == 'T' || *p == 't' || *p == 'F' || *p == 'f') {
                            return true;
                        }
                        break;
                    case 4:
                        if ((*p == 'T' || *p == 't') && (p[1] == 'R' || p[1] == 'r')
                        && (p[2] == 'U' || p[2] == 'u') && (p[3] == 'E' || p[3] == 'e')) {
                            return true;
                        }
                        break;
                    case 5:
                        if ((*p == 'F' || *p == 'f') && (p[1] == 'A' || p[1] == 'a')
                        && (p[2] == 'L' || p[2] == 'l') && (p[3] == 'S' || p[3] == 's')
                        && (p[4] == 'E' || p[4] == 'e')) {
                            return true;
                        }
                        break;
                }
            }
            // isNum marks that a digit was seen, isNeg that '-' was used, and haveDot that the
            // single separator was consumed.
            bool
                isNeg = false, isNum = false, haveDot = false;
            int j;
            for (int i = 0; i != l; ++i) {
                switch (p[i]) {
                    case '0': case '1': case '2': case '3': case '4':
                    case '5': case '6': case '7': case '8': case '9':
                        isNum = true;
                        continue;
                    // A minus is accepted only before any digit and only once, so "-5" passes
                    // while "5-" and "--5" fail.
                    case '-':
                        if (isNum || isNeg) return false;
                        isNeg = true;
                        continue;
                    // A comma is rejected in decimalDot mode, before any digit, or as a second
                    // separator. The '.' case below mirrors this for the other mode.
                    case ',':
                        if (decimalDot || !isNum || haveDot) return false;
                        break;
                    case '.' :
                        if (!decimalDot || !isNum || haveDot) return false;
                        break;
                    default: return false;
                }
                // The separator must be followed by a digit, so "12." and "12.x" fail. Example:
                // "12.5" reaches '.' at i=2, p[3] is '5', i becomes 3, and the loop ends at 4 == l
                // with true.
                if ((j = (i + 1)) == l) return false;
                if (p[j] > '9' || p[j] < '0') return false;
                haveDot = true;
                // Jumping to j skips the digit just checked; isNum is already true, so nothing is
                // lost.
                i = j;
            }
            // A string with no digit, such as "-", is rejected here.
            return isNum;
        }
        // xxx-xx-xx

        public static unsafe bool IsPositiveInt(string str, bool allowBlanks, char allowSeps, bool hexMode) {
            int l = str != null ? str.Length : 0;
            if (l != 0) {
                fixed (char * p = str) {
                    return IsPositiveInt(p, l, allowBlanks, allowSeps, hexMode) != 0;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns how many digit chars were counted, or 0 for any rejection, so a count of 0 also
        /// means invalid. Blanks and separators are not counted; a leading "0x" in hex mode resets
        /// the count.
        /// </summary>
        public static unsafe int IsPositiveInt(char * p, int l, bool allowBlanks, char allowSeps, bool hexMode) {
            if (l < 1) return 0;
            bool
            think = false;
            int i = 0, n = 0;
            // When hexMode is off an 'x' is never allowed; in hex mode one 'x' is allowed, after
            // which further ones are rejected.
            bool
            noMoreBase = !hexMode;
            while (true) {
                switch (p[i]) {
                    case '0':
                    case '1': case '2': case '3': case '4':
                    case '5': case '6': case '7': case '8': case '9':
                        if (!think) think = true;
                        ++n;
                        break;
                    case 'a':
                    case 'b': case 'c': case 'd': case 'e': case 'f':
                    case 'A':
                    case 'B': case 'C': case 'D': case 'E': case 'F':
                        if (!hexMode) return 0;
                        if (!think) think = true;
                        ++n;
                        break;
                    case 'x':
                    case 'X':
                        if (noMoreBase) return 0;
                        // An 'x' after digits is valid only as the "0x" prefix: exactly one digit
                        // seen and it was the '0' just before. Example: "0x1F" resets n at 'x',
                        // then counts 1 and F, returning 2. Any 'x' appearing before a digit is
                        // also accepted.
                        if (think) {
                            if (n == 1 && p[i - 1] == '0') {
                                n = 0;
                                think = false;
                            }
                            else return 0;
                        }
                        noMoreBase = true;
                        break;
                    // ASCII and Unicode spaces, BOM and NUL pass only with allowBlanks and never
                    // change the count, so an all-blank string returns 0.
                    case ' ': case '\t': case '\n': case '\v': case '\f': case '\r':
                    case '\x0085': case '\x00a0': case '\x1680': case '\x2000': case '\x2001': case '\x2002': case '\x2003':
                    case '\x2004': case '\x2005': case '\x2006': case '\x2007': case '\x2008': case '\x2009': case '\x200A' :
                    case '\x200B': case '\x2028': case '\x2029': case '\x202F': case '\x3000': case '\xFEFF': case '\0':
                        if (!allowBlanks) return 0;
                        break;
                    // A separator needs a digit somewhere before it and a following char that is
                    // not another separator. Example: "12-34" returns 4, while "-12", "12-" and
                    // "12--3" return 0.
                    case '-': case '|': case ':': case '/': case '\\':
                        if (think && ++i != l && p[i] != '-' && p[i] != '|'
                        && p[i] != ':' && p[i] != '/' && p[i] != '\\') {
                            // i was already advanced to the char after the separator, so continue
                            // inspects it without the bottom increment.
                            continue;
                        }
                        return 0;
                    default:
                        return 0;
                }
                // Reaching the end returns n; "0x" alone ends with n reset to 0 and is therefore
                // rejected.
                if (++i == l) return n;
            }
        }


        // number
        public static ValidateResult ValidateNumber(ref string str, ref decimal num, decimal min, decimal max,
        decimal extraMin, decimal extraMax, bool rep, NumericMode mode, NumericDecimal floatPoint, NumericAccept accept,
        string format, IFormatProvider provider) {
            // An inverted extra range is a caller error and throws before anything is parsed or
            // rewritten.
            if (extraMin > extraMax) throw new ArgumentOutOfRangeException("extraMin,extraMax", Errors.MIN_MAJOR_MAX);
            ValidateResult ok = ValidateNumber(ref str, ref num, min, max, rep, mode, floatPoint, accept, format, provider);
            // Only a result carrying Validated is narrowed. An out-of-extra-range value becomes
            // NoExtra, keeping any NormalizedEmpty bits from ok so the caller still learns str was
            // rewritten.
            if ((ok & ValidateResult.Validated) != 0 && (num < extraMin || num > extraMax))
                return ValidateResult.NoExtra|(ok & ValidateResult.NormalizedEmpty);
            return ok;
        }
        public static ValidateResult ValidateNumber(ref string str, ref decimal num, decimal min, decimal max, bool rep,
        NumericMode mode, NumericDecimal floatPoint, NumericAccept accept, string format, IFormatProvider provider) {
            ValidateResult ok;
            // Null and "" give Empty without building a StrToNum, so num keeps whatever the caller
            // passed in.
            int l = str != null ? str.Length : 0;
            if (l != 0) {
                var x = new StrToNum(str, mode, floatPoint, accept);
                // num is passed by reference so StrToNum can update it; the bool it returns alone
                // decides Validated or NoValidated.
                if (x.ReplaceIfRange(ref num, min, max)) {
                    ok = ValidateResult.Validated;
                }
                else {
                    ok = ValidateResult.NoValidated;
                }
            }
            else ok = ValidateResult.Empty;
            // rep runs for every outcome, including Empty and NoValidated, so str may be set to
            // the text of num's current value whenever TxtComp.Equal reports a difference.
            if (rep) {
                var xStr = num.ToString(format, provider);
                if (!TxtComp.Equal(str, xStr, false)) {
                    str = xStr;
                    return ok|ValidateResult.NormalizedEmpty;
                }
            }
            return ok;
        }
        public static ValidateResult ValidateNumber(ref string str, ref double num, double min, double max,
        double extraMin, double extraMax, bool rep, NumericMode mode, NumericDecimal floatPoint, NumericAccept accept,
        string format, IFormatProvider provider) {
            if (extraMin > extraMax) throw new ArgumentOutOfRangeException("extraMin,extraMax", Errors.MIN_MAJOR_MAX);
            ValidateResult ok = ValidateNumber(ref str, ref num, min, max, rep, mode, floatPoint, accept, format, provider);
            if ((ok & ValidateResult.Validated) != 0 && (num < extraMin || num > extraMax))
                return ValidateResult.NoExtra|(ok & ValidateResult.NormalizedEmpty);
            return ok;
        }
        public static ValidateResult ValidateNumber(ref string str, ref double num, double min, double max, bool rep,
        NumericMode mode, NumericDecimal floatPoint, NumericAccept accept, string format, IFormatProvider provider) {
            ValidateResult ok;
            int l = str != null ? str.Length : 0;
            if (l != 0) {
                var x = new StrToNum(str, mode, floatPoint, accept);
                if (x.ReplaceIfRange(ref num, min, max)) {
                    ok = ValidateResult.Validated;
                }
                else {
                    ok = ValidateResult.NoValidated;
                }
            }
            else ok = ValidateResult.Empty;
            if (rep) {
                var xStr = num.ToString(format, provider);
                if (!TxtComp.Equal(str, xStr, false)) {
                    str = xStr;
                    return ok|ValidateResult.NormalizedEmpty;
                }
            }
            return ok;
        }
        public static ValidateResult ValidateNumber(ref string str, ref ulong num, ulong min, ulong max,
        ulong extraMin, ulong extraMax, bool rep, NumericMode mode, NumericDecimal floatPoint, NumericAccept accept,
        bool round, string format, IFormatProvider provider) {
            if (extraMin > extraMax) throw new ArgumentOutOfRangeException("extraMin,extraMax", Errors.MIN_MAJOR_MAX);
            ValidateResult ok = ValidateNumber(ref str, ref num, min, max, rep, mode, floatPoint, accept, round, format, provider);
            if ((ok & ValidateResult.Validated) != 0 && (num < extraMin || num > extraMax))
                return ValidateResult.NoExtra|(ok & ValidateResult.NormalizedEmpty);
            return ok;
        }
        public static ValidateResult ValidateNumber(ref string str, ref ulong num, ulong min, ulong max, bool rep,
        NumericMode mode, NumericDecimal floatPoint, NumericAccept accept, bool round, string format, IFormatProvider provider) {
            ValidateResult ok;
            int l = str != null ? str.Length : 0;
            if (l != 0) {
                var x = new StrToNum(str, mode, floatPoint, accept);
                // For integer targets, round picks ReplaceIfRangeRound over ReplaceIfRange; the
                // same choice recurs in the long, uint and int overloads.
                if (round ? x.ReplaceIfRangeRound(ref num, min, max) : x.ReplaceIfRange(ref num, min, max)) {
                    ok = ValidateResult.Validated;
                }
                else {
                    ok = ValidateResult.NoValidated;
                }
            }
            else ok = ValidateResult.Empty;
            if (rep) {
                var xStr = num.ToString(format, provider);
                if (!TxtComp.Equal(str, xStr, false)) {
                    str = xStr;
                    return ok|ValidateResult.NormalizedEmpty;
                }
            }
            return ok;
        }
        public static ValidateResult ValidateNumber(ref string str, ref long num, long min, long max,
        long extraMin, long extraMax, bool rep, NumericMode mode, NumericDecimal floatPoint, NumericAccept accept,
        bool round, string format, IFormatProvider provider) {
            if (extraMin > extraMax) throw new ArgumentOutOfRangeException("extraMin,extraMax", Errors.MIN_MAJOR_MAX);
            ValidateResult ok = ValidateNumber(ref str, ref num, min, max, rep, mode, floatPoint, accept, round, format, provider);
            if ((ok & ValidateResult.Validated) != 0 && (num < extraMin || num > extraMax))
                return ValidateResult.NoExtra|(ok & ValidateResult.NormalizedEmpty);
            return ok;
        }
        public static ValidateResult ValidateNumber(ref string str, ref long num, long min, long max, bool rep,
        NumericMode mode, NumericDecimal floatPoint, NumericAccept accept, bool round, string format, IFormatProvider provider) {
            ValidateResult ok;
            int l = str != null ? str.Length : 0;
            if (l != 0) {
                var x = new StrToNum(str, mode, floatPoint, accept);
                if (round ? x.ReplaceIfRangeRound(ref num, min, max) : x.ReplaceIfRange(ref num, min, max)) {
                    ok = ValidateResult.Validated;
                }
                else {
                    ok = ValidateResult.NoValidated;
                }
            }
            else ok = ValidateResult.Empty;
            if (rep) {
                var xStr = num.ToString(format, provider);
                if (!TxtComp.Equal(str, xStr, false)) {
                    str = xStr;
                    return ok|ValidateResult.NormalizedEmpty;
                }
            }
            return ok;
        }
        public static ValidateResult ValidateNumber(ref string str, ref uint num, uint min, uint max,
        uint extraMin, uint extraMax, bool rep, NumericMode mode, NumericDecimal floatPoint, NumericAccept accept,
        bool round, string format, IFormatProvider provider) {
            if (extraMin > extraMax) throw new ArgumentOutOfRangeException("extraMin,extraMax", Errors.MIN_MAJOR_MAX);
            ValidateResult ok = ValidateNumber(ref str, ref num, min, max, rep, mode, floatPoint, accept, round, format, provider);
            if ((ok & ValidateResult.Validated) != 0 && (num < extraMin || num > extraMax))
                return ValidateResult.NoExtra|(ok & ValidateResult.NormalizedEmpty);
            return ok;
        }
        public static ValidateResult ValidateNumber(ref string str, ref uint num, uint min, uint max, bool rep,
        NumericMode mode, NumericDecimal floatPoint, NumericAccept accept, bool round, string format, IFormatProvider provider) {
            ValidateResult ok;
            int l = str != null ? str.Length : 0;
            if (l != 0) {
                var x = new StrToNum(str, mode, floatPoint, accept);
                if (round ? x.ReplaceIfRangeRound(ref num, min, max) : x.ReplaceIfRange(ref num, min, max)) {
                    ok = ValidateResult.Validated;
                }
                else {
                    ok = ValidateResult.NoValidated;
                }
            }
            else ok = ValidateResult.Empty;
            if (rep) {
                var xStr = num.ToString(format, provider);
                if (!TxtComp.Equal(str, xStr, false)) {
                    str = xStr;
                    return ok|ValidateResult.NormalizedEmpty;
                }
            }
            return ok;
        }
        public static ValidateResult ValidateNumber(ref string str, ref int num, int min, int max,
        int extraMin, int extraMax, bool rep, NumericMode mode, NumericDecimal floatPoint, NumericAccept accept,
        bool round, string format, IFormatProvider provider) {
            if (extraMin > extraMax) throw new ArgumentOutOfRangeException("extraMin,extraMax", Errors.MIN_MAJOR_MAX);
            ValidateResult ok = ValidateNumber(ref str, ref num, min, max, rep, mode, floatPoint, accept, round, format, provider);
            if ((ok & ValidateResult.Validated) != 0 && (num < extraMin || num > extraMax))
                return ValidateResult.NoExtra|(ok & ValidateResult.NormalizedEmpty);
            return ok;
        }
        public static ValidateResult ValidateNumber(ref string str, ref int num, int min, int max, bool rep,
        NumericMode mode, NumericDecimal floatPoint, NumericAccept accept, bool round, string format, IFormatProvider provider) {
            ValidateResult ok;
            int l = str != null ? str.Length : 0;
            if (l != 0) {
                var x = new StrToNum(str, mode, floatPoint, accept);
                if (round ? x.ReplaceIfRangeRound(ref num, min, max) : x.ReplaceIfRange(ref num, min, max)) {
                    ok = ValidateResult.Validated;
                }
                else {
                    ok = ValidateResult.NoValidated;
                }
            }
            else ok = ValidateResult.Empty;
            if (rep) {
                var xStr = num.ToString(format, provider);
                if (!TxtComp.Equal(str, xStr, false)) {
                    str = xStr;
                    return ok|ValidateResult.NormalizedEmpty;
                }
            }
            return ok;
        }
        // digits
        public static ValidateResult ValidateDigits(ref string str, NormalizeFilter filter, ValidateReplace rep, int lReq, bool hexMode) {
            // lReq of 0 means any length; a positive lReq must match the length after normalizing.
            if (lReq < 0) throw new ArgumentOutOfRangeException("lReq", lReq, Errors.NEGATIVE);
            string norm;
            // A null string counts as changed, so with any rep other than NoReplace it is turned
            // into the empty string and reported as NormalizedEmpty.
            bool hasChanges = str == null;
            int l = hasChanges ? 0 : str.Length;
            if (l != 0) {
                if (filter != NormalizeFilter.StringNoChanges) {
                    norm = Texts.NormalizeString(false, str, filter, NormalizeCase.None);
                    // A change is detected by reference: any instance other than str counts, and l
                    // follows the normalized length, which may drop to 0.
                    if ((object)norm != str) {
                        hasChanges = true;
                        l = norm.Length;
                    }
                }
                else {
                    norm = str;
                }
                if (l != 0) {
                    // Hex mode uses OnlyHex, so no "0x" prefix is allowed. Example with
                    // StringNoChanges and lReq 4: "0123" validates, "123" does not.
                    if ((lReq == 0 || l == lReq) && (hexMode ? OnlyHex(norm) : OnlyDigits(norm))) {
                        // A valid normalized string is written back for any rep above
                        // ReplaceEmpty, while an invalid one is written back only under
                        // ReplaceAlways.
                        if (hasChanges && rep > ValidateReplace.ReplaceEmpty) {
                            str = norm;
                            return ValidateResult.ValidatedNormalized;
                        }
                        return ValidateResult.Validated;
                    }
                    else {
                        if (hasChanges && rep == ValidateReplace.ReplaceAlways) {
                            str = norm;
                            return ValidateResult.NoValidatedNormalized;
                        }
                        return ValidateResult.NoValidated;
                    }
                }
            }
            // Reached when the input was null, empty, or normalized to nothing; only a changed
            // string is replaced with empty, so a plain "" stays Empty.
            if (hasChanges && rep != ValidateReplace.NoReplace) {
                str = Lit.Others.Empty;
                return ValidateResult.NormalizedEmpty;
            }
            return ValidateResult.Empty;
        }
    }
}
