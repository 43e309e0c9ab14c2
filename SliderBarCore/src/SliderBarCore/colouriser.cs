using System;
using System.Drawing;

namespace SliderBarCore
{
    /// <summary>
    /// Tints the grey pixels of a picture with a colour: a grey pixel's brightness scales the colour,
    /// so white gives the colour itself and black stays black. Coloured pixels are kept.
    /// </summary>
    internal static class colouriser
    {
        internal static Bitmap colourise(Bitmap bmp, Color col)
        {
            bool areAnyPixGrayscale = true;
            return colourise(bmp, col, ref areAnyPixGrayscale);
        }

        /// <summary>
        /// Sets areAnyPixGrayscale to whether the picture has a grey pixel to tint.
        /// </summary>
        internal static Bitmap colourise(Bitmap bmp, Color col, ref bool areAnyPixGrayscale)
        {
            if (bmp == null) return null;
            Bitmap res = new Bitmap(bmp);
            int tolerance = global.appSett.colourise_greyscale_max;
            bool found = false;
            for (int y = 0; y < res.Height; y++)
            {
                for (int x = 0; x < res.Width; x++)
                {
                    Color p = res.GetPixel(x, y);
                    if (p.A == 0) continue;
                    int max = Math.Max(p.R, Math.Max(p.G, p.B));
                    int min = Math.Min(p.R, Math.Min(p.G, p.B));
                    if (max - min > tolerance) continue;
                    found = true;
                    float level = (p.R + p.G + p.B) / (3f * 255f);
                    res.SetPixel(x, y, Color.FromArgb(p.A, (int)(col.R * level), (int)(col.G * level), (int)(col.B * level)));
                }
            }
            areAnyPixGrayscale = found;
            return res;
        }

        /// <summary>
        /// The faded "no reply" picture: each pixel is blended half-way to white.
        /// </summary>
        internal static Bitmap setWhiteFilter(Bitmap bmp)
        {
            if (bmp == null) return null;
            Bitmap res = new Bitmap(bmp);
            for (int y = 0; y < res.Height; y++)
            {
                for (int x = 0; x < res.Width; x++)
                {
                    Color p = res.GetPixel(x, y);
                    res.SetPixel(x, y, Color.FromArgb(p.A, (p.R + 255) / 2, (p.G + 255) / 2, (p.B + 255) / 2));
                }
            }
            return res;
        }
    }
}
