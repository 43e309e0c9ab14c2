using System;
using System.Drawing;

namespace ZalleLia
{
    /// <summary>
    /// Colours between two colours, for gradients. pos runs from 0 (from) to 1 (to); values
    /// outside are clamped. Alpha is always mixed in a straight line.
    /// </summary>
    public static class colorConverter
    {
        /// <summary>
        /// Mixes in hue, saturation and lightness. The hue takes the shorter way round the colour
        /// circle, so red to green passes through orange and yellow. A grey end (no saturation)
        /// takes the hue of the other end, so grey to blue stays bluish on the way.
        /// </summary>
        public static Color calcFromHsl(Color from, Color to, float pos)
        {
            pos = clampPos(pos);

            double h1 = from.GetHue();
            double s1 = from.GetSaturation();
            double l1 = from.GetBrightness();
            double h2 = to.GetHue();
            double s2 = to.GetSaturation();
            double l2 = to.GetBrightness();

            if (s1 == 0) h1 = h2;
            if (s2 == 0) h2 = h1;

            double dh = h2 - h1;
            if (dh > 180) dh -= 360;
            else if (dh < -180) dh += 360;

            double h = h1 + dh * pos;
            if (h < 0) h += 360;
            if (h >= 360) h -= 360;
            double s = s1 + (s2 - s1) * pos;
            double l = l1 + (l2 - l1) * pos;
            int a = (int)Math.Round(from.A + (to.A - from.A) * pos);

            return hslToColor(a, h, s, l);
        }

        /// <summary>
        /// Mixes each of the red, green and blue channels in a straight line.
        /// </summary>
        public static Color calcFromRgb(Color from, Color to, float pos)
        {
            pos = clampPos(pos);
            return Color.FromArgb(
                mixChannel(from.A, to.A, pos),
                mixChannel(from.R, to.R, pos),
                mixChannel(from.G, to.G, pos),
                mixChannel(from.B, to.B, pos));
        }

        private static float clampPos(float pos)
        {
            if (float.IsNaN(pos) || pos < 0) return 0;
            if (pos > 1) return 1;
            return pos;
        }

        private static int mixChannel(int from, int to, float pos)
        {
            return clampByte((int)Math.Round(from + (to - from) * pos));
        }

        private static int clampByte(int val)
        {
            if (val < 0) return 0;
            if (val > 255) return 255;
            return val;
        }

        /// <summary>
        /// h in degrees [0, 360), s and l in [0, 1].
        /// </summary>
        private static Color hslToColor(int a, double h, double s, double l)
        {
            double r = l, g = l, b = l;
            if (s > 0)
            {
                double q = (l < 0.5) ? l * (1 + s) : l + s - l * s;
                double p = 2 * l - q;
                double hk = h / 360.0;
                r = hueToChannel(p, q, hk + 1.0 / 3.0);
                g = hueToChannel(p, q, hk);
                b = hueToChannel(p, q, hk - 1.0 / 3.0);
            }
            return Color.FromArgb(clampByte(a),
                clampByte((int)Math.Round(r * 255)),
                clampByte((int)Math.Round(g * 255)),
                clampByte((int)Math.Round(b * 255)));
        }

        private static double hueToChannel(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1.0 / 6.0) return p + (q - p) * 6 * t;
            if (t < 0.5) return q;
            if (t < 2.0 / 3.0) return p + (q - p) * (2.0 / 3.0 - t) * 6;
            return p;
        }
    }
}
