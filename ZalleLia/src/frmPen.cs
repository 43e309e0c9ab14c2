/*
 * Load fills the controls from global.myPen (a black one-pixel pen when that is null) and from
 * global.includeLine. The colour button's BackColor holds the chosen colour between the colour
 * dialog and OK. The colour dialog shares its custom colours through global.imap.customColours. No
 * global changes until OK, so Cancel leaves pen null and the globals as they were. OK builds the
 * pen and stores it with the outline flag; when shapes are selected, it has the main form update
 * and redraw them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Picks the outline pen: colour, width and whether outlines are drawn. On OK the pen is left
    /// in pen and global.myPen, global.includeLine is set, and any selected shapes get the new
    /// outline.
    /// </summary>
    public class frmPen : Form
    {
        /// <summary>
        /// The chosen pen, set on OK.
        /// </summary>
        public Pen pen = null;

        /// <summary>
        /// Used on OK to update the selected shapes' sub-images and redraw the box.
        /// </summary>
        private frmImageMaps m_mainForm;

        public frmPen(frmImageMaps mainForm)
        {
            m_mainForm = mainForm;
            InitializeComponent();
        }

        private void frmPen_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // The caller loads global.myPen with the selection's pen before opening the dialog.
                Pen current = (global.myPen != null) ? global.myPen : new Pen(Color.Black, 1);
                // Alpha is forced to 255, so a pen of ARGB (128, 200, 0, 0) shows as (255, 200, 0,
                // 0), and the pen made on OK from BackColor is opaque.
                cmdColour.BackColor = Color.FromArgb(255, current.Color.R, current.Color.G, current.Color.B);
                // Clamped to nudWidth's range of 1 to 20, because an out-of-range Value throws;
                // for example, a width of 25 shows as 20.
                nudWidth.Value = Math.Max(nudWidth.Minimum, Math.Min(nudWidth.Maximum, (decimal)current.Width));
                chkIncludeLine.Checked = global.includeLine;
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void cmdColour_Click(object sender, EventArgs e)
        {
            try
            {
                ColorDialog dlg = new ColorDialog();
                dlg.Color = cmdColour.BackColor;
                // Stored custom colours are passed in only when there are some. After OK, the
                // dialog's set is kept for the next colour dialog.
                if (global.imap.customColours != null && global.imap.customColours.Length > 0)
                {
                    dlg.CustomColors = global.imap.customColours;
                }

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    global.imap.customColours = dlg.CustomColors;
                    // Alpha is forced to 255 here too, so the pen built from BackColor on OK stays
                    // opaque.
                    cmdColour.BackColor = Color.FromArgb(255, dlg.Color.R, dlg.Color.G, dlg.Color.B);
                }
                dlg.Dispose();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                pen = new Pen(cmdColour.BackColor, (float)nudWidth.Value);
                // global.myPen gets its own copy, so later changes to pen do not reach it.
                global.myPen = new Pen(pen.Color, pen.Width);
                global.includeLine = chkIncludeLine.Checked;

                // With nothing selected, only the globals change.
                if (global.imap.selectedShapes.Count > 0)
                {
                    // setOutline keeps the outline on shapes without another filter even when
                    // outlines are switched off, since they would not show otherwise.
                    global.imap.selectedShapes.setOutline(pen, global.includeLine);
                    // Called after setOutline; then the selection is set again and the box is
                    // redrawn.
                    m_mainForm.updateSelectedSubImages();
                    global.imap.selectedShapes.setSelection(true, false);
                    m_mainForm.redrawBox();
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblColour = new System.Windows.Forms.Label();
            this.cmdColour = new System.Windows.Forms.Button();
            this.lblWidth = new System.Windows.Forms.Label();
            this.nudWidth = new System.Windows.Forms.NumericUpDown();
            this.chkIncludeLine = new System.Windows.Forms.CheckBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // lblColour
            // 
            this.lblColour.AutoSize = true;
            this.lblColour.Location = new System.Drawing.Point(12, 17);
            this.lblColour.Name = "lblColour";
            this.lblColour.Size = new System.Drawing.Size(40, 13);
            this.lblColour.TabIndex = 0;
            this.lblColour.Text = "Colour:";
            // 
            // cmdColour
            // 
            this.cmdColour.Location = new System.Drawing.Point(90, 12);
            this.cmdColour.Name = "cmdColour";
            this.cmdColour.Size = new System.Drawing.Size(75, 23);
            this.cmdColour.TabIndex = 1;
            this.cmdColour.Click += new System.EventHandler(this.cmdColour_Click);
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(12, 48);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(38, 13);
            this.lblWidth.TabIndex = 2;
            this.lblWidth.Text = "&Width:";
            // 
            // nudWidth
            // 
            this.nudWidth.Location = new System.Drawing.Point(90, 46);
            this.nudWidth.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.nudWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudWidth.Name = "nudWidth";
            this.nudWidth.Size = new System.Drawing.Size(55, 20);
            this.nudWidth.TabIndex = 3;
            this.nudWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // chkIncludeLine
            // 
            this.chkIncludeLine.AutoSize = true;
            this.chkIncludeLine.Location = new System.Drawing.Point(15, 78);
            this.chkIncludeLine.Name = "chkIncludeLine";
            this.chkIncludeLine.Size = new System.Drawing.Size(132, 17);
            this.chkIncludeLine.TabIndex = 4;
            this.chkIncludeLine.Text = "&Draw outline on image";
            this.chkIncludeLine.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(27, 108);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 5;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(108, 108);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmPen
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(195, 143);
            this.Controls.Add(this.lblColour);
            this.Controls.Add(this.cmdColour);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.nudWidth);
            this.Controls.Add(this.chkIncludeLine);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Outline Pen";
            this.Load += new System.EventHandler(this.frmPen_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// cmdCancel closes with DialogResult.Cancel, and nothing global is written before OK, so
        /// cancelling changes nothing.
        /// </summary>
        private System.Windows.Forms.Label lblColour;
        private System.Windows.Forms.Button cmdColour;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.NumericUpDown nudWidth;
        private System.Windows.Forms.CheckBox chkIncludeLine;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
