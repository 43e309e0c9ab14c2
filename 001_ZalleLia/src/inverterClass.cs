using System;
using System.Drawing;
using SliderBarCore;

namespace ZalleLia
{
    /// <summary>
    /// Inverts the colours of the shape's image (a negative).
    /// The strength is set by the opacity, which mixes the result with the image the filter
    /// started from.
    /// </summary>
    [Serializable]
    public class inverterClass : ITransform
    {
        private IShape m_parentShape;
        private opacityFilterClass m_opacity;

        public inverterClass()
        {
            m_opacity = new opacityFilterClass(null, 255, this);
        }

        public inverterClass(IShape shap, byte opacity)
        {
            m_parentShape = shap;
            m_opacity = new opacityFilterClass(shap, opacity, this);
        }

        public inverterClass(IShape shap, stringUtils sUtils, string loadSettingsStr)
            : this(shap, 255)
        {
            string[] tokens = sUtils.split(loadSettingsStr, ",");
            byte opacityValue;
            if (tokens.Length > 0 && Byte.TryParse(tokens[0].Trim(), out opacityValue))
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
            inverterClass cloneValue = new inverterClass();
            cloneValue.m_opacity.opacity = m_opacity.opacity;
            return cloneValue;
        }

        public string getSaveSettingsStr()
        {
            return "inverterClass=" + m_opacity.opacity;
        }

        public void update(ITransform tran)
        {
            // Nothing to take over: an inverter already in the list keeps its opacity, which is
            // changed only through opacity.
        }

        public bool transform()
        {
            if (m_parentShape != null && m_parentShape.bitmap != null)
            {
                // Filters a copy; the opacity then mixes it with the unfiltered image and sets the
                // shape's bitmap.
                Bitmap original = new Bitmap((Image)m_parentShape.bitmap);
                Bitmap bmp = new Bitmap((Image)m_parentShape.bitmap);
                BitmapFilter.Invert(bmp);
                m_opacity.parentShape = m_parentShape;
                return m_opacity.blend(original, bmp);
            }
            return false;
        }
    }
}
