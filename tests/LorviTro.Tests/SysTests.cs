/*
 * Tests three LorviTro.Sys helpers. IniReader is run against a temporary file through writes,
 * typed reads, listing and removal, ending with a reformat checked against the exact file text.
 * FileTime is converted between DateTime, the system time fields and local time. Info's
 * computer-name checks are compared with Environment.
 */
using System;
using System.IO;
using LorviTro.Sys;
using Xunit;

namespace LorviTro.Tests
{
    public class SysTests
    {
        [Fact]
        public void IniReaderWritesReadsListsAndRemovesKeysAndSections()
        {
            // A new GUID in the name keeps runs from sharing a file, and finally deletes it.
            string file = Path.Combine(Path.GetTempPath(), "lorvitro-" + Guid.NewGuid().ToString("N") + ".ini");
            var ini = new IniReader(file);
            // A missing file gives the default and is not created by reading.
            Assert.Equal("none", ini.GetString("Main", "Name", "none"));
            Assert.False(File.Exists(file));
            try
            {
                ini.WriteKey("Main", "Name", "Año 2026");
                ini.WriteKey("Main", "Count", "-1");
                ini.WriteKey("Other", "Flag", "yes");
                // Rewriting Name replaces the value in place: the key list still gives Name before
                // Count.
                ini.WriteKey("Main", "Name", "Ñandú");
                // A value longer than the read buffer grows it and is read whole.
                string longValue = new string('x', 2000);
                ini.WriteKey("Long", "Value", longValue);
                Assert.Equal(longValue, ini.GetString("Long", "Value", ""));
                // Removing the section here leaves only Main and Other for the section list below.
                ini.RemoveSection("Long");
                // Section and key names are found whatever their case; the value keeps its own.
                Assert.Equal("Ñandú", ini.GetString("main", "NAME", "none"));
                // The stored "-1" is read as a negative number, and the default 7 applies only
                // where the key is missing.
                Assert.Equal(-1, ini.GetInt("Main", "Count", 7));
                Assert.True(ini.GetBool("Other", "Flag", false));
                Assert.Equal("none", ini.GetString("Main", "Missing", "none"));
                Assert.Equal(7, ini.GetInt("Nowhere", "Count", 7));
                // Sections and keys come back in the order they were first written.
                Assert.Equal(new[] { "Main", "Other" }, ini.GetSectionNames());
                Assert.Equal(new[] { "Name", "Count" }, ini.GetKeyNames("Main"));
                Assert.Empty(ini.GetKeyNames("Nowhere"));

                ini.RemoveKey("Main", "Count");
                Assert.False(ini.KeyExist("Main", "Count"));
                ini.RemoveSection("Other");
                Assert.Equal(new[] { "Main" }, ini.GetSectionNames());

                ini.WriteKey("Main", "Empty", "");
                // After the reformat, the empty key no longer appears in the file, and the section
                // ends with a blank line; the text is read as code page 1252 to match how Ñandú is
                // stored.
                ini.Reformat(true, false);
                Assert.Equal("[Main]\r\nName=Ñandú\r\n\r\n", File.ReadAllText(file, System.Text.Encoding.GetEncoding(1252)));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void FileTimeConvertsThroughTheSystemClockAndTimeZone()
        {
            // The one-second slack on each side keeps clock resolution from putting the reading
            // outside the range.
            var before = DateTime.UtcNow.AddSeconds(-1);
            var now = FileTime.UtcNow.DateTimeUTC;
            Assert.InRange(now, before, DateTime.UtcNow.AddSeconds(1));

            var st = new FileTime(new DateTime(2026, 12, 25, 14, 30, 5, 250), true).SystemTimeUTC;
            // December 25, 2026 falls on a Friday, which is 5 in this Sunday-based day of week,
            // ahead of Day in the structure's order.
            Assert.Equal(new ushort[] { 2026, 12, 5, 25, 14, 30, 5, 250 },
                new[] { st.Year, st.Month, st.DayOfWeek, st.Day, st.Hour, st.Minute, st.Second, st.Milisecond });

            var local = new DateTime(2026, 7, 1, 8, 0, 0);
            // A local DateTime is stored as UTC, and DateTimeLocal converts it back to the same
            // ticks.
            Assert.Equal(local.ToUniversalTime().Ticks, new FileTime(local).DateTimeUTC.Ticks);
            Assert.Equal(local.Ticks, new FileTime(local).DateTimeLocal.Ticks);
        }

        [Fact]
        public void InfoKnowsThisComputerByName()
        {
            // Compared ignoring case, against the machine name up to its first dot.
            Assert.Equal(Environment.MachineName.Split('.')[0], Info.ComputerName, true);
            Assert.Equal(@"\\" + Info.ComputerName, Info.ComputerNameSlash);
            // "." stands for this computer, while a different name does not match.
            Assert.True(Info.IsMyComputer("."));
            Assert.False(Info.IsMyComputer(Info.ComputerName + "x"));
        }
    }
}
