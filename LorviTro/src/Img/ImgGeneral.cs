/*
 * Copies and fills rectangular blocks of 32-bit pixels in System.Drawing bitmaps through unsafe
 * pointers. Each operation is a chain of overloads. The Bitmap-level overloads validate a
 * rectangle and lock the bitmap bits, the BitmapData overloads check pixel formats and pass Scan0
 * and Stride on, and the pointer overloads validate sizes and walk the rows, calling General.Copy
 * or General.Fill once per row. Strides are byte counts, so rows are stepped through byte
 * pointers, or, in the single-value fill path, through int pointers after the stride is divided by
 * four.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using LorviTro.Lit;
using LorviTro.Mem;

namespace LorviTro.Img {
    public static class ImgGeneral {
        /// <summary>
        /// Copies the whole source bitmap to the top-left corner of the destination.
        /// </summary>
        public static void Bitmap32Copy(Bitmap bmOrig, Bitmap bmDest) {
            Bitmap32Copy(
                bmOrig, new Rectangle(0, 0, bmOrig.Width, bmOrig.Height),
                bmDest, 0, 0);
        }
        public static void Bitmap32Copy(Bitmap bmOrig, Bitmap bmDest, int destX, int destY) {
            Bitmap32Copy(
                bmOrig, new Rectangle(0, 0, bmOrig.Width, bmOrig.Height),
                bmDest, destX, destY);
        }
        /// <summary>
        /// Wraps the coordinates in a rectangle, so the same validation and locking rules as the
        /// Rectangle overload apply.
        /// </summary>
        public static void Bitmap32Copy(Bitmap bmOrig, int origX, int origY, int width, int height, Bitmap bmDest, int destX, int destY) {
            Bitmap32Copy(bmOrig, new Rectangle(origX, origY, width, height), bmDest, destX, destY);
        }
        /// <summary>
        /// Copies the rOrig area of bmOrig to a same-sized area at (destX, destY) in bmDest. Only
        /// negative values are rejected here; a rectangle that extends past either bitmap is left
        /// to LockBits to reject.
        /// </summary>
        public static void Bitmap32Copy(
            Bitmap bmOrig, Rectangle rOrig,
            Bitmap bmDest, int destX, int destY) {
            // validations
            if (destX < 0) {
                throw new ArgumentOutOfRangeException("destX", destX, Errors.NEGATIVE);
            }
            if (destY < 0) {
                throw new ArgumentOutOfRangeException("destY", destY, Errors.NEGATIVE);
            }
            if (rOrig.X < 0) {
                throw new ArgumentOutOfRangeException("rOrig.X", rOrig.X, Errors.NEGATIVE);
            }
            if (rOrig.Y < 0) {
                throw new ArgumentOutOfRangeException("rOrig.Y", rOrig.Y, Errors.NEGATIVE);
            }
            if (rOrig.Width < 0) {
                throw new ArgumentOutOfRangeException("rOrig.Width", rOrig.Width, Errors.NEGATIVE);
            }
            if (rOrig.Height < 0) {
                throw new ArgumentOutOfRangeException("rOrig.Height", rOrig.Height, Errors.NEGATIVE);
            }
            // bitmap data preparation
            PixelFormat pF = bmOrig.PixelFormat;
            // The 48- and 64-bit formats are refused outright. Any other non-32-bit format, such
            // as 24bpp or indexed, is locked as 32bppArgb so that GDI+ converts the pixels, which
            // lets the raw copy always move 4 bytes per pixel.
            switch (pF) {
                case PixelFormat.Format48bppRgb: {
                        throw new InvalidOperationException(ImgLiterals.PF_NO_32BITS);
                    }
                case PixelFormat.Format64bppPArgb:
                case PixelFormat.Format64bppArgb: {
                        throw new InvalidOperationException(ImgLiterals.PF_NO_32BITS);
                    }
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppPArgb:
                case PixelFormat.Format32bppArgb: {
                        break;
                    }
                default: {
                        pF = PixelFormat.Format32bppArgb;
                        break;
                    }
            }
            BitmapData bdOrig = bmOrig.LockBits(rOrig, ImageLockMode.ReadOnly, pF);
            try {
                // Rectangle is a struct, so rOrig here is a local copy. Moving it to the
                // destination position keeps the source width and height, and the inner overload's
                // size check then holds by construction.
                rOrig.X = destX;
                rOrig.Y = destY;
                // The destination is locked in the source's format so the two formats match, as
                // the BitmapData overload demands. If bmDest's real format differs, GDI+ converts
                // the written bytes back into that format on UnlockBits.
                BitmapData bdDest = bmDest.LockBits(rOrig, ImageLockMode.WriteOnly, pF);
                try {
                    // copy
                    Bitmap32Copy(bdOrig, bdDest);
                } finally {
                    // finishing
                    bmDest.UnlockBits(bdDest);
                }
            } finally {
                // Released in finally, so the source lock is dropped even when the destination
                // lock or the copy throws.
                bmOrig.UnlockBits(bdOrig);
            }
        }
        /// <summary>
        /// Copies all of bdOrig into the top-left of bdDest. The destination may be larger, but
        /// both must use the same one of the three 32-bit formats, so no conversion happens here.
        /// </summary>
        public static unsafe void Bitmap32Copy(BitmapData bdOrig, BitmapData bdDest) {
            if (bdDest.Width < bdOrig.Width || bdDest.Height < bdOrig.Height) {
                throw new ArgumentOutOfRangeException("bdDest", Errors.DEST_MINOR);
            }
            switch (bdOrig.PixelFormat) {
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Format32bppPArgb:
                case PixelFormat.Format32bppArgb: {
                        if (bdOrig.PixelFormat != bdDest.PixelFormat) {
                            throw new InvalidOperationException(ImgLiterals.PF_DEST_NO_EQUAL);
                        }
                        break;
                    }
                default: {
                        throw new InvalidOperationException(ImgLiterals.PF_NO_32BITS);
                    }
            }
            // Scan0 is cast to int* only to fit the signature; the callee walks the rows with byte
            // pointers and byte strides.
            Bitmap32Copy(
            (int*)bdOrig.Scan0,
            (int*)bdDest.Scan0,
            bdOrig.Stride,
            bdDest.Stride,
            bdOrig.Width,
            bdOrig.Height);
        }
        /// <summary>
        /// Copies height rows of width 32-bit pixels between buffers whose rows are oStrBytes and
        /// dStrBytes bytes apart. For example, width 10, height 3 and strides 48 and 40: each row
        /// moves 40 bytes, source offsets are 0, 48 and 96, and destination offsets are 0, 40 and
        /// 80, so the padding at the end of each source row is skipped.
        /// </summary>
        public static unsafe void Bitmap32Copy(
            int* pOrig, int* pDest,
            int oStrBytes, int dStrBytes,
            int width, int height) {
            // validations
            if ((IntPtr)pOrig == IntPtr.Zero) {
                throw new ArgumentNullException("pOrig", Errors.NULL_POINTER);
            }
            if ((IntPtr)pDest == IntPtr.Zero) {
                throw new ArgumentNullException("pDest", Errors.NULL_POINTER);
            }
            if (width < 0) {
                throw new ArgumentOutOfRangeException("width", width, Errors.NEGATIVE);
            }
            // Row length in bytes at four per pixel. A zero-width block is accepted only with zero
            // height, and then copies nothing.
            int wBytes = width << 2;
            if (wBytes == 0) {
                if (height != 0) {
                    throw new ArgumentOutOfRangeException("height", height, ImgLiterals.HEIGHT_NO_CERO);
                }
                return;
            }
            if (height < 1) {
                throw new ArgumentOutOfRangeException("width", width, ImgLiterals.HEIGHT_MINOR_ONE);
            }
            // A stride below the row length would make rows overlap. This check also rejects
            // negative strides, such as those of bottom-up bitmaps.
            if (oStrBytes < wBytes) {
                throw new ArgumentOutOfRangeException("oStrBytes", oStrBytes, ImgLiterals.STRIDE_MINOR_WIDTH);
            }
            if (dStrBytes < wBytes) {
                throw new ArgumentOutOfRangeException("dStrBytes", dStrBytes, ImgLiterals.STRIDE_MINOR_WIDTH);
            }
            // block copy
            byte* bOrig = (byte*)pOrig;
            byte* bDest = (byte*)pDest;
            // The do-while runs its body before testing, which is why height must be at least 1;
            // the ++i != height test stops after exactly height rows.
            int i = 0;
            int oBytes = 0;
            int dBytes = 0;
            do {
                General.Copy(
                    bOrig + oBytes,
                    bDest + dBytes,
                    wBytes);
                oBytes += oStrBytes;
                dBytes += dStrBytes;
            } while (++i != height);
        }
        /// <summary>
        /// Color.ToArgb packs the color into an int as 0xAARRGGBB, and every int overload writes
        /// that value as one pixel.
        /// </summary>
        public static void FillArgb32(Color fill, Bitmap bm) {
            FillArgb32(fill.ToArgb(), bm);
        }
        public static void FillArgb32(int fill, Bitmap bm) {
            FillArgb32(fill, bm, new Rectangle(0, 0, bm.Width, bm.Height));
        }
        public static void FillArgb32(Color fill, Bitmap bm, int x, int y, int width, int height) {
            FillArgb32(fill.ToArgb(), bm, x, y, width, height);
        }
        public static void FillArgb32(int fill, Bitmap bm, int x, int y, int width, int height) {
            FillArgb32(fill, bm, new Rectangle(x, y, width, height));
        }
        public static void FillArgb32(Color fill, Bitmap bm, Rectangle rect) {
            FillArgb32(fill.ToArgb(), bm, rect);
        }
        /// <summary>
        /// Fills rect of bm with one ARGB value. The bitmap is locked as 32bppArgb whatever its
        /// real format, so GDI+ converts the pixels and writes them back on UnlockBits.
        /// </summary>
        public static void FillArgb32(int fill, Bitmap bm, Rectangle rect) {
            if (rect.X < 0) {
                throw new ArgumentOutOfRangeException("rect.X", rect.X, Errors.NEGATIVE);
            }
            if (rect.Y < 0) {
                throw new ArgumentOutOfRangeException("rect.Y", rect.Y, Errors.NEGATIVE);
            }
            if (rect.Width < 0) {
                throw new ArgumentOutOfRangeException("rect.Width", rect.Width, Errors.NEGATIVE);
            }
            if (rect.Height < 0) {
                throw new ArgumentOutOfRangeException("rect.Height", rect.Height, Errors.NEGATIVE);
            }
            BitmapData bd = bm.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            FillArgb32(fill, bd);
            bm.UnlockBits(bd);
        }
        public static void FillArgb32(Color fill, BitmapData bd) {
            FillArgb32(fill.ToArgb(), bd);
        }
        /// <summary>
        /// Only 32bppArgb is accepted here, unlike the copy path, which takes any of the three
        /// 32-bit formats; the fill value is written as-is.
        /// </summary>
        public static unsafe void FillArgb32(int fill, BitmapData bd) {
            if (bd.PixelFormat != PixelFormat.Format32bppArgb) {
                throw new InvalidOperationException(ImgLiterals.PF_NO_ARGB32);
            }
            FillArgb32(fill, (int*)bd.Scan0, bd.Stride, bd.Width, bd.Height);
        }
        public static unsafe void FillArgb32(Color fill, int* pbm, int bmStrBytes, int width, int height) {
            FillArgb32(fill.ToArgb(), pbm, bmStrBytes, width, height);
        }
        /// <summary>
        /// Writes fill into the first width pixels of each of height rows starting at pbm. Zero
        /// width with zero height does nothing; zero width with any other height is rejected.
        /// </summary>
        public static unsafe void FillArgb32(int fill, int* pbm, int bmStrBytes, int width, int height) {
            // verifications
            if ((IntPtr)pbm == IntPtr.Zero) {
                throw new ArgumentNullException("pbm", Errors.NULL_POINTER);
            }
            if (width < 1) {
                if (width != 0) {
                    throw new ArgumentOutOfRangeException("width", width, Errors.NEGATIVE);
                }
                if (height != 0) {
                    throw new ArgumentOutOfRangeException("height", height, ImgLiterals.HEIGHT_NO_CERO);
                }
                return;
            }
            if (height < 1) {
                throw new ArgumentOutOfRangeException("width", width, ImgLiterals.HEIGHT_MINOR_ONE);
            }
            // pbm is an int pointer, so the byte stride is turned into a stride in pixels. For
            // example, a 4000-byte stride moves 1000 ints per row. The error message reports the
            // value shifted back, a byte count rounded down to a multiple of four.
            bmStrBytes >>= 2;
            if (bmStrBytes < width) {
                throw new ArgumentOutOfRangeException("bmStrBytes", bmStrBytes << 2, ImgLiterals.STRIDE_MINOR_WIDTH);
            }
            // fill
            int i = 0;
            int d = 0;
            // d counts pixels, not bytes, so pbm + d lands on the start of row i.
            do {
                General.Fill(pbm + d, width, fill);
                d += bmStrBytes;
            } while (++i != height);
        }
        /// <summary>
        /// The int* overloads take a row pattern instead of a single color. fill must point to at
        /// least width 32-bit values, and that same row is written into every row of the target
        /// area.
        /// </summary>
        public static unsafe void FillArgb32(int* fill, Bitmap bm) {
            FillArgb32(fill, bm, new Rectangle(0, 0, bm.Width, bm.Height));
        }
        public static unsafe void FillArgb32(int* fill, Bitmap bm, int x, int y, int width, int height) {
            FillArgb32(fill, bm, new Rectangle(x, y, width, height));
        }
        public static unsafe void FillArgb32(int* fill, Bitmap bm, Rectangle rect) {
            if (rect.X < 0) {
                throw new ArgumentOutOfRangeException("rect.X", rect.X, Errors.NEGATIVE);
            }
            if (rect.Y < 0) {
                throw new ArgumentOutOfRangeException("rect.Y", rect.Y, Errors.NEGATIVE);
            }
            if (rect.Width < 0) {
                throw new ArgumentOutOfRangeException("rect.Width", rect.Width, Errors.NEGATIVE);
            }
            if (rect.Height < 0) {
                throw new ArgumentOutOfRangeException("rect.Height", rect.Height, Errors.NEGATIVE);
            }
            BitmapData bd = bm.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            FillArgb32(fill, bd);
            bm.UnlockBits(bd);
        }
        public static unsafe void FillArgb32(int* fill, BitmapData bd) {
            if (bd.PixelFormat != PixelFormat.Format32bppArgb) {
                throw new InvalidOperationException(ImgLiterals.PF_NO_ARGB32);
            }
            FillArgb32(fill, (int*)bd.Scan0, bd.Stride, bd.Width, bd.Height);
        }
        /// <summary>
        /// Copies width * 4 bytes from fill into each row. fill is never advanced, so every row
        /// receives the identical pattern. The stride stays in bytes here because the copy uses
        /// byte pointers.
        /// </summary>
        public static unsafe void FillArgb32(int* fill, int* pbm, int bmStrBytes, int width, int height) {
            if ((IntPtr)pbm == IntPtr.Zero) {
                throw new ArgumentNullException("pbm", Errors.NULL_POINTER);
            }
            if ((IntPtr)fill == IntPtr.Zero) {
                throw new ArgumentNullException("fill", Errors.NULL_POINTER);
            }
            if (width < 1) {
                if (width != 0) {
                    throw new ArgumentOutOfRangeException("width", width, Errors.NEGATIVE);
                }
                if (height != 0) {
                    throw new ArgumentOutOfRangeException("height", height, ImgLiterals.HEIGHT_NO_CERO);
                }
                return;
            }
            if (height < 1) {
                throw new ArgumentOutOfRangeException("width", width, ImgLiterals.HEIGHT_MINOR_ONE);
            }
            int bytes = width << 2;
            if (bmStrBytes < bytes) {
                throw new ArgumentOutOfRangeException("bmStrBytes", bmStrBytes, ImgLiterals.STRIDE_MINOR_WIDTH);
            }
            int i = 0;
            int offset = 0;
            byte* bFill = (byte*)fill;
            byte* bPbm = (byte*)pbm;
            do {
                General.Copy(bFill, bPbm + offset, bytes);
                offset += bmStrBytes;
            } while (++i != height);
        }
    }
}
