using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Sets the contrast of the selected shapes. Each change is applied and shown on the map
    /// straight away; Cancel puts back the filters the shapes had when the dialog opened.
    /// </summary>
    public class frmContrast : Form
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

        public frmContrast(frmImageMaps mainForm)
        {
            m_mainForm = mainForm;
            InitializeComponent();
        }

        private void frmContrast_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // The undo snapshot is taken before anything is changed.
                global.imap.history.addShapeColl(global.imap.selectedShapes, "Contrast");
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
                nudContrast.Value = Math.Max(nudContrast.Minimum, Math.Min(nudContrast.Maximum, global.imap.selectedShapes.getContrast()));
                trkContrast.Value = (int)nudContrast.Value;
                m_dontUpdate = false;
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void trkContrast_ValueChanged(object sender, EventArgs e)
        {
            // The number box does the applying, so a drag applies each value once.
            nudContrast.Value = trkContrast.Value;
        }

        private void nudContrast_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                trkContrast.Value = (int)nudContrast.Value;
                if (!m_dontUpdate)
                {
                    global.imap.selectedShapes.setContrast((int)nudContrast.Value);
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
                // A contrast of 0 does nothing, so the filter is dropped rather than kept.
                global.imap.selectedShapes.removeZeroContrast();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void frmContrast_FormClosed(object sender, FormClosedEventArgs e)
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
            this.lblContrast = new System.Windows.Forms.Label();
            this.trkContrast = new System.Windows.Forms.TrackBar();
            this.nudContrast = new System.Windows.Forms.NumericUpDown();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.trkContrast)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudContrast)).BeginInit();
            this.SuspendLayout();
            // 
            // lblContrast
            // 
            this.lblContrast.AutoSize = true;
            this.lblContrast.Location = new System.Drawing.Point(12, 12);
            this.lblContrast.Name = "lblContrast";
            this.lblContrast.Size = new System.Drawing.Size(59, 13);
            this.lblContrast.TabIndex = 0;
            this.lblContrast.Text = "&Contrast:";
            // 
            // trkContrast
            // 
            this.trkContrast.LargeChange = 10;
            this.trkContrast.Location = new System.Drawing.Point(12, 32);
            this.trkContrast.Maximum = 100;
            this.trkContrast.Minimum = -100;
            this.trkContrast.Name = "trkContrast";
            this.trkContrast.Size = new System.Drawing.Size(260, 45);
            this.trkContrast.TabIndex = 1;
            this.trkContrast.TickFrequency = 10;
            this.trkContrast.ValueChanged += new System.EventHandler(this.trkContrast_ValueChanged);
            // 
            // nudContrast
            // 
            this.nudContrast.Location = new System.Drawing.Point(280, 36);
            this.nudContrast.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudContrast.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.nudContrast.Name = "nudContrast";
            this.nudContrast.Size = new System.Drawing.Size(55, 20);
            this.nudContrast.TabIndex = 2;
            this.nudContrast.ValueChanged += new System.EventHandler(this.nudContrast_ValueChanged);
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
            // frmContrast
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(347, 123);
            this.Controls.Add(this.lblContrast);
            this.Controls.Add(this.trkContrast);
            this.Controls.Add(this.nudContrast);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmContrast";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Contrast";
            this.Load += new System.EventHandler(this.frmContrast_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmContrast_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.trkContrast)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudContrast)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label lblContrast;
        private System.Windows.Forms.TrackBar trkContrast;
        private System.Windows.Forms.NumericUpDown nudContrast;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
