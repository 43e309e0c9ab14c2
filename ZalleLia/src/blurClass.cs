/*
 * Stores one blur radius for a shape and applies it by blurring a copy of the shape's bitmap,
 * which then replaces the shape's bitmap. getSaveSettingsStr writes the radius as "blurClass=N",
 * and the loading constructor reads it back from the first comma-separated token.
 */
using System;
using System.Drawing;
using SliderBarCore;

namespace ZalleLia
{
    /// <summary>
    /// Blurs the shape's image; the value is the blur radius in pixels, as shown in the dialog.
    /// </summary>
    [Serializable]
    public class blurClass : ITransform
    {
        private IShape m_parentShape;
        private short m_blurValue;

        public blurClass()
        {
        }

        public blurClass(IShape shap, short blurValue)
        {
            m_parentShape = shap;
            m_blurValue = blurValue;
        }

        public blurClass(IShape shap, stringUtils sUtils, string loadSettingsStr)
        {
            m_parentShape = shap;
            string[] tokens = sUtils.split(loadSettingsStr, ",");
            short blurValue;
            // A missing or unparsable first token, or a value outside the short range, leaves the
            // radius at 0.
            if (tokens.Length > 0 && Int16.TryParse(tokens[0].Trim(), out blurValue))
            {
                m_blurValue = blurValue;
            }
        }

        public IShape parentShape
        {
            get { return m_parentShape; }
            set { m_parentShape = value; }
        }

        public int blurUiValue
        {
            get { return m_blurValue; }
        }

        public ITransform clone()
        {
            // The clone gets no parent shape, so the caller must set parentShape before calling
            // transform, or transform returns false.
            blurClass cloneValue = new blurClass();
            cloneValue.m_blurValue = m_blurValue;
            return cloneValue;
        }

        public string getSaveSettingsStr()
        {
            return "blurClass=" + m_blurValue;
        }

        public void update(ITransform tran)
        {
            // Throws InvalidCastException if tran is another ITransform type. Only the radius is
            // taken over; the parent shape stays.
            blurClass blurTran = (blurClass)tran;
            m_blurValue = blurTran.m_blurValue;
        }

        public bool transform()
        {
            if (m_parentShape != null && m_parentShape.bitmap != null)
            {
                // The filter works on a copy, so the shape's old bitmap is left unchanged until
                // the new one is assigned.
                Bitmap bmp = new Bitmap(m_parentShape.bitmap);
                BitmapFilter.Blur(bmp, m_blurValue);
                m_parentShape.bitmap = bmp;
                return true;
            }
            return false;
        }
    }
}
