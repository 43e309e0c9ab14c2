/*
 * An ITransform that fills its parent shape's bitmap with one colour by handing the colour to the
 * shape's own fill. The colour comes from the two-argument constructor, from a settings string
 * read as one ARGB integer, or from another fillerClass through update. transform does nothing and
 * returns false until parentShape and that shape's bitmap are both set.
 */
using System;
using System.Drawing;
using SliderBarCore;

namespace ZalleLia
{
    /// <summary>
    /// Fills the shape's image with a plain colour, through the shape's own fill.
    /// </summary>
    [Serializable]
    public class fillerClass : ITransform
    {
        private IShape m_parentShape;
        private Color m_color;

        public fillerClass()
        {
        }

        public fillerClass(IShape shap, Color col)
        {
            m_parentShape = shap;
            m_color = col;
        }

        public fillerClass(IShape shap, stringUtils sUtils, string loadSettingsStr)
        {
            m_parentShape = shap;
            // Settings are "argb".
            string[] tokens = sUtils.split(loadSettingsStr, ",");
            int argb;
            // When the string has no first token or it is not an integer, m_color keeps its
            // default value.
            if (tokens.Length > 0 && Int32.TryParse(tokens[0].Trim(), out argb))
            {
                m_color = Color.FromArgb(argb);
            }
        }

        public IShape parentShape
        {
            get { return m_parentShape; }
            set { m_parentShape = value; }
        }

        public Color color
        {
            get { return m_color; }
        }

        public ITransform clone()
        {
            // Only the colour is copied, so the clone's transform returns false until its
            // parentShape is set.
            fillerClass cloneValue = new fillerClass();
            cloneValue.m_color = m_color;
            return cloneValue;
        }

        public string getSaveSettingsStr()
        {
            // ToArgb gives a signed integer, so opaque red (255, 255, 0, 0) is saved as
            // "fillerClass=-65536".
            return "fillerClass=" + m_color.ToArgb();
        }

        public void update(ITransform tran)
        {
            // The cast throws if tran is not a fillerClass.
            fillerClass fillTran = (fillerClass)tran;
            m_color = fillTran.m_color;
        }

        public bool transform()
        {
            if (m_parentShape != null && m_parentShape.bitmap != null)
            {
                // Fills a copy, which then replaces the shape's bitmap.
                m_parentShape.bitmap = new Bitmap(m_parentShape.bitmap);
                m_parentShape.fill(m_color);
                return true;
            }
            return false;
        }
    }
}
