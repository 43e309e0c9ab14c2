/*
 * A dialog that shows a CSV header's field names in two drop-down lists, one for the code label
 * column and one for the data column. Both lists get the same entries in the same order, so each
 * SelectedIndex is also that column's position in the field list. The Load handler preselects the
 * indexes stored in global.imap.gradientFill, kept within the field count, and OK writes the two
 * chosen indexes back there. If no gradientFiller exists yet, OK creates one.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace ZalleLia
{
    /// <summary>
    /// Picks which columns of a CSV file hold the code labels and the data values. The fields are
    /// the file's header row. On OK the column indexes go into global.imap.gradientFill
    /// (CsvCodeLabelFieldIndex and CsvDataFieldIndex).
    /// </summary>
    public class frmFieldChooser : Form
    {
        private StringCollection m_fields;

        public frmFieldChooser(StringCollection fields)
        {
            // A null list becomes an empty one, so the loop and the Count checks in the Load
            // handler need no null test.
            m_fields = (fields != null) ? fields : new StringCollection();
            InitializeComponent();
        }

        private void frmFieldChooser_Load(object sender, EventArgs e)
        {
            try
            {
                if (!global.isStandAloneMode)
                {
                    this.ShowIcon = false;
                }

                // Before each add, Items.Count equals the field's position, so a blank third
                // header is shown as "(column 3)".
                foreach (string field in m_fields)
                {
                    // A blank header would show as an empty row, so it is shown by position.
                    string text = (field == null || field.Trim().Length == 0) ? "(column " + (cmbCodeLabelField.Items.Count + 1) + ")" : field.Trim();
                    cmbCodeLabelField.Items.Add(text);
                    cmbDataField.Items.Add(text);
                }

                // The previous choice is offered again when it still fits; otherwise the first
                // column is the labels and the second the data.
                int labelIndex = 0;
                int dataIndex = 1;
                if (global.imap != null && global.imap.gradientFill != null)
                {
                    // Equal stored indexes, such as both 0, are not taken as a usable choice, and
                    // the 0/1 default stays.
                    if (global.imap.gradientFill.CsvCodeLabelFieldIndex != global.imap.gradientFill.CsvDataFieldIndex)
                    {
                        labelIndex = global.imap.gradientFill.CsvCodeLabelFieldIndex;
                        dataIndex = global.imap.gradientFill.CsvDataFieldIndex;
                    }
                }
                // With a single field, the data index 1 falls back to 0, so both lists select the
                // same column.
                if (labelIndex >= m_fields.Count)
                {
                    labelIndex = 0;
                }
                if (dataIndex >= m_fields.Count)
                {
                    dataIndex = m_fields.Count - 1;
                }
                // With no fields, dataIndex is -1 here, so no selection is made and both lists
                // stay empty.
                if (m_fields.Count > 0)
                {
                    cmbCodeLabelField.SelectedIndex = labelIndex;
                    cmbDataField.SelectedIndex = dataIndex;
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
                // Only a missing choice is refused; both lists may name the same column.
                if (cmbCodeLabelField.SelectedIndex < 0 || cmbDataField.SelectedIndex < 0)
                {
                    global.msgBox_Excl("Choose a field for the code labels and a field for the data.");
                    return;
                }

                // Any error here, including one from global.imap itself, goes to the catch below
                // and leaves the dialog open.
                if (global.imap.gradientFill == null)
                {
                    global.imap.gradientFill = new gradientFiller();
                }
                global.imap.gradientFill.CsvCodeLabelFieldIndex = cmbCodeLabelField.SelectedIndex;
                global.imap.gradientFill.CsvDataFieldIndex = cmbDataField.SelectedIndex;

                this.DialogResult = DialogResult.OK;
                this.Close();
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

        /// <summary>
        /// cmdOK sets no DialogResult, so OK closes the dialog only through cmdOK_Click after its
        /// check passes; Cancel closes it with DialogResult.Cancel and leaves gradientFill
        /// unchanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCodeLabelField = new System.Windows.Forms.Label();
            this.cmbCodeLabelField = new System.Windows.Forms.ComboBox();
            this.lblDataField = new System.Windows.Forms.Label();
            this.cmbDataField = new System.Windows.Forms.ComboBox();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCodeLabelField
            // 
            this.lblCodeLabelField.AutoSize = true;
            this.lblCodeLabelField.Location = new System.Drawing.Point(12, 16);
            this.lblCodeLabelField.Name = "lblCodeLabelField";
            this.lblCodeLabelField.Size = new System.Drawing.Size(87, 13);
            this.lblCodeLabelField.TabIndex = 0;
            this.lblCodeLabelField.Text = "&Code label field:";
            // 
            // cmbCodeLabelField
            // 
            this.cmbCodeLabelField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCodeLabelField.Location = new System.Drawing.Point(110, 13);
            this.cmbCodeLabelField.Name = "cmbCodeLabelField";
            this.cmbCodeLabelField.Size = new System.Drawing.Size(180, 21);
            this.cmbCodeLabelField.TabIndex = 1;
            // 
            // lblDataField
            // 
            this.lblDataField.AutoSize = true;
            this.lblDataField.Location = new System.Drawing.Point(12, 47);
            this.lblDataField.Name = "lblDataField";
            this.lblDataField.Size = new System.Drawing.Size(55, 13);
            this.lblDataField.TabIndex = 2;
            this.lblDataField.Text = "&Data field:";
            // 
            // cmbDataField
            // 
            this.cmbDataField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataField.Location = new System.Drawing.Point(110, 44);
            this.cmbDataField.Name = "cmbDataField";
            this.cmbDataField.Size = new System.Drawing.Size(180, 21);
            this.cmbDataField.TabIndex = 3;
            // 
            // cmdOK
            // 
            this.cmdOK.Location = new System.Drawing.Point(134, 80);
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
            this.cmdCancel.Location = new System.Drawing.Point(215, 80);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // frmFieldChooser
            // 
            this.AcceptButton = this.cmdOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(302, 115);
            this.Controls.Add(this.lblCodeLabelField);
            this.Controls.Add(this.cmbCodeLabelField);
            this.Controls.Add(this.lblDataField);
            this.Controls.Add(this.cmbDataField);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFieldChooser";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Choose Data Fields";
            this.Load += new System.EventHandler(this.frmFieldChooser_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private System.Windows.Forms.Label lblCodeLabelField;
        private System.Windows.Forms.ComboBox cmbCodeLabelField;
        private System.Windows.Forms.Label lblDataField;
        private System.Windows.Forms.ComboBox cmbDataField;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
