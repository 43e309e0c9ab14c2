/*
 * Lists a variable's codes and lets the user edit their labels, add or remove codes, and map
 * snapshot codes onto style codes, depending on the mode. The constructor only stores the two
 * display flags. The caller sets the public fields after construction, so the Load handler does
 * the real setup: it picks the listed variable, works out which edits are allowed, and hides the
 * controls for the others. After that, selecting a row loads the edit controls through
 * showSelected, and the change handlers write straight back into the listed codes and m_mapping.
 * Label edits and added or removed codes change the code objects at once, not on OK. OK only
 * settles the variable name and varMapping.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Shows the codes of the variable and lets their labels be edited. With both a snapshot
    /// variable and a stylesheet, each snapshot code can be mapped to one of the style's codes; in
    /// stand-alone mode the map's own codes can be added and removed and the variable named.
    /// The caller sets varMapping, styleVar and snapVar (copies) before showing the dialog and
    /// reads them and m_UsingDefaults after OK.
    /// </summary>
    public class frmCodes : Form
    {
        /// <summary>
        /// For snapshot code k, the index of the style code it maps to, or -1 for none. Left as
        /// given unless the mapping is changed; null after OK when there is no mapping to apply.
        /// </summary>
        public List<int> varMapping = null;
        /// <summary>
        /// The variable whose codes are the mapping targets and the combo entries. It is replaced
        /// by an empty variable with an empty code list when null, so later code can read
        /// styleVar.codes without null checks.
        /// </summary>
        public snapVariable styleVar = null;
        /// <summary>
        /// Taken from the map on load when null; its codes are listed only when the snapshot is
        /// shown and it has codes.
        /// </summary>
        public snapVariable snapVar = null;

        /// <summary>
        /// Set when the user asks for the default assignments, so the caller gives the shapes
        /// back their original code values instead of applying a mapping.
        /// </summary>
        public bool m_UsingDefaults = false;

        /// <summary>
        /// Constructor flags, fixed for the dialog's life: showing the snapshot lets its codes be
        /// listed, and showing the stylesheet allows mapping.
        /// </summary>
        private bool m_showSnapshot;
        private bool m_showStylesheet;

        /// <summary>
        /// The variable whose codes are listed: the snapshot when it is shown and has codes,
        /// otherwise the style variable.
        /// </summary>
        private snapVariable m_listVar;

        /// <summary>
        /// True when snapshot codes are mapped onto style codes.
        /// </summary>
        private bool m_isMapping = false;

        /// <summary>
        /// True when codes may be added and removed: the map's own codes in stand-alone mode.
        /// </summary>
        private bool m_canEditCodes = false;

        /// <summary>
        /// False only in results mode; txtLabel_TextChanged writes nothing unless it is set.
        /// </summary>
        private bool m_canEditLabels = false;

        /// <summary>
        /// The mapping being edited, one entry per snapshot code.
        /// </summary>
        private List<int> m_mapping = new List<int>();
        /// <summary>
        /// Set by a combo pick or Match Labels and cleared by Defaults. On OK, varMapping is
        /// replaced by m_mapping only when this is set, so an untouched mapping leaves varMapping
        /// as the caller gave it.
        /// </summary>
        private bool m_mappingChanged = false;

        /// <summary>
        /// Set while code fills the controls, so their change handlers write nothing back.
        /// </summary>
        private bool m_dontUpdate = false;

        /// <summary>
        /// Nothing that reads the variables can run here, because they are assigned after
        /// construction and read in frmCodes_Load.
        /// </summary>
        public frmCodes(bool showSnapshot, bool showStylesheet)
        {
            m_showSnapshot = showSnapshot;
            m_showStylesheet = showStylesheet;
            InitializeComponent();
        }

        private void frmCodes_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // In stand-alone mode the caller passes no snapshot variable but writes snapVar
                // back on OK, so the map's own one is kept.
                if (snapVar == null && global.imap != null)
                {
                    snapVar = global.imap.snapVar;
                }
                if (styleVar == null)
                {
                    styleVar = new snapVariable();
                }
                if (styleVar.codes == null)
                {
                    styleVar.codes = new List<snapVariableCode>();
                }

                bool isResultsMode = global.imap.isResultsMode;
                bool snapHasCodes = (snapVar != null && !snapVar.isCodesEmpty());

                // Example: the snapshot is shown but its codes are empty, so the style variable is
                // listed instead.
                m_listVar = (m_showSnapshot && snapHasCodes) ? snapVar : styleVar;
                // Changes are ignored by the caller in results mode, so nothing is editable then.
                m_canEditLabels = !isResultsMode;
                // Stand-alone, not results mode, snapshot shown with codes: m_listVar is snapVar,
                // so this is false and codes cannot be added; mapping is on if the stylesheet is
                // shown and has codes.
                m_canEditCodes = !isResultsMode && global.isStandAloneMode && m_listVar == styleVar;
                m_isMapping = !isResultsMode && m_showStylesheet && m_listVar == snapVar && !styleVar.isCodesEmpty();

                if (m_isMapping)
                {
                    // A mapping that does not fit the snapshot codes is shown as the default
                    // order: snapshot code k to style code k.
                    int numStyle = styleVar.codes.Count;
                    // Example: 4 snapshot codes, 3 style codes, varMapping null or of another
                    // length gives m_mapping [0, 1, 2, -1].
                    bool useGiven = (varMapping != null && varMapping.Count == snapVar.codes.Count);
                    m_mapping = new List<int>();
                    for (int k = 0; k < snapVar.codes.Count; k++)
                    {
                        m_mapping.Add(useGiven ? varMapping[k] : (k < numStyle ? k : -1));
                    }

                    // Combo index equals style index plus one, since entry 0 stands for no
                    // mapping.
                    cmbMapTo.Items.Clear();
                    cmbMapTo.Items.Add("(not mapped)");
                    foreach (snapVariableCode code in styleVar.codes)
                    {
                        cmbMapTo.Items.Add(code.codeLabel);
                    }
                }
                else
                {
                    // Without this column each row has only two subitems, which is why fillList
                    // and cmbMapTo_SelectedIndexChanged touch the third only when mapping.
                    lvCodes.Columns.Remove(colMapTo);
                }

                lblVarName.Visible = m_canEditCodes;
                txtVarName.Visible = m_canEditCodes;
                // Height is changed before Top because it uses the old Top. Example: with the list
                // at 40 and the name box at 12, the list grows by 28 and moves up to 12.
                if (!m_canEditCodes)
                {
                    // The list takes the space of the hidden name row.
                    lvCodes.Height += lvCodes.Top - txtVarName.Top;
                    lvCodes.Top = txtVarName.Top;
                }
                txtVarName.Text = (styleVar.vName != null) ? styleVar.vName : "";
                cmdAdd.Visible = m_canEditCodes;
                cmdRemoveLast.Visible = m_canEditCodes;
                lblMapTo.Visible = m_isMapping;
                cmbMapTo.Visible = m_isMapping;
                cmdMatch.Visible = m_isMapping;
                cmdDefaults.Visible = m_isMapping;
                txtLabel.ReadOnly = !m_canEditLabels;

                // Selects the first row; on an empty list fillList clamps this to -1 and nothing
                // is selected.
                fillList(0);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// A mapping of -1, or an index past the style codes, gives an empty cell rather than an
        /// exception.
        /// </summary>
        private string getStyleLabel(int styleIndex)
        {
            if (styleIndex >= 0 && styleIndex < styleVar.codes.Count)
            {
                return styleVar.codes[styleIndex].codeLabel;
            }
            return "";
        }

        /// <summary>
        /// Rebuilds the list from the listed variable's codes and selects the given row.
        /// </summary>
        private void fillList(int selectIndex)
        {
            // Any selection changes while items are cleared and added are ignored, so showSelected
            // never reads a half-built list.
            m_dontUpdate = true;
            lvCodes.BeginUpdate();
            lvCodes.Items.Clear();
            if (m_listVar.codes != null)
            {
                for (int i = 0; i < m_listVar.codes.Count; i++)
                {
                    snapVariableCode code = m_listVar.codes[i];
                    ListViewItem item = new ListViewItem(code.codeValue != null ? code.codeValue : "");
                    item.SubItems.Add(code.codeLabel != null ? code.codeLabel : "");
                    if (m_isMapping)
                    {
                        item.SubItems.Add(getStyleLabel(m_mapping[i]));
                    }
                    lvCodes.Items.Add(item);
                }
            }
            lvCodes.EndUpdate();
            m_dontUpdate = false;

            // Example: selectIndex 5 with 3 rows becomes 2; with no rows it becomes -1.
            if (selectIndex >= lvCodes.Items.Count)
            {
                selectIndex = lvCodes.Items.Count - 1;
            }
            if (selectIndex >= 0)
            {
                lvCodes.Items[selectIndex].Selected = true;
                lvCodes.EnsureVisible(selectIndex);
            }
            // Run directly so the edit controls are cleared even when no row ends up selected and
            // no selection event fires.
            showSelected();
        }

        private int getSelectedIndex()
        {
            // MultiSelect is off, so there is at most one selected index.
            if (lvCodes.SelectedIndices.Count > 0)
            {
                return lvCodes.SelectedIndices[0];
            }
            return -1;
        }

        /// <summary>
        /// Puts the selected code's label and mapping in the edit controls.
        /// </summary>
        private void showSelected()
        {
            int index = getSelectedIndex();
            // Setting the label text and combo index below fires their change handlers; the guard
            // stops those handlers from writing the shown values back or marking the mapping
            // changed.
            m_dontUpdate = true;
            if (index >= 0)
            {
                snapVariableCode code = m_listVar.codes[index];
                txtLabel.Text = (code.codeLabel != null) ? code.codeLabel : "";
                if (m_isMapping)
                {
                    // Item 0 is "(not mapped)", so style code i is item i + 1. An index past the
                    // style codes shows as not mapped.
                    int item = m_mapping[index] + 1;
                    // Example: a mapping of 2 selects item 3, the third style code; a mapping of
                    // -1 gives item 0.
                    cmbMapTo.SelectedIndex = (item > 0 && item < cmbMapTo.Items.Count) ? item : 0;
                }
            }
            else
            {
                txtLabel.Text = "";
            }
            txtLabel.Enabled = (index >= 0);
            cmbMapTo.Enabled = (index >= 0);
            // Remove Last depends only on there being codes, not on the selection.
            cmdRemoveLast.Enabled = (m_listVar.codes != null && m_listVar.codes.Count > 0);
            m_dontUpdate = false;
        }

        private void lvCodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!m_dontUpdate)
                {
                    showSelected();
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void txtLabel_TextChanged(object sender, EventArgs e)
        {
            int index = getSelectedIndex();
            if (!m_dontUpdate && m_canEditLabels && index >= 0)
            {
                m_listVar.codes[index].codeLabel = txtLabel.Text;
                // The list cell is updated in place, so the list need not be rebuilt on each
                // keystroke, which would reset the selection.
                lvCodes.Items[index].SubItems[1].Text = txtLabel.Text;
            }
        }

        private void cmbMapTo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int index = getSelectedIndex();
            // SelectedIndex is -1 when the combo has no selection; that case is skipped.
            if (!m_dontUpdate && m_isMapping && index >= 0 && cmbMapTo.SelectedIndex >= 0)
            {
                // Item 0 gives -1, not mapped.
                m_mapping[index] = cmbMapTo.SelectedIndex - 1;
                lvCodes.Items[index].SubItems[2].Text = getStyleLabel(m_mapping[index]);
                m_mappingChanged = true;
                // A manual pick after Defaults means the mapping must be applied, not the original
                // values.
                m_UsingDefaults = false;
            }
        }

        private void cmdMatch_Click(object sender, EventArgs e)
        {
            try
            {
                // Each snapshot code goes to the style code with the same label, ignoring case and
                // spaces.
                m_mapping = snapVar.getVarMapping(styleVar);
                // The matched mapping replaces the whole list, including any earlier manual picks.
                m_mappingChanged = true;
                m_UsingDefaults = false;
                // Rebuilding shows the new style labels and keeps the current row selected.
                fillList(getSelectedIndex());
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void cmdDefaults_Click(object sender, EventArgs e)
        {
            try
            {
                // The shapes go back to the codes they were first given, which is shown as
                // snapshot code k to style code k.
                int numStyle = styleVar.codes.Count;
                m_mapping = new List<int>();
                for (int k = 0; k < snapVar.codes.Count; k++)
                {
                    m_mapping.Add(k < numStyle ? k : -1);
                }
                // With this set, OK sends varMapping back as null whatever the mapping shows.
                m_UsingDefaults = true;
                m_mappingChanged = false;
                fillList(getSelectedIndex());
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Code values are the 1-based positions of the codes, so a new code takes the
                // next one.
                if (m_listVar.codes == null)
                {
                    m_listVar.codes = new List<snapVariableCode>();
                }
                snapVariableCode code = new snapVariableCode();
                // Example: with 3 codes the new code gets value "4" and label "Code 4".
                code.codeValue = (m_listVar.codes.Count + 1).ToString();
                code.codeLabel = "Code " + code.codeValue;
                m_listVar.codes.Add(code);

                // The new row is selected and its label box focused and selected, so typing
                // replaces the default label.
                fillList(m_listVar.codes.Count - 1);
                txtLabel.Focus();
                txtLabel.SelectAll();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void cmdRemoveLast_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the last code can go, since removing another would change the values of
                // the codes after it and so the shapes' assignments.
                if (m_listVar.codes != null && m_listVar.codes.Count > 0)
                {
                    // Afterwards the new last row is selected, or none when the list is empty.
                    m_listVar.codes.RemoveAt(m_listVar.codes.Count - 1);
                    fillList(m_listVar.codes.Count - 1);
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
                if (m_canEditCodes)
                {
                    string vName = txtVarName.Text.Trim();
                    // A blank or all-space name is stored as null.
                    styleVar.vName = (vName.Length > 0) ? vName : null;
                }

                // Defaults gives null, a changed mapping gives m_mapping, and otherwise varMapping
                // stays as the caller set it.
                if (m_isMapping)
                {
                    if (m_UsingDefaults)
                    {
                        varMapping = null;
                    }
                    else if (m_mappingChanged)
                    {
                        varMapping = m_mapping;
                    }
                }
                else
                {
                    // Without a mapping the caller refreshes the shapes' labels from the codes.
                    varMapping = null;
                }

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
            HelpOpener.ShowHelp(this, HelpOpener.eHelpIds.IDH_MAP_CODES);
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
            this.lblVarName = new System.Windows.Forms.Label();
            this.txtVarName = new System.Windows.Forms.TextBox();
            this.lvCodes = new System.Windows.Forms.ListView();
            this.colCode = new System.Windows.Forms.ColumnHeader();
            this.colLabel = new System.Windows.Forms.ColumnHeader();
            this.colMapTo = new System.Windows.Forms.ColumnHeader();
            this.lblLabel = new System.Windows.Forms.Label();
            this.txtLabel = new System.Windows.Forms.TextBox();
            this.lblMapTo = new System.Windows.Forms.Label();
            this.cmbMapTo = new System.Windows.Forms.ComboBox();
            this.cmdAdd = new System.Windows.Forms.Button();
            this.cmdRemoveLast = new System.Windows.Forms.Button();
            this.cmdMatch = new System.Windows.Forms.Button();
            this.cmdDefaults = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblVarName
            // 
            this.lblVarName.AutoSize = true;
            this.lblVarName.Location = new System.Drawing.Point(12, 15);
            this.lblVarName.Name = "lblVarName";
            this.lblVarName.Size = new System.Drawing.Size(77, 13);
            this.lblVarName.TabIndex = 0;
            this.lblVarName.Text = "&Variable name:";
            // 
            // txtVarName
            // 
            this.txtVarName.Location = new System.Drawing.Point(110, 12);
            this.txtVarName.Name = "txtVarName";
            this.txtVarName.Size = new System.Drawing.Size(200, 20);
            this.txtVarName.TabIndex = 1;
            // 
            // lvCodes
            // 
            this.lvCodes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colCode,
            this.colLabel,
            this.colMapTo});
            this.lvCodes.FullRowSelect = true;
            this.lvCodes.GridLines = true;
            this.lvCodes.HideSelection = false;
            this.lvCodes.Location = new System.Drawing.Point(12, 40);
            this.lvCodes.MultiSelect = false;
            this.lvCodes.Name = "lvCodes";
            this.lvCodes.Size = new System.Drawing.Size(456, 200);
            this.lvCodes.TabIndex = 2;
            this.lvCodes.UseCompatibleStateImageBehavior = false;
            this.lvCodes.View = System.Windows.Forms.View.Details;
            this.lvCodes.SelectedIndexChanged += new System.EventHandler(this.lvCodes_SelectedIndexChanged);
            // 
            // colCode
            // 
            this.colCode.Text = "Code";
            this.colCode.Width = 50;
            // 
            // colLabel
            // 
            this.colLabel.Text = "Label";
            this.colLabel.Width = 210;
            // 
            // colMapTo
            // 
            this.colMapTo.Text = "Style code";
            this.colMapTo.Width = 170;
            // 
            // lblLabel
            // 
            this.lblLabel.AutoSize = true;
            this.lblLabel.Location = new System.Drawing.Point(12, 253);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(36, 13);
            this.lblLabel.TabIndex = 3;
            this.lblLabel.Text = "&Label:";
            // 
            // txtLabel
            // 
            this.txtLabel.Location = new System.Drawing.Point(110, 250);
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new System.Drawing.Size(250, 20);
            this.txtLabel.TabIndex = 4;
            this.txtLabel.TextChanged += new System.EventHandler(this.txtLabel_TextChanged);
            // 
            // lblMapTo
            // 
            this.lblMapTo.AutoSize = true;
            this.lblMapTo.Location = new System.Drawing.Point(12, 281);
            this.lblMapTo.Name = "lblMapTo";
            this.lblMapTo.Size = new System.Drawing.Size(45, 13);
            this.lblMapTo.TabIndex = 5;
            this.lblMapTo.Text = "&Map to:";
            // 
            // cmbMapTo
            // 
            this.cmbMapTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMapTo.Location = new System.Drawing.Point(110, 278);
            this.cmbMapTo.Name = "cmbMapTo";
            this.cmbMapTo.Size = new System.Drawing.Size(250, 21);
            this.cmbMapTo.TabIndex = 6;
            this.cmbMapTo.SelectedIndexChanged += new System.EventHandler(this.cmbMapTo_SelectedIndexChanged);
            // 
            // cmdAdd
            // 
            this.cmdAdd.Location = new System.Drawing.Point(374, 248);
            this.cmdAdd.Name = "cmdAdd";
            this.cmdAdd.Size = new System.Drawing.Size(94, 23);
            this.cmdAdd.TabIndex = 7;
            this.cmdAdd.Text = "&Add Code";
            this.cmdAdd.UseVisualStyleBackColor = true;
            this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
            // 
            // cmdRemoveLast
            // 
            this.cmdRemoveLast.Location = new System.Drawing.Point(374, 276);
            this.cmdRemoveLast.Name = "cmdRemoveLast";
            this.cmdRemoveLast.Size = new System.Drawing.Size(94, 23);
            this.cmdRemoveLast.TabIndex = 8;
            this.cmdRemoveLast.Text = "&Remove Last";
            this.cmdRemoveLast.UseVisualStyleBackColor = true;
            this.cmdRemoveLast.Click += new System.EventHandler(this.cmdRemoveLast_Click);
            // 
            // cmdMatch
            // 
            this.cmdMatch.Location = new System.Drawing.Point(374, 248);
            this.cmdMatch.Name = "cmdMatch";
            this.cmdMatch.Size = new System.Drawing.Size(94, 23);
            this.cmdMatch.TabIndex = 9;
            this.cmdMatch.Text = "Ma&tch Labels";
            this.cmdMatch.UseVisualStyleBackColor = true;
            this.cmdMatch.Click += new System.EventHandler(this.cmdMatch_Click);
            // 
            // cmdDefaults
            // 
            this.cmdDefaults.Location = new System.Drawing.Point(374, 276);
            this.cmdDefaults.Name = "cmdDefaults";
            this.cmdDefaults.Size = new System.Drawing.Size(94, 23);
            this.cmdDefaults.TabIndex = 10;
            this.cmdDefaults.Text = "&Defaults";
            this.cmdDefaults.UseVisualStyleBackColor = true;
            this.cmdDefaults.Click += new System.EventHandler(this.cmdDefaults_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(231, 315);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 11;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(312, 315);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 12;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // cmdHelp
            // 
            this.cmdHelp.Location = new System.Drawing.Point(393, 315);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(75, 23);
            this.cmdHelp.TabIndex = 13;
            this.cmdHelp.Text = "Help";
            this.cmdHelp.UseVisualStyleBackColor = true;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // frmCodes
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(480, 350);
            this.Controls.Add(this.lblVarName);
            this.Controls.Add(this.txtVarName);
            this.Controls.Add(this.lvCodes);
            this.Controls.Add(this.lblLabel);
            this.Controls.Add(this.txtLabel);
            this.Controls.Add(this.lblMapTo);
            this.Controls.Add(this.cmbMapTo);
            this.Controls.Add(this.cmdAdd);
            this.Controls.Add(this.cmdRemoveLast);
            this.Controls.Add(this.cmdMatch);
            this.Controls.Add(this.cmdDefaults);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCodes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Variable Codes";
            this.Load += new System.EventHandler(this.frmCodes_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label lblVarName;
        private System.Windows.Forms.TextBox txtVarName;
        private System.Windows.Forms.ListView lvCodes;
        private System.Windows.Forms.ColumnHeader colCode;
        private System.Windows.Forms.ColumnHeader colLabel;
        private System.Windows.Forms.ColumnHeader colMapTo;
        private System.Windows.Forms.Label lblLabel;
        private System.Windows.Forms.TextBox txtLabel;
        private System.Windows.Forms.Label lblMapTo;
        private System.Windows.Forms.ComboBox cmbMapTo;
        private System.Windows.Forms.Button cmdAdd;
        private System.Windows.Forms.Button cmdRemoveLast;
        private System.Windows.Forms.Button cmdMatch;
        private System.Windows.Forms.Button cmdDefaults;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdHelp;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
