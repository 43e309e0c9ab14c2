using System;
using System.Collections.Generic;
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
    public class frmColourFilter : Form
    {
        /// <summary>
        /// The last colour picked in this session, used for shapes that have no colour filter yet.
        /// </summary>
        private static Color s_lastColour = Color.Blue;

        private frmImageMaps m_mainForm;

        /// <summary>
        /// A copy of each selected shape's filter list, by selection index, taken on Load.
        /// </summary>
        private List<nonContigList> m_savedFilters = new List<nonContigList>();

        /// <summary>
        /// Set while Load fills the controls, so the value handlers do not apply anything.
        /// </summary>
        private bool m_dontUpdate = false;

        public frmColourFilter(frmImageMaps mainForm)
        {
            m_mainForm = mainForm;
            InitializeComponent();
        }

        private void frmColourFilter_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // The undo snapshot is taken before anything is changed.
                global.imap.history.addShapeColl(global.imap.selectedShapes, "Colour Filter");
                m_mainForm.enableRedoButton(false);
                m_mainForm.checkCreateShapeBitmaps();

                m_savedFilters.Clear();
                foreach (IShape shape in global.imap.selectedShapes)
                {
                    m_savedFilters.Add(shape.transformations.clone());
                }

                // The selection overlay would hide the preview, so it is off while the dialog is
                // open.
                global.imap.selectedShapes.setSelection(false, false);

                cmdColour.BackColor = s_lastColour;

                byte opacity = global.imap.selectedShapes.getColourFilterOpacity();
                if (global.imap.selectedShapes.getFilter(new colourFilterClass().GetType()) == null)
                {
                    global.imap.selectedShapes.setColourFilter(s_lastColour);
                    global.imap.selectedShapes.setColourFilterOpacity(opacity);
                }

                m_dontUpdate = true;
                nudOpacity.Value = opacityToPercent(opacity);
                trkOpacity.Value = (int)nudOpacity.Value;
                m_dontUpdate = false;

                preview();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// The filter keeps opacity as a byte, 0 to 255; the dialog shows it as 0 to 100%.
        /// </summary>
        private static int opacityToPercent(byte opacity)
        {
            return (int)Math.Round(opacity * 100.0 / 255.0);
        }

        private static byte percentToOpacity(int percent)
        {
            return (byte)Math.Round(percent * 255.0 / 100.0);
        }

        private void preview()
        {
            m_mainForm.updateSelectedSubImages();
            m_mainForm.redrawBox();
        }

        private void cmdColour_Click(object sender, EventArgs e)
        {
            try
            {
                ColorDialog dlg = new ColorDialog();
                dlg.Color = cmdColour.BackColor;
                if (global.imap.customColours != null && global.imap.customColours.Length > 0)
                {
                    dlg.CustomColors = global.imap.customColours;
                }

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    global.imap.customColours = dlg.CustomColors;

                    // The strength of the tint comes from the opacity, so the colour is kept
                    // opaque.
                    Color col = Color.FromArgb(255, dlg.Color.R, dlg.Color.G, dlg.Color.B);
                    s_lastColour = col;
                    cmdColour.BackColor = col;

                    // Setting the colour may reset the filter's opacity, so the dialog's value is
                    // set again after it.
                    global.imap.selectedShapes.setColourFilter(col);
                    global.imap.selectedShapes.setColourFilterOpacity(percentToOpacity((int)nudOpacity.Value));
                    preview();
                }
                dlg.Dispose();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void trkOpacity_ValueChanged(object sender, EventArgs e)
        {
            // The number box does the applying, so a drag applies each value once.
            nudOpacity.Value = trkOpacity.Value;
        }

        private void nudOpacity_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                trkOpacity.Value = (int)nudOpacity.Value;
                if (!m_dontUpdate)
                {
                    global.imap.selectedShapes.setColourFilterOpacity(percentToOpacity((int)nudOpacity.Value));
                    preview();
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void frmColourFilter_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (this.DialogResult != DialogResult.OK)
                {
                    // Cancel or the close box: the saved filter lists go back on the shapes, which
                    // are then cropped and filtered again from the map image.
                    for (int i = 0; i < global.imap.selectedShapes.Count && i < m_savedFilters.Count; i++)
                    {
                        IShape shape = global.imap.selectedShapes[i];
                        shape.transformations = m_savedFilters[i];
                        shape.transformations.setParentShape(shape);
                        shape.isModified = true;
                    }
                }
                global.imap.selectedShapes.setSelection(true, false);
                preview();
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
            this.lblOpacity = new System.Windows.Forms.Label();
            this.trkOpacity = new System.Windows.Forms.TrackBar();
            this.nudOpacity = new System.Windows.Forms.NumericUpDown();
            this.lblPercent = new System.Windows.Forms.Label();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.trkOpacity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOpacity)).BeginInit();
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
            // lblOpacity
            // 
            this.lblOpacity.AutoSize = true;
            this.lblOpacity.Location = new System.Drawing.Point(12, 48);
            this.lblOpacity.Name = "lblOpacity";
            this.lblOpacity.Size = new System.Drawing.Size(72, 13);
            this.lblOpacity.TabIndex = 2;
            this.lblOpacity.Text = "Filter &opacity:";
            // 
            // trkOpacity
            // 
            this.trkOpacity.LargeChange = 10;
            this.trkOpacity.Location = new System.Drawing.Point(12, 68);
            this.trkOpacity.Maximum = 100;
            this.trkOpacity.Name = "trkOpacity";
            this.trkOpacity.Size = new System.Drawing.Size(260, 45);
            this.trkOpacity.TabIndex = 3;
            this.trkOpacity.TickFrequency = 10;
            this.trkOpacity.Value = 100;
            this.trkOpacity.ValueChanged += new System.EventHandler(this.trkOpacity_ValueChanged);
            // 
            // nudOpacity
            // 
            this.nudOpacity.Location = new System.Drawing.Point(280, 72);
            this.nudOpacity.Name = "nudOpacity";
            this.nudOpacity.Size = new System.Drawing.Size(48, 20);
            this.nudOpacity.TabIndex = 4;
            this.nudOpacity.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudOpacity.ValueChanged += new System.EventHandler(this.nudOpacity_ValueChanged);
            // 
            // lblPercent
            // 
            this.lblPercent.AutoSize = true;
            this.lblPercent.Location = new System.Drawing.Point(330, 74);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(15, 13);
            this.lblPercent.TabIndex = 5;
            this.lblPercent.Text = "%";
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(189, 124);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 6;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(270, 124);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmColourFilter
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(357, 159);
            this.Controls.Add(this.lblColour);
            this.Controls.Add(this.cmdColour);
            this.Controls.Add(this.lblOpacity);
            this.Controls.Add(this.trkOpacity);
            this.Controls.Add(this.nudOpacity);
            this.Controls.Add(this.lblPercent);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmColourFilter";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Colour Filter";
            this.Load += new System.EventHandler(this.frmColourFilter_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmColourFilter_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.trkOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOpacity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label lblColour;
        private System.Windows.Forms.Button cmdColour;
        private System.Windows.Forms.Label lblOpacity;
        private System.Windows.Forms.TrackBar trkOpacity;
        private System.Windows.Forms.NumericUpDown nudOpacity;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
