using System;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Embosses the selected shapes, replacing any other filter on them, and sets how strongly
    /// it shows. The filter is applied when the dialog opens and each change shows on the map
    /// straight away; Cancel puts back the filters the shapes had before.
    /// </summary>
    public class frmEmboss : frmShapeFilterBase
    {
        private NumericUpDown nudOpacity;

        public frmEmboss(frmImageMaps mainForm)
            : base(mainForm)
        {
            nudOpacity = addOpacityRow(12, "&Emboss opacity:", new valueSetter(applyOpacity));
            this.Text = "Emboss";
            endLayout(357, 123);
        }

        protected override void loadValues()
        {
            // The opacity is read before the filter is set, since setting it may reset the
            // opacity of a filter the shapes already have.
            byte opacity = global.imap.selectedShapes.getEmbossOpacity();
            global.imap.selectedShapes.setEmboss();
            global.imap.selectedShapes.setEmbossOpacity(opacity);

            showOpacity(nudOpacity, opacity);
            preview();
        }

        private void applyOpacity(int percent)
        {
            global.imap.selectedShapes.setEmbossOpacity(percentToOpacity(percent));
        }
    }
}
