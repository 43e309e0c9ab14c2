using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Gives the selected shapes an oil painting effect. The effect replaces any other filter on
    /// them. It is applied when the dialog opens and again on each change, so the map shows it
    /// straight away; Cancel puts back the filters the shapes had when the dialog opened.
    /// </summary>
    public class frmOilPainting : Form
    {
        /// <summary>
        /// The level used when the selection has no oil painting effect yet.
        /// </summary>
        private const int DEFAULT_LEVEL = 3;

        private frmImageMaps m_mainForm;

        /// <summary>
        /// A copy of each selected shape's filter list, by selection index, taken on Load.
        /// </summary>
        private List<nonContigList> m_savedFilters = new List<nonContigList>();

        /// <summary>
        /// Set while Load fills the controls, so the value handlers do not apply anything.
        /// </summary>
        private bool m_dontUpdate = false;

        public frmOilPainting(frmImageMaps mainForm)
        {
            m_mainForm = mainForm;
            InitializeComponent();
        }

        private void frmOilPainting_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // The undo snapshot is taken before anything is changed.
                global.imap.history.addShapeColl(global.imap.selectedShapes, "Oil Painting");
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

                int level = global.imap.selectedShapes.getOilPaintingValue();
                if (level <= 0)
                {
                    level = DEFAULT_LEVEL;
                }
                m_dontUpdate = true;
                nudLevel.Value = Math.Max(nudLevel.Minimum, Math.Min(nudLevel.Maximum, level));
                trkLevel.Value = (int)nudLevel.Value;
                m_dontUpdate = false;

                applyOilPainting();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void applyOilPainting()
        {
            global.imap.selectedShapes.setOilPainting((short)nudLevel.Value);
            m_mainForm.updateSelectedSubImages();
            m_mainForm.redrawBox();
        }

        private void trkLevel_ValueChanged(object sender, EventArgs e)
        {
            // The number box does the applying, so a drag applies each value once.
            nudLevel.Value = trkLevel.Value;
        }

        private void nudLevel_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                trkLevel.Value = (int)nudLevel.Value;
                if (!m_dontUpdate)
                {
                    applyOilPainting();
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

        private void frmOilPainting_FormClosed(object sender, FormClosedEventArgs e)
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
                m_mainForm.updateSelectedSubImages();
                m_mainForm.redrawBox();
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
            this.lblLevel = new System.Windows.Forms.Label();
            this.trkLevel = new System.Windows.Forms.TrackBar();
            this.nudLevel = new System.Windows.Forms.NumericUpDown();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.trkLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLevel
            // 
            this.lblLevel.AutoSize = true;
            this.lblLevel.Location = new System.Drawing.Point(12, 12);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.Size = new System.Drawing.Size(69, 13);
            this.lblLevel.TabIndex = 0;
            this.lblLevel.Text = "&Brush size:";
            // 
            // trkLevel
            // 
            this.trkLevel.LargeChange = 2;
            this.trkLevel.Location = new System.Drawing.Point(12, 32);
            this.trkLevel.Maximum = 10;
            this.trkLevel.Minimum = 1;
            this.trkLevel.Name = "trkLevel";
            this.trkLevel.Size = new System.Drawing.Size(260, 45);
            this.trkLevel.TabIndex = 1;
            this.trkLevel.Value = 1;
            this.trkLevel.ValueChanged += new System.EventHandler(this.trkLevel_ValueChanged);
            // 
            // nudLevel
            // 
            this.nudLevel.Location = new System.Drawing.Point(280, 36);
            this.nudLevel.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudLevel.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudLevel.Name = "nudLevel";
            this.nudLevel.Size = new System.Drawing.Size(55, 20);
            this.nudLevel.TabIndex = 2;
            this.nudLevel.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudLevel.ValueChanged += new System.EventHandler(this.nudLevel_ValueChanged);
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
            // frmOilPainting
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(347, 123);
            this.Controls.Add(this.lblLevel);
            this.Controls.Add(this.trkLevel);
            this.Controls.Add(this.nudLevel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOilPainting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Oil Painting";
            this.Load += new System.EventHandler(this.frmOilPainting_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmOilPainting_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.trkLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLevel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label lblLevel;
        private System.Windows.Forms.TrackBar trkLevel;
        private System.Windows.Forms.NumericUpDown nudLevel;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
