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
    public class grayScaleClass : opacityHoldingFilter
    {
        public grayScaleClass()
            : base(null, 255)
        {
        }

        public grayScaleClass(IShape shap)
            : base(shap, 255)
        {
        }

        public grayScaleClass(IShape shap, stringUtils sUtils, string loadSettingsStr)
            : this(shap)
        {
            loadOpacity(sUtils.split(loadSettingsStr, ","), 0);
        }

        protected override opacityHoldingFilter copyWithoutOpacity()
        {
            return new grayScaleClass();
        }

        public override string getSaveSettingsStr()
        {
            return "grayScaleClass=" + opacity.opacity;
        }

        protected override void applyFilter(Bitmap bmp)
        {
            BitmapFilter.GrayScale(bmp);
        }
    }
}
