/*
 * Runs a modal dialog that edits one point's picture in its own fields. Browse loads a file and
 * colourises it at once if a colour is already chosen. Clear drops the picture and file name but
 * keeps the colour, and the colour button recolourises the loaded picture. Every change ends in
 * showPicture, which chooses the preview and enables the buttons that need a picture.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SliderBarCore
{
    /// <summary>
    /// Picks, clears and optionally colourises the picture of one slider point. After OK the
    /// caller reads selectedBitmap (null clears the picture), colourisedBitmap, imageFileName
    /// and colouriseColour.
    /// </summary>
    internal class frmInsertImage : Form
    {
        internal Bitmap selectedBitmap;
        internal Bitmap colourisedBitmap;
        internal string imageFileName;
        /// <summary>
        /// Color.Empty means no colourisation; any other value is the tint used for
        /// colourisedBitmap.
        /// </summary>
        internal Color colouriseColour;

        private PictureBox pbox;
        private Button cmdBrowse;
        private Button cmdClear;
        private ColorButton cmdColourise;
        private Button cmdOK;
        private Button cmdCancel;

        internal frmInsertImage(Bitmap pointBitmap, Bitmap colourisedBitmap, Color bitmapColour, string altText)
        {
            this.selectedBitmap = pointBitmap;
            this.colourisedBitmap = colourisedBitmap;
            this.colouriseColour = bitmapColour;

            this.Text = "Point picture" + (string.IsNullOrEmpty(altText) ? "" : " - " + altText);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(300, 190);

            pbox = new PictureBox();
            pbox.BorderStyle = BorderStyle.FixedSingle;
            pbox.SizeMode = PictureBoxSizeMode.Zoom;
            pbox.SetBounds(10, 10, 180, 130);

            cmdBrowse = makeButton("&Browse...", 200, 10);
            cmdBrowse.Click += new EventHandler(cmdBrowse_Click);
            cmdClear = makeButton("C&lear", 200, 40);
            cmdClear.Click += new EventHandler(cmdClear_Click);
            cmdColourise = new ColorButton();
            cmdColourise.SetBounds(200, 70, 90, 24);
            cmdColourise.CenterColor = bitmapColour;
            cmdColourise.Click += new EventHandler(cmdColourise_Click);
            cmdOK = makeButton("OK", 120, 155);
            // These DialogResult values close the modal dialog without a Click handler, and
            // AcceptButton and CancelButton below map Enter and Escape to them.
            cmdOK.DialogResult = DialogResult.OK;
            cmdCancel = makeButton("Cancel", 210, 155);
            cmdCancel.DialogResult = DialogResult.Cancel;

            this.Controls.AddRange(new Control[] { pbox, cmdBrowse, cmdClear, cmdColourise, cmdOK, cmdCancel });
            this.AcceptButton = cmdOK;
            this.CancelButton = cmdCancel;
            showPicture();
        }

        private Button makeButton(string text, int left, int top)
        {
            Button b = new Button();
            b.Text = text;
            b.SetBounds(left, top, 80, 24);
            return b;
        }

        private void showPicture()
        {
            // The colourised picture is shown only when both it and a colour exist. Otherwise the
            // plain picture is shown, or nothing after Clear.
            pbox.Image = (colourisedBitmap != null && !colouriseColour.IsEmpty) ? colourisedBitmap : selectedBitmap;
            // Clear and colourise need a picture, so they are disabled when there is none, which
            // keeps cmdColourise_Click from running on a null bitmap.
            cmdClear.Enabled = selectedBitmap != null;
            cmdColourise.Enabled = selectedBitmap != null;
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Image files | *.jpg; *.jpeg; *.gif; *.png; *.bmp";
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            try
            {
                using (FileStream fs = new FileStream(dlg.FileName, FileMode.Open, FileAccess.Read))
                {
                    // The decoded image is copied because an Image from Image.FromStream needs its
                    // stream open for its whole life, and this stream closes with the using block.
                    // If opening or decoding fails, selectedBitmap keeps its old value.
                    selectedBitmap = new Bitmap(Image.FromStream(fs));
                }
                imageFileName = Path.GetFileName(dlg.FileName);
                // A colour chosen earlier applies to the new picture straight away; with no
                // colour, the old colourised picture is dropped.
                colourisedBitmap = colouriseColour.IsEmpty ? null : colouriser.colourise(selectedBitmap, colouriseColour);
                showPicture();
            }
            catch (Exception ex)
            {
                global.msgBox_Excl("Cannot load the picture:\n" + ex.Message);
            }
        }

        private void cmdClear_Click(object sender, EventArgs e)
        {
            selectedBitmap = null;
            colourisedBitmap = null;
            // colouriseColour is left as it is, so the next picture loaded is tinted with it.
            imageFileName = null;
            showPicture();
        }

        private void cmdColourise_Click(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            dlg.Color = colouriseColour.IsEmpty ? Color.White : colouriseColour;
            dlg.CustomColors = global.customColours;
            if (dlg.ShowDialog(this) != DialogResult.OK) return;
            // Custom colours are saved even if the picture is then rejected.
            global.customColours = dlg.CustomColors;

            bool areAnyPixGrayscale = true;
            // This always tints selectedBitmap rather than the earlier result, so choosing colours
            // one after another does not compound the tint.
            Bitmap res = colouriser.colourise(selectedBitmap, dlg.Color, ref areAnyPixGrayscale);
            // A picture with no grey pixels is rejected, and the colour, picture and button stay
            // as they were.
            if (!areAnyPixGrayscale)
            {
                global.msgBox_Excl("Colourisation can only be used on grayscale pictures, or pictures with grayscale regions.\nThis picture does not contain any grayscale regions.");
                return;
            }
            colouriseColour = dlg.Color;
            colourisedBitmap = res;
            cmdColourise.CenterColor = colouriseColour;
            showPicture();
        }
    }
}
