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
    public class inverterClass : opacityHoldingFilter
    {
        public inverterClass()
            : base(null, 255)
        {
        }

        public inverterClass(IShape shap, byte opacity)
            : base(shap, opacity)
        {
        }

        public inverterClass(IShape shap, stringUtils sUtils, string loadSettingsStr)
            : this(shap, 255)
        {
            loadOpacity(sUtils.split(loadSettingsStr, ","), 0);
        }

        protected override opacityHoldingFilter copyWithoutOpacity()
        {
            return new inverterClass();
        }

        public override string getSaveSettingsStr()
        {
            return "inverterClass=" + opacity.opacity;
        }

        public override void update(ITransform tran)
        {
            // Nothing to take over: an inverter already in the list keeps its opacity, which is
            // changed only through opacity.
        }

        protected override void applyFilter(Bitmap bmp)
        {
            BitmapFilter.Invert(bmp);
        }
    }
}
