/*
 * Shows a fixed grid of 40 colours in a borderless window at a given screen point, with an
 * optional button for the standard colour dialog. A cell click or a confirmed colour dialog goes
 * through pick, which stores the colour, sets DialogResult to OK and activates the owner. Escape
 * sets Cancel and also hands activation back. The caller reads DialogResult and Color after this
 * window loses activation, and each new showing resets DialogResult to None.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SliderBarCore
{
    /// <summary>
    /// A borderless pop-up grid of colours shown under a ColorButton. Picking a colour sets
    /// DialogResult to OK and gives the focus back to the owner, so the owner's Deactivate
    /// handler applies it; "More colours..." opens the standard colour dialog.
    /// </summary>
    public class ColorPaletteDialog : Form
    {
        /// <summary>
        /// The order here is the order on screen, left to right and then top to bottom, giving five
        /// full rows of eight.
        /// </summary>
        private static readonly Color[] paletteColours = new Color[] {
            Color.Black, Color.DimGray, Color.Gray, Color.DarkGray, Color.Silver, Color.LightGray, Color.Gainsboro, Color.White,
            Color.DarkRed, Color.Red, Color.OrangeRed, Color.Orange, Color.Gold, Color.Yellow, Color.YellowGreen, Color.Olive,
            Color.DarkGreen, Color.Green, Color.LimeGreen, Color.Lime, Color.Teal, Color.DarkCyan, Color.Cyan, Color.LightCyan,
            Color.Navy, Color.Blue, Color.RoyalBlue, Color.DodgerBlue, Color.SkyBlue, Color.Indigo, Color.Purple, Color.Magenta,
            Color.Maroon, Color.Brown, Color.Chocolate, Color.Peru, Color.Tan, Color.Pink, Color.HotPink, Color.Plum };

        private const int CELL = 18;
        private const int COLS = 8;

        private Form owner;
        private Button cmdMore;
        /// <summary>
        /// True only while the standard colour dialog opened by cmdMore_Click is showing; it is
        /// cleared before that dialog's colour is picked.
        /// </summary>
        internal bool isCustomClicked = false;
        private Color color;

        public Color Color
        {
            get { return color; }
        }

        public ColorPaletteDialog(ColorButton caller, Form owner, int screenX, int screenY, Color initial, bool showMoreColours)
        {
            this.owner = owner;
            this.color = initial;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ControlBox = false;
            this.Text = "";
            this.ShowInTaskbar = false;
            // Manual placement makes the Location set at the end of the constructor take effect.
            // KeyPreview lets Escape reach the form while a cell button has the focus.
            this.StartPosition = FormStartPosition.Manual;
            this.KeyPreview = true;
            this.Owner = owner;

            // This rounds up: 40 colours over 8 columns gives (40 + 7) / 8 = 5 rows.
            int rows = (paletteColours.Length + COLS - 1) / COLS;
            for (int i = 0; i < paletteColours.Length; i++)
            {
                Button cell = new Button();
                cell.FlatStyle = FlatStyle.Flat;
                // ARGB values are compared because Color equality also compares names, so a named
                // colour still matches the same unnamed colour.
                cell.FlatAppearance.BorderColor = (paletteColours[i].ToArgb() == initial.ToArgb()) ? Color.Black : Color.Gray;
                cell.BackColor = paletteColours[i];
                cell.Size = new Size(CELL, CELL);
                // After a 4 pixel margin, each cell takes CELL plus a 2 pixel gap, so colour 9
                // lands in column 1, row 1, at (24, 24).
                cell.Location = new Point(4 + (i % COLS) * (CELL + 2), 4 + (i / COLS) * (CELL + 2));
                cell.Tag = paletteColours[i];
                cell.Click += new EventHandler(cell_Click);
                this.Controls.Add(cell);
            }
            // With five rows this is 8 + 5 * 20 = 108, which is also the top of the optional
            // button; that button adds 28, giving 136.
            int height = 8 + rows * (CELL + 2);
            if (showMoreColours)
            {
                cmdMore = new Button();
                cmdMore.Text = "More colours...";
                cmdMore.Location = new Point(4, height);
                cmdMore.Size = new Size(COLS * (CELL + 2) - 2, 24);
                cmdMore.Click += new EventHandler(cmdMore_Click);
                this.Controls.Add(cmdMore);
                height += 28;
            }
            this.ClientSize = new Size(8 + COLS * (CELL + 2) - 2, height);
            this.Location = new Point(screenX, screenY);
            this.KeyDown += new KeyEventHandler(ColorPaletteDialog_KeyDown);
            this.VisibleChanged += new EventHandler(ColorPaletteDialog_VisibleChanged);
        }

        private void pick(Color col)
        {
            this.color = col;
            // DialogResult is set before the owner is activated, so it is already in place when
            // this window is deactivated.
            this.DialogResult = DialogResult.OK;
            giveBackFocus();
        }

        private void giveBackFocus()
        {
            owner.Activate();
            // With no window manager nothing becomes active and no Deactivate comes, so it is raised here.
            if (Form.ActiveForm == null)
                this.OnDeactivate(EventArgs.Empty);
        }

        private void cell_Click(object sender, EventArgs e)
        {
            pick((Color)((Button)sender).Tag);
        }

        private void cmdMore_Click(object sender, EventArgs e)
        {
            isCustomClicked = true;
            try
            {
                ColorDialog dlg = new ColorDialog();
                dlg.FullOpen = true;
                dlg.Color = this.color;
                dlg.CustomColors = global.customColours;
                DialogResult res = dlg.ShowDialog(this);
                global.customColours = dlg.CustomColors;
                // The flag is cleared before pick so it is already false when pick hands focus
                // back. The finally clause clears it again if the dialog throws.
                isCustomClicked = false;
                if (res == DialogResult.OK)
                    pick(dlg.Color);
            }
            finally
            {
                isCustomClicked = false;
            }
        }

        private void ColorPaletteDialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                giveBackFocus();
            }
        }

        private void ColorPaletteDialog_VisibleChanged(object sender, EventArgs e)
        {
            // Shown again: nothing is picked yet.
            if (this.Visible)
                this.DialogResult = DialogResult.None;
        }
    }
}
