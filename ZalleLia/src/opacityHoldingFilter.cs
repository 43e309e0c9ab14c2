using System;
using System.Drawing;

namespace ZalleLia
{
    /// <summary>
    /// A filter whose strength is set by the opacity it holds, which mixes the filtered image
    /// with the image the filter started from. The grayscale, emboss, edge, invert and colour
    /// filters are built on it; each gives its own bitmap filter, copy and settings string.
    /// </summary>
    [Serializable]
    public abstract class opacityHoldingFilter : ITransform
    {
        private IShape m_parentShape;
        private opacityFilterClass m_opacity;

        protected opacityHoldingFilter(IShape shap, byte opacity)
        {
            m_parentShape = shap;
            m_opacity = new opacityFilterClass(shap, opacity, this);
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

        /// <summary>
        /// Sets the opacity from the settings token at index, if there is one and it is a byte.
        /// </summary>
        protected void loadOpacity(string[] tokens, int index)
        {
            byte opacityValue;
            if (tokens.Length > index && Byte.TryParse(tokens[index].Trim(), out opacityValue))
            {
                m_opacity.opacity = opacityValue;
            }
        }

        /// <summary>
        /// A new filter of the same type with the same settings, not counting the opacity, and no
        /// parent shape.
        /// </summary>
        protected abstract opacityHoldingFilter copyWithoutOpacity();

        /// <summary>
        /// Filters the bitmap in place at full strength.
        /// </summary>
        protected abstract void applyFilter(Bitmap bmp);

        public abstract string getSaveSettingsStr();

        public ITransform clone()
        {
            // The copy has no parent shape; it must be set before transform is called.
            opacityHoldingFilter cloneValue = copyWithoutOpacity();
            cloneValue.m_opacity.opacity = m_opacity.opacity;
            return cloneValue;
        }

        public virtual void update(ITransform tran)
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
                Bitmap original = new Bitmap(m_parentShape.bitmap);
                Bitmap bmp = new Bitmap(m_parentShape.bitmap);
                applyFilter(bmp);
                m_opacity.parentShape = m_parentShape;
                return m_opacity.blend(original, bmp);
            }
            return false;
        }
    }
}
