/*
 * Eight ushort date and time fields ordered like Win32 SYSTEMTIME; Zero is the all-zero default.
 */
namespace LorviTro.Sys
{
    public struct SystemTime
    {
        public ushort Year;
        public ushort Month;
        public ushort DayOfWeek;
        public ushort Day;
        public ushort Hour;
        public ushort Minute;
        public ushort Second;
        public ushort Milisecond;

        public static readonly SystemTime Zero = new SystemTime();
    }
}
