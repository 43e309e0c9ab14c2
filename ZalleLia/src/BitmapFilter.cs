using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace ZalleLia
{
    /// <summary>
    /// Pixel filters for the shape images. Each works in place on a 32 bit ARGB copy of the
    /// pixels and leaves the alpha channel alone, so the transparent area around a cropped shape
    /// stays transparent; only the opacity helpers change alpha.
    /// </summary>
    public static class BitmapFilter
    {
        // the jitter pattern is seeded, so re-running a filter list draws the same image again
        private const int JITTER_SEED = 7919;

        #region pixel access

        /// <summary>
        /// Copies the pixels out as ARGB ints, row by row without padding.
        /// </summary>
        private static int[] getPixels(Bitmap b)
        {
            Rectangle rect = new Rectangle(0, 0, b.Width, b.Height);
            BitmapData bmData = b.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int[] pixels = new int[b.Width * b.Height];
            try
            {
                IntPtr scan0 = bmData.Scan0;
                for (int y = 0; y < b.Height; y++)
                {
                    Marshal.Copy(new IntPtr(scan0.ToInt64() + (long)y * bmData.Stride), pixels, y * b.Width, b.Width);
                }
            }
            finally
            {
                b.UnlockBits(bmData);
            }
            return pixels;
        }

        private static void setPixels(Bitmap b, int[] pixels)
        {
            Rectangle rect = new Rectangle(0, 0, b.Width, b.Height);
            BitmapData bmData = b.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                IntPtr scan0 = bmData.Scan0;
                for (int y = 0; y < b.Height; y++)
                {
                    Marshal.Copy(pixels, y * b.Width, new IntPtr(scan0.ToInt64() + (long)y * bmData.Stride), b.Width);
                }
            }
            finally
            {
                b.UnlockBits(bmData);
            }
        }

        private static int alphaOf(int argb) { return (argb >> 24) & 0xFF; }
        private static int redOf(int argb) { return (argb >> 16) & 0xFF; }
        private static int greenOf(int argb) { return (argb >> 8) & 0xFF; }
        private static int blueOf(int argb) { return argb & 0xFF; }

        private static int clampByte(int val)
        {
            if (val < 0) return 0;
            if (val > 255) return 255;
            return val;
        }

        private static int toArgb(int a, int r, int g, int b)
        {
            return (clampByte(a) << 24) | (clampByte(r) << 16) | (clampByte(g) << 8) | clampByte(b);
        }

        private static bool isEmpty(Bitmap b)
        {
            return b == null || b.Width == 0 || b.Height == 0;
        }

        #endregion

        #region colour filters

        /// <summary>
        /// Adds nBrightness (-255 to 255) to each colour channel.
        /// </summary>
        public static bool Brightness(Bitmap b, int nBrightness)
        {
            if (isEmpty(b)) return false;
            if (nBrightness < -255) nBrightness = -255;
            if (nBrightness > 255) nBrightness = 255;
            int[] pixels = getPixels(b);
            for (int i = 0; i < pixels.Length; i++)
            {
                int p = pixels[i];
                pixels[i] = toArgb(alphaOf(p), redOf(p) + nBrightness, greenOf(p) + nBrightness, blueOf(p) + nBrightness);
            }
            setPixels(b, pixels);
            return true;
        }

        /// <summary>
        /// Spreads (positive) or squeezes (negative) the channels about mid grey; nContrast runs
        /// from -100 (flat grey) to 100.
        /// </summary>
        public static bool Contrast(Bitmap b, int nContrast)
        {
            if (isEmpty(b)) return false;
            if (nContrast < -100) nContrast = -100;
            if (nContrast > 100) nContrast = 100;
            double contrast = (100.0 + nContrast) / 100.0;
            contrast *= contrast;

            // one lookup for all three channels
            int[] table = new int[256];
            for (int v = 0; v < 256; v++)
            {
                double val = ((v / 255.0 - 0.5) * contrast + 0.5) * 255.0;
                table[v] = clampByte((int)Math.Round(val));
            }

            int[] pixels = getPixels(b);
            for (int i = 0; i < pixels.Length; i++)
            {
                int p = pixels[i];
                pixels[i] = toArgb(alphaOf(p), table[redOf(p)], table[greenOf(p)], table[blueOf(p)]);
            }
            setPixels(b, pixels);
            return true;
        }

        /// <summary>
        /// Replaces each colour by its luminance.
        /// </summary>
        public static bool GrayScale(Bitmap b)
        {
            if (isEmpty(b)) return false;
            int[] pixels = getPixels(b);
            for (int i = 0; i < pixels.Length; i++)
            {
                int p = pixels[i];
                int gray = (int)Math.Round(.299 * redOf(p) + .587 * greenOf(p) + .114 * blueOf(p));
                pixels[i] = toArgb(alphaOf(p), gray, gray, gray);
            }
            setPixels(b, pixels);
            return true;
        }

        public static bool Invert(Bitmap b)
        {
            if (isEmpty(b)) return false;
            int[] pixels = getPixels(b);
            for (int i = 0; i < pixels.Length; i++)
            {
                int p = pixels[i];
                pixels[i] = toArgb(alphaOf(p), 255 - redOf(p), 255 - greenOf(p), 255 - blueOf(p));
            }
            setPixels(b, pixels);
            return true;
        }

        /// <summary>
        /// Looks at the image through a sheet of the given colour: each channel is scaled by the
        /// matching channel of col, so white becomes col and black stays black.
        /// </summary>
        public static bool ColourFilter(Bitmap b, Color col)
        {
            if (isEmpty(b)) return false;
            int[] pixels = getPixels(b);
            for (int i = 0; i < pixels.Length; i++)
            {
                int p = pixels[i];
                pixels[i] = toArgb(alphaOf(p), redOf(p) * col.R / 255, greenOf(p) * col.G / 255, blueOf(p) * col.B / 255);
            }
            setPixels(b, pixels);
            return true;
        }

        #endregion

        #region opacity

        /// <summary>
        /// Multiplies the alpha of every pixel by opacity / 255.
        /// </summary>
        public static bool Opacity(Bitmap b, byte opacity)
        {
            if (isEmpty(b)) return false;
            int[] pixels = getPixels(b);
            for (int i = 0; i < pixels.Length; i++)
            {
                int p = pixels[i];
                pixels[i] = (p & 0x00FFFFFF) | ((alphaOf(p) * opacity / 255) << 24);
            }
            setPixels(b, pixels);
            return true;
        }

        /// <summary>
        /// Returns a new bitmap mixing filtered over original: opacity 255 gives the filtered
        /// image, 0 gives the original. Images of different sizes give a copy of filtered.
        /// </summary>
        public static Bitmap Blend(Bitmap original, Bitmap filtered, byte opacity)
        {
            Bitmap result = new Bitmap(filtered);
            if (original == null || original.Width != filtered.Width || original.Height != filtered.Height || opacity == 255 || isEmpty(filtered))
            {
                return result;
            }
            int[] orig = getPixels(original);
            int[] filt = getPixels(filtered);
            int[] pixels = new int[orig.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                int o = orig[i];
                int f = filt[i];
                pixels[i] = toArgb(
                    alphaOf(o) + (alphaOf(f) - alphaOf(o)) * opacity / 255,
                    redOf(o) + (redOf(f) - redOf(o)) * opacity / 255,
                    greenOf(o) + (greenOf(f) - greenOf(o)) * opacity / 255,
                    blueOf(o) + (blueOf(f) - blueOf(o)) * opacity / 255);
            }
            setPixels(result, pixels);
            return result;
        }

        #endregion

        #region convolution

        /// <summary>
        /// Applies a 3x3 kernel to the colour channels: sum / Factor + Offset. Neighbours outside
        /// the image or fully transparent (outside the shape) count as the centre pixel, so the
        /// shape's edge is not mixed with the empty border.
        /// </summary>
        public static bool Conv3x3(Bitmap b, ConvMatrix m)
        {
            if (isEmpty(b)) return false;
            int factor = m.Factor == 0 ? 1 : m.Factor;
            int[] kernel = new int[] {
                m.TopLeft, m.TopMid, m.TopRight,
                m.MidLeft, m.Pixel, m.MidRight,
                m.BottomLeft, m.BottomMid, m.BottomRight };

            int width = b.Width;
            int height = b.Height;
            int[] src = getPixels(b);
            int[] dst = new int[src.Length];

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int centre = src[y * width + x];
                    if (alphaOf(centre) == 0)
                    {
                        dst[y * width + x] = centre;
                        continue;
                    }
                    int r = 0, g = 0, bl = 0, k = 0;
                    for (int dy = -1; dy <= 1; dy++)
                    {
                        for (int dx = -1; dx <= 1; dx++, k++)
                        {
                            int weight = kernel[k];
                            if (weight == 0) continue;
                            int nx = x + dx;
                            int ny = y + dy;
                            int p = centre;
                            if (nx >= 0 && nx < width && ny >= 0 && ny < height)
                            {
                                p = src[ny * width + nx];
                                if (alphaOf(p) == 0) p = centre;
                            }
                            r += redOf(p) * weight;
                            g += greenOf(p) * weight;
                            bl += blueOf(p) * weight;
                        }
                    }
                    dst[y * width + x] = toArgb(alphaOf(centre), r / factor + m.Offset, g / factor + m.Offset, bl / factor + m.Offset);
                }
            }
            setPixels(b, dst);
            return true;
        }

        /// <summary>
        /// Raised relief in grey: light from the top left, flat areas come out mid grey.
        /// </summary>
        public static bool Emboss(Bitmap b)
        {
            ConvMatrix m = new ConvMatrix();
            m.SetAll(0);
            m.TopLeft = -1; m.TopMid = -1;
            m.MidLeft = -1; m.MidRight = 1;
            m.BottomMid = 1; m.BottomRight = 1;
            m.Offset = 127;
            if (!Conv3x3(b, m)) return false;
            return GrayScale(b);
        }

        /// <summary>
        /// Laplacian edge detection: edges come out bright on black.
        /// </summary>
        public static bool EdgeDetect(Bitmap b)
        {
            ConvMatrix m = new ConvMatrix();
            m.SetAll(-1);
            m.Pixel = 8;
            return Conv3x3(b, m);
        }

        /// <summary>
        /// Smooths with a box of the given radius run twice across and down (close to a Gaussian).
        /// The colour is averaged by alpha weight, so transparent pixels do not darken the edge,
        /// and each pixel keeps its own alpha.
        /// </summary>
        public static bool Blur(Bitmap b, int radius)
        {
            if (isEmpty(b)) return false;
            if (radius <= 0) return true;

            int width = b.Width;
            int height = b.Height;
            int[] pixels = getPixels(b);
            int len = pixels.Length;
            // premultiplied channels: alpha, a*r, a*g, a*b
            double[] a = new double[len], r = new double[len], g = new double[len], bl = new double[len];
            for (int i = 0; i < len; i++)
            {
                int p = pixels[i];
                int al = alphaOf(p);
                a[i] = al;
                r[i] = al * redOf(p);
                g[i] = al * greenOf(p);
                bl[i] = al * blueOf(p);
            }

            double[][] channels = new double[][] { a, r, g, bl };
            for (int pass = 0; pass < 2; pass++)
            {
                foreach (double[] ch in channels)
                {
                    boxBlurLine(ch, width, height, radius, true);
                    boxBlurLine(ch, width, height, radius, false);
                }
            }

            for (int i = 0; i < len; i++)
            {
                int p = pixels[i];
                int al = alphaOf(p);
                if (al == 0 || a[i] <= 0) continue;
                pixels[i] = toArgb(al, (int)Math.Round(r[i] / a[i]), (int)Math.Round(g[i] / a[i]), (int)Math.Round(bl[i] / a[i]));
            }
            setPixels(b, pixels);
            return true;
        }

        /// <summary>
        /// Running mean over 2 * radius + 1 samples along rows (horizontal) or columns; the ends
        /// average only the samples inside the image.
        /// </summary>
        private static void boxBlurLine(double[] ch, int width, int height, int radius, bool horizontal)
        {
            int lines = horizontal ? height : width;
            int count = horizontal ? width : height;
            int step = horizontal ? 1 : width;
            double[] line = new double[count];
            for (int l = 0; l < lines; l++)
            {
                int start = horizontal ? l * width : l;
                for (int i = 0; i < count; i++)
                {
                    line[i] = ch[start + i * step];
                }
                double sum = 0;
                int lo = 0, hi = -1;
                for (int i = 0; i < count; i++)
                {
                    int newHi = Math.Min(count - 1, i + radius);
                    int newLo = Math.Max(0, i - radius);
                    while (hi < newHi) { hi++; sum += line[hi]; }
                    while (lo < newLo) { sum -= line[lo]; lo++; }
                    ch[start + i * step] = sum / (hi - lo + 1);
                }
            }
        }

        #endregion

        /// <summary>
        /// Moves each pixel's colour to that of a random pixel up to nDegree / 2 away, which
        /// breaks the image into a painted look. Pixels of 1 or less leave the image as it is;
        /// transparent pixels are neither changed nor picked.
        /// </summary>
        public static bool RandomJitter(Bitmap b, short nDegree)
        {
            if (isEmpty(b)) return false;
            int half = nDegree / 2;
            if (half <= 0) return true;

            int width = b.Width;
            int height = b.Height;
            int[] src = getPixels(b);
            int[] dst = new int[src.Length];
            Random rnd = new Random(JITTER_SEED);

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int centre = src[y * width + x];
                    dst[y * width + x] = centre;
                    if (alphaOf(centre) == 0) continue;

                    int nx = x + rnd.Next(-half, half + 1);
                    int ny = y + rnd.Next(-half, half + 1);
                    if (nx < 0) nx = 0;
                    if (nx >= width) nx = width - 1;
                    if (ny < 0) ny = 0;
                    if (ny >= height) ny = height - 1;

                    int p = src[ny * width + nx];
                    if (alphaOf(p) != 0)
                    {
                        dst[y * width + x] = (centre & unchecked((int)0xFF000000)) | (p & 0x00FFFFFF);
                    }
                }
            }
            setPixels(b, dst);
            return true;
        }
    }
}
