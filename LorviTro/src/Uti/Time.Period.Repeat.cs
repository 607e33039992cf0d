using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Txt;
using System;
using System.Threading;

namespace LorviTro.Uti {
    public static partial class Time {

        /// <returns>604 800.//S</returns>
        public const int WeekSeconds = 604800;
        /// <returns>86 400.//S</returns>
        public const int DaySeconds = 86400;

        /// <returns>10 000L.//L</returns>
        public const long MilisecondTicks = 10000L;
        /// <returns>10 000 000L.//L</returns>
        public const long SecondTicks = 10000000L;
        /// <returns>600 000 000L.//L</returns>
        public const long MinuteTicks = 600000000L;
        /// <returns>36 000 000 000L.//L</returns>
        public const long HourTicks = 36000000000L;
        /// <returns>864 000 000 000L.//L</returns>
        public const long DayTicks = 864000000000L;
        /// <returns>6 048 000 000 000L.//L</returns>
        public const long WeekTicks = 6048000000000L;

        /// <returns>504 911 232 000 000 000L.//L</returns>
        public const long Ticks1601UTC = 504911232000000000L;
        /// <returns>621 355 968 000 000 000L.//L</returns>
        public const long Ticks1970UTC = 621355968000000000L;
        /// <returns>624 511 296 000 000 000L.//L</returns>
        public const long Ticks1980UTC = 624511296000000000L;

        /// <param name="fromSec">Time in seconds. The samples use \link Time::HmsToSec \endlink.//.</param>
        /// <param name="toSec"></param>
        /// <returns>Verify if the now timeis in a daily period.//.</returns>
        public static bool IsTime(int fromSec, int toSec) {
            // No duration, so the whole window counts.
            return IsTime(fromSec, toSec, 0);
        }

        /// <param name="fromSec"></param>
        /// <param name="toSec"></param>
        /// <param name="duration"></param>
        /// <returns>Verify if the now timeis in a daily period. If the duration is 75% or less of the period, it's subtracted from the period.//.</returns>
        public static bool IsTime(int fromSec, int toSec, int duration) {
            // Both ends must be inside one day, 0 to 86399 seconds.
            if ((fromSec < 0) || (fromSec > 86399)) { throw new ArgumentOutOfRangeException("fromSec", fromSec, Errors.INVALID_TIME); }
            if ((toSec < 0) || (toSec > 86399)) { throw new ArgumentOutOfRangeException("toSec", toSec, Errors.INVALID_TIME); }
            // have the same time, means that all time is valid
            if (fromSec == toSec) { return true; }
            // Window length in seconds; when the window crosses midnight a day is added, so from
            // 79200 (22:00) to 7200 (02:00) gives 86400 + 7200 - 79200 = 14400.
            int seconds = (fromSec > toSec ? DaySeconds : 0) + toSec - fromSec;
            // check if it must vefify duration
            if ((duration > 0) && (duration <= ((seconds * 3) >> 2))) { seconds -= duration; }
            // Current local time of day, rounded to whole seconds; near the end of a day this can
            // round up to 86400.
            int aux = Convert.ToInt32(DateTime.Now.TimeOfDay.TotalSeconds);
            // Now is before the start, so it can only be inside a window that began yesterday and
            // crossed midnight; the start is moved back one day for the compare.
            if (fromSec > aux) { return aux < fromSec - DaySeconds + seconds; }
            return aux < fromSec + seconds;
        }

        /// <summary>
        /// Convert an H.M.S string to seconds.//.
        /// Ex: "17:40" 17 hour and 40 minutes is day is 63 600 seconds (17 * 3600).//. 
        /// Syntax "15" 15 hours, "15:12" 15 hours and 12 minutes, "15:12:14" 15 hours, 12 minutes and 14 seconds.//. 
        /// The sepate is any text, same if the text is no exist.//.
        /// To define it's PM or AM put aafter the numbers part the letter 'p' or 'a'.//. 
        /// These letters can be uppercases.The PM add 12 hour, AM is ignored.//. 
        /// In 12 hours format, AM add to 00.//.
        /// </summary>
        /// <param name="str">Text with a valid time 17:40, 5 P, 5.12.45.//.</param>
        /// <returns>-1 if what text is invalid, otherwise the time in seconds.//.</returns>
        public static unsafe int HmsToSec(string str) {
            int l = str.Length;
            if (l == 0) { return -1; }
            fixed (char*p = str) {
                return HmsToSec(p, l); } }

        /// <summary>
        /// Convert an H.M.S string to seconds, text with a valid time 17:40, 5 P, 5.12.45.//.
        /// </summary>
        /// <param name="p">Pointer to the text.//.</param>
        /// <param name="l">How many char have the text.//.</param>
        /// <returns>-1 if what text is invalid, otherwise the time in seconds.//.</returns>
        public static unsafe int HmsToSec(char* p, int l) {
            if (l < 1) { return -1; }
            // Hours start at -1 so text without any digit is rejected later; missing minutes or
            // seconds stay 0, so "5" is 5:00:00 = 18000 seconds.
            int[] tau = new int[] { -1, 0, 0 };
            bool amo = false, pmo = false;
            int i = 0, s = -1, t = -1;
            do {
                char ch = p[i];
                if ((ch <= '9') && (ch >= '0')) {
                    if ((++s) == 2) { s = 0; }
                    if (s == 0) {
                        if ((++t) > 2) { return -1; }
                        tau[t] = ch - '0';
                    } else {
                        tau[t] = (tau[t] * 10) + ch - '0';
                    }
                } else {
                    // A non-digit closes the current group, so any separator works and "5.12"
                    // equals "5:12".
                    s = -1;
                    if ((ch == 'p') || (ch == 'P') || (ch == 'a') || (ch == 'A')) {
                        // Only the first valid 'a' or 'p' marks AM or PM; later ones are ignored.
                        if ((!amo) && (!pmo)) {
                            char pre = i != 0 ? p[i - 1] : '\0';
                            // The letter counts only when the char before it is not a letter, so
                            // in "7pm" the 'p' after '7' is taken; s was just set to -1, so the s
                            // check never fails here.
                            if ((pre < 'A') || (s != -1) || (pre > 'z') || ((pre > 'Z') && (pre < 'a'))) {
                                char pos = i != (l - 1) ? p[i + 1] : '\0';
                                // The char after must be a non-letter or 'm'/'M', so "5 pm" and
                                // "5p" count but a 'p' inside a word like "ap." does not.
                                if ((pos < 'A') || (pos == 'm') || (pos == 'M') || (pos > 'z') || ((pos > 'Z') && (pos < 'a'))) {
                                    if ((ch == 'p') || (ch == 'P')) { pmo = true; } else { amo = true; }
                                }
                            }
                        }
                    }
                }
                ++i;
            } while (i != l);
            // Minutes or seconds above 59 make the text invalid; a three digit group can't occur
            // because groups hold two digits.
            if ((tau[1] > 59) || (tau[2] > 59)) { return -1; }
            switch (tau[0]) {
                case -1: return -1;
                // Hour 24 means midnight, so "24:00" gives 0.
                case 24: tau[0] = 0; break;
                // 12 AM is midnight, 12 PM stays noon, so "12:30 a" gives 1800 and "12:30 p" gives
                // 45000.
                case 12: if (amo) { tau[0] = 0; } break;
                case 0: break;
                default:
                    if (tau[0] > 23) { return -1; }
                    // PM adds 12 only to hours 1 to 11; "5 P" gives 17 * 3600 = 61200, while "17
                    // p" stays 61200 and hour 0 is never shifted.
                    if (tau[0] < 12) { if (pmo) { tau[0] += 12; } }
                    break; }
            return (tau[0] * 3600) + (tau[1] * 60) + tau[2]; }

        /// <returns>Period of time before now. Always return a positive value.//.</returns>
        public static TimeSpan PeriodTS(DateTime t) {
            // Absolute difference, so a time in the future gives the same result as one the same
            // amount in the past.
            long a = t.Ticks;
            long b = DateTime.Now.Ticks;
            if (b >= a) { return new TimeSpan(b - a); }
            return new TimeSpan(a - b); }

        /// <returns>Period of time before now in ticks. Always return a positive value.//L.//.</returns>
        public static long PeriodTicks(DateTime t) {
            long a = t.Ticks;
            long b = DateTime.Now.Ticks;
            if (b >= a) { return b - a; }
            return a - b; }

        /// <returns>Period of time before now in miliseconds. Always return a positive value.//L.//.</returns>
        public static long PeriodMS(DateTime t) {
            long a = t.Ticks;
            long b = DateTime.Now.Ticks;
            if (b >= a) { return (b - a) / MilisecondTicks; }
            return (a - b) / MilisecondTicks; }

        /// <returns>Period of time before now in seconds. Always return a positive value.//L.//.</returns>
        public static long PeriodSec(DateTime t) {
            long a = t.Ticks;
            long b = DateTime.Now.Ticks;
            if (b >= a) { return (b - a) / SecondTicks; }
            return (a - b) / SecondTicks; }

        /// <returns>Time lapsed between now and an time in the pasto. If the time is in the futore, will be return the negative of it's value.//.</returns>
        public static TimeSpan Lapse(DateTime t) {
            // Signed difference: a future time gives a negative result.
            return new TimeSpan(DateTime.Now.Ticks - t.Ticks); }

        /// <returns>Ticks lapsed between now and an time in the pasto. If the time is in the futore, will be return the negative of it's value.//.</returns>
        public static long LapseTicks(DateTime t) {
            return DateTime.Now.Ticks - t.Ticks; }

        /// <returns>Miliseconds of the ticks lapsed between now and an time in the pasto. If the time is in the futore, will be return the negative of it's value.//.</returns>
        public static long LapseMS(DateTime t) {
            // Integer division truncates toward zero, so partial milliseconds are dropped on both
            // signs.
            return (DateTime.Now.Ticks - t.Ticks) / MilisecondTicks; }

        /// <returns>Seconds of the ticks lapsed between now and an time in the pasto. If the time is in the futore, will be return the negative of it's value.//.</returns>
        public static long LapseSec(DateTime t) {
            return (DateTime.Now.Ticks - t.Ticks) / SecondTicks; }

        /// <returns>Text in english of the lapse, for ex: 1 week 1 day ago.//. For system > < zero verify: Span . IsZero.//.</returns>
        public static string PeriodToStringEN(TimeSpan ts) {
            return TicksToStringEN(ts.Ticks, PeriodItem.Tick, PeriodItem.Week, true, true); }

        /// <returns>Text in english of the lapse, for ex: 1 week 1 day.. Seed more in \link Time::TicksToStringEN \endlink</returns>
        public static string PeriodToStringEN(TimeSpan ts, PeriodItem minPI, PeriodItem maxPI, bool startUpper, bool endDot) {
            return TicksToStringEN(ts.Ticks, minPI, maxPI, startUpper, endDot); }

        /// <returns>Text in english of the lapse, for ex: 1 week 1 day ago.//. For system > < zero verify: Span . IsZero.//.</returns>
        public static string PeriodToStringEN(DateTime t) {
            // A past time gives a positive tick count; a future time gives a negative one passed
            // to TicksToStringEN.
            return TicksToStringEN(DateTime.Now.Ticks - t.Ticks, PeriodItem.Tick, PeriodItem.Week, true, true); }

        /// <returns>Text in english of the lapse, for ex: 1 week 1 day.. Seed more in \link Time::TicksToStringEN \endlink</returns>
        public static string PeriodToStringEN(DateTime t, PeriodItem minPI, PeriodItem maxPI, bool startUpper, bool endDot) {
            return TicksToStringEN(DateTime.Now.Ticks - t.Ticks, minPI, maxPI, startUpper, endDot); }

        /// <returns>Text in english about a time in ticks. Seed more in \link Time::TicksToStringEN \endlink</returns>
        public static string TicksToStringEN(long ticks) {
            return TicksToStringEN(ticks, PeriodItem.Tick, PeriodItem.Week, true, true); }


        /// <returns>Text in spanish of the lapse, for ex: 1 semana 1 dia.//. For system > < zero verify: Span . IsZero.//.</returns>
        public static string PeriodToStringSP(TimeSpan ts) {
            return TicksToStringSP(ts.Ticks, PeriodItem.Tick, PeriodItem.Week, true, true); }

        /// <returns>Text in spanish of the lapse, for ex: 1 semana 1 dia.. Seed more in \link Time::TicksToStringSP \endlink</returns>
        public static string PeriodToStringSP(TimeSpan ts, PeriodItem minPI, PeriodItem maxPI, bool startUpper, bool endDot) {
            return TicksToStringSP(ts.Ticks, minPI, maxPI, startUpper, endDot); }

        /// <returns>Text in spanish of the lapse, for ex: 1 semana 1 dia ago.//. For system > < zero verify: Span . IsZero.//.</returns>
        public static string PeriodToStringSP(DateTime t) {
            return TicksToStringSP(DateTime.Now.Ticks - t.Ticks, PeriodItem.Tick, PeriodItem.Week, true, true); }

        /// <returns>Text in spanish of the lapse, for ex: 1 semana 1 dia.. Seed more in \link Time::TicksToStringSP \endlink</returns>
        public static string PeriodToStringSP(DateTime t, PeriodItem minPI, PeriodItem maxPI, bool startUpper, bool endDot) {
            return TicksToStringSP(DateTime.Now.Ticks - t.Ticks, minPI, maxPI, startUpper, endDot); }

        /// <returns>Text in spanish about a time in ticks. Seed more in \link Time::TicksToStringSP \endlink</returns>
        public static string TicksToStringSP(long ticks) {
            return TicksToStringSP(ticks, PeriodItem.Tick, PeriodItem.Week, true, true); }

        /// <summary>
        /// Writes one Spanish item such as "3 horas" into the buffer at i and moves i past it; the
        /// caller must give enough room for the number, the word, a plural 's' and the separator.
        /// </summary>
        private static unsafe void fillSP(char* p, ref int i, long data, PeriodItem item, char sep, bool endDot, bool upper) {
            if (data < 10) {
                // One digit is written directly as its char code (48 is '0'); larger values use
                // invariant culture so no local digit grouping gets in.
                p[i++] = (char)(data + 48);
            } else {
                string aux = data.ToString(Texts.CulInfoInvariant);
                int l = aux.Length;
                fixed (char* pAux = aux) { General.Copy(pAux, p + i, l); }
                i += l; }
            p[i++] = ' ';
            switch (item) {
                case PeriodItem.Tick:
                    if (upper) { p[i++] = 'T'; } else { p[i++] = 't'; }
                    p[i++] = 'i';
                    p[i++] = 'c';
                    p[i++] = 'k';
                    break;
                case PeriodItem.Milisecond:
                    if (upper) { p[i++] = 'M'; } else { p[i++] = 'm'; }
                    p[i++] = 'i';
                    p[i++] = 'l';
                    p[i++] = 'i';
                    p[i++] = 's';
                    p[i++] = 'e';
                    p[i++] = 'g';
                    p[i++] = 'u';
                    p[i++] = 'n';
                    p[i++] = 'd';
                    p[i++] = 'o';
                    break;
                case PeriodItem.Second:
                    if (upper) { p[i++] = 'S'; } else { p[i++] = 's'; }
                    p[i++] = 'e';
                    p[i++] = 'g';
                    p[i++] = 'u';
                    p[i++] = 'n';
                    p[i++] = 'd';
                    p[i++] = 'o';
                    break;
                case PeriodItem.Minute:
                    if (upper) { p[i++] = 'M'; } else { p[i++] = 'm'; }
                    p[i++] = 'i';
                    p[i++] = 'n';
                    p[i++] = 'u';
                    p[i++] = 't';
                    p[i++] = 'o';
                    break;
                case PeriodItem.Hour:
                    if (upper) { p[i++] = 'H'; } else { p[i++] = 'h'; }
                    p[i++] = 'o';
                    p[i++] = 'r';
                    p[i++] = 'a';
                    break;
                case PeriodItem.Day:
                    if (upper) { p[i++] = 'D'; } else { p[i++] = 'd'; }
                    p[i++] = 'í';
                    p[i++] = 'a';
                    break;
                case PeriodItem.Week:
                    if (upper) { p[i++] = 'S'; } else { p[i++] = 's'; }
                    p[i++] = 'e';
                    p[i++] = 'm';
                    p[i++] = 'a';
                    p[i++] = 'n';
                    p[i++] = 'a';
                    break; }
            // Any count other than 1, including 0, takes the plural 's'.
            if (data != 1) { p[i++] = 's'; }
            // The final item ends with a dot and no separator; otherwise ',' writes ", " and 'y'
            // writes " y ", and any other sep writes nothing.
            if (endDot) {
                p[i++] = '.';
                return; }
            switch (sep) {
                case ',':
                    p[i++] = ',';
                    p[i++] = ' ';
                    return;
                case 'y':
                    p[i++] = ' ';
                    p[i++] = 'y';
                    p[i++] = ' ';
                    return; } }

        /// <summary>
        /// Same layout as fillSP with English words; the 'y' separator writes " and ".
        /// </summary>
        private static unsafe void fillEN(char* p, ref int i, long data, PeriodItem item, char sep, bool endDot, bool upper) {
            if (data < 10) {
                p[i++] = (char)(data + 48);
            } else {
                string aux = data.ToString(Texts.CulInfoInvariant);
                int l = aux.Length;
                fixed (char* pAux = aux) { General.Copy(pAux, p + i, l); }
                i += l; }
            p[i++] = ' ';
            switch (item) {
                case PeriodItem.Tick:
                    if (upper) { p[i++] = 'T'; } else { p[i++] = 't'; }
                    p[i++] = 'i';
                    p[i++] = 'c';
                    p[i++] = 'k';
                    break;
                case PeriodItem.Milisecond:
                    if (upper) { p[i++] = 'M'; } else { p[i++] = 'm'; }
                    p[i++] = 'i';
                    p[i++] = 'l';
                    p[i++] = 'i';
                    p[i++] = 's';
                    p[i++] = 'e';
                    p[i++] = 'c';
                    p[i++] = 'o';
                    p[i++] = 'n';
                    p[i++] = 'd';
                    break;
                case PeriodItem.Second:
                    if (upper) { p[i++] = 'S'; } else { p[i++] = 's'; }
                    p[i++] = 'e';
                    p[i++] = 'c';
                    p[i++] = 'o';
                    p[i++] = 'n';
                    p[i++] = 'd';
                    break;
                case PeriodItem.Minute:
                    if (upper) { p[i++] = 'M'; } else { p[i++] = 'm'; }
                    p[i++] = 'i';
                    p[i++] = 'n';
                    p[i++] = 'u';
                    p[i++] = 't';
                    p[i++] = 'e';
                    break;
                case PeriodItem.Hour:
                    if (upper) { p[i++] = 'H'; } else { p[i++] = 'h'; }
                    p[i++] = 'o';
                    p[i++] = 'u';
                    p[i++] = 'r';
                    break;
                case PeriodItem.Day:
                    if (upper) { p[i++] = 'D'; } else { p[i++] = 'd'; }
                    p[i++] = 'a';
                    p[i++] = 'y';
                    break;
                case PeriodItem.Week:
                    if (upper) { p[i++] = 'W'; } else { p[i++] = 'w'; }
                    p[i++] = 'e';
                    p[i++] = 'e';
                    p[i++] = 'k';
                    break; }
            if (data != 1) { p[i++] = 's'; }
            if (endDot) {
                p[i++] = '.';
                return; }
            switch (sep) {
                case ',':
                    p[i++] = ',';
                    p[i++] = ' ';
                    return;
                case 'y':
                    p[i++] = ' ';
                    p[i++] = 'a';
                    p[i++] = 'n';
                    p[i++] = 'd';
                    p[i++] = ' ';
                    return; } }

        /// <summary>
        /// Setting this to false makes every pending Sleep stop within about one poll step and
        /// return false.
        /// </summary>
        public static bool EnableSleep = true;

        /// <summary>
        /// Same wait with a polling step of testMS milliseconds; a larger step checks EnableSleep
        /// less often.
        /// </summary>
        public static bool Sleep(long tickEndUtc, int testMS) {
            // testMS is widened to long before the multiply, so large steps don't overflow.
            long tsi, testTS = testMS * Time.MilisecondTicks;
            while (EnableSleep) {
                Thread.Sleep(0);
                tsi = tickEndUtc - DateTime.UtcNow.Ticks;
                if (tsi < testTS) {
                    if (tsi < MilisecondTicks) {
                        return EnableSleep; }
                    Thread.Sleep((int)(tsi / MilisecondTicks));
                    return EnableSleep; }
                Thread.Sleep(testMS);
            }
            return false; }

        public static bool Sleep(DateTime dt) {
            // The deadline is turned to UTC so local clock changes like daylight saving don't move
            // it.
            return Time.Sleep(dt.ToUniversalTime().Ticks); }

        public static bool Sleep(DateTime dt, int testMS) {
            return Time.Sleep(dt.ToUniversalTime().Ticks, testMS); }

        public static bool Sleep(int waitMS, int testMS) {
            // waitMS is widened to long by the multiply with MilisecondTicks; a negative or zero
            // wait returns at the first check.
            return Sleep(DateTime.UtcNow.Ticks + (waitMS * MilisecondTicks), testMS); }

        public static bool Sleep(int waitMS) {
            return Sleep(DateTime.UtcNow.Ticks + (waitMS * MilisecondTicks)); }

        public static bool Sleep(TimeSpan ts, int testMS) {
            return Sleep(DateTime.UtcNow.Ticks + ts.Ticks, testMS); }

        public static bool Sleep(TimeSpan ts) {
            return Sleep(DateTime.UtcNow.Ticks + ts.Ticks); }

    }
}
