using System;
using System.Drawing;
using SliderBarCore;

namespace ZalleLia
{
    /// <summary>
    /// Shows the shape's image as seen through a sheet of colour: white becomes the colour and
    /// black stays black. The strength is set by the opacity, which mixes the result with the
    /// image the filter started from.
    /// </summary>
    [Serializable]
    public class colourFilterClass : opacityHoldingFilter
    {
        private Color m_color;

        public colourFilterClass()
            : base(null, 255)
        {
        }

        public colourFilterClass(IShape shap, Color col)
            : base(shap, 255)
        {
            m_color = col;
        }

        public colourFilterClass(IShape shap, stringUtils sUtils, string loadSettingsStr)
            : this(shap, Color.Empty)
        {
            // Settings are "argb,opacity".
            string[] tokens = sUtils.split(loadSettingsStr, ",");
            int argb;
            if (tokens.Length > 0 && Int32.TryParse(tokens[0].Trim(), out argb))
            {
                m_color = Color.FromArgb(argb);
            }
            loadOpacity(tokens, 1);
        }

        protected override opacityHoldingFilter copyWithoutOpacity()
        {
            colourFilterClass cloneValue = new colourFilterClass();
            cloneValue.m_color = m_color;
            return cloneValue;
        }

        public override string getSaveSettingsStr()
        {
            return "colourFilterClass=" + m_color.ToArgb() + "," + opacity.opacity;
        }

        public override void update(ITransform tran)
        {
            // Throws InvalidCastException if tran is a different ITransform type. Only the colour
            // is taken over; the opacity is changed through opacity.
            colourFilterClass cfTran = (colourFilterClass)tran;
            m_color = cfTran.m_color;
        }

        protected override void applyFilter(Bitmap bmp)
        {
            BitmapFilter.ColourFilter(bmp, m_color);
        }
    }
}
