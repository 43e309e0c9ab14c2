using System;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Gives the selected shapes an oil painting effect. The effect replaces any other filter on
    /// them. It is applied when the dialog opens and again on each change, so the map shows it
    /// straight away; Cancel puts back the filters the shapes had when the dialog opened.
    /// </summary>
    public class frmOilPainting : frmShapeFilterBase
    {
        /// <summary>
        /// The level used when the selection has no oil painting effect yet.
        /// </summary>
        private const int DEFAULT_LEVEL = 3;

        private NumericUpDown nudLevel;

        public frmOilPainting(frmImageMaps mainForm)
            : base(mainForm)
        {
            nudLevel = addSliderRow(12, "Level", "&Brush size:", 1, 10, 1, 2, 1, 55,
                new valueSetter(applyOilPainting));
            this.Text = "Oil Painting";
            endLayout(347, 123);
        }

        protected override void loadValues()
        {
            int level = global.imap.selectedShapes.getOilPaintingValue();
            if (level <= 0)
            {
                level = DEFAULT_LEVEL;
            }
            showValue(nudLevel, level);

            applyOilPainting((int)nudLevel.Value);
            preview();
        }

        private void applyOilPainting(int level)
        {
            global.imap.selectedShapes.setOilPainting((short)level);
        }
    }
}
