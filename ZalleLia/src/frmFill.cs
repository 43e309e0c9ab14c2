using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Fills the selected shapes with one colour, replacing any other filter on them. The fill is
    /// applied when the dialog opens, in the shapes' current fill colour or else the last colour
    /// used, and again for each colour picked; Cancel puts back the filters the shapes had before.
    /// </summary>
    public class frmFill : frmShapeFilterBase
    {
        /// <summary>
        /// The last colour picked in this session, used when the shapes have no fill yet.
        /// </summary>
        private static Color s_lastColour = Color.Yellow;

        /// <summary>
        /// The fill colour being applied. Its alpha is kept when another colour is picked.
        /// </summary>
        private Color m_colour;

        private Button cmdColour;

        public frmFill(frmImageMaps mainForm)
            : base(mainForm)
        {
            cmdColour = addColourButton("Fill colour:", new EventHandler(this.cmdColour_Click));
            this.Text = "Fill";
            endLayout(195, 87);
        }

        protected override void loadValues()
        {
            // getFillColor gives an empty colour when the first shape has no fill.
            m_colour = global.imap.selectedShapes.getFillColor();
            if (m_colour.IsEmpty)
            {
                m_colour = s_lastColour;
            }
            applyFill();
        }

        private void applyFill()
        {
            // The swatch is shown opaque, since a button cannot show the fill's transparency.
            cmdColour.BackColor = Color.FromArgb(255, m_colour.R, m_colour.G, m_colour.B);
            global.imap.selectedShapes.setFill(m_colour, true);
            preview();
        }

        private void cmdColour_Click(object sender, EventArgs e)
        {
            try
            {
                Color picked;
                if (pickColour(cmdColour.BackColor, out picked))
                {
                    m_colour = Color.FromArgb(m_colour.A, picked.R, picked.G, picked.B);
                    s_lastColour = m_colour;
                    applyFill();
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }
    }
}
