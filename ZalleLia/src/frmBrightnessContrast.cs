using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Sets brightness and contrast of the selected shapes together. Each change is applied and
    /// shown on the map straight away; Cancel puts back the filters the shapes had when the dialog
    /// opened. The caller checks the filters afterwards, so values of 0 are removed on OK.
    /// </summary>
    public class frmBrightnessContrast : frmShapeFilterBase
    {
        private NumericUpDown nudBrightness;
        private NumericUpDown nudContrast;

        public frmBrightnessContrast(frmImageMaps mainForm)
            : base(mainForm)
        {
            nudBrightness = addSliderRow(12, "Brightness", "&Brightness:", -255, 255, 0, 16, 32, 55,
                new valueSetter(applyBrightness));
            nudContrast = addSliderRow(84, "Contrast", "C&ontrast:", -100, 100, 0, 10, 10, 55,
                new valueSetter(applyContrast));

            Button cmdReset = new Button();
            cmdReset.Location = new Point(12, 160);
            cmdReset.Name = "cmdReset";
            cmdReset.Size = new Size(75, 23);
            cmdReset.Text = "&Reset";
            cmdReset.UseVisualStyleBackColor = true;
            cmdReset.Click += new EventHandler(this.cmdReset_Click);
            addControl(cmdReset);

            this.Text = "Brightness/Contrast";
            endLayout(347, 195);
        }

        protected override void loadValues()
        {
            m_mainForm.redrawBox();
            showValue(nudBrightness, global.imap.selectedShapes.getBrightness());
            showValue(nudContrast, global.imap.selectedShapes.getContrast());
        }

        private void applyBrightness(int value)
        {
            global.imap.selectedShapes.setBrightness(value);
        }

        private void applyContrast(int value)
        {
            global.imap.selectedShapes.setContrast(value);
        }

        private void cmdReset_Click(object sender, EventArgs e)
        {
            // Each change goes through the value handlers, so both filters are set to 0 and shown.
            nudBrightness.Value = 0;
            nudContrast.Value = 0;
        }

        protected override void beforeOK()
        {
            // Values of 0 do nothing, so those filters are dropped rather than kept.
            global.imap.selectedShapes.removeZeroBrightness();
            global.imap.selectedShapes.removeZeroContrast();
        }
    }
}
