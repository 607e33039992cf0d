using System.Globalization;
using LorviTro.Txt;
using Xunit;

namespace LorviTro.Tests
{
    public class TextTests
    {
        static ValidateResult Number(ref string str, ref decimal num, NumericMode mode, NumericAccept accept)
        {
            return Validate.ValidateNumber(ref str, ref num, 0m, 10000m, true, mode, NumericDecimal.IsThousandsOnProbable,
                accept, "0.00", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void ValidateNumberReadsThroughStrToNumAndRewritesTheText()
        {
            string str = "$ 1.234,50";
            decimal num = 0m;
            Assert.Equal(ValidateResult.ValidatedNormalized, Number(ref str, ref num, NumericMode.Real,
                NumericAccept.ExternalSymbols | NumericAccept.ExternalBlanksAndMarks));
            Assert.Equal(1234.5m, num);
            Assert.Equal("1234.50", str);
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
            foreach (string bad in new[] { "-5", "$5", "12000", "1 2" })
            {
                string str = bad;
                Assert.Equal(ValidateResult.NoValidatedNormalized, Number(ref str, ref num, NumericMode.Real, NumericAccept.None));
                Assert.Equal("7.00", str);
            }
            string yes = "Sí";
            Assert.Equal(ValidateResult.ValidatedNormalized, Number(ref yes, ref num, NumericMode.Bool, NumericAccept.None));
            Assert.Equal(1m, num);
        }
    }
}
