/*
 * Produces fast pseudo-random values from one static xorshift state of four 32-bit words (x, y, z,
 * w) plus the tick count recorded at the last re-seed. Every typed property, range method and fill
 * routine draws its bits from NextUInt, so each call advances the same shared sequence. The range
 * methods turn a draw into a fraction of the span, using one of the four scale constants, and then
 * add the lower bound. The pointer Fill routines write whole 32-bit draws first and finish any
 * leftover bytes with narrower draws; the array overloads pin the array and pass it to them.
 */
using System;
using LorviTro.Lit;

namespace LorviTro.Uti {
    public static class Rand {
        #region Fields
        /// <summary>
        /// Multiplying by 1/int.MaxValue maps 0..int.MaxValue onto [0, 1], with both ends included.
        /// </summary>
        private const double REAL_UNIT_INT      = 1.0/int.MaxValue;
        /// <summary>
        /// Dividing by 2^31 instead of int.MaxValue keeps the product below 1: the largest input,
        /// 2^31-1, gives 0.99999999953.
        /// </summary>
        private const double REAL_UNIT_INT1     = 1.0/(1L + int.MaxValue);
        /// <summary>
        /// The unsigned pair works the same way: 1/uint.MaxValue reaches 1, while 1/2^32 stays
        /// below 1.
        /// </summary>
        private const double REAL_UNIT_UINT     = 1.0/uint.MaxValue;
        private const double REAL_UNIT_UINT1    = 1.0/(1L + uint.MaxValue);
        private static          uint x          = (uint)Environment.TickCount;
        private static          uint w          = 273326509;
        private static          uint y          = 842502087;
        private static          uint z          = 3579807591;
        /// <summary>
        /// Tick count at the last re-seed. It starts equal to x, so a re-seed can only happen once
        /// the tick counter has moved on.
        /// </summary>
        private static          uint uInit      = x;
        #endregion Fields

        #region Properties
        public static uint NextUInt {
            get {
                /* It is an XorShift PRNG, discovered by George Marsaglia, modified
                 * to also periodically change the seed values, thus preventing
                 * the values from falling into a pattern after enough iterations.
                 *
                 * It is not meant for securely random purposes, only for widely
                 * spread values for tests and simulations.
                 *
                 * It is faster and lighter than the System.Random version.
                 */
                uint t = x^(x<<11);
                // The draw combines the oldest word x with the newest word w; y and z only shift
                // along the queue.
                t      = w^(w>>19)^(t^(t>>8));
                // The low seven bits of t are all zero in about 1 draw in 128, which bounds how
                // often the tick counter is read.
                if ((t & 0x007F) == 0) {
                    /* The system's tick counter is used to re-seed the state,
                     * but only when it changed since the last re-seed, so that
                     * there is no performance compromise.
                     */
                    uint tick = (uint)Environment.TickCount;
                    if (tick != uInit) {
                        y = 842502087^t; z = 3579807591;
                        // Mixing in the elapsed ticks makes w depend on how long it has been since
                        // the previous re-seed.
                        w = 273326509^(tick-uInit);
                        x = tick;
                        uInit = tick;
                        // The re-seed branch returns t without the normal shift, because the state
                        // has just been rebuilt.
                        return t;
                    }
                }
                // Normal step: the words move down one place (x←y, y←z, z←w) and t becomes the new
                // w.
                x = y;
                y = z; z = w;
                w = t;
                return t;
            }
        }
        public static int NextInt {
            get {
                return (int)NextUInt;
            }
        }
        public static int NextIntPos {
            get {
                // Clearing the sign bit gives a value in 0..int.MaxValue. The plain cast in
                // NextInt can give any int, negative ones included.
                return (int)(NextUInt & int.MaxValue);
            }
        }
        public static ulong NextULong {
            get {
                // Takes two draws. C# evaluates operands left to right, so the first draw fills
                // the high 32 bits.
                return ((ulong)NextUInt << 32) | NextUInt;
            }
        }
        public static long NextLong {
            get {
                return (long)NextULong;
            }
        }
        public static long NextLongPos {
            get {
                return (long)(NextULong & long.MaxValue);
            }
        }
        public static ushort NextUShort {
            get {
                return (ushort)NextUInt;
            }
        }
        public static short NextShort {
            get {
                return (short)NextUInt;
            }
        }
        public static short NextShortPos {
            get {
                // The same masking idea applied to 16 bits gives 0..32767.
                return (short)(NextUInt & short.MaxValue);
            }
        }
        public static byte NextByte {
            get {
                return (byte)NextUInt;
            }
        }
        public static sbyte NextSByte {
            get {
                return (sbyte)NextUInt;
            }
        }
        public static sbyte NextSBytePos {
            get {
                return (sbyte)(NextUInt & 127);
            }
        }
        public static unsafe float NextSingle {
            get {
                uint v;
                do {
                    /* Only values that do not jump to NaN, Infinity
                     * or -Infinity are valid.
                     */
                    v = NextUInt;
                } while ((v & 0x7F800000) == 0x7F800000);
                return *(float*)&v;
            }
        }
        public static unsafe float NextSinglePos {
            get {
                uint v;
                do { /* Same thing as in NextSingle, but with the signal bit zeroed */
                    v =  NextUInt;
                } while ((v & 0x7F800000) == 0x7F800000);
                // The sign bit is cleared after the loop; this cannot bring back a NaN or infinity
                // because the exponent field is untouched.
                v &= 0x7FFFFFFF;
                return *(float*)&v;
            }
        }
        public static bool NextBool {
            get {
                return (NextUInt & 1) != 0;
            }
        }

        /// <summary>
        /// Generates a double in the range [0, 1[.
        /// </summary>
        public static double DoubleMenor1 {
            get {
                // For example, NextIntPos = 2^30 gives exactly 0.5.
                return REAL_UNIT_INT1 * NextIntPos;
            }
        }
        #endregion Properties

        #region Binary
        /// <summary>
        /// Gera número para um intervalo. [0, max]
        /// </summary>
        /// <param name="max">Valor máximo do intervalo</param>
        /// <returns></returns>
        public static int Next(int max) {
            if (max < 0) { throw new ArgumentOutOfRangeException("max", max, Errors.NEGATIVE); }
            // res lies in [0, max], then rounds half up. Trace with max=10: a draw of 1073741823
            // gives res 4.9999999976, which truncates to 4, and the fraction 0.99 rounds it up to
            // 5. Only a draw of int.MaxValue or close to it gives max itself.
            double      res     = (REAL_UNIT_INT * NextIntPos) * max;
            int         resultado   = (int)res;
            /*Corrigo o arredondamento*/
            if (res - resultado >= 0.5) {
                resultado++;
            }
            return resultado;
        }
        /// <param name="max">Cálculo leva apenas para este valor. [0, max[</param>
        /// <returns>Gera número para um intervalo exclusivo. [0, max[</returns>
        public static int NextMinor(int max) {
            if (max < 0) { throw new ArgumentOutOfRangeException("max", max, Errors.NEGATIVE); }

            // The factor is below 1, so after truncation the result is at most max-1; max=0 always
            // gives 0.
            return (int)(REAL_UNIT_INT1 * NextIntPos * max);
        }
        /// <param name="max">Cálculo leva apenas para este valor. [0, max[</param>
        /// <returns>Gera número para um intervalo exclusivo. [0, max[</returns>
        public static uint NextMinor(uint max) {
            return (uint)(REAL_UNIT_UINT1 * NextUInt * max);
        }

        public static int NextMinor(int min, int max) {
            if (max < min) { throw new ArgumentOutOfRangeException("max", max, Errors.MIN_MAJOR_MAX); }

            max -= min;
            if (max < 0) {
                // The difference overflowed. For example, min=-2000000000 and max=2000000000 give
                // -294967296, which read as uint is the true span 4000000000. The unsigned draw
                // plus min then wraps back into the int range.
                return (int)((uint)NextMinor((uint)max) + min);
            }
            return NextMinor(max) + min;
        }
        /// <summary>
        /// Gera número para um intervalo exclusivo. [MIN, MAX[
        /// </summary>
        public static uint NextMinor(uint min, uint max) {
            // max-min cannot wrap here because max ≥ min has just been checked.
            if (max < min) { throw new ArgumentOutOfRangeException("max", max, Errors.MIN_MAJOR_MAX); }

            max -= min;
            return NextMinor(max) + min;
        }
        /// <summary>
        /// Gera número para um intervalo. [0, max]
        /// </summary>
        /// <param name="max">Valor máximo do intervalo</param>
        /// <returns></returns>
        public static uint Next(uint max) {
            // This is the unsigned form of Next(int): it scales by 1/uint.MaxValue, so a full draw
            // reaches max and the fraction rounds half up.
            double      res         = (REAL_UNIT_UINT * NextUInt) * max;
            uint        resultado   = (uint)res;
            /*Corrigo o arredondamento*/
            if (res - resultado >= 0.5) {
                resultado++;
            }
            return resultado;
        }

        public static int Next(int min, int max) {
            if (max < min) { throw new ArgumentOutOfRangeException("max", max, Errors.MIN_MAJOR_MAX); }

            max -= min;
            if (max < 0) {
                // Same overflow handling as in NextMinor(int, int), but through the inclusive
                // Next(uint).
                return (int)((uint)Next((uint)max) + min);
            }
            return Next(max) + min;
        }
        /// <summary>
        /// Gera número para um intervalo. [MIN, MAX]
        /// </summary>
        public static uint Next(uint min, uint max) {
            if (max < min) { throw new ArgumentOutOfRangeException("max", max, Errors.MIN_MAJOR_MAX); }

            max -= min;
            return Next(max) + min;
        }
        #endregion Binary

        #region Fill Methods
        public static unsafe void Fill(byte* p, int l) {
            if (l > 0) {
                // Number of whole 4-byte words; for l=7 this gives m=1, and the 3 remaining bytes
                // are handled by the switch.
                int         m = l >> 2;
                if (m != 0) {
                    uint*   p32 = (uint*)p,
                            e = p32 + m;
                    do {
                        *p32     = NextUInt;
                    } while (++p32 != e);
                    l &= 3;
                    if (l == 0) {
                        return;
                    }
                    // Continue at the first byte after the last word written.
                    p = (byte*)e;
                }
                switch (l) {
                // Three leftover bytes are written as one 16-bit draw followed by one 8-bit draw.
                case 3:     // 11:
                    *(ushort*)p = NextUShort;
                    p[2] = NextByte;
                    break;
                case 2:     // 10:
                    *(ushort*)p = NextUShort; 
                    break;

                case 1:     // 01:
                    *p = NextByte;
                    break;
                }
            }
        }
        public static unsafe void Fill(ushort* p, int l) {
            if (l > 0) {
                // Two ushorts fit in each 32-bit draw. For l=5, m=2 covers four elements, and the
                // odd fifth one is written at e.
                int         m = l >> 1;
                if (m != 0) {
                    uint*   p32 = (uint*)p,
                            e = p32 + m;
                    do {
                        *p32     = NextUInt;
                    } while (++p32 != e);
                    if ((l & 1) != 0) {
                        *(ushort*)e = NextUShort;
                    } 
                } else {
                    *p = NextUShort;
                }
            }
        }
        public static unsafe void Fill(uint* p, int l) {
            if (l > 0) {
                uint*   e = p + l;
                do {
                    *p     = NextUInt;
                } while (++p != e);
            }
        }
        public static unsafe void Fill(ulong* p, int l) {
            if (l > 0) {
                // Each ulong is filled as two 32-bit draws; e is the end of the ulong range seen
                // as uint pointers.
                uint*   p32 = (uint*)p,
                        e = (uint*)(p + l);

                do {
                    *p32    = NextUInt;
                } while (++p32 != e);
            }
        }

        public static unsafe void Fill(byte[] arr) {
            int         l = arr.Length;
            // Empty arrays return before the array is pinned; the pinned pointer is valid only
            // inside the fixed block.
            if (l != 0) {
                fixed(byte* p = arr) {
                    Fill(p, l);
                }
            }
        }
        public static unsafe void Fill(sbyte[] arr) {
            int         l = arr.Length;
            if (l != 0) {
                fixed(sbyte* p = arr) {
                    // sbyte and byte have the same size, so the byte routine fills the memory
                    // directly; the same holds for short/ushort, int/uint and long/ulong below.
                    Fill((byte*)p, l);
                }
            }
        }
        public static unsafe void Fill(short[] arr) {
            int         l = arr.Length;
            if (l != 0) {
                fixed(short* p = arr) {
                    Fill((ushort*)p, l);
                }
            }
        }
        public static unsafe void Fill(ushort[] arr) {
            int         l = arr.Length;
            if (l != 0) {
                fixed(ushort* p = arr) {
                    Fill(p, l);
                }
            }
        }
        public static unsafe void Fill(int[] arr) {
            int         l = arr.Length;
            if (l != 0) {
                fixed(int* p = arr) {
                    Fill((uint*)p, l);
                }
            }
        }
        public static unsafe void Fill(uint[] arr) {
            int         l = arr.Length;
            if (l != 0) {
                fixed(uint* p = arr) {
                    Fill(p, l);
                }
            }
        }
        public static unsafe void Fill(long[] arr) {
            int         l = arr.Length;
            if (l != 0) {
                fixed(long* p = arr) {
                    Fill((ulong*)p, l);
                }
            }
        }
        public static unsafe void Fill(ulong[] arr) {
            int         l = arr.Length;
            if (l != 0) {
                fixed(ulong* p = arr) {
                    Fill(p, l);
                }
            }
        }
        #endregion Fill Methods

        internal static int SiguienteMenor(int l) {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
