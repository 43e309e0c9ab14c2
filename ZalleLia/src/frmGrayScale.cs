using System;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Turns the selected shapes grayscale, replacing any other filter on them, and sets how
    /// strongly it shows. The filter is applied when the dialog opens and each change shows on
    /// the map straight away; Cancel puts back the filters the shapes had before.
    /// </summary>
    public class frmGrayScale : frmShapeFilterBase
    {
        private NumericUpDown nudOpacity;

        public frmGrayScale(frmImageMaps mainForm)
            : base(mainForm)
        {
            nudOpacity = addOpacityRow(12, "&Grayscale opacity:", new valueSetter(applyOpacity));
            this.Text = "Grayscale";
            endLayout(357, 123);
        }

        protected override void loadValues()
        {
            // The opacity is read before the filter is set, since setting it may reset the
            // opacity of a filter the shapes already have.
            byte opacity = global.imap.selectedShapes.getGrayscaleOpacity();
            global.imap.selectedShapes.setGrayScale();
            global.imap.selectedShapes.setGrayscaleOpacity(opacity);

            showOpacity(nudOpacity, opacity);
            preview();
        }

        private void applyOpacity(int percent)
        {
            global.imap.selectedShapes.setGrayscaleOpacity(percentToOpacity(percent));
        }
    }
}
