using System;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Sets the opacity of the selected shapes' images on the map. Each change shows on the map
    /// straight away; Cancel puts back the filters the shapes had when the dialog opened.
    /// </summary>
    public class frmOpacity : frmShapeFilterBase
    {
        private NumericUpDown nudOpacity;

        public frmOpacity(frmImageMaps mainForm)
            : base(mainForm)
        {
            nudOpacity = addOpacityRow(12, "&Opacity:", new valueSetter(applyOpacity));
            this.Text = "Opacity";
            endLayout(357, 123);
        }

        protected override void loadValues()
        {
            // Nothing is applied until the value changes; shapes without an opacity filter
            // read as fully opaque.
            byte opacity = global.imap.selectedShapes.getOpacity();

            showOpacity(nudOpacity, opacity);
            preview();
        }

        private void applyOpacity(int percent)
        {
            global.imap.selectedShapes.setOpacity(percentToOpacity(percent));
        }
    }
}
