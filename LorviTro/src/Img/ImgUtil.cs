/*
 * Drawing helpers built on System.Drawing: packed ARGB color constants, font creation with
 * fallbacks, a Graphics set up for high-quality pixel drawing, rendering one line of text to a
 * bitmap of a requested width, and string-width measurement. RenderTextLine ties the others
 * together. It builds its font through GetFont, draws through GetGraphics, which can pre-fill via
 * ImgGeneral.FillArgb32, and uses cTransparent as a mask on the background value.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using LorviTro.Lit;
using LorviTro.Txt;

namespace LorviTro.Img {
    public static class ImgUtil {
        /// <summary>
        /// These are packed 0xAARRGGBB values as Color.ToArgb returns them: opaque white, opaque
        /// black, and white with zero alpha. The last is also used as a mask that keeps RGB and
        /// clears alpha.
        /// </summary>
        public const int cWhite = unchecked((int)4294967295);
        public const int cBlack = unchecked((int)4278190080);
        public const int cTransparent = unchecked((int)16777215);
        public static readonly Color Black = Color.Black;
        public static readonly Color White = Color.White;
        public static readonly Color Transparent = Color.Transparent;
        /// <summary>
        /// Builds a font, falling back from name to alternateName and then to
        /// ImgLiterals.MICROSOFT_SANS_SERIF, each step taken only when the previous Font
        /// constructor throws. num records the stage: 0 while the given name is tried, -1 while the
        /// alternate is tried, and 1 once the default family is in use, after which a further
        /// failure is rethrown.
        /// </summary>
        public static Font GetFont(string name, string alternateName, float emSize, FontStyle style, GraphicsUnit unit) {
            int num = 0;
            // An empty name promotes the alternate, or the default family when the alternate is
            // empty or already the default, and clears alternateName so it is not tried twice.
            if (name == null || name.Length == 0) {
                if (alternateName == null || alternateName.Length == 0 || TxtComp.EqualNCInvariant(alternateName, ImgLiterals.MICROSOFT_SANS_SERIF, false)) {
                    name = ImgLiterals.MICROSOFT_SANS_SERIF;
                    num = 1;
                } else {
                    name = alternateName;
                    num = -1;
                }
                alternateName = null;
            }
            try {
                return new Font(name, emSize, style, unit);
            } catch {
                // At sizes of 0.01 or less, the original exception is rethrown without trying any
                // other family.
                if (emSize <= 0.01f) {
                    throw;
                }
                switch (num) {
                    case 0: {
                            if (alternateName == null || alternateName.Length == 0 || TxtComp.EqualNCInvariant(alternateName, ImgLiterals.MICROSOFT_SANS_SERIF, false)) {
                                name = ImgLiterals.MICROSOFT_SANS_SERIF;
                                num = 1;
                            } else {
                                name = alternateName;
                                num = -1;
                            }
                            break;
                        }
                    case -1: {
                            name = ImgLiterals.MICROSOFT_SANS_SERIF;
                            num = 1;
                            break;
                        }
                    default: {
                            throw;
                        }
                }
                try {
                    return new Font(name, emSize, style, unit);
                } catch {
                    // Third attempt, reached only from the alternate stage.
                    if (num == -1) {// resort to Microsoft.Sans.Serif
                        return new Font(ImgLiterals.MICROSOFT_SANS_SERIF, emSize, style, unit);
                    }
                    throw;
                }
            }
        }
        /// <summary>
        /// Returns a Graphics the caller must dispose. The optional fill goes through LockBits
        /// before Graphics.FromImage and replaces every pixel, alpha included, whereas later
        /// SourceOver drawing blends into the existing pixels.
        /// </summary>
        public static Graphics GetGraphics(Bitmap bm, bool bmFill, Color fill) {
            if (bmFill) {
                ImgGeneral.FillArgb32(fill, bm);
            }
            Graphics g = Graphics.FromImage(bm);
            g.PageUnit = GraphicsUnit.Pixel;
            g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
            g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            return g;
        }
        /// <summary>
        /// Draws text once at a large size onto a temporary bitmap, crops to the area AreaArgb32
        /// reports against the background, and scales that area to exactly width pixels, keeping
        /// its aspect ratio for the height.
        /// </summary>
        public static Bitmap RenderTextLine(string text, string fName, string fAlternateName, FontStyle style, Brush brush, int width, Color bg, bool tNormalize) {
            int textL = text == null ? 0 : text.Length;
            if (textL == 0) {
                throw new ArgumentNullException(nameof(text), Lit.Errors.STRING_EMPTY);
            }
            if (width < 1) {
                throw new ArgumentOutOfRangeException(nameof(width), width, Lit.Errors.MINOR_ONE);
            }
            if (brush == null) {
                throw new ArgumentNullException(nameof(brush), Lit.Errors.NULL_OBJECT);
            }
            if (fName == null || fName.Length == 0) {
                throw new ArgumentNullException(nameof(fName), Lit.Errors.STRING_EMPTY);
            }
            // Heuristic width for the temporary bitmap. For width 200 and 10 characters: (400 / 10
            // + 1) * 200 = 8200, which is at most 65536, so the bitmap is 800 pixels wide and
            // emSize is 800 / 10 = 80 pixels. Larger products get smaller margins, down to width *
            // 1.125 above 4194304. A negative product means the int multiplication overflowed.
            int widthUnderEstimate = ((width << 1) / textL + 1) * width;
            if (widthUnderEstimate < 0 || widthUnderEstimate > 134217728) {
                throw new ArgumentOutOfRangeException(nameof(width), width, Lit.Errors.BIG_VALUE);
            }
            if (widthUnderEstimate > 4194304) {
                widthUnderEstimate = width + ((int)((uint)width >> 3));
            } else {
                if (widthUnderEstimate > 1048576) {
                    widthUnderEstimate = width + ((int)((uint)width >> 2));
                } else {
                    if (widthUnderEstimate > 262144) {
                        widthUnderEstimate = width + ((int)((uint)width >> 1));
                    } else {
                        if (widthUnderEstimate > 65536) {
                            widthUnderEstimate = width << 1;
                        } else {
                            widthUnderEstimate = (width + width) << 1;
                        }
                    }
                }
            }
            float emSize = (float)widthUnderEstimate / textL;
            Font font;
            if (fAlternateName == null || fAlternateName.Length == 0) {
                font = new Font(fName, emSize, style, GraphicsUnit.Pixel);
            } else {
                font = GetFont(fName, fAlternateName, emSize, style, GraphicsUnit.Pixel);
            }
            int height = font.Height;
            Bitmap bmTmp = new Bitmap(widthUnderEstimate, height, PixelFormat.Format32bppArgb);
            // A background that packs to 0 (fully transparent black) skips the pre-fill.
            int bgFill = bg.ToArgb();
            {
                Graphics g = GetGraphics(bmTmp, bgFill != 0, bg);
                using (StringFormat fmt = new StringFormat(0, 0)) {
                    g.DrawString(text, font, brush, 0f, 0f, fmt);
                }
                g.Dispose();
            }
            font.Dispose();
            // r becomes the source region of the final scaling, so an empty result leaves nothing
            // to scale.
            Rectangle r = ImgComp.AreaArgb32(bgFill, bmTmp, 0, 0, widthUnderEstimate, height);
            if (r.IsEmpty) {
                bmTmp.Dispose();
                throw new Exception(Lit.Errors.UNEXPECTED);
            }
            // Output height follows the cropped aspect ratio. A 600 x 90 area scaled to width 200
            // gives 90 * 200 / 600 = 30, and the result is never less than 1.
            height = Convert.ToInt32(r.Height * ((double)width / r.Width));
            if (height < 1) {
                height = 1;
            }
            Bitmap bm = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            {
                Graphics g = GetGraphics(bm, false, bg);
                Rectangle tgt = new Rectangle(0, 0, width, height);
                g.DrawImage(bmTmp, tgt, r, GraphicsUnit.Pixel);
                bmTmp.Dispose();
                g.Dispose();
            }
            if (tNormalize) {
                Rectangle rBm = new Rectangle(0, 0, width, height);
                BitmapData bd = bm.LockBits(rBm, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                // Two ReplaceArgb32 passes run over the locked pixels, both given the background
                // color with its alpha byte cleared by the cTransparent mask.
                bgFill &= cTransparent;// alpha level is invalid
                ImgComp.ReplaceArgb32(
                    0, FindMode.And,
                    cBlack, bgFill,
                    bd);
                ImgComp.ReplaceArgb32(
                    bgFill, FindMode.And,
                    bgFill, bgFill,
                    bd);
                bm.UnlockBits(bd);
            }
            return bm;
        }
        /// <summary>
        /// Returns the right edge of the bounds of the whole text, measured as one character range.
        /// The graphics and font units must match because the layout rectangle is built from
        /// font.Size and font.Height. Copying sf lets the measurable range be set without changing
        /// the caller's format.
        /// </summary>
        public static float MeasureStringWidth(Graphics g, string text, Font font, StringFormat sf) {
            if (g.PageUnit != font.Unit) {
                throw new ArgumentException(ImgLiterals.UNITS_NO_EQUAL, "g,font");
            }
            int L = text.Length;
            sf = new StringFormat(sf);
            sf.SetMeasurableCharacterRanges(new CharacterRange[] { new CharacterRange(0, L) });
            // A layout width of L * font.Size gives each character a full em of room; the returned
            // regions are disposed once the bound is read.
            Region[] regions = g.MeasureCharacterRanges(text, font, new RectangleF(0f, 0f, L * font.Size, (float)font.Height), sf);
            float result = regions[0].GetBounds(g).Right;
            foreach (Region region in regions) {
                region.Dispose();
            }
            sf.Dispose();
            return result;
        }
    }
}
