/*
 * Runs the image-map editor's commands for loading and saving map settings, converting and
 * rotating shapes, assigning codes to shapes, and undo and redo. The shared state lives in
 * global.imap: its shapes list, the selectedShapes subset and its history, while this form keeps
 * the handle controls inside picBoxMain in step with those shapes. Edits record the selection into
 * history before changing shapes, then re-add handles, crop sub-images and redraw. Loading goes
 * through loadSettings or loadImap, both of which rebuild the code menus with loadVarCodes before
 * placing handles and drawing. Undo and redo restore the shapes from history and then rebuild the
 * selection from each shape's isSelected flag.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Drawing.Drawing2D;

namespace ZalleLia
{
    public partial class frmImageMaps : System.Windows.Forms.Form
    {


        /// <summary>
        /// Opens the pen editor for drawing; any exception is shown in an error box instead of
        /// escaping the menu handler.
        /// </summary>
        private void penToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                editPen();
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);

            }
        }


        private void toolStripMenuItem_Zoom_Click(object sender, EventArgs e)
        {
            try
            {
                // The sender is cast to the drop-down item so its caption can choose the zoom
                // entry; a sender of another type throws here and lands in the catch below.
                ToolStripDropDownItem tsi = (ToolStripDropDownItem)sender;
                if (tsi != null)
                {
                    // The zoom list runs from largest to smallest, so the captions map in reverse:
                    // "500%" picks index 0 and "100%" picks index 4. A caption that matches none
                    // of the five leaves the zoom unchanged.
                    if (tsi.Text == "100%")
                    {
                        // Setting SelectedIndex fires the combo box's own change handling, which
                        // applies the zoom, so this handler only chooses the entry.
                        cmbZoom.SelectedIndex = 4;
                    }
                    else if (tsi.Text == "200%")
                    {
                        cmbZoom.SelectedIndex = 3;
                    }
                    else if (tsi.Text == "300%")
                    {
                        cmbZoom.SelectedIndex = 2;
                    }
                    else if (tsi.Text == "400%")
                    {
                        cmbZoom.SelectedIndex = 1;
                    }
                    else if (tsi.Text == "500%")
                    {
                        cmbZoom.SelectedIndex = 0;
                    }

                }

            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }

        }


        /// <summary>
        /// Places every handle of every shape onto the picture box hidden, so a freshly loaded map
        /// starts with no shape showing its handles.
        /// </summary>
        public void addHandlesToPicBox()
        {
            for (int s = 0; s < global.imap.shapes.Count; s++)
            {
                IShape shape = global.imap.shapes[s];
                for (int h = 0; h < shape.handles.Count; h++)
                {
                    handleControl handle = shape.handles[h];
                    handle.Visible = false;
                    addHandleToPicBox(shape, handle);
                }
                // Keeps the shape's flag in step with the handles just hidden, so later show or
                // hide logic sees them as not visible.
                shape.isHandlesVisible = false;
            }
        }


        /// <summary>
        /// Builds the window caption from the configured title plus the selected name in brackets;
        /// for a title "Maps" and a name "Q1" the caption becomes "Maps [Q1]", and with no name it
        /// is the bare title.
        /// </summary>
        private void setTitleBarText()
        {
            if (global.imap.selectedQname != null)
            {
                this.Text = this.Text = global.appSett.mainFormTitle + " [" + global.imap.selectedQname + "]";
            }
            else
            {
                this.Text = this.Text = global.appSett.mainFormTitle;
            }
        }


        /// <summary>
        /// Lets the user pick a settings file, loads it into global.imap and rebuilds the editor
        /// from it. When the file carries a loaded variable the work is handed to loadImap;
        /// otherwise the image, handles, sub-images and fill are set up here directly.
        /// </summary>
        private void loadSettings()
        {
            try
            {
                bool isCancelled = false;
                if (!isCancelled)
                {
                    // The filter shows only files with the configured settings extension, in the
                    // standard "description|pattern" form of the file dialog.
                    string filter = "Map control style files (*" + global.appSett.settings_file_extension + ")| *" + global.appSett.settings_file_extension;
                    // A null path means the dialog was cancelled, in which case nothing on the
                    // form is touched.
                    string path = getOpenFilePath(global.appSett.loadTemplatesDefaultDir, filter, false);
                    if (path != null)
                    {
                        // Drawing is suspended while handles are cleared and rebuilt, and
                        // re-enabled at the end whether or not the load succeeds.
                        setRedraw(false);
                        // Removes all handle controls of the previous map; new ones are added
                        // after the load.
                        picBoxMain.Controls.Clear();
                        global.imap.isModified = true;
                        // Resets the zoom to the last entry of the list before the shapes are
                        // rebuilt.
                        cmbZoom.SelectedIndex = cmbZoom.Items.Count - 1;
                        bool isSnapLoaded = false;
                        // The results-mode flag is captured before loading because
                        // global.loadSettings may overwrite global.imap, and it is written back
                        // afterwards so opening settings does not switch the editor in or out of
                        // results mode.
                        bool isMapFileLoaded = global.imap.isResultsMode;
                        if (global.loadSettings(this, path, ref global.imap, ref isSnapLoaded))
                        {
                            fileUtils fu = new fileUtils();
                            // Remembers the folder of the chosen file so the next open dialog
                            // starts there.
                            global.appSett.loadTemplatesDefaultDir = fu.getDirOnly(path, false, true);
                            global.imap.settingsPath = null;
                            // settingsPath is kept only when the file lies outside the program
                            // files directory; files from there leave it null, so a later Save As
                            // starts in My Documents instead of writing beside the program.
                            if (path.IndexOf(global.getProgramFilesDir()) < 0)
                            {
                                global.imap.settingsPath = path;
                            }
                            // Restores the captured mode into both results mode and
                            // gradient-series mode, keeping the two flags equal.
                            global.imap.isResultsMode = global.imap.isGradientSeriesMode = isMapFileLoaded;
                            setCursor(true);
                            // isSnapLoaded is set by the loader when the file held a variable;
                            // loadImap then sets up codes, image, handles and fill in its own
                            // order.
                            if (isSnapLoaded)
                            {

                                loadImap();

                            }
                            else
                            {
                                loadVarCodes();
                                setTitleBarText();
                                // The image must be in the picture box before the handles are
                                // added and the sub-images are cropped from it.
                                loadImageIntoPbox(global.imap.filePath);
                                addHandlesToPicBox();
                                updateSubImages();
                                if (global.imap.isResultsMode)
                                {
                                    // In results mode each shape's fill is driven by the stored
                                    // gradient, and the filter toolbar is enabled for it.
                                    global.imap.shapes.setGradientFill(global.imap.gradientFill);
                                    enableFiltersToolbar(true);
                                }
                                // Saves the current shape state into the shapes collection after
                                // setup, before any resizing.
                                global.imap.shapes.save();
                                // A stored size other than 100 percent is applied with
                                // sizeImageMap, which also redraws; at 100 percent only a redraw
                                // is needed.
                                if (global.imap.imagePercentSize != 100)
                                {
                                    sizeImageMap(global.imap.imagePercentSize, false, true);
                                }
                                else//redraw the picture box
                                {
                                    redrawBox();
                                }
                            }
                            setCursor(false);
                        }
                        else
                        {
                            global.msgBox_Excl("Could not load map control.");
                        }
                        // The freshly loaded settings count as saved, even though isModified was
                        // set above.
                        m_IsUnsavedChanges = false;
                        setRedraw(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Restores the normal cursor, since an exception may be thrown after the wait
                // cursor was set.
                setCursor(false);
                global.msgBox_error("Error:" + ex.Message);
            }

        }


        private void toolStripMenuItem_LoadSettings_Click(object sender, EventArgs e)
        {
            try
            {
                loadSettings();
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }


        /// <summary>
        /// Asks for a file name and writes the current settings there, starting the dialog in the
        /// last settings path or in My Documents when there is none.
        /// </summary>
        private void saveSettingsAs()//only called when the "Save Settings As" menu item is selected
        {
            // checkMapImageLoaded guards against saving when no map image is present; its argument
            // is passed as false here.
            if (checkMapImageLoaded(false))
            {
                if (global.imap.settingsPath == null)
                {
                    global.imap.settingsPath = global.getMyDocumentsDir();
                }
                string path = getSaveSettingsAsPath(global.imap.settingsPath);
                if (path != null)
                {
                    // The chosen path is stored before saving, so it stays as the default for the
                    // next Save As even if the write fails.
                    global.imap.settingsPath = path;
                    if (saveSettings(global.imap.settingsPath))
                    {
                        // The unsaved-changes flag is cleared only after a confirmed write.
                        m_IsUnsavedChanges = false;
                    }
                }
            }
        }

        private void toolStripMenuItem_SaveSettings_Click(object sender, EventArgs e)
        {
            try
            {
                saveSettingsAs();
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }


        /// <summary>
        /// Returns true only when a non-null path was written by global.saveSettings, and tells the
        /// user so; a false result from the writer, a null path or an exception all return false,
        /// with the exception's message shown.
        /// </summary>
        private bool saveSettings(string path)
        {
            try
            {
                if (path != null && global.saveSettings(global.imap, path))
                {
                    global.msgBox("Your settings have been saved.", MessageBoxIcon.Information);
                    return true;
                }
            }
            catch (Exception err)
            {
                global.msgBox_error("Error: " + err.Message);
            }
            return false;
        }


        /// <summary>
        /// Publishes the current shape into global.imap before opening the rotate dialog, then on
        /// OK records history, rotates within imgBounds and rebuilds handles and sub-images.
        /// Cancelling the dialog changes nothing and adds no history entry.
        /// </summary>
        private void rotateShape()
        {
            global.imap.currShape = currShape;
            frmRotate frm = new frmRotate();
            DialogResult dr = frm.ShowDialog();
            if (dr == DialogResult.OK)
            {
                // The whole selection is stored before rotating so a single undo restores it.
                global.imap.history.addShapeColl(global.imap.selectedShapes, "Rotate Shape(s)");
                currShape.rotate(null, imgBounds);
                // Handles are moved with redraw suspended so they don't repaint one by one at
                // stale positions.
                setRedraw(false);
                positionSelHandles();
                setRedraw(true);
                updateSubImages();
                redrawBox();
            }
        }

        private void toolStripMenuItem_Rotate_Click(object sender, EventArgs e)
        {
            try
            {
                rotateShape();

            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }


        private void toolStripMenuItem1_DeleteShape_Click(object sender, EventArgs e)
        {
            try
            {
                deleteShapes();
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }


        /// <summary>
        /// Dispose on each handle control also detaches it from the picture box, so a shape about
        /// to be replaced leaves no handles behind.
        /// </summary>
        private void removeHandlesFromPixbox(IShape shap)
        {
            for (int h = 0; h < shap.handles.Count; h++)
            {//remove handles from picturebox
                handleControl handle = shap.handles[h];
                handle.Dispose();
            }
        }


        /// <summary>
        /// Converts each selected non-circle shape to a circle and puts the result at the same
        /// position in both selectedShapes and shapes. The flag makes the whole selection be stored
        /// in history once, before the first conversion, and later triggers one crop and redraw for
        /// the batch.
        /// </summary>
        private void setShapeType_Circle()
        {
            bool h_flag = false;
            for (int c = 0; c < global.imap.selectedShapes.Count; c++)
            {
                IShape shape = global.imap.selectedShapes[c];
                // Shapes that are already circles are skipped and leave the flag untouched.
                if (!(shape is circle))
                {
                    if (!h_flag)
                    {
                        global.imap.history.addShapeColl(global.imap.selectedShapes, "Convert To Circle");
                    }

                    // The index is looked up before replacement so the new shape can take the old
                    // one's place in the full list.
                    int index = global.imap.shapes.IndexOf(shape);

                    if (shape is polygon)
                    {
                        removeHandlesFromPixbox(global.imap.selectedShapes[c]);
                        polygon pg = (polygon)global.imap.selectedShapes[c];
                        // The polygon converts itself; zoomVal is passed so the new shape's
                        // geometry matches the current zoom.
                        global.imap.selectedShapes[c] = pg.convertToCircle(zoomVal);
                        global.imap.shapes[index] = global.imap.selectedShapes[c];
                    }
                    else if (shape is rectangle)
                    {
                        removeHandlesFromPixbox(global.imap.selectedShapes[c]);
                        // The rectangle is cloned before converting, so the conversion works on a
                        // copy of the shape that is being replaced.
                        rectangle rec = (rectangle)shape.clone(false);
                        global.imap.selectedShapes[c] = rec.convertToCircle(zoomVal);
                        global.imap.shapes[index] = global.imap.selectedShapes[c];
                    }


                    // The replacement shape has its own handles, which must be added to the
                    // picture box because the old ones were disposed above.
                    for (int h = 0; h < global.imap.selectedShapes[c].handles.Count; h++)
                    {//add handles
                        addHandleToPicBox(global.imap.selectedShapes[c], global.imap.selectedShapes[c].handles[h]);
                    }
                    positionSelHandles();
                    h_flag = true;
                }
            }//end of circle conversion
            if (h_flag)
            {
                // Recomputes the sub-images of the selection from the shapes' image after the
                // geometry changed.
                global.imap.selectedShapes.crop(global.imap.GetImageForShapes(), false);
                redrawBox();
            }
        }


        /// <summary>
        /// Converts selected polygons, circles and squares to plain rectangles, writing each result
        /// into both selectedShapes and shapes at the matching index. History is stored once,
        /// before the first conversion; rectangles that are not squares stay as they are.
        /// </summary>
        private void setShapeType_Rectangle()
        {
            bool h_flag = false;
            for (int c = 0; c < global.imap.selectedShapes.Count; c++)
            {
                IShape shape = global.imap.selectedShapes[c];
                // Looked up for every shape so that whichever branch converts can write the result
                // back into the full list.
                int index = global.imap.shapes.IndexOf(shape);
                if (shape is polygon)
                {
                    if (!h_flag)
                    {
                        global.imap.history.addShapeColl(global.imap.selectedShapes, "Convert To Rectangle");
                    }
                    removeHandlesFromPixbox(global.imap.selectedShapes[c]);
                    polygon pg = (polygon)global.imap.selectedShapes[c];
                    global.imap.selectedShapes[c] = pg.convertToRectangle(zoomVal);
                    global.imap.shapes[index] = global.imap.selectedShapes[c];
                    h_flag = true;
                }
                else if (shape is circle)
                {
                    if (!h_flag)
                    {
                        global.imap.history.addShapeColl(global.imap.selectedShapes, "Convert To Rectangle");
                    }
                    removeHandlesFromPixbox(global.imap.selectedShapes[c]);
                    circle cir = (circle)shape.clone(false);
                    global.imap.selectedShapes[c] = cir.convertToRectangle(zoomVal);
                    global.imap.shapes[index] = global.imap.selectedShapes[c];
                    h_flag = true;
                }
                else if (shape is rectangle)
                {
                    rectangle rec = (rectangle)shape;
                    // Only squares are converted; after this a rectangle no longer counts as a
                    // square.
                    if (rec.isSquare)
                    {
                        if (!h_flag)
                        {
                            global.imap.history.addShapeColl(global.imap.selectedShapes, "Convert To Rectangle");
                        }
                        removeHandlesFromPixbox(global.imap.selectedShapes[c]);
                        global.imap.selectedShapes[c] = rec.convertToRectangle(zoomVal);
                        global.imap.shapes[index] = global.imap.selectedShapes[c];
                        h_flag = true;
                    }
                }

                // Adds the current handles of each selected shape to the picture box, whether or
                // not that shape was converted.
                for (int h = 0; h < global.imap.selectedShapes[c].handles.Count; h++)
                {//add handles
                    addHandleToPicBox(global.imap.selectedShapes[c], global.imap.selectedShapes[c].handles[h]);
                }
                positionSelHandles();
            }

            // Crop and redraw run after the loop in every case, even when no shape was converted.
            global.imap.selectedShapes.crop(global.imap.GetImageForShapes(), false);
            redrawBox();
        }


        /// <summary>
        /// Converts each selected shape that is not a polygon to a polygon, with history stored
        /// once before the first change. Circles need a point count from the user; rectangles
        /// convert directly.
        /// </summary>
        private void setShapeType_Polygon()
        {
            bool f_flag = false;
            for (int c = 0; c < global.imap.selectedShapes.Count; c++)
            {
                IShape shape = global.imap.selectedShapes[c];
                if (!(shape is polygon))
                {

                    if (!f_flag)
                    {
                        global.imap.history.addShapeColl(global.imap.selectedShapes, "Convert To Polygon");
                    }

                    int index = global.imap.shapes.IndexOf(shape);

                    if (shape is circle)
                    {
                        // The dialog reports its result through global.numPolyPoints rather than
                        // through its DialogResult.
                        frmPolyNumPoints frm = new frmPolyNumPoints();
                        frm.ShowDialog();
                        // With a point count of zero or less the circle is left as it is.
                        if (global.numPolyPoints > 0)
                        {
                            removeHandlesFromPixbox(global.imap.selectedShapes[c]);
                            circle cir = (circle)shape.clone(false);
                            // For example, a point count of 8 asks the circle for an eight-point
                            // polygon at the current zoom.
                            global.imap.selectedShapes[c] = cir.convertToPolygon(zoomVal, global.numPolyPoints);
                            global.imap.shapes[index] = global.imap.selectedShapes[c];
                        }
                    }
                    else if (shape is rectangle)
                    {
                        removeHandlesFromPixbox(global.imap.selectedShapes[c]);
                        rectangle rec = (rectangle)shape;
                        global.imap.selectedShapes[c] = rec.convertToPolygon(zoomVal);
                        global.imap.shapes[index] = global.imap.selectedShapes[c];
                    }

                    for (int h = 0; h < global.imap.selectedShapes[c].handles.Count; h++)
                    {//add handles
                        addHandleToPicBox(global.imap.selectedShapes[c], global.imap.selectedShapes[c].handles[h]);
                    }
                    // The flag is set for every non-polygon shape reached, including a circle left
                    // unconverted, so crop and redraw still run.
                    f_flag = true;
                    positionSelHandles();
                }
            }//end of polygon conversion
            if (f_flag)
            {
                global.imap.selectedShapes.crop(global.imap.GetImageForShapes(), false);
                redrawBox();
            }
        }


        /// <summary>
        /// Converts selected circles, non-square rectangles and polygons to squares, writing each
        /// result into both lists at the matching index; history is stored once before the first
        /// conversion and squares are left as they are.
        /// </summary>
        private void setShapeType_Square()
        {
            bool f_flag = false;
            for (int c = 0; c < global.imap.selectedShapes.Count; c++)
            {
                IShape shape = global.imap.selectedShapes[c];
                int index = global.imap.shapes.IndexOf(shape);
                if (shape is circle)
                {
                    if (!f_flag)
                    {
                        global.imap.history.addShapeColl(global.imap.selectedShapes, "Convert To Square");
                    }
                    removeHandlesFromPixbox(global.imap.selectedShapes[c]);
                    circle cir = (circle)shape.clone(false);
                    global.imap.selectedShapes[c] = cir.convertToSquare(zoomVal);
                    global.imap.shapes[index] = global.imap.selectedShapes[c];
                    f_flag = true;
                }
                else if (shape is rectangle)
                {
                    rectangle rec = (rectangle)shape;
                    if (!rec.isSquare)
                    {
                        if (!f_flag)
                        {
                            global.imap.history.addShapeColl(global.imap.selectedShapes, "Convert To Square");
                        }
                        removeHandlesFromPixbox(global.imap.selectedShapes[c]);
                        global.imap.selectedShapes[c] = rec.convertToSquare(zoomVal);
                        global.imap.shapes[index] = global.imap.selectedShapes[c];
                        f_flag = true;
                    }
                }
                else if (shape is polygon)
                {
                    if (!f_flag)
                    {
                        global.imap.history.addShapeColl(global.imap.selectedShapes, "Convert To Square");
                    }
                    removeHandlesFromPixbox(global.imap.selectedShapes[c]);
                    polygon pg = (polygon)shape;
                    global.imap.selectedShapes[c] = pg.convertToSquare(zoomVal);
                    global.imap.shapes[index] = global.imap.selectedShapes[c];
                    f_flag = true;
                }

                for (int h = 0; h < global.imap.selectedShapes[c].handles.Count; h++)
                {//add handles
                    addHandleToPicBox(global.imap.selectedShapes[c], global.imap.selectedShapes[c].handles[h]);
                }
                positionSelHandles();
            }

            // Like the rectangle conversion, crop and redraw run whether or not anything was
            // converted.
            global.imap.selectedShapes.crop(global.imap.GetImageForShapes(), false);
            redrawBox();
        }

        private void cbIncludeLine_CheckedChanged(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Switches the toolbars and menus between editing mode and results mode. In results mode
        /// the image filters, format painter, options and resize controls are hidden or disabled,
        /// the preview tab is removed and export as image is shown; editing mode reverses this.
        /// </summary>
        private void setMode()
        {
            invert_btn.Visible = !global.imap.isResultsMode;
            invertColoursToolStripMenuItem1.Visible = !global.imap.isResultsMode;

            blur_btn.Visible = !global.imap.isResultsMode;
            blurToolStripMenuItem1.Visible = !global.imap.isResultsMode;

            oilPainting_btn.Visible = !global.imap.isResultsMode;
            oilPaintingEffectToolStripMenuItem1.Visible = !global.imap.isResultsMode;

            emboss_btn.Visible = !global.imap.isResultsMode;
            embossToolStripMenuItem1.Visible = !global.imap.isResultsMode;

            edgeDetection_btn.Visible = !global.imap.isResultsMode;
            edgeDetectionToolStripMenuItem1.Visible = !global.imap.isResultsMode;

            brightnessContrast_btn.Visible = !global.imap.isResultsMode;
            brightnesscontrastToolStripMenuItem1.Visible = !global.imap.isResultsMode;

            // The fill button's tooltip names what it opens in each mode, and the menu item copies
            // it so both show the same text.
            fill_btn.ToolTipText = global.imap.isResultsMode ? "Shading and Legend" : "Fill";
            fillToolStripMenuItem1.ToolTipText = fill_btn.ToolTipText;

            // The format painter needs a selection to copy from and is never offered in results
            // mode.
            if (global.imap != null && global.imap.selectedShapes != null && global.imap.selectedShapes.Count > 0 && !global.imap.isResultsMode)
            {
                toolStripButton_formatPainter.Enabled = true;
            }
            else
            {
                toolStripButton_formatPainter.Enabled = false;
            }



            // Gradient-series mode always follows results mode here; the checkbox mirrors it but
            // is hidden just below.
            global.imap.isGradientSeriesMode = global.imap.isResultsMode;
            cb_gradient_series.Checked = global.imap.isResultsMode;
            colourFilter_btn.Visible = !global.imap.isResultsMode;
            colourFilterToolStripMenuItem1.Visible = !global.imap.isResultsMode;
            grayScale_btn.Visible = !global.imap.isResultsMode;
            grayscaleToolStripMenuItem1.Visible = !global.imap.isResultsMode;
            noFilter_btn.Visible = !global.imap.isResultsMode;
            clearFiltersToolStripMenuItem1.Visible = !global.imap.isResultsMode;
            cb_gradient_series.Visible = false;

            // In results mode variable details are offered only when the style variable exists and
            // has codes; in editing mode they are always available.
            toolStripButton_vardetails.Enabled = !global.imap.isResultsMode || (global.imap.styleVar != null && !global.imap.styleVar.isCodesEmpty());

            // Without a selection there is nothing to filter, so the filter toolbar is disabled;
            // results mode may enable it again below.
            if (global.imap == null || global.imap.selectedShapes == null || global.imap.selectedShapes.Count == 0)
            {
                enableFiltersToolbar(false);
            }

            toolStripMenuItem_ExportAsImage.Visible = global.imap.isResultsMode;

            if (global.imap.isResultsMode)
            {
                // Removing the preview tab is harmless when it is already absent, while adding is
                // guarded so the tab is never added twice.
                tabControlTop.TabPages.Remove(tabPagePreview);
                if (global.imap != null && global.imap.shapes != null && global.imap.shapes.Count > 0)
                {
                    // A results map with shapes keeps the filter toolbar enabled even with no
                    // selection, since the shading applies to all shapes.
                    enableFiltersToolbar(true);
                }
            }
            else if (!tabControlTop.TabPages.Contains(tabPagePreview))
            {
                tabControlTop.TabPages.Add(tabPagePreview);
            }
            toolStripMenuItem_Options.Enabled = !global.imap.isResultsMode;
            lblResize.Visible = !global.imap.isResultsMode;
            nudMainImageSize.Visible = !global.imap.isResultsMode;
        }


        private void toolStripMenuItem_Options_Click(object sender, EventArgs e)
        {
            try
            {
                frmDrawOptions form = new frmDrawOptions();
                form.ShowDialog();
                // Re-applies setMode after the dialog closes so the toolbars match the current
                // mode.
                setMode();
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }


        }

        private void toolStripMenuItem_IncludeLine_Click(object sender, EventArgs e)
        {
            try
            {
                // History is stored first so undo brings back the previous line setting of every
                // selected shape.
                global.imap.history.addShapeColl(global.imap.selectedShapes);
                global.imap.selectedShapes.setIncludeLine();
                global.imap.isModified = true;
                m_IsUnsavedChanges = true;
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }


        /// <summary>
        /// Click handler for the menu items built in loadVarCodes: the item's Tag holds the code to
        /// assign to every selected shape.
        /// </summary>
        private void assignToCode(object sender, EventArgs e)
        {
            try
            {
                ToolStripDropDownItem menuItem = (ToolStripDropDownItem)sender;
                snapVariableCode code = (snapVariableCode)menuItem.Tag;
                global.imap.history.addShapeColl(global.imap.selectedShapes, "Assign To Code");
                // The code is passed by reference, so the assignment may replace it and the later
                // pointIndex update acts on the returned object.
                if (global.imap.selectedShapes.assignCode(ref code))
                {
                    UpdateAssignedCodeDisplay();
                    global.imap.isModified = true;
                    m_IsUnsavedChanges = true;
                    // Refreshes the variable's record of which shapes hold which code, then
                    // refills the shapes for the analysis view.
                    global.imap.currVariable.setVarAssignments(global.imap.shapes);
                    updateShapesAnalysisFill(true);
                    // pointIndex is zero-based against the code value, so a code value of 3 gives
                    // pointIndex 2.
                    code.pointIndex = Convert.ToInt32(code.codeValue) - 1;
                }
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }


        private void assignToCodeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The menu itself only acts when the variable has no codes to list: it then opens
                // variable details if that button is enabled, or tells the user there are none.
                if (global.imap.currVariable == null || global.imap.currVariable.codes == null || global.imap.currVariable.codes.Count == 0)
                {
                    if (toolStripButton_vardetails.Enabled)
                    {
                        toolStripButton_vardetails_Click(sender, e);
                    }
                    else
                    {
                        global.msgBox_Excl("This variable does not have any codes.");
                    }
                }
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }

        /// <summary>
        /// Builds the editing map from the template at styleIndex and attaches a variable to it,
        /// then runs the shared setup in loadImap(). A negative varIndex attaches a new empty
        /// variable instead of one from the list.
        /// </summary>
        public void loadImap(int varIndex, int styleIndex)//called when loading variables in the menu item - variables in the same SSS-derived file should be able to share the same template
        {
            global.imap = global.imaps[styleIndex].clone();//make a copy by value

            //load snapVar if variable index < 0 then new snapVar
            if (varIndex >= 0)
            {
                // The variable is cloned, so code edits made in the map stay apart from the entry
                // in global.variables, and the edit flag starts cleared.
                global.imap.snapVar = global.variables[varIndex].clone();
                global.imap.snapVar.haveCodesBeenEdited = false;

                // A second clone is kept unchanged so later code edits can be compared against the
                // variable as it was loaded.
                global.imap.varBackupToCompareCodes = global.variables[varIndex].clone();
                global.imap.isSnapVarLoaded = true;
            }
            else
            {
                global.imap.snapVar = new snapVariable();
            }

            // Remembers which template this map came from.
            m_styleIndex = styleIndex;

            loadImap();
        }


        /// <summary>
        /// Shared setup after global.imap has been replaced: analysis data in results mode, code
        /// labels and menus, image, handles, gradient fill, sub-images and drawing, in that order.
        /// </summary>
        private void loadImap()//called by loadSettings and when loading variables from the menu item
        {
            if (global.imap.isResultsMode)
            {
                global.imap.setAnalysisData();
            }
            // Shape labels are refreshed from the current variable before the menus are rebuilt,
            // so labels and menu entries use the same codes.
            global.imap.shapes.updateCodeLabels(global.imap.currVariable);
            loadVarCodes();
            if (global.imap.bmpOriginal != null)//then the image has already been loaded as a result of the load settings, so don't load the image twice
            {
                SetupPicbox();
            }
            else if (global.imap.filePath != null)
            {
                loadImageIntoPbox(global.imap.filePath);
            }
            setRedraw(false);
            foreach (IShape shape in global.imap.shapes)
            {
                // Each shape gets fresh handles which are added to the picture box and then
                // deselected, so the map opens with nothing selected.
                shape.createHandles(1);
                addHandlesToPicBox(shape);
                shape.setSelection(false, true);
            }
            setRedraw(true);
            //filter the gradients for results maps with gradient fill
            if (global.imap != null && global.imap.isResultsMode && global.imap.shapes != null && global.imap.gradientFill != null)
            {
                // Every filter except the outline is removed before the gradient is applied.
                global.imap.shapes.removeFiltersExcept(new outlineClass());
                global.imap.shapes.setGradientFill(global.imap.gradientFill);
                enableFiltersToolbar(true);
            }
            updateSubImages();
            // Saves the shape state after setup, before isModified is set.
            global.imap.shapes.save();
            redrawBox();
            global.imap.isModified = true;
            // Point indices are set only when the style variable has codes to index.
            if (global.imap.styleVar != null && !global.imap.styleVar.isCodesEmpty())
            {
                global.imap.shapes.setPointIndeces();
            }
        }


        /// <summary>
        /// Empties the map and the editor's working state: shapes, selection, temporary polygon,
        /// moved and copied sets, handles, filters and history. The temporary polygon is rebuilt
        /// with the current pen, line setting and image size, so the next polygon drawn uses them.
        /// </summary>
        private void resetAll()//called when opening a variable
        {
            global.imap.shapes.Clear();
            global.imap.selectedShapes.Clear();
            polygon_temp = new polygon(global.myPen, global.includeLine, global.imap.imagePercentSize);
            movedShapes.Clear();
            copiedShapes.Clear();
            picBoxMain.Controls.Clear();
            clearFilters_buttons();
            global.imap.ResetHistory();
            // With history empty the index starts at 0, and both undo and redo are disabled.
            global.imap.history.historyIndex = 0;
            enableUndoButton(false); enableRedoButton(false);
            cmbZoom.SelectedIndex = cmbZoom.Items.Count - 1;
            redrawBox();
            // The current variable's assignments are refreshed last so they reflect the now empty
            // shape list.
            global.imap.currVariable.setVarAssignments(global.imap.shapes);
        }


        private void loadVarCodes()
        {
            // The menus are emptied first, so a variable without codes leaves no assign-to-code
            // entries of the previous one.
            assignToCodeToolStripMenuItem.DropDownItems.Clear();
            // The two assign-to-code menus are filled with matching entries below, so both are
            // emptied together.
            assignToCodeToolStripMenuItem1.DropDownItems.Clear();
            if (!global.imap.currVariable.isCodesEmpty())
            {
                for (int c = 0; c < global.imap.currVariable.codes.Count; c++)
                {
                    // Codes with a null or empty label get no menu entry, so they cannot be
                    // assigned from these menus.
                    if (global.imap.currVariable.codes[c].codeLabel != null && global.imap.currVariable.codes[c].codeLabel != string.Empty)
                    {
                        ToolStripMenuItem mi = new ToolStripMenuItem("MenuItem");
                        mi.Text = global.imap.currVariable.codes[c].codeLabel;
                        mi.Click += new EventHandler(assignToCode);
                        // The Tag carries the code object itself, which assignToCode reads back
                        // when the item is clicked.
                        mi.Tag = global.imap.currVariable.codes[c];
                        assignToCodeToolStripMenuItem.DropDownItems.Add(mi);

                        ToolStripMenuItem mi1 = new ToolStripMenuItem("MenuItem");
                        mi1.Text = global.imap.currVariable.codes[c].codeLabel;
                        mi1.Click += new EventHandler(assignToCode);
                        mi1.Tag = global.imap.currVariable.codes[c];
                        assignToCodeToolStripMenuItem1.DropDownItems.Add(mi1);
                    }
                }
                // The caption update and the modified flags run only when the variable has codes.
                setTitleBarText();
                global.imap.isModified = true;
                m_IsUnsavedChanges = true;
            }
        }


        private void loadSurveyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                frmLoadVarSSS frm = new frmLoadVarSSS();
                // Only an OK result rebuilds the code menus; the dialog is disposed in either
                // case.
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    loadVarCodes();
                    UpdateAssignedCodeDisplay();
                }
                frm.Dispose();
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }


        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                undo();
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }


        /// <summary>
        /// Steps history back one entry and restores shapes, temporary polygon, click state, shape
        /// mode and image size from it, then rebuilds the selection, handles, filter buttons and
        /// toolbar states. Nothing happens when history has no earlier entry.
        /// </summary>
        private void undo()
        {
            // This runs only at the end of history with more than one entry stored: the current
            // state is added as a final entry and the index is stepped back onto it, so back moves
            // to the state before it and redo can return here.
            if (global.imap.history.historyIndex >= global.imap.history.Count && global.imap.history.Count > 1)
            {
                global.imap.history.addAllState(global.imap.selectedShapes, polygon_temp, firstClickPoint, clickCount, shapeMode, mainImageSizePercent);//if you double click a point to remove that, and then undo, the last point gets left out and you can't do add point
                global.imap.history.historyIndex--;
            }

            int smi = 0;
            if (global.imap.history.back(ref smi, ref polygon_temp, ref global.imap.shapes, ref firstClickPoint, ref clickCount, ref shapeMode))
            {
                setRedraw(false);
                // A different stored image size is applied through sizeImageMap, which resizes the
                // map; otherwise the restored shapes are rebuilt here.
                if (smi > 0 && smi != mainImageSizePercent)
                {
                    sizeImageMap(smi, false, true);
                }
                else
                {
                    setShapeMode(shapeMode);
                    // A single click recorded at the origin is treated as no first click, so the
                    // click count is reset to 0.
                    if (clickCount == 1 && firstClickPoint.X == 0 && firstClickPoint.Y == 0)
                    {
                        clickCount = 0;
                    }

                    // The selection list is rebuilt from each shape's isSelected flag, since the
                    // restored shapes replace the old list objects.
                    global.imap.selectedShapes.Clear();
                    foreach (IShape shape in global.imap.shapes)
                    {
                        if (shape.isSelected)
                        {
                            shape.cropImageFile(global.imap.GetImageForShapes(), shape);
                            shape.setSelection(true, true);
                            global.imap.selectedShapes.Add(shape);
                        }
                        // Every shape rebuilds its graphics path from its restored points,
                        // selected or not.
                        shape.setGrapPath();
                    }
                    global.imap.shapes.setHandleParent();
                    //hack used to remove handles that should be hidden from the picture box
                    hideOrphanedHandles();
                    showSelHandles();
                    positionSelHandles();
                    global.imap.shapes.crop(global.imap.GetImageForShapes(), true);
                    setFilterButtons();
                    redrawBox(shapeMode == shapeType_enum.polygon);

                    // Index 1 or less is the earliest reachable state, so undo is disabled there.
                    if (global.imap.history.historyIndex <= 1)
                    {
                        enableUndoButton(false);
                    }
                }
                // After a successful step back, redo is always available.
                enableRedoButton(true);
                setRedoTooltip();
                setUndoTooltipFromHistory();
                setCursor();
                int sCount = global.imap.selectedShapes.Count;
                // The format painter needs a selection and at least one other shape to paint onto.
                enableFormatPainterButton(global.imap.shapes.Count > 1 && sCount > 0);
                enableCopyButton(sCount > 0);
                enableDelete(sCount > 0);
                shapeToolStripMenuItem.Enabled = sCount > 0;
                if (sCount > 0)
                {
                    currShape = global.imap.selectedShapes[0];
                }
                if (shapeMode == shapeType_enum.polygon)
                {
                    global.imap.selectedShapes.setHandleCursor(true);
                }

                UpdateAssignedCodeDisplay();
                setRedraw(true);
            }
        }


        /// <summary>
        /// Both the toolbar tooltip and the menu text name the action that redo would repeat.
        /// </summary>
        private void setRedoTooltip()
        {
            toolStripButton_redo.ToolTipText = "Redo " + global.imap.history.getNextActionLabel();
            redoCtrlYToolStripMenuItem.Text = "Redo " + global.imap.history.getNextActionLabel();
        }


        /// <summary>
        /// Steps history forward one entry and restores state like undo, then enables undo and
        /// disables redo once the last entry is reached. If history cannot move forward, only the
        /// redo button is disabled.
        /// </summary>
        private void redo()
        {
            int smi = 0;
            if (global.imap.history.forward(ref smi, ref polygon_temp, ref global.imap.shapes, ref firstClickPoint, ref clickCount, ref shapeMode))
            {
                setRedraw(false);
                if (smi > 0 && smi != mainImageSizePercent)
                {
                    sizeImageMap(smi, false, true);
                }
                else
                {
                    global.imap.selectedShapes.Clear();
                    foreach (IShape shape in global.imap.shapes)
                    {
                        if (shape.isSelected)
                        {
                            shape.cropImageFile(global.imap.GetImageForShapes(), shape);
                            shape.setSelection(true, true);
                            global.imap.selectedShapes.Add(shape);
                        }
                        shape.setGrapPath();
                    }


                    setShapeMode();
                    hideOrphanedHandles();
                    showSelHandles();
                    global.imap.shapes.setHandleParent();
                    positionSelHandles();
                    global.imap.shapes.crop(global.imap.GetImageForShapes(), true);
                    setFilterButtons();
                    redrawBox(shapeMode == shapeType_enum.polygon);
                }
                enableUndoButton(true);
                setUndoTooltipFromHistory();
                setRedoTooltip();
                // With, for example, 5 entries, index 4 is the last one, so redo is disabled
                // there.
                if (global.imap.history.historyIndex >= global.imap.history.Count - 1)
                {
                    enableRedoButton(false);
                }
                setCursor();
                int sCount = global.imap.selectedShapes.Count;
                enableFormatPainterButton(global.imap.shapes.Count > 1 && sCount > 0);
                enableCopyButton(sCount > 0);
                enableDelete(sCount > 0);
                shapeToolStripMenuItem.Enabled = sCount > 0;
                if (sCount > 0)
                {
                    currShape = global.imap.selectedShapes[0];
                }
                UpdateAssignedCodeDisplay();
                setRedraw(true);
            }
            else
            {
                enableRedoButton(false);
            }
        }


        public void setUndoTooltip(string actionLabel)
        {
            toolStripButton1_undo.ToolTipText = "Undo " + actionLabel;
            undoCtrlZToolStripMenuItem.Text = "Undo " + actionLabel;
        }


        /// <summary>
        /// Index 1 or less has no earlier action, so the tooltip and menu text read "Can't undo";
        /// otherwise they name the previous action.
        /// </summary>
        private void setUndoTooltipFromHistory()
        {
            string s = null;
            if (global.imap.history.historyIndex <= 1)
            {
                s = "Can't undo";
            }
            else
            {
                s = "Undo " + global.imap.history.getPrevActionLabel();
            }

            toolStripButton1_undo.ToolTipText = s;
            undoCtrlZToolStripMenuItem.Text = s;
        }


        /// <summary>
        /// Sets the application-wide cursor, which loadSettings uses to show a wait cursor during
        /// the load.
        /// </summary>
        private void setCursor(bool waitCursor)
        {
            if (waitCursor)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }


        /// <summary>
        /// The cross cursor is shown over the picture box and toolbars while any drawing mode is
        /// active.
        /// </summary>
        private void setCursor()
        {
            if (shapeMode != shapeType_enum.none)
            {
                picBoxMain.Cursor = System.Windows.Forms.Cursors.Cross;
                flowLayoutPanel_ToolStrips.Cursor = System.Windows.Forms.Cursors.Cross;
            }
            else
            {
                picBoxMain.Cursor = System.Windows.Forms.Cursors.Default;
                flowLayoutPanel_ToolStrips.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }


        private void setShapeMode()//called when decoding a history item when it's a polygon
        {
            // A temporary polygon with points means a polygon was being drawn, so polygon mode and
            // its checkbox are restored; otherwise drawing mode is turned off.
            if (polygon_temp != null && polygon_temp.points != null && polygon_temp.points.Count > 0)
            {
                // dontUpdate is raised only while the checkbox is set from here and cleared right
                // after.
                dontUpdate = true;
                cbPolygon.Checked = true;
                dontUpdate = false;
                shapeMode = shapeType_enum.polygon;
                // lastShapMode is updated only when polygon mode is restored, not when the mode is
                // set to none.
                lastShapMode = shapeMode;
            }
            else
            {
                dontUpdate = true;
                cbPolygon.Checked = false;
                dontUpdate = false;
                shapeMode = shapeType_enum.none;
            }
        }


        /// <summary>
        /// Hides each visible handle whose owner is no longer in the shape list or is not selected,
        /// and clears the owner's visible flag so it matches.
        /// </summary>
        private void hideOrphanedHandles()
        {
            for (int c = 0; c < picBoxMain.Controls.Count; c++)
            {
                handleControl handle = picBoxMain.Controls[c] as handleControl;
                if (handle != null && handle.Visible)
                {
                    int index = global.imap.shapes.IndexOf(handle.ownerShape);
                    if (index < 0 || (index >= 0 && !global.imap.shapes[index].isSelected))
                    {
                        if (handle.ownerShape != null)
                        {
                            handle.ownerShape.isHandlesVisible = false;
                        }
                        handle.Visible = false;
                    }
                }
            }
        }


        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                redo();
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }


        private void toolStripMenuItem1_InsertPoint_Click(object sender, EventArgs e)
        {
            try
            {
                // Insertion needs a handle under the cursor and a current shape that is a polygon;
                // otherwise the command does nothing.
                if (currHandle != null && currHandle.ownerShape != null && currShape != null && currShape is polygon)
                {
                    global.imap.history.addShapeColl(global.imap.selectedShapes, "Insert Point");
                    polygon pg = (polygon)currShape;
                    // insertHandle may return null, in which case no handle is added and nothing
                    // is redrawn.
                    handleControl cons = pg.insertHandle(zoomVal, currHandle);
                    if (cons != null)
                    {
                        addHandleToPicBox(currShape, cons);
                        redrawBox();
                    }
                }
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }

        private void deletePointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (currHandle != null && currHandle.ownerShape != null && currShape != null && currShape is polygon)
                {
                    polygon pg = (polygon)currShape;
                    // The point is deleted only while the polygon holds more than four points;
                    // otherwise a message is shown and no history is recorded.
                    if (pg.points.Count > 4)
                    {
                        global.imap.history.addShapeColl(global.imap.selectedShapes, "Delete Point");
                        pg.deleteHandle(currHandle);
                        // The handle is also taken out of the picture box so it is no longer
                        // shown.
                        picBoxMain.Controls.Remove(currHandle);
                        updateSubImages();
                        redrawBox();
                    }
                    else
                    {
                        global.msgBox_Excl("A shape cannot have less than 3 points.");
                    }
                }
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }

        }

        private void button2_Click_1(object sender, EventArgs e)
        {
            Process.Start("C:\\Program Files\\notepad.EXE");
        }


        private void makeInactiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                makeInactive();
            }
            catch (Exception err)
            {
                global.msgBox_error(err.Message);
            }
        }


        /// <summary>
        /// Stores the selection in history, then marks every selected shape inactive and flags the
        /// map as changed.
        /// </summary>
        private void makeInactive()
        {
            global.imap.history.addShapeColl(global.imap.selectedShapes, "Make Shape(s) Inactive");
            global.imap.selectedShapes.setInactive();
            global.imap.isModified = true;
            m_IsUnsavedChanges = true;
        }


        /// <summary>
        /// Replaces copiedShapes with a clone of the current selection and enables paste; the
        /// selection itself is not changed.
        /// </summary>
        private void copy()
        {
            copiedShapes = global.imap.selectedShapes.clone(true, true);
            enablePasteButton(true);
        }





    }
}
