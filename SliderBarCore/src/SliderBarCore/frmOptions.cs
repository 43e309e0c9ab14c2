/*
 * Builds a resizable, read-only dialog in code and uses reflection to fill a two-column list with
 * the fields of global.appSett, one row each. The Close button returns OK through its
 * DialogResult.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SliderBarCore
{
    /// <summary>
    /// View options: shows the settings that appSettings loaded (App.config appSettings or the
    /// built-in defaults), read-only. Nothing is read back by the caller.
    /// </summary>
    internal class frmOptions : Form
    {
        private ListView lvSettings;
        private Button cmdClose;

        internal frmOptions()
        {
            this.lvSettings = new ListView();
            this.cmdClose = new Button();
            // Layout is suspended while the controls are set up and resumed once at the end,
            // without an immediate layout pass.
            this.SuspendLayout();

            this.lvSettings.View = View.Details;
            this.lvSettings.FullRowSelect = true;
            this.lvSettings.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.lvSettings.Location = new Point(8, 8);
            this.lvSettings.Size = new Size(496, 320);
            // Anchored on all sides, the list grows with the form while Close stays at the bottom
            // right.
            this.lvSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvSettings.Columns.Add("Setting", 170, HorizontalAlignment.Left);
            this.lvSettings.Columns.Add("Value", 320, HorizontalAlignment.Left);

            this.cmdClose.Text = "&Close";
            this.cmdClose.Size = new Size(64, 24);
            this.cmdClose.Location = new Point(440, 336);
            this.cmdClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cmdClose.DialogResult = DialogResult.OK;

            this.ClientSize = new Size(512, 368);
            this.Controls.Add(this.lvSettings);
            this.Controls.Add(this.cmdClose);
            this.AcceptButton = this.cmdClose;
            // Close is both the accept and the cancel button, so Enter and Escape both close the
            // dialog.
            this.CancelButton = this.cmdClose;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "View options";
            this.ResumeLayout(false);

            this.fillSettings(@global.appSett);
        }

        /// <summary>
        /// One row per field of the loaded settings, in declaration order; an unset value shows
        /// as empty.
        /// </summary>
        private void fillSettings(appSettings sett)
        {
            // With no settings object, the list simply stays empty.
            if (sett == null)
                return;

            // Both public and non-public instance fields are listed, so private settings appear
            // too; properties and static fields do not.
            FieldInfo[] fields = typeof(appSettings).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (FieldInfo f in fields)
            {
                object val = f.GetValue(sett);
                ListViewItem itm = new ListViewItem(f.Name);
                // Values are shown through ToString, so a default value such as 0 or false still
                // shows, while null shows as an empty cell.
                itm.SubItems.Add(val == null ? string.Empty : val.ToString());
                this.lvSettings.Items.Add(itm);
            }
        }
    }
}
