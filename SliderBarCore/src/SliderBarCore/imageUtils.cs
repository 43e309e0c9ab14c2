/*
 * GDI+ helpers for bitmaps: stretching to a fixed size, shrinking to fit within bounds while
 * keeping proportions, making fully transparent pixels opaque, laying an image over a solid
 * colour, remapping one exact colour, and comparing two bitmaps. The class holds no state.
 * removeTransparency and replaceColour change the bitmap passed in. ResizeImage and setBgColour
 * return new bitmaps, and checkResize returns either a new bitmap or its input.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;


namespace SliderBarCore
{
    class imageUtils
    {

        //methods
        public System.Drawing.Bitmap ResizeImage(System.Drawing.Image image, int width, int height)
        {
            // Draws the whole image into exactly width by height with bicubic filtering and
            // ignores aspect ratio, so 400 by 300 into 100 by 100 shrinks the width fourfold and
            // the height threefold.
            System.Drawing.Bitmap result = new System.Drawing.Bitmap(width, height);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result))
            {
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.DrawImage(image, 0, 0, result.Width, result.Height);
            }
            return result;
        }
        /// <summary>
        /// Every pixel whose alpha is exactly 0 takes toColour at full opacity, and pixels with
        /// alpha 1 to 254 keep their values. Returns false only for a null bitmap; otherwise it
        /// edits the bitmap in place and returns true.
        /// </summary>
        internal bool removeTransparency(Bitmap bmp, System.Drawing.Color toColour)
        {
            if (bmp != null)
            {
                Bitmap bmp2 = bmp;
                // A 32bppArgb lock gives 4 bytes per pixel in blue, green, red, alpha order, which
                // the offsets 0 to 3 below rely on.
                BitmapData bitmapData = bmp2.LockBits(new Rectangle(0, 0, bmp2.Width, bmp2.Height),
                                    ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

                int bitmapStride = bitmapData.Stride;
                System.IntPtr bitmapScan0 = bitmapData.Scan0;
                byte set_R = toColour.R;
                byte set_G = toColour.G;
                byte set_B = toColour.B;
                int bitmapStrideAdder;
                // toColour's own alpha is ignored, so replaced pixels always become fully opaque.
                byte set_A = 255;

                unsafe
                {
                    byte* bitmapScan0Ptr = (byte*)(void*)bitmapScan0;
                    bitmapStrideAdder = bitmapStride - (bmp2.Width * 4);
                    int bitmapWidth = bmp2.Width;
                    int bitmapHeight = bmp2.Height;

                    for (int h = 0; h < bmp2.Height; h++)
                    {

                        for (int w = 0; w < bmp2.Width; w++)
                        {
                            if (*(bitmapScan0Ptr + 3) == 0)
                            {
                                *(bitmapScan0Ptr + 3) = set_A;
                                *(bitmapScan0Ptr + 2) = set_R;
                                *(bitmapScan0Ptr + 1) = set_G;
                                *(bitmapScan0Ptr + 0) = set_B;
                            }

                            bitmapScan0Ptr += 4;
                        }

                        // Skips any padding between width*4 and the stride so the next row starts
                        // at its first pixel.
                        bitmapScan0Ptr += bitmapStrideAdder;
                    }
                    bmp2.UnlockBits(bitmapData);
                }
                bmp = bmp2;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Fills a new bitmap with newColour, then draws the source over it at the origin, so
        /// transparent parts show the colour and translucent parts blend with it; the source is
        /// left unchanged.
        /// </summary>
        internal Bitmap setBgColour(Bitmap bmp, System.Drawing.Color newColour)
        {
            Bitmap bmp2;

            bmp2 = new Bitmap(bmp.Width, bmp.Height);
            System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(bmp2);
            gfx.FillRectangle(new System.Drawing.SolidBrush(newColour), new Rectangle(0, 0, bmp.Width, bmp.Height));

            gfx.DrawImage(bmp, new Point(0, 0));
            return bmp2;
        }
        /// <summary>
        /// Redraws the bitmap onto itself through a remap table, so only pixels exactly equal to
        /// oldColour, alpha included, become newColour; the same instance is returned.
        /// </summary>
        internal Bitmap replaceColour(Bitmap bmp, System.Drawing.Color oldColour, System.Drawing.Color newColour)
        {
            System.Drawing.Imaging.ImageAttributes attr = new System.Drawing.Imaging.ImageAttributes();
            System.Drawing.Imaging.ColorMap colorMap = new System.Drawing.Imaging.ColorMap();
            colorMap.OldColor = oldColour;
            colorMap.NewColor = newColour;
            attr.SetRemapTable(new System.Drawing.Imaging.ColorMap[] { colorMap });
            System.Drawing.Graphics gfx = System.Drawing.Graphics.FromImage(bmp);
            gfx.DrawImage(bmp, new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height),
                                0, 0, bmp.Width, bmp.Height,
                                System.Drawing.GraphicsUnit.Pixel, attr);
            attr.Dispose();
            return bmp;
        }
        /// <summary>
        /// Only shrinks, keeping the aspect ratio, and fits the width first, then the height. For
        /// example, 1000 by 2000 into 400 by 400 becomes 400 by 800, then 200 by 400. A null input
        /// is returned as null.
        /// </summary>
        internal Bitmap checkResize(Bitmap bmp, System.Drawing.Size maxSize)
        {
            Bitmap bmpResized = bmp;
            if (bmp != null)
            {
                float iWidth = bmp.Width;
                float iHeight = bmp.Height;
                float fResizeRatio = 0;

                if (iWidth > maxSize.Width)
                {
                    fResizeRatio = maxSize.Width / iWidth;
                    iHeight = fResizeRatio * iHeight;
                    iWidth = fResizeRatio * iWidth;
                }
                // Tests the height already scaled by the width step, so a second shrink happens
                // only when the first left it too tall.
                if (iHeight > maxSize.Height)
                {
                    fResizeRatio = maxSize.Height / iHeight;
                    iHeight = fResizeRatio * iHeight;
                    iWidth = fResizeRatio * iWidth;
                }


                // A ratio still at 0 means neither limit was exceeded, and the original instance
                // is returned with no copy; otherwise the int casts drop fractional pixels.
                if (fResizeRatio != 0)
                {
                    bmpResized = new Bitmap((int)iWidth, (int)iHeight, PixelFormat.Format32bppArgb);
                    bmpResized.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);

                    Graphics gfx = Graphics.FromImage(bmpResized);
                    gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    gfx.DrawImage(bmp, new Rectangle(0, 0, (int)iWidth, (int)iHeight), new   Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.GraphicsUnit.Pixel);
                    gfx.Dispose();
                }
            }
            return bmpResized;
        }
        /// <summary>
        /// Two nulls count as equal; one null, or bitmaps of different size, as unequal.
        /// Equal sizes are compared byte by byte on their encoded form.
        /// </summary>
        internal static bool CompareBitmaps(Bitmap bmp1, Bitmap bmp2)
        {
            bool result = true;

            if (bmp1 != null || bmp2 != null)
            {
                if (bmp1 == null || bmp2 == null)
                {
                    result = false;
                }
                else
                {
                    if (bmp1.Size == bmp2.Size)
                    {
                        ImageConverter ic = new ImageConverter();
                        // These one-element arrays only give ConvertTo its byte[] target type, and
                        // each is replaced by the converter's result.
                        byte[] square1 = new byte[1];
                        byte[] square2 = new byte[1];
                        square1 = (byte[])ic.ConvertTo(bmp1, square1.GetType());
                        square2 = (byte[])ic.ConvertTo(bmp2, square2.GetType());
                        if (square1.Length != square2.Length)
                        {
                            result = false;
                        }
                        else
                        {
                            // Lengths are known equal here, so the index stays within both arrays;
                            // the loop stops at the first differing byte.
                            for (int i = 0; i < square1.Length && result != false; i++)
                            {
                                if (square1[i] != square2[i])
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            return result;
        }
    }


}
