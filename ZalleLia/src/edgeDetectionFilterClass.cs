using System;
using System.Drawing;
using SliderBarCore;

namespace ZalleLia
{
    /// <summary>
    /// Shows only the edges in the shape's image, light on black.
    /// The strength is set by the opacity, which mixes the result with the image the filter
    /// started from.
    /// </summary>
    [Serializable]
    public class edgeDetectionFilterClass : opacityHoldingFilter
    {
        public edgeDetectionFilterClass()
            : base(null, 255)
        {
        }

        public edgeDetectionFilterClass(IShape shap)
            : base(shap, 255)
        {
        }

        public edgeDetectionFilterClass(IShape shap, stringUtils sUtils, string loadSettingsStr)
            : this(shap)
        {
            loadOpacity(sUtils.split(loadSettingsStr, ","), 0);
        }

        protected override opacityHoldingFilter copyWithoutOpacity()
        {
            return new edgeDetectionFilterClass();
        }

        public override string getSaveSettingsStr()
        {
            return "edgeDetectionFilterClass=" + opacity.opacity;
        }

        protected override void applyFilter(Bitmap bmp)
        {
            BitmapFilter.EdgeDetect(bmp);
        }
    }
}
