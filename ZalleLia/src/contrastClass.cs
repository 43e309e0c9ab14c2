/*
 * Holds a contrast amount for a shape and applies it to a copy of the shape's bitmap, which then
 * replaces the shape's bitmap. getSaveSettingsStr writes "contrastClass=N". The loading
 * constructor expects the settings string to hold only that integer.
 */
using System;
using System.Drawing;

namespace ZalleLia
{
    /// <summary>
    /// Raises (positive) or lowers (negative) the contrast of the shape's image, from -100 (flat
    /// grey) to 100.
    /// nonContigList.run applies it after the other filters.
    /// </summary>
    [Serializable]
    public class contrastClass : ITransform
    {
        private IShape m_parentShape;
        private int m_contrastValue;

        public contrastClass()
        {
        }

        public contrastClass(IShape shap, int contrastValue)
        {
            m_parentShape = shap;
            m_contrastValue = contrastValue;
        }

        public contrastClass(IShape shap, string loadSettingsStr)
        {
            m_parentShape = shap;
            int contrastValue;
            // A null string, non-numeric text or text with extra fields leaves the amount at 0.
            if (loadSettingsStr != null && Int32.TryParse(loadSettingsStr.Trim(), out contrastValue))
            {
                m_contrastValue = contrastValue;
            }
        }

        public IShape parentShape
        {
            get { return m_parentShape; }
            set { m_parentShape = value; }
        }

        public int contrastValue
        {
            get { return m_contrastValue; }
        }

        public ITransform clone()
        {
            // Only the amount is copied. parentShape must be set on the clone before transform
            // does any work.
            contrastClass cloneValue = new contrastClass();
            cloneValue.m_contrastValue = m_contrastValue;
            return cloneValue;
        }

        public string getSaveSettingsStr()
        {
            return "contrastClass=" + m_contrastValue;
        }

        public void update(ITransform tran)
        {
            // Throws InvalidCastException if tran is not a contrastClass. The parent shape is not
            // replaced.
            contrastClass other = (contrastClass)tran;
            m_contrastValue = other.m_contrastValue;
        }

        public bool transform()
        {
            if (m_parentShape != null && m_parentShape.bitmap != null)
            {
                // BitmapFilter.Contrast changes this copy in place, and the copy then becomes the
                // shape's bitmap. transform returns false, and changes nothing, when the shape or
                // its bitmap is null.
                Bitmap bmp = new Bitmap(m_parentShape.bitmap);
                BitmapFilter.Contrast(bmp, m_contrastValue);
                m_parentShape.bitmap = bmp;
                return true;
            }
            return false;
        }
    }
}
