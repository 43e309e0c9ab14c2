/*
 * Windows Forms editor for drawing polygon, circle, rectangle and square regions over a loaded
 * image, and for keeping their handles, cropped sub-images and HTML preview in step with them. The
 * private fields hold the tool, mouse and keyboard state that the event handlers share. The shapes
 * themselves live in @global.imap, which Form1_Load creates if it is absent, together with its
 * undo history. Every repaint runs through BeginDrawMainWindow, which clears picBoxMain.Image and
 * redraws the background and shapes onto it, and EndDrawMainWindow, which disposes the Graphics;
 * redrawBox wraps that pair. Handles are controls placed on picBoxMain and wired to the handle_*
 * mouse handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using SliderBarCore;

namespace ZalleLia
{
    public partial class frmImageMaps : System.Windows.Forms.Form
    {
        /// <summary>
        /// Zoom multiplier passed to createHandles and to each moved shape's draw call; 1 means
        /// 100%.
        /// </summary>
        private int zoomVal = 1;
        private int lastZoomVal = 1;
        private int prevCmbZoomIndex;
        private int currShapeIndex = -1;
        /// <summary>
        /// Clicks counted in the current drawing operation; every shape-tool toggle resets it to 0,
        /// and Form1_Load passes it to the undo history with the temporary polygon.
        /// </summary>
        private int clickCount;
        private int mainImageSizePercent = 100;
        private int lastSizePercent = 100;
        private int xHandOffset;
        private int yHandOffset;
        private int m_styleIndex = -1;
        private static int s_redrawCount;
        private float sizeFactor = 1;
        private Point firstClickPoint;
        private Point firstClickPointUnFactored;
        private Point currPoint;
        /// <summary>
        /// Shape being edited through its handles; handle_MouseUp rebuilds this shape's path, crop
        /// and handles.
        /// </summary>
        private IShape currShape;
        private handleControl currHandle;
        /// <summary>
        /// Active drawing tool; each toggle handler sets it to its own shape when switched on and
        /// back to none when switched off.
        /// </summary>
        private shapeType_enum shapeMode = shapeType_enum.none;
        /// <summary>
        /// Last tool that was switched on; switching a tool off does not clear it, so a
        /// double-click on the shape strip can restore it through setShapeMode.
        /// </summary>
        private shapeType_enum lastShapMode = shapeType_enum.none;
        /// <summary>
        /// Polygon built click by click; each polygon-tool toggle replaces it, and redrawBox(true)
        /// draws it only while it has points.
        /// </summary>
        private polygon polygon_temp;
        private Rectangle rect_temp;
        /// <summary>
        /// Bounds passed to each moved shape's draw call in redrawExistingShapes.
        /// </summary>
        private Rectangle imgBounds;
        /// <summary>
        /// Keyboard and drag flags shared between the key and mouse handlers; releasing Ctrl clears
        /// the Ctrl, Shift and multi-select flags together.
        /// </summary>
        private bool isLockShape, isCtrlOn, isShiftOn, isMultiSelectClick, isResizing, isMoving, isHandleSelected;
        /// <summary>
        /// When dontUpdate is set, the next shape-toggle handler skips its work once and then
        /// clears the flag; the shape-strip double-click sets it so that a following toggle leaves
        /// the tool chosen by setShapeMode alone.
        /// </summary>
        private bool dontUpdate, dontUpdateSize, needRedraw, lockFormatPainter, justClickedFormatPainter;
        private bool justDoubleClicked, justMouseDowned, hasMouseDowned, blocking_x, blocking_y, m_IsUnsavedChanges;
        private shapeCollection copiedShapes;
        /// <summary>
        /// Shapes drawn by redrawExistingShapes on top of the map's own shapes; null entries are
        /// skipped.
        /// </summary>
        private shapeCollection movedShapes;
        private shapeCollection overlaps;
        private nonContigList formatPainterStyle;
        /// <summary>
        /// Points of the shape in progress; every tool toggle starts a new empty list.
        /// </summary>
        private List<Point> points = new List<Point>();
        private TabPage lastTab;
        private string previewFolderPath;
        private string filePath;
        private string saveAsImageInitialPath;
        /// <summary>
        /// Both scroll buttons are created hidden and zero-sized in Form1_Load and added to panel1.
        /// </summary>
        private Button scrollObjTopLeft;
        private Button scrollObjBottomRight;
        /// <summary>
        /// Gets every window message after the form's base handler has run, and can switch the
        /// open-file dialog to thumbnail view while it is enabled.
        /// </summary>
        private FileDialogExtender _extender;

        /// <summary>
        /// Win32 SendMessage import; the handle, message id and both parameters go straight to
        /// user32.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        /// <summary>
        /// The editor; isStandAlone is true when it runs as its own program.
        /// </summary>
        public frmImageMaps(bool isStandAlone)
        {
            // The extender and both shape collections are set before InitializeComponent builds
            // the controls, so they already exist when any handler wired by the designer can run.
            _extender = new FileDialogExtender();
            copiedShapes = new shapeCollection();
            movedShapes = new shapeCollection();
            InitializeComponent();
        }

        private void contextMenuStrip1_KeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Releasing Ctrl also clears Shift and the multi-select flag, so a Ctrl+Shift
            // combination ends completely when Ctrl goes up; releasing Shift on its own clears
            // only Shift.
            if (e.KeyCode == Keys.ControlKey)
            {
                isCtrlOn = false;
                isShiftOn = false;
                isMultiSelectClick = false;
            }
            else if (e.KeyCode == Keys.ShiftKey)
              {
                  isShiftOn = false;
              }
        }

        private void enableFormatPainterButton(bool enable)
        {
            // Since && binds tighter than ||, this reads (enable && count > 1) || !enable. A
            // request to enable with 0 or 1 shapes therefore changes nothing and leaves the button
            // as it was, while a request to disable always applies.
            if (enable && @global.imap.shapes.Count > 1 || enable == false)
            {
                toolStripButton_formatPainter.Enabled = enable;
                // Disabling also unchecks the button and clears the lock, so the format painter is
                // no longer armed.
                if (enable == false)
                {
                    toolStripButton_formatPainter.CheckState = System.Windows.Forms.CheckState.Unchecked;
                    lockFormatPainter = false;
                }
            }
        }

        private void enableBringToFront(bool enable)
        {
            // The popup menu item is hidden, while the main menu item is only greyed out.
            bringToFrontPopupMenuItem.Visible = enable;
            bringToFrontToolStripMenuItem.Enabled = enable;
        }

        private void enableSendToBack(bool enable)
        {
            sendToBackPopupMenuItem.Visible = enable;
            sendToBackToolStripMenuItem.Enabled = enable;
        }




        private void Form1_Load(object sender, EventArgs e)
        {
            // An exception anywhere in this setup is shown in an error box and the remaining steps
            // are skipped; the form still opens.
            try
            {
                createThumbnailToolStripMenuItem.Visible = false;

                // Standalone mode hides OK, Cancel and Help and gives row 1 of the top layout 8.
                // Otherwise OK and Cancel stay, the row gets 35, and minimize, the icon, save and
                // export-as-image are removed.
                if (@global.isStandAloneMode)
                {
                    cmdOK.Visible = false;
                    cmdCancel.Visible = false;
                    cmdHelp.Visible = false;
                    tableLayoutPanel_Top.RowStyles[1].Height = 8; // 8% 
                    loadSurveyToolStripMenuItem.Visible = false;
                    toolStripMenuItem_ImportData.Visible = false;
                    saveAsToolStripMenuItem.Visible = false;
                }
                else
                {
                    tableLayoutPanel_Top.RowStyles[1].Height = 35; // 35% 
                    cmdOK.Visible = true;
                    cmdCancel.Visible = true;
                    loadSurveyToolStripMenuItem.Visible = false;
                    toolStripMenuItem_ImportData.Visible = false;
                    this.MinimizeBox = false;
                    this.ShowIcon = false;
                    saveAsToolStripMenuItem.Visible = false;
                    toolStripMenuItem_ExportAsImage.Visible = false;
                    toolStripMenuItem_SaveSettings.Text = "&Save map control...";
                    saveToolStripMenuItem.Visible = false;
                }
                openImageMenuItem.Visible = false;
                // The picture box starts at zero size and only grows once an image is loaded and
                // sized.
                picBoxMain.Width = 0;
                picBoxMain.Height = 0;

                // An image map that already exists is kept and edited; a new one is made only when
                // none is set.
                if (@global.imap == null)
                {
                    @global.imap = new imageMap();
                }

                setMode();

                // The undo history is created with the configured length before anything is
                // recorded in it; the temporary polygon's starting state is added to it further
                // down.
                @global.imap.history = new historyCollection(this, @global.appSett.undoHistoryLength);
                enableCopyButton(false);
                enablePasteButton(false);
                // While there is no image, resize and zoom stay off; SetupPicbox turns them on
                // once a load succeeds.
                if (picBoxMain.Image == null)
                {
                    enableResize(false);
                    enableZoom(false); // dup
                }
                enableRedoButton(false);
                enableFormatPainterButton(false);
                enableBringToFront(false);
                enableSendToBack(false);
                enableReplaceImage(true); // url
                enableDelete(false);
                lblCodeLabel.Text = "";
                picBoxMain.ContextMenuStrip = contextMenuStrip1;

                aboutToolStripMenuItem.Text = "About " + @global.appSett.programName + "...";
                @global.appSett.mainFormTitle = @global.appSett.programName;

                @global.myPen = new Pen(Color.Yellow, 2);

                // Debug mode applies only when running standalone: it takes the map out of results
                // mode, re-runs setMode, hides the gradient series box and marks the title.
                if (@global.appSett.debug_mode && @global.isStandAloneMode)
                {
                    @global.imap.isResultsMode = false;
                    setMode();
                    cb_gradient_series.Visible = false;
                    @global.appSett.mainFormTitle += "  DEBUG MODE ";
                }

                setTitleBarText();
                SetCoordsLabel("");
                // The zoom levels are listed from largest to smallest, so selecting the last index
                // (Count - 1 = 4) starts the combo at 100%.
                cmbZoom.Items.Add("500%");
                cmbZoom.Items.Add("400%");
                cmbZoom.Items.Add("300%");
                cmbZoom.Items.Add("200%");
                cmbZoom.Items.Add("100%");
                cmbZoom.SelectedIndex = cmbZoom.Items.Count - 1;

                // StretchImage scales the bitmap to whatever size the picture box has.
                picBoxMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
                scrollObjBottomRight = new Button();
                scrollObjTopLeft = new Button();
                scrollObjTopLeft.Width = 0;
                scrollObjTopLeft.Height = 0;
                scrollObjTopLeft.Visible = false;
                scrollObjBottomRight.Width = 0;
                scrollObjBottomRight.Height = 0;
                scrollObjBottomRight.Visible = false;
                panel1.Controls.Add(scrollObjBottomRight);
                panel1.Controls.Add(scrollObjTopLeft);

                mark1.Width = 0;
                mark1.Height = 0;
                mark2.Left = 0;
                mark2.Top = 0;
                mark2.Height = 0;
                mark2.Width = 0;
                mark1.Visible = false;
                mark2.Visible = false;
                // The temporary polygon takes the map's percent size and a new Pen with the global
                // pen's colour and width (yellow, 2), so it holds its own pen object rather than
                // the global one.
                polygon_temp = new polygon(@global.imap.imagePercentSize);
                polygon_temp.pen = new Pen(@global.myPen.Color, @global.myPen.Width);
                @global.imap.history.addPolygonTemp(polygon_temp, firstClickPoint, clickCount, shapeMode);
                enableUndoButton(false);
                setContextMenu_picbox();
                // The form colour is taken from the main tab's background; BeginDrawMainWindow
                // fills every repaint with it.
                @global.formColour = tabPageMain.BackColor;
                this.Update();
                Cursor.Current = Cursors.Arrow;
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex.Message);
            }
        }

        private void SetCoordsLabel(string newLabel)
        {
            // The text is set only while the label is visible; Update repaints it at once instead
            // of waiting for the next paint cycle.
            if (lblCoords.Visible)
            {
                lblCoords.Text = newLabel;
                lblCoords.Update();
            }
        }

        private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }


        /// <summary>
        /// Copies an ArrayList into a Point array of the same length. Each element is unboxed, so
        /// an entry that is not a Point throws InvalidCastException; an empty list gives an empty
        /// array.
        /// </summary>
        private static Point[] getPointArray(ArrayList arr)
        {
            Point[] pnts = new Point[arr.Count];

            for (int i = 0; i < arr.Count; i++)
            {
                pnts[i] = (Point)arr[i];
            }
            return pnts;
        }

        /// <summary>
        /// Prepares the form once a new image has been accepted. It clears the picture box,
        /// recomputes the preview path, enables replace, resize and zoom, and sizes the map to its
        /// stored percent, then refreshes the HTML preview. Redraw is held off between the two
        /// setRedraw calls, so the in-between states are not painted.
        /// </summary>
        public void SetupPicbox()
        {
            setRedraw(false);
            picBoxMain.Image = null;
            @global.imap.calcPreviewPath(false);

            enableReplaceImage(true);
            enableResize(true);
            enableZoom(true); // dup

            lblCodeLabel.Text = "";
            sizeImageMap(@global.imap.imagePercentSize, false, false);
            setRedraw(true);
            updatePreview();
        }


        /// <summary>
        /// Returns true only when the file exists and checkLoadImage accepts it. A missing file
        /// shows a warning and returns false; an exception clears the picture box, reports its
        /// message and also returns false.
        /// </summary>
        private bool loadImageIntoPbox(string filePath)
        {
            bool result = false;
            try
            {
                enableReplaceImage(true); // url

                fileUtils fileU = new fileUtils();
                if (fileU.checkFileExists(filePath))
                {
                    // The old image is dropped before the load check, so a file that
                    // checkLoadImage rejects leaves the box empty.
                    picBoxMain.Image = null;
                    if (@global.imap.checkLoadImage(filePath))
                    {
                        SetupPicbox();
                        result = true;
                    }
                }
                else
                {
                    @global.msgBox("Could not find the map image file at...\n" + filePath, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                picBoxMain.Image = null;
                @global.msgBox_error(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// The base form handles each message first, and then the extender sees the same message.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // this is required for allowing Thumbnails display in the file selection 
            base.WndProc(ref m);
            _extender.WndProc(ref m);
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog is cancelled. initialPath sets the
        /// starting folder when it names a directory, or fills in the file name when it names an
        /// existing file. Thumbnail view is turned on only when asked for, and the extender is
        /// switched off again after the dialog closes, whether it was confirmed or cancelled.
        /// </summary>
        public string getOpenFilePath(string initialPath, string filterStr, bool isThumbNailView)
        {
            string res = null;
            if (isThumbNailView)
            {
                _extender.DialogViewType = FileDialogExtender.DialogViewTypes.Thumbnails;
                _extender.Enabled = true;
            }
            OpenFileDialog openDlg = new OpenFileDialog();
            openDlg.ShowReadOnly = false;
            openDlg.Filter = filterStr;

            fileUtils fileU = new fileUtils();
            if (fileU.checkDirExists(initialPath))
            {
                openDlg.InitialDirectory = initialPath;
            }
            if (fileU.checkFileExists(initialPath))
            {
                string _file = fileU.getFileName(initialPath);
                openDlg.FileName = _file;
            }

            if (openDlg.ShowDialog() == DialogResult.OK)
                res = openDlg.FileName;
            _extender.Enabled = false;
            return res;
        }


        private void openImageMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opening works only from the main tab. Once a file is chosen, everything is reset
                // before the load, so a failed load still leaves the previous map cleared.
                if (tabControlTop.SelectedTab == tabPageMain)
                {
                    bool doReplace = false;
                    if (!doReplace)
                    {
                        filePath = getOpenFilePath("", "Image files (.bmp; .png; .jpg; .gif)|*.bmp;*.png;*.jpg;*.jpeg;*.gif", true);

                        if (filePath != null)
                        {
                            resetAll();
                            loadImageIntoPbox(filePath);
                            if (tabControlTop.SelectedTab != tabPageMain) tabControlTop.SelectedTab = tabPageMain;
                            redrawBox();
                        }
                    }
                }
                // The Ctrl flag is cleared even when the tab check fails or the dialog is
                // cancelled.
                isCtrlOn = false;
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex.Message);
            }
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Standalone mode exits the whole application; otherwise closing goes through the
                // OK button's handler.
                if (@global.isStandAloneMode)
                {
                    Application.Exit();
                }
                else
                {
                    cmdOK_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex.Message);
            }
        }

        /// <summary>
        /// Stamps each shape's cropped bitmap back onto the main image in the order returned by
        /// getSortedCopy(false), so shapes later in that order cover earlier ones. A shape is
        /// stamped only when it has a transformation other than an outline and its bitmap exists.
        /// </summary>
        public void drawSubImages()
        {
            if (picBoxMain.Image != null)
            {
                Graphics grap = Graphics.FromImage(picBoxMain.Image);
                shapeCollection shps = @global.imap.shapes.getSortedCopy(false);
                foreach (IShape shp in shps)
                {
                    ITransform t2 = shp.transformations.getItemExcept(new outlineClass());
                    if (t2 != null)
                    {
                        Rectangle rect = shp.containingRectangle;
                        // The bitmap is placed at the containing rectangle's corner, moved up and
                        // left by half the pen width cut to an integer. For example, a rectangle
                        // at (40, 30) with a 3-pixel pen gives (int)1.5 = 1, so the bitmap goes at
                        // (39, 29).
                        Point ptU = new Point(rect.X - (int)(shp.pen.Width / 2), shp.containingRectangle.Y - (int)(shp.pen.Width / 2));
                        if (shp.bitmap != null)
                        {
                            grap.DrawImage(shp.bitmap, ptU);
                        }
                    }
                }
                grap.Dispose();
            }
            // Refresh runs even when there is no image, so the box always repaints.
            this.picBoxMain.Refresh();
        }

        //
        // creates an image for each sub region / shape
        //

        public void checkCreateShapeBitmaps()
        {
            // Crops bitmaps only for the selected shapes, from the image that GetImageForShapes
            // returns.
            @global.imap.selectedShapes.crop(@global.imap.GetImageForShapes(), false);
        }

        /// <summary>
        /// Like updateSubImages but only for the selected shapes. The crop has to come before
        /// drawSubImages so that the fresh bitmaps are the ones stamped.
        /// </summary>
        public void updateSelectedSubImages()
        {
            if (@global.imap != null)
            {
                @global.imap.selectedShapes.crop(@global.imap.GetImageForShapes(), false);
                drawSubImages();
                picBoxMain.Refresh();
            }
        }

        public void updateSubImages()
        {
            if (@global.imap != null)
            {
                @global.imap.shapes.crop(@global.imap.GetImageForShapes(), false);
                drawSubImages();
                picBoxMain.Refresh();
            }
        }
        private void cmdCrop_Click(object sender, EventArgs e)
        {
            // Redraw is held off while the selection state changes, so the change is not painted
            // step by step.
            setRedraw(false);
            @global.imap.selectedShapes.setSelection(false, true);
            setRedraw(true);
            // The check counts all shapes, not the selection, and updateSubImages then crops every
            // shape.
            if (@global.imap.shapes.Count == 0)
            {
                @global.msgBox_Excl("Please select a region first.");
                return;
            }
            updateSubImages();
        }

        private void updatePreview()
        {
            // Rebuilds the preview HTML from the map, using results mode when the map is in it,
            // and hands it to the browser control as text.
            string html = @global.imap.getPreviewHtml(true, @global.imap.isResultsMode, null);
            webBrowser1.DocumentText = html;
        }
        /// <summary>
        /// For each shape that is new or modified, loads its temp image file into a picture box,
        /// places the box on a tab page (created the first time, reused after that), runs the
        /// shape's transformations and saves the result over the same temp file. New tabs are named
        /// from a 1-based index plus an asterisk, so shape 0 gets "Image 1*". Shapes that are
        /// unchanged and already created are skipped.
        /// </summary>
        private void updateSubImagesUI()
        {
            TabPage tp = null;
            for (int i = 0; i < @global.imap.shapes.Count; i++)
            {
                IShape shap = @global.imap.shapes[i];
                @global.imap.isModified = false;

                if (!shap.isImageCreated || shap.isModified)
                {
                    shap.isModified = false;
                    string nm = @global.imap.shapes[i].tempFilePath;
                    @global.imap.shapes[i] = shap;
                    PictureBox pb;
                    TabPage tpInner = null;

                    if (!shap.isImageCreated)
                    {
                        pb = new PictureBox();
                        shap.picBox = pb;
                    }
                    else
                    {
                        pb = shap.picBox;
                        tpInner = shap.tabPage;
                    }

                    // WaitOnLoad makes the ImageLocation load synchronous, so pb.Image is already
                    // set on the next line and the box can be sized to the image.
                    pb.WaitOnLoad = true;
                    pb.ImageLocation = nm;
                    pb.Width = pb.Image.Width;
                    pb.Height = pb.Image.Height;

                    if (!shap.isImageCreated)
                    {
                        tpInner = new TabPage("Image " + Convert.ToString(i + 1) + "*");
                        shap.tabPage = tpInner;
                    }

                    if (tp == null)
                    {
                        tp = tpInner;
                    }

                    // The picture box is tagged with its shape and the tab with its picture box,
                    // which links tab to box to shape.
                    pb.Tag = @global.imap.shapes[i];
                    tpInner.Tag = pb;

                    tpInner.Controls.Add(pb);
                    // The transformations run before the save, so the temp file ends up holding
                    // the transformed image. isImageCreated is set last, so a new shape that fails
                    // before this point is tried again on the next call.
                    shap.transformations.run();
                    shap.picBox.Image.Save(shap.tempFilePath);
                    shap.isImageCreated = true;
                }
            }
        }

        private void cbPolygon_Click(object sender, EventArgs e)
        {
            try
            {
                // With no image loaded, a prompt is shown and nothing changes, dontUpdate
                // included.
                if (checkMapImageLoaded(false))
                {
                    // The checkbox is flipped in code and mirrored to both menu items. Switching
                    // on unchecks the other shape buttons and menu items and turns on handle
                    // cursors for the selection; switching off returns to no tool. In both cases
                    // the click count, first point, point list and temporary polygon start over
                    // and the box is redrawn.
                    if (this.dontUpdate == false)
                    {
                        clickCount = 0;
                        // Choosing a drawing tool also disarms the format painter.
                        toolStripButton_formatPainter.CheckState = CheckState.Unchecked;
                        lockFormatPainter = false;
                        cbPolygon.Checked = !cbPolygon.Checked;
                        polygonToolStripMenuItem.Checked = cbPolygon.Checked;
                        toolStripMenuItem_Draw_Polygon.Checked = cbPolygon.Checked;
                        firstClickPoint = new Point();
                        if (cbPolygon.Checked)
                        {
                            isLockShape = false;
                            picBoxMain.Cursor = System.Windows.Forms.Cursors.Cross;
                            flowLayoutPanel_ToolStrips.Cursor = picBoxMain.Cursor;
                            cbCircle.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            cbRectangle.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            cbSquare.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            circleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            rectangleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            squareToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            shapeMode = shapeType_enum.polygon;
                            lastShapMode = shapeMode;
                            @global.imap.selectedShapes.setHandleCursor(true);
                        }
                        else
                        {
                            isLockShape = false;
                            shapeMode = shapeType_enum.none;
                            picBoxMain.Cursor = System.Windows.Forms.Cursors.Default;
                            flowLayoutPanel_ToolStrips.Cursor = picBoxMain.Cursor;
                            @global.imap.selectedShapes.setHandleCursor(false);

                        }
                        // The new temporary polygon copies the global pen and the includeLine
                        // setting as they are at the moment of toggling.
                        polygon_temp = new polygon(new Pen(@global.myPen.Color, @global.myPen.Width), @global.includeLine, @global.imap.imagePercentSize);
                        points = new List<Point>();
                        redrawBox();
                        // Focus moves to the tab control, away from the toolbar button.
                        this.tabControlTop.Focus();                        
                    }
                    dontUpdate = false;
                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex.Message);
            }
        }

        private void cbPolygon_DoubleClick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Unchecks every shape button and menu item, then checks the four that belong to sMode and
        /// sets the cross cursor. With none, nothing is checked again but the cursor is still a
        /// cross. isLockShape and dontUpdate are not changed here.
        /// </summary>
        private void setShapeMode(shapeType_enum sMode)
        {
            cbCircle.CheckState = System.Windows.Forms.CheckState.Unchecked;
            cbPolygon.CheckState = System.Windows.Forms.CheckState.Unchecked;
            cbRectangle.CheckState = System.Windows.Forms.CheckState.Unchecked;
            cbSquare.CheckState = System.Windows.Forms.CheckState.Unchecked;
            toolStripMenuItem_Draw_Circle.CheckState = System.Windows.Forms.CheckState.Unchecked;
            toolStripMenuItem_Draw_Polygon.CheckState = System.Windows.Forms.CheckState.Unchecked;
            toolStripMenuItem_Draw_Rectangle.CheckState = System.Windows.Forms.CheckState.Unchecked;
            toolStripMenuItem_Draw_Square.CheckState = System.Windows.Forms.CheckState.Unchecked;
            polygonToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
            circleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
            circleToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Unchecked;
            polygonToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Unchecked;
            polygonToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
            rectangleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
            rectangleToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Unchecked;
            squareToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
            squareToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Unchecked;
            shapeMode = sMode;
            picBoxMain.Cursor = System.Windows.Forms.Cursors.Cross;

            if (sMode == shapeType_enum.cirle)
            {
                cbCircle.CheckState = System.Windows.Forms.CheckState.Checked;
                toolStripMenuItem_Draw_Circle.CheckState = System.Windows.Forms.CheckState.Checked;
                circleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
                circleToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            }
            else if (sMode == shapeType_enum.polygon)
            {
                cbPolygon.CheckState = System.Windows.Forms.CheckState.Checked;
                toolStripMenuItem_Draw_Polygon.CheckState = System.Windows.Forms.CheckState.Checked;
                polygonToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
                polygonToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            }
            else if (sMode == shapeType_enum.rectangle)
            {
                cbRectangle.CheckState = System.Windows.Forms.CheckState.Checked;
                toolStripMenuItem_Draw_Rectangle.CheckState = System.Windows.Forms.CheckState.Checked;
                rectangleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
                rectangleToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            }
            else if (sMode == shapeType_enum.square)
            {
                cbSquare.CheckState = System.Windows.Forms.CheckState.Checked;
                toolStripMenuItem_Draw_Square.CheckState = System.Windows.Forms.CheckState.Checked;
                squareToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
                squareToolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            }
        }

        private void toolStrip_Shapes_MouseDoubleClick(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Sets dontUpdate and isLockShape and then restores the last tool. If no tool has
                // ever been chosen, only the flags change, and dontUpdate then cancels the next
                // toggle.
                dontUpdate = true;
                isLockShape = true;
                if (lastShapMode != shapeType_enum.none)
                {
                    setShapeMode(lastShapMode);
                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex.Message);
            }
        }

        private void setFiltersEnable()
        {
            // The filter toolbar is enabled only while at least one shape exists.
            if (@global.imap.shapes.Count > 0)
            {
                toolStrip_Filters.Enabled = true;
            }
            else
            {
                toolStrip_Filters.Enabled = false;
            }
        }

        public Graphics BeginDrawMainWindow(bool excludeCurrShape, bool includePen)
        {
            // Starts a repaint and returns a Graphics that the caller must pass to
            // EndDrawMainWindow, which disposes it and turns redraw back on. With no image yet,
            // one is created at the background's size, or 50 by 50 when there is no background.
            setRedraw(false);
            Bitmap bmp = @global.imap.getBackgroundBitmap(false);


            if (picBoxMain.Image == null)
            {
                if (bmp != null)
                {
                    picBoxMain.Image = new Bitmap(bmp.Width, bmp.Height);
                }
                else
                {
                    picBoxMain.Image = new Bitmap(50, 50);
                }
            }
            Graphics grap = Graphics.FromImage(picBoxMain.Image);
            // The smoothing mode follows the map's anti-alias setting and applies to everything
            // drawn with this Graphics, including the caller's own drawing.
            if (@global.imap.antiAliaseLine)
            {
                grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            }
            else
            {
                grap.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            }
            // The fill goes first, so any area the background leaves uncovered, or its transparent
            // parts, show the form colour; with no background only this fill is left.
            grap.FillRectangle(new SolidBrush(@global.formColour), 0, 0, picBoxMain.Image.Width, picBoxMain.Image.Height);

            if (bmp != null)
            {
                // Drawing to the image's own width and height stretches a background of any size
                // to fit. The shapes are then drawn with excludeCurrShape false and forceUsePen
                // true.
                grap.DrawImage(bmp, 0, 0, picBoxMain.Image.Width, picBoxMain.Image.Height);

                redrawExistingShapes(grap, false, true);
            }

            return grap;
        }

        public void EndDrawMainWindow(Graphics grap)
        {
            // Must follow every BeginDrawMainWindow, because that call left redraw off.
            grap.Dispose();
            setRedraw(true);
            this.picBoxMain.Update();
        }

        public void redrawBox()
        {
            redrawBox(false);
        }

        public void redrawBox(bool drawPolyTemp)
        {
            // Nothing is drawn while there is no image. The polygon in progress is drawn up to
            // currPoint only when asked for and only once it has at least one point.
            if (picBoxMain.Image != null)
            {
                Graphics grap = BeginDrawMainWindow(false, true);

                if (drawPolyTemp && polygon_temp.points.Count > 0)
                {
                    drawPolygon(grap, currPoint.X, currPoint.Y);
                }
                EndDrawMainWindow(grap);
            }
        }

        /// <summary>
        /// Redraws shapes stored locally in this.shapes
        /// </summary>
        /// <param name="grap"></param>
        /// <param name="excludeCurrShape"></param>
        /// <param name="forceUsePen"></param>

        private void redrawExistingShapes(Graphics grap, bool excludeCurrShape, bool forceUsePen)
        {

            // excludeCurrShape maps to the excludeSelected flag, which leaves out the selected
            // shapes as a group; otherwise the flags stay 0.
            imageMap.eDrawShapeFlags flags = 0;
            if (excludeCurrShape)
            {
                flags = imageMap.eDrawShapeFlags.excludeSelected;
            }
            @global.imap.redrawExistingShapes(grap, flags, forceUsePen, false);

            // Moved shapes are drawn after the map's shapes, so they appear on top. A moved shape
            // is drawn only when the pen is forced or the shape has its own outline.
            for (int i = 0; i < movedShapes.Count; i++)
            {
                if (movedShapes[i] != null)
                {
                    if (forceUsePen || movedShapes[i].includeOutline)
                    {
                                            movedShapes[i].draw(grap, zoomVal, imgBounds);
                    }
                }
            }
            this.picBoxMain.Update();
        }

        private bool checkMapImageLoaded(bool tryingToSave)
        {
            bool result = true;
            // Returns false when there is no image and shows a message that depends on whether a
            // save was being attempted.
            if (picBoxMain.Image == null)
            {
                if (tryingToSave)
                {
                    @global.msgBox_Excl("There is nothing to save");
                }
                else
                {
                    @global.msgBox_Excl("Start by importing an image from the file menu, or by loading a map control.");
                }
                result = false;
            }
            return result;
        }

        private void cbCircle_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The same toggle as the polygon handler, for circles. It does not reset
                // firstClickPoint or the temporary polygon and does not change handle cursors.
                // dontUpdate is cleared after the check either way.
                if (checkMapImageLoaded(false))
                {
                    if (this.dontUpdate == false)
                    {
                        toolStripButton_formatPainter.CheckState = CheckState.Unchecked;
                        lockFormatPainter = false;
                        cbCircle.Checked = !cbCircle.Checked;
                        circleToolStripMenuItem.Checked = cbCircle.Checked;
                        toolStripMenuItem_Draw_Circle.Checked = cbCircle.Checked;
                        clickCount = 0;
                        if (cbCircle.Checked)
                        {
                            isLockShape = false;
                            picBoxMain.Cursor = System.Windows.Forms.Cursors.Cross;
                            flowLayoutPanel_ToolStrips.Cursor = picBoxMain.Cursor;
                            cbPolygon.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            cbRectangle.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            cbSquare.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            rectangleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            squareToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            polygonToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            shapeMode = shapeType_enum.cirle;
                            lastShapMode = shapeMode;
                        }
                        else
                        {
                            isLockShape = false;
                            shapeMode = shapeType_enum.none;
                            picBoxMain.Cursor = System.Windows.Forms.Cursors.Default;
                            flowLayoutPanel_ToolStrips.Cursor = picBoxMain.Cursor;
                        }
                        points = new List<Point>();
                        redrawBox();
                        this.tabControlTop.Focus();                        
                    }
                    dontUpdate = false;
                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex.Message);
            }
        }

        private void cbRectangle_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The rectangle toggle: it flips the checkbox, mirrors both menu items, unchecks
                // the other tools when switched on and falls back to no tool when switched off.
                if (checkMapImageLoaded(false))
                {
                    if (!dontUpdate)
                    {
                        toolStripButton_formatPainter.CheckState = CheckState.Unchecked;
                        lockFormatPainter = false;
                        cbRectangle.Checked = !cbRectangle.Checked;
                        rectangleToolStripMenuItem.Checked = cbRectangle.Checked;
                        toolStripMenuItem_Draw_Rectangle.Checked = cbRectangle.Checked;
                        clickCount = 0;
                        if (cbRectangle.Checked)
                        {
                            isLockShape = false;
                            picBoxMain.Cursor = System.Windows.Forms.Cursors.Cross;
                            flowLayoutPanel_ToolStrips.Cursor = picBoxMain.Cursor;
                            cbCircle.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            cbPolygon.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            cbSquare.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            circleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            squareToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            polygonToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            shapeMode = shapeType_enum.rectangle;
                            lastShapMode = shapeMode;
                        }
                        else
                        {
                            isLockShape = false;
                            shapeMode = shapeType_enum.none;
                            picBoxMain.Cursor = System.Windows.Forms.Cursors.Default;
                            flowLayoutPanel_ToolStrips.Cursor = picBoxMain.Cursor;
                        }
                        points = new List<Point>();
                        redrawBox();
                        this.tabControlTop.Focus();
                    }
                    dontUpdate = false;

                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex.Message);
            }
        }

        private void cbSquare_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The square toggle, following the same steps as the rectangle and circle
                // handlers.
                if (checkMapImageLoaded(false))
                {
                    if (dontUpdate == false)
                    {
                        toolStripButton_formatPainter.CheckState = CheckState.Unchecked;
                        lockFormatPainter = false;
                        cbSquare.Checked = !cbSquare.Checked;
                        squareToolStripMenuItem.Checked = cbSquare.Checked;
                        toolStripMenuItem_Draw_Square.Checked = cbSquare.Checked;
                        clickCount = 0;
                        if (cbSquare.Checked)
                        {
                            isLockShape = false;
                            picBoxMain.Cursor = System.Windows.Forms.Cursors.Cross;
                            flowLayoutPanel_ToolStrips.Cursor = picBoxMain.Cursor;
                            cbCircle.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            cbRectangle.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            cbPolygon.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            circleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            rectangleToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            polygonToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
                            shapeMode = shapeType_enum.square;
                            lastShapMode = shapeMode;
                        }
                        else
                        {
                            isLockShape = false;
                            shapeMode = shapeType_enum.none;
                            picBoxMain.Cursor = System.Windows.Forms.Cursors.Default;
                            flowLayoutPanel_ToolStrips.Cursor = picBoxMain.Cursor;
                        }
                        points = new List<Point>();
                        redrawBox();
                        this.tabControlTop.Focus();
                    }
                    dontUpdate = false;
                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex.Message);
            }
        }

        private void showHandlesPolygon(ref polygon shap)
        {
            // When the polygon already has handles, only the selection is set again, with redraw
            // held off. Otherwise its handle points are computed, handles are created at the
            // current zoom, and each one is added to the picture box.
            if (shap.handles.Count > 0)
            {
                setRedraw(false);
                @global.imap.selectedShapes.setSelection(true, true);
                setRedraw(true);
            }
            else
            {
                shap.getHandlePoints(zoomVal);
                shap.createHandles(zoomVal);
                for (int i = 0; i < shap.handles.Count; i++)
                {
                    addHandleToPicBox(shap, shap.handles[i]);
                }

            }
        }

        private bool checkHandlesOnPicbox(IShape shap)
        {
            // Returns false at the first handle that is not a child of picBoxMain; a shape with no
            // handles gives true.
            for (int i = 0; i < shap.handles.Count; i++)
            {
                handleControl hc = shap.handles[i];

                if (picBoxMain.Controls.IndexOf(hc) < 0)
                {
                    return false;
                }

            }
            return true;
        }
        //
        // shows handles for all selected shapes
        //
        private void showSelHandles()
        {
            for (int i = 0; i < @global.imap.selectedShapes.Count; i++)
            {
                // A polygon with fewer handles than points has its handles removed from the
                // picture box and cleared so they are rebuilt. Handles missing from the picture
                // box are cleared too.
                IShape shap = @global.imap.selectedShapes[i];
                if (shap is polygon)
                {
                    polygon poly = (polygon)shap;
                    if (poly.handles.Count < poly.points.Count)
                    {
                        removeHandlesFromPixbox(poly);
                        poly.handles.Clear();
                    }
                }

                if (!checkHandlesOnPicbox(shap))
                {
                    shap.handles.Clear();
                }

                // When createHandles returns true, the handles it made are added and wired before
                // the shape is selected; otherwise only the selection is refreshed, with redraw
                // held off.
                if (shap.createHandles(zoomVal))
                {
                    addHandlesToPicBox(shap);
                    shap.setSelection(true, true);
                }
                else
                {
                    setRedraw(false);
                    shap.setSelection(true, true);
                    setRedraw(true);
                }
            }
        }

        private void showHandles(ref IShape shap)
        {
            // Like showHandlesPolygon but without computing handle points first; in both cases the
            // shape is marked as having visible handles.
            if (shap.handles.Count > 0)
            {
                setRedraw(false);
                @global.imap.selectedShapes.setSelection(true, true);
                setRedraw(true);
            }
            else
            {
                shap.createHandles(zoomVal);
                for (int i = 0; i < shap.handles.Count; i++)
                {
                    addHandleToPicBox(shap, shap.handles[i]);
                }
            }
            shap.isHandlesVisible = true;
        }

        private void addHandlesToPicBox(IShape shap)
        {
            for (int i = 0; i < shap.handles.Count; i++)
            {
                handleControl hc = shap.handles[i];
                addHandleToPicBox(shap, hc);
            }
        }

        private void addHandleToPicBox(IShape shap, handleControl handle)
        {
            // Each handle becomes a child of picBoxMain and gets the four mouse handlers and the
            // shared context menu.
            picBoxMain.Controls.Add(handle);
            handle.MouseUp += this.handle_MouseUp; // AddressOf handle_MouseUp
            handle.MouseDown += this.handle_MouseDown; // AddressOf handle_MouseDown
            handle.MouseMove += this.handle_MouseMove; // AddressOf handle_MouseMove
            handle.MouseClick += this.handle_MouseClick; // AddressOf handle_MouseClick
            handle.ContextMenuStrip = this.contextMenuStrip1;
        }

        private void handle_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Ends a handle drag. setCursor(true) here and setCursor(false) after the catch
                // bracket the work, and the closing call also runs when an error has been
                // reported.
                setCursor(true);
                isHandleSelected = false;
                this.ResumeLayout();
                handleControl hnd = (handleControl)sender;
                if (hnd.Capture)
                {
                    hnd.Capture = false;
                }
                // For a polygon, the current points become the new base for later resizes and the
                // containing rectangle is recomputed, before the path is rebuilt.
                if (currShape is polygon)
                {
                    polygon poly = (polygon)currShape;
                    poly.setPointsBeforeResize();
                    poly.setContainingRect();
                }

                if (currShape != null)
                {
                    currShape.setGrapPath();
                }

                // The bitmap is cropped again only when the shape has transformations and already
                // has a bitmap.
                if (currShape.transformations.Count > 0 && currShape.bitmap != null)
                {
                    currShape.cropImageFile(@global.imap.GetImageForShapes(), currShape);
                }

                // Handles are moved to the new geometry and the selection is set again while
                // redraw is held off; the full redrawBox is skipped while the polygon tool is on.
                setRedraw(false);
                positionSelHandles();
                if (!cbPolygon.Checked)
                {
                    redrawBox();
                }
                @global.imap.selectedShapes.setSelection(true, true);
                setRedraw(true);
                this.tabControlTop.Focus();
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex.Message);
            }
            setCursor(false);
        }


    }
}
