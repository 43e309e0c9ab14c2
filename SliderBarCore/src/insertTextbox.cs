using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A textbox with a small button that opens a menu of preset strings to insert at the caret. Text
/// reads and writes the inner textbox.
/// </summary>
public class insertTextbox : System.Windows.Forms.UserControl {
    #region global variables
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button btnInsert;
    private System.Windows.Forms.TextBox textBox1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

    //For public use
    public StringCollection popupMenuLabels; //Collection of menu item titles
    public StringCollection popupMenuInsertedStrings; //Collection of menu item strings to insert into the textBox1
    #endregion

    #region dispose/InitializeComponent

    protected override void Dispose(bool disposing) {
        if (disposing) {
            if (components != null) {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region -- InitializeComponent
    private void InitializeComponent() {
        this.btnInsert = new System.Windows.Forms.Button();
        this.textBox1 = new System.Windows.Forms.TextBox();
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.tableLayoutPanel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // btnInsert
        // 
        this.btnInsert.Location = new System.Drawing.Point(114, 5);
        this.btnInsert.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
        this.btnInsert.Name = "btnInsert";
        this.btnInsert.Size = new System.Drawing.Size(14, 20);
        this.btnInsert.TabIndex = 0;
        this.btnInsert.Text = "button1";
        this.btnInsert.UseVisualStyleBackColor = true;
        this.btnInsert.Click += new System.EventHandler(this.btnInsert_Click);
        // 
        // textBox1
        // 
        this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.textBox1.Location = new System.Drawing.Point(3, 3);
        this.textBox1.Name = "textBox1";
        this.textBox1.Size = new System.Drawing.Size(105, 20);
        this.textBox1.TabIndex = 1;
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.ColumnCount = 2;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.tableLayoutPanel1.Controls.Add(this.textBox1, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.btnInsert, 1, 0);
        this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 1;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.Size = new System.Drawing.Size(131, 29);
        this.tableLayoutPanel1.TabIndex = 2;
        // 
        // insertTextbox
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.tableLayoutPanel1);
        this.Name = "insertTextbox";
        this.Size = new System.Drawing.Size(131, 29);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel1.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion

     #endregion

    #region override of Text
    //This section passes the calling programs string
    // property Text to the internal textBox1.Text.
    public override string Text {
        get {
            return this.textBox1.Text;
        }
        set {
            this.textBox1.Text = value;
        }
    }
    #endregion

    #region private routines

    public insertTextbox() {
        // This call is required by the Windows.Forms Designer.
        InitializeComponent();

        // Add event to handle painting the text of the button.
        this.btnInsert.Paint += new System.Windows.Forms.PaintEventHandler(this.ButtonPaint);

        //Clear margins and paddings and create the menu collections
        this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0);
        this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
        this.btnInsert.Margin = new System.Windows.Forms.Padding(0);
        this.btnInsert.Padding = new System.Windows.Forms.Padding(0);
        this.textBox1.Margin = new System.Windows.Forms.Padding(0);
        popupMenuLabels = new StringCollection();
        popupMenuInsertedStrings = new StringCollection();

        // Changes of the inner textbox are raised as this control's TextChanged.
        this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
    }

    public insertTextbox(bool showButton, bool enabled) : this() {
        this.ShowButton = showButton;
        this.Enabled = enabled;
    }

    //Shows or hides the insert button; a hidden button leaves the whole width to the textbox.
    public bool ShowButton {
        get {
            return this.btnInsert.Visible;
        }
        set {
            this.btnInsert.Visible = value;
            this.tableLayoutPanel1.ColumnStyles[1].Width = value ? 20F : 0F;
        }
    }

    private void textBox1_TextChanged(object sender, EventArgs e) {
        this.OnTextChanged(e);
    }

    //Method to handle painting the little triangle on the button's face.
    private void ButtonPaint(object sender, PaintEventArgs e) {
        // The caption is cleared on every paint so the designer's "button1" text is not drawn
        // under the arrow. Three shrinking horizontal lines around the centre form a small
        // downward triangle. For a width of 14, they run from x 4 to 8, 5 to 7, and 6 to 6.5.
        this.btnInsert.Text = null;
        Graphics g = e.Graphics;
        Rectangle r = this.ClientRectangle;
        Pen p1 = new Pen(Color.Black);

        //Line 1
        Point p = new Point(this.btnInsert.Width / 2 - 3, this.btnInsert.Height / 2 - 1);
        Point p2 = new Point(this.btnInsert.Width / 2 + 1, this.btnInsert.Height / 2 - 1);
        g.DrawLine(p1, p, p2);

        //Line 2
        p = new Point(this.btnInsert.Width / 2 - 2, this.btnInsert.Height / 2);
        p2 = new Point(this.btnInsert.Width / 2 - 0, this.btnInsert.Height / 2);
        g.DrawLine(p1, p, p2);

        //Line 3
        p = new Point(this.btnInsert.Width / 2 - 1, this.btnInsert.Height / 2 + 1);
        PointF p3 = new PointF(this.btnInsert.Width / 2 - .5f, (float)(this.btnInsert.Height / 2 + 1));
        g.DrawLine(p1, p, p3);
    }

    //Method to: insert Menu Item String it into the TextBox and
    //           then move the cursor to the end of inserted text in the textBox.
    private void menuInsert_Click(object sender, EventArgs e) {
        MenuItem m = (MenuItem)sender;
        string StrInsert = (string)m.Tag;
        // The caret position must be read before Text is replaced, because setting Text resets the
        // selection. Any selected text is kept, not overwritten. For example, with the caret at 3,
        // inserting "abc" leaves the caret at 6.
        int insertPos = this.textBox1.SelectionStart;
        this.textBox1.Text = this.textBox1.Text.Substring(0, insertPos) +
            StrInsert + this.textBox1.Text.Substring(insertPos);
        this.textBox1.SelectionStart = insertPos + StrInsert.Length;
    }

    //Method to allow the text popup option button (on textbox) to work
    private void btnInsert_Click(object sender, EventArgs e) {

        System.Windows.Forms.ContextMenu custom_menu_strings = new ContextMenu();

        //Build the textBox ContextMenu
        if (this.popupMenuInsertedStrings != null && this.popupMenuLabels != null && this.popupMenuLabels.Count == this.popupMenuInsertedStrings.Count) {
            for (int i = 0; i < this.popupMenuLabels.Count; i++) {
                MenuItem menuItem = new MenuItem(this.popupMenuLabels[i], new System.EventHandler(this.menuInsert_Click));
                menuItem.Tag = this.popupMenuInsertedStrings[i];
                custom_menu_strings.MenuItems.Add(menuItem);
            }
        }

        //Show the strings options menu
        custom_menu_strings.Show(this.btnInsert, new System.Drawing.Point(0, this.btnInsert.Height - 1));
    }
    #endregion
}
