namespace SliderBarCore
{
    /// <summary>
    /// An x slider and a y slider of an xyGrid; equal when both sliders are the same.
    /// </summary>
    internal class sliderPair
    {
        internal sliderItem xSlider;
        internal sliderItem ySlider;

        internal sliderPair(sliderItem x, sliderItem y)
        {
            xSlider = x;
            ySlider = y;
        }

        public override bool Equals(object obj)
        {
            sliderPair other = obj as sliderPair;
            return other != null && other.xSlider == xSlider && other.ySlider == ySlider;
        }

        public override int GetHashCode()
        {
            return (xSlider == null ? 0 : xSlider.GetHashCode()) ^ (ySlider == null ? 0 : ySlider.GetHashCode() * 31);
        }
    }
}
