using System;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Inverts the colours of the selected shapes, replacing any other filter on them, and sets
    /// how strongly it shows. The filter is applied when the dialog opens and each change shows
    /// on the map straight away; Cancel puts back the filters the shapes had before.
    /// </summary>
    public class frmInvert : frmShapeFilterBase
    {
        private NumericUpDown nudOpacity;

        public frmInvert(frmImageMaps mainForm)
            : base(mainForm)
        {
            nudOpacity = addOpacityRow(12, "&Inversion opacity:", new valueSetter(applyOpacity));
            this.Text = "Invert Colours";
            endLayout(357, 123);
        }

        protected override void loadValues()
        {
            // An inverter the shapes already have keeps its opacity; setInversion adds one at
            // that opacity only to shapes without it.
            inverterClass inverter = global.imap.selectedShapes.getInversion();
            byte opacity = (inverter != null) ? inverter.opacity.opacity : (byte)255;
            global.imap.selectedShapes.setInversion(opacity);

            showOpacity(nudOpacity, opacity);
            preview();
        }

        private void applyOpacity(int percent)
        {
            global.imap.selectedShapes.setInversionOpacity(percentToOpacity(percent));
        }
    }
}
