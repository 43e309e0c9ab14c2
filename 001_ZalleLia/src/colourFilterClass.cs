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
    public class colourFilterClass : ITransform
    {
        private IShape m_parentShape;
        private Color m_color;
        private opacityFilterClass m_opacity;

        public colourFilterClass()
        {
            m_opacity = new opacityFilterClass(null, 255, this);
        }

        public colourFilterClass(IShape shap, Color col)
        {
            m_parentShape = shap;
            m_color = col;
            m_opacity = new opacityFilterClass(shap, 255, this);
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
            byte opacityValue;
            if (tokens.Length > 1 && Byte.TryParse(tokens[1].Trim(), out opacityValue))
            {
                m_opacity.opacity = opacityValue;
            }
        }

        public IShape parentShape
        {
            get { return m_parentShape; }
            set
            {
                m_parentShape = value;
                m_opacity.parentShape = value;
            }
        }

        public opacityFilterClass opacity
        {
            get { return m_opacity; }
        }

        public ITransform clone()
        {
            // The copy has no parent shape; it must be set before transform is called.
            colourFilterClass cloneValue = new colourFilterClass();
            cloneValue.m_color = m_color;
            cloneValue.m_opacity.opacity = m_opacity.opacity;
            return cloneValue;
        }

        public string getSaveSettingsStr()
        {
            return "colourFilterClass=" + m_color.ToArgb() + "," + m_opacity.opacity;
        }

        public void update(ITransform tran)
        {
            // Throws InvalidCastException if tran is a different ITransform type. Only the colour
            // is taken over; the opacity is changed through opacity.
            colourFilterClass cfTran = (colourFilterClass)tran;
            m_color = cfTran.m_color;
        }

        public bool transform()
        {
            if (m_parentShape != null && m_parentShape.bitmap != null)
            {
                // Filters a copy; the opacity then mixes it with the unfiltered image and sets the
                // shape's bitmap.
                Bitmap original = new Bitmap((Image)m_parentShape.bitmap);
                Bitmap bmp = new Bitmap((Image)m_parentShape.bitmap);
                BitmapFilter.ColourFilter(bmp, m_color);
                m_opacity.parentShape = m_parentShape;
                return m_opacity.blend(original, bmp);
            }
            return false;
        }
    }
}
