using System.Drawing;
using SliderBarCore;
using Xunit;

namespace Tests.SliderBarCoreTests
{
    public class ColouriserTests
    {
        [Fact]
        public void StyleColourTintsGreyBarAndReportsPictureWithoutGrey()
        {
            sliderItem sItem = new sliderItem();
            Bitmap grey = new Bitmap(4, 2);
            using (Graphics g = Graphics.FromImage(grey)) g.Clear(Color.FromArgb(255, 200, 200, 200));
            sItem.barImage = grey;

            bool anyGrey = true;
            sItem.setBarColour(Color.Red, false, ref anyGrey);
            Assert.True(anyGrey);

            Bitmap red = new Bitmap(2, 2);
            using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
            bool none = true;
            Bitmap res = colouriser.colourise(red, Color.Blue, ref none);
            Assert.False(none);
            Assert.Equal(Color.Red.ToArgb(), res.GetPixel(0, 0).ToArgb());
        }
    }
}
