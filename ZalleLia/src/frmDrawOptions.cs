/*
 * Shows a fixed options dialog for map drawing. It copies settings from global.imap into its check
 * boxes and radio buttons on Load, and copies them back only when OK is clicked; Cancel closes the
 * form without writing anything. Layout and visible controls depend on global.isStandAloneMode.
 * The CheckedChanged handlers keep the reverse-scale box enabled only while bar-scale highlighting
 * applies, and _dontUpdate stops that handler from acting while Load sets the initial state.
 */
using System;

using System.Windows.Forms;


#region Using Directives

using System.Drawing;
using System.ComponentModel;

#endregion

namespace ZalleLia {
    public class frmDrawOptions : System.Windows.Forms.Form {
        /// <summary>
        /// True only while Load assigns chkIsBarScale.Checked, so chkIsBarScale_CheckedChanged
        /// leaves chkReverseScale's enabled state to the check that follows in Load.
        /// </summary>
        bool _dontUpdate = false;


        public frmDrawOptions() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void frmDrawOptions_Load(object sender, EventArgs e) {
            try {
                radQuestionnaireMode.Visible = false;
                radResultsMode.Visible = false;

                // Outside standalone mode the response-type radios at the top are hidden, so these
                // four controls move up 15 pixels into the freed space.
                if (!global.isStandAloneMode) {
                    chkShowShapeOnHover.Top -= 15;
                    chkIsBarScale.Top -= 15;
                    chkShowTooltips.Top -= 15;
                    chkReverseScale.Top -= 15;
                }

                if (global.imap.currVariable != null && global.imap.snapVar != null && !global.imap.snapVar.isSingleResponse) {
                    chkIsBarScale.Enabled = false;
                    chkReverseScale.Enabled = false;
                }

                this.AcceptButton = cmdOk;
                this.CancelButton = cmdCancel;

                if (!global.isStandAloneMode) {
                    this.ShowIcon = false;
                    radSingleResponse.Visible = false;
                    radMultiResponse.Visible = false;
                }
                else {
                    // Setting either radio here raises its CheckedChanged handler, which sets the
                    // enabled state of the bar-scale and reverse-scale boxes before their checked
                    // values are loaded.
                    if (global.imap != null && global.imap.currVariable != null && global.imap.currVariable.isSingleResponse) {
                        radSingleResponse.Checked = true;
                    }
                    else {
                        radMultiResponse.Checked = true;
                    }

                    cmdOk.Top += 5;
                    cmdCancel.Top += 5;
                    cmdHelp.Top += 5;
                }

                chkShowShapeOnHover.Checked = global.imap.showShapeOnHover;
                cbIncludeLine.Checked = global.imap.drawLine;
                cbAntiAliase.Checked = global.imap.antiAliaseLine;
                chkShowTooltips.Checked = global.imap.showTooltipsOnHover;

                if (global.imap != null) {
                    _dontUpdate = true;
                    chkIsBarScale.Checked = global.imap.isInclusiveSingleBarScale;
                    _dontUpdate = false;
                    // The box shows the opposite of isReversedScale, and cmdOk_Click inverts it
                    // back. For example, isReversedScale false gives a checked box, which saves as
                    // false again.
                    chkReverseScale.Checked = !global.imap.isReversedScale;

                    // Because the bar-scale handler was suppressed above, this re-enables reverse
                    // scale for a single-response variable whose bar scale is on.
                    if (global.imap != null && global.imap.currVariable != null && global.imap.currVariable.isSingleResponse && chkIsBarScale.Checked) {
                        chkReverseScale.Enabled = true;
                    }
                }
            }
            catch (Exception exc) {
                global.msgBox_error(exc.Message);
            }
        }

        private void cbIncludeLine_CheckedChanged(object sender, System.EventArgs e) {
            try {
                // Anti-aliasing is offered only while the line is included; both boxes are still
                // saved on OK.
                cbAntiAliase.Enabled = cbIncludeLine.Checked;
            }
            catch (Exception exc) {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// Assigns each setting in turn and then closes. If an assignment throws, the error is
        /// shown, the form stays open, and any settings assigned before the failure remain changed.
        /// </summary>
        private void cmdOk_Click(object sender, System.EventArgs e) {
            try {
                global.imap.drawLine = cbIncludeLine.Checked;
                global.imap.antiAliaseLine = cbAntiAliase.Checked;
                global.imap.showShapeOnHover = chkShowShapeOnHover.Checked;
                global.imap.showTooltipsOnHover = chkShowTooltips.Checked;
                // This radio is hidden in Load and starts unchecked, so the user cannot change
                // this value from this form.
                global.imap.isResultsMode = radResultsMode.Checked;
                global.imap.isInclusiveSingleBarScale = chkIsBarScale.Checked;
                global.imap.isReversedScale = !chkReverseScale.Checked;

                if (global.isStandAloneMode) {
                    // styleVar is created here when it is null, so the response type can be
                    // stored.
                    if (global.imap.styleVar == null) {
                        global.imap.styleVar = new snapVariable();
                    }

                    global.imap.styleVar.isSingleResponse = radSingleResponse.Checked;
                }

                this.Close();
            }
            catch (Exception exc) {
                global.msgBox_error(exc.Message);
            }
        }

        private void chkIsBarScale_CheckedChanged(object sender, EventArgs e) {
            // Skipped during Load; otherwise reverse scale is usable only while bar scale is
            // checked.
            if (!_dontUpdate) {
                chkReverseScale.Enabled = chkIsBarScale.Checked;
            }
        }

        private void cmdHelp_Click(object sender, EventArgs e) {
            HelpOpener.ShowHelp(this, HelpOpener.eHelpIds.IDH_MAP_OPTIONS);
        }

        private void chkSingleResponse_CheckedChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// Re-enables bar scale and reuses its handler, so reverse scale follows bar scale's
        /// checked state. CheckedChanged fires on both checking and unchecking.
        /// </summary>
        private void radSingleResponse_CheckedChanged(object sender, EventArgs e) {
            chkIsBarScale.Enabled = true;
            chkIsBarScale_CheckedChanged(sender, e);
        }

        private void radMultiResponse_CheckedChanged(object sender, EventArgs e) {
            // Multi-response turns off both scale options.
            chkIsBarScale.Enabled = false;
            chkReverseScale.Enabled = false;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDrawOptions));
            this.cbIncludeLine = new System.Windows.Forms.CheckBox();
            this.cbAntiAliase = new System.Windows.Forms.CheckBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.chkShowShapeOnHover = new System.Windows.Forms.CheckBox();
            this.chkShowTooltips = new System.Windows.Forms.CheckBox();
            this.radQuestionnaireMode = new System.Windows.Forms.RadioButton();
            this.radResultsMode = new System.Windows.Forms.RadioButton();
            this.chkIsBarScale = new System.Windows.Forms.CheckBox();
            this.chkReverseScale = new System.Windows.Forms.CheckBox();
            this.radSingleResponse = new System.Windows.Forms.RadioButton();
            this.radMultiResponse = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // cbIncludeLine
            // 
            this.cbIncludeLine.AutoSize = true;
            this.cbIncludeLine.Location = new System.Drawing.Point(158, 34);
            this.cbIncludeLine.Name = "cbIncludeLine";
            this.cbIncludeLine.Size = new System.Drawing.Size(164, 17);
            this.cbIncludeLine.TabIndex = 16;
            this.cbIncludeLine.Text = "Include line in cropped image";
            this.cbIncludeLine.UseVisualStyleBackColor = true;
            this.cbIncludeLine.Visible = false;
            this.cbIncludeLine.CheckedChanged += new System.EventHandler(this.cbIncludeLine_CheckedChanged);
            // 
            // cbAntiAliase
            // 
            this.cbAntiAliase.AutoSize = true;
            this.cbAntiAliase.Location = new System.Drawing.Point(158, 57);
            this.cbAntiAliase.Name = "cbAntiAliase";
            this.cbAntiAliase.Size = new System.Drawing.Size(113, 17);
            this.cbAntiAliase.TabIndex = 10;
            this.cbAntiAliase.Text = "&Anti-aliase outlines";
            this.cbAntiAliase.UseVisualStyleBackColor = true;
            this.cbAntiAliase.Visible = false;
            // 
            // cmdOk
            // 
            this.cmdOk.Location = new System.Drawing.Point(25, 120);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(75, 23);
            this.cmdOk.TabIndex = 50;
            this.cmdOk.Text = "OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(106, 120);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 60;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdHelp
            // 
            this.cmdHelp.Location = new System.Drawing.Point(187, 120);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(75, 23);
            this.cmdHelp.TabIndex = 70;
            this.cmdHelp.Text = "Help";
            this.cmdHelp.UseVisualStyleBackColor = true;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // chkShowShapeOnHover
            // 
            this.chkShowShapeOnHover.AutoSize = true;
            this.chkShowShapeOnHover.Location = new System.Drawing.Point(25, 35);
            this.chkShowShapeOnHover.Name = "chkShowShapeOnHover";
            this.chkShowShapeOnHover.Size = new System.Drawing.Size(135, 17);
            this.chkShowShapeOnHover.TabIndex = 30;
            this.chkShowShapeOnHover.Text = "&Show shapes on hover";
            this.chkShowShapeOnHover.UseVisualStyleBackColor = true;
            // 
            // chkShowTooltips
            // 
            this.chkShowTooltips.AutoSize = true;
            this.chkShowTooltips.Location = new System.Drawing.Point(25, 58);
            this.chkShowTooltips.Name = "chkShowTooltips";
            this.chkShowTooltips.Size = new System.Drawing.Size(155, 17);
            this.chkShowTooltips.TabIndex = 40;
            this.chkShowTooltips.Text = "Show &code labels on hover";
            this.chkShowTooltips.UseVisualStyleBackColor = true;
            // 
            // radQuestionnaireMode
            // 
            this.radQuestionnaireMode.AutoSize = true;
            this.radQuestionnaireMode.Checked = true;
            this.radQuestionnaireMode.Location = new System.Drawing.Point(47, 149);
            this.radQuestionnaireMode.Name = "radQuestionnaireMode";
            this.radQuestionnaireMode.Size = new System.Drawing.Size(119, 17);
            this.radQuestionnaireMode.TabIndex = 71;
            this.radQuestionnaireMode.TabStop = true;
            this.radQuestionnaireMode.Text = "Questionnaire mode";
            this.radQuestionnaireMode.UseVisualStyleBackColor = true;
            // 
            // radResultsMode
            // 
            this.radResultsMode.AutoSize = true;
            this.radResultsMode.Location = new System.Drawing.Point(158, 149);
            this.radResultsMode.Name = "radResultsMode";
            this.radResultsMode.Size = new System.Drawing.Size(89, 17);
            this.radResultsMode.TabIndex = 72;
            this.radResultsMode.Text = "Results mode";
            this.radResultsMode.UseVisualStyleBackColor = true;
            // 
            // chkIsBarScale
            // 
            this.chkIsBarScale.AutoSize = true;
            this.chkIsBarScale.Location = new System.Drawing.Point(25, 80);
            this.chkIsBarScale.Name = "chkIsBarScale";
            this.chkIsBarScale.Size = new System.Drawing.Size(242, 17);
            this.chkIsBarScale.TabIndex = 73;
            this.chkIsBarScale.Text = "&Highlight codes in scale (single response only)";
            this.chkIsBarScale.UseVisualStyleBackColor = true;
            this.chkIsBarScale.CheckedChanged += new System.EventHandler(this.chkIsBarScale_CheckedChanged);
            // 
            // chkReverseScale
            // 
            this.chkReverseScale.AutoSize = true;
            this.chkReverseScale.Location = new System.Drawing.Point(41, 102);
            this.chkReverseScale.Margin = new System.Windows.Forms.Padding(2);
            this.chkReverseScale.Name = "chkReverseScale";
            this.chkReverseScale.Size = new System.Drawing.Size(94, 17);
            this.chkReverseScale.TabIndex = 74;
            this.chkReverseScale.Text = "&Reverse scale";
            this.chkReverseScale.UseVisualStyleBackColor = true;
            // 
            // radSingleResponse
            // 
            this.radSingleResponse.AutoSize = true;
            this.radSingleResponse.Location = new System.Drawing.Point(158, 12);
            this.radSingleResponse.Name = "radSingleResponse";
            this.radSingleResponse.Size = new System.Drawing.Size(100, 17);
            this.radSingleResponse.TabIndex = 75;
            this.radSingleResponse.TabStop = true;
            this.radSingleResponse.Text = "Single response";
            this.radSingleResponse.UseVisualStyleBackColor = true;
            this.radSingleResponse.CheckedChanged += new System.EventHandler(this.radSingleResponse_CheckedChanged);
            // 
            // radMultiResponse
            // 
            this.radMultiResponse.AutoSize = true;
            this.radMultiResponse.Location = new System.Drawing.Point(28, 12);
            this.radMultiResponse.Name = "radMultiResponse";
            this.radMultiResponse.Size = new System.Drawing.Size(107, 17);
            this.radMultiResponse.TabIndex = 76;
            this.radMultiResponse.TabStop = true;
            this.radMultiResponse.Text = "Multiple response";
            this.radMultiResponse.UseVisualStyleBackColor = true;
            this.radMultiResponse.CheckedChanged += new System.EventHandler(this.radMultiResponse_CheckedChanged);
            // 
            // frmDrawOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 155);
            this.Controls.Add(this.radMultiResponse);
            this.Controls.Add(this.radSingleResponse);
            this.Controls.Add(this.chkReverseScale);
            this.Controls.Add(this.chkIsBarScale);
            this.Controls.Add(this.radResultsMode);
            this.Controls.Add(this.radQuestionnaireMode);
            this.Controls.Add(this.chkShowTooltips);
            this.Controls.Add(this.chkShowShapeOnHover);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cbAntiAliase);
            this.Controls.Add(this.cbIncludeLine);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDrawOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.frmDrawOptions_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Both this box and cbAntiAliase are made invisible by the designer, yet their values are
        /// still written to global.imap on OK.
        /// </summary>
        private System.Windows.Forms.CheckBox cbIncludeLine;
        private System.Windows.Forms.CheckBox cbAntiAliase;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdHelp;
        private System.Windows.Forms.CheckBox chkShowShapeOnHover;
        private System.Windows.Forms.CheckBox chkShowTooltips;
        private System.Windows.Forms.RadioButton radQuestionnaireMode;
        private System.Windows.Forms.RadioButton radResultsMode;
        private System.Windows.Forms.CheckBox chkIsBarScale;
        private System.Windows.Forms.CheckBox chkReverseScale;
        private System.Windows.Forms.RadioButton radSingleResponse;
        private System.Windows.Forms.RadioButton radMultiResponse;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
