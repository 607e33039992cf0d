/*
 * Tests LorviTro.Txt helpers. ValidateNumber runs through a wrapper, and the tests check which
 * inputs are read, normalized or refused. CodePage converts text both ways for Windows 1252 and
 * UTF-8, including characters a page lacks. Csv.CreateCsv is checked for quoting, skipped null
 * rows and replaced line breaks.
 */
using System.Globalization;
using LorviTro.Txt;
using Xunit;

namespace LorviTro.Tests
{
    public class TextTests
    {
        /// <summary>
        /// Fixes the range at 0 to 10000, the format at "0.00" and the culture at invariant, so
        /// each test varies only the text, value, mode and accept flags.
        /// </summary>
        static ValidateResult Number(ref string str, ref decimal num, NumericMode mode, NumericAccept accept)
        {
            return Validate.ValidateNumber(ref str, ref num, 0m, 10000m, true, mode, NumericDecimal.IsThousandsOnProbable,
                accept, "0.00", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ValidateNumberReadsThroughStrToNumAndRewritesTheText()
        {
            // A currency symbol, a blank, a dot as thousands mark and a comma as decimal mark; the
            // accept flags let the symbol and blank through, and the text is rewritten as 1234.50.
            string str = "$ 1.234,50";
            decimal num = 0m;
            Assert.Equal(ValidateResult.ValidatedNormalized, Number(ref str, ref num, NumericMode.Real,
                NumericAccept.ExternalSymbols | NumericAccept.ExternalBlanksAndMarks));
            Assert.Equal(1234.5m, num);
            Assert.Equal("1234.50", str);
            // Passed again with no accept flags, the rewritten text already matches the format, so
            // the result is Validated rather than ValidatedNormalized.
            Assert.Equal(ValidateResult.Validated, Number(ref str, ref num, NumericMode.Real, NumericAccept.None));

            // One mark followed by three digits is read as the thousands mark.
            str = "2.500";
            Assert.Equal(ValidateResult.ValidatedNormalized, Number(ref str, ref num, NumericMode.Real, NumericAccept.None));
            Assert.Equal(2500m, num);
        }

        [Fact]
        public void ValidateNumberRefusesWhatItsModeAndAcceptDoNotAllow()
        {
            decimal num = 7m;
            // Each input fails for a different reason: below 0, a symbol not accepted, above
            // 10000, and a blank inside the number. The text is rewritten from num's earlier value
            // 7.
            foreach (string bad in new[] { "-5", "$5", "12000", "1 2" })
            {
                string str = bad;
                Assert.Equal(ValidateResult.NoValidatedNormalized, Number(ref str, ref num, NumericMode.Real, NumericAccept.None));
                Assert.Equal("7.00", str);
            }
            string yes = "Sí";
            // In Bool mode the text "Sí" is read as 1.
            Assert.Equal(ValidateResult.ValidatedNormalized, Number(ref yes, ref num, NumericMode.Bool, NumericAccept.None));
            Assert.Equal(1m, num);
        }

        [Fact]
        public void CodePagesConvertTextBothWays()
        {
            // The Windows ANSI page of the library's defaults, one byte a character.
            var ansi = CodePage.AnsiDefault;
            Assert.Equal(1, ansi.MaxSize);
            var bytes = new byte[8];
            // In 1252, a is 0x61, ñ is 0xF1 and € is 0x80, each one byte.
            Assert.Equal(4, ansi.CharsToBytes(false, "añ€x", bytes));
            Assert.Equal(new byte[] { 0x61, 0xF1, 0x80, 0x78 }, System.Linq.Enumerable.Take(bytes, 4));
            Assert.Equal("añ€x", ansi.GetString(bytes, 0, 4));
            // A character the page lacks becomes a look-alike, or '?' where no best fit is allowed.
            Assert.Equal(2, ansi.CharsToBytes(false, "Ā中", bytes));
            Assert.Equal("A?", ansi.GetString(bytes, 0, 2));
            Assert.Equal(1, ansi.CharsToBytes(true, "Ā", bytes));
            Assert.Equal((byte)'?', bytes[0]);
            // One character at a time: '€' is exact in 1252 even where no best fit is allowed.
            Assert.Equal(0x80, ansi.CharToInt('€', true));
            // Returns -1 when the character has no exact byte in the page.
            Assert.Equal(-1, ansi.CharToInt('Ā', true));

            var utf8 = new CodePage(65001);
            Assert.Equal(4, utf8.MaxSize);
            // In UTF-8, a takes 1 byte, ñ takes 2 and € takes 3, 6 in all.
            Assert.Equal(6, utf8.CharsToBytes(false, "añ€", bytes));
            Assert.Equal("añ€", utf8.GetString(bytes, 0, 6));
            Assert.False(new CodePage(65535).IsSupported);
        }

        [Fact]
        public void CsvQuotesTextSkipsEmptyRowsAndReplacesLineBreaks()
        {
            var rows = new[] { new[] { "a", "b,c", "" }, null, new[] { "1", "x\r\ny" } };
            // The null row is skipped, text fields are quoted while "1" is left bare, the line
            // break inside "x\r\ny" becomes U+23CE, and each row ends with CRLF.
            Assert.Equal("\"a\",\"b,c\",\"\"\r\n1,\"x\u23CEy\"\r\n", Csv.CreateCsv(rows, ',', '"', '"', '\u23CE', true, true, false, false, true));
            // A quote inside a quoted field is doubled, as RFC 4180 asks.
            Assert.Equal("\"say \"\"hi\"\", ok\"\n", Csv.CreateCsv(new[] { new[] { "say \"hi\", ok" } }, ',', '"', '"', '\u23CE', false, true, false, true, true));
        }
    }
}
