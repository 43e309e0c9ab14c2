using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Tints the selected shapes with a colour, replacing any other filter on them, and sets how
    /// strongly the tint shows. Shapes without a colour filter get one in the last colour used when
    /// the dialog opens. Each change shows on the map straight away; Cancel puts back the filters
    /// the shapes had before.
    /// </summary>
    public class frmColourFilter : frmShapeFilterBase
    {
        /// <summary>
        /// The last colour picked in this session, used for shapes that have no colour filter yet.
        /// </summary>
        private static Color s_lastColour = Color.Blue;

        private Button cmdColour;
        private NumericUpDown nudOpacity;

        public frmColourFilter(frmImageMaps mainForm)
            : base(mainForm)
        {
            cmdColour = addColourButton("Colour:", new EventHandler(this.cmdColour_Click));
            nudOpacity = addOpacityRow(48, "Filter &opacity:", new valueSetter(applyOpacity));
            this.Text = "Colour Filter";
            endLayout(357, 159);
        }

        protected override void loadValues()
        {
            cmdColour.BackColor = s_lastColour;

            byte opacity = global.imap.selectedShapes.getColourFilterOpacity();
            if (global.imap.selectedShapes.getFilter(new colourFilterClass().GetType()) == null)
            {
                global.imap.selectedShapes.setColourFilter(s_lastColour);
                global.imap.selectedShapes.setColourFilterOpacity(opacity);
            }

            showOpacity(nudOpacity, opacity);
            preview();
        }

        private void applyOpacity(int percent)
        {
            global.imap.selectedShapes.setColourFilterOpacity(percentToOpacity(percent));
        }

        private void cmdColour_Click(object sender, EventArgs e)
        {
            try
            {
                Color picked;
                if (pickColour(cmdColour.BackColor, out picked))
                {
                    // The strength of the tint comes from the opacity, so the colour is kept
                    // opaque.
                    Color col = Color.FromArgb(255, picked.R, picked.G, picked.B);
                    s_lastColour = col;
                    cmdColour.BackColor = col;

                    // Setting the colour may reset the filter's opacity, so the dialog's value is
                    // set again after it.
                    global.imap.selectedShapes.setColourFilter(col);
                    applyOpacity((int)nudOpacity.Value);
                    preview();
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }
    }
}
