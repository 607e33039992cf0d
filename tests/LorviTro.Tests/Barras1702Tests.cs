using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using LorviTro.com.Rutinas;
using LorviTro.Lit;
using LorviTro.Txt;
using Xunit;

namespace LorviTro.Tests
{
    public unsafe class Barras1702Tests
    {
        // CUIT 20-12345678-6, type 1, point of sale 3, CAI 12345678901234, due 2026-12-31: the
        // check digit of these 39 digits is 4.
        const string Code39 = "201234567860100031234567890123420261231";

        static Barras1702 Filled()
        {
            // As the window starts: type, point of sale and date set, then CUIT and CAI typed.
            var barras = new Barras1702(new DateTime(2026, 12, 31), 3, 1);
            // Changed only once the whole code is valid: the window redraws on it.
            Assert.Equal(ValidateResult.Validated, barras.SetearCuit("20123456786"));
            Assert.False(barras.Valido);
            Assert.Equal(ValidateResult.Changed, barras.SetearCai("12345678901234"));
            return barras;
        }

        [Fact]
        public void FieldsGiveTheFortyDigitCodeWithItsCheckDigit()
        {
            var barras = Filled();
            Assert.True(barras.Valido);
            Assert.Equal(Code39 + "4", barras.ObtenerCodigo(null, true));
            Assert.Equal(ValidateResult.NoChanged, barras.SetearPV(3));
        }

        [Fact]
        public void PastedCodeGetsOrIsCheckedAgainstItsLastDigit()
        {
            var barras = new Barras1702();
            Assert.Equal(ValidateResult.Changed, barras.Setear(Code39));
            Assert.Equal(Code39 + "4", barras.Codigo);
            Assert.Equal(12, barras.Vencimiento.Month);
            Assert.Equal(ValidateResult.ChecksumError, barras.Setear(Code39 + "5"));
            Assert.Equal(ValidateResult.ItemNotFound, barras.Setear(Code39.Substring(1)));
            // The window's placeholder is no code: it stays, with no message.
            Assert.Equal(ValidateResult.FormatError, barras.Setear("Escribir el c\u00f3digo aqu\u00ed..."));
            Assert.Equal(Code39 + "4", barras.Codigo);
        }

        [Fact]
        public void WrongFieldsAreRefused()
        {
            var barras = Filled();
            Assert.Equal(ValidateResult.ChecksumError, barras.SetearCuit("20123456787"));
            Assert.False(barras.Valido);
            Assert.Equal("", barras.CUIT);
            var e = Assert.Throws<ArgumentOutOfRangeException>(() => barras.SetearPV(9999));
            Assert.StartsWith(RutLiterales.PV_NO_VALIDO, e.Message);
        }

        [Fact]
        public void ImageBarsFollowInterleavedTwoOfFive()
        {
            var barras = Filled();
            // 576 pixels = 288 modules of 2; a dummy of twice the width skips the registration check.
            using (Bitmap bmp = barras.GenerarImagen(576, 20, 0, 0, 0d, 0, "", FontStyle.Regular,
                new SolidBrush(Color.Black), 0, 0, 0f, 0f, false, true, true, 1152, null, null))
            {
                var row = new StringBuilder();
                for (int x = 0; x < 576; x += 2)
                    row.Append(bmp.GetPixel(x, 10).R == 0 ? '1' : '0');

                // Standard ITF digit patterns (N narrow, W wide); a pair's first digit gives the
                // bars, its second the spaces.
                string[] itf = { "NNWWN", "WNNNW", "NWNNW", "WWNNN", "NNWNW", "WNWNN", "NWWNN", "NNNWW", "WNNWN", "NWNWN" };
                var expected = new StringBuilder("1010");
                string code = Code39 + "4";
                for (int i = 0; i < 40; i += 2)
                    for (int e = 0; e < 5; e++)
                    {
                        expected.Append(itf[code[i] - '0'][e] == 'W' ? "11" : "1");
                        expected.Append(itf[code[i + 1] - '0'][e] == 'W' ? "00" : "0");
                    }
                expected.Append("1101");
                Assert.Equal(expected.ToString(), row.ToString());
            }
            // With no horizontal margin the vertical one adds no height, so the bars start at the top row.
            using (Bitmap bmp = barras.GenerarImagen(576, 20, 0, 5, 0d, 0, "", FontStyle.Regular,
                new SolidBrush(Color.Black), 0, 0, 0f, 0f, false, true, true, 1152, null, null))
            {
                Assert.Equal(20, bmp.Height);
                Assert.Equal(0, bmp.GetPixel(0, 0).R);
            }
        }
    }
}
