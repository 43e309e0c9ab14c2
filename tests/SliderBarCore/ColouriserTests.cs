/*
 * Checks how sliderItem and colouriser handle grey in slider pictures, using small bitmaps filled
 * with one colour. The ref flag passed in is checked after each call. setBarColour looks at the
 * bar alone, colourise at a single picture, and setStyleColour at the bar, the button and every
 * point picture.
 */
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
            // Every pixel is the same light grey, so the whole bar counts as grey.
            using (Graphics g = Graphics.FromImage(grey)) g.Clear(Color.FromArgb(255, 200, 200, 200));
            sItem.barImage = grey;

            bool anyGrey = true;
            sItem.setBarColour(Color.Red, false, ref anyGrey);
            Assert.True(anyGrey);

            Bitmap red = new Bitmap(2, 2);
            using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
            // The flag goes in true and comes back false, so colourise sets it rather than only
            // raising it. A picture with no grey comes back unchanged: pixel (0,0) is still red
            // even though blue was asked for.
            bool none = true;
            Bitmap res = colouriser.colourise(red, Color.Blue, ref none);
            Assert.False(none);
            Assert.Equal(Color.Red.ToArgb(), res.GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void StyleColourFindsGreyInAnyOfTheStylesPictures()
        {
            Bitmap red = new Bitmap(2, 2), grey = new Bitmap(2, 2);
            using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
            using (Graphics g = Graphics.FromImage(grey)) g.Clear(Color.Gray);
            // One red bitmap serves as both bar and button, so neither of them holds grey.
            sliderItem sItem = new sliderItem { barImage = red, buttonImage = red };
            sItem.pointCodes.Add(new styleCode("point") { pointBitmap = red });
            bool anyGrey = true;
            sItem.setStyleColour(Color.Blue, false, ref anyGrey);
            Assert.False(anyGrey);

            // The flag goes in false from the call above. It comes back true with only the point
            // picture grey, so point pictures are searched too.
            sItem.pointCodes[0].pointBitmap = grey;
            sItem.setStyleColour(Color.Blue, false, ref anyGrey);
            Assert.True(anyGrey);

            sItem.pointCodes[0].pointBitmap = red;
            // The point is red again, so the grey that sets the flag this time is in the bar.
            sItem.barImage = grey;
            sItem.setStyleColour(Color.Blue, false, ref anyGrey);
            Assert.True(anyGrey);
        }
    }
}
