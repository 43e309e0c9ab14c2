/*
 * Edit-menu, toolbar and filter handlers for the image-map form. They cover copying and pasting
 * shapes, opening filter dialogs for the selected shapes, toggling the format painter, changing
 * z-order, replacing and resizing the map image, exporting an HTML preview and saving settings.
 * Most event handlers are thin wrappers that call a private worker inside try/catch. The filter
 * workers share one sequence: confirm an image is loaded, run checkBeforeEdit, clear the filter
 * check states, show the dialog, and re-check the matching button and menu item on OK. Shared
 * state lives in form fields and in global.imap, whose history gets an entry before each change it
 * records.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Web;
using System.Windows.Forms;

using ZalleLia.Properties;

#endregion Using Directives

namespace ZalleLia
{
    public partial class frmImageMaps : Form
    {
        #region copyCtrlCToolStripMenuItem_Click

        /// <summary>
        /// Menu entry for copy. Like the other click handlers here, it runs the worker inside
        /// try/catch, so a failure shows its message in an error box instead of leaving the event
        /// handler.
        /// </summary>
        private void copyCtrlCToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                copy();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion copyCtrlCToolStripMenuItem_Click

        #region paste

        /// <summary>
        /// Puts the clipboard collection copiedShapes onto the map and makes it the new selection.
        /// The same collection object is added to global.imap.shapes, so the method ends by
        /// replacing copiedShapes with a clone. The argument chooses between placing the shapes at
        /// the last click point and nudging them diagonally.
        /// </summary>
        private void paste(bool fromRightClick)
        {
            // The history entry is taken from the selection as it is before the paste, so undo can
            // return to that state.
            global.imap.history.addShapeColl(global.imap.selectedShapes, "Paste");
            copiedShapes.setFirstCoords();

            // A right-click paste moves the shapes to firstClickPoint. A keyboard or toolbar paste
            // shifts them by 10 pixels on each axis, so a copy of a shape at (50, 40) lands at
            // (60, 50). Both moves are given imgBounds as the limit.
            if (fromRightClick)
            {
                copiedShapes.moveTo(firstClickPoint.X, firstClickPoint.Y, imgBounds);
            }
            else
            {
                copiedShapes.moveBy(10, 10, imgBounds);
            }

            // Hands the pasted shapes the current sizeFactor, which sizeImageMap sets to percent /
            // 100 (a 150% map gives 1.5).
            copiedShapes.setPointsBeforeResize(sizeFactor);

            global.imap.shapes.AddRange(copiedShapes);
            // The old selection is deselected while redrawing is suspended, and redrawing is
            // turned back on before the selection list is rebuilt.
            setRedraw(false);
            global.imap.selectedShapes.setSelection(false, true);
            setRedraw(true);
            // After this the selection holds only the pasted shapes. When the paste is empty,
            // currShape keeps its previous value because the Count check skips the assignment.
            global.imap.selectedShapes.Clear();
            global.imap.selectedShapes.AddRange(copiedShapes);
            if (global.imap.selectedShapes.Count > 0)
            {
                currShape = global.imap.selectedShapes[0];
            }

            // Crops the pasted shapes against the image from GetImageForShapes before the box is
            // redrawn and the handles are shown.
            copiedShapes.crop(global.imap.GetImageForShapes(), true);
            redrawBox();
            showSelHandles();
            // From here copiedShapes is the result of clone(true, true) and no longer the
            // collection just added to the map, so the next paste works on that result.
            copiedShapes = copiedShapes.clone(true, true);
            // The format painter needs a source and at least one other shape. With a single shape
            // on the map the button stays disabled even though it is selected.
            enableFormatPainterButton(global.imap.shapes.Count > 1 && global.imap.selectedShapes.Count > 0);
        }

        #endregion paste

        #region pasteCtrlVToolStripMenuItem_Click

        /// <summary>
        /// Passes true, so this menu paste places the shapes at firstClickPoint rather than
        /// offsetting them by 10 pixels.
        /// </summary>
        private void pasteCtrlVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                paste(true);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion pasteCtrlVToolStripMenuItem_Click

        #region exportToHtml

        /// <summary>
        /// Writes preview.html, the shapes' sub-images, a copy of the map image and a 1x1
        /// transparent GIF into one folder chosen by the user. resultsMode is passed through to
        /// getPreviewHtml. With no shapes, only a warning is shown and the folder dialog never
        /// opens.
        /// </summary>
        private void exportToHtml(bool resultsMode)
        {
            try
            {
                if (checkMapImageLoaded(true))
                {
                    if (global.imap.shapes.Count > 0)
                    {
                        fileUtils fileUtilsObj = new fileUtils();
                        // Sub-images are refreshed before the dialog, so saveImages later writes
                        // the current filtered state.
                        updateSubImages();

                        FolderBrowserDialog fbd = new FolderBrowserDialog();
                        // The dialog starts in the folder used by the last export. Otherwise it
                        // starts in the folder of the settings file, and otherwise in the dialog's
                        // default.
                        if (previewFolderPath != null)
                        {
                            fbd.SelectedPath = previewFolderPath;
                        }
                        else if (global.imap.settingsPath != null)
                        {
                            fbd.SelectedPath = fileUtilsObj.getDirOnly(global.imap.settingsPath, false, false);
                        }

                        DialogResult dr = fbd.ShowDialog();
                        if (dr == DialogResult.OK)
                        {
                            // The folder is remembered with a trailing backslash because every
                            // output path below is built by plain string concatenation.
                            previewFolderPath = fbd.SelectedPath + "\\";

                            string htmlFilePath = previewFolderPath + "preview.html";

                            // shapes.save() runs before getPreviewHtml and saveImages, and that
                            // order is kept as written.
                            global.imap.shapes.save();
                            string html = global.imap.getPreviewHtml(false, resultsMode, null);
                            fileUtilsObj.writeFile(htmlFilePath, html);
                            global.imap.shapes.saveImages(previewFolderPath, global.imap.currVariable, null);

                            string imageCopyPath = previewFolderPath + fileUtilsObj.getFileName(global.imap.filePath);
                            // Paths are compared case-insensitively after GetFullPath. This skips
                            // the copy when the map image already sits in the chosen folder, where
                            // File.Copy onto the same file would throw.
                            if (!string.Equals(Path.GetFullPath(global.imap.filePath), Path.GetFullPath(imageCopyPath), StringComparison.OrdinalIgnoreCase))
                            {
                                File.Copy(global.imap.filePath, imageCopyPath, true);
                            }

                            string gifPath = previewFolderPath + global.appSett.transparent_gif_name;
                            // The GIF bytes come from the embedded resource transparent_1x1, and
                            // the file name comes from appSett.transparent_gif_name. Any file with
                            // that name is overwritten.
                            File.WriteAllBytes(gifPath, Properties.Resources.transparent_1x1);

                            global.msgBox("The preview HTML and sub-images have been saved to:\n" + previewFolderPath, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        global.msgBox_Excl("There are currently no shapes to save.");
                    }
                }
                // isCtrlOn is reset whether or not anything was exported, but not when an
                // exception is thrown, because the catch only hands the exception to
                // handleException.
                isCtrlOn = false;
            }
            catch (Exception exc)
            {
                global.handleException(exc);
            }
        }

        #endregion exportToHtml

        #region saveAsToolStripMenuItem

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        #endregion saveAsToolStripMenuItem

        #region brightness

        /// <summary>
        /// Unlike the other filters, this only requires checkBeforeEdit. It does not check that an
        /// image is loaded and does not change any toolbar check state.
        /// </summary>
        private void brightness_Click(object sender, EventArgs e)
        {
            try
            {
                if (checkBeforeEdit())
                {
                    frmBrightness f = new frmBrightness(this);
                    f.ShowDialog();
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion brightness

        #region contrast_Click

        private void contrast_Click(object sender, EventArgs e)
        {
            try
            {
                if (checkBeforeEdit())
                {
                    frmContrast f = new frmContrast(this);
                    f.ShowDialog();
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion contrast_Click

        #region blur

        /// <summary>
        /// Template for the filter workers. It passes this form to the dialog and marks blur_btn
        /// and its menu item as checked only when the dialog returns OK.
        /// </summary>
        private void blur()
        {
            // The && short-circuits, so checkBeforeEdit and its message boxes run only when an
            // image is loaded.
            if (checkMapImageLoaded(false) && checkBeforeEdit())
            {
                frmBlur f = new frmBlur(this);
                // Filter check marks are cleared before the dialog opens, so a cancelled dialog
                // leaves every filter button except brightness/contrast unchecked.
                clearFilters_buttons_ExceptBrightness();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    blur_btn.CheckState = CheckState.Checked;
                    blurToolStripMenuItem1.CheckState = CheckState.Checked;
                }
            }
        }

        #endregion blur

        #region blur_Click

        private void blur_Click(object sender, EventArgs e)
        {
            try
            {
                blur();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion blur_Click

        #region oilPainting

        /// <summary>
        /// Same sequence as blur, marking oilPainting_btn and its menu item on OK.
        /// </summary>
        private void oilPainting()
        {
            if (checkMapImageLoaded(false) && checkBeforeEdit())
            {
                frmOilPainting f = new frmOilPainting(this);
                clearFilters_buttons_ExceptBrightness();

                if (f.ShowDialog() == DialogResult.OK)
                {
                    oilPainting_btn.CheckState = CheckState.Checked;
                    oilPaintingEffectToolStripMenuItem1.CheckState = CheckState.Checked;
                }
            }
        }

        #endregion oilPainting

        #region oilPainting_Click

        private void oilPainting_Click(object sender, EventArgs e)
        {
            try
            {
                oilPainting();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion oilPainting_Click

        #region edgeDetection

        /// <summary>
        /// Same sequence as blur, marking edgeDetection_btn and its menu item on OK.
        /// </summary>
        private void edgeDetection()
        {
            if (checkMapImageLoaded(false) && checkBeforeEdit())
            {
                frmEdge f = new frmEdge(this);
                clearFilters_buttons_ExceptBrightness();

                if (f.ShowDialog() == DialogResult.OK)
                {
                    edgeDetection_btn.CheckState = CheckState.Checked;
                    edgeDetectionToolStripMenuItem1.CheckState = CheckState.Checked;
                }
            }
        }

        #endregion edgeDetection

        #region edgeDetection_Click

        private void edgeDetection_Click(object sender, EventArgs e)
        {
            try
            {
                edgeDetection();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion edgeDetection_Click

        #region colourFilter

        /// <summary>
        /// Same sequence as blur, marking colourFilter_btn and its menu item on OK.
        /// </summary>
        private void colourFilter()
        {
            if (checkMapImageLoaded(false) && checkBeforeEdit())
            {
                frmColourFilter f = new frmColourFilter(this);
                clearFilters_buttons_ExceptBrightness();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    colourFilter_btn.CheckState = CheckState.Checked;
                    colourFilterToolStripMenuItem1.CheckState = CheckState.Checked;
                }
            }
        }

        #endregion colourFilter

        #region colourFilter_Click

        private void colourFilter_Click(object sender, EventArgs e)
        {
            try
            {
                colourFilter();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion colourFilter_Click

        #region clearFilters_buttons

        /// <summary>
        /// Unchecks the eight filter toolbar buttons and their eight menu items. The
        /// brightness/contrast pair is left alone because brightnessContrast sets it from the
        /// filters the selection actually holds.
        /// </summary>
        private void clearFilters_buttons_ExceptBrightness()
        {
            fill_btn.CheckState = CheckState.Unchecked;
            colourFilter_btn.CheckState = CheckState.Unchecked;
            grayScale_btn.CheckState = CheckState.Unchecked;
            invert_btn.CheckState = CheckState.Unchecked;
            blur_btn.CheckState = CheckState.Unchecked;
            oilPainting_btn.CheckState = CheckState.Unchecked;
            emboss_btn.CheckState = CheckState.Unchecked;
            edgeDetection_btn.CheckState = CheckState.Unchecked;

            fillToolStripMenuItem1.CheckState = CheckState.Unchecked;
            colourFilterToolStripMenuItem1.CheckState = CheckState.Unchecked;
            grayscaleToolStripMenuItem1.CheckState = CheckState.Unchecked;
            invertColoursToolStripMenuItem1.CheckState = CheckState.Unchecked;
            blurToolStripMenuItem1.CheckState = CheckState.Unchecked;
            oilPaintingEffectToolStripMenuItem1.CheckState = CheckState.Unchecked;
            embossToolStripMenuItem1.CheckState = CheckState.Unchecked;
            edgeDetectionToolStripMenuItem1.CheckState = CheckState.Unchecked;
        }

        /// <summary>
        /// Clears every filter check mark, including the brightness/contrast pair.
        /// enableFiltersToolbar calls this when it disables the filter toolbar.
        /// </summary>
        private void clearFilters_buttons()
        {
            clearFilters_buttons_ExceptBrightness();
            brightnessContrast_btn.CheckState = CheckState.Unchecked;
            brightnesscontrastToolStripMenuItem1.CheckState = CheckState.Unchecked;
        }

        #endregion clearFilters_buttons

        #region fill

        /// <summary>
        /// Opens one of two fill dialogs. In gradient series mode it uses frmFill_Series, which
        /// needs at least one shape on the map. Otherwise it uses frmFill. Either way fill_btn and
        /// its menu item are checked on OK.
        /// </summary>
        private void fill()
        {
            if (checkMapImageLoaded(false) && checkBeforeEdit())
            {
                if (global.imap.isGradientSeriesMode)
                {
                    bool isDataSet = global.imap.currVariable.isAnyAnalysisDataSet();
                    bool isAssigned = global.imap.shapes.isAnyAssigned();

                    // This test counts all shapes, not the selection. An empty selection gets here
                    // only when checkBeforeEdit passed it, which requires both results mode and
                    // gradient series mode to be on.
                    if (global.imap.shapes.Count > 0)
                    {
                        frmFill_Series f = new frmFill_Series(this);
                        clearFilters_buttons_ExceptBrightness();
                        if (f.ShowDialog() == DialogResult.OK)
                        {
                            fill_btn.CheckState = CheckState.Checked;
                            fillToolStripMenuItem1.CheckState = CheckState.Checked;
                        }
                    }
                    else
                    {
                        global.msgBox_Excl("You must first create some shapes on the map image.");
                    }
                }
                else
                {
                    frmFill f = new frmFill(this);
                    clearFilters_buttons_ExceptBrightness();
                    if (f.ShowDialog() == DialogResult.OK)
                    {
                        fill_btn.CheckState = CheckState.Checked;
                        fillToolStripMenuItem1.CheckState = CheckState.Checked;
                    }
                }
            }
        }

        #endregion fill

        #region fill_Click

        private void fill_Click(object sender, EventArgs e)
        {
            try
            {
                fill();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion fill_Click

        #region invert

        /// <summary>
        /// The menu item is checked as soon as the dialog is about to open, while invert_btn
        /// follows the dialog result: checked on OK and unchecked on any other result.
        /// </summary>
        private void invert()
        {
            if (checkMapImageLoaded(false) && checkBeforeEdit())
            {
                frmInvert f = new frmInvert(this);
                clearFilters_buttons_ExceptBrightness();
                invertColoursToolStripMenuItem1.CheckState = CheckState.Checked;
                DialogResult result = f.ShowDialog();
                if (result == DialogResult.OK)
                {
                    invert_btn.CheckState = CheckState.Checked;
                }
                else
                {
                    invert_btn.CheckState = CheckState.Unchecked;
                }
            }
        }

        #endregion invert

        #region invert_Click

        private void invert_Click(object sender, EventArgs e)
        {
            try
            {
                invert();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion invert_Click

        #region grayScale

        /// <summary>
        /// Here the check marks are cleared before the dialog is created. The effect matches the
        /// other filters: only OK re-checks grayScale_btn and its menu item.
        /// </summary>
        private void grayScale()
        {
            if (checkMapImageLoaded(false) && checkBeforeEdit())
            {
                clearFilters_buttons_ExceptBrightness();
                frmGrayScale f = new frmGrayScale(this);

                if (f.ShowDialog() == DialogResult.OK)
                {
                    grayScale_btn.CheckState = CheckState.Checked;
                    grayscaleToolStripMenuItem1.CheckState = CheckState.Checked;
                }
            }
        }

        #endregion grayScale

        #region grayScale_Click

        private void grayScale_Click(object sender, EventArgs e)
        {
            try
            {
                grayScale();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion grayScale_Click

        #region transparency_Click

        /// <summary>
        /// Like brightness, this only runs checkBeforeEdit before opening frmOpacity and leaves all
        /// check states as they are.
        /// </summary>
        private void transparency_Click(object sender, EventArgs e)
        {
            try
            {
                if (checkBeforeEdit())
                {
                    frmOpacity f = new frmOpacity(this);
                    f.ShowDialog();
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion transparency_Click

        #region checkBeforeEdit

        /// <summary>
        /// Returns false and warns when a filter cannot be edited. Both checks always run, so with
        /// no selection and an active format painter the user can see two message boxes in a row.
        /// </summary>
        private bool checkBeforeEdit()
        {
            bool pass = true;
            if (global.imap.selectedShapes.Count == 0)
            {
                // The empty-selection warning is skipped only when results mode and gradient
                // series mode are both on. Example: with 3 shapes, none selected and results mode
                // off, the message is "You have not selected any shapes." and pass becomes false.
                if (!global.imap.isResultsMode || !global.imap.isGradientSeriesMode)
                {
                    string msg = "";
                    if (global.imap.shapes.Count == 0)
                    {
                        msg = "You have not created any shapes.";
                    }
                    else
                    {
                        msg = "You have not selected any shapes.";
                    }
                    global.msgBox_Excl(msg);
                    pass = false;
                }
            }
            // An active format painter (formatPainterStyle not null) blocks filter editing even
            // when shapes are selected.
            if (formatPainterStyle != null)
            {
                global.msgBox("You cannot modify a filter when using the format painter.", MessageBoxIcon.Exclamation);
                pass = false;
            }
            return pass;
        }

        #endregion checkBeforeEdit

        #region emboss

        /// <summary>
        /// Same sequence as blur, marking emboss_btn and its menu item on OK.
        /// </summary>
        private void emboss()
        {
            if (checkMapImageLoaded(false) && checkBeforeEdit())
            {
                frmEmboss f = new frmEmboss(this);
                clearFilters_buttons_ExceptBrightness();

                if (f.ShowDialog() == DialogResult.OK)
                {
                    emboss_btn.CheckState = CheckState.Checked;
                    embossToolStripMenuItem1.CheckState = CheckState.Checked;
                }
            }
        }

        #endregion emboss

        #region emboss_btn_Click

        private void emboss_btn_Click(object sender, EventArgs e)
        {
            try
            {
                emboss();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion emboss_btn_Click

        #region outlinePen

        /// <summary>
        /// Lets the user pick the outline pen. It needs only a loaded image, not a selection. The
        /// box is redrawn before frmPen opens.
        /// </summary>
        private void outlinePen()
        {
            if (checkMapImageLoaded(false))
            {
                redrawBox();
                frmPen f = new frmPen(this);
                DialogResult dlr = f.ShowDialog();
                if (dlr == DialogResult.OK)
                {
                    // A new Pen is built from the colour and width of global.myPen, so
                    // polygon_temp does not hold the same Pen object as global.myPen.
                    polygon_temp.pen = new Pen(global.myPen.Color, global.myPen.Width);
                }
            }
        }

        #endregion outlinePen

        #region outline_pen_btn_Click

        private void outline_pen_btn_Click(object sender, EventArgs e)
        {
            try
            {
                outlinePen();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion outline_pen_btn_Click

        #region brightnessContrast

        /// <summary>
        /// The dialog result is ignored. Afterwards the button and menu item state comes from the
        /// selection itself: checked if getFilter finds either a brightness or a contrast filter,
        /// unchecked otherwise.
        /// </summary>
        private void brightnessContrast()
        {
            if (checkMapImageLoaded(false) && checkBeforeEdit())
            {
                redrawBox();
                frmBrightnessContrast f = new frmBrightnessContrast(this);
                f.ShowDialog();

                brightnessClass brightnessFilter = (brightnessClass)global.imap.selectedShapes.getFilter(new brightnessClass().GetType());
                contrastClass contrastFilter = (contrastClass)global.imap.selectedShapes.getFilter(new contrastClass().GetType());

                if (brightnessFilter != null || contrastFilter != null)
                {
                    brightnessContrast_btn.CheckState = CheckState.Checked;
                    brightnesscontrastToolStripMenuItem1.CheckState = CheckState.Checked;
                }
                else
                {
                    brightnessContrast_btn.CheckState = CheckState.Unchecked;
                    brightnesscontrastToolStripMenuItem1.CheckState = CheckState.Unchecked;
                }
            }
        }

        #endregion brightnessContrast

        #region brightnessContrast_btn_Click

        private void brightnessContrast_btn_Click(object sender, EventArgs e)
        {
            try
            {
                brightnessContrast();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion brightnessContrast_btn_Click

        #region clearFilters

        /// <summary>
        /// Removes every filter from the selected shapes. It does nothing when the image is not
        /// loaded or when CountFilters reports none.
        /// </summary>
        private void clearFilters()
        {
            if (checkMapImageLoaded(false) && global.imap.selectedShapes.CountFilters() > 0)
            {
                // The history entry is added before removeFilters so undo can restore the filtered
                // shapes.
                global.imap.history.addShapeColl(global.imap.selectedShapes, "Clear Filter");
                clearFilters_buttons_ExceptBrightness();
                global.imap.selectedShapes.removeFilters();
                // Sub-images are rebuilt from the now unfiltered shapes before the selection is
                // shown again and the box is redrawn.
                updateSubImages();
                global.imap.selectedShapes.setSelection(true, false);
                redrawBox();
            }
        }

        #endregion clearFilters

        #region noFilter_btn_Click

        private void noFilter_btn_Click(object sender, EventArgs e)
        {
            try
            {
                clearFilters();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion noFilter_btn_Click

        #region undoCtrlZToolStripMenuItem_Click

        private void undoCtrlZToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                undo();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion undoCtrlZToolStripMenuItem_Click

        #region redoCtrlYToolStripMenuItem_Click

        private void redoCtrlYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                redo();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion redoCtrlYToolStripMenuItem_Click

        #region deleteToolStripMenuItem_Click

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                deleteShapes();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion deleteToolStripMenuItem_Click

        #region outlinePenToolStripMenuItem_Click

        private void outlinePenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                outlinePen();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion outlinePenToolStripMenuItem_Click

        #region polygonToolStripMenuItem1_Click

        /// <summary>
        /// Redrawing is suspended around the shape-type change. The circle, rectangle and square
        /// handlers use the same bracket.
        /// </summary>
        private void polygonToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                setRedraw(false);
                setShapeType_Polygon();
                setRedraw(true);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion polygonToolStripMenuItem1_Click

        #region squareToolStripMenuItem1_Click

        private void squareToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                setRedraw(false);
                setShapeType_Square();
                setRedraw(true);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion squareToolStripMenuItem1_Click

        #region rectangleToolStripMenuItem1_Click

        private void rectangleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                setRedraw(false);
                setShapeType_Rectangle();
                setRedraw(true);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion rectangleToolStripMenuItem1_Click

        #region circleToolStripMenuItem1_Click

        private void circleToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                setRedraw(false);
                setShapeType_Circle();
                setRedraw(true);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion circleToolStripMenuItem1_Click

        #region outlinePenToolStripMenuItem1_Click

        private void outlinePenToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                outlinePen();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion outlinePenToolStripMenuItem1_Click

        #region copyCtrlCToolStripMenuItem1_Click

        private void copyCtrlCToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                copy();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion copyCtrlCToolStripMenuItem1_Click

        #region pasteCtrlVToolStripMenuItem1_Click

        private void pasteCtrlVToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                paste(false);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion pasteCtrlVToolStripMenuItem1_Click

        #region toolStripButton_copy_Click

        /// <summary>
        /// Clearing justClickedFormatPainter means a double-click on the edit toolbar after this
        /// button cannot lock the format painter. Paste, undo and redo do the same.
        /// </summary>
        private void toolStripButton_copy_Click(object sender, EventArgs e)
        {
            try
            {
                justClickedFormatPainter = false;
                copy();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion toolStripButton_copy_Click

        #region toolStripButton1_paste_Click

        private void toolStripButton1_paste_Click(object sender, EventArgs e)
        {
            try
            {
                justClickedFormatPainter = false;
                paste(false);
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion toolStripButton1_paste_Click

        #region toolStripButton1_Click

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            try
            {
                justClickedFormatPainter = false;
                undo();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion toolStripButton1_Click

        #region toolStripButton2_Click

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            try
            {
                justClickedFormatPainter = false;
                redo();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion toolStripButton2_Click

        #region selectAllToolStripMenuItem_Click

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                selectAll();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion selectAllToolStripMenuItem_Click

        #region makeInactiveToolStripMenuItem2_Click

        private void makeInactiveToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                makeInactive();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion makeInactiveToolStripMenuItem2_Click

        #region createThumbnail

        /// <summary>
        /// Saves a PNG scaled so its width is close to targetWidth and returns its path. The scale
        /// is targetWidth divided by the picture box image width. With targetWidth 300 and an
        /// 1200-pixel image, percent is 0.25. That percentage is applied to
        /// getBackgroundBitmap(false).
        /// </summary>
        private string createThumbnail(int targetWidth)
        {
            try
            {
                float percent = (float)targetWidth / (float)picBoxMain.Image.Width;
                Image bmp = resizer.scaleByPercent(global.imap.getBackgroundBitmap(false), percent);
                fileUtils fileUtilsObj = new fileUtils();
                // The thumbnail is written as thumbnail.png in the map image's folder, and any
                // earlier thumbnail there is overwritten.
                string thumbnailPath = fileUtilsObj.getDirOnly(global.imap.filePath, false, true) + "thumbnail.png";
                bmp.Save(thumbnailPath);
                return thumbnailPath;
            }
            catch (Exception exc)
            {
                // On failure the error is shown here and the method returns null rather than
                // throwing.
                global.msgBox_error(exc.Message);
            }
            return null;
        }

        #endregion createThumbnail

        #region createThumbnailToolStripMenuItem_Click

        private void createThumbnailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (checkMapImageLoaded(false))
                {
                    // Fixed target width of 300 pixels for the menu command.
                    string thumbnailPath = createThumbnail(300);
                    global.msgBox("Thumbnail has been created as...\n\n" + thumbnailPath, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion createThumbnailToolStripMenuItem_Click

        #region shapeToolStripMenuItem_DropDownOpening

        private void shapeToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                // The context menu state is rebuilt each time this drop-down opens, so its items
                // match the current selection.
                setContextMenu_picbox();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion shapeToolStripMenuItem_DropDownOpening

        #region setFormatPainter

        /// <summary>
        /// Takes the style of the current selection into formatPainterStyle and switches the canvas
        /// out of shape-drawing mode. In results mode removeExcept(null) is applied to the captured
        /// list. Without a selection only a warning is shown and nothing changes.
        /// </summary>
        private void setFormatPainter()
        {
            if (checkMapImageLoaded(false))
            {
                if (global.imap.selectedShapes.Count > 0)
                {
                    formatPainterStyle = global.imap.selectedShapes.getTransList();
                    if (global.imap.isResultsMode)
                    {
                        formatPainterStyle.removeExcept(null);
                    }
                    picBoxMain.Cursor = Cursors.Hand;
                    // All four shape tools are unchecked, on both the toolbar check boxes and the
                    // menu items, and shapeMode becomes none, so clicks on the map no longer start
                    // a new shape.
                    cbCircle.Checked = false;
                    circleToolStripMenuItem.CheckState = CheckState.Unchecked;
                    cbRectangle.Checked = false;
                    rectangleToolStripMenuItem.CheckState = CheckState.Unchecked;
                    cbSquare.Checked = false;
                    squareToolStripMenuItem.CheckState = CheckState.Unchecked;
                    cbPolygon.Checked = false;
                    polygonToolStripMenuItem.CheckState = CheckState.Unchecked;
                    shapeMode = shapeType_enum.none;
                    // global.myPen takes the selection's pen, so the pen settings follow the
                    // copied style.
                    global.myPen = global.imap.selectedShapes.getPen();
                    isLockShape = false;
                }
                else
                {
                    global.msgBox_Excl("You must select a shape before using the format painter.");
                }
            }
        }

        #endregion setFormatPainter

        #region enableShapesToolbar

        private void enableShapesToolbar(bool enable)
        {
            toolStrip_Shapes.Enabled = enable;
        }

        #endregion enableShapesToolbar

        #region toolStripButton_formatPainter_Click

        /// <summary>
        /// A single click toggles the format painter. Turning it off clears formatPainterStyle,
        /// restores the cursor and re-enables both toolbars. Turning it on starts it unlocked and
        /// disables the toolbars.
        /// </summary>
        private void toolStripButton_formatPainter_Click(object sender, EventArgs e)
        {
            try
            {
                // When the double-click handler has just run, this click does not toggle, so a
                // double-click is not undone by the click that accompanies it.
                if (!justDoubleClicked)
                {
                    if (toolStripButton_formatPainter.CheckState == CheckState.Checked)
                    {
                        formatPainterStyle = null;
                        toolStripButton_formatPainter.CheckState = CheckState.Unchecked;
                        picBoxMain.Cursor = Cursors.Default;
                        enableShapesToolbar(true);
                        enableFiltersToolbar(true);
                    }
                    else
                    {
                        toolStripButton_formatPainter.CheckState = CheckState.Checked;
                        lockFormatPainter = false;
                        setFormatPainter();
                        enableShapesToolbar(false);
                        enableFiltersToolbar(false);
                    }
                }
                // These flags tell toolStrip_edit_MouseDoubleClick whether the last click was on
                // the format painter. The double-click flag is reset so the next click toggles
                // normally.
                justClickedFormatPainter = true;
                justDoubleClicked = false;
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion toolStripButton_formatPainter_Click

        #region enableFiltersToolbar

        /// <summary>
        /// Disabling also clears every filter check mark, including brightness/contrast.
        /// Re-enabling does not restore them. brightnessContrast_btn is enabled or disabled
        /// together with toolStrip_Filters.
        /// </summary>
        private void enableFiltersToolbar(bool enable)
        {
            if (!enable)
            {
                clearFilters_buttons();
            }
            toolStrip_Filters.Enabled = enable;
            brightnessContrast_btn.Enabled = enable;
        }

        #endregion enableFiltersToolbar

        #region toolStrip_edit_MouseDoubleClick

        /// <summary>
        /// Double-clicking the edit toolbar right after a format painter click turns the painter on
        /// with lockFormatPainter set. The button is checked and setFormatPainter runs only while
        /// the button is enabled.
        /// </summary>
        private void toolStrip_edit_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                justDoubleClicked = true;

                if (justClickedFormatPainter)
                {
                    lockFormatPainter = true;
                    if (toolStripButton_formatPainter.Enabled)
                    {
                        toolStripButton_formatPainter.CheckState = CheckState.Checked;
                        setFormatPainter();
                        picBoxMain.Cursor = Cursors.Hand;
                        enableShapesToolbar(false);
                        enableFiltersToolbar(false);
                    }
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion toolStrip_edit_MouseDoubleClick

        #region bringToFront

        /// <summary>
        /// Needs exactly one selected shape and a non-empty overlaps list. decrementZorder receives
        /// the shape's current z-order and the largest z-order in overlaps, then the shape takes
        /// that largest value. A shape at z 2 overlapping a maximum of 5 ends at 5.
        /// </summary>
        private void bringToFront()
        {
            if (overlaps.Count > 0 && global.imap.selectedShapes.Count == 1)
            {
                int topZIndex = overlaps.getLargestZorder();
                global.imap.shapes.decrementZorder(global.imap.selectedShapes[0].zOrder, topZIndex);
                global.imap.selectedShapes[0].zOrder = topZIndex;
                redrawBox();
            }
        }

        #endregion bringToFront

        #region bringToFrontToolStripMenuItem_Click

        private void bringToFrontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                bringToFront();
                setSendFrontBack();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion bringToFrontToolStripMenuItem_Click

        #region sendToBack

        /// <summary>
        /// Mirror of bringToFront. incrementZorder receives the smallest z-order in overlaps and
        /// the shape's current value, then the shape takes the smallest value. A shape at z 4
        /// overlapping a minimum of 1 ends at 1.
        /// </summary>
        private void sendToBack()
        {
            if (overlaps.Count > 0 && global.imap.selectedShapes.Count == 1)
            {
                int bottomZIndex = overlaps.getSmallestZorder();
                global.imap.shapes.incrementZorder(bottomZIndex, global.imap.selectedShapes[0].zOrder);
                global.imap.selectedShapes[0].zOrder = bottomZIndex;
                redrawBox();
            }
        }

        #endregion sendToBack

        #region sendToBackToolStripMenuItem_Click

        private void sendToBackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                sendToBack();
                setSendFrontBack();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion sendToBackToolStripMenuItem_Click

        #region removeShapesOutsideRect

        /// <summary>
        /// Deletes every shape whose containing rectangle extends past any edge of rec, then
        /// recomputes the variable assignments from the shapes that remain.
        /// </summary>
        public void removeShapesOutsideRect(Rectangle rec)
        {
            // Walks backwards so that shapes removed by deleteShape do not shift the indices still
            // to be visited.
            for (int i = global.imap.shapes.Count - 1; i >= 0; i--)
            {
                IShape sh = global.imap.shapes[i];
                Rectangle shRec = sh.containingRectangle;
                // Rectangle.Right and Bottom are X+Width and Y+Height. For rec (0, 0, 800, 600), a
                // shape with Right 800 is kept and one with Right 801 is deleted. A shape touching
                // an edge exactly is kept.
                if (shRec.Right > rec.Right || shRec.Left < rec.Left || shRec.Top < rec.Top || shRec.Bottom > rec.Bottom)
                {
                    deleteShape(sh);
                }
            }
            global.imap.currVariable.setVarAssignments(global.imap.shapes);
        }

        #endregion removeShapesOutsideRect

        #region replaceImage

        /// <summary>
        /// Swaps the map image. When sizeNewImage is false, the size is reset to 100% first and the
        /// shapes are rescaled to 100% after loading. Shapes outside the new bounds are removed
        /// before sub-images are rebuilt and the box is redrawn.
        /// </summary>
        private void replaceImage(string filePath, bool sizeNewImage)
        {
            if (!sizeNewImage)
            {
                // dontUpdateSize keeps nudMainImageSize_ValueChanged from running sizeImageMap
                // while the spinner is set to 100.
                dontUpdateSize = true;
                nudMainImageSize.Value = 100;
                dontUpdateSize = false;
                global.imap.imagePercentSize = 100;
            }

            // if the original image has had filters applied, then temp files will be created.  We need to delete
            // these temp files since we no longer need the original image.
            global.imap.deleteTmpFiles();
            global.imap.tempFolderPath = null;

            // load and size the default image
            loadImageIntoPbox(filePath);
            // The shapes are scaled to 100 and their handles repositioned only after the new image
            // is loaded, so they line up with the image at its natural size.
            if (!sizeNewImage)
            {
                global.imap.shapes.scale(100);
                positionAllHandles();
            }

            // remove any shapes which now fall outside the new image
            Rectangle rec = new Rectangle(0, 0, global.imap.mapWidth, global.imap.mapHeight);
            removeShapesOutsideRect(rec);

            updateSubImages();
            redrawBox();
        }

        #endregion replaceImage

        #region enableZoom

        private void enableZoom(bool enable)
        {
            cmbZoom.Enabled = enable;
            lblZoom.Enabled = enable;
        }

        #endregion enableZoom

        #region replaceImageToolStripMenuItem_Click

        /// <summary>
        /// sizeNewImage stays false here, so replaceImage always resets the map to 100%.
        /// </summary>
        private void replaceImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                bool sizeNewImage = false;
                // Confirmation is asked only when shapes exist. With no shapes the open-file
                // dialog appears straight away, and answering No skips it.
                if ((global.imap.shapes.Count > 0 && global.msgBox_YesNo("Any shapes which lie outside of the bounds of the new image will be deleted." + "\n" + "Are you sure you would like to continue?")) || global.imap.shapes.Count == 0)
                {
                    string filePath = getOpenFilePath(global.appSett.imagesDirectory, "Image files (.bmp; .png; .jpg; .gif)|*.bmp;*.png;*.jpg;*.jpeg;*.gif", true);
                    if (filePath != null)
                    {
                        replaceImage(filePath, sizeNewImage);
                        fileUtils fileUtilsObj = new fileUtils();
                        // The chosen file's folder becomes the starting folder for the next image
                        // dialog. A cancelled dialog returns null and changes nothing.
                        global.appSett.imagesDirectory = fileUtilsObj.getDirOnly(filePath, false, true);
                    }
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion replaceImageToolStripMenuItem_Click

        #region sizeImageMap

        /// <summary>
        /// Resizes the map to percentSize percent, optionally recording history and scaling the
        /// shapes. It updates sizeFactor, the picture box, imgBounds, the map dimensions and the
        /// handles, then puts the value back into the spinner.
        /// </summary>
        private void sizeImageMap(int percentSize, bool addToHistory, bool sizeShapes)
        {
            setCursor(true);

            mainImageSizePercent = percentSize;
            global.imap.imagePercentSize = percentSize;
            if (addToHistory)
            {
                // If the history is empty, or its last entry has imagePercentSize 0, a full state
                // snapshot is stored. Otherwise only the previous size is stored. lastSizePercent
                // still holds the old percent at this point because it is updated only at the end.
                if (global.imap.history.Count == 0 || global.imap.history[global.imap.history.Count - 1].imagePercentSize == 0)
                {
                    global.imap.history.addAllState(global.imap.selectedShapes, polygon_temp, firstClickPoint, clickCount, shapeMode, lastSizePercent, "Resize");
                }
                else
                {
                    global.imap.history.addMainImageSize(lastSizePercent, "Resize");
                }
            }

            // The float division keeps fractions: 75 becomes 0.75 and 150 becomes 1.5.
            sizeFactor = percentSize / 100.0f;

            global.imap.calcPreviewPath(true);

            // The picture box gets a blank bitmap of the map size, and the control is sized by
            // zoomVal. An 800x600 map at zoom 2 gives a 1600x1200 control.
            picBoxMain.Image = new Bitmap(global.imap.mapWidth, global.imap.mapHeight);
            picBoxMain.Width = picBoxMain.Image.Width * zoomVal;
            picBoxMain.Height = picBoxMain.Image.Height * zoomVal;

            // Shapes are rescaled to the new percent and cropped against GetImageForShapes before
            // the redraw. Without sizeShapes they keep their coordinates.
            if (sizeShapes)
            {
                global.imap.shapes.scale(percentSize);
                global.imap.shapes.crop(global.imap.GetImageForShapes(), false, true);
                redrawBox();
            }

            imgBounds = new Rectangle(0, 0, picBoxMain.Image.Width, picBoxMain.Image.Height);
            global.imap.mapWidth = imgBounds.Width;
            global.imap.mapHeight = imgBounds.Height;
            positionAllHandles();

            // The new percent becomes the value the next resize records in history.
            lastSizePercent = percentSize;
            // The guard stops the spinner's ValueChanged from calling this method again.
            dontUpdateSize = true;
            nudMainImageSize.Value = percentSize;
            dontUpdateSize = false;

            setCursor(false);
        }

        #endregion sizeImageMap

        #region enableResize

        private void enableResize(bool enable)
        {
            nudMainImageSize.Enabled = enable;
            lblResize.Enabled = enable;
        }

        #endregion enableResize

        #region nudMainImageSize_ValueChanged

        /// <summary>
        /// Runs a recorded resize with shape scaling whenever the spinner changes, unless
        /// dontUpdateSize is set or no image is loaded. Redrawing is suspended for the whole
        /// resize.
        /// </summary>
        private void nudMainImageSize_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (checkMapImageLoaded(false) && !dontUpdateSize)
                {
                    setRedraw(false);
                    sizeImageMap((int)nudMainImageSize.Value, true, true);
                    setRedraw(true);
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion nudMainImageSize_ValueChanged

        #region nudMainImageSize_KeyPress

        private void nudMainImageSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == (char)(13) || e.KeyChar == '\r')
                {
                    nudMainImageSize.Value = nudMainImageSize.Value;    // to force the value change if the user manually typed in the value.
                }
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }
        #endregion nudMainImageSize_KeyPress

        #region nudMainImageSize_KeyUp

        private void nudMainImageSize_KeyUp(object sender, KeyEventArgs e)
        {
        }

        #endregion nudMainImageSize_KeyUp

        #region label1_Click

        private void label1_Click(object sender, EventArgs e)
        {
        }

        #endregion label1_Click

        #region enableDelete

        private void enableDelete(bool enable)
        {
            toolStripButton_delete.Enabled = enable;
            deleteToolStripMenuItem.Enabled = enable;
        }

        #endregion enableDelete

        #region toolStripButton_delete_Click

        private void toolStripButton_delete_Click(object sender, EventArgs e)
        {
            try
            {
                deleteShapes();
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion toolStripButton_delete_Click

        #region getSaveAsPath

        /// <summary>
        /// Shows a save dialog that starts in the folder and file name of initialPath. It returns
        /// null on cancel, or the chosen path, with forcedExtension appended when the reported
        /// extension does not match it case-insensitively.
        /// </summary>
        private string getSaveAsPath(string filterStr, string initialPath, string forcedExtension)
        {
            string filePath = null;
            fileUtils fileUtilsObj = new fileUtils();

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = fileUtilsObj.getDirOnly(initialPath, false, false);
            sfd.FileName = fileUtilsObj.getFileName(initialPath);
            sfd.Filter = filterStr;
            DialogResult result = sfd.ShowDialog();
            if (result == DialogResult.OK)
            {
                filePath = sfd.FileName;
                // The forced extension is added after any existing one rather than replacing it.
                // When getFileExtension returns null, nothing is appended.
                if (filePath != null && filePath != string.Empty && forcedExtension != null)
                {
                    string fileExtension = fileUtilsObj.getFileExtension(filePath);
                    if (fileExtension != null && fileExtension.ToLower() != forcedExtension.ToLower())
                    {
                        filePath += forcedExtension;
                    }
                }
            }
            return filePath;
        }

        #endregion getSaveAsPath

        #region getSaveSettingsAsPath

        private string getSaveSettingsAsPath(string initialPath)
        {
            // The filter is built from the program name and the settings extension, and that same
            // extension is forced onto the result.
            return getSaveAsPath(global.appSett.programName + " settings files |*" + global.appSett.settings_file_extension, initialPath, global.appSett.settings_file_extension);
        }

        #endregion getSaveSettingsAsPath

        #region getSaveImageAsPath

        private string getSaveImageAsPath(string initialPath)
        {
            // With no starting path, the dialog suggests image_map.png. No extension is forced, so
            // the user's choice among the listed types stands.
            if (initialPath == null)
            {
                initialPath = "image_map.png";
            }
            return getSaveAsPath("Image files |*.png;*.jpg;*.gif;*.bmp", initialPath, null);
        }

        #endregion getSaveImageAsPath

        #region saveToolStripMenuItem_Click

        /// <summary>
        /// Saves only when an image is loaded and the main tab is active. The unsaved-changes flag
        /// is cleared only when saveSettings reports success.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (checkMapImageLoaded(true) && tabControlTop.SelectedTab == tabPageMain)
                {
                    // A settings path that does not point to an existing file is treated as a
                    // first save and goes through the Save As dialog.
                    if (!File.Exists(global.imap.settingsPath))
                    {
                        // The first save starts the dialog in My Documents. If the dialog is
                        // cancelled, settingsPath becomes null, nothing is written and the map stays unsaved.
                        global.imap.settingsPath = global.getMyDocumentsDir();
                        global.imap.settingsPath = getSaveSettingsAsPath(global.imap.settingsPath);
                    }
                    if (saveSettings(global.imap.settingsPath))
                    {
                        m_IsUnsavedChanges = false;
                    }
                }
                // isCtrlOn is reset after the save attempt even when the checks above skipped it.
                isCtrlOn = false;
            }
            catch (Exception exc)
            {
                global.msgBox_error(exc.Message);
            }
        }

        #endregion saveToolStripMenuItem_Click
    }
}
