using System;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Applies edge detection to the selected shapes, replacing any other filter on them, and
    /// sets how strongly it shows. The filter is applied when the dialog opens and each change
    /// shows on the map straight away; Cancel puts back the filters the shapes had before.
    /// </summary>
    public class frmEdge : frmShapeFilterBase
    {
        private NumericUpDown nudOpacity;

        public frmEdge(frmImageMaps mainForm)
            : base(mainForm)
        {
            nudOpacity = addOpacityRow(12, "&Edge opacity:", new valueSetter(applyOpacity));
            this.Text = "Edge Detection";
            endLayout(357, 123);
        }

        protected override void loadValues()
        {
            // The opacity is read before the filter is set, since setting it may reset the
            // opacity of a filter the shapes already have.
            byte opacity = global.imap.selectedShapes.getEdgeOpacity();
            global.imap.selectedShapes.setEdgeDetection();
            global.imap.selectedShapes.setEdgeOpacity(opacity);

            showOpacity(nudOpacity, opacity);
            preview();
        }

        private void applyOpacity(int percent)
        {
            global.imap.selectedShapes.setEdgeOpacity(percentToOpacity(percent));
        }
    }
}
