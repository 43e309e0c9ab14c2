using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// The part the filter dialogs share. On Load the undo snapshot is taken (named by the
    /// dialog's title), a copy of each selected shape's filter list is kept and the selection
    /// overlay is turned off; then the dialog fills its controls in loadValues. Each change is
    /// applied and shown on the map straight away. Cancel or the close box puts back the filter
    /// lists the shapes had when the dialog opened. The layout helpers add the controls in tab
    /// order and place OK and Cancel at the bottom right.
    /// </summary>
    public abstract class frmShapeFilterBase : Form
    {
        /// <summary>
        /// Applies a value from a slider row to the selected shapes.
        /// </summary>
        protected delegate void valueSetter(int value);

        protected frmImageMaps m_mainForm;

        /// <summary>
        /// A copy of each selected shape's filter list, by selection index, taken on Load.
        /// </summary>
        private List<nonContigList> m_savedFilters = new List<nonContigList>();

        /// <summary>
        /// Set while showValue fills a row, so the value handlers do not apply anything.
        /// </summary>
        private bool m_dontUpdate = false;

        protected Button cmdOK;
        protected Button cmdCancel;

        protected frmShapeFilterBase(frmImageMaps mainForm)
        {
            m_mainForm = mainForm;

            this.cmdOK = new Button();
            this.cmdCancel = new Button();
            this.SuspendLayout();

            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new Size(75, 23);
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new EventHandler(this.cmdOK_Click);

            this.cmdCancel.DialogResult = DialogResult.Cancel;
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new Size(75, 23);
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;

            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = this.GetType().Name;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.frmShapeFilterBase_Load);
            this.FormClosed += new FormClosedEventHandler(this.frmShapeFilterBase_FormClosed);
        }

        #region Load, preview and close

        /// <summary>
        /// Fills the dialog's controls from the selected shapes, and applies the dialog's filter
        /// if it is applied on opening. Runs on Load after the snapshot is taken.
        /// </summary>
        protected abstract void loadValues();

        /// <summary>
        /// Runs when OK is clicked, before the dialog closes with OK.
        /// </summary>
        protected virtual void beforeOK()
        {
        }

        private void frmShapeFilterBase_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // The undo snapshot is taken before anything is changed.
                global.imap.history.addShapeColl(global.imap.selectedShapes, this.Text);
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

                loadValues();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// Crops and filters the selected shapes again and redraws the map.
        /// </summary>
        protected void preview()
        {
            m_mainForm.updateSelectedSubImages();
            m_mainForm.redrawBox();
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                beforeOK();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void frmShapeFilterBase_FormClosed(object sender, FormClosedEventArgs e)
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

        #endregion Load, preview and close

        #region opacity

        /// <summary>
        /// The filters keep opacity as a byte, 0 to 255; the dialogs show it as 0 to 100%.
        /// </summary>
        protected static int opacityToPercent(byte opacity)
        {
            return (int)Math.Round(opacity * 100.0 / 255.0);
        }

        protected static byte percentToOpacity(int percent)
        {
            return (byte)Math.Round(percent * 255.0 / 100.0);
        }

        #endregion opacity

        #region slider rows

        /// <summary>
        /// A slider and number box that follow each other; the number box does the applying, so
        /// a drag applies each value once.
        /// </summary>
        private class sliderRow
        {
            private frmShapeFilterBase m_form;
            private TrackBar m_trk;
            private NumericUpDown m_nud;
            private valueSetter m_apply;

            public sliderRow(frmShapeFilterBase form, TrackBar trk, NumericUpDown nud, valueSetter apply)
            {
                m_form = form;
                m_trk = trk;
                m_nud = nud;
                m_apply = apply;
                m_trk.ValueChanged += new EventHandler(this.trk_ValueChanged);
                m_nud.ValueChanged += new EventHandler(this.nud_ValueChanged);
            }

            private void trk_ValueChanged(object sender, EventArgs e)
            {
                m_nud.Value = m_trk.Value;
            }

            private void nud_ValueChanged(object sender, EventArgs e)
            {
                try
                {
                    m_trk.Value = (int)m_nud.Value;
                    if (!m_form.m_dontUpdate)
                    {
                        m_apply((int)m_nud.Value);
                        m_form.preview();
                    }
                }
                catch (Exception exc)
                {
                    global.msgBox_error(exc.Message);
                }
            }
        }

        /// <summary>
        /// Adds the control with the next tab index.
        /// </summary>
        protected void addControl(Control control)
        {
            control.TabIndex = this.Controls.Count;
            this.Controls.Add(control);
        }

        /// <summary>
        /// Adds a label at the given top, a slider under it and a number box to the right of the
        /// slider, and returns the number box. Each change of the value is applied through apply
        /// and shown on the map.
        /// </summary>
        protected NumericUpDown addSliderRow(int top, string name, string labelText, int minimum, int maximum,
            int value, int largeChange, int tickFrequency, int numberWidth, valueSetter apply)
        {
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Location = new Point(12, top);
            lbl.Name = "lbl" + name;
            lbl.Text = labelText;
            addControl(lbl);

            TrackBar trk = new TrackBar();
            trk.LargeChange = largeChange;
            trk.Location = new Point(12, top + 20);
            trk.Maximum = maximum;
            trk.Minimum = minimum;
            trk.Name = "trk" + name;
            trk.Size = new Size(260, 45);
            trk.TickFrequency = tickFrequency;
            trk.Value = value;
            addControl(trk);

            NumericUpDown nud = new NumericUpDown();
            nud.Location = new Point(280, top + 24);
            nud.Maximum = maximum;
            nud.Minimum = minimum;
            nud.Name = "nud" + name;
            nud.Size = new Size(numberWidth, 20);
            nud.Value = value;
            addControl(nud);

            new sliderRow(this, trk, nud, apply);
            return nud;
        }

        /// <summary>
        /// Adds an opacity row, 0 to 100%, starting at 100%, at the given top, and returns its
        /// number box. Each change is applied through apply, in percent; percentToOpacity gives
        /// the filters' 0 to 255.
        /// </summary>
        protected NumericUpDown addOpacityRow(int top, string labelText, valueSetter apply)
        {
            NumericUpDown nud = addSliderRow(top, "Opacity", labelText, 0, 100, 100, 10, 10, 48, apply);

            Label lblPercent = new Label();
            lblPercent.AutoSize = true;
            lblPercent.Location = new Point(330, top + 26);
            lblPercent.Name = "lblPercent";
            lblPercent.Text = "%";
            addControl(lblPercent);

            return nud;
        }

        /// <summary>
        /// Shows a value in a row's number box, kept within its range, without applying it.
        /// </summary>
        protected void showValue(NumericUpDown nud, decimal value)
        {
            m_dontUpdate = true;
            nud.Value = Math.Max(nud.Minimum, Math.Min(nud.Maximum, value));
            m_dontUpdate = false;
        }

        /// <summary>
        /// Shows an opacity, 0 to 255, in an opacity row's number box as percent.
        /// </summary>
        protected void showOpacity(NumericUpDown nud, byte opacity)
        {
            showValue(nud, opacityToPercent(opacity));
        }

        #endregion slider rows

        #region colour button

        /// <summary>
        /// Adds a label and a colour swatch button beside it at the top of the dialog, and returns
        /// the button.
        /// </summary>
        protected Button addColourButton(string labelText, EventHandler click)
        {
            Label lblColour = new Label();
            lblColour.AutoSize = true;
            lblColour.Location = new Point(12, 17);
            lblColour.Name = "lblColour";
            lblColour.Text = labelText;
            addControl(lblColour);

            Button cmdColour = new Button();
            cmdColour.Location = new Point(90, 12);
            cmdColour.Name = "cmdColour";
            cmdColour.Size = new Size(75, 23);
            cmdColour.Click += click;
            addControl(cmdColour);

            return cmdColour;
        }

        /// <summary>
        /// Shows the colour dialog starting at the given colour, with the map's custom colours.
        /// Returns false if it is cancelled; otherwise the custom colours are kept in the map.
        /// </summary>
        protected bool pickColour(Color start, out Color picked)
        {
            bool ok = false;
            picked = start;
            ColorDialog dlg = new ColorDialog();
            dlg.Color = start;
            if (global.imap.customColours != null && global.imap.customColours.Length > 0)
            {
                dlg.CustomColors = global.imap.customColours;
            }

            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                global.imap.customColours = dlg.CustomColors;
                picked = dlg.Color;
                ok = true;
            }
            dlg.Dispose();
            return ok;
        }

        #endregion colour button

        /// <summary>
        /// Sets the dialog's size, adds OK and Cancel at its bottom right (after the other
        /// controls in tab order) and lays the dialog out.
        /// </summary>
        protected void endLayout(int clientWidth, int clientHeight)
        {
            this.cmdOK.Location = new Point(clientWidth - 168, clientHeight - 35);
            this.cmdCancel.Location = new Point(clientWidth - 87, clientHeight - 35);
            addControl(this.cmdOK);
            addControl(this.cmdCancel);
            this.ClientSize = new Size(clientWidth, clientHeight);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
