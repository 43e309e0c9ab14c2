/*
 * Load snapshots the map's style variable, selected name and survey path, then lists any variables
 * already loaded. Browse reads a chosen file through loadSSSVariables and rebuilds the list from
 * global.imap.variablesHashTable and qNames. Moving the selection shows that variable's codes. OK
 * writes a clone of the selected entry to the map. FormClosed runs however the dialog closes and
 * writes the snapshot back unless DialogResult is OK, so the snapshot must be taken in Load and
 * DialogResult set before Close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Loads the variables of a survey (.sss) file and lets the user pick one. On OK the picked
    /// variable becomes global.imap.styleVar and its name global.imap.selectedQname. Loading the
    /// file changes the map's survey settings, so anything other than OK puts them back.
    /// </summary>
    public class frmLoadVarSSS : Form
    {
        /// <summary>
        /// These are read in Load, and FormClosed writes all three back on any result but OK.
        /// cmdOK_Click also takes a missing variable name from m_oldStyleVar.
        /// </summary>
        private snapVariable m_oldStyleVar;
        private string m_oldSelectedQname;
        private string m_oldSurveyPath;

        public frmLoadVarSSS()
        {
            InitializeComponent();
        }

        private void frmLoadVarSSS_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // Taken before any Browse, since Browse can replace styleVar and loading a file
                // changes the survey settings; a later snapshot would restore a half-changed
                // state.
                m_oldStyleVar = global.imap.styleVar;
                m_oldSelectedQname = global.imap.selectedQname;
                m_oldSurveyPath = global.imap.surveyPath;

                // Variables loaded earlier are offered straight away.
                if (global.imap.surveyPath != null)
                {
                    txtFilePath.Text = global.imap.surveyPath;
                }
                // With no variables loaded, fillVariableList leaves both lists empty, and OK then
                // only asks for a file.
                fillVariableList();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        private void cmdBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "Survey files (*.sss)|*.sss|All files (*.*)|*.*";
                dlg.ShowReadOnly = false;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    // loadSSSVariables reads the current variable's name, so there must be one.
                    if (global.imap.currVariable == null)
                    {
                        global.imap.styleVar = new snapVariable();
                    }

                    // The catch below resets the cursor, so a failed load does not leave the wait
                    // cursor showing.
                    Cursor.Current = Cursors.WaitCursor;
                    global.imap.loadSSSVariables(dlg.FileName, false);
                    Cursor.Current = Cursors.Default;

                    // Falls back to the chosen file name when loading leaves surveyPath null.
                    txtFilePath.Text = (global.imap.surveyPath != null) ? global.imap.surveyPath : dlg.FileName;
                    fillVariableList();
                    if (lstVariables.Items.Count == 0)
                    {
                        global.msgBox_Excl("No single or multiple response variables were found in this file.");
                    }
                }
                dlg.Dispose();
            }
            catch (Exception exc)
            {
                Cursor.Current = Cursors.Default;
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// Lists the loaded variables in file order (qNames), followed by any key qNames does not
        /// hold. The last selected name is selected again.
        /// </summary>
        private void fillVariableList()
        {
            // Both lists are cleared first so an empty or missing table leaves nothing stale.
            // lstCodes is filled again by the SelectedIndexChanged that setting SelectedIndex
            // raises.
            lstVariables.Items.Clear();
            lstCodes.Items.Clear();
            Hashtable vars = global.imap.variablesHashTable;
            if (vars == null || vars.Count == 0)
            {
                return;
            }

            // List.Contains drops duplicates, so the order is qNames first, then the remaining
            // keys in Hashtable order. For example, qNames {Q2, Q1, Q2} with keys {Q1, Q2, Q3}
            // gives Q2, Q1, Q3.
            List<string> names = new List<string>();
            foreach (string qName in global.imap.qNames)
            {
                if (qName != null && vars.ContainsKey(qName) && !names.Contains(qName))
                {
                    names.Add(qName);
                }
            }
            foreach (object key in vars.Keys)
            {
                string name = key as string;
                if (name != null && !names.Contains(name))
                {
                    names.Add(name);
                }
            }

            foreach (string name in names)
            {
                lstVariables.Items.Add(name);
            }

            // A null selectedQname, or one not in the list, falls back to the first item.
            int index = (global.imap.selectedQname != null) ? names.IndexOf(global.imap.selectedQname) : -1;
            lstVariables.SelectedIndex = (index >= 0) ? index : 0;
        }

        /// <summary>
        /// Returns null when nothing is selected. Otherwise the displayed name is the table key,
        /// and an entry that is not a snapVariable also gives null.
        /// </summary>
        private snapVariable getSelectedVariable()
        {
            if (lstVariables.SelectedIndex < 0)
            {
                return null;
            }
            return global.imap.variablesHashTable[(string)lstVariables.SelectedItem] as snapVariable;
        }

        private void lstVariables_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The codes of the highlighted variable are shown so the user can check them.
                lstCodes.Items.Clear();
                snapVariable v = getSelectedVariable();
                if (v != null && v.codes != null)
                {
                    foreach (snapVariableCode code in v.codes)
                    {
                        // Each line is the code value, two spaces, then its label.
                        lstCodes.Items.Add(code.codeValue + "  " + code.codeLabel);
                    }
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// Double-clicking lstVariables and pressing Enter (AcceptButton) also run this handler.
        /// </summary>
        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                snapVariable v = getSelectedVariable();
                if (v == null)
                {
                    global.msgBox_Excl("Load a survey file and select a variable.");
                    return;
                }

                snapVariable newVar = v.clone();
                // Survey files carry no variable name, so the name the map had is kept.
                if (newVar.vName == null && m_oldStyleVar != null)
                {
                    newVar.vName = m_oldStyleVar.vName;
                }
                global.imap.styleVar = newVar;
                // The list text is the table key, so fillVariableList can select it again next
                // time.
                global.imap.selectedQname = (string)lstVariables.SelectedItem;

                // DialogResult must be OK before Close, because FormClosed tests it to decide
                // whether to restore.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        /// <summary>
        /// Runs for Cancel, Escape and the close box alike. It restores only the three snapshot
        /// fields, so variablesHashTable and qNames keep what Browse loaded.
        /// </summary>
        private void frmLoadVarSSS_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK)
            {
                global.imap.styleVar = m_oldStyleVar;
                global.imap.selectedQname = m_oldSelectedQname;
                global.imap.surveyPath = m_oldSurveyPath;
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
            this.lblFilePath = new System.Windows.Forms.Label();
            this.txtFilePath = new System.Windows.Forms.TextBox();
            this.cmdBrowse = new System.Windows.Forms.Button();
            this.lblVariables = new System.Windows.Forms.Label();
            this.lstVariables = new System.Windows.Forms.ListBox();
            this.lblCodes = new System.Windows.Forms.Label();
            this.lstCodes = new System.Windows.Forms.ListBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblFilePath
            // 
            this.lblFilePath.AutoSize = true;
            this.lblFilePath.Location = new System.Drawing.Point(12, 15);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(62, 13);
            this.lblFilePath.TabIndex = 0;
            this.lblFilePath.Text = "Survey file:";
            // 
            // txtFilePath
            // 
            this.txtFilePath.Location = new System.Drawing.Point(80, 12);
            this.txtFilePath.Name = "txtFilePath";
            this.txtFilePath.ReadOnly = true;
            this.txtFilePath.Size = new System.Drawing.Size(290, 20);
            this.txtFilePath.TabIndex = 1;
            // 
            // cmdBrowse
            // 
            this.cmdBrowse.Location = new System.Drawing.Point(376, 10);
            this.cmdBrowse.Name = "cmdBrowse";
            this.cmdBrowse.Size = new System.Drawing.Size(75, 23);
            this.cmdBrowse.TabIndex = 2;
            this.cmdBrowse.Text = "&Browse...";
            this.cmdBrowse.UseVisualStyleBackColor = true;
            this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
            // 
            // lblVariables
            // 
            this.lblVariables.AutoSize = true;
            this.lblVariables.Location = new System.Drawing.Point(12, 45);
            this.lblVariables.Name = "lblVariables";
            this.lblVariables.Size = new System.Drawing.Size(53, 13);
            this.lblVariables.TabIndex = 3;
            this.lblVariables.Text = "&Variables:";
            // 
            // lstVariables
            // 
            this.lstVariables.IntegralHeight = false;
            this.lstVariables.Location = new System.Drawing.Point(12, 63);
            this.lstVariables.Name = "lstVariables";
            this.lstVariables.Size = new System.Drawing.Size(200, 200);
            this.lstVariables.TabIndex = 4;
            this.lstVariables.SelectedIndexChanged += new System.EventHandler(this.lstVariables_SelectedIndexChanged);
            this.lstVariables.DoubleClick += new System.EventHandler(this.cmdOK_Click);
            // 
            // lblCodes
            // 
            this.lblCodes.AutoSize = true;
            this.lblCodes.Location = new System.Drawing.Point(224, 45);
            this.lblCodes.Name = "lblCodes";
            this.lblCodes.Size = new System.Drawing.Size(40, 13);
            this.lblCodes.TabIndex = 5;
            this.lblCodes.Text = "Codes:";
            // 
            // lstCodes
            // 
            this.lstCodes.IntegralHeight = false;
            this.lstCodes.Location = new System.Drawing.Point(224, 63);
            this.lstCodes.Name = "lstCodes";
            this.lstCodes.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.lstCodes.Size = new System.Drawing.Size(227, 200);
            this.lstCodes.TabIndex = 6;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(295, 275);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 7;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(376, 275);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 8;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmLoadVarSSS
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(463, 310);
            this.Controls.Add(this.lblFilePath);
            this.Controls.Add(this.txtFilePath);
            this.Controls.Add(this.cmdBrowse);
            this.Controls.Add(this.lblVariables);
            this.Controls.Add(this.lstVariables);
            this.Controls.Add(this.lblCodes);
            this.Controls.Add(this.lstCodes);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLoadVarSSS";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Load Survey Variable";
            this.Load += new System.EventHandler(this.frmLoadVarSSS_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmLoadVarSSS_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// lstCodes has SelectionMode None, so it only displays codes. cmdCancel closes with
        /// DialogResult.Cancel, which FormClosed turns into a restore.
        /// </summary>
        private System.Windows.Forms.Label lblFilePath;
        private System.Windows.Forms.TextBox txtFilePath;
        private System.Windows.Forms.Button cmdBrowse;
        private System.Windows.Forms.Label lblVariables;
        private System.Windows.Forms.ListBox lstVariables;
        private System.Windows.Forms.Label lblCodes;
        private System.Windows.Forms.ListBox lstCodes;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
