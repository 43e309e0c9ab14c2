namespace ZalleLia
{
	public partial class frmImageMaps : System.Windows.Forms.Form
	{
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImageMaps));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_LoadSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_SaveSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.openImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.replaceImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.loadSurveyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_ImportHtmlImageMap = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_ImportData = new System.Windows.Forms.ToolStripMenuItem();
			this.createThumbnailToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.questionnaireModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.resultsModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_ExportAsImage = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.undoCtrlZToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.redoCtrlYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.copyCtrlCToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteCtrlVToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.shapeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.typeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.polygonToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.rectangleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.squareToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.circleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.formatToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.fillToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.colourFilterToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.grayscaleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.invertColoursToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.blurToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.oilPaintingEffectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.embossToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.edgeDetectionToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.clearFiltersToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.brightnesscontrastToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.outlinePenToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.assignToCodeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.rotateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.makeInactiveToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.bringToFrontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sendToBackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.polygonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.rectangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.squareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.circleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tableLayoutPanel_Top = new System.Windows.Forms.TableLayoutPanel();
			this.tabControlTop = new System.Windows.Forms.TabControl();
			this.tabPageMain = new System.Windows.Forms.TabPage();
			this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel_ToolStrips = new System.Windows.Forms.FlowLayoutPanel();
			this.toolStrip_Shapes = new System.Windows.Forms.ToolStrip();
			this.cbPolygon = new System.Windows.Forms.ToolStripButton();
			this.cbRectangle = new System.Windows.Forms.ToolStripButton();
			this.cbSquare = new System.Windows.Forms.ToolStripButton();
			this.cbCircle = new System.Windows.Forms.ToolStripButton();
			this.toolStrip_edit = new System.Windows.Forms.ToolStrip();
			this.toolStripButton_copy = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton1_paste = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_formatPainter = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_delete = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButton1_undo = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_redo = new System.Windows.Forms.ToolStripButton();
			this.toolStrip_Filters = new System.Windows.Forms.ToolStrip();
			this.fill_btn = new System.Windows.Forms.ToolStripButton();
			this.colourFilter_btn = new System.Windows.Forms.ToolStripButton();
			this.grayScale_btn = new System.Windows.Forms.ToolStripButton();
			this.invert_btn = new System.Windows.Forms.ToolStripButton();
			this.blur_btn = new System.Windows.Forms.ToolStripButton();
			this.oilPainting_btn = new System.Windows.Forms.ToolStripButton();
			this.emboss_btn = new System.Windows.Forms.ToolStripButton();
			this.edgeDetection_btn = new System.Windows.Forms.ToolStripButton();
			this.noFilter_btn = new System.Windows.Forms.ToolStripButton();
			this.toolStrip_Filters2 = new System.Windows.Forms.ToolStrip();
			this.brightnessContrast_btn = new System.Windows.Forms.ToolStripButton();
			this.outline_pen_btn = new System.Windows.Forms.ToolStripButton();
			this.cb_gradient_series = new System.Windows.Forms.ToolStripButton();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton_vardetails = new System.Windows.Forms.ToolStripButton();
			this.pnlZoom = new System.Windows.Forms.Panel();
			this.lblZoom = new System.Windows.Forms.Label();
			this.cmbZoom = new System.Windows.Forms.ComboBox();
			this.pnlSize = new System.Windows.Forms.Panel();
			this.lblResize = new System.Windows.Forms.Label();
			this.nudMainImageSize = new System.Windows.Forms.NumericUpDown();
			this.panel1 = new System.Windows.Forms.Panel();
			this.mark2 = new System.Windows.Forms.Button();
			this.mark1 = new System.Windows.Forms.Button();
			this.picBoxMain = new ZalleLia.myPicBox(this.components);
			this.lblCoords = new System.Windows.Forms.Label();
			this.lblCodeLabel = new System.Windows.Forms.Label();
			this.tabPagePreview = new System.Windows.Forms.TabPage();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.panel_OkCancel = new System.Windows.Forms.Panel();
			this.cmdHelp = new System.Windows.Forms.Button();
			this.cmdCancel = new System.Windows.Forms.Button();
			this.cmdOK = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyCtrlCToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteCtrlVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1_DeleteShape = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.drawToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Draw_Polygon = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Draw_Rectangle = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Draw_Square = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Draw_Circle = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Rotate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_ShapeType = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_ShapeType_Polygon = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1_ShapeType_Rectangle = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1_ShapeType_Square = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1_ShapeType_Circle = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1_InsertPoint = new System.Windows.Forms.ToolStripMenuItem();
			this.deletePointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.assignToCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.makeInactiveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bringToFrontPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sendToBackPopupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Zoom = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Zoom_100 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Zoom_200 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Zoom_300 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Zoom_400 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem_Zoom_500 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip1.SuspendLayout();
			this.tableLayoutPanel_Top.SuspendLayout();
			this.tabControlTop.SuspendLayout();
			this.tabPageMain.SuspendLayout();
			this.tableLayoutPanel_Main.SuspendLayout();
			this.flowLayoutPanel_ToolStrips.SuspendLayout();
			this.toolStrip_Shapes.SuspendLayout();
			this.toolStrip_edit.SuspendLayout();
			this.toolStrip_Filters.SuspendLayout();
			this.toolStrip_Filters2.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.pnlZoom.SuspendLayout();
			this.pnlSize.SuspendLayout();
			this.nudMainImageSize.BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picBoxMain)).BeginInit();
			this.tabPagePreview.SuspendLayout();
			this.panel_OkCancel.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			//
			//menuStrip1
			//
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.editToolStripMenuItem,
			this.shapeToolStripMenuItem,
			this.toolsToolStripMenuItem,
			this.helpToolStripMenuItem
		});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(1028, 24);
			this.menuStrip1.TabIndex = 6;
			this.menuStrip1.Text = "menuStrip2";
			//
			//fileToolStripMenuItem
			//
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_LoadSettings,
			this.saveToolStripMenuItem,
			this.toolStripMenuItem_SaveSettings,
			this.toolStripSeparator1,
			this.openImageMenuItem,
			this.replaceImageToolStripMenuItem,
			this.loadSurveyToolStripMenuItem,
			this.toolStripMenuItem_ImportHtmlImageMap,
			this.toolStripMenuItem_ImportData,
			this.createThumbnailToolStripMenuItem,
			this.saveAsToolStripMenuItem,
			this.toolStripMenuItem_ExportAsImage,
			this.toolStripSeparator2,
			this.closeToolStripMenuItem
		});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.fileToolStripMenuItem.Text = "&File";
			//
			//toolStripMenuItem_LoadSettings
			//
			this.toolStripMenuItem_LoadSettings.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem_LoadSettings.Image");
			this.toolStripMenuItem_LoadSettings.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem_LoadSettings.Name = "toolStripMenuItem_LoadSettings";
			this.toolStripMenuItem_LoadSettings.Size = new System.Drawing.Size(214, 28);
			this.toolStripMenuItem_LoadSettings.Text = "&Load map control...";
			this.toolStripMenuItem_LoadSettings.Click += new System.EventHandler(this.toolStripMenuItem_LoadSettings_Click);
			//
			//saveToolStripMenuItem
			//
			this.saveToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("saveToolStripMenuItem.Image");
			this.saveToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+S";
			this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(214, 28);
			this.saveToolStripMenuItem.Text = "&Save map control...";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			//
			//toolStripMenuItem_SaveSettings
			//
			this.toolStripMenuItem_SaveSettings.Image = (System.Drawing.Image)resources.GetObject("toolStripMenuItem_SaveSettings.Image");
			this.toolStripMenuItem_SaveSettings.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripMenuItem_SaveSettings.Name = "toolStripMenuItem_SaveSettings";
			this.toolStripMenuItem_SaveSettings.Size = new System.Drawing.Size(214, 28);
			this.toolStripMenuItem_SaveSettings.Text = "Save map control &As...";
			this.toolStripMenuItem_SaveSettings.Click += new System.EventHandler(this.toolStripMenuItem_SaveSettings_Click);
			//
			//toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(211, 6);
			//
			//openImageMenuItem
			//
			this.openImageMenuItem.Name = "openImageMenuItem";
			this.openImageMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
			this.openImageMenuItem.Size = new System.Drawing.Size(214, 28);
			this.openImageMenuItem.Text = "&Open image...";
			this.openImageMenuItem.Click += new System.EventHandler(this.openImageMenuItem_Click);
			//
			//replaceImageToolStripMenuItem
			//
			this.replaceImageToolStripMenuItem.Name = "replaceImageToolStripMenuItem";
			this.replaceImageToolStripMenuItem.Size = new System.Drawing.Size(214, 28);
			this.replaceImageToolStripMenuItem.Text = "&Import image...";
			this.replaceImageToolStripMenuItem.Click += new System.EventHandler(this.replaceImageToolStripMenuItem_Click);
			//
			//loadSurveyToolStripMenuItem
			//
			this.loadSurveyToolStripMenuItem.Name = "loadSurveyToolStripMenuItem";
			this.loadSurveyToolStripMenuItem.Size = new System.Drawing.Size(214, 28);
			this.loadSurveyToolStripMenuItem.Text = "Import &variable...";
			this.loadSurveyToolStripMenuItem.Click += new System.EventHandler(this.loadSurveyToolStripMenuItem_Click);
			//
			//toolStripMenuItem_ImportHtmlImageMap
			//
			this.toolStripMenuItem_ImportHtmlImageMap.Name = "toolStripMenuItem_ImportHtmlImageMap";
			this.toolStripMenuItem_ImportHtmlImageMap.Size = new System.Drawing.Size(214, 28);
			this.toolStripMenuItem_ImportHtmlImageMap.Text = "Import &HTML map...";
			this.toolStripMenuItem_ImportHtmlImageMap.Click += new System.EventHandler(this.toolStripMenuItem_ImportHtmlImageMap_Click);
			//
			//toolStripMenuItem_ImportData
			//
			this.toolStripMenuItem_ImportData.Name = "toolStripMenuItem_ImportData";
			this.toolStripMenuItem_ImportData.Size = new System.Drawing.Size(214, 28);
			this.toolStripMenuItem_ImportData.Text = "Import &data";
			this.toolStripMenuItem_ImportData.Click += new System.EventHandler(this.toolStripMenuItem_ImportData_Click);
			//
			//createThumbnailToolStripMenuItem
			//
			this.createThumbnailToolStripMenuItem.Name = "createThumbnailToolStripMenuItem";
			this.createThumbnailToolStripMenuItem.Size = new System.Drawing.Size(214, 28);
			this.createThumbnailToolStripMenuItem.Text = "&Create thumbnail";
			this.createThumbnailToolStripMenuItem.Click += new System.EventHandler(this.createThumbnailToolStripMenuItem_Click);
			//
			//saveAsToolStripMenuItem
			//
			this.saveAsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.questionnaireModeToolStripMenuItem,
			this.resultsModeToolStripMenuItem
		});
			this.saveAsToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(214, 28);
			this.saveAsToolStripMenuItem.Text = "&Export to HTML";
			this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
			//
			//questionnaireModeToolStripMenuItem
			//
			this.questionnaireModeToolStripMenuItem.Name = "questionnaireModeToolStripMenuItem";
			this.questionnaireModeToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.questionnaireModeToolStripMenuItem.Text = "&Questionnaire mode...";
			this.questionnaireModeToolStripMenuItem.Click += new System.EventHandler(this.questionnaireModeToolStripMenuItem_Click);
			//
			//resultsModeToolStripMenuItem
			//
			this.resultsModeToolStripMenuItem.Name = "resultsModeToolStripMenuItem";
			this.resultsModeToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
			this.resultsModeToolStripMenuItem.Text = "&Results mode...";
			this.resultsModeToolStripMenuItem.Click += new System.EventHandler(this.resultsModeToolStripMenuItem_Click);
			//
			//toolStripMenuItem_ExportAsImage
			//
			this.toolStripMenuItem_ExportAsImage.Name = "toolStripMenuItem_ExportAsImage";
			this.toolStripMenuItem_ExportAsImage.Size = new System.Drawing.Size(214, 28);
			this.toolStripMenuItem_ExportAsImage.Text = "Ex&port as image";
			this.toolStripMenuItem_ExportAsImage.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
			//
			//toolStripSeparator2
			//
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(211, 6);
			//
			//closeToolStripMenuItem
			//
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			this.closeToolStripMenuItem.Size = new System.Drawing.Size(214, 28);
			this.closeToolStripMenuItem.Text = "E&xit";
			this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
			//
			//editToolStripMenuItem
			//
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.undoCtrlZToolStripMenuItem,
			this.redoCtrlYToolStripMenuItem,
			this.toolStripSeparator6,
			this.copyCtrlCToolStripMenuItem1,
			this.pasteCtrlVToolStripMenuItem1,
			this.toolStripSeparator9,
			this.selectAllToolStripMenuItem,
			this.deleteToolStripMenuItem
		});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.editToolStripMenuItem.Text = "&Edit";
			//
			//undoCtrlZToolStripMenuItem
			//
			this.undoCtrlZToolStripMenuItem.Image = ZalleLia.Properties.Resources.undo;
			this.undoCtrlZToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.undoCtrlZToolStripMenuItem.Name = "undoCtrlZToolStripMenuItem";
			this.undoCtrlZToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Z";
			this.undoCtrlZToolStripMenuItem.Size = new System.Drawing.Size(163, 28);
			this.undoCtrlZToolStripMenuItem.Text = "&Undo";
			this.undoCtrlZToolStripMenuItem.Click += new System.EventHandler(this.undoCtrlZToolStripMenuItem_Click);
			//
			//redoCtrlYToolStripMenuItem
			//
			this.redoCtrlYToolStripMenuItem.Image = ZalleLia.Properties.Resources.redo;
			this.redoCtrlYToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.redoCtrlYToolStripMenuItem.Name = "redoCtrlYToolStripMenuItem";
			this.redoCtrlYToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Y";
			this.redoCtrlYToolStripMenuItem.Size = new System.Drawing.Size(163, 28);
			this.redoCtrlYToolStripMenuItem.Text = "&Redo";
			this.redoCtrlYToolStripMenuItem.Click += new System.EventHandler(this.redoCtrlYToolStripMenuItem_Click);
			//
			//toolStripSeparator6
			//
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(160, 6);
			//
			//copyCtrlCToolStripMenuItem1
			//
			this.copyCtrlCToolStripMenuItem1.Image = ZalleLia.Properties.Resources.copy;
			this.copyCtrlCToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.copyCtrlCToolStripMenuItem1.Name = "copyCtrlCToolStripMenuItem1";
			this.copyCtrlCToolStripMenuItem1.ShortcutKeyDisplayString = "Ctrl+C";
			this.copyCtrlCToolStripMenuItem1.Size = new System.Drawing.Size(163, 28);
			this.copyCtrlCToolStripMenuItem1.Text = "&Copy";
			this.copyCtrlCToolStripMenuItem1.Click += new System.EventHandler(this.copyCtrlCToolStripMenuItem1_Click);
			//
			//pasteCtrlVToolStripMenuItem1
			//
			this.pasteCtrlVToolStripMenuItem1.Image = ZalleLia.Properties.Resources.paste;
			this.pasteCtrlVToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.pasteCtrlVToolStripMenuItem1.Name = "pasteCtrlVToolStripMenuItem1";
			this.pasteCtrlVToolStripMenuItem1.ShortcutKeyDisplayString = "Ctrl+V";
			this.pasteCtrlVToolStripMenuItem1.Size = new System.Drawing.Size(163, 28);
			this.pasteCtrlVToolStripMenuItem1.Text = "&Paste";
			this.pasteCtrlVToolStripMenuItem1.Click += new System.EventHandler(this.pasteCtrlVToolStripMenuItem1_Click);
			//
			//toolStripSeparator9
			//
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(160, 6);
			//
			//selectAllToolStripMenuItem
			//
			this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
			this.selectAllToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+A";
			this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(163, 28);
			this.selectAllToolStripMenuItem.Text = "Select &All";
			this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
			//
			//deleteToolStripMenuItem
			//
			this.deleteToolStripMenuItem.Image = ZalleLia.Properties.Resources.cross;
			this.deleteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.ShortcutKeyDisplayString = "Del";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(163, 28);
			this.deleteToolStripMenuItem.Text = "&Delete";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			//
			//shapeToolStripMenuItem
			//
			this.shapeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.typeToolStripMenuItem,
			this.formatToolStripMenuItem1,
			this.assignToCodeToolStripMenuItem1,
			this.rotateToolStripMenuItem,
			this.makeInactiveToolStripMenuItem2,
			this.bringToFrontToolStripMenuItem,
			this.sendToBackToolStripMenuItem
		});
			this.shapeToolStripMenuItem.Enabled = false;
			this.shapeToolStripMenuItem.Name = "shapeToolStripMenuItem";
			this.shapeToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
			this.shapeToolStripMenuItem.Text = "&Shape";
			this.shapeToolStripMenuItem.DropDownOpening += new System.EventHandler(this.shapeToolStripMenuItem_DropDownOpening);
			//
			//typeToolStripMenuItem
			//
			this.typeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.polygonToolStripMenuItem1,
			this.rectangleToolStripMenuItem1,
			this.squareToolStripMenuItem1,
			this.circleToolStripMenuItem1
		});
			this.typeToolStripMenuItem.Name = "typeToolStripMenuItem";
			this.typeToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.typeToolStripMenuItem.Text = "&Type";
			//
			//polygonToolStripMenuItem1
			//
			this.polygonToolStripMenuItem1.Name = "polygonToolStripMenuItem1";
			this.polygonToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
			this.polygonToolStripMenuItem1.Text = "&Polygon";
			this.polygonToolStripMenuItem1.Click += new System.EventHandler(this.polygonToolStripMenuItem1_Click);
			//
			//rectangleToolStripMenuItem1
			//
			this.rectangleToolStripMenuItem1.Name = "rectangleToolStripMenuItem1";
			this.rectangleToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
			this.rectangleToolStripMenuItem1.Text = "&Rectangle";
			this.rectangleToolStripMenuItem1.Click += new System.EventHandler(this.rectangleToolStripMenuItem1_Click);
			//
			//squareToolStripMenuItem1
			//
			this.squareToolStripMenuItem1.Name = "squareToolStripMenuItem1";
			this.squareToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
			this.squareToolStripMenuItem1.Text = "&Square";
			this.squareToolStripMenuItem1.Click += new System.EventHandler(this.squareToolStripMenuItem1_Click);
			//
			//circleToolStripMenuItem1
			//
			this.circleToolStripMenuItem1.Name = "circleToolStripMenuItem1";
			this.circleToolStripMenuItem1.Size = new System.Drawing.Size(122, 22);
			this.circleToolStripMenuItem1.Text = "&Circle";
			this.circleToolStripMenuItem1.Click += new System.EventHandler(this.circleToolStripMenuItem1_Click);
			//
			//formatToolStripMenuItem1
			//
			this.formatToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fillToolStripMenuItem1,
			this.colourFilterToolStripMenuItem1,
			this.grayscaleToolStripMenuItem1,
			this.invertColoursToolStripMenuItem1,
			this.blurToolStripMenuItem1,
			this.oilPaintingEffectToolStripMenuItem1,
			this.embossToolStripMenuItem1,
			this.edgeDetectionToolStripMenuItem1,
			this.clearFiltersToolStripMenuItem1,
			this.toolStripSeparator7,
			this.brightnesscontrastToolStripMenuItem1,
			this.outlinePenToolStripMenuItem1
		});
			this.formatToolStripMenuItem1.Name = "formatToolStripMenuItem1";
			this.formatToolStripMenuItem1.Size = new System.Drawing.Size(144, 22);
			this.formatToolStripMenuItem1.Text = "&Format";
			//
			//fillToolStripMenuItem1
			//
			this.fillToolStripMenuItem1.Image = ZalleLia.Properties.Resources.fill_btn;
			this.fillToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.fillToolStripMenuItem1.Name = "fillToolStripMenuItem1";
			this.fillToolStripMenuItem1.Size = new System.Drawing.Size(193, 28);
			this.fillToolStripMenuItem1.Text = "&Fill...";
			this.fillToolStripMenuItem1.Click += new System.EventHandler(this.fill_Click);
			//
			//colourFilterToolStripMenuItem1
			//
			this.colourFilterToolStripMenuItem1.Image = ZalleLia.Properties.Resources.overlay;
			this.colourFilterToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.colourFilterToolStripMenuItem1.Name = "colourFilterToolStripMenuItem1";
			this.colourFilterToolStripMenuItem1.Size = new System.Drawing.Size(193, 28);
			this.colourFilterToolStripMenuItem1.Text = "&Colour filter...";
			this.colourFilterToolStripMenuItem1.Click += new System.EventHandler(this.colourFilter_Click);
			//
			//grayscaleToolStripMenuItem1
			//
			this.grayscaleToolStripMenuItem1.Image = ZalleLia.Properties.Resources.grayscale_btn;
			this.grayscaleToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.grayscaleToolStripMenuItem1.Name = "grayscaleToolStripMenuItem1";
			this.grayscaleToolStripMenuItem1.Size = new System.Drawing.Size(193, 28);
			this.grayscaleToolStripMenuItem1.Text = "&Grayscale...";
			this.grayscaleToolStripMenuItem1.Click += new System.EventHandler(this.grayScale_Click);
			//
			//invertColoursToolStripMenuItem1
			//
			this.invertColoursToolStripMenuItem1.Image = ZalleLia.Properties.Resources.invert_btn;
			this.invertColoursToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.invertColoursToolStripMenuItem1.Name = "invertColoursToolStripMenuItem1";
			this.invertColoursToolStripMenuItem1.Size = new System.Drawing.Size(193, 28);
			this.invertColoursToolStripMenuItem1.Text = "&Invert colours...";
			this.invertColoursToolStripMenuItem1.Click += new System.EventHandler(this.invert_Click);
			//
			//blurToolStripMenuItem1
			//
			this.blurToolStripMenuItem1.Image = ZalleLia.Properties.Resources.blur2_btn;
			this.blurToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.blurToolStripMenuItem1.Name = "blurToolStripMenuItem1";
			this.blurToolStripMenuItem1.Size = new System.Drawing.Size(193, 28);
			this.blurToolStripMenuItem1.Text = "&Blur...";
			this.blurToolStripMenuItem1.Click += new System.EventHandler(this.blur_Click);
			//
			//oilPaintingEffectToolStripMenuItem1
			//
			this.oilPaintingEffectToolStripMenuItem1.Image = ZalleLia.Properties.Resources.oil_painting_btn;
			this.oilPaintingEffectToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.oilPaintingEffectToolStripMenuItem1.Name = "oilPaintingEffectToolStripMenuItem1";
			this.oilPaintingEffectToolStripMenuItem1.Size = new System.Drawing.Size(193, 28);
			this.oilPaintingEffectToolStripMenuItem1.Text = "&Oil painting effect...";
			this.oilPaintingEffectToolStripMenuItem1.Click += new System.EventHandler(this.oilPainting_Click);
			//
			//embossToolStripMenuItem1
			//
			this.embossToolStripMenuItem1.Image = ZalleLia.Properties.Resources.emboss_btn;
			this.embossToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.embossToolStripMenuItem1.Name = "embossToolStripMenuItem1";
			this.embossToolStripMenuItem1.Size = new System.Drawing.Size(193, 28);
			this.embossToolStripMenuItem1.Text = "&Emboss...";
			this.embossToolStripMenuItem1.Click += new System.EventHandler(this.emboss_btn_Click);
			//
			//edgeDetectionToolStripMenuItem1
			//
			this.edgeDetectionToolStripMenuItem1.Image = ZalleLia.Properties.Resources.edge_btn;
			this.edgeDetectionToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.edgeDetectionToolStripMenuItem1.Name = "edgeDetectionToolStripMenuItem1";
			this.edgeDetectionToolStripMenuItem1.Size = new System.Drawing.Size(193, 28);
			this.edgeDetectionToolStripMenuItem1.Text = "Edge &detection";
			this.edgeDetectionToolStripMenuItem1.Click += new System.EventHandler(this.edgeDetection_Click);
			//
			//clearFiltersToolStripMenuItem1
			//
			this.clearFiltersToolStripMenuItem1.Image = ZalleLia.Properties.Resources.no_filter_btn;
			this.clearFiltersToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.clearFiltersToolStripMenuItem1.Name = "clearFiltersToolStripMenuItem1";
			this.clearFiltersToolStripMenuItem1.Size = new System.Drawing.Size(193, 28);
			this.clearFiltersToolStripMenuItem1.Text = "C&lear filters";
			this.clearFiltersToolStripMenuItem1.Click += new System.EventHandler(this.noFilter_btn_Click);
			//
			//toolStripSeparator7
			//
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(190, 6);
			//
			//brightnesscontrastToolStripMenuItem1
			//
			this.brightnesscontrastToolStripMenuItem1.Image = ZalleLia.Properties.Resources.brightness_contrast_btn;
			this.brightnesscontrastToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.brightnesscontrastToolStripMenuItem1.Name = "brightnesscontrastToolStripMenuItem1";
			this.brightnesscontrastToolStripMenuItem1.Size = new System.Drawing.Size(193, 28);
			this.brightnesscontrastToolStripMenuItem1.Text = "B&rightness / contrast...";
			this.brightnesscontrastToolStripMenuItem1.Click += new System.EventHandler(this.brightnessContrast_btn_Click);
			//
			//outlinePenToolStripMenuItem1
			//
			this.outlinePenToolStripMenuItem1.Image = ZalleLia.Properties.Resources.pen_btn;
			this.outlinePenToolStripMenuItem1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.outlinePenToolStripMenuItem1.Name = "outlinePenToolStripMenuItem1";
			this.outlinePenToolStripMenuItem1.Size = new System.Drawing.Size(193, 28);
			this.outlinePenToolStripMenuItem1.Text = "Outline &pen...";
			this.outlinePenToolStripMenuItem1.Click += new System.EventHandler(this.outlinePenToolStripMenuItem1_Click);
			//
			//assignToCodeToolStripMenuItem1
			//
			this.assignToCodeToolStripMenuItem1.Name = "assignToCodeToolStripMenuItem1";
			this.assignToCodeToolStripMenuItem1.Size = new System.Drawing.Size(144, 22);
			this.assignToCodeToolStripMenuItem1.Text = "&Assign to code";
			this.assignToCodeToolStripMenuItem1.Click += new System.EventHandler(this.assignToCodeToolStripMenuItem_Click);
			//
			//rotateToolStripMenuItem
			//
			this.rotateToolStripMenuItem.Name = "rotateToolStripMenuItem";
			this.rotateToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.rotateToolStripMenuItem.Text = "&Rotate...";
			this.rotateToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem_Rotate_Click);
			//
			//makeInactiveToolStripMenuItem2
			//
			this.makeInactiveToolStripMenuItem2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.makeInactiveToolStripMenuItem2.Name = "makeInactiveToolStripMenuItem2";
			this.makeInactiveToolStripMenuItem2.Size = new System.Drawing.Size(144, 22);
			this.makeInactiveToolStripMenuItem2.Text = "&Make inactive";
			this.makeInactiveToolStripMenuItem2.Click += new System.EventHandler(this.makeInactiveToolStripMenuItem2_Click);
			//
			//bringToFrontToolStripMenuItem
			//
			this.bringToFrontToolStripMenuItem.Name = "bringToFrontToolStripMenuItem";
			this.bringToFrontToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.bringToFrontToolStripMenuItem.Text = "&Bring to front";
			this.bringToFrontToolStripMenuItem.Click += new System.EventHandler(this.bringToFrontToolStripMenuItem_Click);
			//
			//sendToBackToolStripMenuItem
			//
			this.sendToBackToolStripMenuItem.Name = "sendToBackToolStripMenuItem";
			this.sendToBackToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
			this.sendToBackToolStripMenuItem.Text = "&Send to back";
			this.sendToBackToolStripMenuItem.Click += new System.EventHandler(this.sendToBackToolStripMenuItem_Click);
			//
			//toolsToolStripMenuItem
			//
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.polygonToolStripMenuItem,
			this.rectangleToolStripMenuItem,
			this.squareToolStripMenuItem,
			this.circleToolStripMenuItem,
			this.toolStripSeparator4,
			this.toolStripMenuItem_Options
		});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.toolsToolStripMenuItem.Text = "&Tools";
			//
			//polygonToolStripMenuItem
			//
			this.polygonToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("polygonToolStripMenuItem.Image");
			this.polygonToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.polygonToolStripMenuItem.Name = "polygonToolStripMenuItem";
			this.polygonToolStripMenuItem.Size = new System.Drawing.Size(130, 28);
			this.polygonToolStripMenuItem.Text = "&Polygon";
			this.polygonToolStripMenuItem.Click += new System.EventHandler(this.polygonToolStripMenuItem_Click);
			//
			//rectangleToolStripMenuItem
			//
			this.rectangleToolStripMenuItem.Image = ZalleLia.Properties.Resources.rectangle_btn;
			this.rectangleToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.rectangleToolStripMenuItem.Name = "rectangleToolStripMenuItem";
			this.rectangleToolStripMenuItem.Size = new System.Drawing.Size(130, 28);
			this.rectangleToolStripMenuItem.Text = "&Rectangle";
			this.rectangleToolStripMenuItem.Click += new System.EventHandler(this.rectangleToolStripMenuItem_Click);
			//
			//squareToolStripMenuItem
			//
			this.squareToolStripMenuItem.Image = ZalleLia.Properties.Resources.square_btn;
			this.squareToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.squareToolStripMenuItem.Name = "squareToolStripMenuItem";
			this.squareToolStripMenuItem.Size = new System.Drawing.Size(130, 28);
			this.squareToolStripMenuItem.Text = "&Square";
			this.squareToolStripMenuItem.Click += new System.EventHandler(this.squareToolStripMenuItem_Click);
			//
			//circleToolStripMenuItem
			//
			this.circleToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("circleToolStripMenuItem.Image");
			this.circleToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.circleToolStripMenuItem.Name = "circleToolStripMenuItem";
			this.circleToolStripMenuItem.Size = new System.Drawing.Size(130, 28);
			this.circleToolStripMenuItem.Text = "&Circle";
			this.circleToolStripMenuItem.Click += new System.EventHandler(this.circleToolStripMenuItem_Click);
			//
			//toolStripSeparator4
			//
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(127, 6);
			//
			//toolStripMenuItem_Options
			//
			this.toolStripMenuItem_Options.Name = "toolStripMenuItem_Options";
			this.toolStripMenuItem_Options.Size = new System.Drawing.Size(130, 28);
			this.toolStripMenuItem_Options.Text = "&Options...";
			this.toolStripMenuItem_Options.Click += new System.EventHandler(this.toolStripMenuItem_Options_Click);
			//
			//helpToolStripMenuItem
			//
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.contentsToolStripMenuItem,
			this.toolStripSeparator10,
			this.aboutToolStripMenuItem
		});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.helpToolStripMenuItem.Text = "&Help";
			//
			//contentsToolStripMenuItem
			//
			this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
			this.contentsToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
			this.contentsToolStripMenuItem.Text = "Contents";
			this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
			//
			//toolStripSeparator10
			//
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(115, 6);
			//
			//aboutToolStripMenuItem
			//
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
			this.aboutToolStripMenuItem.Text = "&About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			//
			//tableLayoutPanel_Top
			//
			this.tableLayoutPanel_Top.ColumnCount = 1;
			this.tableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			this.tableLayoutPanel_Top.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			this.tableLayoutPanel_Top.Controls.Add(this.tabControlTop, 0, 0);
			this.tableLayoutPanel_Top.Controls.Add(this.panel_OkCancel, 0, 1);
			this.tableLayoutPanel_Top.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel_Top.Location = new System.Drawing.Point(0, 24);
			this.tableLayoutPanel_Top.Name = "tableLayoutPanel_Top";
			this.tableLayoutPanel_Top.RowCount = 2;
			this.tableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel_Top.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32f));
			this.tableLayoutPanel_Top.Size = new System.Drawing.Size(1028, 532);
			this.tableLayoutPanel_Top.TabIndex = 11;
			//
			//tabControlTop
			//
			this.tabControlTop.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.tabControlTop.Controls.Add(this.tabPageMain);
			this.tabControlTop.Controls.Add(this.tabPagePreview);
			this.tabControlTop.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlTop.Location = new System.Drawing.Point(0, 0);
			this.tabControlTop.Margin = new System.Windows.Forms.Padding(0);
			this.tabControlTop.Name = "tabControlTop";
			this.tabControlTop.SelectedIndex = 0;
			this.tabControlTop.Size = new System.Drawing.Size(1028, 500);
			this.tabControlTop.TabIndex = 11;
			this.tabControlTop.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.tabControlTop_PreviewKeyDown);
			this.tabControlTop.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tabControlTop_KeyUp);
			this.tabControlTop.SelectedIndexChanged += new System.EventHandler(this.tabControlTop_SelectedIndexChanged);
			this.tabControlTop.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControlTop_KeyDown);
			//
			//tabPageMain
			//
			this.tabPageMain.AutoScroll = true;
			this.tabPageMain.Controls.Add(this.tableLayoutPanel_Main);
			this.tabPageMain.Location = new System.Drawing.Point(4, 4);
			this.tabPageMain.Name = "tabPageMain";
			this.tabPageMain.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageMain.Size = new System.Drawing.Size(1020, 474);
			this.tabPageMain.TabIndex = 0;
			this.tabPageMain.Text = "Designer";
			this.tabPageMain.UseVisualStyleBackColor = true;
			//
			//tableLayoutPanel_Main
			//
			this.tableLayoutPanel_Main.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel_Main.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel_Main.ColumnCount = 3;
			this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250f));
			this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 83f));
			this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel_Main.Controls.Add(this.flowLayoutPanel_ToolStrips, 0, 0);
			this.tableLayoutPanel_Main.Controls.Add(this.panel1, 0, 1);
			this.tableLayoutPanel_Main.Controls.Add(this.lblCoords, 1, 2);
			this.tableLayoutPanel_Main.Controls.Add(this.lblCodeLabel, 0, 2);
			this.tableLayoutPanel_Main.Location = new System.Drawing.Point(2, 3);
			this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
			this.tableLayoutPanel_Main.RowCount = 3;
			this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
			this.tableLayoutPanel_Main.Size = new System.Drawing.Size(1017, 472);
			this.tableLayoutPanel_Main.TabIndex = 3;
			this.tableLayoutPanel_Main.MouseEnter += new System.EventHandler(this.tableLayoutPanel_Main_MouseEnter);
			//
			//flowLayoutPanel_ToolStrips
			//
			this.flowLayoutPanel_ToolStrips.AutoSize = true;
			this.flowLayoutPanel_ToolStrips.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel_Main.SetColumnSpan(this.flowLayoutPanel_ToolStrips, 3);
			this.flowLayoutPanel_ToolStrips.Controls.Add(this.toolStrip_Shapes);
			this.flowLayoutPanel_ToolStrips.Controls.Add(this.toolStrip_edit);
			this.flowLayoutPanel_ToolStrips.Controls.Add(this.toolStrip_Filters);
			this.flowLayoutPanel_ToolStrips.Controls.Add(this.toolStrip_Filters2);
			this.flowLayoutPanel_ToolStrips.Controls.Add(this.toolStrip1);
			this.flowLayoutPanel_ToolStrips.Controls.Add(this.pnlZoom);
			this.flowLayoutPanel_ToolStrips.Controls.Add(this.pnlSize);
			this.flowLayoutPanel_ToolStrips.Location = new System.Drawing.Point(0, 0);
			this.flowLayoutPanel_ToolStrips.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanel_ToolStrips.Name = "flowLayoutPanel_ToolStrips";
			this.flowLayoutPanel_ToolStrips.Size = new System.Drawing.Size(919, 29);
			this.flowLayoutPanel_ToolStrips.TabIndex = 55;
			//
			//toolStrip_Shapes
			//
			this.toolStrip_Shapes.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip_Shapes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.cbPolygon,
			this.cbRectangle,
			this.cbSquare,
			this.cbCircle
		});
			this.toolStrip_Shapes.Location = new System.Drawing.Point(0, 0);
			this.toolStrip_Shapes.Name = "toolStrip_Shapes";
			this.toolStrip_Shapes.Size = new System.Drawing.Size(118, 29);
			this.toolStrip_Shapes.TabIndex = 53;
			this.toolStrip_Shapes.TabStop = true;
			this.toolStrip_Shapes.Text = "toolStrip2";
			this.toolStrip_Shapes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.toolStrip_Shapes_MouseDoubleClick);
			//
			//cbPolygon
			//
			this.cbPolygon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cbPolygon.Image = (System.Drawing.Image)resources.GetObject("cbPolygon.Image");
			this.cbPolygon.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cbPolygon.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbPolygon.Name = "cbPolygon";
			this.cbPolygon.Size = new System.Drawing.Size(27, 26);
			this.cbPolygon.Text = "Draw new polygon";
			this.cbPolygon.ToolTipText = "Draw new polygon";
			this.cbPolygon.DoubleClick += new System.EventHandler(this.cbPolygon_DoubleClick);
			this.cbPolygon.Click += new System.EventHandler(this.cbPolygon_Click);
			//
			//cbRectangle
			//
			this.cbRectangle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cbRectangle.Image = ZalleLia.Properties.Resources.rectangle_btn;
			this.cbRectangle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cbRectangle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbRectangle.Name = "cbRectangle";
			this.cbRectangle.Size = new System.Drawing.Size(27, 26);
			this.cbRectangle.Text = "toolStripButton7";
			this.cbRectangle.ToolTipText = "Draw new rectangle";
			this.cbRectangle.Click += new System.EventHandler(this.cbRectangle_CheckedChanged);
			//
			//cbSquare
			//
			this.cbSquare.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cbSquare.Image = ZalleLia.Properties.Resources.square_btn;
			this.cbSquare.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cbSquare.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbSquare.Name = "cbSquare";
			this.cbSquare.Size = new System.Drawing.Size(27, 26);
			this.cbSquare.Text = "toolStripButton8";
			this.cbSquare.ToolTipText = "Draw new square";
			this.cbSquare.Click += new System.EventHandler(this.cbSquare_CheckedChanged);
			//
			//cbCircle
			//
			this.cbCircle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cbCircle.Image = (System.Drawing.Image)resources.GetObject("cbCircle.Image");
			this.cbCircle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cbCircle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cbCircle.Name = "cbCircle";
			this.cbCircle.Size = new System.Drawing.Size(27, 26);
			this.cbCircle.Text = "toolStripButton9";
			this.cbCircle.ToolTipText = "Draw new circle";
			this.cbCircle.Click += new System.EventHandler(this.cbCircle_CheckedChanged);
			//
			//toolStrip_edit
			//
			this.toolStrip_edit.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip_edit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton_copy,
			this.toolStripButton1_paste,
			this.toolStripButton_formatPainter,
			this.toolStripButton_delete,
			this.toolStripSeparator8,
			this.toolStripButton1_undo,
			this.toolStripButton_redo
		});
			this.toolStrip_edit.Location = new System.Drawing.Point(118, 0);
			this.toolStrip_edit.Name = "toolStrip_edit";
			this.toolStrip_edit.Size = new System.Drawing.Size(178, 29);
			this.toolStrip_edit.TabIndex = 52;
			this.toolStrip_edit.TabStop = true;
			this.toolStrip_edit.Text = "toolStrip1";
			this.toolStrip_edit.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.toolStrip_edit_MouseDoubleClick);
			//
			//toolStripButton_copy
			//
			this.toolStripButton_copy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_copy.Image = ZalleLia.Properties.Resources.copy;
			this.toolStripButton_copy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton_copy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton_copy.Name = "toolStripButton_copy";
			this.toolStripButton_copy.Size = new System.Drawing.Size(27, 26);
			this.toolStripButton_copy.Text = "Copy";
			this.toolStripButton_copy.Click += new System.EventHandler(this.toolStripButton_copy_Click);
			//
			//toolStripButton1_paste
			//
			this.toolStripButton1_paste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1_paste.Image = ZalleLia.Properties.Resources.paste;
			this.toolStripButton1_paste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton1_paste.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1_paste.Name = "toolStripButton1_paste";
			this.toolStripButton1_paste.Size = new System.Drawing.Size(27, 26);
			this.toolStripButton1_paste.Text = "Paste";
			this.toolStripButton1_paste.Click += new System.EventHandler(this.toolStripButton1_paste_Click);
			//
			//toolStripButton_formatPainter
			//
			this.toolStripButton_formatPainter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_formatPainter.Image = ZalleLia.Properties.Resources.format_painter_btn;
			this.toolStripButton_formatPainter.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton_formatPainter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton_formatPainter.Name = "toolStripButton_formatPainter";
			this.toolStripButton_formatPainter.Size = new System.Drawing.Size(27, 26);
			this.toolStripButton_formatPainter.Text = "Format painter";
			this.toolStripButton_formatPainter.Click += new System.EventHandler(this.toolStripButton_formatPainter_Click);
			//
			//toolStripButton_delete
			//
			this.toolStripButton_delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_delete.Image = ZalleLia.Properties.Resources.cross;
			this.toolStripButton_delete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton_delete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton_delete.Name = "toolStripButton_delete";
			this.toolStripButton_delete.Size = new System.Drawing.Size(27, 26);
			this.toolStripButton_delete.Text = "Delete";
			this.toolStripButton_delete.Click += new System.EventHandler(this.toolStripButton_delete_Click);
			//
			//toolStripSeparator8
			//
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(6, 29);
			//
			//toolStripButton1_undo
			//
			this.toolStripButton1_undo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1_undo.Image = ZalleLia.Properties.Resources.undo;
			this.toolStripButton1_undo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton1_undo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1_undo.Name = "toolStripButton1_undo";
			this.toolStripButton1_undo.Size = new System.Drawing.Size(27, 26);
			this.toolStripButton1_undo.Text = "Undo";
			this.toolStripButton1_undo.Click += new System.EventHandler(this.toolStripButton1_Click);
			//
			//toolStripButton_redo
			//
			this.toolStripButton_redo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_redo.Image = ZalleLia.Properties.Resources.redo;
			this.toolStripButton_redo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton_redo.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton_redo.Name = "toolStripButton_redo";
			this.toolStripButton_redo.Size = new System.Drawing.Size(27, 26);
			this.toolStripButton_redo.Text = "Redo";
			this.toolStripButton_redo.Click += new System.EventHandler(this.toolStripButton2_Click);
			//
			//toolStrip_Filters
			//
			this.toolStrip_Filters.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip_Filters.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fill_btn,
			this.colourFilter_btn,
			this.grayScale_btn,
			this.invert_btn,
			this.blur_btn,
			this.oilPainting_btn,
			this.emboss_btn,
			this.edgeDetection_btn,
			this.noFilter_btn
		});
			this.toolStrip_Filters.Location = new System.Drawing.Point(296, 0);
			this.toolStrip_Filters.Name = "toolStrip_Filters";
			this.toolStrip_Filters.Size = new System.Drawing.Size(253, 29);
			this.toolStrip_Filters.TabIndex = 30;
			this.toolStrip_Filters.TabStop = true;
			this.toolStrip_Filters.Text = "toolStrip1";
			//
			//fill_btn
			//
			this.fill_btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.fill_btn.Image = ZalleLia.Properties.Resources.fill_btn;
			this.fill_btn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.fill_btn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fill_btn.Name = "fill_btn";
			this.fill_btn.Size = new System.Drawing.Size(27, 26);
			this.fill_btn.Text = "toolStripButton4";
			this.fill_btn.ToolTipText = "Fill";
			this.fill_btn.Click += new System.EventHandler(this.fill_Click);
			//
			//colourFilter_btn
			//
			this.colourFilter_btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.colourFilter_btn.Image = ZalleLia.Properties.Resources.overlay;
			this.colourFilter_btn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.colourFilter_btn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.colourFilter_btn.Name = "colourFilter_btn";
			this.colourFilter_btn.Size = new System.Drawing.Size(27, 26);
			this.colourFilter_btn.Text = "toolStripButton3";
			this.colourFilter_btn.ToolTipText = "Colour filter";
			this.colourFilter_btn.Click += new System.EventHandler(this.colourFilter_Click);
			//
			//grayScale_btn
			//
			this.grayScale_btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.grayScale_btn.Image = ZalleLia.Properties.Resources.grayscale_btn;
			this.grayScale_btn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.grayScale_btn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.grayScale_btn.Name = "grayScale_btn";
			this.grayScale_btn.Size = new System.Drawing.Size(27, 26);
			this.grayScale_btn.Text = "toolStripButton13";
			this.grayScale_btn.ToolTipText = "Convert to grayscale";
			this.grayScale_btn.Click += new System.EventHandler(this.grayScale_Click);
			//
			//invert_btn
			//
			this.invert_btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.invert_btn.Image = ZalleLia.Properties.Resources.invert_btn;
			this.invert_btn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.invert_btn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.invert_btn.Name = "invert_btn";
			this.invert_btn.Size = new System.Drawing.Size(27, 26);
			this.invert_btn.Text = "toolStripButton10";
			this.invert_btn.ToolTipText = "Invert colours";
			this.invert_btn.Click += new System.EventHandler(this.invert_Click);
			//
			//blur_btn
			//
			this.blur_btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.blur_btn.Image = ZalleLia.Properties.Resources.blur2_btn;
			this.blur_btn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.blur_btn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.blur_btn.Name = "blur_btn";
			this.blur_btn.Size = new System.Drawing.Size(27, 26);
			this.blur_btn.Text = "toolStripButton5";
			this.blur_btn.ToolTipText = "Blur";
			this.blur_btn.Click += new System.EventHandler(this.blur_Click);
			//
			//oilPainting_btn
			//
			this.oilPainting_btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.oilPainting_btn.Image = ZalleLia.Properties.Resources.oil_painting_btn;
			this.oilPainting_btn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.oilPainting_btn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.oilPainting_btn.Name = "oilPainting_btn";
			this.oilPainting_btn.Size = new System.Drawing.Size(27, 26);
			this.oilPainting_btn.Text = "toolStripButton11";
			this.oilPainting_btn.ToolTipText = "Oil painting effect";
			this.oilPainting_btn.Click += new System.EventHandler(this.oilPainting_Click);
			//
			//emboss_btn
			//
			this.emboss_btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.emboss_btn.Image = ZalleLia.Properties.Resources.emboss_btn;
			this.emboss_btn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.emboss_btn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.emboss_btn.Name = "emboss_btn";
			this.emboss_btn.Size = new System.Drawing.Size(27, 26);
			this.emboss_btn.Text = "toolStripButton1";
			this.emboss_btn.ToolTipText = "Emboss";
			this.emboss_btn.Click += new System.EventHandler(this.emboss_btn_Click);
			//
			//edgeDetection_btn
			//
			this.edgeDetection_btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.edgeDetection_btn.Image = ZalleLia.Properties.Resources.edge_btn;
			this.edgeDetection_btn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.edgeDetection_btn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.edgeDetection_btn.Name = "edgeDetection_btn";
			this.edgeDetection_btn.Size = new System.Drawing.Size(27, 26);
			this.edgeDetection_btn.Text = "toolStripButton12";
			this.edgeDetection_btn.ToolTipText = "Edge detection";
			this.edgeDetection_btn.Click += new System.EventHandler(this.edgeDetection_Click);
			//
			//noFilter_btn
			//
			this.noFilter_btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.noFilter_btn.Image = ZalleLia.Properties.Resources.no_filter_btn;
			this.noFilter_btn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.noFilter_btn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.noFilter_btn.Name = "noFilter_btn";
			this.noFilter_btn.Size = new System.Drawing.Size(27, 26);
			this.noFilter_btn.Text = "toolStripButton1";
			this.noFilter_btn.ToolTipText = "Remove filter";
			this.noFilter_btn.Click += new System.EventHandler(this.noFilter_btn_Click);
			//
			//toolStrip_Filters2
			//
			this.toolStrip_Filters2.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip_Filters2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.brightnessContrast_btn,
			this.outline_pen_btn,
			this.cb_gradient_series
		});
			this.toolStrip_Filters2.Location = new System.Drawing.Point(549, 0);
			this.toolStrip_Filters2.Name = "toolStrip_Filters2";
			this.toolStrip_Filters2.Size = new System.Drawing.Size(91, 29);
			this.toolStrip_Filters2.TabIndex = 40;
			this.toolStrip_Filters2.TabStop = true;
			this.toolStrip_Filters2.Text = "toolStrip1";
			//
			//brightnessContrast_btn
			//
			this.brightnessContrast_btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.brightnessContrast_btn.Image = ZalleLia.Properties.Resources.brightness_contrast_btn;
			this.brightnessContrast_btn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.brightnessContrast_btn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.brightnessContrast_btn.Name = "brightnessContrast_btn";
			this.brightnessContrast_btn.Size = new System.Drawing.Size(27, 26);
			this.brightnessContrast_btn.Text = "toolStripButton1";
			this.brightnessContrast_btn.ToolTipText = "Brightness / contrast";
			this.brightnessContrast_btn.Click += new System.EventHandler(this.brightnessContrast_btn_Click);
			//
			//outline_pen_btn
			//
			this.outline_pen_btn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.outline_pen_btn.Image = ZalleLia.Properties.Resources.pen_btn;
			this.outline_pen_btn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.outline_pen_btn.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.outline_pen_btn.Name = "outline_pen_btn";
			this.outline_pen_btn.Size = new System.Drawing.Size(27, 26);
			this.outline_pen_btn.Text = "toolStripButton1";
			this.outline_pen_btn.ToolTipText = "Outline pen";
			this.outline_pen_btn.Click += new System.EventHandler(this.outline_pen_btn_Click);
			//
			//cb_gradient_series
			//
			this.cb_gradient_series.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.cb_gradient_series.Image = (System.Drawing.Image)resources.GetObject("cb_gradient_series.Image");
			this.cb_gradient_series.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.cb_gradient_series.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.cb_gradient_series.Name = "cb_gradient_series";
			this.cb_gradient_series.Size = new System.Drawing.Size(27, 26);
			this.cb_gradient_series.Text = "Gradient series";
			this.cb_gradient_series.Click += new System.EventHandler(this.cb_gradient_series_Click);
			//
			//toolStrip1
			//
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton_vardetails
		});
			this.toolStrip1.Location = new System.Drawing.Point(640, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(37, 29);
			this.toolStrip1.TabIndex = 54;
			this.toolStrip1.Text = "toolStrip1";
			//
			//toolStripButton_vardetails
			//
			this.toolStripButton_vardetails.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton_vardetails.Image = (System.Drawing.Image)resources.GetObject("toolStripButton_vardetails.Image");
			this.toolStripButton_vardetails.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButton_vardetails.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton_vardetails.Name = "toolStripButton_vardetails";
			this.toolStripButton_vardetails.Size = new System.Drawing.Size(27, 26);
			this.toolStripButton_vardetails.Text = "Variable codes";
			this.toolStripButton_vardetails.Click += new System.EventHandler(this.toolStripButton_vardetails_Click);
			//
			//pnlZoom
			//
			this.pnlZoom.Controls.Add(this.lblZoom);
			this.pnlZoom.Controls.Add(this.cmbZoom);
			this.pnlZoom.Location = new System.Drawing.Point(677, 0);
			this.pnlZoom.Margin = new System.Windows.Forms.Padding(0);
			this.pnlZoom.Name = "pnlZoom";
			this.pnlZoom.Size = new System.Drawing.Size(118, 25);
			this.pnlZoom.TabIndex = 56;
			//
			//lblZoom
			//
			this.lblZoom.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblZoom.AutoSize = true;
			this.lblZoom.Location = new System.Drawing.Point(18, 5);
			this.lblZoom.Name = "lblZoom";
			this.lblZoom.Size = new System.Drawing.Size(37, 13);
			this.lblZoom.TabIndex = 37;
			this.lblZoom.Text = "&Zoom:";
			this.lblZoom.Click += new System.EventHandler(this.label1_Click);
			//
			//cmbZoom
			//
			this.cmbZoom.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.cmbZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbZoom.FormattingEnabled = true;
			this.cmbZoom.Location = new System.Drawing.Point(57, 3);
			this.cmbZoom.Name = "cmbZoom";
			this.cmbZoom.Size = new System.Drawing.Size(56, 21);
			this.cmbZoom.TabIndex = 50;
			this.cmbZoom.SelectedIndexChanged += new System.EventHandler(this.cmbZoom_SelectedIndexChanged);
			//
			//pnlSize
			//
			this.pnlSize.Controls.Add(this.lblResize);
			this.pnlSize.Controls.Add(this.nudMainImageSize);
			this.pnlSize.Location = new System.Drawing.Point(795, 0);
			this.pnlSize.Margin = new System.Windows.Forms.Padding(0);
			this.pnlSize.Name = "pnlSize";
			this.pnlSize.Size = new System.Drawing.Size(124, 25);
			this.pnlSize.TabIndex = 56;
			//
			//lblResize
			//
			this.lblResize.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblResize.AutoSize = true;
			this.lblResize.Location = new System.Drawing.Point(18, 5);
			this.lblResize.Margin = new System.Windows.Forms.Padding(0);
			this.lblResize.Name = "lblResize";
			this.lblResize.Size = new System.Drawing.Size(47, 13);
			this.lblResize.TabIndex = 38;
			this.lblResize.Text = "Size (%):";
			//
			//nudMainImageSize
			//
			this.nudMainImageSize.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.nudMainImageSize.Location = new System.Drawing.Point(71, 3);
			this.nudMainImageSize.Margin = new System.Windows.Forms.Padding(0);
			this.nudMainImageSize.Maximum = new decimal(new int[] {
			500,
			0,
			0,
			0
		});
			this.nudMainImageSize.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0
		});
			this.nudMainImageSize.Name = "nudMainImageSize";
			this.nudMainImageSize.Size = new System.Drawing.Size(46, 20);
			this.nudMainImageSize.TabIndex = 51;
			this.nudMainImageSize.Value = new decimal(new int[] {
			100,
			0,
			0,
			0
		});
			this.nudMainImageSize.ValueChanged += new System.EventHandler(this.nudMainImageSize_ValueChanged);
			this.nudMainImageSize.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nudMainImageSize_KeyUp);
			this.nudMainImageSize.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.nudMainImageSize_KeyPress);
			this.nudMainImageSize.Enter += new System.EventHandler(this.nudMainImageSize_Enter);
			//
			//panel1
			//
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.AutoScroll = true;
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel_Main.SetColumnSpan(this.panel1, 3);
			this.panel1.Controls.Add(this.mark2);
			this.panel1.Controls.Add(this.mark1);
			this.panel1.Controls.Add(this.picBoxMain);
			this.panel1.Cursor = System.Windows.Forms.Cursors.Default;
			this.panel1.Location = new System.Drawing.Point(3, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1011, 417);
			this.panel1.TabIndex = 1;
			this.panel1.TabStop = true;
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			this.panel1.Click += new System.EventHandler(this.panel1_Click);
			this.panel1.MouseEnter += new System.EventHandler(this.panel1_MouseEnter);
			//
			//mark2
			//
			this.mark2.Location = new System.Drawing.Point(296, 117);
			this.mark2.Name = "mark2";
			this.mark2.Size = new System.Drawing.Size(31, 23);
			this.mark2.TabIndex = 4;
			this.mark2.Text = "m2";
			this.mark2.UseVisualStyleBackColor = true;
			//
			//mark1
			//
			this.mark1.Location = new System.Drawing.Point(383, 117);
			this.mark1.Name = "mark1";
			this.mark1.Size = new System.Drawing.Size(31, 23);
			this.mark1.TabIndex = 3;
			this.mark1.Text = "m1";
			this.mark1.UseVisualStyleBackColor = true;
			//
			//picBoxMain
			//
			this.picBoxMain.BackColor = System.Drawing.SystemColors.Control;
			this.picBoxMain.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.picBoxMain.Location = new System.Drawing.Point(0, 0);
			this.picBoxMain.Name = "picBoxMain";
			this.picBoxMain.Size = new System.Drawing.Size(216, 114);
			this.picBoxMain.TabIndex = 2;
			this.picBoxMain.TabStop = false;
			this.picBoxMain.WaitOnLoad = true;
			this.picBoxMain.MouseLeave += new System.EventHandler(this.picBoxMain_MouseLeave);
			this.picBoxMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
			this.picBoxMain.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseClick);
			this.picBoxMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picBoxMain_MouseDown);
			this.picBoxMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picBoxMain_MouseUp);
			//
			//lblCoords
			//
			this.lblCoords.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.lblCoords.AutoSize = true;
			this.lblCoords.Location = new System.Drawing.Point(280, 455);
			this.lblCoords.Name = "lblCoords";
			this.lblCoords.Size = new System.Drawing.Size(50, 13);
			this.lblCoords.TabIndex = 34;
			this.lblCoords.Text = "lblCoords";
			this.lblCoords.Visible = false;
			//
			//lblCodeLabel
			//
			this.lblCodeLabel.AutoSize = true;
			this.lblCodeLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblCodeLabel.Location = new System.Drawing.Point(3, 452);
			this.lblCodeLabel.Name = "lblCodeLabel";
			this.lblCodeLabel.Size = new System.Drawing.Size(244, 20);
			this.lblCodeLabel.TabIndex = 52;
			this.lblCodeLabel.Text = "lblCodeLabel";
			//
			//tabPagePreview
			//
			this.tabPagePreview.Controls.Add(this.webBrowser1);
			this.tabPagePreview.Location = new System.Drawing.Point(4, 4);
			this.tabPagePreview.Name = "tabPagePreview";
			this.tabPagePreview.Size = new System.Drawing.Size(1020, 474);
			this.tabPagePreview.TabIndex = 2;
			this.tabPagePreview.Text = "Preview";
			this.tabPagePreview.UseVisualStyleBackColor = true;
			//
			//webBrowser1
			//
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(1020, 474);
			this.webBrowser1.TabIndex = 0;
			this.webBrowser1.WebBrowserShortcutsEnabled = false;
			//
			//panel_OkCancel
			//
			this.panel_OkCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.panel_OkCancel.Controls.Add(this.cmdHelp);
			this.panel_OkCancel.Controls.Add(this.cmdCancel);
			this.panel_OkCancel.Controls.Add(this.cmdOK);
			this.panel_OkCancel.Location = new System.Drawing.Point(392, 503);
			this.panel_OkCancel.Name = "panel_OkCancel";
			this.panel_OkCancel.Size = new System.Drawing.Size(244, 26);
			this.panel_OkCancel.TabIndex = 12;
			//
			//cmdHelp
			//
			this.cmdHelp.Location = new System.Drawing.Point(164, 0);
			this.cmdHelp.Name = "cmdHelp";
			this.cmdHelp.Size = new System.Drawing.Size(75, 23);
			this.cmdHelp.TabIndex = 2;
			this.cmdHelp.Text = "Help";
			this.cmdHelp.UseVisualStyleBackColor = true;
			this.cmdHelp.Click += new System.EventHandler(this.HelpBtn_Click);
			//
			//cmdCancel
			//
			this.cmdCancel.Location = new System.Drawing.Point(85, 0);
			this.cmdCancel.Name = "cmdCancel";
			this.cmdCancel.Size = new System.Drawing.Size(75, 23);
			this.cmdCancel.TabIndex = 1;
			this.cmdCancel.Text = "Cancel";
			this.cmdCancel.UseVisualStyleBackColor = true;
			this.cmdCancel.Visible = false;
			this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
			//
			//cmdOK
			//
			this.cmdOK.Location = new System.Drawing.Point(7, 0);
			this.cmdOK.Name = "cmdOK";
			this.cmdOK.Size = new System.Drawing.Size(75, 23);
			this.cmdOK.TabIndex = 0;
			this.cmdOK.Text = "OK";
			this.cmdOK.UseVisualStyleBackColor = true;
			this.cmdOK.Visible = false;
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			//
			//timer1
			//
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			//
			//contextMenuStrip1
			//
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.copyCtrlCToolStripMenuItem,
			this.pasteCtrlVToolStripMenuItem,
			this.toolStripMenuItem1_DeleteShape,
			this.toolStripSeparator5,
			this.drawToolStripMenuItem,
			this.toolStripMenuItem_Rotate,
			this.toolStripMenuItem_ShapeType,
			this.toolStripMenuItem1_InsertPoint,
			this.deletePointToolStripMenuItem,
			this.assignToCodeToolStripMenuItem,
			this.makeInactiveToolStripMenuItem,
			this.bringToFrontPopupMenuItem,
			this.sendToBackPopupMenuItem,
			this.toolStripMenuItem_Zoom,
			this.toolStripSeparator3,
			this.undoToolStripMenuItem,
			this.redoToolStripMenuItem
		});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(155, 346);
			this.contextMenuStrip1.Opened += new System.EventHandler(this.contextMenuStrip1_Opened);
			this.contextMenuStrip1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.contextMenuStrip1_KeyUp);
			//
			//copyCtrlCToolStripMenuItem
			//
			this.copyCtrlCToolStripMenuItem.Name = "copyCtrlCToolStripMenuItem";
			this.copyCtrlCToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.copyCtrlCToolStripMenuItem.Text = "Copy (Ctrl + C)";
			this.copyCtrlCToolStripMenuItem.Click += new System.EventHandler(this.copyCtrlCToolStripMenuItem_Click);
			//
			//pasteCtrlVToolStripMenuItem
			//
			this.pasteCtrlVToolStripMenuItem.Name = "pasteCtrlVToolStripMenuItem";
			this.pasteCtrlVToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.pasteCtrlVToolStripMenuItem.Text = "Paste (Ctrl + V)";
			this.pasteCtrlVToolStripMenuItem.Click += new System.EventHandler(this.pasteCtrlVToolStripMenuItem_Click);
			//
			//toolStripMenuItem1_DeleteShape
			//
			this.toolStripMenuItem1_DeleteShape.Name = "toolStripMenuItem1_DeleteShape";
			this.toolStripMenuItem1_DeleteShape.Size = new System.Drawing.Size(154, 22);
			this.toolStripMenuItem1_DeleteShape.Text = "Delete Shape";
			this.toolStripMenuItem1_DeleteShape.Click += new System.EventHandler(this.toolStripMenuItem1_DeleteShape_Click);
			//
			//toolStripSeparator5
			//
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(151, 6);
			//
			//drawToolStripMenuItem
			//
			this.drawToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_Draw_Polygon,
			this.toolStripMenuItem_Draw_Rectangle,
			this.toolStripMenuItem_Draw_Square,
			this.toolStripMenuItem_Draw_Circle
		});
			this.drawToolStripMenuItem.Name = "drawToolStripMenuItem";
			this.drawToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.drawToolStripMenuItem.Text = "Draw new shape";
			//
			//toolStripMenuItem_Draw_Polygon
			//
			this.toolStripMenuItem_Draw_Polygon.Name = "toolStripMenuItem_Draw_Polygon";
			this.toolStripMenuItem_Draw_Polygon.Size = new System.Drawing.Size(122, 22);
			this.toolStripMenuItem_Draw_Polygon.Text = "Polygon";
			this.toolStripMenuItem_Draw_Polygon.Click += new System.EventHandler(this.toolStripMenuItem_Draw_Polygon_Click);
			//
			//toolStripMenuItem_Draw_Rectangle
			//
			this.toolStripMenuItem_Draw_Rectangle.Name = "toolStripMenuItem_Draw_Rectangle";
			this.toolStripMenuItem_Draw_Rectangle.Size = new System.Drawing.Size(122, 22);
			this.toolStripMenuItem_Draw_Rectangle.Text = "Rectangle";
			this.toolStripMenuItem_Draw_Rectangle.Click += new System.EventHandler(this.toolStripMenuItem_Draw_Rectangle_Click);
			//
			//toolStripMenuItem_Draw_Square
			//
			this.toolStripMenuItem_Draw_Square.Name = "toolStripMenuItem_Draw_Square";
			this.toolStripMenuItem_Draw_Square.Size = new System.Drawing.Size(122, 22);
			this.toolStripMenuItem_Draw_Square.Text = "Square";
			this.toolStripMenuItem_Draw_Square.Click += new System.EventHandler(this.toolStripMenuItem_Draw_Square_Click);
			//
			//toolStripMenuItem_Draw_Circle
			//
			this.toolStripMenuItem_Draw_Circle.Name = "toolStripMenuItem_Draw_Circle";
			this.toolStripMenuItem_Draw_Circle.Size = new System.Drawing.Size(122, 22);
			this.toolStripMenuItem_Draw_Circle.Text = "Circle";
			this.toolStripMenuItem_Draw_Circle.Click += new System.EventHandler(this.toolStripMenuItem_Draw_Circle_Click);
			//
			//toolStripMenuItem_Rotate
			//
			this.toolStripMenuItem_Rotate.Name = "toolStripMenuItem_Rotate";
			this.toolStripMenuItem_Rotate.Size = new System.Drawing.Size(154, 22);
			this.toolStripMenuItem_Rotate.Text = "Rotate shape";
			this.toolStripMenuItem_Rotate.Click += new System.EventHandler(this.toolStripMenuItem_Rotate_Click);
			//
			//toolStripMenuItem_ShapeType
			//
			this.toolStripMenuItem_ShapeType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_ShapeType_Polygon,
			this.toolStripMenuItem1_ShapeType_Rectangle,
			this.toolStripMenuItem1_ShapeType_Square,
			this.toolStripMenuItem1_ShapeType_Circle
		});
			this.toolStripMenuItem_ShapeType.Name = "toolStripMenuItem_ShapeType";
			this.toolStripMenuItem_ShapeType.Size = new System.Drawing.Size(154, 22);
			this.toolStripMenuItem_ShapeType.Text = "Shape type";
			//
			//toolStripMenuItem_ShapeType_Polygon
			//
			this.toolStripMenuItem_ShapeType_Polygon.Name = "toolStripMenuItem_ShapeType_Polygon";
			this.toolStripMenuItem_ShapeType_Polygon.Size = new System.Drawing.Size(122, 22);
			this.toolStripMenuItem_ShapeType_Polygon.Text = "Polygon";
			this.toolStripMenuItem_ShapeType_Polygon.Click += new System.EventHandler(this.polygonToolStripMenuItem1_Click);
			//
			//toolStripMenuItem1_ShapeType_Rectangle
			//
			this.toolStripMenuItem1_ShapeType_Rectangle.Name = "toolStripMenuItem1_ShapeType_Rectangle";
			this.toolStripMenuItem1_ShapeType_Rectangle.Size = new System.Drawing.Size(122, 22);
			this.toolStripMenuItem1_ShapeType_Rectangle.Text = "Rectangle";
			this.toolStripMenuItem1_ShapeType_Rectangle.Click += new System.EventHandler(this.rectangleToolStripMenuItem1_Click);
			//
			//toolStripMenuItem1_ShapeType_Square
			//
			this.toolStripMenuItem1_ShapeType_Square.Name = "toolStripMenuItem1_ShapeType_Square";
			this.toolStripMenuItem1_ShapeType_Square.Size = new System.Drawing.Size(122, 22);
			this.toolStripMenuItem1_ShapeType_Square.Text = "Square";
			this.toolStripMenuItem1_ShapeType_Square.Click += new System.EventHandler(this.squareToolStripMenuItem1_Click);
			//
			//toolStripMenuItem1_ShapeType_Circle
			//
			this.toolStripMenuItem1_ShapeType_Circle.Name = "toolStripMenuItem1_ShapeType_Circle";
			this.toolStripMenuItem1_ShapeType_Circle.Size = new System.Drawing.Size(122, 22);
			this.toolStripMenuItem1_ShapeType_Circle.Text = "Circle";
			this.toolStripMenuItem1_ShapeType_Circle.Click += new System.EventHandler(this.circleToolStripMenuItem1_Click);
			//
			//toolStripMenuItem1_InsertPoint
			//
			this.toolStripMenuItem1_InsertPoint.Name = "toolStripMenuItem1_InsertPoint";
			this.toolStripMenuItem1_InsertPoint.Size = new System.Drawing.Size(154, 22);
			this.toolStripMenuItem1_InsertPoint.Text = "Insert point";
			this.toolStripMenuItem1_InsertPoint.Click += new System.EventHandler(this.toolStripMenuItem1_InsertPoint_Click);
			//
			//deletePointToolStripMenuItem
			//
			this.deletePointToolStripMenuItem.Name = "deletePointToolStripMenuItem";
			this.deletePointToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.deletePointToolStripMenuItem.Text = "Delete point";
			this.deletePointToolStripMenuItem.Click += new System.EventHandler(this.deletePointToolStripMenuItem_Click);
			//
			//assignToCodeToolStripMenuItem
			//
			this.assignToCodeToolStripMenuItem.Name = "assignToCodeToolStripMenuItem";
			this.assignToCodeToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.assignToCodeToolStripMenuItem.Text = "Assign to code";
			this.assignToCodeToolStripMenuItem.Click += new System.EventHandler(this.assignToCodeToolStripMenuItem_Click);
			//
			//makeInactiveToolStripMenuItem
			//
			this.makeInactiveToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.makeInactiveToolStripMenuItem.Name = "makeInactiveToolStripMenuItem";
			this.makeInactiveToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.makeInactiveToolStripMenuItem.Text = "Make inactive";
			this.makeInactiveToolStripMenuItem.Click += new System.EventHandler(this.makeInactiveToolStripMenuItem_Click);
			//
			//bringToFrontPopupMenuItem
			//
			this.bringToFrontPopupMenuItem.Name = "bringToFrontPopupMenuItem";
			this.bringToFrontPopupMenuItem.Size = new System.Drawing.Size(154, 22);
			this.bringToFrontPopupMenuItem.Text = "Bring to front";
			this.bringToFrontPopupMenuItem.Click += new System.EventHandler(this.bringToFrontToolStripMenuItem_Click);
			//
			//sendToBackPopupMenuItem
			//
			this.sendToBackPopupMenuItem.Name = "sendToBackPopupMenuItem";
			this.sendToBackPopupMenuItem.Size = new System.Drawing.Size(154, 22);
			this.sendToBackPopupMenuItem.Text = "Send to back";
			this.sendToBackPopupMenuItem.Click += new System.EventHandler(this.sendToBackToolStripMenuItem_Click);
			//
			//toolStripMenuItem_Zoom
			//
			this.toolStripMenuItem_Zoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItem_Zoom_100,
			this.toolStripMenuItem_Zoom_200,
			this.toolStripMenuItem_Zoom_300,
			this.toolStripMenuItem_Zoom_400,
			this.toolStripMenuItem_Zoom_500
		});
			this.toolStripMenuItem_Zoom.Name = "toolStripMenuItem_Zoom";
			this.toolStripMenuItem_Zoom.Size = new System.Drawing.Size(154, 22);
			this.toolStripMenuItem_Zoom.Text = "Zoom";
			//
			//toolStripMenuItem_Zoom_100
			//
			this.toolStripMenuItem_Zoom_100.Name = "toolStripMenuItem_Zoom_100";
			this.toolStripMenuItem_Zoom_100.Size = new System.Drawing.Size(103, 22);
			this.toolStripMenuItem_Zoom_100.Text = "100%";
			this.toolStripMenuItem_Zoom_100.Click += new System.EventHandler(this.toolStripMenuItem_Zoom_Click);
			//
			//toolStripMenuItem_Zoom_200
			//
			this.toolStripMenuItem_Zoom_200.Name = "toolStripMenuItem_Zoom_200";
			this.toolStripMenuItem_Zoom_200.Size = new System.Drawing.Size(103, 22);
			this.toolStripMenuItem_Zoom_200.Text = "200%";
			this.toolStripMenuItem_Zoom_200.Click += new System.EventHandler(this.toolStripMenuItem_Zoom_Click);
			//
			//toolStripMenuItem_Zoom_300
			//
			this.toolStripMenuItem_Zoom_300.Name = "toolStripMenuItem_Zoom_300";
			this.toolStripMenuItem_Zoom_300.Size = new System.Drawing.Size(103, 22);
			this.toolStripMenuItem_Zoom_300.Text = "300%";
			this.toolStripMenuItem_Zoom_300.Click += new System.EventHandler(this.toolStripMenuItem_Zoom_Click);
			//
			//toolStripMenuItem_Zoom_400
			//
			this.toolStripMenuItem_Zoom_400.Name = "toolStripMenuItem_Zoom_400";
			this.toolStripMenuItem_Zoom_400.Size = new System.Drawing.Size(103, 22);
			this.toolStripMenuItem_Zoom_400.Text = "400%";
			this.toolStripMenuItem_Zoom_400.Click += new System.EventHandler(this.toolStripMenuItem_Zoom_Click);
			//
			//toolStripMenuItem_Zoom_500
			//
			this.toolStripMenuItem_Zoom_500.Name = "toolStripMenuItem_Zoom_500";
			this.toolStripMenuItem_Zoom_500.Size = new System.Drawing.Size(103, 22);
			this.toolStripMenuItem_Zoom_500.Text = "500%";
			this.toolStripMenuItem_Zoom_500.Click += new System.EventHandler(this.toolStripMenuItem_Zoom_Click);
			//
			//toolStripSeparator3
			//
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(151, 6);
			//
			//undoToolStripMenuItem
			//
			this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
			this.undoToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.undoToolStripMenuItem.Text = "Undo (Ctrl + Z)";
			this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
			//
			//redoToolStripMenuItem
			//
			this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
			this.redoToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
			this.redoToolStripMenuItem.Text = "Redo (Ctrl + Y)";
			this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
			//
			//frmImageMaps
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1028, 556);
			this.Controls.Add(this.tableLayoutPanel_Top);
			this.Controls.Add(this.menuStrip1);
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.Name = "frmImageMaps";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Map Control Editor";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.MouseEnter += new System.EventHandler(this.frmImageMaps_MouseEnter);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmImageMaps_FormClosing);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.tableLayoutPanel_Top.ResumeLayout(false);
			this.tabControlTop.ResumeLayout(false);
			this.tabPageMain.ResumeLayout(false);
			this.tableLayoutPanel_Main.ResumeLayout(false);
			this.tableLayoutPanel_Main.PerformLayout();
			this.flowLayoutPanel_ToolStrips.ResumeLayout(false);
			this.flowLayoutPanel_ToolStrips.PerformLayout();
			this.toolStrip_Shapes.ResumeLayout(false);
			this.toolStrip_Shapes.PerformLayout();
			this.toolStrip_edit.ResumeLayout(false);
			this.toolStrip_edit.PerformLayout();
			this.toolStrip_Filters.ResumeLayout(false);
			this.toolStrip_Filters.PerformLayout();
			this.toolStrip_Filters2.ResumeLayout(false);
			this.toolStrip_Filters2.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.pnlZoom.ResumeLayout(false);
			this.pnlZoom.PerformLayout();
			this.pnlSize.ResumeLayout(false);
			this.pnlSize.PerformLayout();
			this.nudMainImageSize.EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picBoxMain)).EndInit();
			this.tabPagePreview.ResumeLayout(false);
			this.panel_OkCancel.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        internal System.Windows.Forms.MenuStrip menuStrip1;
        internal System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_LoadSettings;
        internal System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SaveSettings;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        internal System.Windows.Forms.ToolStripMenuItem openImageMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem replaceImageToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem loadSurveyToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ImportHtmlImageMap;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ImportData;
        internal System.Windows.Forms.ToolStripMenuItem createThumbnailToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem questionnaireModeToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem resultsModeToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ExportAsImage;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        internal System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem undoCtrlZToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem redoCtrlYToolStripMenuItem;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        internal System.Windows.Forms.ToolStripMenuItem copyCtrlCToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem pasteCtrlVToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        internal System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem shapeToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem typeToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem polygonToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem rectangleToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem squareToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem circleToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem formatToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem fillToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem colourFilterToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem grayscaleToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem invertColoursToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem blurToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem oilPaintingEffectToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem embossToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem edgeDetectionToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem clearFiltersToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        internal System.Windows.Forms.ToolStripMenuItem brightnesscontrastToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem outlinePenToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem assignToCodeToolStripMenuItem1;
        internal System.Windows.Forms.ToolStripMenuItem rotateToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem makeInactiveToolStripMenuItem2;
        internal System.Windows.Forms.ToolStripMenuItem bringToFrontToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem sendToBackToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem polygonToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem rectangleToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem squareToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem circleToolStripMenuItem;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Options;
        internal System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        internal System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        internal System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Top;
        internal System.Windows.Forms.TabControl tabControlTop;
        internal System.Windows.Forms.TabPage tabPageMain;
        internal System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        internal System.Windows.Forms.FlowLayoutPanel flowLayoutPanel_ToolStrips;
        internal System.Windows.Forms.ToolStrip toolStrip_Shapes;
        internal System.Windows.Forms.ToolStripButton cbPolygon;
        internal System.Windows.Forms.ToolStripButton cbRectangle;
        internal System.Windows.Forms.ToolStripButton cbSquare;
        internal System.Windows.Forms.ToolStripButton cbCircle;
        internal System.Windows.Forms.ToolStrip toolStrip_edit;
        internal System.Windows.Forms.ToolStripButton toolStripButton_copy;
        internal System.Windows.Forms.ToolStripButton toolStripButton1_paste;
        internal System.Windows.Forms.ToolStripButton toolStripButton_formatPainter;
        internal System.Windows.Forms.ToolStripButton toolStripButton_delete;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        internal System.Windows.Forms.ToolStripButton toolStripButton1_undo;
        internal System.Windows.Forms.ToolStripButton toolStripButton_redo;
        internal System.Windows.Forms.ToolStrip toolStrip_Filters;
        internal System.Windows.Forms.ToolStripButton fill_btn;
        internal System.Windows.Forms.ToolStripButton colourFilter_btn;
        internal System.Windows.Forms.ToolStripButton grayScale_btn;
        internal System.Windows.Forms.ToolStripButton invert_btn;
        internal System.Windows.Forms.ToolStripButton blur_btn;
        internal System.Windows.Forms.ToolStripButton oilPainting_btn;
        internal System.Windows.Forms.ToolStripButton emboss_btn;
        internal System.Windows.Forms.ToolStripButton edgeDetection_btn;
        internal System.Windows.Forms.ToolStripButton noFilter_btn;
        internal System.Windows.Forms.ToolStrip toolStrip_Filters2;
        internal System.Windows.Forms.ToolStripButton brightnessContrast_btn;
        internal System.Windows.Forms.ToolStripButton outline_pen_btn;
        internal System.Windows.Forms.ToolStripButton cb_gradient_series;
        internal System.Windows.Forms.ToolStrip toolStrip1;
        internal System.Windows.Forms.ToolStripButton toolStripButton_vardetails;
        internal System.Windows.Forms.Panel pnlZoom;
        internal System.Windows.Forms.Label lblZoom;
        internal System.Windows.Forms.ComboBox cmbZoom;
        internal System.Windows.Forms.Panel pnlSize;
        internal System.Windows.Forms.Label lblResize;
        internal System.Windows.Forms.NumericUpDown nudMainImageSize;
        internal System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Button mark2;
        internal System.Windows.Forms.Button mark1;
        internal ZalleLia.myPicBox picBoxMain;
        internal System.Windows.Forms.Label lblCoords;
        internal System.Windows.Forms.Label lblCodeLabel;
        internal System.Windows.Forms.TabPage tabPagePreview;
        internal System.Windows.Forms.WebBrowser webBrowser1;
        internal System.Windows.Forms.Panel panel_OkCancel;
        internal System.Windows.Forms.Button cmdHelp;
        internal System.Windows.Forms.Button cmdCancel;
        internal System.Windows.Forms.Button cmdOK;
        internal System.Windows.Forms.Timer timer1;
        internal System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        internal System.Windows.Forms.ToolStripMenuItem copyCtrlCToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem pasteCtrlVToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1_DeleteShape;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        internal System.Windows.Forms.ToolStripMenuItem drawToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Draw_Polygon;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Draw_Rectangle;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Draw_Square;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Draw_Circle;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Rotate;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ShapeType;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ShapeType_Polygon;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1_ShapeType_Rectangle;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1_ShapeType_Square;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1_ShapeType_Circle;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1_InsertPoint;
        internal System.Windows.Forms.ToolStripMenuItem deletePointToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem assignToCodeToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem makeInactiveToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem bringToFrontPopupMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem sendToBackPopupMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Zoom;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Zoom_100;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Zoom_200;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Zoom_300;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Zoom_400;
        internal System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_Zoom_500;
        internal System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        internal System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
	}

}
