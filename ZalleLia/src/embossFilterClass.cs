using System;
using System.Drawing;
using SliderBarCore;

namespace ZalleLia
{
    /// <summary>
    /// Turns the shape's image into a grey relief.
    /// The strength is set by the opacity, which mixes the result with the image the filter
    /// started from.
    /// </summary>
    [Serializable]
    public class embossFilterClass : opacityHoldingFilter
    {
        public embossFilterClass()
            : base(null, 255)
        {
        }

        public embossFilterClass(IShape shap)
            : base(shap, 255)
        {
        }

        public embossFilterClass(IShape shap, stringUtils sUtils, string loadSettingsStr)
            : this(shap)
        {
            loadOpacity(sUtils.split(loadSettingsStr, ","), 0);
        }

        protected override opacityHoldingFilter copyWithoutOpacity()
        {
            return new embossFilterClass();
        }

        public override string getSaveSettingsStr()
        {
            return "embossFilterClass=" + opacity.opacity;
        }

        protected override void applyFilter(Bitmap bmp)
        {
            BitmapFilter.Emboss(bmp);
        }
    }
}
