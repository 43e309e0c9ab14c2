using System;
using System.Drawing;

namespace ZalleLia
{
    /// <summary>
    /// Opacity works two ways. On its own in a shape's list it fades the whole shape image (alpha
    /// times opacity / 255). Held by a filter (grayscale, emboss, edge, invert, colour filter) it
    /// sets how strongly that filter shows: the filter hands over the image it started from and
    /// its full-strength result, and the two are mixed by opacity.
    /// </summary>
    [Serializable]
    public class opacityFilterClass : ITransform
    {
        private IShape m_parentShape;
        private byte m_opacity = 255;
        // the filter this opacity belongs to; null when it stands in the list itself
        private ITransform m_owner;

        // the image the last transform started from and the one it produced
        [NonSerialized]
        private Bitmap m_sourceImg;
        [NonSerialized]
        private Bitmap m_resultImg;

        public opacityFilterClass(IShape shap, byte opacity)
        {
            m_parentShape = shap;
            m_opacity = opacity;
        }

        /// <summary>
        /// Makes this the opacity of the given filter.
        /// </summary>
        internal opacityFilterClass(IShape shap, byte opacity, ITransform owner)
            : this(shap, opacity)
        {
            m_owner = owner;
        }

        public IShape parentShape
        {
            get { return m_parentShape; }
            set { m_parentShape = value; }
        }

        public byte opacity
        {
            get { return m_opacity; }
            set { m_opacity = value; }
        }

        public ITransform clone()
        {
            // The copy has no parent shape and no owner; an owning filter's clone makes its own.
            return new opacityFilterClass(null, m_opacity);
        }

        public void update(ITransform tran)
        {
            // Throws InvalidCastException if tran is a different ITransform type.
            opacityFilterClass opTran = (opacityFilterClass)tran;
            m_opacity = opTran.m_opacity;
        }

        public string getSaveSettingsStr()
        {
            return "opacityFilterClass=" + m_opacity;
        }

        /// <summary>
        /// Called by the owning filter with the image it started from and its full-strength
        /// result; the mix of the two becomes the shape's bitmap.
        /// </summary>
        internal bool blend(Bitmap original, Bitmap filtered)
        {
            if (m_parentShape == null || filtered == null)
            {
                return false;
            }
            m_sourceImg = original;
            m_resultImg = BitmapFilter.Blend(original, filtered, m_opacity);
            m_parentShape.bitmap = m_resultImg;
            return true;
        }

        public bool transform()
        {
            if (m_parentShape == null || m_parentShape.bitmap == null)
            {
                return false;
            }

            if (m_owner != null)
            {
                // Held by a filter: the filter is run again from the shape's backup, and with it
                // the steps that follow it (brightness, contrast, outline), so the new opacity
                // shows the filter over the original without stacking on the last result.
                if (m_parentShape.transformations.Contains(m_owner))
                {
                    m_parentShape.restoreBackupImg();
                    m_parentShape.transformations.run();
                    return true;
                }
                return m_owner.transform();
            }

            // On its own: while the bitmap is still the one this filter made (an outline may have
            // been drawn on it since), fade the image it started from again instead of fading an
            // already faded one.
            if (m_sourceImg == null || m_parentShape.bitmap != m_resultImg)
            {
                m_sourceImg = new Bitmap(m_parentShape.bitmap);
            }
            Bitmap bmp = new Bitmap(m_sourceImg);
            BitmapFilter.Opacity(bmp, m_opacity);
            m_resultImg = bmp;
            m_parentShape.bitmap = bmp;
            return true;
        }
    }
}
