/*
 * Lets the user set the current shape's rotation angle and direction. On Load it copies the
 * shape's rotation into the degree box and the direction buttons. On OK it writes a new rotation
 * built from those controls back to the shape, then closes with OK. Cancel and Esc close the
 * dialog through the designer's CancelButton without touching the shape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Sets the rotation of global.imap.currShape: an angle and a direction. The caller rotates
    /// the shape after OK; Cancel leaves the shape's rotation as it was.
    /// </summary>
    public class frmRotate : Form
    {
        public frmRotate()
        {
            InitializeComponent();
        }

        private void frmRotate_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // The dialog starts from the shape's current rotation.
                rotationData rot = new rotationData();
                if (global.imap.currShape != null)
                {
                    rot = global.imap.currShape.rotation;
                }

                if (rot.isSet)
                {
                    // The stored angle is clamped to the box's range of 0 to 359, so an
                    // out-of-range value cannot make the Value setter throw. For example, 400
                    // becomes 359.
                    nudDegrees.Value = Math.Max(nudDegrees.Minimum, Math.Min(nudDegrees.Maximum, rot.rotationDegrees));
                    radClockwise.Checked = rot.isClockwise;
                    // Both buttons are set, so the pair always matches the stored direction
                    // whichever one the designer checked.
                    radAntiClockwise.Checked = !rot.isClockwise;
                }
                else
                {
                    // No shape, or an unset rotation, starts the dialog at 0 degrees clockwise.
                    nudDegrees.Value = 0;
                    radClockwise.Checked = true;
                }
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
                // With no shape, the message is shown and the dialog stays open, because
                // DialogResult is not set.
                if (global.imap.currShape == null)
                {
                    global.msgBox_Excl("There is no shape to rotate.");
                    return;
                }

                rotationData rot = new rotationData();
                // The box allows no decimal places, so the cast loses nothing.
                rot.rotationDegrees = (int)nudDegrees.Value;
                rot.isClockwise = radClockwise.Checked;
                // An angle of 0 is stored as no rotation; the caller's rotate still puts the shape
                // back square.
                rot.isSet = (rot.rotationDegrees != 0);
                // The shape receives the rotation only after every field is filled.
                global.imap.currShape.rotation = rot;

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            HelpOpener.ShowHelp(this, HelpOpener.eHelpIds.IDH_MAP_ROTATE);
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

        /// <summary>
        /// The degree box runs from 0 to 359. The Cancel button's DialogResult closes the dialog
        /// without running any handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDegrees = new System.Windows.Forms.Label();
            this.nudDegrees = new System.Windows.Forms.NumericUpDown();
            this.radClockwise = new System.Windows.Forms.RadioButton();
            this.radAntiClockwise = new System.Windows.Forms.RadioButton();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudDegrees)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDegrees
            // 
            this.lblDegrees.AutoSize = true;
            this.lblDegrees.Location = new System.Drawing.Point(12, 16);
            this.lblDegrees.Name = "lblDegrees";
            this.lblDegrees.Size = new System.Drawing.Size(50, 13);
            this.lblDegrees.TabIndex = 0;
            this.lblDegrees.Text = "&Degrees:";
            // 
            // nudDegrees
            // 
            this.nudDegrees.Location = new System.Drawing.Point(80, 14);
            this.nudDegrees.Maximum = new decimal(new int[] { 359, 0, 0, 0 });
            this.nudDegrees.Name = "nudDegrees";
            this.nudDegrees.Size = new System.Drawing.Size(60, 20);
            this.nudDegrees.TabIndex = 1;
            // 
            // radClockwise
            // 
            this.radClockwise.AutoSize = true;
            this.radClockwise.Checked = true;
            this.radClockwise.Location = new System.Drawing.Point(15, 46);
            this.radClockwise.Name = "radClockwise";
            this.radClockwise.Size = new System.Drawing.Size(73, 17);
            this.radClockwise.TabIndex = 2;
            this.radClockwise.TabStop = true;
            this.radClockwise.Text = "&Clockwise";
            this.radClockwise.UseVisualStyleBackColor = true;
            // 
            // radAntiClockwise
            // 
            this.radAntiClockwise.AutoSize = true;
            this.radAntiClockwise.Location = new System.Drawing.Point(15, 69);
            this.radAntiClockwise.Name = "radAntiClockwise";
            this.radAntiClockwise.Size = new System.Drawing.Size(92, 17);
            this.radAntiClockwise.TabIndex = 3;
            this.radAntiClockwise.Text = "&Anticlockwise";
            this.radAntiClockwise.UseVisualStyleBackColor = true;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(12, 100);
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
            this.cmdCancel.Location = new System.Drawing.Point(93, 100);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdHelp
            // 
            this.cmdHelp.Location = new System.Drawing.Point(174, 100);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(75, 23);
            this.cmdHelp.TabIndex = 6;
            this.cmdHelp.Text = "Help";
            this.cmdHelp.UseVisualStyleBackColor = true;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // frmRotate
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(261, 135);
            this.Controls.Add(this.lblDegrees);
            this.Controls.Add(this.nudDegrees);
            this.Controls.Add(this.radClockwise);
            this.Controls.Add(this.radAntiClockwise);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRotate";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rotate";
            this.Load += new System.EventHandler(this.frmRotate_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudDegrees)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label lblDegrees;
        private System.Windows.Forms.NumericUpDown nudDegrees;
        private System.Windows.Forms.RadioButton radClockwise;
        private System.Windows.Forms.RadioButton radAntiClockwise;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdHelp;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
