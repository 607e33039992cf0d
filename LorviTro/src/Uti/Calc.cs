/*
 * Small arithmetic helpers: the capacity rounding that the typed lists and SB use (AddIfOdd,
 * AddIfEven, MultMajor) and the proportional scaling of sizes that the barcode layout uses (Scale).
 */
using System;

namespace LorviTro.Uti
{
    public static partial class Calc
    {
        /// <summary>
        /// Makes the value even by adding one when it is odd, e.g. 9 gives 10 and 12 stays 12.
        /// </summary>
        public static int AddIfOdd(int value)
        {
            return (value & 1) != 0 ? value + 1 : value;
        }

        /// <summary>
        /// Makes the value odd by adding one when it is even, e.g. 8 gives 9 and 9 stays 9.
        /// </summary>
        public static int AddIfEven(int value)
        {
            return (value & 1) == 0 ? value + 1 : value;
        }

        /// <summary>
        /// Rounds value up to a multiple of multiple. With orEqual a value that already is a
        /// multiple is returned as it is (MultMajor(12, 4, true) gives 12); without it the next
        /// multiple above is taken (MultMajor(12, 4, false) gives 16). MultMajor(14, 4, x) gives 16.
        /// </summary>
        public static int MultMajor(int value, int multiple, bool orEqual)
        {
            int rest = value % multiple;
            if (rest == 0)
                return orEqual ? value : value + multiple;
            return value - rest + multiple;
        }

        /// <summary>
        /// Multiplies value by scale. With round the product is rounded to the nearest integer,
        /// otherwise truncated; with notZero a positive value never scales down to 0 but to 1.
        /// For example Scale(10, 0.2, true, true) gives 2 and Scale(2, 0.2, true, true) gives 1.
        /// </summary>
        public static int Scale(int value, double scale, bool round, bool notZero)
        {
            double r = value * scale;
            int result = round ? (int)Math.Round(r, MidpointRounding.AwayFromZero) : (int)r;
            if (notZero && result == 0 && value > 0)
                result = 1;
            return result;
        }

        /// <summary>
        /// Returns the factor that takes a width x height size to the requested final size. A final
        /// size of 0 is computed from the other one, keeping the proportion (width 200, height 50 and
        /// finalWidth 400 set finalHeight to 100 and return 2). When both are given they stay as
        /// they are and the smaller of the two factors is returned, so the scaled content fits.
        /// </summary>
        public static double Scale(int width, int height, ref int finalWidth, ref int finalHeight)
        {
            double scale;
            if (finalWidth == 0)
            {
                scale = (double)finalHeight / height;
                finalWidth = Scale(width, scale, true, true);
            }
            else if (finalHeight == 0)
            {
                scale = (double)finalWidth / width;
                finalHeight = Scale(height, scale, true, true);
            }
            else
                scale = Math.Min((double)finalWidth / width, (double)finalHeight / height);
            return scale;
        }
    }
}
