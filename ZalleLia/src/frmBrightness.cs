using System;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Sets the brightness of the selected shapes. Each change is applied and shown on the map
    /// straight away; Cancel puts back the filters the shapes had when the dialog opened.
    /// </summary>
    public class frmBrightness : frmShapeFilterBase
    {
        private NumericUpDown nudBrightness;

        public frmBrightness(frmImageMaps mainForm)
            : base(mainForm)
        {
            nudBrightness = addSliderRow(12, "Brightness", "&Brightness:", -255, 255, 0, 16, 32, 55,
                new valueSetter(applyBrightness));
            this.Text = "Brightness";
            endLayout(347, 123);
        }

        protected override void loadValues()
        {
            m_mainForm.redrawBox();
            showValue(nudBrightness, global.imap.selectedShapes.getBrightness());
        }

        private void applyBrightness(int value)
        {
            global.imap.selectedShapes.setBrightness(value);
        }

        protected override void beforeOK()
        {
            // A brightness of 0 does nothing, so the filter is dropped rather than kept.
            global.imap.selectedShapes.removeZeroBrightness();
        }
    }
}
