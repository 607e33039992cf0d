/*
 * Converts between DateTime or SystemTime values and a one-field FileTime struct by adding or
 * removing a fixed tick offset, and calls kernel32 to shift between local time and UTC, split a
 * value into calendar parts and read the clock. Every constructor ends with TicksUTC in UTC, and
 * local forms are made only when a getter asks for them. Info caches the machine name in a static
 * field, and ComputerNameSlash reads through that cache before adding two leading backslashes.
 */
using System;
using System.Runtime.InteropServices;
using LorviTro.Txt;
using LorviTro.Lit;
using System.Security;

namespace LorviTro.Sys
{
    public struct FileTime
    {
        /// <summary>
        /// This is the only field, so the struct is exactly one long in memory; the (long*)&amp;ft
        /// casts and the ref FileTime native parameters below rely on that layout.
        /// </summary>
        public long TicksUTC;
 
        [DllImport("kernel32.dll")]
        [SuppressUnmanagedCodeSecurity]
        unsafe static extern void GetSystemTimeAsFileTime(ref FileTime ft);
        [DllImport("kernel32.dll")]
        [SuppressUnmanagedCodeSecurity]
        unsafe static extern void FileTimeToLocalFileTime(ref FileTime ftUtc, long* ft);
        [DllImport("kernel32.dll")]
        [SuppressUnmanagedCodeSecurity]
        unsafe static extern void LocalFileTimeToFileTime(long* ftLocal, long* ft);
        [DllImport("kernel32.dll")]
        [SuppressUnmanagedCodeSecurity]
        unsafe static extern bool FileTimeToSystemTime(ref FileTime ft, SystemTime* st);

        public static readonly FileTime Zero = new FileTime();
        //
        public unsafe FileTime(DateTime dt, bool utc)
        {
            // With utc set, the DateTime ticks are taken as UTC and only shifted by the offset;
            // otherwise they are read as local time and converted by the system.
            if (utc)
                TicksUTC = dt.Ticks - 504911232000000000;
            else
            {
                long l = dt.Ticks - 504911232000000000;
                long lt = 0;
                LocalFileTimeToFileTime(&l, &lt);
                TicksUTC = lt;
            }
        }
        /// <summary>
        /// Works like the utc=false branch above: only dt.Ticks is read, so dt is always treated as
        /// local time, whatever its Kind.
        /// </summary>
        public unsafe FileTime(DateTime dt)
        {
            long l = dt.Ticks - 504911232000000000;
            long lt = 0;
            LocalFileTimeToFileTime(&l, &lt);
            TicksUTC = lt;
        }
        public unsafe FileTime(SystemTime st, bool utc)
        {
            Int32 days = st.Day;
            Int32 year = st.Year;
            // Each case adds the days in the months before st.Month, with one more from March on
            // in a leap year; month 3 of 2000 hits case 2 and adds 31+29=60. Month 1 adds nothing,
            // and December or any value outside 1 to 12 lands in default.
            switch (st.Month - 1)
            {
                case 1: days += 31; break;
                case 2:
                    if ((year % 4 == 0) && (year % 100 != 0 || year % 400 == 0))
                        days += 60;
                    else days += 59;
                    break;
                case 3:
                    if ((year % 4 == 0) && (year % 100 != 0 || year % 400 == 0))
                        days += 91;
                    else days += 90;
                    break;
                case 4:
                    if ((year % 4 == 0) && (year % 100 != 0 || year % 400 == 0))
                        days += 121;
                    else days += 120;
                    break;
                case 5:
                    if ((year % 4 == 0) && (year % 100 != 0 || year % 400 == 0))
                        days += 152;
                    else days += 151;
                    break;
                case 6:
                    if ((year % 4 == 0) && (year % 100 != 0 || year % 400 == 0))
                        days += 182;
                    else days += 181;
                    break;
                case 7:
                    if ((year % 4 == 0) && (year % 100 != 0 || year % 400 == 0))
                        days += 213;
                    else days += 212;
                    break;
                case 8:
                    if ((year % 4 == 0) && (year % 100 != 0 || year % 400 == 0))
                        days += 244;
                    else days += 243;
                    break;
                case 9:
                    if ((year % 4 == 0) && (year % 100 != 0 || year % 400 == 0))
                        days += 274;
                    else days += 273;
                    break;
                case 10:
                    if (year % 4 == 0 && (year % 100 != 0 || year % 400 == 0))
                        days += 305;
                    else days += 304;
                    break;
                case 0: break;
                default:
                    if ((year % 4 == 0) && (year % 100 != 0 || year % 400 == 0))
                        days += 335;
                    else days += 334;
                    break;
            }
            Int32 a = year - 1;
            year = a;
            // Adds the days of all earlier years under the Gregorian leap rule, minus one so that
            // 1 January of year 1 gives 0; for 2000-03-01, days is 61, a=1999 adds
            // 729635+499+4-19-1, and days becomes 730179.
            days += a * 365 + year / 4 + year / 400 - year / 100 - 1;
            // year is reused as milliseconds since midnight; 01:02:03.004 gives 3723004, and
            // multiplying by 10000 turns it into 100-ns ticks.
            year = (st.Hour * 3600 + st.Minute * 60 + st.Second) * 1000 + st.Milisecond; 
            // 864000000000 is ticks per day; the sum is a DateTime-style tick count, shifted by
            // the same offset as the other constructors use.
            if (utc)
            TicksUTC = (long)days * 864000000000L + year * 10000L -504911232000000000;
	        else
            {
            long l = (long)days * 864000000000L + year * 10000L -504911232000000000;
            long lt = 0;
            LocalFileTimeToFileTime(&l, &lt);
            TicksUTC = lt;
            }
        }		

		/// <summary>
		/// Stores the raw tick count as given, with no offset or zone conversion.
		/// </summary>
		public FileTime(long ftTicksUTC)
		{
			TicksUTC = ftTicksUTC;
		}

        //
        public unsafe DateTime DateTimeLocal
        {
            get
            {
                long l = 0;
                // The system shifts the UTC value into local file-time ticks, then the offset is
                // added back to get DateTime ticks.
                FileTimeToLocalFileTime(ref this, &l);
                l += 504911232000000000;
                // Reinterprets the 64-bit value as the raw bits of a DateTime instead of calling a
                // DateTime constructor.
                return *(DateTime*)&l;
            }
        }
        public unsafe DateTime DateTimeUTC
        {
            get
            {
                long l = TicksUTC+504911232000000000;
                return *(DateTime*)&l;
            }
        }
        public unsafe SystemTime SystemTimeLocal
        {
            get
            {
                FileTime ft = FileTime.Zero;
                // ft serves as the 8-byte output buffer, which works because FileTime holds a
                // single long.
                FileTimeToLocalFileTime(ref this, (long*)&ft);
                SystemTime st = SystemTime.Zero;
                FileTimeToSystemTime(ref ft, &st);
                return st;
            }
        }
        public unsafe SystemTime SystemTimeUTC
        {
            get
            {
                SystemTime st = SystemTime.Zero;
                FileTimeToSystemTime(ref this, &st);
                return st;
            }
        }
        public static FileTime UtcNow
        {
            get
            {
                FileTime ft = FileTime.Zero;
                // The system fills ft with the current time, already in UTC file-time form.
                GetSystemTimeAsFileTime(ref ft);
                return ft;
            }
        }
        public unsafe FileTime LocalToUTC
        {
            get 
            {
                // The stored ticks are read as local time here despite the field name, so this
                // fits a FileTime that holds local ticks, such as one returned by UTCToLocal.
                long l = TicksUTC;
                FileTime ft = FileTime.Zero;
                LocalFileTimeToFileTime(&l, (long*)&ft);
                return ft;
            }
        }

        public unsafe FileTime UTCToLocal
        {get 
            { 
                FileTime ft = FileTime.Zero;
                // The result keeps local ticks in its TicksUTC field, so DateTimeUTC on it gives
                // the local clock time.
                FileTimeToLocalFileTime(ref this, (long*)&ft);
                return ft;
            }
        }
    }

    /// <summary>
    /// On the class, this covers its P/Invoke method and skips the security stack walk on each
    /// native call.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public static class Info
    {
        /// <summary>
        /// Cache for ComputerName; null means the name has not been read yet.
        /// </summary>
        static string computerName;

        /// <summary>
        /// True when computer names this machine: null, empty, "." or <see cref="ComputerName"/>
        /// (ignoring case).
        /// </summary>
        public static bool IsMyComputer(string computer)
        {
            if (string.IsNullOrEmpty(computer) || computer == ".") return true;
            return string.Equals(computer, ComputerName, StringComparison.OrdinalIgnoreCase);
        }

        [DllImport("kernel32.dll", ExactSpelling = true)]
        unsafe extern static Int32 GetComputerNameA(byte* nameBuffer, Int32* bufferSize);
        public unsafe static string ComputerName
        {
            get
            {
                if (computerName == null)
                {
                    // size goes in as the buffer capacity and, on success, comes back as the
                    // number of characters written without the terminating null; that count is
                    // what Mutables.Create receives.
                    byte* b = stackalloc byte[256];
                    Int32 size = 256;
                    if (GetComputerNameA(b, &size) != 0)
                    {
                        computerName = Mutables.Create(CodePage.AnsiDefault, b, size);
                    }
                    else
                    {
                        computerName = Others.Empty;
                    }

                }
                return computerName;
            }	
        }
		public unsafe static string ComputerNameSlash
		{
			get
			{
				string computername = ComputerName;
        			int size = computername.Length;
				// An empty name is returned unchanged, without backslashes.
				if(size!=0)
					{
						string c = Mutables.Create(size+2);
        				fixed(char *olxBuffer = c, buffer=computername)
        				{
			    			*(uint*)olxBuffer = 6029404;//"\\\\"
			    			// The single 32-bit store above fills chars 0 and 1 on a little-endian
			    			// machine; this loop copies the name into positions 2 onward, so PC1
			    			// becomes \\PC1.
			    			for (int i = 0; i != size; i++)
			    			{
				    				olxBuffer[i + 2] = buffer[i];
			    			}		
        				}
            			return c;
					}
				return computername;
			}
		}
    }
}
