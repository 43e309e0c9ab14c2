using System;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Blurs the selected shapes. The blur replaces any other filter on them. It is applied when
    /// the dialog opens and again on each change, so the map shows it straight away; Cancel puts
    /// back the filters the shapes had when the dialog opened.
    /// </summary>
    public class frmBlur : frmShapeFilterBase
    {
        /// <summary>
        /// The level used when the selection has no blur yet.
        /// </summary>
        private const int DEFAULT_LEVEL = 3;

        private NumericUpDown nudLevel;

        public frmBlur(frmImageMaps mainForm)
            : base(mainForm)
        {
            nudLevel = addSliderRow(12, "Level", "&Blur amount:", 1, 10, 1, 2, 1, 55,
                new valueSetter(applyBlur));
            this.Text = "Blur";
            endLayout(347, 123);
        }

        protected override void loadValues()
        {
            int level = global.imap.selectedShapes.getBlur();
            if (level <= 0)
            {
                level = DEFAULT_LEVEL;
            }
            showValue(nudLevel, level);

            applyBlur((int)nudLevel.Value);
            preview();
        }

        private void applyBlur(int level)
        {
            global.imap.selectedShapes.setBlur((short)level);
        }
    }
}
