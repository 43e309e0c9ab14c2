using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Fills the selected shapes with one colour, replacing any other filter on them. The fill is
    /// applied when the dialog opens, in the shapes' current fill colour or else the last colour
    /// used, and again for each colour picked; Cancel puts back the filters the shapes had before.
    /// </summary>
    public class frmFill : Form
    {
        /// <summary>
        /// The last colour picked in this session, used when the shapes have no fill yet.
        /// </summary>
        private static Color s_lastColour = Color.Yellow;

        private frmImageMaps m_mainForm;

        /// <summary>
        /// The fill colour being applied. Its alpha is kept when another colour is picked.
        /// </summary>
        private Color m_colour;

        /// <summary>
        /// A copy of each selected shape's filter list, by selection index, taken on Load.
        /// </summary>
        private List<nonContigList> m_savedFilters = new List<nonContigList>();

        public frmFill(frmImageMaps mainForm)
        {
            m_mainForm = mainForm;
            InitializeComponent();
        }

        private void frmFill_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // The undo snapshot is taken before anything is changed.
                global.imap.history.addShapeColl(global.imap.selectedShapes, "Fill");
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

                // getFillColor gives an empty colour when the first shape has no fill.
                m_colour = global.imap.selectedShapes.getFillColor();
                if (m_colour.IsEmpty)
                {
                    m_colour = s_lastColour;
                }
                applyFill();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void applyFill()
        {
            // The swatch is shown opaque, since a button cannot show the fill's transparency.
            cmdColour.BackColor = Color.FromArgb(255, m_colour.R, m_colour.G, m_colour.B);
            global.imap.selectedShapes.setFill(m_colour, true);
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

                    m_colour = Color.FromArgb(m_colour.A, dlg.Color.R, dlg.Color.G, dlg.Color.B);
                    s_lastColour = m_colour;
                    applyFill();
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
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void frmFill_FormClosed(object sender, FormClosedEventArgs e)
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
            this.lblColour = new System.Windows.Forms.Label();
            this.cmdColour = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblColour
            // 
            this.lblColour.AutoSize = true;
            this.lblColour.Location = new System.Drawing.Point(12, 17);
            this.lblColour.Name = "lblColour";
            this.lblColour.Size = new System.Drawing.Size(56, 13);
            this.lblColour.TabIndex = 0;
            this.lblColour.Text = "Fill colour:";
            // 
            // cmdColour
            // 
            this.cmdColour.Location = new System.Drawing.Point(90, 12);
            this.cmdColour.Name = "cmdColour";
            this.cmdColour.Size = new System.Drawing.Size(75, 23);
            this.cmdColour.TabIndex = 1;
            this.cmdColour.Click += new System.EventHandler(this.cmdColour_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(27, 52);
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
            this.cmdCancel.Location = new System.Drawing.Point(108, 52);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 3;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmFill
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(195, 87);
            this.Controls.Add(this.lblColour);
            this.Controls.Add(this.cmdColour);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFill";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Fill";
            this.Load += new System.EventHandler(this.frmFill_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFill_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label lblColour;
        private System.Windows.Forms.Button cmdColour;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
