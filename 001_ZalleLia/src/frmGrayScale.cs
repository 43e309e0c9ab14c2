using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Turns the selected shapes grayscale, replacing any other filter on them, and sets how
    /// strongly it shows. The filter is applied when the dialog opens and each change shows on
    /// the map straight away; Cancel puts back the filters the shapes had before.
    /// </summary>
    public class frmGrayScale : Form
    {
        private frmImageMaps m_mainForm;

        /// <summary>
        /// A copy of each selected shape's filter list, by selection index, taken on Load.
        /// </summary>
        private List<nonContigList> m_savedFilters = new List<nonContigList>();

        /// <summary>
        /// Set while Load fills the controls, so the value handlers do not apply anything.
        /// </summary>
        private bool m_dontUpdate = false;

        public frmGrayScale(frmImageMaps mainForm)
        {
            m_mainForm = mainForm;
            InitializeComponent();
        }

        private void frmGrayScale_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // The undo snapshot is taken before anything is changed.
                global.imap.history.addShapeColl(global.imap.selectedShapes, "Grayscale");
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

                // The opacity is read before the filter is set, since setting it may reset the
                // opacity of a filter the shapes already have.
                byte opacity = global.imap.selectedShapes.getGrayscaleOpacity();
                global.imap.selectedShapes.setGrayScale();
                global.imap.selectedShapes.setGrayscaleOpacity(opacity);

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
        /// The filters keep opacity as a byte, 0 to 255; the dialog shows it as 0 to 100%.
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
                    global.imap.selectedShapes.setGrayscaleOpacity(percentToOpacity((int)nudOpacity.Value));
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

        private void frmGrayScale_FormClosed(object sender, FormClosedEventArgs e)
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
            // lblOpacity
            // 
            this.lblOpacity.AutoSize = true;
            this.lblOpacity.Location = new System.Drawing.Point(12, 12);
            this.lblOpacity.Name = "lblOpacity";
            this.lblOpacity.Size = new System.Drawing.Size(96, 13);
            this.lblOpacity.TabIndex = 0;
            this.lblOpacity.Text = "&Grayscale opacity:";
            // 
            // trkOpacity
            // 
            this.trkOpacity.LargeChange = 10;
            this.trkOpacity.Location = new System.Drawing.Point(12, 32);
            this.trkOpacity.Maximum = 100;
            this.trkOpacity.Name = "trkOpacity";
            this.trkOpacity.Size = new System.Drawing.Size(260, 45);
            this.trkOpacity.TabIndex = 1;
            this.trkOpacity.TickFrequency = 10;
            this.trkOpacity.Value = 100;
            this.trkOpacity.ValueChanged += new System.EventHandler(this.trkOpacity_ValueChanged);
            // 
            // nudOpacity
            // 
            this.nudOpacity.Location = new System.Drawing.Point(280, 36);
            this.nudOpacity.Name = "nudOpacity";
            this.nudOpacity.Size = new System.Drawing.Size(48, 20);
            this.nudOpacity.TabIndex = 2;
            this.nudOpacity.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudOpacity.ValueChanged += new System.EventHandler(this.nudOpacity_ValueChanged);
            // 
            // lblPercent
            // 
            this.lblPercent.AutoSize = true;
            this.lblPercent.Location = new System.Drawing.Point(330, 38);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(15, 13);
            this.lblPercent.TabIndex = 3;
            this.lblPercent.Text = "%";
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(189, 88);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 4;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(270, 88);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmGrayScale
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(357, 123);
            this.Controls.Add(this.lblOpacity);
            this.Controls.Add(this.trkOpacity);
            this.Controls.Add(this.nudOpacity);
            this.Controls.Add(this.lblPercent);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGrayScale";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Grayscale";
            this.Load += new System.EventHandler(this.frmGrayScale_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmGrayScale_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.trkOpacity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudOpacity)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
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
