using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Sets the brightness of the selected shapes. Each change is applied and shown on the map
    /// straight away; Cancel puts back the filters the shapes had when the dialog opened.
    /// </summary>
    public class frmBrightness : Form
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

        public frmBrightness(frmImageMaps mainForm)
        {
            m_mainForm = mainForm;
            InitializeComponent();
        }

        private void frmBrightness_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // The undo snapshot is taken before anything is changed.
                global.imap.history.addShapeColl(global.imap.selectedShapes, "Brightness");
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
                m_mainForm.redrawBox();

                m_dontUpdate = true;
                nudBrightness.Value = Math.Max(nudBrightness.Minimum, Math.Min(nudBrightness.Maximum, global.imap.selectedShapes.getBrightness()));
                trkBrightness.Value = (int)nudBrightness.Value;
                m_dontUpdate = false;
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void trkBrightness_ValueChanged(object sender, EventArgs e)
        {
            // The number box does the applying, so a drag applies each value once.
            nudBrightness.Value = trkBrightness.Value;
        }

        private void nudBrightness_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                trkBrightness.Value = (int)nudBrightness.Value;
                if (!m_dontUpdate)
                {
                    global.imap.selectedShapes.setBrightness((int)nudBrightness.Value);
                    preview();
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void preview()
        {
            m_mainForm.updateSelectedSubImages();
            m_mainForm.redrawBox();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // A brightness of 0 does nothing, so the filter is dropped rather than kept.
                global.imap.selectedShapes.removeZeroBrightness();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void frmBrightness_FormClosed(object sender, FormClosedEventArgs e)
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
            this.lblBrightness = new System.Windows.Forms.Label();
            this.trkBrightness = new System.Windows.Forms.TrackBar();
            this.nudBrightness = new System.Windows.Forms.NumericUpDown();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.trkBrightness)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBrightness)).BeginInit();
            this.SuspendLayout();
            // 
            // lblBrightness
            // 
            this.lblBrightness.AutoSize = true;
            this.lblBrightness.Location = new System.Drawing.Point(12, 12);
            this.lblBrightness.Name = "lblBrightness";
            this.lblBrightness.Size = new System.Drawing.Size(59, 13);
            this.lblBrightness.TabIndex = 0;
            this.lblBrightness.Text = "&Brightness:";
            // 
            // trkBrightness
            // 
            this.trkBrightness.LargeChange = 16;
            this.trkBrightness.Location = new System.Drawing.Point(12, 32);
            this.trkBrightness.Maximum = 255;
            this.trkBrightness.Minimum = -255;
            this.trkBrightness.Name = "trkBrightness";
            this.trkBrightness.Size = new System.Drawing.Size(260, 45);
            this.trkBrightness.TabIndex = 1;
            this.trkBrightness.TickFrequency = 32;
            this.trkBrightness.ValueChanged += new System.EventHandler(this.trkBrightness_ValueChanged);
            // 
            // nudBrightness
            // 
            this.nudBrightness.Location = new System.Drawing.Point(280, 36);
            this.nudBrightness.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nudBrightness.Minimum = new decimal(new int[] { 255, 0, 0, -2147483648 });
            this.nudBrightness.Name = "nudBrightness";
            this.nudBrightness.Size = new System.Drawing.Size(55, 20);
            this.nudBrightness.TabIndex = 2;
            this.nudBrightness.ValueChanged += new System.EventHandler(this.nudBrightness_ValueChanged);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(179, 88);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 3;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(260, 88);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 4;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmBrightness
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(347, 123);
            this.Controls.Add(this.lblBrightness);
            this.Controls.Add(this.trkBrightness);
            this.Controls.Add(this.nudBrightness);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBrightness";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Brightness";
            this.Load += new System.EventHandler(this.frmBrightness_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmBrightness_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.trkBrightness)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBrightness)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label lblBrightness;
        private System.Windows.Forms.TrackBar trkBrightness;
        private System.Windows.Forms.NumericUpDown nudBrightness;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
