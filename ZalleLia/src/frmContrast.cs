using System;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Sets the contrast of the selected shapes. Each change is applied and shown on the map
    /// straight away; Cancel puts back the filters the shapes had when the dialog opened.
    /// </summary>
    public class frmContrast : frmShapeFilterBase
    {
        private NumericUpDown nudContrast;

        public frmContrast(frmImageMaps mainForm)
            : base(mainForm)
        {
            nudContrast = addSliderRow(12, "Contrast", "&Contrast:", -100, 100, 0, 10, 10, 55,
                new valueSetter(applyContrast));
            this.Text = "Contrast";
            endLayout(347, 123);
        }

        protected override void loadValues()
        {
            m_mainForm.redrawBox();
            showValue(nudContrast, global.imap.selectedShapes.getContrast());
        }

        private void applyContrast(int value)
        {
            global.imap.selectedShapes.setContrast(value);
        }

        protected override void beforeOK()
        {
            // A contrast of 0 does nothing, so the filter is dropped rather than kept.
            global.imap.selectedShapes.removeZeroContrast();
        }
    }
}
