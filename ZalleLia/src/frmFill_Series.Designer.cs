using SliderBarCore;

namespace ZalleLia
{
    partial class frmFill_Series
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Shading");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Legend");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFill_Series));
            this.panel1 = new System.Windows.Forms.Panel();
            this.helpBtn = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdApply = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.tabControlTopLevel = new System.Windows.Forms.TabControl();
            this.tabPageSeries = new System.Windows.Forms.TabPage();
            this.tableLayoutPanelSeries = new System.Windows.Forms.TableLayoutPanel();
            this.lblColorModel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbColorModel = new System.Windows.Forms.ComboBox();
            this.cmbStepType = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.cmdDelete2 = new System.Windows.Forms.Button();
            this.chkFixed2 = new System.Windows.Forms.CheckBox();
            this.cmdInsert2 = new System.Windows.Forms.Button();
            this.chkFixed1 = new System.Windows.Forms.CheckBox();
            this.cmdDelete1 = new System.Windows.Forms.Button();
            this.cmdColour1 = new ColorButton();
            this.cmdColour2 = new ColorButton();
            this.cmdInsert1 = new System.Windows.Forms.Button();
            this.txtData1 = new insertTextbox();
            this.txtData2 = new insertTextbox();
            this.tabPageLegend = new System.Windows.Forms.TabPage();
            this.tabControlLegend = new System.Windows.Forms.TabControl();
            this.tabLocation = new System.Windows.Forms.TabPage();
            this.radCustomLocation = new System.Windows.Forms.RadioButton();
            this.gbLocationCustom = new System.Windows.Forms.GroupBox();
            this.txtCustomWidth = new System.Windows.Forms.TextBox();
            this.txtCustomHeight = new System.Windows.Forms.TextBox();
            this.txtCustomLeft = new System.Windows.Forms.TextBox();
            this.txtCustomTop = new System.Windows.Forms.TextBox();
            this.lblWidth = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblLeft = new System.Windows.Forms.Label();
            this.lblTop = new System.Windows.Forms.Label();
            this.gbLocationPreset = new System.Windows.Forms.GroupBox();
            this.radBottomRight = new System.Windows.Forms.RadioButton();
            this.radBottomMid = new System.Windows.Forms.RadioButton();
            this.radBottomLeft = new System.Windows.Forms.RadioButton();
            this.radMidRight = new System.Windows.Forms.RadioButton();
            this.radMidLeft = new System.Windows.Forms.RadioButton();
            this.radTopRight = new System.Windows.Forms.RadioButton();
            this.radTopMid = new System.Windows.Forms.RadioButton();
            this.radTopLeft = new System.Windows.Forms.RadioButton();
            this.chkVisible = new System.Windows.Forms.CheckBox();
            this.tabBackdrop = new System.Windows.Forms.TabPage();
            this.gbFrame = new System.Windows.Forms.GroupBox();
            this.txtFrameWidth = new System.Windows.Forms.TextBox();
            this.cmdFrameColour = new ColorButton();
            this.cmbFrameStyle = new System.Windows.Forms.ComboBox();
            this.lblFrameWidth = new System.Windows.Forms.Label();
            this.lblFrameColour = new System.Windows.Forms.Label();
            this.lblFrameStyle = new System.Windows.Forms.Label();
            this.gbFill = new System.Windows.Forms.GroupBox();
            this.cmdFillToColour = new ColorButton();
            this.cmdFillFromColour = new ColorButton();
            this.lblFillTo = new System.Windows.Forms.Label();
            this.lblFillFrom = new System.Windows.Forms.Label();
            this.cmbBrush = new System.Windows.Forms.ComboBox();
            this.cmbGradient = new System.Windows.Forms.ComboBox();
            this.radBrush = new System.Windows.Forms.RadioButton();
            this.radGradient = new System.Windows.Forms.RadioButton();
            this.radNoFill = new System.Windows.Forms.RadioButton();
            this.tabFont = new System.Windows.Forms.TabPage();
            this.cmdFontColour = new ColorButton();
            this.gbFontSample = new System.Windows.Forms.GroupBox();
            this.panelFontSample = new System.Windows.Forms.Panel();
            this.lblFontSample = new System.Windows.Forms.Label();
            this.lblColour = new System.Windows.Forms.Label();
            this.cmbFontSize = new System.Windows.Forms.ComboBox();
            this.cmbFontStyle = new System.Windows.Forms.ComboBox();
            this.cmbFont = new System.Windows.Forms.ComboBox();
            this.lblFontSize = new System.Windows.Forms.Label();
            this.lblFontStyle = new System.Windows.Forms.Label();
            this.lblFont = new System.Windows.Forms.Label();
            this.tabLabels = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblDecimalPlaces = new System.Windows.Forms.Label();
            this.nud_DecimalPlaces = new System.Windows.Forms.NumericUpDown();
            this.tableLabels = new System.Windows.Forms.TableLayoutPanel();
            this.panel1.SuspendLayout();
            this.tabControlTopLevel.SuspendLayout();
            this.tabPageSeries.SuspendLayout();
            this.tableLayoutPanelSeries.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tabPageLegend.SuspendLayout();
            this.tabControlLegend.SuspendLayout();
            this.tabLocation.SuspendLayout();
            this.gbLocationCustom.SuspendLayout();
            this.gbLocationPreset.SuspendLayout();
            this.tabBackdrop.SuspendLayout();
            this.gbFrame.SuspendLayout();
            this.gbFill.SuspendLayout();
            this.tabFont.SuspendLayout();
            this.gbFontSample.SuspendLayout();
            this.panelFontSample.SuspendLayout();
            this.tabLabels.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DecimalPlaces)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.panel1.Controls.Add(this.helpBtn);
            this.panel1.Controls.Add(this.cmdOK);
            this.panel1.Controls.Add(this.cmdApply);
            this.panel1.Controls.Add(this.cmdCancel);
            this.panel1.Location = new System.Drawing.Point(90, 248);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(318, 33);
            this.panel1.TabIndex = 1011;
            // 
            // helpBtn
            // 
            this.helpBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.helpBtn.Location = new System.Drawing.Point(237, 4);
            this.helpBtn.Name = "helpBtn";
            this.helpBtn.Size = new System.Drawing.Size(75, 23);
            this.helpBtn.TabIndex = 1011;
            this.helpBtn.Text = "&Help";
            this.helpBtn.UseVisualStyleBackColor = true;
            this.helpBtn.Click += new System.EventHandler(this.helpBtn_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmdOK.Location = new System.Drawing.Point(2, 4);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(74, 23);
            this.cmdOK.TabIndex = 1000;
            this.cmdOK.Text = "OK";
            this.cmdOK.UseVisualStyleBackColor = true;
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdApply
            // 
            this.cmdApply.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmdApply.Location = new System.Drawing.Point(158, 4);
            this.cmdApply.Name = "cmdApply";
            this.cmdApply.Size = new System.Drawing.Size(75, 23);
            this.cmdApply.TabIndex = 1010;
            this.cmdApply.Text = "&Apply";
            this.cmdApply.UseVisualStyleBackColor = true;
            this.cmdApply.Click += new System.EventHandler(this.cmdApply_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmdCancel.Location = new System.Drawing.Point(80, 4);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(74, 23);
            this.cmdCancel.TabIndex = 1003;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // treeView1
            // 
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(1, 12);
            this.treeView1.Name = "treeView1";
            treeNode1.Checked = true;
            treeNode1.Name = "nodeSeries";
            treeNode1.Text = "Shading";
            treeNode2.Name = "nodeLegend";
            treeNode2.Text = "Legend";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            this.treeView1.Size = new System.Drawing.Size(102, 230);
            this.treeView1.TabIndex = 10;
            this.treeView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeView1_KeyUp);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // tabControlTopLevel
            // 
            this.tabControlTopLevel.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabControlTopLevel.Controls.Add(this.tabPageSeries);
            this.tabControlTopLevel.Controls.Add(this.tabPageLegend);
            this.tabControlTopLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControlTopLevel.Location = new System.Drawing.Point(100, -24);
            this.tabControlTopLevel.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlTopLevel.Name = "tabControlTopLevel";
            this.tabControlTopLevel.Padding = new System.Drawing.Point(0, 0);
            this.tabControlTopLevel.SelectedIndex = 0;
            this.tabControlTopLevel.Size = new System.Drawing.Size(363, 270);
            this.tabControlTopLevel.TabIndex = 12;
            // 
            // tabPageSeries
            // 
            this.tabPageSeries.Controls.Add(this.tableLayoutPanelSeries);
            this.tabPageSeries.Location = new System.Drawing.Point(4, 25);
            this.tabPageSeries.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageSeries.Name = "tabPageSeries";
            this.tabPageSeries.Size = new System.Drawing.Size(355, 241);
            this.tabPageSeries.TabIndex = 0;
            this.tabPageSeries.Text = "tabPage1";
            this.tabPageSeries.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanelSeries
            // 
            this.tableLayoutPanelSeries.AutoSize = true;
            this.tableLayoutPanelSeries.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanelSeries.ColumnCount = 3;
            this.tableLayoutPanelSeries.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelSeries.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 74F));
            this.tableLayoutPanelSeries.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 262F));
            this.tableLayoutPanelSeries.Controls.Add(this.lblColorModel, 0, 1);
            this.tableLayoutPanelSeries.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanelSeries.Controls.Add(this.cmbColorModel, 2, 1);
            this.tableLayoutPanelSeries.Controls.Add(this.cmbStepType, 2, 2);
            this.tableLayoutPanelSeries.Controls.Add(this.tableLayoutPanel2, 0, 4);
            this.tableLayoutPanelSeries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelSeries.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelSeries.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelSeries.Name = "tableLayoutPanelSeries";
            this.tableLayoutPanelSeries.Padding = new System.Windows.Forms.Padding(0, 0, 22, 0);
            this.tableLayoutPanelSeries.RowCount = 5;
            this.tableLayoutPanelSeries.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelSeries.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanelSeries.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanelSeries.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this.tableLayoutPanelSeries.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelSeries.Size = new System.Drawing.Size(355, 241);
            this.tableLayoutPanelSeries.TabIndex = 39;
            // 
            // lblColorModel
            // 
            this.lblColorModel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblColorModel.AutoSize = true;
            this.tableLayoutPanelSeries.SetColumnSpan(this.lblColorModel, 2);
            this.lblColorModel.Location = new System.Drawing.Point(3, 17);
            this.lblColorModel.Name = "lblColorModel";
            this.lblColorModel.Size = new System.Drawing.Size(68, 13);
            this.lblColorModel.TabIndex = 15;
            this.lblColorModel.Text = "Colour model";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.tableLayoutPanelSeries.SetColumnSpan(this.label1, 2);
            this.label1.Location = new System.Drawing.Point(3, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 25;
            this.label1.Text = "Data mode";
            // 
            // cmbColorModel
            // 
            this.cmbColorModel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmbColorModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColorModel.FormattingEnabled = true;
            this.cmbColorModel.Items.AddRange(new object[] {
            "RGB",
            "HSL"});
            this.cmbColorModel.Location = new System.Drawing.Point(97, 13);
            this.cmbColorModel.Name = "cmbColorModel";
            this.cmbColorModel.Size = new System.Drawing.Size(135, 21);
            this.cmbColorModel.TabIndex = 20;
            this.cmbColorModel.SelectedIndexChanged += new System.EventHandler(this.cmbColorModel_SelectedIndexChanged);
            // 
            // cmbStepType
            // 
            this.cmbStepType.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmbStepType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStepType.FormattingEnabled = true;
            this.cmbStepType.Items.AddRange(new object[] {
            "Stepped",
            "Continuous"});
            this.cmbStepType.Location = new System.Drawing.Point(97, 44);
            this.cmbStepType.Name = "cmbStepType";
            this.cmbStepType.Size = new System.Drawing.Size(135, 21);
            this.cmbStepType.TabIndex = 30;
            this.cmbStepType.SelectedIndexChanged += new System.EventHandler(this.cmbStepType_SelectedIndexChanged);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoScroll = true;
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 5;
            this.tableLayoutPanelSeries.SetColumnSpan(this.tableLayoutPanel2, 3);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 145F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this.tableLayoutPanel2.Controls.Add(this.cmdDelete2, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.chkFixed2, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.cmdInsert2, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.chkFixed1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmdDelete1, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmdColour1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.cmdColour2, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.cmdInsert1, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtData1, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtData2, 2, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 78);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.Padding = new System.Windows.Forms.Padding(0, 0, 22, 0);
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(356, 163);
            this.tableLayoutPanel2.TabIndex = 1010;
            // 
            // cmdDelete2
            // 
            this.cmdDelete2.Location = new System.Drawing.Point(307, 33);
            this.cmdDelete2.Name = "cmdDelete2";
            this.cmdDelete2.Size = new System.Drawing.Size(25, 23);
            this.cmdDelete2.TabIndex = 130;
            this.cmdDelete2.Tag = "1";
            this.cmdDelete2.Text = "x";
            this.cmdDelete2.UseVisualStyleBackColor = true;
            this.cmdDelete2.Click += new System.EventHandler(this.deleteRow);
            // 
            // chkFixed2
            // 
            this.chkFixed2.AutoSize = true;
            this.chkFixed2.Location = new System.Drawing.Point(4, 36);
            this.chkFixed2.Margin = new System.Windows.Forms.Padding(4, 6, 3, 3);
            this.chkFixed2.Name = "chkFixed2";
            this.chkFixed2.Size = new System.Drawing.Size(15, 14);
            this.chkFixed2.TabIndex = 90;
            this.chkFixed2.Tag = "1";
            this.chkFixed2.UseVisualStyleBackColor = true;
            this.chkFixed2.Visible = false;
            this.chkFixed2.CheckedChanged += new System.EventHandler(this.chkFixed_CheckedChanged);
            // 
            // cmdInsert2
            // 
            this.cmdInsert2.Location = new System.Drawing.Point(275, 33);
            this.cmdInsert2.Name = "cmdInsert2";
            this.cmdInsert2.Size = new System.Drawing.Size(25, 23);
            this.cmdInsert2.TabIndex = 120;
            this.cmdInsert2.Tag = "1";
            this.cmdInsert2.Text = "+";
            this.cmdInsert2.UseVisualStyleBackColor = true;
            this.cmdInsert2.Click += new System.EventHandler(this.insertRow);
            // 
            // chkFixed1
            // 
            this.chkFixed1.AutoSize = true;
            this.chkFixed1.Location = new System.Drawing.Point(4, 6);
            this.chkFixed1.Margin = new System.Windows.Forms.Padding(4, 6, 3, 3);
            this.chkFixed1.Name = "chkFixed1";
            this.chkFixed1.Size = new System.Drawing.Size(15, 14);
            this.chkFixed1.TabIndex = 40;
            this.chkFixed1.Tag = "0";
            this.chkFixed1.UseVisualStyleBackColor = true;
            this.chkFixed1.Visible = false;
            this.chkFixed1.CheckedChanged += new System.EventHandler(this.chkFixed_CheckedChanged);
            // 
            // cmdDelete1
            // 
            this.cmdDelete1.FlatAppearance.BorderSize = 0;
            this.cmdDelete1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdDelete1.Image = ((System.Drawing.Image)(resources.GetObject("cmdDelete1.Image")));
            this.cmdDelete1.Location = new System.Drawing.Point(311, 3);
            this.cmdDelete1.Margin = new System.Windows.Forms.Padding(7, 3, 3, 3);
            this.cmdDelete1.Name = "cmdDelete1";
            this.cmdDelete1.Size = new System.Drawing.Size(20, 20);
            this.cmdDelete1.TabIndex = 80;
            this.cmdDelete1.UseVisualStyleBackColor = true;
            this.cmdDelete1.Click += new System.EventHandler(this.deleteRow);
            // 
            // cmdColour1
            // 
            this.cmdColour1.CenterColor = System.Drawing.Color.Empty;
            this.cmdColour1.CustomChangeEvent = null;
            this.cmdColour1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdColour1.Location = new System.Drawing.Point(40, 3);
            this.cmdColour1.Margin = new System.Windows.Forms.Padding(9, 3, 3, 3);
            this.cmdColour1.Name = "cmdColour1";
            this.cmdColour1.Size = new System.Drawing.Size(68, 23);
            this.cmdColour1.TabIndex = 50;
            this.cmdColour1.UseVisualStyleBackColor = true;
            // 
            // cmdColour2
            // 
            this.cmdColour2.CenterColor = System.Drawing.Color.Empty;
            this.cmdColour2.CustomChangeEvent = null;
            this.cmdColour2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdColour2.Location = new System.Drawing.Point(40, 33);
            this.cmdColour2.Margin = new System.Windows.Forms.Padding(9, 3, 3, 3);
            this.cmdColour2.Name = "cmdColour2";
            this.cmdColour2.Size = new System.Drawing.Size(68, 23);
            this.cmdColour2.TabIndex = 100;
            this.cmdColour2.UseVisualStyleBackColor = true;
            // 
            // cmdInsert1
            // 
            this.cmdInsert1.FlatAppearance.BorderSize = 0;
            this.cmdInsert1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdInsert1.Image = ((System.Drawing.Image)(resources.GetObject("cmdInsert1.Image")));
            this.cmdInsert1.Location = new System.Drawing.Point(279, 3);
            this.cmdInsert1.Margin = new System.Windows.Forms.Padding(7, 3, 3, 3);
            this.cmdInsert1.Name = "cmdInsert1";
            this.cmdInsert1.Size = new System.Drawing.Size(20, 20);
            this.cmdInsert1.TabIndex = 70;
            this.cmdInsert1.Tag = "0";
            this.cmdInsert1.UseVisualStyleBackColor = true;
            this.cmdInsert1.Click += new System.EventHandler(this.insertRow);
            // 
            // txtData1
            // 
            this.txtData1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtData1.Location = new System.Drawing.Point(131, 4);
            this.txtData1.Margin = new System.Windows.Forms.Padding(4);
            this.txtData1.Name = "txtData1";
            this.txtData1.ShowButton = false;
            this.txtData1.Size = new System.Drawing.Size(137, 22);
            this.txtData1.TabIndex = 60;
            this.txtData1.Leave += new System.EventHandler(this.txtData1_Leave);
            // 
            // txtData2
            // 
            this.txtData2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtData2.Location = new System.Drawing.Point(131, 34);
            this.txtData2.Margin = new System.Windows.Forms.Padding(4);
            this.txtData2.Name = "txtData2";
            this.txtData2.ShowButton = false;
            this.txtData2.Size = new System.Drawing.Size(137, 22);
            this.txtData2.TabIndex = 110;
            // 
            // tabPageLegend
            // 
            this.tabPageLegend.Controls.Add(this.tabControlLegend);
            this.tabPageLegend.Location = new System.Drawing.Point(4, 25);
            this.tabPageLegend.Name = "tabPageLegend";
            this.tabPageLegend.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLegend.Size = new System.Drawing.Size(355, 241);
            this.tabPageLegend.TabIndex = 1;
            this.tabPageLegend.Text = "tabPage2";
            this.tabPageLegend.UseVisualStyleBackColor = true;
            // 
            // tabControlLegend
            // 
            this.tabControlLegend.Controls.Add(this.tabLocation);
            this.tabControlLegend.Controls.Add(this.tabBackdrop);
            this.tabControlLegend.Controls.Add(this.tabFont);
            this.tabControlLegend.Controls.Add(this.tabLabels);
            this.tabControlLegend.Location = new System.Drawing.Point(6, 11);
            this.tabControlLegend.Name = "tabControlLegend";
            this.tabControlLegend.SelectedIndex = 0;
            this.tabControlLegend.Size = new System.Drawing.Size(349, 228);
            this.tabControlLegend.TabIndex = 14;
            // 
            // tabLocation
            // 
            this.tabLocation.Controls.Add(this.radCustomLocation);
            this.tabLocation.Controls.Add(this.gbLocationCustom);
            this.tabLocation.Controls.Add(this.gbLocationPreset);
            this.tabLocation.Controls.Add(this.chkVisible);
            this.tabLocation.Location = new System.Drawing.Point(4, 22);
            this.tabLocation.Name = "tabLocation";
            this.tabLocation.Padding = new System.Windows.Forms.Padding(3);
            this.tabLocation.Size = new System.Drawing.Size(341, 202);
            this.tabLocation.TabIndex = 0;
            this.tabLocation.Text = "Location";
            this.tabLocation.UseVisualStyleBackColor = true;
            // 
            // radCustomLocation
            // 
            this.radCustomLocation.AutoSize = true;
            this.radCustomLocation.Location = new System.Drawing.Point(191, 19);
            this.radCustomLocation.Name = "radCustomLocation";
            this.radCustomLocation.Size = new System.Drawing.Size(100, 17);
            this.radCustomLocation.TabIndex = 390;
            this.radCustomLocation.TabStop = true;
            this.radCustomLocation.Text = "Custom location";
            this.radCustomLocation.UseVisualStyleBackColor = true;
            this.radCustomLocation.CheckedChanged += new System.EventHandler(this.radCustomLocation_CheckedChanged);
            // 
            // gbLocationCustom
            // 
            this.gbLocationCustom.Controls.Add(this.txtCustomWidth);
            this.gbLocationCustom.Controls.Add(this.txtCustomHeight);
            this.gbLocationCustom.Controls.Add(this.txtCustomLeft);
            this.gbLocationCustom.Controls.Add(this.txtCustomTop);
            this.gbLocationCustom.Controls.Add(this.lblWidth);
            this.gbLocationCustom.Controls.Add(this.lblHeight);
            this.gbLocationCustom.Controls.Add(this.lblLeft);
            this.gbLocationCustom.Controls.Add(this.lblTop);
            this.gbLocationCustom.Location = new System.Drawing.Point(191, 42);
            this.gbLocationCustom.Name = "gbLocationCustom";
            this.gbLocationCustom.Size = new System.Drawing.Size(143, 153);
            this.gbLocationCustom.TabIndex = 395;
            this.gbLocationCustom.TabStop = false;
            this.gbLocationCustom.Text = "Custom Location";
            // 
            // txtCustomWidth
            // 
            this.txtCustomWidth.Location = new System.Drawing.Point(79, 117);
            this.txtCustomWidth.Name = "txtCustomWidth";
            this.txtCustomWidth.Size = new System.Drawing.Size(58, 20);
            this.txtCustomWidth.TabIndex = 430;
            this.txtCustomWidth.Leave += new System.EventHandler(this.txtCustomWidth_Leave);
            // 
            // txtCustomHeight
            // 
            this.txtCustomHeight.Location = new System.Drawing.Point(79, 85);
            this.txtCustomHeight.Name = "txtCustomHeight";
            this.txtCustomHeight.Size = new System.Drawing.Size(58, 20);
            this.txtCustomHeight.TabIndex = 420;
            this.txtCustomHeight.Leave += new System.EventHandler(this.txtCustomHeight_Leave);
            // 
            // txtCustomLeft
            // 
            this.txtCustomLeft.Location = new System.Drawing.Point(79, 53);
            this.txtCustomLeft.Name = "txtCustomLeft";
            this.txtCustomLeft.Size = new System.Drawing.Size(58, 20);
            this.txtCustomLeft.TabIndex = 410;
            this.txtCustomLeft.Leave += new System.EventHandler(this.txtCustomLeft_Leave);
            // 
            // txtCustomTop
            // 
            this.txtCustomTop.Location = new System.Drawing.Point(79, 25);
            this.txtCustomTop.Name = "txtCustomTop";
            this.txtCustomTop.Size = new System.Drawing.Size(58, 20);
            this.txtCustomTop.TabIndex = 400;
            this.txtCustomTop.Leave += new System.EventHandler(this.txtCustomTop_Leave);
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.Location = new System.Drawing.Point(14, 117);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(38, 13);
            this.lblWidth.TabIndex = 425;
            this.lblWidth.Text = "Width:";
            // 
            // lblHeight
            // 
            this.lblHeight.AutoSize = true;
            this.lblHeight.Location = new System.Drawing.Point(13, 85);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.Size = new System.Drawing.Size(41, 13);
            this.lblHeight.TabIndex = 415;
            this.lblHeight.Text = "Height:";
            // 
            // lblLeft
            // 
            this.lblLeft.AutoSize = true;
            this.lblLeft.Location = new System.Drawing.Point(11, 56);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(28, 13);
            this.lblLeft.TabIndex = 405;
            this.lblLeft.Text = "Left:";
            // 
            // lblTop
            // 
            this.lblTop.AutoSize = true;
            this.lblTop.Location = new System.Drawing.Point(10, 28);
            this.lblTop.Name = "lblTop";
            this.lblTop.Size = new System.Drawing.Size(29, 13);
            this.lblTop.TabIndex = 398;
            this.lblTop.Text = "Top:";
            // 
            // gbLocationPreset
            // 
            this.gbLocationPreset.Controls.Add(this.radBottomRight);
            this.gbLocationPreset.Controls.Add(this.radBottomMid);
            this.gbLocationPreset.Controls.Add(this.radBottomLeft);
            this.gbLocationPreset.Controls.Add(this.radMidRight);
            this.gbLocationPreset.Controls.Add(this.radMidLeft);
            this.gbLocationPreset.Controls.Add(this.radTopRight);
            this.gbLocationPreset.Controls.Add(this.radTopMid);
            this.gbLocationPreset.Controls.Add(this.radTopLeft);
            this.gbLocationPreset.Location = new System.Drawing.Point(8, 42);
            this.gbLocationPreset.Name = "gbLocationPreset";
            this.gbLocationPreset.Size = new System.Drawing.Size(168, 153);
            this.gbLocationPreset.TabIndex = 305;
            this.gbLocationPreset.TabStop = false;
            this.gbLocationPreset.Text = "Location";
            // 
            // radBottomRight
            // 
            this.radBottomRight.AutoSize = true;
            this.radBottomRight.Location = new System.Drawing.Point(128, 117);
            this.radBottomRight.Name = "radBottomRight";
            this.radBottomRight.Size = new System.Drawing.Size(14, 13);
            this.radBottomRight.TabIndex = 380;
            this.radBottomRight.UseVisualStyleBackColor = true;
            this.radBottomRight.CheckedChanged += new System.EventHandler(this.radBottomRight_CheckedChanged);
            // 
            // radBottomMid
            // 
            this.radBottomMid.AutoSize = true;
            this.radBottomMid.Location = new System.Drawing.Point(79, 117);
            this.radBottomMid.Name = "radBottomMid";
            this.radBottomMid.Size = new System.Drawing.Size(14, 13);
            this.radBottomMid.TabIndex = 370;
            this.radBottomMid.UseVisualStyleBackColor = true;
            this.radBottomMid.CheckedChanged += new System.EventHandler(this.radBottomMid_CheckedChanged);
            // 
            // radBottomLeft
            // 
            this.radBottomLeft.AutoSize = true;
            this.radBottomLeft.Location = new System.Drawing.Point(29, 117);
            this.radBottomLeft.Name = "radBottomLeft";
            this.radBottomLeft.Size = new System.Drawing.Size(14, 13);
            this.radBottomLeft.TabIndex = 360;
            this.radBottomLeft.UseVisualStyleBackColor = true;
            this.radBottomLeft.CheckedChanged += new System.EventHandler(this.radBottomLeft_CheckedChanged);
            // 
            // radMidRight
            // 
            this.radMidRight.AutoSize = true;
            this.radMidRight.Location = new System.Drawing.Point(128, 73);
            this.radMidRight.Name = "radMidRight";
            this.radMidRight.Size = new System.Drawing.Size(14, 13);
            this.radMidRight.TabIndex = 350;
            this.radMidRight.UseVisualStyleBackColor = true;
            this.radMidRight.CheckedChanged += new System.EventHandler(this.radMidRight_CheckedChanged);
            // 
            // radMidLeft
            // 
            this.radMidLeft.AutoSize = true;
            this.radMidLeft.Location = new System.Drawing.Point(29, 73);
            this.radMidLeft.Name = "radMidLeft";
            this.radMidLeft.Size = new System.Drawing.Size(14, 13);
            this.radMidLeft.TabIndex = 340;
            this.radMidLeft.UseVisualStyleBackColor = true;
            this.radMidLeft.CheckedChanged += new System.EventHandler(this.radMidLeft_CheckedChanged);
            // 
            // radTopRight
            // 
            this.radTopRight.AutoSize = true;
            this.radTopRight.Location = new System.Drawing.Point(128, 28);
            this.radTopRight.Name = "radTopRight";
            this.radTopRight.Size = new System.Drawing.Size(14, 13);
            this.radTopRight.TabIndex = 330;
            this.radTopRight.UseVisualStyleBackColor = true;
            this.radTopRight.CheckedChanged += new System.EventHandler(this.radTopRight_CheckedChanged);
            // 
            // radTopMid
            // 
            this.radTopMid.AutoSize = true;
            this.radTopMid.Location = new System.Drawing.Point(79, 28);
            this.radTopMid.Name = "radTopMid";
            this.radTopMid.Size = new System.Drawing.Size(14, 13);
            this.radTopMid.TabIndex = 320;
            this.radTopMid.UseVisualStyleBackColor = true;
            this.radTopMid.CheckedChanged += new System.EventHandler(this.radTopMid_CheckedChanged);
            // 
            // radTopLeft
            // 
            this.radTopLeft.AutoSize = true;
            this.radTopLeft.Location = new System.Drawing.Point(29, 28);
            this.radTopLeft.Name = "radTopLeft";
            this.radTopLeft.Size = new System.Drawing.Size(14, 13);
            this.radTopLeft.TabIndex = 310;
            this.radTopLeft.UseVisualStyleBackColor = true;
            this.radTopLeft.CheckedChanged += new System.EventHandler(this.radTopLeft_CheckedChanged);
            // 
            // chkVisible
            // 
            this.chkVisible.AutoSize = true;
            this.chkVisible.Location = new System.Drawing.Point(8, 19);
            this.chkVisible.Name = "chkVisible";
            this.chkVisible.Size = new System.Drawing.Size(56, 17);
            this.chkVisible.TabIndex = 300;
            this.chkVisible.Text = "Visible";
            this.chkVisible.UseVisualStyleBackColor = true;
            this.chkVisible.CheckedChanged += new System.EventHandler(this.chkVisible_CheckedChanged);
            // 
            // tabBackdrop
            // 
            this.tabBackdrop.Controls.Add(this.gbFrame);
            this.tabBackdrop.Controls.Add(this.gbFill);
            this.tabBackdrop.Location = new System.Drawing.Point(4, 22);
            this.tabBackdrop.Name = "tabBackdrop";
            this.tabBackdrop.Padding = new System.Windows.Forms.Padding(3);
            this.tabBackdrop.Size = new System.Drawing.Size(341, 202);
            this.tabBackdrop.TabIndex = 1;
            this.tabBackdrop.Text = "Backdrop";
            this.tabBackdrop.UseVisualStyleBackColor = true;
            // 
            // gbFrame
            // 
            this.gbFrame.Controls.Add(this.txtFrameWidth);
            this.gbFrame.Controls.Add(this.cmdFrameColour);
            this.gbFrame.Controls.Add(this.cmbFrameStyle);
            this.gbFrame.Controls.Add(this.lblFrameWidth);
            this.gbFrame.Controls.Add(this.lblFrameColour);
            this.gbFrame.Controls.Add(this.lblFrameStyle);
            this.gbFrame.Location = new System.Drawing.Point(191, 7);
            this.gbFrame.Name = "gbFrame";
            this.gbFrame.Size = new System.Drawing.Size(143, 189);
            this.gbFrame.TabIndex = 505;
            this.gbFrame.TabStop = false;
            this.gbFrame.Text = "Frame";
            // 
            // txtFrameWidth
            // 
            this.txtFrameWidth.Location = new System.Drawing.Point(61, 91);
            this.txtFrameWidth.Name = "txtFrameWidth";
            this.txtFrameWidth.Size = new System.Drawing.Size(76, 20);
            this.txtFrameWidth.TabIndex = 530;
            this.txtFrameWidth.Leave += new System.EventHandler(this.txtFrameWidth_Leave);
            // 
            // cmdFrameColour
            // 
            this.cmdFrameColour.CenterColor = System.Drawing.Color.Black;
            this.cmdFrameColour.CustomChangeEvent = null;
            this.cmdFrameColour.Location = new System.Drawing.Point(61, 53);
            this.cmdFrameColour.Name = "cmdFrameColour";
            this.cmdFrameColour.Size = new System.Drawing.Size(76, 23);
            this.cmdFrameColour.TabIndex = 520;
            this.cmdFrameColour.UseVisualStyleBackColor = true;
            // 
            // cmbFrameStyle
            // 
            this.cmbFrameStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFrameStyle.FormattingEnabled = true;
            this.cmbFrameStyle.Items.AddRange(new object[] {
            "None",
            "Single Line",
            "Double Line",
            "Thick Inner",
            "Thick Outer"});
            this.cmbFrameStyle.Location = new System.Drawing.Point(61, 19);
            this.cmbFrameStyle.Name = "cmbFrameStyle";
            this.cmbFrameStyle.Size = new System.Drawing.Size(76, 21);
            this.cmbFrameStyle.TabIndex = 510;
            this.cmbFrameStyle.SelectedIndexChanged += new System.EventHandler(this.cmbFrameStyle_SelectedIndexChanged);
            // 
            // lblFrameWidth
            // 
            this.lblFrameWidth.AutoSize = true;
            this.lblFrameWidth.Location = new System.Drawing.Point(10, 91);
            this.lblFrameWidth.Name = "lblFrameWidth";
            this.lblFrameWidth.Size = new System.Drawing.Size(38, 13);
            this.lblFrameWidth.TabIndex = 525;
            this.lblFrameWidth.Text = "Width:";
            // 
            // lblFrameColour
            // 
            this.lblFrameColour.AutoSize = true;
            this.lblFrameColour.Location = new System.Drawing.Point(10, 53);
            this.lblFrameColour.Name = "lblFrameColour";
            this.lblFrameColour.Size = new System.Drawing.Size(40, 13);
            this.lblFrameColour.TabIndex = 515;
            this.lblFrameColour.Text = "Colour:";
            // 
            // lblFrameStyle
            // 
            this.lblFrameStyle.AutoSize = true;
            this.lblFrameStyle.Location = new System.Drawing.Point(10, 20);
            this.lblFrameStyle.Name = "lblFrameStyle";
            this.lblFrameStyle.Size = new System.Drawing.Size(33, 13);
            this.lblFrameStyle.TabIndex = 508;
            this.lblFrameStyle.Text = "Style:";
            // 
            // gbFill
            // 
            this.gbFill.Controls.Add(this.cmdFillToColour);
            this.gbFill.Controls.Add(this.cmdFillFromColour);
            this.gbFill.Controls.Add(this.lblFillTo);
            this.gbFill.Controls.Add(this.lblFillFrom);
            this.gbFill.Controls.Add(this.cmbBrush);
            this.gbFill.Controls.Add(this.cmbGradient);
            this.gbFill.Controls.Add(this.radBrush);
            this.gbFill.Controls.Add(this.radGradient);
            this.gbFill.Controls.Add(this.radNoFill);
            this.gbFill.Location = new System.Drawing.Point(7, 6);
            this.gbFill.Name = "gbFill";
            this.gbFill.Size = new System.Drawing.Size(177, 190);
            this.gbFill.TabIndex = 435;
            this.gbFill.TabStop = false;
            this.gbFill.Text = "Fill";
            this.gbFill.Enter += new System.EventHandler(this.gbFill_Enter);
            // 
            // cmdFillToColour
            // 
            this.cmdFillToColour.CenterColor = System.Drawing.Color.Black;
            this.cmdFillToColour.CustomChangeEvent = null;
            this.cmdFillToColour.Location = new System.Drawing.Point(103, 125);
            this.cmdFillToColour.Name = "cmdFillToColour";
            this.cmdFillToColour.Size = new System.Drawing.Size(68, 23);
            this.cmdFillToColour.TabIndex = 500;
            this.cmdFillToColour.UseVisualStyleBackColor = true;
            // 
            // cmdFillFromColour
            // 
            this.cmdFillFromColour.CenterColor = System.Drawing.Color.Black;
            this.cmdFillFromColour.CustomChangeEvent = null;
            this.cmdFillFromColour.Location = new System.Drawing.Point(103, 92);
            this.cmdFillFromColour.Name = "cmdFillFromColour";
            this.cmdFillFromColour.Size = new System.Drawing.Size(68, 23);
            this.cmdFillFromColour.TabIndex = 490;
            this.cmdFillFromColour.UseVisualStyleBackColor = true;
            // 
            // lblFillTo
            // 
            this.lblFillTo.AutoSize = true;
            this.lblFillTo.Location = new System.Drawing.Point(6, 125);
            this.lblFillTo.Name = "lblFillTo";
            this.lblFillTo.Size = new System.Drawing.Size(55, 13);
            this.lblFillTo.TabIndex = 495;
            this.lblFillTo.Text = "To colour:";
            // 
            // lblFillFrom
            // 
            this.lblFillFrom.AutoSize = true;
            this.lblFillFrom.Location = new System.Drawing.Point(6, 92);
            this.lblFillFrom.Name = "lblFillFrom";
            this.lblFillFrom.Size = new System.Drawing.Size(82, 13);
            this.lblFillFrom.TabIndex = 485;
            this.lblFillFrom.Text = "Fill/From colour:";
            // 
            // cmbBrush
            // 
            this.cmbBrush.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBrush.FormattingEnabled = true;
            this.cmbBrush.Location = new System.Drawing.Point(124, 13);
            this.cmbBrush.Name = "cmbBrush";
            this.cmbBrush.Size = new System.Drawing.Size(47, 21);
            this.cmbBrush.TabIndex = 480;
            this.cmbBrush.Visible = false;
            // 
            // cmbGradient
            // 
            this.cmbGradient.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGradient.FormattingEnabled = true;
            this.cmbGradient.Items.AddRange(new object[] {
            "Solid",
            "Horizontal",
            "Vertical",
            "Rectangle",
            "Oval"});
            this.cmbGradient.Location = new System.Drawing.Point(96, 44);
            this.cmbGradient.Name = "cmbGradient";
            this.cmbGradient.Size = new System.Drawing.Size(75, 21);
            this.cmbGradient.TabIndex = 460;
            this.cmbGradient.SelectedIndexChanged += new System.EventHandler(this.cmbGradient_SelectedIndexChanged);
            // 
            // radBrush
            // 
            this.radBrush.AutoSize = true;
            this.radBrush.Location = new System.Drawing.Point(80, 17);
            this.radBrush.Name = "radBrush";
            this.radBrush.Size = new System.Drawing.Size(52, 17);
            this.radBrush.TabIndex = 470;
            this.radBrush.Text = "Brush";
            this.radBrush.UseVisualStyleBackColor = true;
            this.radBrush.Visible = false;
            this.radBrush.CheckedChanged += new System.EventHandler(this.radBrush_CheckedChanged);
            // 
            // radGradient
            // 
            this.radGradient.AutoSize = true;
            this.radGradient.Location = new System.Drawing.Point(20, 44);
            this.radGradient.Name = "radGradient";
            this.radGradient.Size = new System.Drawing.Size(65, 17);
            this.radGradient.TabIndex = 450;
            this.radGradient.Text = "Gradient";
            this.radGradient.UseVisualStyleBackColor = true;
            this.radGradient.CheckedChanged += new System.EventHandler(this.radGradient_CheckedChanged);
            // 
            // radNoFill
            // 
            this.radNoFill.AutoSize = true;
            this.radNoFill.Checked = true;
            this.radNoFill.Location = new System.Drawing.Point(20, 20);
            this.radNoFill.Name = "radNoFill";
            this.radNoFill.Size = new System.Drawing.Size(54, 17);
            this.radNoFill.TabIndex = 440;
            this.radNoFill.TabStop = true;
            this.radNoFill.Text = "No Fill";
            this.radNoFill.UseVisualStyleBackColor = true;
            this.radNoFill.CheckedChanged += new System.EventHandler(this.radNoFill_CheckedChanged);
            // 
            // tabFont
            // 
            this.tabFont.Controls.Add(this.cmdFontColour);
            this.tabFont.Controls.Add(this.gbFontSample);
            this.tabFont.Controls.Add(this.lblColour);
            this.tabFont.Controls.Add(this.cmbFontSize);
            this.tabFont.Controls.Add(this.cmbFontStyle);
            this.tabFont.Controls.Add(this.cmbFont);
            this.tabFont.Controls.Add(this.lblFontSize);
            this.tabFont.Controls.Add(this.lblFontStyle);
            this.tabFont.Controls.Add(this.lblFont);
            this.tabFont.Location = new System.Drawing.Point(4, 22);
            this.tabFont.Name = "tabFont";
            this.tabFont.Size = new System.Drawing.Size(341, 202);
            this.tabFont.TabIndex = 2;
            this.tabFont.Text = "Font";
            this.tabFont.UseVisualStyleBackColor = true;
            // 
            // cmdFontColour
            // 
            this.cmdFontColour.CenterColor = System.Drawing.Color.Black;
            this.cmdFontColour.CustomChangeEvent = null;
            this.cmdFontColour.Location = new System.Drawing.Point(13, 93);
            this.cmdFontColour.Name = "cmdFontColour";
            this.cmdFontColour.Size = new System.Drawing.Size(75, 23);
            this.cmdFontColour.TabIndex = 570;
            this.cmdFontColour.UseVisualStyleBackColor = true;
            // 
            // gbFontSample
            // 
            this.gbFontSample.Controls.Add(this.panelFontSample);
            this.gbFontSample.Location = new System.Drawing.Point(122, 93);
            this.gbFontSample.Margin = new System.Windows.Forms.Padding(5);
            this.gbFontSample.Name = "gbFontSample";
            this.gbFontSample.Padding = new System.Windows.Forms.Padding(5);
            this.gbFontSample.Size = new System.Drawing.Size(200, 94);
            this.gbFontSample.TabIndex = 580;
            this.gbFontSample.TabStop = false;
            this.gbFontSample.Text = "Sample";
            // 
            // panelFontSample
            // 
            this.panelFontSample.Controls.Add(this.lblFontSample);
            this.panelFontSample.Location = new System.Drawing.Point(8, 12);
            this.panelFontSample.Name = "panelFontSample";
            this.panelFontSample.Size = new System.Drawing.Size(184, 74);
            this.panelFontSample.TabIndex = 591;
            // 
            // lblFontSample
            // 
            this.lblFontSample.AutoSize = true;
            this.lblFontSample.Location = new System.Drawing.Point(19, 29);
            this.lblFontSample.Margin = new System.Windows.Forms.Padding(0);
            this.lblFontSample.Name = "lblFontSample";
            this.lblFontSample.Size = new System.Drawing.Size(57, 13);
            this.lblFontSample.TabIndex = 590;
            this.lblFontSample.Text = "AaBbYyZz";
            // 
            // lblColour
            // 
            this.lblColour.AutoSize = true;
            this.lblColour.Location = new System.Drawing.Point(10, 77);
            this.lblColour.Name = "lblColour";
            this.lblColour.Size = new System.Drawing.Size(40, 13);
            this.lblColour.TabIndex = 565;
            this.lblColour.Text = "Colour:";
            // 
            // cmbFontSize
            // 
            this.cmbFontSize.FormattingEnabled = true;
            this.cmbFontSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48"});
            this.cmbFontSize.Location = new System.Drawing.Point(237, 37);
            this.cmbFontSize.Name = "cmbFontSize";
            this.cmbFontSize.Size = new System.Drawing.Size(81, 21);
            this.cmbFontSize.TabIndex = 560;
            this.cmbFontSize.SelectedIndexChanged += new System.EventHandler(this.cmbFontSize_SelectedIndexChanged);
            this.cmbFontSize.Leave += new System.EventHandler(this.cmbFontSize_Leave);
            // 
            // cmbFontStyle
            // 
            this.cmbFontStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontStyle.FormattingEnabled = true;
            this.cmbFontStyle.Items.AddRange(new object[] {
            "Regular",
            "Bold",
            "Italic",
            "Bold Italic"});
            this.cmbFontStyle.Location = new System.Drawing.Point(122, 37);
            this.cmbFontStyle.Name = "cmbFontStyle";
            this.cmbFontStyle.Size = new System.Drawing.Size(90, 21);
            this.cmbFontStyle.TabIndex = 550;
            this.cmbFontStyle.SelectedIndexChanged += new System.EventHandler(this.cmbFontStyle_SelectedIndexChanged);
            // 
            // cmbFont
            // 
            this.cmbFont.FormattingEnabled = true;
            this.cmbFont.Location = new System.Drawing.Point(13, 37);
            this.cmbFont.Name = "cmbFont";
            this.cmbFont.Size = new System.Drawing.Size(87, 21);
            this.cmbFont.TabIndex = 540;
            this.cmbFont.SelectedIndexChanged += new System.EventHandler(this.cmbFont_SelectedIndexChanged);
            this.cmbFont.Leave += new System.EventHandler(this.cmbFont_Leave);
            // 
            // lblFontSize
            // 
            this.lblFontSize.AutoSize = true;
            this.lblFontSize.Location = new System.Drawing.Point(234, 21);
            this.lblFontSize.Name = "lblFontSize";
            this.lblFontSize.Size = new System.Drawing.Size(52, 13);
            this.lblFontSize.TabIndex = 555;
            this.lblFontSize.Text = "Font size:";
            // 
            // lblFontStyle
            // 
            this.lblFontStyle.AutoSize = true;
            this.lblFontStyle.Location = new System.Drawing.Point(119, 21);
            this.lblFontStyle.Name = "lblFontStyle";
            this.lblFontStyle.Size = new System.Drawing.Size(55, 13);
            this.lblFontStyle.TabIndex = 545;
            this.lblFontStyle.Text = "Font style:";
            // 
            // lblFont
            // 
            this.lblFont.AutoSize = true;
            this.lblFont.Location = new System.Drawing.Point(10, 21);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(31, 13);
            this.lblFont.TabIndex = 535;
            this.lblFont.Text = "Font:";
            // 
            // tabLabels
            // 
            this.tabLabels.Controls.Add(this.panel2);
            this.tabLabels.Controls.Add(this.tableLabels);
            this.tabLabels.Location = new System.Drawing.Point(4, 22);
            this.tabLabels.Name = "tabLabels";
            this.tabLabels.Size = new System.Drawing.Size(341, 202);
            this.tabLabels.TabIndex = 3;
            this.tabLabels.Text = "Labels";
            this.tabLabels.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblDecimalPlaces);
            this.panel2.Controls.Add(this.nud_DecimalPlaces);
            this.panel2.Location = new System.Drawing.Point(195, 174);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(144, 25);
            this.panel2.TabIndex = 3;
            // 
            // lblDecimalPlaces
            // 
            this.lblDecimalPlaces.AutoSize = true;
            this.lblDecimalPlaces.Location = new System.Drawing.Point(3, 4);
            this.lblDecimalPlaces.Name = "lblDecimalPlaces";
            this.lblDecimalPlaces.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblDecimalPlaces.Size = new System.Drawing.Size(82, 16);
            this.lblDecimalPlaces.TabIndex = 1;
            this.lblDecimalPlaces.Text = "&Decimal places:";
            // 
            // nud_DecimalPlaces
            // 
            this.nud_DecimalPlaces.Location = new System.Drawing.Point(91, 5);
            this.nud_DecimalPlaces.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nud_DecimalPlaces.Name = "nud_DecimalPlaces";
            this.nud_DecimalPlaces.Size = new System.Drawing.Size(45, 20);
            this.nud_DecimalPlaces.TabIndex = 2;
            this.nud_DecimalPlaces.ValueChanged += new System.EventHandler(this.nud_DecimalPlaces_ValueChanged);
            // 
            // tableLabels
            // 
            this.tableLabels.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLabels.ColumnCount = 2;
            this.tableLabels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLabels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLabels.Location = new System.Drawing.Point(0, 0);
            this.tableLabels.Name = "tableLabels";
            this.tableLabels.RowCount = 2;
            this.tableLabels.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLabels.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLabels.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLabels.Size = new System.Drawing.Size(341, 168);
            this.tableLabels.TabIndex = 0;
            // 
            // frmFill_Series
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 283);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.tabControlTopLevel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 309);
            this.Name = "frmFill_Series";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Shading and Legend";
            this.Load += new System.EventHandler(this.frmFill_Series_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFill_Series_FormClosing);
            this.Resize += new System.EventHandler(this.frmFill_Series_Resize);
            this.panel1.ResumeLayout(false);
            this.tabControlTopLevel.ResumeLayout(false);
            this.tabPageSeries.ResumeLayout(false);
            this.tabPageSeries.PerformLayout();
            this.tableLayoutPanelSeries.ResumeLayout(false);
            this.tableLayoutPanelSeries.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tabPageLegend.ResumeLayout(false);
            this.tabControlLegend.ResumeLayout(false);
            this.tabLocation.ResumeLayout(false);
            this.tabLocation.PerformLayout();
            this.gbLocationCustom.ResumeLayout(false);
            this.gbLocationCustom.PerformLayout();
            this.gbLocationPreset.ResumeLayout(false);
            this.gbLocationPreset.PerformLayout();
            this.tabBackdrop.ResumeLayout(false);
            this.gbFrame.ResumeLayout(false);
            this.gbFrame.PerformLayout();
            this.gbFill.ResumeLayout(false);
            this.gbFill.PerformLayout();
            this.tabFont.ResumeLayout(false);
            this.tabFont.PerformLayout();
            this.gbFontSample.ResumeLayout(false);
            this.panelFontSample.ResumeLayout(false);
            this.panelFontSample.PerformLayout();
            this.tabLabels.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DecimalPlaces)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelSeries;
        private System.Windows.Forms.Button cmdDelete1;
        private System.Windows.Forms.Button cmdInsert1;
        private System.Windows.Forms.CheckBox chkFixed1;
        private System.Windows.Forms.Label lblColorModel;
        private System.Windows.Forms.ComboBox cmbColorModel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbStepType;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.TabPage tabPageSeries;
        private System.Windows.Forms.TabPage tabPageLegend;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdApply;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.TabControl tabControlTopLevel;
        private System.Windows.Forms.TabControl tabControlLegend;
        private System.Windows.Forms.TabPage tabLocation;
        private System.Windows.Forms.GroupBox gbLocationCustom;
        private System.Windows.Forms.TextBox txtCustomWidth;
        private System.Windows.Forms.TextBox txtCustomHeight;
        private System.Windows.Forms.TextBox txtCustomLeft;
        private System.Windows.Forms.TextBox txtCustomTop;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Label lblLeft;
        private System.Windows.Forms.Label lblTop;
        private System.Windows.Forms.GroupBox gbLocationPreset;
        private System.Windows.Forms.RadioButton radBottomRight;
        private System.Windows.Forms.RadioButton radBottomMid;
        private System.Windows.Forms.RadioButton radBottomLeft;
        private System.Windows.Forms.RadioButton radMidRight;
        private System.Windows.Forms.RadioButton radMidLeft;
        private System.Windows.Forms.RadioButton radTopRight;
        private System.Windows.Forms.RadioButton radTopMid;
        private System.Windows.Forms.RadioButton radTopLeft;
        private System.Windows.Forms.CheckBox chkVisible;
        private System.Windows.Forms.TabPage tabBackdrop;
        private System.Windows.Forms.GroupBox gbFrame;
        private ColorButton cmdFrameColour;
        private System.Windows.Forms.ComboBox cmbFrameStyle;
        private System.Windows.Forms.Label lblFrameWidth;
        private System.Windows.Forms.Label lblFrameColour;
        private System.Windows.Forms.Label lblFrameStyle;
        private System.Windows.Forms.GroupBox gbFill;
        private System.Windows.Forms.ComboBox cmbBrush;
        private System.Windows.Forms.ComboBox cmbGradient;
        private System.Windows.Forms.RadioButton radBrush;
        private System.Windows.Forms.RadioButton radGradient;
        private System.Windows.Forms.RadioButton radNoFill;
        private System.Windows.Forms.TabPage tabFont;
        private ColorButton cmdFontColour;
        private System.Windows.Forms.GroupBox gbFontSample;
        private System.Windows.Forms.Label lblFontSample;
        private System.Windows.Forms.Label lblColour;
        private System.Windows.Forms.ComboBox cmbFontSize;
        private System.Windows.Forms.ComboBox cmbFontStyle;
        private System.Windows.Forms.ComboBox cmbFont;
        private System.Windows.Forms.Label lblFontSize;
        private System.Windows.Forms.Label lblFontStyle;
        private System.Windows.Forms.Label lblFont;
        private System.Windows.Forms.CheckBox chkFixed2;
        private System.Windows.Forms.Button cmdDelete2;
        private System.Windows.Forms.Button cmdInsert2;
        private ColorButton cmdColour1;
        private ColorButton cmdColour2;
        private System.Windows.Forms.RadioButton radCustomLocation;
        private ColorButton cmdFillToColour;
        private ColorButton cmdFillFromColour;
        private System.Windows.Forms.Label lblFillTo;
        private System.Windows.Forms.Label lblFillFrom;
        private System.Windows.Forms.TabPage tabLabels;
        private System.Windows.Forms.TableLayoutPanel tableLabels;
        private System.Windows.Forms.TextBox txtFrameWidth;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panelFontSample;
        private insertTextbox txtData1;
        private insertTextbox txtData2;
        private System.Windows.Forms.Button helpBtn;
        private System.Windows.Forms.NumericUpDown nud_DecimalPlaces;
        private System.Windows.Forms.Label lblDecimalPlaces;
        private System.Windows.Forms.Panel panel2;
    }
}
