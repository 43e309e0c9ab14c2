/*
 * Load offers the last count, clamped to the spin box's range of 3 to 360, then sets
 * global.numPolyPoints to 0; only OK writes a count back. The global is therefore both the result
 * and the count offered next time. After a cancel, the next opening offers 12 again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Asks how many points a circle gets when it is turned into a polygon. The answer goes in
    /// global.numPolyPoints; it is 0 after Cancel, which the caller takes as leaving the circle
    /// alone.
    /// </summary>
    public class frmPolyNumPoints : Form
    {
        /// <summary>
        /// The count offered when none has been chosen yet; otherwise the last count is offered.
        /// </summary>
        private const int DEFAULT_NUM_POINTS = 12;

        public frmPolyNumPoints()
        {
            InitializeComponent();
        }

        private void frmPolyNumPoints_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // For example, 0 gives 12 and 500 is clamped to 360.
                int numPoints = (global.numPolyPoints > 0) ? global.numPolyPoints : DEFAULT_NUM_POINTS;
                nudNumPoints.Value = Math.Max(nudNumPoints.Minimum, Math.Min(nudNumPoints.Maximum, numPoints));
                // Cleared once read, so any way of closing other than OK reads as cancelled.
                global.numPolyPoints = 0;
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // The spin box keeps the value between 3 and 360, so OK stores a count the caller can
            // tell apart from the 0 a cancel leaves.
            global.numPolyPoints = (int)nudNumPoints.Value;
            this.DialogResult = DialogResult.OK;
            this.Close();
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
            this.lblNumPoints = new System.Windows.Forms.Label();
            this.nudNumPoints = new System.Windows.Forms.NumericUpDown();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudNumPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNumPoints
            // 
            this.lblNumPoints.AutoSize = true;
            this.lblNumPoints.Location = new System.Drawing.Point(12, 16);
            this.lblNumPoints.Name = "lblNumPoints";
            this.lblNumPoints.Size = new System.Drawing.Size(92, 13);
            this.lblNumPoints.TabIndex = 0;
            this.lblNumPoints.Text = "&Number of points:";
            // 
            // nudNumPoints
            // 
            this.nudNumPoints.Location = new System.Drawing.Point(118, 14);
            this.nudNumPoints.Maximum = new decimal(new int[] { 360, 0, 0, 0 });
            this.nudNumPoints.Minimum = new decimal(new int[] { 3, 0, 0, 0 });
            this.nudNumPoints.Name = "nudNumPoints";
            this.nudNumPoints.Size = new System.Drawing.Size(60, 20);
            this.nudNumPoints.TabIndex = 1;
            this.nudNumPoints.Value = new decimal(new int[] { 12, 0, 0, 0 });
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(12, 50);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 2;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(103, 50);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmPolyNumPoints
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(192, 85);
            this.Controls.Add(this.lblNumPoints);
            this.Controls.Add(this.nudNumPoints);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPolyNumPoints";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Convert To Polygon";
            this.Load += new System.EventHandler(this.frmPolyNumPoints_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudNumPoints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// cmdCancel closes with DialogResult.Cancel without touching global.numPolyPoints.
        /// </summary>
        private System.Windows.Forms.Label lblNumPoints;
        private System.Windows.Forms.NumericUpDown nudNumPoints;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
