using System;
using System.Drawing;
using SliderBarCore;

namespace ZalleLia
{
    /// <summary>
    /// Turns the shape's image into shades of grey.
    /// The strength is set by the opacity, which mixes the result with the image the filter
    /// started from.
    /// </summary>
    [Serializable]
    public class grayScaleClass : ITransform
    {
        private IShape m_parentShape;
        private opacityFilterClass m_opacity;

        public grayScaleClass()
        {
            m_opacity = new opacityFilterClass(null, 255, this);
        }

        public grayScaleClass(IShape shap)
        {
            m_parentShape = shap;
            m_opacity = new opacityFilterClass(shap, 255, this);
        }

        public grayScaleClass(IShape shap, stringUtils sUtils, string loadSettingsStr)
            : this(shap)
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
            grayScaleClass cloneValue = new grayScaleClass();
            cloneValue.m_opacity.opacity = m_opacity.opacity;
            return cloneValue;
        }

        public string getSaveSettingsStr()
        {
            return "grayScaleClass=" + m_opacity.opacity;
        }

        public void update(ITransform tran)
        {
            // Nothing to take over: the filter has no setting of its own, and its opacity is kept
            // (it is changed only through opacity).
        }

        public bool transform()
        {
            if (m_parentShape != null && m_parentShape.bitmap != null)
            {
                // Filters a copy; the opacity then mixes it with the unfiltered image and sets the
                // shape's bitmap.
                Bitmap original = new Bitmap((Image)m_parentShape.bitmap);
                Bitmap bmp = new Bitmap((Image)m_parentShape.bitmap);
                BitmapFilter.GrayScale(bmp);
                m_opacity.parentShape = m_parentShape;
                return m_opacity.blend(original, bmp);
            }
            return false;
        }
    }
}
