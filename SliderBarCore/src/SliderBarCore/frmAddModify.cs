/*
 * Builds and holds a nine-step wizard form for defining a slider control: a question list, an
 * optional template loader, a table of points, bar, scale-marker and slider-button image settings,
 * scale properties, code-label settings and a summary. InitializeComponent creates the controls it
 * lays out, puts each step in a group box on its own tab page, sets ranges and defaults on the
 * numeric and list controls, and wires their events to handlers of this form. Back, Help, Cancel,
 * Save As, Next and Finish sit on the form itself, below the tab control. The constructor creates
 * the file helpers first, then the controls, and only then, when opened from the main form, loads
 * the question list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Web.UI.WebControls;
using System.Windows.Forms;

namespace SliderBarCore
{
    public partial class frmAddModify : Form
    {
        /// <summary>
        /// Builds the wizard; each step is a tab page, with Back and Next outside the tab control.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAddModify));
            this.tab1 = new System.Windows.Forms.TabControl();
            this.tpQuestion = new System.Windows.Forms.TabPage();
            this.gbQuestion = new System.Windows.Forms.GroupBox();
            this.lstQus = new System.Windows.Forms.ListBox();
            this.cmbQuestion = new System.Windows.Forms.ComboBox();
            this.tpLoadStyle = new System.Windows.Forms.TabPage();
            this.gpLoadStyle = new System.Windows.Forms.GroupBox();
            this.lblLoadStyle3 = new System.Windows.Forms.Label();
            this.lblLoadStyle2 = new System.Windows.Forms.Label();
            this.lblLoadStyle1 = new System.Windows.Forms.Label();
            this.cmdLoadStyle = new System.Windows.Forms.Button();
            this.txtLoadStyle = new System.Windows.Forms.TextBox();
            this.tpCodes = new System.Windows.Forms.TabPage();
            this.gbCodes = new System.Windows.Forms.GroupBox();
            this.tableCodesContainer = new System.Windows.Forms.TableLayoutPanel();
            this.lblPointLabels = new System.Windows.Forms.Label();
            this.tableCodes = new System.Windows.Forms.TableLayoutPanel();
            this.txtPointLabel1 = new System.Windows.Forms.TextBox();
            this.pboxPoint1 = new System.Windows.Forms.PictureBox();
            this.cmdPointImageBrowse1 = new System.Windows.Forms.Button();
            this.cmdPointInsert1 = new System.Windows.Forms.Button();
            this.cmdPointDelete1 = new System.Windows.Forms.Button();
            this.cmbSnapLabel1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel_DividerLine = new System.Windows.Forms.Panel();
            this.lblPointImage = new System.Windows.Forms.Label();
            this.cmdCopyPointsToCodes = new System.Windows.Forms.Button();
            this.tpBarImage = new System.Windows.Forms.TabPage();
            this.gbBarImage = new System.Windows.Forms.GroupBox();
            this.lblBarColourise = new System.Windows.Forms.Label();
            this.nud_BarVoffset = new System.Windows.Forms.NumericUpDown();
            this.nud_BarHoffset = new System.Windows.Forms.NumericUpDown();
            this.nud_BarHeight = new System.Windows.Forms.NumericUpDown();
            this.nud_BarWidth = new System.Windows.Forms.NumericUpDown();
            this.chkShowCodeLabels2 = new System.Windows.Forms.CheckBox();
            this.txtBarAltText = new System.Windows.Forms.TextBox();
            this.lblBarAltText = new System.Windows.Forms.Label();
            this.lblBarVoffset = new System.Windows.Forms.Label();
            this.lblBarHoffset = new System.Windows.Forms.Label();
            this.lblBarHeight = new System.Windows.Forms.Label();
            this.lblBarWidth = new System.Windows.Forms.Label();
            this.cmdBar = new System.Windows.Forms.Button();
            this.txtBar = new System.Windows.Forms.TextBox();
            this.tpTicks = new System.Windows.Forms.TabPage();
            this.gbTicks = new System.Windows.Forms.GroupBox();
            this.chkExcludeEndTicks = new System.Windows.Forms.CheckBox();
            this.nud_numTicks = new System.Windows.Forms.NumericUpDown();
            this.lblNumTicks = new System.Windows.Forms.Label();
            this.nud_TicksPerpendPosition = new System.Windows.Forms.NumericUpDown();
            this.lblTicksPerpendPosition = new System.Windows.Forms.Label();
            this.nud_TicksEnd = new System.Windows.Forms.NumericUpDown();
            this.lblTicksEnd = new System.Windows.Forms.Label();
            this.nud_TicksStart = new System.Windows.Forms.NumericUpDown();
            this.lblTicksStart = new System.Windows.Forms.Label();
            this.txtTickImage = new System.Windows.Forms.TextBox();
            this.cmdTicks = new System.Windows.Forms.Button();
            this.tpButtonImage = new System.Windows.Forms.TabPage();
            this.gbSlider = new System.Windows.Forms.GroupBox();
            this.lblButtonColourise = new System.Windows.Forms.Label();
            this.nud_ButtonHeight = new System.Windows.Forms.NumericUpDown();
            this.nud_ButtonWidth = new System.Windows.Forms.NumericUpDown();
            this.nud_ButtonHoffset = new System.Windows.Forms.NumericUpDown();
            this.nud_ButtonVoffset = new System.Windows.Forms.NumericUpDown();
            this.optStretch = new System.Windows.Forms.RadioButton();
            this.optMove = new System.Windows.Forms.RadioButton();
            this.txtButtonAltText = new System.Windows.Forms.TextBox();
            this.lblButtonAltText = new System.Windows.Forms.Label();
            this.lblButtonVoffset = new System.Windows.Forms.Label();
            this.lblButtonHoffset = new System.Windows.Forms.Label();
            this.lblButtonHeight = new System.Windows.Forms.Label();
            this.lblButtonWidth = new System.Windows.Forms.Label();
            this.cmdButton = new System.Windows.Forms.Button();
            this.txtButton = new System.Windows.Forms.TextBox();
            this.tpScale = new System.Windows.Forms.TabPage();
            this.gbScaleProperties = new System.Windows.Forms.GroupBox();
            this.nud_NumPoints = new System.Windows.Forms.NumericUpDown();
            this.nud_MercuryBaseOffset = new System.Windows.Forms.NumericUpDown();
            this.nud_ScaleEndOffset = new System.Windows.Forms.NumericUpDown();
            this.nud_ScaleStartOffset = new System.Windows.Forms.NumericUpDown();
            this.spinBaseOffset = new System.Windows.Forms.NumericUpDown();
            this.lblMercuryBaseOffset = new System.Windows.Forms.Label();
            this.lblScaleEndOffset = new System.Windows.Forms.Label();
            this.cmbDefaultButtonPos = new System.Windows.Forms.ComboBox();
            this.lblDefaultButtonPos = new System.Windows.Forms.Label();
            this.lblScaleStartOffset = new System.Windows.Forms.Label();
            this.txtNumPoints = new System.Windows.Forms.TextBox();
            this.lblNumPoints = new System.Windows.Forms.Label();
            this.chkUseStops = new System.Windows.Forms.CheckBox();
            this.tpCodeLabels = new System.Windows.Forms.TabPage();
            this.gbCodeLabels = new System.Windows.Forms.GroupBox();
            this.nud_DecimalPlaces = new System.Windows.Forms.NumericUpDown();
            this.nud_CodeLabelTab = new System.Windows.Forms.NumericUpDown();
            this.nud_CodeLabelBoxHeight = new System.Windows.Forms.NumericUpDown();
            this.nud_CodeLabelBoxWidth = new System.Windows.Forms.NumericUpDown();
            this.cmbCodeBoxAlign = new System.Windows.Forms.ComboBox();
            this.lblCodeBoxAlign = new System.Windows.Forms.Label();
            this.lblCodeLabelBoxHeight = new System.Windows.Forms.Label();
            this.lblCodeLabelBoxWidth = new System.Windows.Forms.Label();
            this.lblCodeValues = new System.Windows.Forms.Label();
            this.lblDecimalPlaces = new System.Windows.Forms.Label();
            this.txtMax = new System.Windows.Forms.TextBox();
            this.lblMax = new System.Windows.Forms.Label();
            this.txtMin = new System.Windows.Forms.TextBox();
            this.lblMin = new System.Windows.Forms.Label();
            this.cmbCodeDirection = new System.Windows.Forms.ComboBox();
            this.lblCodeDirection = new System.Windows.Forms.Label();
            this.chkShowCodeLabels = new System.Windows.Forms.CheckBox();
            this.lblPercentSign = new System.Windows.Forms.Label();
            this.cmbPositionCodeLabels = new System.Windows.Forms.ComboBox();
            this.lblPositionCodeLabels = new System.Windows.Forms.Label();
            this.lblCodeLabelTab = new System.Windows.Forms.Label();
            this.tpFinish = new System.Windows.Forms.TabPage();
            this.gbSummary = new System.Windows.Forms.GroupBox();
            this.lblSummary = new System.Windows.Forms.Label();
            this.picBox1 = new System.Windows.Forms.PictureBox();
            this.cmdBack = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.cmdFinish = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdNext = new System.Windows.Forms.Button();
            this.cmdPreview = new System.Windows.Forms.Button();
            this.cmdSave = new System.Windows.Forms.Button();
            this.colorButton_Bar = new SliderBarCore.ColorButton();
            this.colorButton_Button = new SliderBarCore.ColorButton();
            this.tab1.SuspendLayout();
            this.tpQuestion.SuspendLayout();
            this.gbQuestion.SuspendLayout();
            this.tpLoadStyle.SuspendLayout();
            this.gpLoadStyle.SuspendLayout();
            this.tpCodes.SuspendLayout();
            this.gbCodes.SuspendLayout();
            this.tableCodesContainer.SuspendLayout();
            this.tableCodes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxPoint1)).BeginInit();
            this.tpBarImage.SuspendLayout();
            this.gbBarImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_BarVoffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_BarHoffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_BarHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_BarWidth)).BeginInit();
            this.tpTicks.SuspendLayout();
            this.gbTicks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_numTicks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_TicksPerpendPosition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_TicksEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_TicksStart)).BeginInit();
            this.tpButtonImage.SuspendLayout();
            this.gbSlider.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ButtonHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ButtonWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ButtonHoffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ButtonVoffset)).BeginInit();
            this.tpScale.SuspendLayout();
            this.gbScaleProperties.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_NumPoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_MercuryBaseOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ScaleEndOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ScaleStartOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinBaseOffset)).BeginInit();
            this.tpCodeLabels.SuspendLayout();
            this.gbCodeLabels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DecimalPlaces)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_CodeLabelTab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_CodeLabelBoxHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_CodeLabelBoxWidth)).BeginInit();
            this.tpFinish.SuspendLayout();
            this.gbSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tab1.Controls.Add(this.tpQuestion);
            this.tab1.Controls.Add(this.tpLoadStyle);
            this.tab1.Controls.Add(this.tpCodes);
            this.tab1.Controls.Add(this.tpBarImage);
            this.tab1.Controls.Add(this.tpTicks);
            this.tab1.Controls.Add(this.tpButtonImage);
            this.tab1.Controls.Add(this.tpScale);
            this.tab1.Controls.Add(this.tpCodeLabels);
            this.tab1.Controls.Add(this.tpFinish);
            this.tab1.Location = new System.Drawing.Point(-19, -24);
            this.tab1.Name = "tab1";
            this.tab1.SelectedIndex = 0;
            this.tab1.Size = new System.Drawing.Size(475, 256);
            this.tab1.TabIndex = 0;
            this.tab1.SelectedIndexChanged += new System.EventHandler(this.tab1_SelectedIndexChanged);
            // 
            // tpQuestion
            // 
            this.tpQuestion.Controls.Add(this.gbQuestion);
            this.tpQuestion.Location = new System.Drawing.Point(4, 25);
            this.tpQuestion.Name = "tpQuestion";
            this.tpQuestion.Size = new System.Drawing.Size(467, 227);
            this.tpQuestion.TabIndex = 0;
            this.tpQuestion.Text = "tabPage1";
            this.tpQuestion.UseVisualStyleBackColor = true;
            // 
            // gbQuestion
            // 
            this.gbQuestion.Controls.Add(this.lstQus);
            this.gbQuestion.Controls.Add(this.cmbQuestion);
            this.gbQuestion.Location = new System.Drawing.Point(24, 8);
            this.gbQuestion.Name = "gbQuestion";
            this.gbQuestion.Size = new System.Drawing.Size(432, 216);
            this.gbQuestion.TabIndex = 0;
            this.gbQuestion.TabStop = false;
            this.gbQuestion.Text = "Select &question(s)";
            // 
            // lstQus
            // 
            this.lstQus.Location = new System.Drawing.Point(16, 20);
            this.lstQus.Name = "lstQus";
            this.lstQus.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lstQus.Size = new System.Drawing.Size(400, 186);
            this.lstQus.TabIndex = 4;
            this.lstQus.SelectedIndexChanged += new System.EventHandler(this.lstQus_SelectedIndexChanged);
            // 
            // cmbQuestion
            // 
            this.cmbQuestion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbQuestion.Location = new System.Drawing.Point(24, 120);
            this.cmbQuestion.Name = "cmbQuestion";
            this.cmbQuestion.Size = new System.Drawing.Size(296, 21);
            this.cmbQuestion.TabIndex = 3;
            this.cmbQuestion.Visible = false;
            this.cmbQuestion.SelectedIndexChanged += new System.EventHandler(this.cmbQuestion_SelectedIndexChanged);
            // 
            // tpLoadStyle
            // 
            this.tpLoadStyle.Controls.Add(this.gpLoadStyle);
            this.tpLoadStyle.Location = new System.Drawing.Point(4, 25);
            this.tpLoadStyle.Name = "tpLoadStyle";
            this.tpLoadStyle.Size = new System.Drawing.Size(467, 227);
            this.tpLoadStyle.TabIndex = 6;
            this.tpLoadStyle.Text = "Load template";
            this.tpLoadStyle.UseVisualStyleBackColor = true;
            // 
            // gpLoadStyle
            // 
            this.gpLoadStyle.Controls.Add(this.lblLoadStyle3);
            this.gpLoadStyle.Controls.Add(this.lblLoadStyle2);
            this.gpLoadStyle.Controls.Add(this.lblLoadStyle1);
            this.gpLoadStyle.Controls.Add(this.cmdLoadStyle);
            this.gpLoadStyle.Controls.Add(this.txtLoadStyle);
            this.gpLoadStyle.Location = new System.Drawing.Point(24, 8);
            this.gpLoadStyle.Name = "gpLoadStyle";
            this.gpLoadStyle.Size = new System.Drawing.Size(432, 216);
            this.gpLoadStyle.TabIndex = 0;
            this.gpLoadStyle.TabStop = false;
            this.gpLoadStyle.Text = "Load template (optional)";
            // 
            // lblLoadStyle3
            // 
            this.lblLoadStyle3.AutoSize = true;
            this.lblLoadStyle3.Enabled = false;
            this.lblLoadStyle3.Location = new System.Drawing.Point(16, 128);
            this.lblLoadStyle3.Name = "lblLoadStyle3";
            this.lblLoadStyle3.Size = new System.Drawing.Size(313, 13);
            this.lblLoadStyle3.TabIndex = 4;
            this.lblLoadStyle3.Text = "Click Next if you would like to view or change the loaded settings";
            // 
            // lblLoadStyle2
            // 
            this.lblLoadStyle2.AutoSize = true;
            this.lblLoadStyle2.Enabled = false;
            this.lblLoadStyle2.Location = new System.Drawing.Point(16, 104);
            this.lblLoadStyle2.Name = "lblLoadStyle2";
            this.lblLoadStyle2.Size = new System.Drawing.Size(264, 13);
            this.lblLoadStyle2.TabIndex = 3;
            this.lblLoadStyle2.Text = "Click Finish to save your changes and close this dialog";
            // 
            // lblLoadStyle1
            // 
            this.lblLoadStyle1.Location = new System.Drawing.Point(16, 24);
            this.lblLoadStyle1.Name = "lblLoadStyle1";
            this.lblLoadStyle1.Size = new System.Drawing.Size(296, 24);
            this.lblLoadStyle1.TabIndex = 2;
            this.lblLoadStyle1.Text = "To load a predefined template click Browse below...";
            // 
            // cmdLoadStyle
            // 
            this.cmdLoadStyle.Location = new System.Drawing.Point(400, 48);
            this.cmdLoadStyle.Name = "cmdLoadStyle";
            this.cmdLoadStyle.Size = new System.Drawing.Size(24, 24);
            this.cmdLoadStyle.TabIndex = 1;
            this.cmdLoadStyle.Text = "...";
            this.cmdLoadStyle.Click += new System.EventHandler(this.cmdLoadStyle_Click);
            // 
            // txtLoadStyle
            // 
            this.txtLoadStyle.Location = new System.Drawing.Point(16, 48);
            this.txtLoadStyle.Name = "txtLoadStyle";
            this.txtLoadStyle.Size = new System.Drawing.Size(384, 20);
            this.txtLoadStyle.TabIndex = 0;
            this.txtLoadStyle.TextChanged += new System.EventHandler(this.txtLoadStyle_TextChanged);
            this.txtLoadStyle.Leave += new System.EventHandler(this.txtLoadStyle_Leave);
            this.txtLoadStyle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLoadStyle_KeyPress);
            // 
            // tpCodes
            // 
            this.tpCodes.Controls.Add(this.gbCodes);
            this.tpCodes.Location = new System.Drawing.Point(4, 25);
            this.tpCodes.Name = "tpCodes";
            this.tpCodes.Size = new System.Drawing.Size(467, 227);
            this.tpCodes.TabIndex = 7;
            this.tpCodes.Text = "Points";
            this.tpCodes.UseVisualStyleBackColor = true;
            // 
            // gbCodes
            // 
            this.gbCodes.Controls.Add(this.tableCodesContainer);
            this.gbCodes.Location = new System.Drawing.Point(24, 8);
            this.gbCodes.Name = "gbCodes";
            this.gbCodes.Size = new System.Drawing.Size(432, 216);
            this.gbCodes.TabIndex = 0;
            this.gbCodes.TabStop = false;
            this.gbCodes.Text = "Points on slider";
            // 
            // tableCodesContainer
            // 
            this.tableCodesContainer.ColumnCount = 3;
            this.tableCodesContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableCodesContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55.43478F));
            this.tableCodesContainer.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.56522F));
            this.tableCodesContainer.Controls.Add(this.lblPointLabels, 1, 0);
            this.tableCodesContainer.Controls.Add(this.tableCodes, 1, 2);
            this.tableCodesContainer.Controls.Add(this.label1, 0, 0);
            this.tableCodesContainer.Controls.Add(this.panel_DividerLine, 0, 1);
            this.tableCodesContainer.Controls.Add(this.lblPointImage, 2, 0);
            this.tableCodesContainer.Controls.Add(this.cmdCopyPointsToCodes, 2, 4);
            this.tableCodesContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableCodesContainer.Location = new System.Drawing.Point(3, 16);
            this.tableCodesContainer.Margin = new System.Windows.Forms.Padding(0);
            this.tableCodesContainer.Name = "tableCodesContainer";
            this.tableCodesContainer.RowCount = 5;
            this.tableCodesContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableCodesContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableCodesContainer.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableCodesContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 131F));
            this.tableCodesContainer.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableCodesContainer.Size = new System.Drawing.Size(426, 197);
            this.tableCodesContainer.TabIndex = 1;
            // 
            // lblPointLabels
            // 
            this.lblPointLabels.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblPointLabels.AutoSize = true;
            this.lblPointLabels.Location = new System.Drawing.Point(198, 8);
            this.lblPointLabels.Name = "lblPointLabels";
            this.lblPointLabels.Size = new System.Drawing.Size(56, 13);
            this.lblPointLabels.TabIndex = 1;
            this.lblPointLabels.Text = "Point label";
            // 
            // tableCodes
            // 
            this.tableCodes.AutoScroll = true;
            this.tableCodes.ColumnCount = 6;
            this.tableCodesContainer.SetColumnSpan(this.tableCodes, 3);
            this.tableCodes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableCodes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableCodes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableCodes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableCodes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableCodes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableCodes.Controls.Add(this.txtPointLabel1, 1, 0);
            this.tableCodes.Controls.Add(this.pboxPoint1, 2, 0);
            this.tableCodes.Controls.Add(this.cmdPointImageBrowse1, 3, 0);
            this.tableCodes.Controls.Add(this.cmdPointInsert1, 4, 0);
            this.tableCodes.Controls.Add(this.cmdPointDelete1, 5, 0);
            this.tableCodes.Controls.Add(this.cmbSnapLabel1, 0, 0);
            this.tableCodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableCodes.Location = new System.Drawing.Point(0, 35);
            this.tableCodes.Margin = new System.Windows.Forms.Padding(0);
            this.tableCodes.Name = "tableCodes";
            this.tableCodes.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.tableCodes.RowCount = 3;
            this.tableCodes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableCodes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableCodes.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableCodes.Size = new System.Drawing.Size(426, 131);
            this.tableCodes.TabIndex = 0;
            this.tableCodes.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.tableCodes_MouseWheel);            
            this.txtPointLabel1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txtPointLabel1.Location = new System.Drawing.Point(153, 7);
            this.txtPointLabel1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.txtPointLabel1.Name = "txtPointLabel1";
            this.txtPointLabel1.Size = new System.Drawing.Size(145, 20);
            this.txtPointLabel1.TabIndex = 83;
            this.txtPointLabel1.TextChanged += new System.EventHandler(this.txtPointLabel1_TextChanged);
            this.txtPointLabel1.Leave += new System.EventHandler(this.txtPointLabel1_Leave);
            this.txtPointLabel1.Enter += new System.EventHandler(this.txtPointLabel1_Enter);
            // 
            // pboxPoint1
            // 
            this.pboxPoint1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pboxPoint1.Location = new System.Drawing.Point(301, 4);
            this.pboxPoint1.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.pboxPoint1.Name = "pboxPoint1";
            this.pboxPoint1.Size = new System.Drawing.Size(30, 26);
            this.pboxPoint1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pboxPoint1.TabIndex = 84;
            this.pboxPoint1.TabStop = false;
            this.pboxPoint1.Click += new System.EventHandler(this.pboxPoint1_Click);
            // 
            // cmdPointImageBrowse1
            // 
            this.cmdPointImageBrowse1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmdPointImageBrowse1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdPointImageBrowse1.Image = ((System.Drawing.Image)(resources.GetObject("cmdPointImageBrowse1.Image")));
            this.cmdPointImageBrowse1.Location = new System.Drawing.Point(333, 7);
            this.cmdPointImageBrowse1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdPointImageBrowse1.Name = "cmdPointImageBrowse1";
            this.cmdPointImageBrowse1.Size = new System.Drawing.Size(20, 20);
            this.cmdPointImageBrowse1.TabIndex = 85;
            this.cmdPointImageBrowse1.Tag = "0";
            this.cmdPointImageBrowse1.UseVisualStyleBackColor = true;
            this.cmdPointImageBrowse1.Click += new System.EventHandler(this.cmdPointImageBrowse1_Click);
            // 
            // cmdPointInsert1
            // 
            this.cmdPointInsert1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmdPointInsert1.FlatAppearance.BorderSize = 0;
            this.cmdPointInsert1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdPointInsert1.Image = ((System.Drawing.Image)(resources.GetObject("cmdPointInsert1.Image")));
            this.cmdPointInsert1.Location = new System.Drawing.Point(364, 7);
            this.cmdPointInsert1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdPointInsert1.Name = "cmdPointInsert1";
            this.cmdPointInsert1.Size = new System.Drawing.Size(20, 20);
            this.cmdPointInsert1.TabIndex = 82;
            this.cmdPointInsert1.Tag = "0";
            this.cmdPointInsert1.UseVisualStyleBackColor = true;
            this.cmdPointInsert1.Click += new System.EventHandler(this.cmdPointInsert1_Click);
            // 
            // cmdPointDelete1
            // 
            this.cmdPointDelete1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.cmdPointDelete1.FlatAppearance.BorderSize = 0;
            this.cmdPointDelete1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmdPointDelete1.Image = ((System.Drawing.Image)(resources.GetObject("cmdPointDelete1.Image")));
            this.cmdPointDelete1.Location = new System.Drawing.Point(389, 7);
            this.cmdPointDelete1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmdPointDelete1.Name = "cmdPointDelete1";
            this.cmdPointDelete1.Size = new System.Drawing.Size(20, 20);
            this.cmdPointDelete1.TabIndex = 81;
            this.cmdPointDelete1.Tag = "0";
            this.cmdPointDelete1.UseVisualStyleBackColor = true;
            this.cmdPointDelete1.Click += new System.EventHandler(this.cmdDelete1_Click);
            // 
            // cmbSnapLabel1
            // 
            this.cmbSnapLabel1.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbSnapLabel1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSnapLabel1.FormattingEnabled = true;
            this.cmbSnapLabel1.Location = new System.Drawing.Point(3, 6);
            this.cmbSnapLabel1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.cmbSnapLabel1.Name = "cmbSnapLabel1";
            this.cmbSnapLabel1.Size = new System.Drawing.Size(144, 21);
            this.cmbSnapLabel1.TabIndex = 86;
            this.cmbSnapLabel1.SelectedIndexChanged += new System.EventHandler(this.cmbSnapLabel1_SelectedIndexChanged);
            this.cmbSnapLabel1.Leave += new System.EventHandler(this.cmbSnapLabel1_Leave);
            this.cmbSnapLabel1.Enter += new System.EventHandler(this.cmbSnapLabel1_Enter);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(33, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Snap code label";
            // 
            // panel_DividerLine
            // 
            this.panel_DividerLine.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tableCodesContainer.SetColumnSpan(this.panel_DividerLine, 3);
            this.panel_DividerLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_DividerLine.Location = new System.Drawing.Point(3, 32);
            this.panel_DividerLine.Name = "panel_DividerLine";
            this.panel_DividerLine.Size = new System.Drawing.Size(420, 1);
            this.panel_DividerLine.TabIndex = 4;
            // 
            // lblPointImage
            // 
            this.lblPointImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPointImage.AutoSize = true;
            this.lblPointImage.Location = new System.Drawing.Point(305, 8);
            this.lblPointImage.Name = "lblPointImage";
            this.lblPointImage.Size = new System.Drawing.Size(36, 13);
            this.lblPointImage.TabIndex = 5;
            this.lblPointImage.Text = "Image";
            // 
            // cmdCopyPointsToCodes
            // 
            this.cmdCopyPointsToCodes.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.cmdCopyPointsToCodes.Location = new System.Drawing.Point(359, 169);
            this.cmdCopyPointsToCodes.Name = "cmdCopyPointsToCodes";
            this.cmdCopyPointsToCodes.Size = new System.Drawing.Size(64, 24);
            this.cmdCopyPointsToCodes.TabIndex = 6;
            this.cmdCopyPointsToCodes.Text = "Defaults";
            this.cmdCopyPointsToCodes.UseVisualStyleBackColor = true;
            this.cmdCopyPointsToCodes.Click += new System.EventHandler(this.cmdCopyPointsToCodes_Click);
            // 
            // tpBarImage
            // 
            this.tpBarImage.Controls.Add(this.gbBarImage);
            this.tpBarImage.Location = new System.Drawing.Point(4, 25);
            this.tpBarImage.Name = "tpBarImage";
            this.tpBarImage.Size = new System.Drawing.Size(467, 227);
            this.tpBarImage.TabIndex = 1;
            this.tpBarImage.Text = "Bar";
            this.tpBarImage.UseVisualStyleBackColor = true;
            // 
            // gbBarImage
            // 
            this.gbBarImage.Controls.Add(this.lblBarColourise);
            this.gbBarImage.Controls.Add(this.colorButton_Bar);
            this.gbBarImage.Controls.Add(this.nud_BarVoffset);
            this.gbBarImage.Controls.Add(this.nud_BarHoffset);
            this.gbBarImage.Controls.Add(this.nud_BarHeight);
            this.gbBarImage.Controls.Add(this.nud_BarWidth);
            this.gbBarImage.Controls.Add(this.chkShowCodeLabels2);
            this.gbBarImage.Controls.Add(this.txtBarAltText);
            this.gbBarImage.Controls.Add(this.lblBarAltText);
            this.gbBarImage.Controls.Add(this.lblBarVoffset);
            this.gbBarImage.Controls.Add(this.lblBarHoffset);
            this.gbBarImage.Controls.Add(this.lblBarHeight);
            this.gbBarImage.Controls.Add(this.lblBarWidth);
            this.gbBarImage.Controls.Add(this.cmdBar);
            this.gbBarImage.Controls.Add(this.txtBar);
            this.gbBarImage.Location = new System.Drawing.Point(24, 8);
            this.gbBarImage.Name = "gbBarImage";
            this.gbBarImage.Size = new System.Drawing.Size(432, 216);
            this.gbBarImage.TabIndex = 8;
            this.gbBarImage.TabStop = false;
            this.gbBarImage.Text = "Bar";
            // 
            // lblBarColourise
            // 
            this.lblBarColourise.AutoSize = true;
            this.lblBarColourise.Location = new System.Drawing.Point(266, 34);
            this.lblBarColourise.Name = "lblBarColourise";
            this.lblBarColourise.Size = new System.Drawing.Size(50, 13);
            this.lblBarColourise.TabIndex = 29;
            this.lblBarColourise.Text = "Colourize";
            // 
            // nud_BarVoffset
            // 
            this.nud_BarVoffset.Location = new System.Drawing.Point(333, 76);
            this.nud_BarVoffset.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nud_BarVoffset.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.nud_BarVoffset.Name = "nud_BarVoffset";
            this.nud_BarVoffset.Size = new System.Drawing.Size(63, 20);
            this.nud_BarVoffset.TabIndex = 27;
            this.nud_BarVoffset.ValueChanged += new System.EventHandler(this.nud_BarVoffset_ValueChanged);
            this.nud_BarVoffset.Leave += new System.EventHandler(this.nud_BarVoffset_Leave);
            // 
            // nud_BarHoffset
            // 
            this.nud_BarHoffset.Location = new System.Drawing.Point(100, 76);
            this.nud_BarHoffset.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nud_BarHoffset.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.nud_BarHoffset.Name = "nud_BarHoffset";
            this.nud_BarHoffset.Size = new System.Drawing.Size(63, 20);
            this.nud_BarHoffset.TabIndex = 26;
            this.nud_BarHoffset.ValueChanged += new System.EventHandler(this.nud_BarHoffset_ValueChanged);
            this.nud_BarHoffset.Leave += new System.EventHandler(this.nud_BarHoffset_Leave);
            // 
            // nud_BarHeight
            // 
            this.nud_BarHeight.Location = new System.Drawing.Point(32, 34);
            this.nud_BarHeight.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nud_BarHeight.Name = "nud_BarHeight";
            this.nud_BarHeight.Size = new System.Drawing.Size(63, 20);
            this.nud_BarHeight.TabIndex = 25;
            this.nud_BarHeight.Visible = false;
            this.nud_BarHeight.ValueChanged += new System.EventHandler(this.nud_BarHeight_ValueChanged);
            this.nud_BarHeight.Leave += new System.EventHandler(this.nud_BarHeight_Leave);
            // 
            // nud_BarWidth
            // 
            this.nud_BarWidth.Location = new System.Drawing.Point(34, 14);
            this.nud_BarWidth.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nud_BarWidth.Name = "nud_BarWidth";
            this.nud_BarWidth.Size = new System.Drawing.Size(63, 20);
            this.nud_BarWidth.TabIndex = 24;
            this.nud_BarWidth.Visible = false;
            this.nud_BarWidth.ValueChanged += new System.EventHandler(this.nud_BarWidth_ValueChanged);
            this.nud_BarWidth.Leave += new System.EventHandler(this.nud_BarWidth_Leave);
            // 
            // chkShowCodeLabels2
            // 
            this.chkShowCodeLabels2.Location = new System.Drawing.Point(63, 184);
            this.chkShowCodeLabels2.Name = "chkShowCodeLabels2";
            this.chkShowCodeLabels2.Size = new System.Drawing.Size(200, 16);
            this.chkShowCodeLabels2.TabIndex = 20;
            this.chkShowCodeLabels2.Text = "Show code labels/images";
            this.chkShowCodeLabels2.CheckedChanged += new System.EventHandler(this.chkShowCodeLabels2_CheckedChanged);
            // 
            // txtBarAltText
            // 
            this.txtBarAltText.Location = new System.Drawing.Point(101, 144);
            this.txtBarAltText.Name = "txtBarAltText";
            this.txtBarAltText.Size = new System.Drawing.Size(295, 20);
            this.txtBarAltText.TabIndex = 19;
            this.txtBarAltText.TextChanged += new System.EventHandler(this.txtBarAltText_TextChanged);
            // 
            // lblBarAltText
            // 
            this.lblBarAltText.Location = new System.Drawing.Point(57, 147);
            this.lblBarAltText.Name = "lblBarAltText";
            this.lblBarAltText.Size = new System.Drawing.Size(40, 16);
            this.lblBarAltText.TabIndex = 23;
            this.lblBarAltText.Text = "Alt text";
            // 
            // lblBarVoffset
            // 
            this.lblBarVoffset.AutoSize = true;
            this.lblBarVoffset.Location = new System.Drawing.Point(256, 76);
            this.lblBarVoffset.Name = "lblBarVoffset";
            this.lblBarVoffset.Size = new System.Drawing.Size(71, 13);
            this.lblBarVoffset.TabIndex = 20;
            this.lblBarVoffset.Text = "Vertical offset";
            // 
            // lblBarHoffset
            // 
            this.lblBarHoffset.AutoSize = true;
            this.lblBarHoffset.Location = new System.Drawing.Point(11, 76);
            this.lblBarHoffset.Name = "lblBarHoffset";
            this.lblBarHoffset.Size = new System.Drawing.Size(83, 13);
            this.lblBarHoffset.TabIndex = 17;
            this.lblBarHoffset.Text = "Horizontal offset";
            // 
            // lblBarHeight
            // 
            this.lblBarHeight.AutoSize = true;
            this.lblBarHeight.Location = new System.Drawing.Point(6, 38);
            this.lblBarHeight.Name = "lblBarHeight";
            this.lblBarHeight.Size = new System.Drawing.Size(38, 13);
            this.lblBarHeight.TabIndex = 14;
            this.lblBarHeight.Text = "Height";
            this.lblBarHeight.Visible = false;
            // 
            // lblBarWidth
            // 
            this.lblBarWidth.AutoSize = true;
            this.lblBarWidth.Location = new System.Drawing.Point(6, 16);
            this.lblBarWidth.Name = "lblBarWidth";
            this.lblBarWidth.Size = new System.Drawing.Size(35, 13);
            this.lblBarWidth.TabIndex = 11;
            this.lblBarWidth.Text = "Width";
            this.lblBarWidth.Visible = false;
            // 
            // cmdBar
            // 
            this.cmdBar.Location = new System.Drawing.Point(101, 28);
            this.cmdBar.Name = "cmdBar";
            this.cmdBar.Size = new System.Drawing.Size(62, 24);
            this.cmdBar.TabIndex = DEFAULT_MAX_VALUE;
            this.cmdBar.Text = "&Browse";
            this.cmdBar.Click += new System.EventHandler(this.cmdBar_Click);
            // 
            // txtBar
            // 
            this.txtBar.Location = new System.Drawing.Point(169, 28);
            this.txtBar.Name = "txtBar";
            this.txtBar.Size = new System.Drawing.Size(51, 20);
            this.txtBar.TabIndex = 9;
            this.txtBar.Visible = false;
            this.txtBar.TextChanged += new System.EventHandler(this.txtBar_TextChanged);
            // 
            // tpTicks
            // 
            this.tpTicks.Controls.Add(this.gbTicks);
            this.tpTicks.Location = new System.Drawing.Point(4, 25);
            this.tpTicks.Name = "tpTicks";
            this.tpTicks.Size = new System.Drawing.Size(467, 227);
            this.tpTicks.TabIndex = 8;
            this.tpTicks.Text = "Scale markers";
            this.tpTicks.UseVisualStyleBackColor = true;
            // 
            // gbTicks
            // 
            this.gbTicks.Controls.Add(this.chkExcludeEndTicks);
            this.gbTicks.Controls.Add(this.nud_numTicks);
            this.gbTicks.Controls.Add(this.lblNumTicks);
            this.gbTicks.Controls.Add(this.nud_TicksPerpendPosition);
            this.gbTicks.Controls.Add(this.lblTicksPerpendPosition);
            this.gbTicks.Controls.Add(this.nud_TicksEnd);
            this.gbTicks.Controls.Add(this.lblTicksEnd);
            this.gbTicks.Controls.Add(this.nud_TicksStart);
            this.gbTicks.Controls.Add(this.lblTicksStart);
            this.gbTicks.Controls.Add(this.txtTickImage);
            this.gbTicks.Controls.Add(this.cmdTicks);
            this.gbTicks.Location = new System.Drawing.Point(24, 8);
            this.gbTicks.Name = "gbTicks";
            this.gbTicks.Size = new System.Drawing.Size(432, 216);
            this.gbTicks.TabIndex = 0;
            this.gbTicks.TabStop = false;
            this.gbTicks.Text = "Add scale markers to bar";
            // 
            // chkExcludeEndTicks
            // 
            this.chkExcludeEndTicks.AutoSize = true;
            this.chkExcludeEndTicks.Location = new System.Drawing.Point(63, 184);
            this.chkExcludeEndTicks.Name = "chkExcludeEndTicks";
            this.chkExcludeEndTicks.Size = new System.Drawing.Size(141, 17);
            this.chkExcludeEndTicks.TabIndex = DEFAULT_MAX_VALUE;
            this.chkExcludeEndTicks.Text = "Omit first and last marker";
            this.chkExcludeEndTicks.UseVisualStyleBackColor = true;
            this.chkExcludeEndTicks.CheckedChanged += new System.EventHandler(this.chkExcludeEndTicks_CheckedChanged);
            // 
            // nud_numTicks
            // 
            this.nud_numTicks.Location = new System.Drawing.Point(335, 123);
            this.nud_numTicks.Name = "nud_numTicks";
            this.nud_numTicks.Size = new System.Drawing.Size(63, 20);
            this.nud_numTicks.TabIndex = 9;
            this.nud_numTicks.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nud_numTicks.Visible = false;
            this.nud_numTicks.ValueChanged += new System.EventHandler(this.nud_numTicks_ValueChanged);
            // 
            // lblNumTicks
            // 
            this.lblNumTicks.AutoSize = true;
            this.lblNumTicks.Location = new System.Drawing.Point(222, 130);
            this.lblNumTicks.Name = "lblNumTicks";
            this.lblNumTicks.Size = new System.Drawing.Size(124, 13);
            this.lblNumTicks.TabIndex = 8;
            this.lblNumTicks.Text = "Number of scale markers";
            this.lblNumTicks.Visible = false;
            // 
            // nud_TicksPerpendPosition
            // 
            this.nud_TicksPerpendPosition.Location = new System.Drawing.Point(333, 76);
            this.nud_TicksPerpendPosition.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.nud_TicksPerpendPosition.Name = "nud_TicksPerpendPosition";
            this.nud_TicksPerpendPosition.Size = new System.Drawing.Size(63, 20);
            this.nud_TicksPerpendPosition.TabIndex = 7;
            this.nud_TicksPerpendPosition.ValueChanged += new System.EventHandler(this.nud_TicksPerpendPosition_ValueChanged);
            // 
            // lblTicksPerpendPosition
            // 
            this.lblTicksPerpendPosition.AutoSize = true;
            this.lblTicksPerpendPosition.Location = new System.Drawing.Point(222, 76);
            this.lblTicksPerpendPosition.Name = "lblTicksPerpendPosition";
            this.lblTicksPerpendPosition.Size = new System.Drawing.Size(107, 13);
            this.lblTicksPerpendPosition.TabIndex = 6;
            this.lblTicksPerpendPosition.Text = "&Horizontal positioning";
            // 
            // nud_TicksEnd
            // 
            this.nud_TicksEnd.Location = new System.Drawing.Point(101, 144);
            this.nud_TicksEnd.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nud_TicksEnd.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.nud_TicksEnd.Name = "nud_TicksEnd";
            this.nud_TicksEnd.Size = new System.Drawing.Size(63, 20);
            this.nud_TicksEnd.TabIndex = 5;
            this.nud_TicksEnd.ValueChanged += new System.EventHandler(this.nud_TicksEnd_ValueChanged);
            // 
            // lblTicksEnd
            // 
            this.lblTicksEnd.AutoSize = true;
            this.lblTicksEnd.Location = new System.Drawing.Point(29, 147);
            this.lblTicksEnd.Name = "lblTicksEnd";
            this.lblTicksEnd.Size = new System.Drawing.Size(65, 13);
            this.lblTicksEnd.TabIndex = 4;
            this.lblTicksEnd.Text = "&End position";
            // 
            // nud_TicksStart
            // 
            this.nud_TicksStart.Location = new System.Drawing.Point(100, 76);
            this.nud_TicksStart.Name = "nud_TicksStart";
            this.nud_TicksStart.Size = new System.Drawing.Size(63, 20);
            this.nud_TicksStart.TabIndex = 3;
            this.nud_TicksStart.ValueChanged += new System.EventHandler(this.nud_TicksStart_ValueChanged);
            // 
            // lblTicksStart
            // 
            this.lblTicksStart.AutoSize = true;
            this.lblTicksStart.Location = new System.Drawing.Point(30, 76);
            this.lblTicksStart.Name = "lblTicksStart";
            this.lblTicksStart.Size = new System.Drawing.Size(68, 13);
            this.lblTicksStart.TabIndex = 2;
            this.lblTicksStart.Text = "&Start position";
            // 
            // txtTickImage
            // 
            this.txtTickImage.Location = new System.Drawing.Point(194, 19);
            this.txtTickImage.Name = "txtTickImage";
            this.txtTickImage.Size = new System.Drawing.Size(232, 20);
            this.txtTickImage.TabIndex = 1;
            this.txtTickImage.Visible = false;
            this.txtTickImage.TextChanged += new System.EventHandler(this.txtTickImage_TextChanged);
            // 
            // cmdTicks
            // 
            this.cmdTicks.Location = new System.Drawing.Point(101, 28);
            this.cmdTicks.Name = "cmdTicks";
            this.cmdTicks.Size = new System.Drawing.Size(62, 24);
            this.cmdTicks.TabIndex = 0;
            this.cmdTicks.Text = "&Browse";
            this.cmdTicks.UseVisualStyleBackColor = true;
            this.cmdTicks.Click += new System.EventHandler(this.cmdTicks_Click);
            // 
            // tpButtonImage
            // 
            this.tpButtonImage.Controls.Add(this.gbSlider);
            this.tpButtonImage.Location = new System.Drawing.Point(4, 25);
            this.tpButtonImage.Name = "tpButtonImage";
            this.tpButtonImage.Size = new System.Drawing.Size(467, 227);
            this.tpButtonImage.TabIndex = 2;
            this.tpButtonImage.Text = "Slider";
            this.tpButtonImage.UseVisualStyleBackColor = true;
            // 
            // gbSlider
            // 
            this.gbSlider.Controls.Add(this.lblButtonColourise);
            this.gbSlider.Controls.Add(this.colorButton_Button);
            this.gbSlider.Controls.Add(this.nud_ButtonHeight);
            this.gbSlider.Controls.Add(this.nud_ButtonWidth);
            this.gbSlider.Controls.Add(this.nud_ButtonHoffset);
            this.gbSlider.Controls.Add(this.nud_ButtonVoffset);
            this.gbSlider.Controls.Add(this.optStretch);
            this.gbSlider.Controls.Add(this.optMove);
            this.gbSlider.Controls.Add(this.txtButtonAltText);
            this.gbSlider.Controls.Add(this.lblButtonAltText);
            this.gbSlider.Controls.Add(this.lblButtonVoffset);
            this.gbSlider.Controls.Add(this.lblButtonHoffset);
            this.gbSlider.Controls.Add(this.lblButtonHeight);
            this.gbSlider.Controls.Add(this.lblButtonWidth);
            this.gbSlider.Controls.Add(this.cmdButton);
            this.gbSlider.Controls.Add(this.txtButton);
            this.gbSlider.Location = new System.Drawing.Point(24, 8);
            this.gbSlider.Name = "gbSlider";
            this.gbSlider.Size = new System.Drawing.Size(432, 216);
            this.gbSlider.TabIndex = 17;
            this.gbSlider.TabStop = false;
            this.gbSlider.Text = "&Slider";
            // 
            // lblButtonColourise
            // 
            this.lblButtonColourise.AutoSize = true;
            this.lblButtonColourise.Location = new System.Drawing.Point(266, 34);
            this.lblButtonColourise.Name = "lblButtonColourise";
            this.lblButtonColourise.Size = new System.Drawing.Size(50, 13);
            this.lblButtonColourise.TabIndex = 39;
            this.lblButtonColourise.Text = "Colourize";
            // 
            // nud_ButtonHeight
            // 
            this.nud_ButtonHeight.Location = new System.Drawing.Point(32, 34);
            this.nud_ButtonHeight.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nud_ButtonHeight.Name = "nud_ButtonHeight";
            this.nud_ButtonHeight.Size = new System.Drawing.Size(63, 20);
            this.nud_ButtonHeight.TabIndex = 37;
            this.nud_ButtonHeight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_ButtonHeight.Visible = false;
            this.nud_ButtonHeight.ValueChanged += new System.EventHandler(this.nud_ButtonHeight_ValueChanged);
            this.nud_ButtonHeight.Leave += new System.EventHandler(this.nud_ButtonHeight_Leave);
            // 
            // nud_ButtonWidth
            // 
            this.nud_ButtonWidth.Location = new System.Drawing.Point(32, 16);
            this.nud_ButtonWidth.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nud_ButtonWidth.Name = "nud_ButtonWidth";
            this.nud_ButtonWidth.Size = new System.Drawing.Size(63, 20);
            this.nud_ButtonWidth.TabIndex = 36;
            this.nud_ButtonWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_ButtonWidth.Visible = false;
            this.nud_ButtonWidth.ValueChanged += new System.EventHandler(this.nud_ButtonWidth_ValueChanged);
            this.nud_ButtonWidth.Leave += new System.EventHandler(this.nud_ButtonWidth_Leave);
            // 
            // nud_ButtonHoffset
            // 
            this.nud_ButtonHoffset.Location = new System.Drawing.Point(100, 76);
            this.nud_ButtonHoffset.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nud_ButtonHoffset.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            -2147483648});
            this.nud_ButtonHoffset.Name = "nud_ButtonHoffset";
            this.nud_ButtonHoffset.Size = new System.Drawing.Size(63, 20);
            this.nud_ButtonHoffset.TabIndex = 35;
            this.nud_ButtonHoffset.ValueChanged += new System.EventHandler(this.nud_ButtonHoffset_ValueChanged);
            this.nud_ButtonHoffset.Leave += new System.EventHandler(this.nud_ButtonHoffset_Leave);
            // 
            // nud_ButtonVoffset
            // 
            this.nud_ButtonVoffset.Location = new System.Drawing.Point(333, 76);
            this.nud_ButtonVoffset.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.nud_ButtonVoffset.Minimum = new decimal(new int[] {
            500,
            0,
            0,
            -2147483648});
            this.nud_ButtonVoffset.Name = "nud_ButtonVoffset";
            this.nud_ButtonVoffset.Size = new System.Drawing.Size(63, 20);
            this.nud_ButtonVoffset.TabIndex = 34;
            this.nud_ButtonVoffset.ValueChanged += new System.EventHandler(this.nud_ButtonVoffset_ValueChanged);
            this.nud_ButtonVoffset.Leave += new System.EventHandler(this.nud_ButtonVoffset_Leave);
            // 
            // optStretch
            // 
            this.optStretch.Location = new System.Drawing.Point(147, 184);
            this.optStretch.Name = "optStretch";
            this.optStretch.Size = new System.Drawing.Size(88, 16);
            this.optStretch.TabIndex = 33;
            this.optStretch.Text = "Stretch";
            this.optStretch.CheckedChanged += new System.EventHandler(this.optStretch_CheckedChanged);
            // 
            // optMove
            // 
            this.optMove.Checked = true;
            this.optMove.Location = new System.Drawing.Point(63, 184);
            this.optMove.Name = "optMove";
            this.optMove.Size = new System.Drawing.Size(88, 16);
            this.optMove.TabIndex = 32;
            this.optMove.TabStop = true;
            this.optMove.Text = "Move";
            this.optMove.CheckedChanged += new System.EventHandler(this.optMove_CheckedChanged);
            // 
            // txtButtonAltText
            // 
            this.txtButtonAltText.Location = new System.Drawing.Point(101, 144);
            this.txtButtonAltText.Name = "txtButtonAltText";
            this.txtButtonAltText.Size = new System.Drawing.Size(295, 20);
            this.txtButtonAltText.TabIndex = 31;
            this.txtButtonAltText.TextChanged += new System.EventHandler(this.txtButtonAltText_TextChanged);
            // 
            // lblButtonAltText
            // 
            this.lblButtonAltText.Location = new System.Drawing.Point(57, 147);
            this.lblButtonAltText.Name = "lblButtonAltText";
            this.lblButtonAltText.Size = new System.Drawing.Size(48, 16);
            this.lblButtonAltText.TabIndex = 33;
            this.lblButtonAltText.Text = "Alt text";
            // 
            // lblButtonVoffset
            // 
            this.lblButtonVoffset.AutoSize = true;
            this.lblButtonVoffset.Location = new System.Drawing.Point(256, 76);
            this.lblButtonVoffset.Name = "lblButtonVoffset";
            this.lblButtonVoffset.Size = new System.Drawing.Size(71, 13);
            this.lblButtonVoffset.TabIndex = 27;
            this.lblButtonVoffset.Text = "Vertical offset";
            // 
            // lblButtonHoffset
            // 
            this.lblButtonHoffset.AutoSize = true;
            this.lblButtonHoffset.Location = new System.Drawing.Point(12, 76);
            this.lblButtonHoffset.Name = "lblButtonHoffset";
            this.lblButtonHoffset.Size = new System.Drawing.Size(83, 13);
            this.lblButtonHoffset.TabIndex = 26;
            this.lblButtonHoffset.Text = "Horizontal offset";
            // 
            // lblButtonHeight
            // 
            this.lblButtonHeight.AutoSize = true;
            this.lblButtonHeight.Location = new System.Drawing.Point(6, 39);
            this.lblButtonHeight.Name = "lblButtonHeight";
            this.lblButtonHeight.Size = new System.Drawing.Size(38, 13);
            this.lblButtonHeight.TabIndex = 23;
            this.lblButtonHeight.Text = "Height";
            this.lblButtonHeight.Visible = false;
            // 
            // lblButtonWidth
            // 
            this.lblButtonWidth.AutoSize = true;
            this.lblButtonWidth.Location = new System.Drawing.Point(6, 16);
            this.lblButtonWidth.Name = "lblButtonWidth";
            this.lblButtonWidth.Size = new System.Drawing.Size(35, 13);
            this.lblButtonWidth.TabIndex = 20;
            this.lblButtonWidth.Text = "Width";
            this.lblButtonWidth.Visible = false;
            // 
            // cmdButton
            // 
            this.cmdButton.Location = new System.Drawing.Point(101, 28);
            this.cmdButton.Name = "cmdButton";
            this.cmdButton.Size = new System.Drawing.Size(62, 24);
            this.cmdButton.TabIndex = 22;
            this.cmdButton.Text = "&Browse";
            this.cmdButton.Click += new System.EventHandler(this.cmdButton_Click);
            // 
            // txtButton
            // 
            this.txtButton.Location = new System.Drawing.Point(179, 32);
            this.txtButton.Name = "txtButton";
            this.txtButton.Size = new System.Drawing.Size(32, 20);
            this.txtButton.TabIndex = 21;
            this.txtButton.Visible = false;
            this.txtButton.TextChanged += new System.EventHandler(this.txtButton_TextChanged);
            // 
            // tpScale
            // 
            this.tpScale.Controls.Add(this.gbScaleProperties);
            this.tpScale.Location = new System.Drawing.Point(4, 25);
            this.tpScale.Name = "tpScale";
            this.tpScale.Size = new System.Drawing.Size(467, 227);
            this.tpScale.TabIndex = 5;
            this.tpScale.Text = "Scale";
            this.tpScale.UseVisualStyleBackColor = true;
            // 
            // gbScaleProperties
            // 
            this.gbScaleProperties.Controls.Add(this.nud_NumPoints);
            this.gbScaleProperties.Controls.Add(this.nud_MercuryBaseOffset);
            this.gbScaleProperties.Controls.Add(this.nud_ScaleEndOffset);
            this.gbScaleProperties.Controls.Add(this.nud_ScaleStartOffset);
            this.gbScaleProperties.Controls.Add(this.spinBaseOffset);
            this.gbScaleProperties.Controls.Add(this.lblMercuryBaseOffset);
            this.gbScaleProperties.Controls.Add(this.lblScaleEndOffset);
            this.gbScaleProperties.Controls.Add(this.cmbDefaultButtonPos);
            this.gbScaleProperties.Controls.Add(this.lblDefaultButtonPos);
            this.gbScaleProperties.Controls.Add(this.lblScaleStartOffset);
            this.gbScaleProperties.Controls.Add(this.txtNumPoints);
            this.gbScaleProperties.Controls.Add(this.lblNumPoints);
            this.gbScaleProperties.Controls.Add(this.chkUseStops);
            this.gbScaleProperties.Location = new System.Drawing.Point(24, 8);
            this.gbScaleProperties.Name = "gbScaleProperties";
            this.gbScaleProperties.Size = new System.Drawing.Size(432, 216);
            this.gbScaleProperties.TabIndex = 35;
            this.gbScaleProperties.TabStop = false;
            this.gbScaleProperties.Text = "Set scale properties";
            // 
            // nud_NumPoints
            // 
            this.nud_NumPoints.Location = new System.Drawing.Point(112, 64);
            this.nud_NumPoints.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nud_NumPoints.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_NumPoints.Name = "nud_NumPoints";
            this.nud_NumPoints.Size = new System.Drawing.Size(64, 20);
            this.nud_NumPoints.TabIndex = 63;
            this.nud_NumPoints.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nud_NumPoints.ValueChanged += new System.EventHandler(this.nud_NumPoints_ValueChanged);
            this.nud_NumPoints.Leave += new System.EventHandler(this.nud_NumPoints_Leave);
            this.nud_NumPoints.Enter += new System.EventHandler(this.nud_NumPoints_Enter);
            // 
            // nud_MercuryBaseOffset
            // 
            this.nud_MercuryBaseOffset.Location = new System.Drawing.Point(304, 62);
            this.nud_MercuryBaseOffset.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nud_MercuryBaseOffset.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.nud_MercuryBaseOffset.Name = "nud_MercuryBaseOffset";
            this.nud_MercuryBaseOffset.Size = new System.Drawing.Size(64, 20);
            this.nud_MercuryBaseOffset.TabIndex = 62;
            this.nud_MercuryBaseOffset.ValueChanged += new System.EventHandler(this.nud_MercuryBaseOffset_ValueChanged);
            this.nud_MercuryBaseOffset.Leave += new System.EventHandler(this.nud_MercuryBaseOffset_Leave);
            // 
            // nud_ScaleEndOffset
            // 
            this.nud_ScaleEndOffset.Location = new System.Drawing.Point(112, 160);
            this.nud_ScaleEndOffset.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nud_ScaleEndOffset.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.nud_ScaleEndOffset.Name = "nud_ScaleEndOffset";
            this.nud_ScaleEndOffset.Size = new System.Drawing.Size(64, 20);
            this.nud_ScaleEndOffset.TabIndex = 61;
            this.nud_ScaleEndOffset.ValueChanged += new System.EventHandler(this.nud_ScaleEndOffset_ValueChanged);
            this.nud_ScaleEndOffset.Leave += new System.EventHandler(this.nud_ScaleEndOffset_Leave);
            // 
            // nud_ScaleStartOffset
            // 
            this.nud_ScaleStartOffset.Location = new System.Drawing.Point(112, 110);
            this.nud_ScaleStartOffset.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nud_ScaleStartOffset.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            -2147483648});
            this.nud_ScaleStartOffset.Name = "nud_ScaleStartOffset";
            this.nud_ScaleStartOffset.Size = new System.Drawing.Size(64, 20);
            this.nud_ScaleStartOffset.TabIndex = 60;
            this.nud_ScaleStartOffset.ValueChanged += new System.EventHandler(this.nud_ScaleStartOffset_ValueChanged);
            this.nud_ScaleStartOffset.Leave += new System.EventHandler(this.nud_ScaleStartOffset_Leave);
            // 
            // spinBaseOffset
            // 
            this.spinBaseOffset.Location = new System.Drawing.Point(336, 40);
            this.spinBaseOffset.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.spinBaseOffset.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            -2147483648});
            this.spinBaseOffset.Name = "spinBaseOffset";
            this.spinBaseOffset.Size = new System.Drawing.Size(64, 20);
            this.spinBaseOffset.TabIndex = 59;
            this.spinBaseOffset.Visible = false;
            this.spinBaseOffset.ValueChanged += new System.EventHandler(this.spinBaseOffset_ValueChanged);
            this.spinBaseOffset.Leave += new System.EventHandler(this.spinBaseOffset_Leave);
            // 
            // lblMercuryBaseOffset
            // 
            this.lblMercuryBaseOffset.AutoSize = true;
            this.lblMercuryBaseOffset.Location = new System.Drawing.Point(238, 64);
            this.lblMercuryBaseOffset.Name = "lblMercuryBaseOffset";
            this.lblMercuryBaseOffset.Size = new System.Drawing.Size(60, 13);
            this.lblMercuryBaseOffset.TabIndex = 56;
            this.lblMercuryBaseOffset.Text = "Base offset";
            // 
            // lblScaleEndOffset
            // 
            this.lblScaleEndOffset.AutoSize = true;
            this.lblScaleEndOffset.Location = new System.Drawing.Point(37, 162);
            this.lblScaleEndOffset.Name = "lblScaleEndOffset";
            this.lblScaleEndOffset.Size = new System.Drawing.Size(84, 13);
            this.lblScaleEndOffset.TabIndex = 52;
            this.lblScaleEndOffset.Text = "Scale end offset";
            // 
            // cmbDefaultButtonPos
            // 
            this.cmbDefaultButtonPos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDefaultButtonPos.Location = new System.Drawing.Point(304, 112);
            this.cmbDefaultButtonPos.Name = "cmbDefaultButtonPos";
            this.cmbDefaultButtonPos.Size = new System.Drawing.Size(88, 21);
            this.cmbDefaultButtonPos.TabIndex = 42;
            this.cmbDefaultButtonPos.SelectedIndexChanged += new System.EventHandler(this.cmbDefaultButtonPos_SelectedIndexChanged);
            // 
            // lblDefaultButtonPos
            // 
            this.lblDefaultButtonPos.AutoSize = true;
            this.lblDefaultButtonPos.Location = new System.Drawing.Point(192, 112);
            this.lblDefaultButtonPos.Name = "lblDefaultButtonPos";
            this.lblDefaultButtonPos.Size = new System.Drawing.Size(107, 13);
            this.lblDefaultButtonPos.TabIndex = 50;
            this.lblDefaultButtonPos.Text = "Default slider position";
            // 
            // lblScaleStartOffset
            // 
            this.lblScaleStartOffset.AutoSize = true;
            this.lblScaleStartOffset.Location = new System.Drawing.Point(41, 112);
            this.lblScaleStartOffset.Name = "lblScaleStartOffset";
            this.lblScaleStartOffset.Size = new System.Drawing.Size(86, 13);
            this.lblScaleStartOffset.TabIndex = 48;
            this.lblScaleStartOffset.Text = "Scale start offset";
            // 
            // txtNumPoints
            // 
            this.txtNumPoints.Location = new System.Drawing.Point(160, 39);
            this.txtNumPoints.Name = "txtNumPoints";
            this.txtNumPoints.Size = new System.Drawing.Size(64, 20);
            this.txtNumPoints.TabIndex = 37;
            this.txtNumPoints.Visible = false;
            this.txtNumPoints.TextChanged += new System.EventHandler(this.txtNumPoints_TextChanged);
            this.txtNumPoints.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNumPoints_KeyDown);
            this.txtNumPoints.Leave += new System.EventHandler(this.txtNumPoints_Leave);
            this.txtNumPoints.Enter += new System.EventHandler(this.txtNumPoints_Enter);
            // 
            // lblNumPoints
            // 
            this.lblNumPoints.AutoSize = true;
            this.lblNumPoints.Location = new System.Drawing.Point(19, 64);
            this.lblNumPoints.Name = "lblNumPoints";
            this.lblNumPoints.Size = new System.Drawing.Size(87, 13);
            this.lblNumPoints.TabIndex = 44;
            this.lblNumPoints.Text = "Number of points";
            // 
            // chkUseStops
            // 
            this.chkUseStops.Location = new System.Drawing.Point(16, 24);
            this.chkUseStops.Name = "chkUseStops";
            this.chkUseStops.Size = new System.Drawing.Size(80, 16);
            this.chkUseStops.TabIndex = 36;
            this.chkUseStops.Text = "Use steps";
            this.chkUseStops.CheckedChanged += new System.EventHandler(this.chkUseStops_CheckedChanged);
            // 
            // tpCodeLabels
            // 
            this.tpCodeLabels.Controls.Add(this.gbCodeLabels);
            this.tpCodeLabels.Location = new System.Drawing.Point(4, 25);
            this.tpCodeLabels.Name = "tpCodeLabels";
            this.tpCodeLabels.Size = new System.Drawing.Size(467, 227);
            this.tpCodeLabels.TabIndex = 3;
            this.tpCodeLabels.Text = "Code labels";
            this.tpCodeLabels.UseVisualStyleBackColor = true;
            // 
            // gbCodeLabels
            // 
            this.gbCodeLabels.Controls.Add(this.nud_DecimalPlaces);
            this.gbCodeLabels.Controls.Add(this.nud_CodeLabelTab);
            this.gbCodeLabels.Controls.Add(this.nud_CodeLabelBoxHeight);
            this.gbCodeLabels.Controls.Add(this.nud_CodeLabelBoxWidth);
            this.gbCodeLabels.Controls.Add(this.cmbCodeBoxAlign);
            this.gbCodeLabels.Controls.Add(this.lblCodeBoxAlign);
            this.gbCodeLabels.Controls.Add(this.lblCodeLabelBoxHeight);
            this.gbCodeLabels.Controls.Add(this.lblCodeLabelBoxWidth);
            this.gbCodeLabels.Controls.Add(this.lblCodeValues);
            this.gbCodeLabels.Controls.Add(this.lblDecimalPlaces);
            this.gbCodeLabels.Controls.Add(this.txtMax);
            this.gbCodeLabels.Controls.Add(this.lblMax);
            this.gbCodeLabels.Controls.Add(this.txtMin);
            this.gbCodeLabels.Controls.Add(this.lblMin);
            this.gbCodeLabels.Controls.Add(this.cmbCodeDirection);
            this.gbCodeLabels.Controls.Add(this.lblCodeDirection);
            this.gbCodeLabels.Controls.Add(this.chkShowCodeLabels);
            this.gbCodeLabels.Controls.Add(this.lblPercentSign);
            this.gbCodeLabels.Controls.Add(this.cmbPositionCodeLabels);
            this.gbCodeLabels.Controls.Add(this.lblPositionCodeLabels);
            this.gbCodeLabels.Controls.Add(this.lblCodeLabelTab);
            this.gbCodeLabels.Location = new System.Drawing.Point(24, 8);
            this.gbCodeLabels.Name = "gbCodeLabels";
            this.gbCodeLabels.Size = new System.Drawing.Size(432, 216);
            this.gbCodeLabels.TabIndex = 26;
            this.gbCodeLabels.TabStop = false;
            this.gbCodeLabels.Text = "Code labels / response box";
            // 
            // nud_DecimalPlaces
            // 
            this.nud_DecimalPlaces.Location = new System.Drawing.Point(339, 186);
            this.nud_DecimalPlaces.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nud_DecimalPlaces.Name = "nud_DecimalPlaces";
            this.nud_DecimalPlaces.Size = new System.Drawing.Size(77, 20);
            this.nud_DecimalPlaces.TabIndex = 71;
            this.nud_DecimalPlaces.ValueChanged += new System.EventHandler(this.nud_DecimalPlaces_ValueChanged);
            this.nud_DecimalPlaces.Leave += new System.EventHandler(this.nud_DecimalPlaces_Leave);
            // 
            // nud_CodeLabelTab
            // 
            this.nud_CodeLabelTab.Location = new System.Drawing.Point(88, 136);
            this.nud_CodeLabelTab.Name = "nud_CodeLabelTab";
            this.nud_CodeLabelTab.Size = new System.Drawing.Size(77, 20);
            this.nud_CodeLabelTab.TabIndex = 70;
            this.nud_CodeLabelTab.ValueChanged += new System.EventHandler(this.nud_CodeLabelTab_ValueChanged);
            this.nud_CodeLabelTab.Leave += new System.EventHandler(this.nud_CodeLabelTab_Leave);
            // 
            // nud_CodeLabelBoxHeight
            // 
            this.nud_CodeLabelBoxHeight.Location = new System.Drawing.Point(344, 96);
            this.nud_CodeLabelBoxHeight.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nud_CodeLabelBoxHeight.Name = "nud_CodeLabelBoxHeight";
            this.nud_CodeLabelBoxHeight.Size = new System.Drawing.Size(70, 20);
            this.nud_CodeLabelBoxHeight.TabIndex = 69;
            this.nud_CodeLabelBoxHeight.ValueChanged += new System.EventHandler(this.nud_CodeLabelBoxHeight_ValueChanged);
            this.nud_CodeLabelBoxHeight.Leave += new System.EventHandler(this.nud_CodeLabelBoxHeight_Leave);
            // 
            // nud_CodeLabelBoxWidth
            // 
            this.nud_CodeLabelBoxWidth.Location = new System.Drawing.Point(344, 56);
            this.nud_CodeLabelBoxWidth.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.nud_CodeLabelBoxWidth.Name = "nud_CodeLabelBoxWidth";
            this.nud_CodeLabelBoxWidth.Size = new System.Drawing.Size(70, 20);
            this.nud_CodeLabelBoxWidth.TabIndex = 68;
            this.nud_CodeLabelBoxWidth.ValueChanged += new System.EventHandler(this.nud_CodeLabelBoxWidth_ValueChanged);
            this.nud_CodeLabelBoxWidth.Leave += new System.EventHandler(this.nud_CodeLabelBoxWidth_Leave);
            // 
            // cmbCodeBoxAlign
            // 
            this.cmbCodeBoxAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCodeBoxAlign.Items.AddRange(new object[] {
            "Left",
            "Middle",
            "Right"});
            this.cmbCodeBoxAlign.Location = new System.Drawing.Point(344, 136);
            this.cmbCodeBoxAlign.Name = "cmbCodeBoxAlign";
            this.cmbCodeBoxAlign.Size = new System.Drawing.Size(72, 21);
            this.cmbCodeBoxAlign.TabIndex = 59;
            this.cmbCodeBoxAlign.SelectedIndexChanged += new System.EventHandler(this.cmbCodeBoxAlign_SelectedIndexChanged);
            // 
            // lblCodeBoxAlign
            // 
            this.lblCodeBoxAlign.AutoSize = true;
            this.lblCodeBoxAlign.Location = new System.Drawing.Point(288, 138);
            this.lblCodeBoxAlign.Name = "lblCodeBoxAlign";
            this.lblCodeBoxAlign.Size = new System.Drawing.Size(53, 13);
            this.lblCodeBoxAlign.TabIndex = 67;
            this.lblCodeBoxAlign.Text = "Alignment";
            // 
            // lblCodeLabelBoxHeight
            // 
            this.lblCodeLabelBoxHeight.AutoSize = true;
            this.lblCodeLabelBoxHeight.Location = new System.Drawing.Point(256, 96);
            this.lblCodeLabelBoxHeight.Name = "lblCodeLabelBoxHeight";
            this.lblCodeLabelBoxHeight.Size = new System.Drawing.Size(74, 13);
            this.lblCodeLabelBoxHeight.TabIndex = 62;
            this.lblCodeLabelBoxHeight.Text = "Vertical space";
            // 
            // lblCodeLabelBoxWidth
            // 
            this.lblCodeLabelBoxWidth.AutoSize = true;
            this.lblCodeLabelBoxWidth.Location = new System.Drawing.Point(256, 56);
            this.lblCodeLabelBoxWidth.Name = "lblCodeLabelBoxWidth";
            this.lblCodeLabelBoxWidth.Size = new System.Drawing.Size(86, 13);
            this.lblCodeLabelBoxWidth.TabIndex = 61;
            this.lblCodeLabelBoxWidth.Text = "Horizontal space";
            // 
            // lblCodeValues
            // 
            this.lblCodeValues.AutoSize = true;
            this.lblCodeValues.Location = new System.Drawing.Point(20, 186);
            this.lblCodeValues.Name = "lblCodeValues";
            this.lblCodeValues.Size = new System.Drawing.Size(66, 13);
            this.lblCodeValues.TabIndex = 60;
            this.lblCodeValues.Text = "Code values";
            // 
            // lblDecimalPlaces
            // 
            this.lblDecimalPlaces.AutoSize = true;
            this.lblDecimalPlaces.Location = new System.Drawing.Point(336, 168);
            this.lblDecimalPlaces.Name = "lblDecimalPlaces";
            this.lblDecimalPlaces.Size = new System.Drawing.Size(79, 13);
            this.lblDecimalPlaces.TabIndex = 57;
            this.lblDecimalPlaces.Text = "Decimal places";
            // 
            // txtMax
            // 
            this.txtMax.Location = new System.Drawing.Point(216, 184);
            this.txtMax.MaxLength = 11;
            this.txtMax.Name = "txtMax";
            this.txtMax.Size = new System.Drawing.Size(64, 20);
            this.txtMax.TabIndex = 61;
            this.txtMax.TextChanged += new System.EventHandler(this.txtMax_TextChanged);
            // 
            // lblMax
            // 
            this.lblMax.AutoSize = true;
            this.lblMax.Location = new System.Drawing.Point(216, 168);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(51, 13);
            this.lblMax.TabIndex = 55;
            this.lblMax.Text = "Maximum";
            // 
            // txtMin
            // 
            this.txtMin.Location = new System.Drawing.Point(88, 184);
            this.txtMin.MaxLength = 11;
            this.txtMin.Name = "txtMin";
            this.txtMin.Size = new System.Drawing.Size(64, 20);
            this.txtMin.TabIndex = 60;
            this.txtMin.TextChanged += new System.EventHandler(this.txtMin_TextChanged);
            // 
            // lblMin
            // 
            this.lblMin.AutoSize = true;
            this.lblMin.Location = new System.Drawing.Point(88, 168);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(48, 13);
            this.lblMin.TabIndex = 53;
            this.lblMin.Text = "Minimum";
            // 
            // cmbCodeDirection
            // 
            this.cmbCodeDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCodeDirection.Location = new System.Drawing.Point(88, 56);
            this.cmbCodeDirection.Name = "cmbCodeDirection";
            this.cmbCodeDirection.Size = new System.Drawing.Size(96, 21);
            this.cmbCodeDirection.TabIndex = 51;
            this.cmbCodeDirection.SelectedIndexChanged += new System.EventHandler(this.cmbCodeDirection_SelectedIndexChanged);
            // 
            // lblCodeDirection
            // 
            this.lblCodeDirection.AutoSize = true;
            this.lblCodeDirection.Location = new System.Drawing.Point(12, 58);
            this.lblCodeDirection.Name = "lblCodeDirection";
            this.lblCodeDirection.Size = new System.Drawing.Size(76, 13);
            this.lblCodeDirection.TabIndex = 51;
            this.lblCodeDirection.Text = "Slider direction";
            // 
            // chkShowCodeLabels
            // 
            this.chkShowCodeLabels.Location = new System.Drawing.Point(16, 24);
            this.chkShowCodeLabels.Name = "chkShowCodeLabels";
            this.chkShowCodeLabels.Size = new System.Drawing.Size(168, 16);
            this.chkShowCodeLabels.TabIndex = 50;
            this.chkShowCodeLabels.Text = "Show";
            this.chkShowCodeLabels.CheckedChanged += new System.EventHandler(this.chkShowCodeLabels_CheckedChanged);
            // 
            // lblPercentSign
            // 
            this.lblPercentSign.AutoSize = true;
            this.lblPercentSign.Location = new System.Drawing.Point(171, 136);
            this.lblPercentSign.Name = "lblPercentSign";
            this.lblPercentSign.Size = new System.Drawing.Size(15, 13);
            this.lblPercentSign.TabIndex = 49;
            this.lblPercentSign.Text = "%";
            // 
            // cmbPositionCodeLabels
            // 
            this.cmbPositionCodeLabels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPositionCodeLabels.Items.AddRange(new object[] {
            "Left",
            "Right"});
            this.cmbPositionCodeLabels.Location = new System.Drawing.Point(88, 96);
            this.cmbPositionCodeLabels.Name = "cmbPositionCodeLabels";
            this.cmbPositionCodeLabels.Size = new System.Drawing.Size(96, 21);
            this.cmbPositionCodeLabels.TabIndex = 54;
            this.cmbPositionCodeLabels.SelectedIndexChanged += new System.EventHandler(this.cmbPositionCodeLabels_SelectedIndexChanged);
            // 
            // lblPositionCodeLabels
            // 
            this.lblPositionCodeLabels.AutoSize = true;
            this.lblPositionCodeLabels.Location = new System.Drawing.Point(40, 100);
            this.lblPositionCodeLabels.Name = "lblPositionCodeLabels";
            this.lblPositionCodeLabels.Size = new System.Drawing.Size(44, 13);
            this.lblPositionCodeLabels.TabIndex = 33;
            this.lblPositionCodeLabels.Text = "Position";
            // 
            // lblCodeLabelTab
            // 
            this.lblCodeLabelTab.AutoSize = true;
            this.lblCodeLabelTab.Location = new System.Drawing.Point(56, 136);
            this.lblCodeLabelTab.Name = "lblCodeLabelTab";
            this.lblCodeLabelTab.Size = new System.Drawing.Size(27, 13);
            this.lblCodeLabelTab.TabIndex = 29;
            this.lblCodeLabelTab.Text = "Size";
            // 
            // tpFinish
            // 
            this.tpFinish.Controls.Add(this.gbSummary);
            this.tpFinish.Controls.Add(this.picBox1);
            this.tpFinish.Location = new System.Drawing.Point(4, 25);
            this.tpFinish.Name = "tpFinish";
            this.tpFinish.Size = new System.Drawing.Size(467, 227);
            this.tpFinish.TabIndex = 4;
            this.tpFinish.Text = "Summary";
            this.tpFinish.UseVisualStyleBackColor = true;
            // 
            // gbSummary
            // 
            this.gbSummary.Controls.Add(this.lblSummary);
            this.gbSummary.Location = new System.Drawing.Point(24, 8);
            this.gbSummary.Name = "gbSummary";
            this.gbSummary.Size = new System.Drawing.Size(432, 208);
            this.gbSummary.TabIndex = 5;
            this.gbSummary.TabStop = false;
            this.gbSummary.Text = "Summary";
            // 
            // lblSummary
            // 
            this.lblSummary.Location = new System.Drawing.Point(16, 24);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(408, 176);
            this.lblSummary.TabIndex = 5;
            this.lblSummary.Text = "Click Save if you would like to save this slider control.";
            // 
            // picBox1
            // 
            this.picBox1.Location = new System.Drawing.Point(280, 184);
            this.picBox1.Name = "picBox1";
            this.picBox1.Size = new System.Drawing.Size(40, 32);
            this.picBox1.TabIndex = 1;
            this.picBox1.TabStop = false;
            this.picBox1.Visible = false;
            // 
            // cmdBack
            // 
            this.cmdBack.Location = new System.Drawing.Point(8, 232);
            this.cmdBack.Name = "cmdBack";
            this.cmdBack.Size = new System.Drawing.Size(64, 24);
            this.cmdBack.TabIndex = 44;
            this.cmdBack.Text = "<< Back";
            this.cmdBack.Click += new System.EventHandler(this.cmdBack_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(72, 176);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(64, 24);
            this.button1.TabIndex = 4;
            this.button1.Text = "Preview";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(8, 176);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 3;
            this.button2.Text = "<< Back";
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(208, 176);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(64, 24);
            this.button3.TabIndex = 6;
            this.button3.Text = "Cancel";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(136, 184);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(64, 24);
            this.button4.TabIndex = 44;
            this.button4.Text = "Finish";
            this.button4.Visible = false;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(136, 176);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(64, 24);
            this.button5.TabIndex = 5;
            this.button5.Text = "Help";
            // 
            // cmdFinish
            // 
            this.cmdFinish.Location = new System.Drawing.Point(378, 232);
            this.cmdFinish.Name = "cmdFinish";
            this.cmdFinish.Size = new System.Drawing.Size(64, 24);
            this.cmdFinish.TabIndex = 50;
            this.cmdFinish.Text = "Finish";
            this.cmdFinish.Click += new System.EventHandler(this.cmdFinish_Click);
            // 
            // cmdHelp
            // 
            this.cmdHelp.Location = new System.Drawing.Point(82, 232);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(64, 24);
            this.cmdHelp.TabIndex = 46;
            this.cmdHelp.Text = "Help";
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(156, 232);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(64, 24);
            this.cmdCancel.TabIndex = 47;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdNext
            // 
            this.cmdNext.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.cmdNext.Location = new System.Drawing.Point(304, 232);
            this.cmdNext.Name = "cmdNext";
            this.cmdNext.Size = new System.Drawing.Size(64, 24);
            this.cmdNext.TabIndex = 49;
            this.cmdNext.Text = "Next >>";
            this.cmdNext.Click += new System.EventHandler(this.cmdNext_Click);
            // 
            // cmdPreview
            // 
            this.cmdPreview.Location = new System.Drawing.Point(406, 225);
            this.cmdPreview.Name = "cmdPreview";
            this.cmdPreview.Size = new System.Drawing.Size(64, 24);
            this.cmdPreview.TabIndex = 45;
            this.cmdPreview.Text = "Preview";
            this.cmdPreview.Visible = false;
            this.cmdPreview.Click += new System.EventHandler(this.cmdPreview_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.Location = new System.Drawing.Point(230, 232);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(64, 24);
            this.cmdSave.TabIndex = 48;
            this.cmdSave.Text = "Save As";
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // colorButton_Bar
            // 
            this.colorButton_Bar.CenterColor = System.Drawing.Color.Empty;
            this.colorButton_Bar.Location = new System.Drawing.Point(335, 28);
            this.colorButton_Bar.Name = "colorButton_Bar";
            this.colorButton_Bar.Size = new System.Drawing.Size(61, 23);
            this.colorButton_Bar.TabIndex = 28;
            this.colorButton_Bar.Tag = "bar";
            this.colorButton_Bar.UseVisualStyleBackColor = true;
            this.colorButton_Bar.Click += new System.EventHandler(this.colorButton_Bar_Click);
            // 
            // colorButton_Button
            // 
            this.colorButton_Button.CenterColor = System.Drawing.Color.Empty;
            this.colorButton_Button.Location = new System.Drawing.Point(335, 28);
            this.colorButton_Button.Name = "colorButton_Button";
            this.colorButton_Button.Size = new System.Drawing.Size(61, 23);
            this.colorButton_Button.TabIndex = 38;
            this.colorButton_Button.Tag = "button";
            this.colorButton_Button.UseVisualStyleBackColor = true;
            this.colorButton_Button.Click += new System.EventHandler(this.colorButton_Button_Click);
            // 
            // frmAddModify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 261);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.cmdNext);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdFinish);
            this.Controls.Add(this.cmdPreview);
            this.Controls.Add(this.cmdBack);
            this.Controls.Add(this.tab1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button5);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmAddModify";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Add Slider Control";
            this.Load += new System.EventHandler(this.frmAddModify_Load);
            this.Activated += new System.EventHandler(this.frmAddModify_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmAddModify_Closing);
            this.tab1.ResumeLayout(false);
            this.tpQuestion.ResumeLayout(false);
            this.gbQuestion.ResumeLayout(false);
            this.tpLoadStyle.ResumeLayout(false);
            this.gpLoadStyle.ResumeLayout(false);
            this.gpLoadStyle.PerformLayout();
            this.tpCodes.ResumeLayout(false);
            this.gbCodes.ResumeLayout(false);
            this.tableCodesContainer.ResumeLayout(false);
            this.tableCodesContainer.PerformLayout();
            this.tableCodes.ResumeLayout(false);
            this.tableCodes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxPoint1)).EndInit();
            this.tpBarImage.ResumeLayout(false);
            this.gbBarImage.ResumeLayout(false);
            this.gbBarImage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_BarVoffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_BarHoffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_BarHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_BarWidth)).EndInit();
            this.tpTicks.ResumeLayout(false);
            this.gbTicks.ResumeLayout(false);
            this.gbTicks.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_numTicks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_TicksPerpendPosition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_TicksEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_TicksStart)).EndInit();
            this.tpButtonImage.ResumeLayout(false);
            this.gbSlider.ResumeLayout(false);
            this.gbSlider.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ButtonHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ButtonWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ButtonHoffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ButtonVoffset)).EndInit();
            this.tpScale.ResumeLayout(false);
            this.gbScaleProperties.ResumeLayout(false);
            this.gbScaleProperties.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_NumPoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_MercuryBaseOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ScaleEndOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_ScaleStartOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinBaseOffset)).EndInit();
            this.tpCodeLabels.ResumeLayout(false);
            this.gbCodeLabels.ResumeLayout(false);
            this.gbCodeLabels.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nud_DecimalPlaces)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_CodeLabelTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_CodeLabelBoxHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nud_CodeLabelBoxWidth)).EndInit();
            this.tpFinish.ResumeLayout(false);
            this.gbSummary.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBox1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The order of the Controls.Add calls on tab1 sets the step indexes, from 0 for tpQuestion
        /// to 8 for tpFinish. tab1 sits at (-19, -24), so its button-style tab strip lies above the
        /// form's top edge and out of view.
        /// </summary>
        internal System.Windows.Forms.TabControl tab1;
        internal System.Windows.Forms.TabPage tpQuestion;
        internal System.Windows.Forms.GroupBox gbQuestion;
        /// <summary>
        /// MultiExtended selection lets several questions be picked with Shift or Ctrl; cmbQuestion
        /// shares the same group box but starts hidden.
        /// </summary>
        internal System.Windows.Forms.ListBox lstQus;
        internal System.Windows.Forms.ComboBox cmbQuestion;
        internal System.Windows.Forms.TabPage tpLoadStyle;
        internal System.Windows.Forms.GroupBox gpLoadStyle;
        internal System.Windows.Forms.Label lblLoadStyle3;
        internal System.Windows.Forms.Label lblLoadStyle2;
        internal System.Windows.Forms.Label lblLoadStyle1;
        internal System.Windows.Forms.Button cmdLoadStyle;
        internal System.Windows.Forms.TextBox txtLoadStyle;
        internal System.Windows.Forms.TabPage tpCodes;
        internal System.Windows.Forms.GroupBox gbCodes;
        internal System.Windows.Forms.TableLayoutPanel tableCodesContainer;
        internal System.Windows.Forms.Label lblPointLabels;
        /// <summary>
        /// Six columns, in this order: snap-label combo, point-label text box, image picture box,
        /// browse, insert and delete. Row 0 holds the first set of these, and each of its three
        /// buttons carries Tag "0".
        /// </summary>
        internal System.Windows.Forms.TableLayoutPanel tableCodes;
        internal System.Windows.Forms.TextBox txtPointLabel1;
        internal System.Windows.Forms.PictureBox pboxPoint1;
        internal System.Windows.Forms.Button cmdPointImageBrowse1;
        internal System.Windows.Forms.Button cmdPointInsert1;
        internal System.Windows.Forms.Button cmdPointDelete1;
        /// <summary>
        /// DropDownList style, so only items already in the list can be chosen, never typed text.
        /// </summary>
        internal System.Windows.Forms.ComboBox cmbSnapLabel1;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Panel panel_DividerLine;
        internal System.Windows.Forms.Label lblPointImage;
        internal System.Windows.Forms.Button cmdCopyPointsToCodes;
        internal System.Windows.Forms.TabPage tpBarImage;
        internal System.Windows.Forms.GroupBox gbBarImage;
        internal System.Windows.Forms.Label lblBarColourise;
        /// <summary>
        /// The offsets range from -5000 to 5000. In the decimal constructor, the fourth int
        /// -2147483648 sets only the sign bit, so {5000,0,0,-2147483648} is -5000.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown nud_BarVoffset;
        internal System.Windows.Forms.NumericUpDown nud_BarHoffset;
        /// <summary>
        /// Bar width and height, like their labels, start hidden, with a range of 0 to 5000.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown nud_BarHeight;
        internal System.Windows.Forms.NumericUpDown nud_BarWidth;
        internal System.Windows.Forms.CheckBox chkShowCodeLabels2;
        internal System.Windows.Forms.TextBox txtBarAltText;
        internal System.Windows.Forms.Label lblBarAltText;
        internal System.Windows.Forms.Label lblBarVoffset;
        internal System.Windows.Forms.Label lblBarHoffset;
        internal System.Windows.Forms.Label lblBarHeight;
        internal System.Windows.Forms.Label lblBarWidth;
        internal System.Windows.Forms.Button cmdBar;
        internal System.Windows.Forms.TextBox txtBar;
        internal System.Windows.Forms.TabPage tpTicks;
        internal System.Windows.Forms.GroupBox gbTicks;
        internal System.Windows.Forms.CheckBox chkExcludeEndTicks;
        /// <summary>
        /// Starts hidden with value 2 and the default 0 to 100 range. The end position spans -100
        /// to 0, the start position 0 to 100, and the perpendicular position -100 to 100.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown nud_numTicks;
        internal System.Windows.Forms.Label lblNumTicks;
        internal System.Windows.Forms.NumericUpDown nud_TicksPerpendPosition;
        internal System.Windows.Forms.Label lblTicksPerpendPosition;
        internal System.Windows.Forms.NumericUpDown nud_TicksEnd;
        internal System.Windows.Forms.Label lblTicksEnd;
        internal System.Windows.Forms.NumericUpDown nud_TicksStart;
        internal System.Windows.Forms.Label lblTicksStart;
        internal System.Windows.Forms.TextBox txtTickImage;
        internal System.Windows.Forms.Button cmdTicks;
        internal System.Windows.Forms.TabPage tpButtonImage;
        internal System.Windows.Forms.GroupBox gbSlider;
        internal System.Windows.Forms.Label lblButtonColourise;
        /// <summary>
        /// Hidden, starting at 1 with a maximum of 500; the slider's two offsets span -500 to 500.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown nud_ButtonHeight;
        internal System.Windows.Forms.NumericUpDown nud_ButtonWidth;
        internal System.Windows.Forms.NumericUpDown nud_ButtonHoffset;
        internal System.Windows.Forms.NumericUpDown nud_ButtonVoffset;
        /// <summary>
        /// Both radio buttons share gbSlider, so checking one clears the other; optMove starts
        /// checked.
        /// </summary>
        internal System.Windows.Forms.RadioButton optStretch;
        internal System.Windows.Forms.RadioButton optMove;
        internal System.Windows.Forms.TextBox txtButtonAltText;
        internal System.Windows.Forms.Label lblButtonAltText;
        internal System.Windows.Forms.Label lblButtonVoffset;
        internal System.Windows.Forms.Label lblButtonHoffset;
        internal System.Windows.Forms.Label lblButtonHeight;
        internal System.Windows.Forms.Label lblButtonWidth;
        internal System.Windows.Forms.Button cmdButton;
        internal System.Windows.Forms.TextBox txtButton;
        internal System.Windows.Forms.TabPage tpScale;
        internal System.Windows.Forms.GroupBox gbScaleProperties;
        /// <summary>
        /// Accepts 1 to 1000 and starts at 1. txtNumPoints and spinBaseOffset (-1000 to 1000) start
        /// hidden.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown nud_NumPoints;
        internal System.Windows.Forms.NumericUpDown nud_MercuryBaseOffset;
        internal System.Windows.Forms.NumericUpDown nud_ScaleEndOffset;
        internal System.Windows.Forms.NumericUpDown nud_ScaleStartOffset;
        internal System.Windows.Forms.NumericUpDown spinBaseOffset;
        internal System.Windows.Forms.Label lblMercuryBaseOffset;
        internal System.Windows.Forms.Label lblScaleEndOffset;
        internal System.Windows.Forms.ComboBox cmbDefaultButtonPos;
        internal System.Windows.Forms.Label lblDefaultButtonPos;
        internal System.Windows.Forms.Label lblScaleStartOffset;
        internal System.Windows.Forms.TextBox txtNumPoints;
        internal System.Windows.Forms.Label lblNumPoints;
        internal System.Windows.Forms.CheckBox chkUseStops;
        internal System.Windows.Forms.TabPage tpCodeLabels;
        internal System.Windows.Forms.GroupBox gbCodeLabels;
        /// <summary>
        /// Allows 0 to 5 places; txtMin and txtMax each cap input at 11 characters.
        /// </summary>
        internal System.Windows.Forms.NumericUpDown nud_DecimalPlaces;
        internal System.Windows.Forms.NumericUpDown nud_CodeLabelTab;
        internal System.Windows.Forms.NumericUpDown nud_CodeLabelBoxHeight;
        internal System.Windows.Forms.NumericUpDown nud_CodeLabelBoxWidth;
        /// <summary>
        /// Filled here with Left, Middle and Right, and cmbPositionCodeLabels with Left and Right.
        /// cmbCodeDirection and cmbDefaultButtonPos get no items in InitializeComponent.
        /// </summary>
        internal System.Windows.Forms.ComboBox cmbCodeBoxAlign;
        internal System.Windows.Forms.Label lblCodeBoxAlign;
        internal System.Windows.Forms.Label lblCodeLabelBoxHeight;
        internal System.Windows.Forms.Label lblCodeLabelBoxWidth;
        internal System.Windows.Forms.Label lblCodeValues;
        internal System.Windows.Forms.Label lblDecimalPlaces;
        internal System.Windows.Forms.TextBox txtMax;
        internal System.Windows.Forms.Label lblMax;
        internal System.Windows.Forms.TextBox txtMin;
        internal System.Windows.Forms.Label lblMin;
        internal System.Windows.Forms.ComboBox cmbCodeDirection;
        internal System.Windows.Forms.Label lblCodeDirection;
        internal System.Windows.Forms.CheckBox chkShowCodeLabels;
        internal System.Windows.Forms.Label lblPercentSign;
        internal System.Windows.Forms.ComboBox cmbPositionCodeLabels;
        internal System.Windows.Forms.Label lblPositionCodeLabels;
        internal System.Windows.Forms.Label lblCodeLabelTab;
        internal System.Windows.Forms.TabPage tpFinish;
        internal System.Windows.Forms.GroupBox gbSummary;
        internal System.Windows.Forms.Label lblSummary;
        internal System.Windows.Forms.PictureBox picBox1;
        internal System.Windows.Forms.Button cmdBack;
        internal System.Windows.Forms.Button button1;
        internal System.Windows.Forms.Button button2;
        internal System.Windows.Forms.Button button3;
        internal System.Windows.Forms.Button button4;
        internal System.Windows.Forms.Button button5;
        internal System.Windows.Forms.Button cmdFinish;
        internal System.Windows.Forms.Button cmdHelp;
        internal System.Windows.Forms.Button cmdCancel;
        internal System.Windows.Forms.Button cmdNext;
        internal System.Windows.Forms.Button cmdPreview;
        internal System.Windows.Forms.Button cmdSave;
        /// <summary>
        /// Both colour buttons sit at (335, 28), each inside its own group box, with an empty
        /// CenterColor. Tag is "bar" on this one and "button" on the other.
        /// </summary>
        internal SliderBarCore.ColorButton colorButton_Bar;
        internal SliderBarCore.ColorButton colorButton_Button;

        /// <summary>
        /// InitializeComponent also uses this value as the TabIndex of cmdBar and
        /// chkExcludeEndTicks, so changing it moves those two in the tab order.
        /// </summary>
        private const int DEFAULT_MAX_VALUE = 10;
        /// <summary>
        /// MSGBOX_EXCL and MSGBOX_WARNING both map to Exclamation. Asterisk has the same enum value
        /// as MessageBoxIcon.Information.
        /// </summary>
        private const MessageBoxIcon MSGBOX_EXCL = MessageBoxIcon.Exclamation;
        private const MessageBoxIcon MSGBOX_INFO = MessageBoxIcon.Asterisk;
        private const MessageBoxIcon MSGBOX_WARNING = MessageBoxIcon.Exclamation;

        private bool _dontModChangesFlag = false;
        private bool _dontUpdate = false;
        private bool _isNewChangeForPreview = false;
        private bool _isUnsavedChanges = false;
        private bool _needToSetHorizVertCtrls = false;
        private bool _updateObj = false;
        private bool _wasSliderLoaded = false;
        private bool _DisableNumPoints = false;
        private bool dontUpdatePreview = false;
        private bool preventLoopBack = false;
        private bool closeDontPrompt = false;
        /// <summary>
        /// Starts at -1, and _modOrigNames starts as an empty array rather than null, so reading
        /// its Length gives 0.
        /// </summary>
        private int _styleIndex = -1;
        private string[] _modOrigNames = new string[0];
        private frmPreview _prevForm;
        private FileDialogExtender _extender;
        private ColorButton callingButton;
        private ColorPaletteDialog colourDialog;
        /// <summary>
        /// Of these four, the constructor creates only cmdStyleColourise and lblColouriseStyle, and
        /// InitializeComponent adds neither to any container.
        /// </summary>
        private System.Windows.Forms.Button cmdStyleBrowse;
        private System.Windows.Forms.Button cmdStyleExtract;
        private ColorButton cmdStyleColourise;
        private System.Windows.Forms.Label lblColouriseStyle;
        private fileUtil fUtils;
        internal EventHandler pendingEventHandler;
        internal object pendingSenderOb;
        /// <summary>
        /// These lists are empty after construction, since no shown code adds the row-0 point
        /// controls to them.
        /// </summary>
        private List<ComboBox> snapLabelCombos = new List<ComboBox>();
        private List<System.Windows.Forms.TextBox> pointLabelBoxes = new List<System.Windows.Forms.TextBox>();
        private List<PictureBox> pointImagePboxes = new List<PictureBox>();
        private List<System.Windows.Forms.Button> pointImageBrowseButtons = new List<System.Windows.Forms.Button>();
        private List<System.Windows.Forms.Button> pointInsertButtons = new List<System.Windows.Forms.Button>();
        private List<System.Windows.Forms.Button> pointDeleteButtons = new List<System.Windows.Forms.Button>();
        private sliderBrowser sBrowser;
        private System.Windows.Forms.Timer tim;
        private bool _isFromMainForm = false;

        /// <summary>
        /// The wizard; isStandAlone is true when it runs as its own program or from frmMain.
        /// frmMain sets global.fromMainForm, global.action and global.selectedQNames before it
        /// opens the wizard; the Question page then lists the questions that the action may take.
        /// </summary>
        public frmAddModify(bool isStandAlone)
        {
            // The helpers are built before InitializeComponent, and the question list is loaded
            // after it, so lstQus and the other controls exist by then.
            _extender = new FileDialogExtender();
            fUtils = new fileUtil();
            cmdStyleColourise = new ColorButton();
            lblColouriseStyle = new System.Windows.Forms.Label();
            InitializeComponent();
            // The flag is copied once here, so later changes to global.fromMainForm do not reach
            // this instance.
            _isFromMainForm = global.fromMainForm;
            if (_isFromMainForm)
                loadQuestionList();
        }
    }
}
