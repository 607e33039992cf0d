/*
 * Provides static time helpers that share one mutable switch, EnableSleep. IsTime and HmsToSec
 * work in seconds of the day (0 to 86399): IsTime tests the local clock against a window that may
 * cross midnight, and HmsToSec turns clock text into such seconds. The Period and Lapse methods
 * subtract a DateTime's Ticks from DateTime.Now, as an absolute or a signed value. Every
 * PeriodToString and TicksToString overload ends in TicksToStringEN or TicksToStringSP, which
 * split ticks into units from weeks down to ticks and write them through fillEN or fillSP into a
 * string filled in place. The Sleep overloads all end in SleepTick or Sleep(long, int), which poll
 * UTC ticks and stop early once EnableSleep is false, while the DateTimeToSql overloads chain down
 * to one four-argument form.
 */
using System;
using System.Threading;
using LorviTro.Lit;
using LorviTro.Mem;
using LorviTro.Txt;

namespace LorviTro.Uti
{
    /// <summary>
    /// Class Time that contains fundamental time constants, methods, used
    /// for different purposes.
    /// </summary>
    public static class Time
    {
        #region public constants and fields

        /// <summary>
        /// Seconds in a week: 604,800
        /// </summary>
        public const int WeekSeconds = 7 * 24 * 60 * 60;    // 604,800

        /// <summary>
        /// Seconds in a day: 86,400
        /// </summary>
        public const int DaySeconds = 24 * 60 * 60;          // 86400

        /// <summary>
        /// Ticks of 1/1000 second (same as miliSecond).
        /// </summary>
        public const long MilisecondTicks = TimeSpan.TicksPerMillisecond;                                   // 10000L
        /// <summary>
        /// Ticks of 1 second.
        /// </summary>
        public const long SecondTicks = TimeSpan.TicksPerSecond;                                            // 10000000L
        /// <summary>
        /// Ticks of 1 minute.
        /// </summary>
        public const long MinuteTicks = TimeSpan.TicksPerMinute;                                            // 600000000L
        /// <summary>
        /// Ticks of 1 hour, expressed in ten millionth of second.(36000000000L)
        /// </summary>
        public const long HourTicks = TimeSpan.TicksPerHour;                                                // 36000000000L
        /// <summary>
        /// Ticks of 1 day, expressed in ten millionth of second.(864000000000L)
        /// </summary>
        public const long DayTicks = TimeSpan.TicksPerDay;                                                  // 864000000000L
        /// <summary>
        /// Ticks of 1 week, expressed in ten millionth of second.
        /// (7*24*60*60 = 604800 secs) (604800*10DEC7 = 6048000000000L)
        /// </summary>
        public const long WeekTicks = 7 * DayTicks;                                                         // 6048000000000L
        /// <summary>
        /// Ticks of second at midnight UTC January 1, 1601(504,911,232,000,000,000L).
        /// </summary>
        public const long Ticks1601UTC = 504911232000000000L;
        /// <summary>
        /// Ticks of second at midnight UTC January 1, 1970(621,355,968,000,000,000L).
        /// </summary>
        public const long Ticks1970UTC = 621355968000000000L;
        /// <summary>
        /// Ticks of second at midnight UTC January 1, 1980(624511296000000000L)
        /// </summary>
        public const long Ticks1980UTC = 624511296000000000L;

        /// <summary>
        /// Used to enable/disable all sleeping methods.
        /// </summary>
        public static bool EnableSleep = true;
        #endregion


        #region public conversion and lapse methods

        /// <summary>
        /// Check if datetime.now in a time range (range allows across day change).
        /// </summary>
        /// <param name="fromSec">from second. Can be equal to toSec,
        /// in that case return true always.</param>
        /// <param name="toSec">to second. Can be equal to fromSec,
        /// in that case return true always</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// On paramenters out of range.</exception>
        public static bool IsTime(int fromSec, int toSec)
        {
            // Zero duration leaves the window untrimmed, because the trim below applies only when
            // duration is greater than zero.
            return IsTime(fromSec, toSec, 0);
        }

        /// <summary>
        /// Check if datetime.now in a time range (range allows across day change).
        /// </summary>
        /// <param name="fromSec">from second. Can be equal to toSec,
        /// in that case return true always.</param>
        /// <param name="toSec">to second. Can be equal to fromSec,
        /// in that case return true always</param>
        /// <param name="duration">duration in seconds, It's optional,
        /// if it's greater zero, duration is subtracted from the range,
        /// duration &lt;= 75% of the range.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// On paramenters out of range.</exception>
        public static bool IsTime(int fromSec, int toSec, int duration)
        {
            // Both bounds are seconds of the day, so 86399 (23:59:59) is the last valid value; a
            // negative value or 86400 and above throws instead of wrapping.
            if (fromSec < 0 || fromSec > 86399)
            {
                throw new ArgumentOutOfRangeException("fromSec", fromSec, Errors.INVALID_TIME);
            }
            if (toSec < 0 || toSec > 86399)
            {
                throw new ArgumentOutOfRangeException("toSec", toSec, Errors.INVALID_TIME);
            }
            // Equal bounds mean the whole day, so the window always matches and the duration is
            // never looked at.
            if (fromSec == toSec)
            {
                return true;
            }
            int range;
            // range is the window length in seconds. When fromSec > toSec the window crosses
            // midnight and a day is added: from 79200 to 21600 gives 86400 + 21600 - 79200 =
            // 28800, eight hours.
            if (fromSec > toSec)
            {
                range = DaySeconds + toSec - fromSec;
            }
            else
            {
                range = toSec - fromSec;
            }
            // The duration is cut from the end of the window only when at least a quarter of the
            // window is left. With range 28800, a duration of 3600 gives 25200, so now must lie at
            // least 3600 seconds before toSec. A duration above 21600 is ignored and the full
            // range stays.
            if (duration > 0 && duration <= (3 * range) / 4)
            {
                range -= duration;
            }
            // Local time of day in seconds, rounded to the nearest whole second by
            // Convert.ToInt32.
            int now = Convert.ToInt32(DateTime.Now.TimeOfDay.TotalSeconds);

            // A now earlier than fromSec can only fall in the window if the window began the
            // previous day, so the start is moved back by DaySeconds. With fromSec 79200 and range
            // 25200 the test is now < 18000, which is true at 3600 (01:00) and false at 50000. For
            // a window that does not cross midnight the moved end is negative, so the result is
            // false.
            if (fromSec > now)
            {
                return (now < fromSec - DaySeconds + range);
            }
            // now is at or after fromSec and counts while it is below the trimmed end: 80000 <
            // 79200 + 25200 is true, and with fromSec 32400 and range 28800 a now of 61300 fails
            // because 61300 < 61200 is false.
            return (now < fromSec + range);
        }

        /// <summary>
        /// Convert (parse) time string to seconds (hh:mm:ss) Max. very slowly.
        /// </summary>
        /// <param name="str">string to convert. Invalid times return -1.</param>
        /// <returns>Seconds or -1 on error.</returns>
        public static unsafe int HmsToSec(string str)
        {
            int len;

            // Length is read before anything else, so a null string throws NullReferenceException,
            // and an empty one returns -1 before a pointer is taken.
            len = str.Length;
            if (len == 0)
            {
                return -1;
            }

            // fixed pins the string while the pointer overload reads it, and len keeps that read
            // inside the string.
            fixed (char* p = str)
            {
                return HmsToSec(p, len);
            }
        }

        /// <summary>
        /// Convert (parse) time string to seconds (hh:mm:ss).
        /// </summary>
        /// <param name="p">Char pointer from where start string.</param>
        /// <param name="l">Length of string.</param>
        /// <returns>Seconds or -1 on error.</returns>
        public static unsafe int HmsToSec(char* p, int l)
        {
            int[] hms;
            bool pm, am;
            int i;
            int j;
            int q;
            char c;
            char c2;
            char c3;

            // A length below 1 is rejected first because the do-while below reads p[0] before it
            // checks the length; in general p must point to at least l readable characters.
            if (l < 1)
            {
                return -1;
            }

            // hms holds hours, minutes and seconds in that order. Hours start at -1 so that text
            // with no digits is caught after the scan. Minutes and seconds start at 0, so '9'
            // alone reads as 9:00:00.
            hms = new int[] { -1, 0, 0 };
            pm = false;
            am = false;
            // i walks the characters, j is the position of a digit within the current two-digit
            // field (-1 between fields), and q is the hms index being filled (-1 before the first
            // digit).
            i = 0;
            j = -1;
            q = -1;

            do
            {
                c = p[i];
                // Digits are read in pairs. The first digit of a pair opens the next field and the
                // second is appended to it, so '0930' reads as 09 and 30 and gives 34200. A
                // separator or a third digit in a row starts a new field.
                if (c <= '9' && c >= '0')
                {
                    // Over a run of digits j counts 0, 1, 0, 1. When it reaches 2 it wraps to 0,
                    // so a third digit opens a new field instead of making a three-digit number.
                    if ((j = j + 1) == 2)
                    {
                        j = 0;
                    }
                    if (j == 0)
                    {
                        // A fourth field means more than hours, minutes and seconds were given, as
                        // in '1:2:3:4' or seven digits in a row, and the whole text is rejected.
                        if ((q = q + 1) > 2)   // 3 == len(hms)
                        {
                            return -1;
                        }
                        hms[q] = c - '0';
                    }
                    else
                    {
                        // hms[q] * 10 plus the digit builds a two-digit value of at most 99;
                        // values too large for their field are rejected after the scan.
                        hms[q] = hms[q] * 10 + c - '0';
                    }
                }
                else
                {
                    // Any non-digit closes the current field, so '9:5' gives 5 minutes, not 50.
                    j = -1;
                    // Only the first a/A or p/P that stands on its own becomes the meridiem
                    // marker; any later one is ignored.
                    if (c == 'p' || c == 'P' || c == 'a' || c == 'A')
                    {
                        if (!pm && !am)
                        {
                            c2 = (i != 0 ? p[i - 1] : '\0');
                            // The marker must not follow a letter. The test passes at the start of
                            // the text or when the previous character is below 'A', above 'z' or
                            // between 'Z' and 'a', so the 'a' in 'pa' or 'Sat' is not taken.
                            if (c2 < 'A' || j != -1 || c2 > 'z' || (c2 > 'Z' && c2 < 'a'))
                            {
                                c3 = (i != l - 1 ? p[i + 1] : '\0');
                                // The marker must also be the last character, be followed by a
                                // non-letter, or be followed by m/M. So '9 pm', '9p' and '9 p.m.'
                                // set pm, while in '9 apr' the 'a' is followed by 'p' and the 'p'
                                // follows 'a', so neither counts.
                                if (c3 < 'A' || c3 == 'm' || c3 == 'M' || c3 > 'z' || (c3 > 'Z' && c3 < 'a'))
                                {
                                    if (c == 'p' || c == 'P')
                                    {
                                        pm = true;
                                    }
                                    else
                                    {
                                        am = true;
                                    }
                                }
                            }
                        }
                    }
                }
            } while (++i != l);

            // Minutes and seconds must be 0 to 59. Hours are checked in the switch below because
            // 24 and the 12-hour forms need their own handling.
            if (hms[1] > 59 || hms[2] > 59)
            {
                return -1;
            }

            // Hour mapping: 24 becomes 0, 12 with am becomes 0, and 12 otherwise stays 12. Hours 1
            // to 11 gain 12 with pm, and 13 to 23 stay as they are whatever the marker says. Any
            // other hour gives -1.
            switch (hms[0])
            {
                // -1 here means no digit was seen at all, as with 'pm' alone.
                case -1:
                    return -1;
                case 24:
                    hms[0] = 0;
                    break;
                case 12:
                    if (am)
                    {
                        hms[0] = 0;
                    }
                    break;
                // Hour 0 is kept as it is, even with a pm marker.
                case 0:
                    break;
                default:
                    if (hms[0] > 23)
                    {
                        return -1;
                    }
                    // pm shifts only hours 1 to 11, so '15 pm' stays 15.
                    if (hms[0] < 12)
                    {
                        if (pm)
                        {
                            hms[0] += 12;
                        }
                    }
                    break;
            }
            // The result lies in 0 to 86399. Tracing '9:05 pm': hms ends as 9, 5, 0; pm raises the
            // hour to 21; 21 * 3600 + 5 * 60 = 75900.
            return hms[0] * 3600 + hms[1] * 60 + hms[2];
        }

        /// <summary>
        /// Calculates the absolute difference between a date and current date.
        /// </summary>
        /// <param name="t">Must be a local (DateTime.Now based) DateTime</param>
        /// <remarks>Self check 
        /// <code>
        /// DateTime start = DateTime.Now;
        /// Thread.Sleep(1000);
        /// Time.PeriodTS(start); // return 00:00:01 +/- 1 milisecond.
        /// </code></remarks>
        public static TimeSpan PeriodTS(DateTime t)
        {
            long tuctn;
            long ucn;

            // Ticks are compared without regard to DateTimeKind, which is why t must come from
            // local time to be measured against DateTime.Now.
            tuctn = t.Ticks;
            ucn = DateTime.Now.Ticks;
            // Subtracting the smaller value from the larger keeps the span non-negative, so a t in
            // the future gives how far ahead it is.
            if (ucn >= tuctn)
            {
                return new TimeSpan(ucn - tuctn);
            }
            else
            {
                return new TimeSpan(tuctn - ucn);
            }
        }

        /// <summary>
        /// Calculates the absolute difference in ticks between a date and current date.
        /// </summary>
        /// <param name="t">Must be a local (DateTime.Now based) DateTime</param>
        /// <remarks>Self check 
        /// <code>
        /// DateTime start = DateTime.Now;
        /// Thread.Sleep(1000);
        /// Time.PeriodTicks(start); // return 10000000 +/- 1 milisecond.
        /// </code></remarks>
        public static long PeriodTicks(DateTime t)
        {
            long tuctn;
            long ucn;

            tuctn = t.Ticks;
            ucn = DateTime.Now.Ticks;
            // This is the same absolute difference as PeriodTS, returned as a raw count of 100 ns
            // ticks; a one-second gap is 10,000,000.
            if (ucn >= tuctn)
            {
                return ucn - tuctn;
            }
            else
            {
                return tuctn - ucn;
            }
        }

        /// <summary>
        /// Calculates the absolute difference in mili-seconds between a date and current date.
        /// </summary>
        /// <param name="t">Must be a local (DateTime.Now based) DateTime</param>
        /// <remarks>Self check 
        /// <code>
        /// DateTime start = DateTime.Now;
        /// Thread.Sleep(1000);
        /// Time.PeriodMS(start); // return 1000 +/- 1 milisecond.
        /// </code></remarks>
        public static long PeriodMS(DateTime t)
        {
            long tuctn;
            long ucn;

            tuctn = t.Ticks;
            ucn = DateTime.Now.Ticks;
            // Integer division truncates: 15,999 ticks give 1 ms, and anything under 10,000 ticks
            // gives 0.
            if (ucn >= tuctn)
            {
                return (ucn - tuctn) / Time.MilisecondTicks;
            }
            else
            {
                return (tuctn - ucn) / Time.MilisecondTicks;
            }
        }

        /// <summary>
        /// Calculates the absolute difference in seconds between a date and current date.
        /// </summary>
        /// <param name="t">Must be a local (DateTime.Now based) DateTime</param>
        /// <remarks>Self check 
        /// <code>
        /// DateTime start = DateTime.Now;
        /// Thread.Sleep(1000);
        /// Time.PeriodSec(start); // return 1 (or 0 if slightly less than a second).
        /// </code></remarks>
        public static long PeriodSec(DateTime t)
        {
            long tuctn;
            long ucn;

            tuctn = t.Ticks;
            ucn = DateTime.Now.Ticks;
            // Whole seconds, truncated: 19,999,999 ticks, just under two seconds, give 1.
            if (ucn >= tuctn)
            {
                return (ucn - tuctn) / Time.SecondTicks;
            }
            else
            {
                return (tuctn - ucn) / Time.SecondTicks;
            }
        }

        /// <summary>
        /// Time lapse between time (t) and now.
        /// </summary>
        /// <returns>A TimeSpan.</returns>
        public static TimeSpan Lapse(DateTime t)
        {
            // Unlike PeriodTS, the difference keeps its sign, so a t later than now gives a
            // negative TimeSpan.
            return new TimeSpan(DateTime.Now.Ticks - t.Ticks);
        }

        /// <summary>
        /// Time lapse ticks between time (t) and now.
        /// </summary>
        /// <returns>Ticks 64 bits.</returns>
        public static long LapseTicks(DateTime t)
        {
            // Signed ticks, negative when t lies in the future.
            return DateTime.Now.Ticks - t.Ticks;
        }

        /// <summary>
        /// Time lapse milisec between time (t) and now.
        /// </summary>
        /// <returns>Milisecs.</returns>
        public static long LapseMS(DateTime t)
        {
            // Division truncates toward zero for both signs, so -15,000 ticks give -1 ms and
            // -9,999 give 0.
            return (DateTime.Now.Ticks - t.Ticks) / Time.MilisecondTicks;
        }

        /// <summary>
        /// Time lapse seconds between time (t) and now.
        /// </summary>
        /// <returns>Seconds.</returns>
        public static long LapseSec(DateTime t)
        {
            // Signed whole seconds, truncated toward zero.
            return (DateTime.Now.Ticks - t.Ticks) / Time.SecondTicks;
        }

        /// <summary>
        /// Period to format "3 days 4 hours 14 minutes 28 seconds".
        /// Same as TicksToStringEN(ts.Ticks, Tick, week, true, true);
        /// </summary>
        /// <param name="ts">TimeSpan to convert.</param>
        /// <returns>String period interval.</returns>
        public static string PeriodToStringEN(TimeSpan ts)
        {
            // Week down to Tick covers every unit, so any non-zero unit may appear; the first unit
            // word is capitalised and the text ends in a dot.
            return Time.TicksToStringEN(ts.Ticks, PeriodItem.Tick, PeriodItem.Week, true, true);
        }

        /// <summary>
        /// Period to format from minPI to maxPI.
        /// </summary>
        /// <param name="ts">TimeSpan to convert.</param>
        /// <param name="minPI">Minimum items included if exist.</param>
        /// <param name="maxPI">Maximum items included if exist.</param>
        /// <param name="startUpper">Start first letter change to upper-case.</param>
        /// <param name="endDot">true dot end period. false character comma and
        /// space (", ").</param>
        /// <returns>String period interval.</returns>
        public static string PeriodToStringEN(TimeSpan ts, PeriodItem minPI, PeriodItem maxPI, bool startUpper, bool endDot)
        {
            // The bounds are passed on unchanged, and TicksToStringEN throws when minPI is above
            // maxPI.
            return Time.TicksToStringEN(ts.Ticks, minPI, maxPI, startUpper, endDot);
        }

        /// <summary>
        /// Calculates the difference between a date and current date in string.
        /// Same as TitcksToStringEN(DateTime.Now.Ticks - t.Ticks, Tick, week, true, true);
        /// </summary>
        /// <param name="t">Must be a local (DateTime.Now based) DateTime</param>
        public static string PeriodToStringEN(DateTime t)
        {
            // The signed difference is passed on. TicksToStringEN takes its absolute value, so a
            // past t and a future t the same distance away give the same text.
            return Time.TicksToStringEN(DateTime.Now.Ticks - t.Ticks, PeriodItem.Tick, PeriodItem.Week, true, true);
        }

        /// <summary>
        /// Calculates the difference between a date and current date in string.
        /// </summary>
        /// <param name="t">Must be a local (DateTime.Now based) DateTime</param>
        /// <param name="minPI">Minimum items included if exist.</param>
        /// <param name="maxPI">Maximum items included if exist.</param>
        /// <param name="startUpper">Start first letter change to upper-case.</param>
        /// <param name="endDot">true dot end period. false character comma and
        /// space (", ").</param>
        public static string PeriodToStringEN(DateTime t, PeriodItem minPI, PeriodItem maxPI, bool startUpper, bool endDot)
        {
            // Caller-chosen bounds over the signed difference to now; the sign is dropped in
            // TicksToStringEN.
            return Time.TicksToStringEN(DateTime.Now.Ticks - t.Ticks, minPI, maxPI, startUpper, endDot);
        }

        /// <summary>
        /// Convert ticks in English text.
        /// Same as TicksToStringEN(ticks, Tick, week, true, true).
        /// </summary>
        public static string TicksToStringEN(long ticks)
        {
            // Short form with the full span from weeks to ticks, a capitalised first unit word and
            // a final dot.
            return Time.TicksToStringEN(ticks, PeriodItem.Tick, PeriodItem.Week, true, true);
        }

        /// <summary>
        /// Period to format "3 dias 4 horas 14 minutos 28 segundos".
        /// Same as TicksToStringSP(ts.Ticks, Tick, week, true, true).
        /// </summary>
        /// <param name="ts">TimeSpan to convert.</param>
        /// <returns>String period interval.</returns>
        public static string PeriodToStringSP(TimeSpan ts)
        {
            // Spanish counterpart of PeriodToStringEN(TimeSpan); the unit words come from fillSP.
            return Time.TicksToStringSP(ts.Ticks, PeriodItem.Tick, PeriodItem.Week, true, true);
        }

        /// <summary>
        /// Period to format from minPI to maxPI.
        /// </summary>
        /// <param name="ts">TimeSpan to convert.</param>
        /// <param name="minPI">Minimum items included if exist.</param>
        /// <param name="maxPI">Maximum items included if exist.</param>
        /// <param name="startUpper">Start first letter change to upper-case.</param>
        /// <param name="endDot">true dot end period. false character comma and
        /// space (", ").</param>
        /// <returns>String period interval.</returns>
        public static string PeriodToStringSP(TimeSpan ts, PeriodItem minPI, PeriodItem maxPI, bool startUpper, bool endDot)
        {
            // The bounds are checked in TicksToStringSP, not here.
            return Time.TicksToStringSP(ts.Ticks, minPI, maxPI, startUpper, endDot);
        }

        /// <summary>
        /// Calculates the difference between a date and current date in string.
        /// Same as TitcksToStringSP(DateTime.Now.Ticks - t.Ticks, Tick, week, true, true);
        /// </summary>
        /// <param name="t">Must be a local (DateTime.Now based) DateTime</param>
        public static string PeriodToStringSP(DateTime t)
        {
            // A future t reads the same as a past one, because TicksToStringSP works on the
            // absolute value.
            return Time.TicksToStringSP(DateTime.Now.Ticks - t.Ticks, PeriodItem.Tick, PeriodItem.Week, true, true);
        }

        /// <summary>
        /// Calculates the difference between a date and current date in string.
        /// </summary>
        /// <param name="t">Must be a local (DateTime.Now based) DateTime</param>
        /// <param name="minPI">Minimum items included if exist.</param>
        /// <param name="maxPI">Maximum items included if exist.</param>
        /// <param name="startUpper">Start first letter change to upper-case.</param>
        /// <param name="endDot">true dot end period. false character comma and
        /// space (", ").</param>
        public static string PeriodToStringSP(DateTime t, PeriodItem minPI, PeriodItem maxPI, bool startUpper, bool endDot)
        {
            // Caller-chosen bounds over the signed difference between now and t.
            return Time.TicksToStringSP(DateTime.Now.Ticks - t.Ticks, minPI, maxPI, startUpper, endDot);
        }

        /// <summary>
        /// Convert ticks in Spanish text.
        /// Same as TicksToStringSP(ticks, Tick, week, true, true).
        /// </summary>
        public static string TicksToStringSP(long ticks)
        {
            // Default span from weeks down to ticks.
            return Time.TicksToStringSP(ticks, PeriodItem.Tick, PeriodItem.Week, true, true);
        }

        /// <summary>
        /// Convert ticks to string.
        /// </summary>
        /// <param name="ticks">ticks to convert.</param>
        /// <param name="minPI">Minimum items included if exist.</param>
        /// <param name="maxPI">Maximum items included if exist.</param>
        /// <param name="startUpper">Start first letter change to upper-case.</param>
        /// <param name="endDot">true dot end period. false character comma and
        /// space (", ").</param>
        public static unsafe string TicksToStringSP(long ticks, PeriodItem minPI, PeriodItem maxPI, bool startUpper, bool endDot)
        {
            // minPI and maxPI are compared as PeriodItem values, so the smallest unit shown must
            // not rank above the largest; Tick to Week is the widest span allowed.
            if (minPI > maxPI)
            {
                throw new ArgumentOutOfRangeException("minPI,maxPI", Errors.MIN_MAJOR_MAX);
            }
            // The text describes a size, so negative ticks are made positive. long.MinValue has no
            // positive counterpart in a long, so it is replaced by long.MaxValue, one tick
            // shorter.
            if (ticks < 0)
            {
                if (ticks == long.MinValue)
                {
                    ticks = long.MaxValue;
                }
                else
                {
                    ticks = -ticks;
                }
            }

            int first;
            int count;
            PeriodItem fpi;
            string str;

            // first is the items index of the largest non-zero unit (-1 until one is found), count
            // is the number of non-zero units, and fpi is that first unit. fpi starts at Week
            // because the Week branch sets only first.
            first = -1;
            count = 0;
            fpi = PeriodItem.Week;
            // items has one slot per unit, from index 0 for weeks to 6 for ticks. A zero span
            // allocates no slots: count stays 0, and only the zero branch runs, which never reads
            // items.
            long* items = stackalloc long[ticks < 1 ? 0 : 7];

            // Starting at maxPI, each case removes whole units of its size from the remainder and
            // moves on to the next smaller unit with goto case. It stops once nothing is left or
            // minPI has been handled. A remainder below minPI is dropped, so 90 seconds with minPI
            // Minute reads as one minute.
            switch (maxPI)
            {
                case PeriodItem.Week:
                    if (ticks >= WeekTicks)
                    {
                        items[0] = ticks / WeekTicks;
                        ticks = ticks % WeekTicks;
                        first = 0;
                        ++count;
                    }
                    // A remainder of zero ends the scan early, so units after the last non-zero
                    // one are never visited.
                    if (ticks == 0 || minPI == PeriodItem.Week)
                    {
                        break;
                    }
                    goto case PeriodItem.Day;
                case PeriodItem.Day:
                    if (ticks >= DayTicks)
                    {
                        // With maxPI Day, weeks are never taken off first, so 15 days give
                        // items[1] = 15 instead of 2 weeks and 1 day.
                        items[1] = ticks / DayTicks;
                        ticks = ticks % DayTicks;
                        // Only the first non-zero unit sets first and fpi; later units only add to
                        // count.
                        if (first == -1)
                        {
                            first = 1;
                            fpi = PeriodItem.Day;
                        }
                        ++count;
                    }
                    if (ticks == 0 || minPI == PeriodItem.Day)
                    {
                        break;
                    }
                    goto case PeriodItem.Hour;
                case PeriodItem.Hour:
                    if (ticks >= HourTicks)
                    {
                        items[2] = ticks / HourTicks;
                        ticks = ticks % HourTicks;
                        if (first == -1)
                        {
                            first = 2;
                            fpi = PeriodItem.Hour;
                        }
                        ++count;
                    }
                    if (ticks == 0 || minPI == PeriodItem.Hour)
                    {
                        break;
                    }
                    goto case PeriodItem.Minute;
                case PeriodItem.Minute:
                    if (ticks >= MinuteTicks)
                    {
                        items[3] = ticks / MinuteTicks;
                        ticks = ticks % MinuteTicks;
                        if (first == -1)
                        {
                            first = 3;
                            fpi = PeriodItem.Minute;
                        }
                        ++count;
                    }
                    if (ticks == 0 || minPI == PeriodItem.Minute)
                    {
                        break;
                    }
                    goto case PeriodItem.Second;
                case PeriodItem.Second:
                    if (ticks >= SecondTicks)
                    {
                        items[4] = ticks / SecondTicks;
                        ticks = ticks % SecondTicks;
                        if (first == -1)
                        {
                            first = 4;
                            fpi = PeriodItem.Second;
                        }
                        ++count;
                    }
                    if (ticks == 0 || minPI == PeriodItem.Second)
                    {
                        break;
                    }
                    goto case PeriodItem.Milisecond;
                case PeriodItem.Milisecond:
                    if (ticks >= MilisecondTicks)
                    {
                        items[5] = ticks / MilisecondTicks;
                        ticks = ticks % MilisecondTicks;
                        if (first == -1)
                        {
                            first = 5;
                            fpi = PeriodItem.Milisecond;
                        }
                        ++count;
                    }
                    if (ticks == 0 || minPI == PeriodItem.Milisecond)
                    {
                        break;
                    }
                    goto case PeriodItem.Tick;
                case PeriodItem.Tick:
                    // Ticks need no division: whatever is left below one millisecond is the tick
                    // count itself.
                    if (ticks != 0)
                    {
                        items[6] = ticks;
                        if (first == -1)
                        {
                            first = 6;
                            fpi = PeriodItem.Tick;
                        }
                        ++count;
                    }
                    break;
                // default is reached only for a maxPI outside the named units; count stays 0 and
                // the zero text is written.
                default:
                    break;
            }

            // The text lists count non-zero units, starting at items[first] with unit fpi. Each
            // later call moves first forward to the next non-zero slot through nextItem, stepping
            // fpi down one unit per slot, which needs neighbouring units to be one apart in
            // PeriodItem. Items before the last two end in ', ', the second-to-last ends in ' y ',
            // and the last ends in a dot or nothing.
            switch (count)
            {
                case 0:
                    // Zero span: one item of 0 in unit minPI, made plural because the number is
                    // not 1, such as '0 Segundos.'. The same text results when the whole span is
                    // smaller than minPI, such as 500 ms with minPI Second. Fifteen characters
                    // cover the longest case, '0 milisegundos.' (1 + 1 + 12 + 1).
                    str = Mutables.Create(0, 15);
                    // fillSP moves count past every character it writes, so count ends as the text
                    // length. Storing it in the int just before the first character, the string's
                    // length, cuts the string to what was written.
                    fixed (char* pstr = str)
                    {
                        Time.fillSP(pstr, ref count, 0, minPI, '\0', endDot, startUpper);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 1:
                    // One item: the first unit alone, ended by endDot. count is reset to 0 because
                    // from here on it is the write position, not the number of units.
                    str = Mutables.Create(0, 29);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillSP(pstr, ref count, items[first], fpi, '\0', endDot, startUpper);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 2:
                    // Two items are joined by ' y ', as in '1 Hora y 5 minutos.'. startUpper
                    // reaches only the first call, so later unit words stay lower-case.
                    str = Mutables.Create(0, 57);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillSP(pstr, ref count, items[first], fpi, 'y', false, startUpper);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 3:
                    // Three items: a comma after the first and ' y ' before the last, as in '2
                    // Días, 3 horas y 1 minuto.'.
                    str = Mutables.Create(0, 81);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillSP(pstr, ref count, items[first], fpi, ',', false, startUpper);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, 'y', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 4:
                    // Four items. A span of 3 days 4 hours 14 minutes 28 seconds, with maxPI Week
                    // and minPI Tick, gives first 1 and fpi Day, and so '3 Días, 4 horas, 14
                    // minutos y 28 segundos.'.
                    str = Mutables.Create(0, 101);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillSP(pstr, ref count, items[first], fpi, ',', false, startUpper);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, 'y', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 5:
                    // Buffer sizes grow with the number of items so that the longest numbers and
                    // unit words for that many items fit; a longer unit word or separator must
                    // stay within them.
                    str = Mutables.Create(0, 119);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillSP(pstr, ref count, items[first], fpi, ',', false, startUpper);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, 'y', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 6:
                    // Six non-zero items leave at most one zero slot, which is only possible when
                    // first is 0 or 1.
                    str = Mutables.Create(0, 133);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillSP(pstr, ref count, items[first], fpi, ',', false, startUpper);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, 'y', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                default:
                    // 7 is the only count left: every unit from weeks to ticks is non-zero, so
                    // first is 0, fpi is Week, and the calls walk all seven slots.
                    str = Mutables.Create(0, 150);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillSP(pstr, ref count, items[first], fpi, ',', false, startUpper);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, 'y', false, false);
                        Time.fillSP(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
            }
        }

        /// <summary>
        /// Convert ticks to string.
        /// </summary>
        /// <param name="ticks">ticks to convert.</param>
        /// <param name="minPI">Minimum items included if exist.</param>
        /// <param name="maxPI">Maximum items included if exist.</param>
        /// <param name="startUpper">Start first letter change to upper-case.</param>
        /// <param name="endDot">true dot end period. false character comma and
        /// space (", ").</param>
        public static unsafe string TicksToStringEN(long ticks, PeriodItem minPI, PeriodItem maxPI, bool startUpper, bool endDot)
        {
            // Throws ArgumentOutOfRangeException naming both parameters when minPI is above maxPI;
            // equal bounds allow at most one unit.
            if (minPI > maxPI)
            {
                throw new ArgumentOutOfRangeException("minPI,maxPI", Errors.MIN_MAJOR_MAX);
            }
            // Only the size counts: -36,000,000,000 ticks read the same as one hour, '1 Hour.'
            // with the default flags.
            if (ticks < 0)
            {
                if (ticks == long.MinValue)
                {
                    ticks = long.MaxValue;
                }
                else
                {
                    ticks = -ticks;
                }
            }

            int first;
            int count;
            PeriodItem fpi;
            string str;

            first = -1;
            count = 0;
            fpi = PeriodItem.Week;
            // Seven slots, weeks at index 0 to ticks at 6, in the order the cases below fill them;
            // a zero span allocates none and never reads them.
            long* items = stackalloc long[ticks < 1 ? 0 : 7];

            // With maxPI Week and minPI Tick, 694,800 seconds (one week, one day and one hour)
            // give 1, 1, 1 at indexes 0 to 2, count 3 and first 0. The scan stops at Hour because
            // the remainder is then zero.
            switch (maxPI)
            {
                case PeriodItem.Week:
                    if (ticks >= WeekTicks)
                    {
                        items[0] = ticks / WeekTicks;
                        ticks = ticks % WeekTicks;
                        first = 0;
                        ++count;
                    }
                    if (ticks == 0 || minPI == PeriodItem.Week)
                    {
                        break;
                    }
                    goto case PeriodItem.Day;
                case PeriodItem.Day:
                    if (ticks >= DayTicks)
                    {
                        items[1] = ticks / DayTicks;
                        ticks = ticks % DayTicks;
                        if (first == -1)
                        {
                            first = 1;
                            fpi = PeriodItem.Day;
                        }
                        ++count;
                    }
                    // minPI Day stops the scan here even when hours remain, so 1 day 23 hours with
                    // minPI Day reads '1 Day.'.
                    if (ticks == 0 || minPI == PeriodItem.Day)
                    {
                        break;
                    }
                    goto case PeriodItem.Hour;
                case PeriodItem.Hour:
                    if (ticks >= HourTicks)
                    {
                        items[2] = ticks / HourTicks;
                        ticks = ticks % HourTicks;
                        if (first == -1)
                        {
                            first = 2;
                            fpi = PeriodItem.Hour;
                        }
                        ++count;
                    }
                    if (ticks == 0 || minPI == PeriodItem.Hour)
                    {
                        break;
                    }
                    goto case PeriodItem.Minute;
                case PeriodItem.Minute:
                    if (ticks >= MinuteTicks)
                    {
                        items[3] = ticks / MinuteTicks;
                        ticks = ticks % MinuteTicks;
                        if (first == -1)
                        {
                            first = 3;
                            fpi = PeriodItem.Minute;
                        }
                        ++count;
                    }
                    if (ticks == 0 || minPI == PeriodItem.Minute)
                    {
                        break;
                    }
                    goto case PeriodItem.Second;
                case PeriodItem.Second:
                    if (ticks >= SecondTicks)
                    {
                        items[4] = ticks / SecondTicks;
                        ticks = ticks % SecondTicks;
                        if (first == -1)
                        {
                            first = 4;
                            fpi = PeriodItem.Second;
                        }
                        ++count;
                    }
                    if (ticks == 0 || minPI == PeriodItem.Second)
                    {
                        break;
                    }
                    goto case PeriodItem.Milisecond;
                case PeriodItem.Milisecond:
                    // 15,000 ticks give items[5] = 1 and leave 5,000 ticks for the Tick case,
                    // unless minPI is Milisecond.
                    if (ticks >= MilisecondTicks)
                    {
                        items[5] = ticks / MilisecondTicks;
                        ticks = ticks % MilisecondTicks;
                        if (first == -1)
                        {
                            first = 5;
                            fpi = PeriodItem.Milisecond;
                        }
                        ++count;
                    }
                    if (ticks == 0 || minPI == PeriodItem.Milisecond)
                    {
                        break;
                    }
                    goto case PeriodItem.Tick;
                case PeriodItem.Tick:
                    // A remainder of 1 to 9,999 ticks becomes the last unit, as in '1 Milisecond
                    // and 5000 ticks.'.
                    if (ticks != 0)
                    {
                        items[6] = ticks;
                        if (first == -1)
                        {
                            first = 6;
                            fpi = PeriodItem.Tick;
                        }
                        ++count;
                    }
                    break;
                default:
                    break;
            }

            // The layout is the same as in the Spanish writer, but fillEN writes the conjunction
            // as ' and ', so from two items up each English buffer is two characters larger.
            switch (count)
            {
                case 0:
                    // Zero span: '0 Ticks.' with the defaults, and at most '0 Miliseconds.' (14
                    // characters).
                    str = Mutables.Create(0, 15);
                    fixed (char* pstr = str)
                    {
                        Time.fillEN(pstr, ref count, 0, minPI, '\0', endDot, startUpper);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 1:
                    // One item; count becomes the write index for fillEN and ends as the text
                    // length.
                    str = Mutables.Create(0, 29);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillEN(pstr, ref count, items[first], fpi, '\0', endDot, startUpper);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 2:
                    // Two items, as in '1 Hour and 5 minutes.'; only the first unit word is
                    // capitalised.
                    str = Mutables.Create(0, 59);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillEN(pstr, ref count, items[first], fpi, 'y', false, startUpper);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 3:
                    // Three items, as in '1 Week, 1 day and 1 hour.' from the 694,800-second
                    // example.
                    str = Mutables.Create(0, 83);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillEN(pstr, ref count, items[first], fpi, ',', false, startUpper);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, 'y', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 4:
                    // Four items: the 3 days 4 hours 14 minutes 28 seconds span gives '3 Days, 4
                    // hours, 14 minutes and 28 seconds.'.
                    str = Mutables.Create(0, 103);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillEN(pstr, ref count, items[first], fpi, ',', false, startUpper);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, 'y', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 5:
                    str = Mutables.Create(0, 121);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillEN(pstr, ref count, items[first], fpi, ',', false, startUpper);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, 'y', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                case 6:
                    str = Mutables.Create(0, 135);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillEN(pstr, ref count, items[first], fpi, ',', false, startUpper);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, 'y', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
                default:
                    // first is 0 and fpi is Week here, so the seven calls walk from weeks down to
                    // ticks.
                    str = Mutables.Create(0, 152);
                    count = 0;
                    fixed (char* pstr = str)
                    {
                        Time.fillEN(pstr, ref count, items[first], fpi, ',', false, startUpper);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, ',', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, 'y', false, false);
                        Time.fillEN(pstr, ref count, Time.nextItem(items, ref first, ref fpi), fpi, '\0', endDot, false);
                        *(((int*)pstr) - 1) = count; // set length
                    }
                    return str;
            }
        }

        /// <summary>
        /// Writes one item at p[i] and leaves i just past it: the number, a space, the unit word, a
        /// plural 's' unless data is 1, then either a dot or the separator. The caller sizes the
        /// buffer, because p is written by index only.
        /// </summary>
        private static unsafe void fillSP(char* p, ref int i, long data, PeriodItem item, char sep, bool endDot, bool upper)
        {
            // Single digits are written as one character with no string made. data is never
            // negative here, because the callers pass sizes.
            if (data < 10)
            {
                p[i++] = (char)(data + '0');
            }
            else
            {
                string num;
                int len;

                // Larger numbers are formatted with Texts.CulInfoInvariant, and the len characters
                // are copied into the buffer at p + i.
                num = data.ToString(Texts.CulInfoInvariant);
                len = num.Length;
                fixed (char* pnum = num)
                {
                    General.Copy(pnum, p + i, len);
                }
                i += len;
            }
            p[i++] = ' ';
            // upper changes only the first letter of the unit word, not the number: '3 Días'.
            switch (item)
            {
                case PeriodItem.Week:
                    if (upper)
                    {
                        p[i++] = 'S';
                    }
                    else
                    {
                        p[i++] = 's';
                    }
                    p[i++] = 'e';
                    p[i++] = 'm';
                    p[i++] = 'a';
                    p[i++] = 'n';
                    p[i++] = 'a';
                    break;
                case PeriodItem.Day:
                    if (upper)
                    {
                        p[i++] = 'D';
                    }
                    else
                    {
                        p[i++] = 'd';
                    }
                    // 'í' is one UTF-16 character, so 'día' takes three positions.
                    p[i++] = 'í';
                    p[i++] = 'a';
                    break;
                case PeriodItem.Hour:
                    if (upper)
                    {
                        p[i++] = 'H';
                    }
                    else
                    {
                        p[i++] = 'h';
                    }
                    p[i++] = 'o';
                    p[i++] = 'r';
                    p[i++] = 'a';
                    break;
                case PeriodItem.Minute:
                    if (upper)
                    {
                        p[i++] = 'M';
                    }
                    else
                    {
                        p[i++] = 'm';
                    }
                    p[i++] = 'i';
                    p[i++] = 'n';
                    p[i++] = 'u';
                    p[i++] = 't';
                    p[i++] = 'o';
                    break;
                case PeriodItem.Second:
                    if (upper)
                    {
                        p[i++] = 'S';
                    }
                    else
                    {
                        p[i++] = 's';
                    }
                    p[i++] = 'e';
                    p[i++] = 'g';
                    p[i++] = 'u';
                    p[i++] = 'n';
                    p[i++] = 'd';
                    p[i++] = 'o';
                    break;
                case PeriodItem.Milisecond:
                    if (upper)
                    {
                        p[i++] = 'M';
                    }
                    else
                    {
                        p[i++] = 'm';
                    }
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
                case PeriodItem.Tick:
                    if (upper)
                    {
                        p[i++] = 'T';
                    }
                    else
                    {
                        p[i++] = 't';
                    }
                    p[i++] = 'i';
                    p[i++] = 'c';
                    p[i++] = 'k';
                    break;
            }
            // The plural depends on data alone: 0 and 2 or more get 's' ('0 horas', '2 horas'),
            // and 1 does not ('1 hora').
            if (data != 1)
            {
                p[i++] = 's';
            }
            // endDot overrides sep: a dot ends the text and no separator is written. With endDot
            // false, a sep of '\0', used on the last item, writes nothing.
            if (endDot)
            {
                p[i++] = '.';
            }
            else
            {
                switch (sep)
                {
                    // ',' and 'y' are markers chosen by the caller, not text to copy: ',' writes
                    // ', ' and 'y' writes ' y ' between the last two items.
                    case ',':
                        p[i++] = ',';
                        p[i++] = ' ';
                        break;
                    case 'y':
                        p[i++] = ' ';
                        p[i++] = 'y';
                        p[i++] = ' ';
                        break;
                }
            }
        }

        /// <summary>
        /// English twin of fillSP with the same layout and rules; only the unit words and the
        /// conjunction differ.
        /// </summary>
        private static unsafe void fillEN(char* p, ref int i, long data, PeriodItem item, char sep, bool endDot, bool upper)
        {
            if (data < 10)
            {
                p[i++] = (char)(data + '0');
            }
            else
            {
                string num;
                int len;

                num = data.ToString(Texts.CulInfoInvariant);
                len = num.Length;
                fixed (char* pnum = num)
                {
                    General.Copy(pnum, p + i, len);
                }
                i += len;
            }
            p[i++] = ' ';
            // Unit words are written in the singular and the plural 's' is added after the switch,
            // so 'week' becomes 'weeks' and 'tick' becomes 'ticks'.
            switch (item)
            {
                case PeriodItem.Week:
                    if (upper)
                    {
                        p[i++] = 'W';
                    }
                    else
                    {
                        p[i++] = 'w';
                    }
                    p[i++] = 'e';
                    p[i++] = 'e';
                    p[i++] = 'k';
                    break;
                case PeriodItem.Day:
                    if (upper)
                    {
                        p[i++] = 'D';
                    }
                    else
                    {
                        p[i++] = 'd';
                    }
                    p[i++] = 'a';
                    p[i++] = 'y';
                    break;
                case PeriodItem.Hour:
                    if (upper)
                    {
                        p[i++] = 'H';
                    }
                    else
                    {
                        p[i++] = 'h';
                    }
                    p[i++] = 'o';
                    p[i++] = 'u';
                    p[i++] = 'r';
                    break;
                case PeriodItem.Minute:
                    if (upper)
                    {
                        p[i++] = 'M';
                    }
                    else
                    {
                        p[i++] = 'm';
                    }
                    p[i++] = 'i';
                    p[i++] = 'n';
                    p[i++] = 'u';
                    p[i++] = 't';
                    p[i++] = 'e';
                    break;
                case PeriodItem.Second:
                    if (upper)
                    {
                        p[i++] = 'S';
                    }
                    else
                    {
                        p[i++] = 's';
                    }
                    p[i++] = 'e';
                    p[i++] = 'c';
                    p[i++] = 'o';
                    p[i++] = 'n';
                    p[i++] = 'd';
                    break;
                case PeriodItem.Milisecond:
                    if (upper)
                    {
                        p[i++] = 'M';
                    }
                    else
                    {
                        p[i++] = 'm';
                    }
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
                case PeriodItem.Tick:
                    if (upper)
                    {
                        p[i++] = 'T';
                    }
                    else
                    {
                        p[i++] = 't';
                    }
                    p[i++] = 'i';
                    p[i++] = 'c';
                    p[i++] = 'k';
                    break;
            }
            // '1 hour', but '0 hours' and '2 hours'.
            if (data != 1)
            {
                p[i++] = 's';
            }
            if (endDot)
            {
                p[i++] = '.';
            }
            else
            {
                switch (sep)
                {
                    case ',':
                        p[i++] = ',';
                        p[i++] = ' ';
                        break;
                    // The 'y' marker means the conjunction in both writers. Here it writes ' and
                    // ', two characters more than the Spanish ' y ', and the English buffer sizes
                    // allow for that.
                    case 'y':
                        p[i++] = ' ';
                        p[i++] = 'a';
                        p[i++] = 'n';
                        p[i++] = 'd';
                        p[i++] = ' ';
                        break;
                }
            }
        }

        /// <summary>
        /// Moves first to the next non-zero slot, steps fpi down one unit per slot moved, and
        /// returns the value in that slot.
        /// </summary>
        private static unsafe long nextItem(long* items, ref int first, ref PeriodItem fpi)
        {
            do
            {
                ++first;
                --fpi;
            } while (items[first] == 0);
            return items[first];
        }
        #endregion


        #region public sleep methods.

        /// <summary>
        /// MsTickCount (Environment.TickCount) shortcut.
        /// Return of Environment.TickCount.
        /// </summary>
        public static uint MsTickCount
        {
            // Environment.TickCount counts milliseconds since system start as a signed value that
            // turns negative after about 24.9 days. The uint cast reads the same bits as 0 to
            // 4,294,967,295, which wraps to 0 after about 49.7 days.
            get { return (uint)Environment.TickCount; }
        }

        /// <summary>
        /// MsTickCount (Environment.TickCount) shortcut.
        /// Return Environment.TickCount & int.MaxValue.
        /// </summary>
        public static int MsTickCountInt
        {
            // Clearing the sign bit keeps the value in 0 to int.MaxValue, and it drops back to 0
            // when TickCount turns negative, about every 24.9 days.
            get { return Environment.TickCount & int.MaxValue; }
        }

        /// <summary>
        /// Stops the execution of the current thread until the given tick,
        /// while sleeping is enabled.
        /// </summary>
        /// <param name="tickEndUtc">tick is UTCNow.Ticks, not DateTime.Now</param>
        public static bool SleepTick(long tickEndUtc)
        {
            // Polling loop: each pass reads the clock again and either sleeps another 20 ms or
            // finishes. The loop and its result both depend on EnableSleep, so a caller that
            // clears the flag gets false back instead of waiting out the full time.
            while (EnableSleep)
            {
                // Ticks have 100 nanosecods
                // 10.000 ticks = 1 milisecond
                // 10.000.000 ticks = 1 second
                long tickDif;

                Thread.Sleep(0); // yield thread for generate new UTCNow tick
                // tickEndUtc is compared with DateTime.UtcNow, so it must be a UTC tick count; a
                // local value would be off by the UTC offset.
                tickDif = tickEndUtc - DateTime.UtcNow.Ticks;
                // With less than 20 ms (200,000 ticks) left, the rest is slept in one call,
                // truncated to whole milliseconds: 150,000 ticks sleep 15 ms. A target already
                // past gives a negative difference and returns at once.
                if (tickDif < 200000) // i.e 20 miliseconds
                {
                    // exit
                    if (tickDif < MilisecondTicks) // end
                    {
                        // Less than 1 ms left counts as done. The return still reports
                        // EnableSleep, so a flag cleared just before this point shows up in the
                        // result.
                        return EnableSleep;
                    }
                    // The value is below 20 here, so the cast cannot overflow.
                    Thread.Sleep((int)(tickDif / MilisecondTicks)); // must be int
                    return EnableSleep;
                }
                // >= 20 miliseconds left, test again after 20 miliseconds
                Thread.Sleep(20);
            }
            // Reached only when EnableSleep was false at a loop check, including on entry, so
            // either no sleep happened or the wait was cut short.
            return false;
        }

        /// <summary>
        /// Stops the execution of the current thread until the given tick,
        /// while sleeping is enabled.
        /// </summary>
        /// <param name="tickEndUtc">tick is UTCNow.Ticks, not DateTime.Now</param>
        /// <param name="testMS">test every testMS miliseconds</param>
        public static bool Sleep(long tickEndUtc, int testMS)
        {
            long tickDif;
            long minTK;

            // testMS is turned into ticks with long arithmetic, so large values do not overflow.
            // With a testMS of 0, each pass before the target is only a Thread.Sleep(0) yield.
            minTK = testMS * MilisecondTicks;
            while (EnableSleep)
            {
                Thread.Sleep(0); // yield thread for generate new UTCNow tick
                tickDif = tickEndUtc - DateTime.UtcNow.Ticks;
                // With less than testMS left, the rest is slept once. tickDif / 10,000 is then
                // below testMS, so it fits the int cast.
                if (tickDif < minTK) // less testMS test now
                {
                    if (tickDif < MilisecondTicks) // end
                    {
                        return EnableSleep;
                    }
                    Thread.Sleep((int)(tickDif / MilisecondTicks)); // must be int
                    return EnableSleep;
                }
                // > testMS miliseconds test new tick (yield)
                Thread.Sleep(testMS);
            }
            // false means EnableSleep was false when checked; a wait that runs to its end returns
            // the flag's value at that moment.
            return false;
        }

        /// <summary>
        /// Stops the execution of the current thread until the given time,
        /// while sleeping is enabled.
        /// </summary>
        /// <param name="dt">Thread will sleep until this DateTime.</param>
        public static bool Sleep(DateTime dt)
        {
            // ToUniversalTime treats Local and Unspecified kinds as local time and leaves Utc
            // unchanged, so dt may be local or UTC as long as its Kind says which.
            return SleepTick(dt.ToUniversalTime().Ticks);
        }

        /// <summary>
        /// Stops the execution of the current thread until the given time,
        /// while sleeping is enabled.
        /// </summary>
        /// <param name="dt">Thread will sleep until this DateTime</param>
        /// <param name="testMS">Interval testing in miliseconds.</param>
        public static bool Sleep(DateTime dt, int testMS)
        {
            // Same conversion, but polls at the caller's interval instead of every 20 ms.
            return Sleep(dt.ToUniversalTime().Ticks, testMS);
        }

        /// <summary>
        /// Sleep current thread while sleeping is enabled.
        /// </summary>
        /// <param name="waitMS">Milliseconds to wait.</param>
        /// <param name="testMS">Test every testMS miliseconds.</param>
        public static bool Sleep(int waitMS, int testMS)
        {
            // The end point is fixed at call time; waitMS * MilisecondTicks is long arithmetic, so
            // 1,000 ms adds 10,000,000 ticks. A zero or negative wait returns at once with
            // EnableSleep's value.
            return Sleep(DateTime.UtcNow.Ticks + waitMS * MilisecondTicks, testMS);
        }

        /// <summary>
        /// Sleep current thread while sleeping is enabled.
        /// </summary>
        /// <param name="waitMS">Milliseconds to wait.</param>
        public static bool Sleep(int waitMS)
        {
            // Uses the fixed 20 ms polling of SleepTick.
            return SleepTick(DateTime.UtcNow.Ticks + waitMS * MilisecondTicks);
        }

        /// <summary>
        /// Sleep current thread while sleeping is enabled.
        /// </summary>
        /// <param name="ts">Time to wait</param>
        /// <param name="testMS">Test every testMS miliseconds.</param>
        public static bool Sleep(TimeSpan ts, int testMS)
        {
            // ts.Ticks is added directly, so a negative span puts the target in the past and the
            // call returns at once.
            return Sleep(DateTime.UtcNow.Ticks + ts.Ticks, testMS);
        }

        /// <summary>
        /// Sleep current thread while sleeping is enabled.
        /// </summary>
        /// <param name="ts">Time to wait</param>
        public static bool Sleep(TimeSpan ts)
        {
            // Same end point as the overload above, polled every 20 ms by SleepTick.
            return SleepTick(DateTime.UtcNow.Ticks + ts.Ticks);
        }
        #endregion


        #region temporal conversion

        /// <summary>
        /// Convert <c>DateTime</c> to string format <c>'yyyy-MM-dd HH:mm:ss'</c>
        /// (SQL date format) without quotes.
        /// </summary>
        /// <param name="dt"><c>DateTime</c> to convert.</param>
        /// <returns>String in date format.</returns>
        public static string DateTimeToSql(DateTime dt)
        {
            // Date and time together, without quotes.
            return DateTimeToSql(dt, false);
        }

        /// <summary>
        /// Convert <c>DateTime</c> to string format <c>'yyyy-MM-dd HH:mm:ss'</c>
        /// (SQL date format) without quotes.
        /// </summary>
        /// <param name="dt"><c>DateTime</c> to convert.</param>
        /// <param name="onlyDate"><c>true</c> only convert date. <c>false</c> convert
        /// both date and time.</param>
        /// <returns>String in date mysql format without quotes.</returns>
        public static string DateTimeToSql(DateTime dt, bool onlyDate)
        {
            // Unquoted form.
            return DateTimeToSql(dt, onlyDate, false);
        }

        /// <summary>
        /// Convert <c>DateTime</c> to string format <c>'yyyy-MM-dd HH:mm:ss'</c>
        /// (SQL date format) witch single quotes (if quotes is <c>true</c>).
        /// </summary>
        /// <param name="dt"><c>DateTime</c> to convert.</param>
        /// <param name="onlyDate"><c>true</c> only convert date. <c>false</c> convert
        /// both date and time.</param>
        /// <param name="quotes"><c>true</c> add single quotes at resulting start and end.
        /// <c>false</c> no quotes.</param>
        /// <returns>String in date format <c>'yyyy-MM-dd HH:mm:ss'</c> with single quotes.</returns>
        public static string DateTimeToSql(DateTime dt, bool onlyDate, bool quotes)
        {
            // With DateTime.MinValue as minToNull, dt <= minToNull holds only for
            // DateTime.MinValue itself, so only that value becomes the zero date.
            return DateTimeToSql(dt, onlyDate, quotes, DateTime.MinValue);
        }

        /// <summary>
        /// Convert <c>DateTime</c> to string format <c>'yyyy-MM-dd HH:mm:ss'</c>
        /// (SQL date format) witch single quotes (if quotes is <c>true</c>).
        /// </summary>
        /// <param name="dt"><c>DateTime</c> to convert.</param>
        /// <param name="onlyDate"><c>true</c> only convert date. <c>false</c> convert
        /// both date and time.</param>
        /// <param name="quotes"><c>true</c> add single quotes at resulting start and end.
        /// <c>false</c> no quotes.</param>
        /// <param name="minToNull"><c>DateTime</c> that match '0000-00-00 00:00:00'
        /// when <code><c>dt</c> &lt;= <c>minToNull</c></code>.</param>
        /// <returns>String in date format <c>'yyyy-MM-dd HH:mm:ss'</c> with single quotes.</returns>
        public static string DateTimeToSql(DateTime dt, bool onlyDate, bool quotes, DateTime minToNull)
        {
            // The quoted and unquoted branches apply the same three rules in the same order: zero
            // date first, then date only, then date and time.
            if (quotes)
            {
                // The comparison uses Ticks without regard to Kind; any value at or before
                // minToNull becomes the all-zero SQL date in place of a real one.
                if (dt <= minToNull)
                {
                    return "'0000-00-00 00:00:00'";
                }
                if (onlyDate)
                {
                    // onlyDate still gives a full timestamp with the time written as midnight, so
                    // every result has the same 19-character shape, 21 with quotes.
                    return '\'' + dt.ToString("yyyy-MM-dd", Texts.CulInfoInvariant) + " 00:00:00'";
                }
                else
                {
                    // HH is the 24-hour clock, so afternoon hours read 13 to 23 with no AM/PM
                    // marker.
                    return '\'' + dt.ToString("yyyy-MM-dd HH:mm:ss", Texts.CulInfoInvariant) + '\'';
                }
            }
            else
            {
                if (dt <= minToNull)
                {
                    // The same zero date without the surrounding quotes.
                    return "0000-00-00 00:00:00";
                }
                if (onlyDate)
                {
                    // The date-only form without quotes, still padded with a midnight time.
                    return dt.ToString("yyyy-MM-dd", Texts.CulInfoInvariant) + " 00:00:00";
                }
                else
                {
                    return dt.ToString("yyyy-MM-dd HH:mm:ss", Texts.CulInfoInvariant);
                }
            }
        }
        #endregion

        /// <returns>Number of miliseconds since the system was started, in unsigned not convertible to Int32.//U.//.</returns>
        public static uint TickCount {
            // The cast keeps the bits of Environment.TickCount, so after about 24.9 days of uptime
            // the value goes on rising instead of turning negative, and wraps to 0 after about
            // 49.7 days.
            get { return (uint)Environment.TickCount; } }

        /// <returns>Number of miliseconds since the system was started, in Int32 without the sign bit.//U.//.</returns>
        public static int TickCountInt {
            // Clearing the sign bit keeps the value non-negative, but it drops back to 0 every
            // 2^31 ms, about 24.9 days.
            get { return Environment.TickCount & int.MaxValue; } }

        /// <summary>
        /// Waits until a UTC tick deadline in 20 ms steps so EnableSleep is checked often; returns
        /// the value of EnableSleep at the end, so true means the wait finished.
        /// </summary>
        public static bool Sleep(long tickEndUtc) {
            while (EnableSleep) {
                // Yields the rest of the time slice before each check.
                Thread.Sleep(0);
                long tsi = tickEndUtc - DateTime.UtcNow.Ticks;
                // Less than 20 ms left: sleep the remainder once and stop; under 1 ms left, return
                // at once.
                if (tsi < (SecondTicks * 20) / 1000) {
                    if (tsi < MilisecondTicks) { return EnableSleep; }
                    Thread.Sleep((int)(tsi / MilisecondTicks));
                    return EnableSleep; }
                Thread.Sleep(20); }
            return false; }
    }
}
