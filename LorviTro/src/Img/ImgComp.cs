using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;

using LorviTro.Lit;

namespace LorviTro.Img
{
    /// <summary>
    /// Selects how ReplaceArgb32 tests each pixel. Equal compares the pixel with find. And, Or and
    /// Xor first combine the pixel with op and then compare the result with find. Not matches every
    /// pixel that differs from find.
    /// </summary>
    public enum FindMode { Equal, And, Or, Xor, Not }

    /// <summary>Static class which contains helpful procedures for a bitmap.</summary>
    public static class ImgComp
    {
        /// <summary>
        /// Search and replace operation whose constant value is used as a comparand
        /// before replacement inside an Argb32 (32 bpp) bitmap:
        /// ReplaceArgb32(white, FindMode.Equal, 0x00FFFFFF, (empty + (last - first)) | 0x00404040, bitmap);
        /// The find condition is done individually with each pixel.
        /// </summary>
        /// <param name="find">The pixel in ARGB format used to compare until its match is found.</param>
        /// <param name="fMode">The mode used in the find condition.</param>
        /// <param name="op">The pixel in ARGB format used as an operand with the find constant value
        /// inside the find condition.</param>
        /// <param name="rep">The new pixel value in ARGB format to replace the found one.</param>
        /// <param name="bm">The bitmap in which find and replace operation will occur.</param>
        public static void ReplaceArgb32(int find, FindMode fMode, int op, int rep, Bitmap bm)
        {
            // Covers the whole bitmap, so the lock rectangle starts at the origin and has the
            // bitmap's own size.
            ReplaceArgb32(find, fMode, op, rep, bm, new Rectangle(0, 0, bm.Width, bm.Height));
        }

        /// <summary>
        /// Search and replace operation whose constant value is used as a comparand
        /// before replacement inside an Argb32 (32 bpp) rectangle of a bitmap:
        /// ReplaceArgb32(white, FindMode.Equal, 0x00FFFFFF, (empty + (last - first)) | 0x00404040, bitmap, 0, 0, 150, 150);
        /// The find condition is done individually with each pixel.
        /// </summary>
        /// <param name="find">The pixel in ARGB format used to compare until its match is found.</param>
        /// <param name="fMode">The mode used in the find condition.</param>
        /// <param name="op">The pixel in ARGB format used as an operand with the find constant value
        /// inside the find condition.</param>
        /// <param name="rep">The new pixel value in ARGB format to replace the found one.</param>
        /// <param name="bm">The bitmap in which find and replace operation will occur.</param>
        /// <param name="x">The x-coordinate of the upper-left corner of the rectangle in which
        /// the find and replace operation will take place.</param>
        /// <param name="y">The y-coordinate of the upper-left corner of the rectangle in which
        /// the find and replace operation will take place.</param>
        /// <param name="width">The width of the rectangle in which the find and replace operation
        /// will take place.</param>
        /// <param name="height">The height of the rectangle in which the find and replace operation
        /// will take place.</param>
        public static void ReplaceArgb32(int find, FindMode fMode, int op, int rep, Bitmap bm, int x, int y, int width, int height)
        {
            ReplaceArgb32(find, fMode, op, rep, bm, new Rectangle(x, y, width, height));
        }

        /// <summary>
        /// Search and replace operation whose constant value is used as a comparand
        /// before replacement inside an Argb32 (32 bpp) rectangle of a bitmap:
        /// ReplaceArgb32(white, FindMode.Equal, 0x00FFFFFF, (empty + (last - first)) | 0x00404040, bitmap, new Rectangle(0, 0, 150, 150));
        /// The find condition is done individually with each pixel.
        /// </summary>
        /// <param name="find">The pixel in ARGB format used to compare until its match is found.</param>
        /// <param name="fMode">The mode used in the find condition.</param>
        /// <param name="op">The pixel in ARGB format used as an operand with the find constant value
        /// inside the find condition.</param>
        /// <param name="rep">The new pixel value in ARGB format to replace the found one.</param>
        /// <param name="bm">The bitmap in which find and replace operation will occur.</param>
        /// <param name="rect">The rectangle in which the find and replace operation will take place.</param>
        public static void ReplaceArgb32(int find, FindMode fMode, int op, int rep, Bitmap bm, Rectangle rect)
        {
            // A negative corner or size is rejected here with a clear argument name, before
            // LockBits runs.
            if (rect.X < 0) throw new ArgumentOutOfRangeException("rect.X", rect.X, Errors.NEGATIVE);
            if (rect.Y < 0) throw new ArgumentOutOfRangeException("rect.Y", rect.Y, Errors.NEGATIVE);
            if (rect.Width < 0) throw new ArgumentOutOfRangeException("rect.Width", rect.Width, Errors.NEGATIVE);
            if (rect.Height < 0) throw new ArgumentOutOfRangeException("rect.Height", rect.Height, Errors.NEGATIVE);
            // The lock asks for Format32bppArgb, so the pixel loop always sees four bytes per
            // pixel in B, G, R, A order. Changes are written back only when UnlockBits runs.
            BitmapData bd = bm.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            ReplaceArgb32(find, fMode, op, rep, bd);
            // UnlockBits must follow the pixel work. Until it does, the bitmap stays locked and
            // cannot be locked again.
            bm.UnlockBits(bd);
        }

        /// <summary>
        /// Search and replace operation whose constant value is used as a comparand
        /// before replacement inside an Argb32 (32 bpp) bitmap:
        /// ReplaceArgb32(white, FindMode.Equal, 0x00FFFFFF, (empty + (last - first)) | 0x00404040, bd);
        /// The find condition is done individually with each pixel.
        /// </summary>
        /// <param name="find">The pixel in ARGB format used to compare until its match is found.</param>
        /// <param name="fMode">The mode used in the find condition.</param>
        /// <param name="op">The pixel in ARGB format used as an operand with the find constant value
        /// inside the find condition.</param>
        /// <param name="rep">The new pixel value in ARGB format to replace the found one.</param>
        /// <param name="bd">A BitmapData with all the bitmap data in Format32bppArgb format along with
        /// its relevant members.</param>
        public static unsafe void ReplaceArgb32(int find, FindMode fMode, int op, int rep, BitmapData bd)
        {
            // The pointer overload reads each pixel as one int. Any other pixel layout would be
            // misread, so it is refused here.
            if (bd.PixelFormat != PixelFormat.Format32bppArgb) throw new InvalidOperationException(ImgLiterals.PF_NO_ARGB32);
            // Scan0 points at the top-left pixel of the locked rectangle, not of the whole bitmap.
            // Offsets inside the loop are therefore relative to that rectangle.
            ReplaceArgb32(find, fMode, op, rep, (int*)bd.Scan0, bd.Stride, bd.Width, bd.Height);
        }

        /// <summary>
        /// Search and replace operation whose constant value is used as a comparand
        /// before replacement inside an Argb32 (32 bpp) bitmap:
        /// ReplaceArgb32(find, fMode, op, rep, pbm, stride, width, height);
        /// The find condition is done individually with each pixel.
        /// </summary>
        /// <param name="find">The pixel in ARGB format used to compare until its match is found.</param>
        /// <param name="fMode">The mode used in the find condition.</param>
        /// <param name="op">The pixel in ARGB format used as an operand with the find constant value
        /// inside the find condition.</param>
        /// <param name="rep">The new pixel value in ARGB format to replace the found one.</param>
        /// <param name="pbm">The unsafe pointer to BGRA pixel memory. The value 0 refers to Blue, 1 to Green, 2 to Red and 3 to Alpha.</param>
        /// <param name="bmStrBytes">The bitmap stride in bytes (4 — the uint length — by 'unit' by bitmap width).</param>
        /// <param name="width">The width of rectangle.</param>
        /// <param name="height">The height of rectangle.</param>
        public static unsafe void ReplaceArgb32(int find, FindMode fMode, int op, int rep, int* pbm, int bmStrBytes, int width, int height)
        {
            // The pixel loops rely on these rules. Width 0 is allowed only together with height 0,
            // and then nothing is done. Otherwise both width and height must be at least 1,
            // because each do/while runs once before it tests its count.
            if (pbm == null) throw new ArgumentNullException("pbm", Errors.NULL_POINTER);
            if (width < 1)
            {
                if (width != 0)
                    throw new ArgumentOutOfRangeException("width", width, Errors.NEGATIVE);
                if (height != 0)
                    throw new ArgumentOutOfRangeException("height", height, ImgLiterals.HEIGHT_NO_CERO);
                else return;
            }
            else
                if (height < 1)
                    throw new ArgumentOutOfRangeException("width", width, ImgLiterals.HEIGHT_MINOR_ONE);
            // The stride comes in bytes, but pbm steps in ints, so it is divided by 4. For
            // example, a stride of 600 bytes becomes 150 pixels per row. A negative stride gives a
            // value below width and is rejected by the next check.
            bmStrBytes >>= 2;
            if (bmStrBytes < width)
                throw new ArgumentOutOfRangeException("bmStrBytes", bmStrBytes << 2, ImgLiterals.STRIDE_MINOR_WIDTH);
            // i counts rows and j counts columns. w is the offset, in ints, from pbm to the start
            // of row i.
            int i = 0, w = 0, j;
            int* xy;
            switch (fMode)
            {
                // A pixel matches when (pixel & op) == find. For example, op 0x00FFFFFF ignores
                // alpha, so any white pixel matches find 0x00FFFFFF whatever its opacity.
                case FindMode.And:
                    do
                    {
                        for (j = 0, xy = pbm + w; j != width; j++)
                            if ((xy[j] & op) == find)
                                xy[j] = rep;
                        // Moving by the stride rather than by width skips any padding at the end
                        // of each row.
                        w += bmStrBytes;
                    } while (++i != height);
                    break;
                // A pixel matches when (pixel | op) == find. Bits that are set in op are forced on
                // before the comparison.
                case FindMode.Or:
                    do
                    {
                        for (j = 0, xy = pbm + w; j != width; j++)
                            if ((xy[j] | op) == find)
                                xy[j] = rep;
                        w += bmStrBytes;
                    } while (++i != height);
                    break;
                // A pixel matches when (pixel ^ op) == find. With find 0, this is the same as
                // pixel == op.
                case FindMode.Xor:
                    do
                    {
                        for (j = 0, xy = pbm + w; j != width; j++)
                            if ((xy[j] ^ op) == find)
                                xy[j] = rep;
                        w += bmStrBytes;
                    } while (++i != height);
                    break;
                // op is not used in this mode. Every pixel that is not exactly find is replaced.
                case FindMode.Not:
                    do
                    {
                        for (j = 0, xy = pbm + w; j != width; j++)
                            if (xy[j] != find)
                                xy[j] = rep;
                        w += bmStrBytes;
                    } while (++i != height);
                    break;
                // This branch handles Equal and any other enum value. op is not used.
                default:
                    do
                    {
                        for (j = 0, xy = pbm + w; j != width; j++)
                            if (xy[j] == find)
                                xy[j] = rep;
                        w += bmStrBytes;
                    } while (++i != height);
                    break;
            }
        }

        /// <summary>Get the area containing empty value of ARGB color in a 32 bits by pixel bitmap
        /// by comparing only the RGB part of the color.</summary>
        /// <param name="empty">The color that is compared against all the pixels in the bitmap.</param>
        /// <param name="bm">A Bitmap object with information about the attributes of a bitmap, consisting even of Width and Height.</param>
        /// <returns>An structure that stores the location and size of an area containing empty color.</returns>
        public static Rectangle AreaArgb32(Color empty, Bitmap bm)
        {
            // ToArgb packs the colour as 0xAARRGGBB, the same int layout the pixel loop reads.
            return AreaArgb32(empty.ToArgb(), bm);
        }

        /// <summary>Get the area containing empty value of ARGB color in a 32 bits by pixel bitmap
        /// by comparing only the RGB part of the color.</summary>
        /// <param name="empty">The color that is compared against all the pixels in the bitmap.</param>
        /// <param name="bm">A Bitmap object with information about the attributes of a bitmap, consisting even of Width and Height.</param>
        /// <returns>An structure that stores the location and size of an area containing empty color.</returns>
        public static Rectangle AreaArgb32(int empty, Bitmap bm)
        {
            // Searches the whole bitmap, starting from the origin.
            return AreaArgb32(empty, bm, new Rectangle(0, 0, bm.Width, bm.Height));
        }

        /// <summary>Get the area containing empty value of ARGB color in a 32 bits by pixel bitmap
        /// by comparing only the RGB part of the color.</summary>
        /// <param name="empty">The color that is compared against all the pixels in the bitmap.</param>
        /// <param name="bm">A Bitmap object with information about the attributes of a bitmap, consisting even of Width and Height.</param>
        /// <param name="x">The x-coordinate of the upper-left corner of the rectangle in which
        /// the search happens.</param>
        /// <param name="y">The y-coordinate of the upper-left corner of the rectangle in which
        /// the search happens.</param>
        /// <param name="width">The width of the rectangle in which the search happens.</param>
        /// <param name="height">The height of the rectangle in which the search happens.</param>
        /// <returns>An structure that stores the location and size of an area containing empty color.</returns>
        public static Rectangle AreaArgb32(Color empty, Bitmap bm, int x, int y, int width, int height)
        {
            return AreaArgb32(empty.ToArgb(), bm, x, y, width, height);
        }

        /// <summary>Get the area containing empty value of ARGB color in a 32 bits by pixel bitmap
        /// by comparing only the RGB part of the color.</summary>
        /// <param name="empty">The color that is compared against all the pixels in the bitmap.</param>
        /// <param name="bm">A Bitmap object with information about the attributes of a bitmap, consisting even of Width and Height.</param>
        /// <param name="x">The x-coordinate of the upper-left corner of the rectangle in which
        /// the search happens.</param>
        /// <param name="y">The y-coordinate of the upper-left corner of the rectangle in which
        /// the search happens.</param>
        /// <param name="width">The width of the rectangle in which the search happens.</param>
        /// <param name="height">The height of the rectangle in which the search happens.</param>
        /// <returns>An structure that stores the location and size of an area containing empty color.</returns>
        public static Rectangle AreaArgb32(int empty, Bitmap bm, int x, int y, int width, int height)
        {
            return AreaArgb32(empty, bm, new Rectangle(x, y, width, height));
        }

        /// <summary>Get the area containing empty value of ARGB color in a 32 bits by pixel bitmap
        /// by comparing only the RGB part of the color.</summary>
        /// <param name="empty">The color that is compared against all the pixels in the bitmap.</param>
        /// <param name="bm">A Bitmap object with information about the attributes of a bitmap, consisting even of Width and Height.</param>
        /// <param name="rect">The rectangle in which the search happens.</param>
        /// <returns>An structure that stores the location and size of an area containing empty color.</returns>
        public static Rectangle AreaArgb32(Color empty, Bitmap bm, Rectangle rect)
        {
            return AreaArgb32(empty.ToArgb(), bm, rect);
        }

        /// <summary>Get the area containing empty value of ARGB color in a 32 bits by pixel bitmap
        /// by comparing only the RGB part of the color.</summary>
        /// <param name="empty">The color that is compared against all the pixels in the bitmap.</param>
        /// <param name="bm">A Bitmap object with information about the attributes of a bitmap, consisting even of Width and Height.</param>
        /// <param name="rect">The rectangle in which the search happens.</param>
        /// <returns>An structure that stores the location and size of an area containing empty color.</returns>
        public static Rectangle AreaArgb32(int empty, Bitmap bm, Rectangle rect)
        {
            // A negative corner or size is rejected here, before LockBits runs.
            if (rect.X < 0)
                throw new ArgumentOutOfRangeException("rect.X", rect.X, Errors.NEGATIVE);
            if (rect.Y < 0)
                throw new ArgumentOutOfRangeException("rect.Y", rect.Y, Errors.NEGATIVE);
            if (rect.Width < 0)
                throw new ArgumentOutOfRangeException("rect.Width", rect.Width, Errors.NEGATIVE);
            if (rect.Height < 0)
                throw new ArgumentOutOfRangeException("rect.Height", rect.Height, Errors.NEGATIVE);
            // The bitmap is locked read-only, because the search never writes pixels.
            BitmapData bd = bm.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            // The result is relative to the locked rectangle, and UnlockBits must run after the
            // scan.
            Rectangle or = AreaArgb32(empty, bd);
            bm.UnlockBits(bd);
            // The offset is added back so the result is in bitmap coordinates. For example, rect
            // (10,20) with an inner result (3,4,5,6) gives (13,24,5,6). An empty result stays
            // empty and marks "nothing found".
            if (!or.IsEmpty)
            {
                or.X += rect.X;
                or.Y += rect.Y;
            }
            return or;
        }

        /// <summary>Get the Bitmap area containing empty color by comparing only its RGB value.</summary>
        /// <param name="empty">The color value that each pixel is compared against it to find the area.</param>
        /// <param name="bd">A BitmapData with all the bitmap data in Format32bppArgb format along with
        /// its relevant members.</param>
        /// <returns>An structure that stores the location and size of an area containing empty color.</returns>
        public static Rectangle AreaArgb32(Color empty, BitmapData bd)
        {
            return AreaArgb32(empty.ToArgb(), bd);
        }

        /// <summary>Get the Bitmap area containing empty color by comparing only its RGB value.</summary>
        /// <param name="empty">The color value that each pixel is compared against it to find the area.</param>
        /// <param name="bd">A BitmapData with all the bitmap data in Format32bppArgb format along with
        /// its relevant members.</param>
        /// <returns>An structure that stores the location and size of an area containing empty color.</returns>
        public static unsafe Rectangle AreaArgb32(int empty, BitmapData bd)
        {
            if (bd.PixelFormat != PixelFormat.Format32bppArgb) throw new InvalidOperationException(ImgLiterals.PF_NO_ARGB32);
            // Scan0 is the top-left pixel of the locked rectangle.
            return AreaArgb32(empty, (int*)bd.Scan0, bd.Stride, bd.Width, bd.Height);
        }

        /// <summary>Get the Bitmap area containing empty color by comparing only its RGB value.</summary>
        /// <param name="empty">The color value that each pixel is compared against it to find the area.</param>
        /// <param name="pbm">The unsafe pointer to BGRA pixel memory. The value 0 refers to Blue, 1 to Green, 2 to Red and 3 to Alpha.</param>
        /// <param name="bmStrBytes">The bitmap stride in bytes (4 — the uint length — by 'unit' by bitmap width).</param>
        /// <param name="width">The width of rectangle.</param>
        /// <param name="height">The height of rectangle.</param>
        /// <returns>An structure that stores the location and size of an area containing empty color.</returns>
        public static unsafe Rectangle AreaArgb32(Color empty, int* pbm, int bmStrBytes, int width, int height)
        {
            return AreaArgb32(empty.ToArgb(), pbm, bmStrBytes, width, height);
        }

        /// <summary>Get the Bitmap area containing empty color by comparing only its RGB value.</summary>
        /// <param name="empty">The color value that each pixel is compared against it to find the area.</param>
        /// <param name="pbm">The unsafe pointer to BGRA pixel memory. The value 0 refers to Blue, 1 to Green, 2 to Red and 3 to Alpha.</param>
        /// <param name="bmStrBytes">The bitmap stride in bytes (4 — the uint length — by 'unit' by bitmap width).</param>
        /// <param name="width">The width of rectangle.</param>
        /// <param name="height">The height of rectangle.</param>
        /// <returns>An structure that stores the location and size of an area containing empty color.</returns>
        public static unsafe Rectangle AreaArgb32(int empty, int* pbm, int bmStrBytes, int width, int height)
        {
            // The validation follows the same rules as ReplaceArgb32. A 0x0 area returns
            // Rectangle.Empty.
            if (pbm == null) throw new ArgumentNullException("pbm", Errors.NULL_POINTER);
            if (width < 1)
            {
                if (width != 0)
                    throw new ArgumentOutOfRangeException("width", width, Errors.NEGATIVE);
                if (height != 0)
                    throw new ArgumentOutOfRangeException("height", height, ImgLiterals.HEIGHT_NO_CERO);
                else return Rectangle.Empty;
            }
            else
                if (height < 1)
                    throw new ArgumentOutOfRangeException("width", width, ImgLiterals.HEIGHT_MINOR_ONE);
            // The stride is converted from bytes to ints, for example 600 bytes becomes 150.
            bmStrBytes >>= 2;
            if (bmStrBytes < width)
                throw new ArgumentOutOfRangeException("bmStrBytes", bmStrBytes << 2, ImgLiterals.STRIDE_MINOR_WIDTH);
            // left and top start past the last column and row, and right and bottom start at -1.
            // Any hit therefore replaces them. If left is still width after the scan, no pixel was
            // found.
            int i = 0, w = 0, left = width, right = -1, top = height, bottom = -1, j;
            // Pixels are read as uint so the alpha mask 0xff000000 can be used as an unsigned
            // constant.
            uint* xy;
            // Only the RGB bits of empty are kept. For example, opaque white 0xFFFFFFFF gives c =
            // 0x00FFFFFF.
            uint c = (uint)(empty & 0xffffff);
            do
            {
                // A pixel counts when it is not fully transparent and lacks at least one bit that
                // is set in c. With c = 0x00FFFFFF, the opaque yellow pixel 0xFFFFFF00 counts but
                // opaque white does not. Extra bits that are not in c never make a pixel count.
                for (j = 0, xy = (uint*)(pbm + w); j != width; j++)
                    if ((xy[j] & 0xff000000) != 0 && (xy[j] & c) != c)
                    {
                        if (j < left)
                            left = j;
                        if (j > right)
                            right = j;
                        // A hit on a later row than top updates bottom. A hit on the same row as
                        // top does not, and this case is handled after the loop.
                        if (i < top)
                            top = i;
                        else if (i > bottom)
                            bottom = i;
                    }
                w += bmStrBytes;
            } while (++i != height);
            // If no pixel was found, the result is Rectangle.Empty, which callers test with
            // IsEmpty.
            if (left == width) return Rectangle.Empty;
            if (right == -1) right = left;
            // If every hit was on one row, bottom was never set, so the area is one row high.
            if (bottom == -1) bottom = top;
            // The bounds are inclusive, so 1 is added to each size. For example, hits at (2,1) and
            // (5,3) give Rectangle(2,1,4,3).
            return new Rectangle(left, top, right - left + 1, bottom - top + 1);
        }

        /// <summary>Get the area containing a non-transparent color of ARGB value
        /// by comparing only its alpha (A) part of the color.</summary>
        /// <param name="bm">A Bitmap object with information about the attributes of a bitmap, consisting even of Width and Height.</param>
        /// <returns>An structure that stores the location and size of an area containing empty or non-transparent color.</returns>
        public static Rectangle AreaArgb32(Bitmap bm)
        {
            // Searches the whole bitmap for any pixel whose alpha is not zero.
            return AreaArgb32(bm, new Rectangle(0, 0, bm.Width, bm.Height));
        }

        /// <summary>Get the area containing a non-transparent color of ARGB value
        /// by comparing only its alpha (A) part of the color.</summary>
        /// <param name="bm">A Bitmap object with information about the attributes of a bitmap, consisting even of Width and Height.</param>
        /// <param name="x">The x-coordinate of the upper-left corner of the rectangle in which
        /// the search happens.</param>
        /// <param name="y">The y-coordinate of the upper-left corner of the rectangle in which
        /// the search happens.</param>
        /// <param name="width">The width of the rectangle in which the search happens.</param>
        /// <param name="height">The height of the rectangle in which the search happens.</param>
        /// <returns>An structure that stores the location and size of an area containing empty or non-transparent color.</returns>
        public static Rectangle AreaArgb32(Bitmap bm, int x, int y, int width, int height)
        {
            return AreaArgb32(bm, new Rectangle(x, y, width, height));
        }

        /// <summary>Get the area containing a non-transparent color of ARGB value
        /// by comparing only its alpha (A) part of the color.</summary>
        /// <param name="bm">A Bitmap object with information about the attributes of a bitmap, consisting even of Width and Height.</param>
        /// <param name="rect">The rectangle in which the search happens.</param>
        /// <returns>An structure that stores the location and size of an area containing empty or non-transparent color.</returns>
        public static Rectangle AreaArgb32(Bitmap bm, Rectangle rect)
        {
            // A negative corner or size is rejected here, before LockBits runs.
            if (rect.X < 0)
                throw new ArgumentOutOfRangeException("rect.X", rect.X, Errors.NEGATIVE);
            if (rect.Y < 0)
                throw new ArgumentOutOfRangeException("rect.Y", rect.Y, Errors.NEGATIVE);
            if (rect.Width < 0)
                throw new ArgumentOutOfRangeException("rect.Width", rect.Width, Errors.NEGATIVE);
            if (rect.Height < 0)
                throw new ArgumentOutOfRangeException("rect.Height", rect.Height, Errors.NEGATIVE);
            // The bitmap is locked read-only, and UnlockBits must follow the scan.
            BitmapData bd = bm.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            Rectangle or = AreaArgb32(bd);
            bm.UnlockBits(bd);
            // The rectangle origin is added back so the result is in bitmap coordinates.
            // Rectangle.Empty is returned unchanged.
            if (!or.IsEmpty)
            {
                or.X += rect.X;
                or.Y += rect.Y;
            }
            return or;
        }

        /// <summary>Get the Bitmap area containing a non-transparent color
        /// by comparing only its alpha (A) part of the color.</summary>
        /// <param name="bd">A BitmapData with all the bitmap data in Format32bppArgb format along with
        /// its relevant members.</param>
        /// <returns>An structure that stores the location and size of an area of a non-transparent color.</returns>
        public static unsafe Rectangle AreaArgb32(BitmapData bd)
        {
            if (bd.PixelFormat != PixelFormat.Format32bppArgb) throw new InvalidOperationException(ImgLiterals.PF_NO_ARGB32);
            // Scan0 is the top-left pixel of the locked rectangle.
            return AreaArgb32((int*)bd.Scan0, bd.Stride, bd.Width, bd.Height);
        }

        /// <summary>Get the Bitmap area containing opaque color by comparing only its alpha (A) value.</summary>
        /// <param name="pbm">The unsafe pointer to BGRA pixel memory. The value 0 refers to Blue, 1 to Green, 2 to Red and 3 to Alpha.</param>
        /// <param name="bmStrBytes">The bitmap stride in bytes (4 — the uint length — by 'unit' by bitmap width).</param>
        /// <param name="width">The width of rectangle.</param>
        /// <param name="height">The height of rectangle.</param>
        /// <returns>An structure that stores the location and size of an area of non-transparent color.</returns>
        public static unsafe Rectangle AreaArgb32(int* pbm, int bmStrBytes, int width, int height)
        {
            // A 0x0 area returns Rectangle.Empty. Otherwise width and height must both be at least
            // 1.
            if (pbm == null) throw new ArgumentNullException("pbm", Errors.NULL_POINTER);
            if (width < 1)
            {
                if (width != 0)
                    throw new ArgumentOutOfRangeException("width", width, Errors.NEGATIVE);
                if (height != 0)
                    throw new ArgumentOutOfRangeException("height", height, ImgLiterals.HEIGHT_NO_CERO);
                else return Rectangle.Empty;
            }
            else
                if (height < 1)
                    throw new ArgumentOutOfRangeException("width", width, ImgLiterals.HEIGHT_MINOR_ONE);
            // The stride is converted from bytes to ints. For example, 400 bytes becomes 100.
            bmStrBytes >>= 2;
            if (bmStrBytes < width)
                throw new ArgumentOutOfRangeException("bmStrBytes", bmStrBytes << 2, ImgLiterals.STRIDE_MINOR_WIDTH);
            // These starting values mean "nothing found yet". A left value still equal to width
            // after the scan means no pixel counted.
            int i = 0, w = 0, left = width, right = -1, top = height, bottom = -1, j;
            uint* xy;
            do
            {
                // Only the alpha byte is tested. Any alpha from 1 to 255 counts, whatever the RGB
                // values are.
                for (j = 0, xy = (uint*)(pbm + w); j != width; j++)
                    if ((xy[j] & 0xff000000) != 0)
                    {
                        if (j < left)
                            left = j;
                        if (j > right)
                            right = j;
                        // A later row updates bottom. Hits on the first row only set top, and the
                        // post-loop step covers that case.
                        if (i < top)
                            top = i;
                        else if (i > bottom)
                            bottom = i;
                    }
                w += bmStrBytes;
            } while (++i != height);
            // If no pixel was found, Rectangle.Empty is returned.
            if (left == width) return Rectangle.Empty;
            if (right == -1) right = left;
            // If all hits were on a single row, the area is one row high.
            if (bottom == -1) bottom = top;
            // The bounds are inclusive. For example, left 0 and right 9 give a width of 10.
            return new Rectangle(left, top, right - left + 1, bottom - top + 1);
        }
    }
}
