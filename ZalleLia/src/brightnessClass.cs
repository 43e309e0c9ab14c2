/*
 * Holds a brightness offset for a shape and applies it to a copy of the shape's bitmap, which then
 * replaces the shape's bitmap. getSaveSettingsStr writes "brightnessClass=N". The loading
 * constructor parses its whole settings string as one integer, so any extra text, such as a second
 * comma-separated field, makes parsing fail and leaves the value at 0.
 */
using System;
using System.Drawing;

namespace ZalleLia
{
    /// <summary>
    /// Lightens (positive) or darkens (negative) the shape's image; the value is added to each
    /// colour channel (-255 to 255).
    /// nonContigList.run applies it after the other filters.
    /// </summary>
    [Serializable]
    public class brightnessClass : ITransform
    {
        private IShape m_parentShape;
        private int m_brightnessValue;

        public brightnessClass()
        {
        }

        public brightnessClass(IShape shap, int brightnessValue)
        {
            m_parentShape = shap;
            m_brightnessValue = brightnessValue;
        }

        public brightnessClass(IShape shap, string loadSettingsStr)
        {
            m_parentShape = shap;
            int brightnessValue;
            // A null or non-numeric string keeps the default offset of 0.
            if (loadSettingsStr != null && Int32.TryParse(loadSettingsStr.Trim(), out brightnessValue))
            {
                m_brightnessValue = brightnessValue;
            }
        }

        public IShape parentShape
        {
            get { return m_parentShape; }
            set { m_parentShape = value; }
        }

        public int brightnessValue
        {
            get { return m_brightnessValue; }
        }

        public ITransform clone()
        {
            // The clone has no parent shape; transform returns false until parentShape is set.
            brightnessClass cloneValue = new brightnessClass();
            cloneValue.m_brightnessValue = m_brightnessValue;
            return cloneValue;
        }

        public string getSaveSettingsStr()
        {
            return "brightnessClass=" + m_brightnessValue;
        }

        public void update(ITransform tran)
        {
            // Throws InvalidCastException if tran is a different ITransform type. Only the offset
            // is copied, and the parent shape is kept.
            brightnessClass other = (brightnessClass)tran;
            m_brightnessValue = other.m_brightnessValue;
        }

        public bool transform()
        {
            if (m_parentShape != null && m_parentShape.bitmap != null)
            {
                // The copy starts from whatever the shape's bitmap holds at the time of the call,
                // so filters that ran earlier are built upon rather than undone.
                Bitmap bmp = new Bitmap(m_parentShape.bitmap);
                BitmapFilter.Brightness(bmp, m_brightnessValue);
                m_parentShape.bitmap = bmp;
                return true;
            }
            return false;
        }
    }
}
