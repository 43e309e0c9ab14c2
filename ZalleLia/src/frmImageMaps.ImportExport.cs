/*
 * Holds the image-map form's handlers for finishing a dragged shape when the mouse leaves the
 * picture box, exporting the map as HTML or as a flattened image, importing an HTML image map or
 * CSV data, editing the variable codes, and confirming or cancelling the dialog. The handlers
 * share the form's drawing state (rect_temp, isResizing, shapeMode) and the global.imap object,
 * whose shapes, selection and variables they read and replace. Most handlers wrap their work in
 * try/catch and report any exception through global.msgBox_error, so a failure shows a message and
 * is not thrown out of the event. Confirming copies global.imap back into global.imaps at this
 * form's style index.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using SliderBarCore;
using System.Xml.Serialization;

namespace ZalleLia
{
    //
    //Retured by some form methods.
    //
    public enum SnVarResponse
    {
        /// <summary>
        /// N_VR_SINGLE is pinned to 1 and each later member counts up by one, so N_VR_MULTI is 2
        /// and N_VR_TIME is 7; no member has the value 0, which is what a default SnVarResponse
        /// holds.
        /// </summary>
        N_VR_SINGLE = 1,
        N_VR_MULTI,
        N_VR_QUANTITY,
        N_VR_LITERAL,
        N_VR_NONE,
        N_VR_DATE,
        N_VR_TIME,            
    }

    public partial class frmImageMaps : System.Windows.Forms.Form
    {
        //
        //Handle variables
        //
        //Rectangle symbolic names
        //    a_______b
        //    |       |
        //    |       |
        //    d_______c
        //
        //Line symbolic names
        //
        //    a-------b
        //
        private struct Line
        {
            /// <summary>
            /// End points of the line; the constructor creates the handle fields beside them fresh,
            /// one per end.
            /// </summary>
            public System.Drawing.Point p1;
            public System.Drawing.Point p2;
            public handleControl handle1;
            public handleControl handle2;
            public int width;

            /// <summary>
            /// Each call creates two new handle controls, so every Line built this way owns its own
            /// pair; width starts at 0.
            /// </summary>
            public Line(System.Drawing.Point point1, System.Drawing.Point point2)
            {
                p1 = point1;
                p2 = point2;
                this.handle1 = new handleControl();
                this.handle2 = new handleControl();
                width = 0;
            }
        }

        //
        // End Handle Code Vars
        //

        public static System.Collections.ArrayList pointList = new System.Collections.ArrayList();

        /// <summary>
        /// Finishes a circle, rectangle or square when the pointer leaves the picture box, so a
        /// drag that exits the box still produces a shape.
        /// </summary>
        private void picBoxMain_MouseLeave(object sender, System.EventArgs e)
        {
            try
            {
                // && binds tighter than ||, so this reads (locked and the temp rectangle has
                // positive size) or not locked. Example: a locked shape with rect_temp 0×15 is
                // skipped, while an unlocked shape with the same rectangle still calls the
                // builder.
                if (isLockShape && rect_temp.Width > 0 && rect_temp.Height > 0 || !isLockShape)
                {
                    // Resizing an existing shape must not also create a new one.
                    if (!isResizing)
                    {
                        if (shapeMode == shapeType_enum.cirle)
                        {
                            buildCircle();
                        }
                        else if (shapeMode == shapeType_enum.rectangle || shapeMode == shapeType_enum.square)
                        {
                            buildRectangle();
                        }
                    }
                }
                
                // The reset runs whether or not a shape was built, so the next drag starts from an
                // empty rectangle and not resizing.
                rect_temp = new System.Drawing.Rectangle();                
                this.isResizing = false;
            }
            catch (Exception ex)
            {
                global.msgBox_error(ex.Message);
            }
        }

        private void questionnaireModeToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The flag is false here and true in the results-mode handler below; both go
                // through the same exportToHtml.
                exportToHtml(false);
            }
            catch (Exception ex)
            {
                global.msgBox_error(ex.Message);
            }
        }

        private void resultsModeToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                exportToHtml(true);
            }
            catch (Exception ex)
            {
                global.msgBox_error(ex.Message);
            }
        }

        private void toolStripMenuItem1_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Does nothing unless a map image is loaded, and a null save path also skips the
                // export.
                if(this.checkMapImageLoaded(true))
                {
                    string saveAsPath=this.getSaveImageAsPath(this.saveAsImageInitialPath);
                    if(saveAsPath!=null)
                    {
                        System.Drawing.Imaging.ImageFormat imFormat;
                        fileUtils fileUtils = new fileUtils();
                        string extStr=fileUtils.getFileExtension(saveAsPath);

                        // PNG is the fallback format; a null extension becomes "png", which has no
                        // dot, matches none of the cases and so reaches the default branch.
                        imFormat=ImageFormat.Png;
                        if(extStr==null)
                        {
                            extStr="png";
                        }
                        extStr=extStr.ToLower();

                        // Lower-casing first lets ".JPG" match ".jpg". Any other value, such as
                        // the undotted "png" or ".tif", saves as PNG and appends ".png", so if the
                        // extension read from "map.tif" is ".tif" the file is written as
                        // "map.tif.png".
                        switch(extStr)
                        {
                            case ".gif":
                                imFormat=ImageFormat.Gif;
                                break;
                            case ".jpg":
                                imFormat=ImageFormat.Jpeg; 
                                break;
                            case ".jpeg":
                                imFormat=ImageFormat.Jpeg;
                                break;
                            case ".bmp":
                                imFormat=ImageFormat.Bmp;
                                break;
                            case ".png":
                                imFormat=ImageFormat.Png;
                                break;
                            default:
                                imFormat=ImageFormat.Png;
                                saveAsPath = saveAsPath + ".png";
                                break;
                        }
                        
                        // Drawing goes onto a new Bitmap copied from the displayed image, so the
                        // picture box's own image is left as it is.
                        Bitmap tmpBitmap = new Bitmap(this.picBoxMain.Image);
                        Graphics g = System.Drawing.Graphics.FromImage(tmpBitmap);

                        //
                        // Redraws the existing shapes so that the transparent ones are colored.
                        //                        
                        this.redrawExistingShapes(g, false, false);
                        // The Graphics is released once the shapes have been painted onto the copy
                        // and before the copy is saved.
                        g.Dispose();

                        tmpBitmap.Save(saveAsPath,imFormat);                        
                        global.msgBox("Map control has been exported.", MessageBoxIcon.Information);
                        // Remembered so the next save dialog starts from the last path used.
                        saveAsImageInitialPath = saveAsPath;
                    }
                }
            }
            catch (Exception ex)
            {
                global.msgBox_error(ex.Message);
            }
        }

        /// <summary>
        /// Removes every shape's handle controls from the picture box; the import handler calls it
        /// before clearing the shape list, while the shapes can still be reached.
        /// </summary>
        private void removeAllHandlesFromPicbox()
        {            
            foreach (IShape shap in global.imap.shapes)
            {
                this.removeHandlesFromPixbox(shap);
            }
        }

        private void toolStripMenuItem_ImportHtmlImageMap_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                bool doCancel = false;

                // The user is asked to confirm only when shapes exist; an empty map goes straight
                // to the open dialog.
                if (global.imap.shapes.Count > 0)
                {
                    if (!global.msgBox_YesNo("Any unsaved changes will be lost.\nWould you like to continue?"))
                    {
                        doCancel = true;
                    }
                }

                if (doCancel == false)
                {
                    // Without a remembered settings path, the open dialog starts in the user's
                    // documents folder.
                    if (global.imap.settingsPath == null)
                    {
                        global.imap.settingsPath = global.getMyDocumentsDir();
                    }

                    fileUtils fileUtils = new fileUtils();
                    string dpath = fileUtils.getDirOnly(global.imap.settingsPath, false, true);
                    
                    string filter = "HTML files (.html; .htm;)|*.html;*.htm;";
                    
                    string selectedImageMapPath = global.getOpenFilePath(dpath, filter);
                    
                    if (selectedImageMapPath != null)
                    {
                        // Handles are removed first, because once shapes is cleared there is no
                        // list left to reach them through.
                        this.removeAllHandlesFromPicbox();

                        //
                        // Empty the current shapeCollection
                        //
                        global.imap.shapes.Clear();
                        global.imap.selectedShapes.Clear();

                        //
                        // Load the HTML image map
                        //
                        global.imap.filePath = global.imap.loadImageMapFromHtml(selectedImageMapPath);
                        //
                        // Reset image size to 100% because everything is in pixels.
                        //
                        global.imap.imagePercentSize = 100;

                        // The loader's return value becomes the map image path; when it is null
                        // the image load and redraw below are skipped.
                        if (global.imap.filePath != null)
                        {
                            // Only after the image loads are the shapes marked modified, drawn and
                            // given handles; if the load fails the imported shapes are cleared, so
                            // no shapes remain without their image.
                            if (loadImageIntoPbox(global.imap.filePath))
                            {
                                global.imap.isModified = true;
                                this.redrawBox();
                                this.addHandlesToPicBox();
                            }
                            else
                            {
                                //
                                // Clear the currently loaded shapeCollection. Dosent 
                                // return as True
                                //
                                if (global.imap.shapes != null)
                                {
                                    global.imap.shapes.Clear();
                                }
                            }
                        }
                    }                    
                }
            }

            catch (Exception ex)
            {
                global.msgBox_error(ex.Message);
            }
        }
        private void cb_gradient_series_Click(object sender, EventArgs e)
        {
            try
            {
                // The handler flips the checked state itself and then copies it into the map's
                // gradient series setting.
                this.cb_gradient_series.Checked = ! this.cb_gradient_series.Checked;
                global.imap.isGradientSeriesMode = this.cb_gradient_series.Checked;
                // Gradient series mode enables the filters only in results mode; any selected
                // shape enables them in any mode.
                bool enbl = (global.imap.isResultsMode && global.imap.isGradientSeriesMode) || global.imap.selectedShapes.Count > 0;
                this.enableFiltersToolbar(enbl);
            }
            catch (Exception ex)
            {
                global.msgBox_error(ex.Message);
            }
        }

        private void toolStripMenuItem_ImportData_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // CSV data is loaded only when the current variable has codes; otherwise the user
                // is told to load a variable first.
                if (!global.imap.currVariable.isCodesEmpty())
                {
                    //
                    // Get the CSV file containing the data and store the results in the appropriate shapes
                    //
                    string filePath = global.getOpenFilePath("","CSV files | *.csv");
                    if (filePath != null)
                    {
                        global.imap.loadCsvData(filePath);
                    }
                }
                else
                {
                    global.msgBox_Excl("Please load a variable before loading data");
                }
            }
            catch (System.Exception ex)
            {
                global.msgBox_error(ex.Message);
            }
        }

        private void cmdOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                //
                //  Make sure that all codes have been assigned to a shape
                //  
                bool doCancel = false;
                // Outside stand-alone mode the user is warned about codes with no shape and may
                // cancel, and answering no keeps the dialog open.
                if (!global.isStandAloneMode)
                {
                    //
                    // Don't care if all codes are assigned in stand-alone mode
                    //
                    if (global.imap.checkAllCodesAssigned() == false)
                    {
                        doCancel = !global.msgBox_YesNo2("One or more codes has not been assigned to a shape.\nWould you like to continue?");
                    }
                }

                if (doCancel == false)
                {
                    //
                    // Remove all handles from the picbox
                    //
                    this.setRedraw(false);

                    // Drawing is turned off while every shape's handles are deleted and its handle
                    // list emptied, and turned back on below.
                    for (int i = 0; i < global.imap.shapes.Count; i++)
                    {
                        IShape shap = (IShape)global.imap.shapes[i];
                        this.deleteHandles(ref shap);
                        shap.handles.Clear();
                    }

                    this.setRedraw(true);

                    //
                    // create snapshot global.imap.varBackupToCompareCodes from snapVar - if the user has changed the
                    // labels then the variable needs to be saved.
                    //
                    bool varHasChanged = false;

                    // With no backup to compare against, varHasChanged stays false and the
                    // variable is recorded as unedited.
                    if (global.imap.varBackupToCompareCodes != null)
                    {                        
                        varHasChanged = (!global.imap.currVariable.isCodeLabelsSame(global.imap.varBackupToCompareCodes));

                        if (varHasChanged)
                        {
                            // When snapVar and currVariable are the same object the edited labels
                            // are already in snapVar; otherwise the codes are copied across and
                            // snapVar is flagged as edited.
                            if (global.imap.snapVar != global.imap.currVariable)
                            {
                                global.imap.snapVar.CopyCodes(global.imap.currVariable);
                                global.imap.snapVar.haveCodesBeenEdited = true;
                            }
                        }
                        
                    }
                    
                    // Replaces any earlier value, so confirming with unchanged labels sets the
                    // flag back to false.
                    global.imap.currVariable.haveCodesBeenEdited = varHasChanged;
                
                    //
                    // Clear selection
                    //
                    
                    global.imap.selectedShapes.Clear();
                    // Stores the edited map in the collection slot this form was opened for,
                    // before the form closes with OK.
                    global.imaps[m_styleIndex]=global.imap;                   

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    
                }
            }

            catch (Exception ex)
            {
                global.msgBox_error(ex);
            }
        }
       

        private void cmdCancel_Click(object sender, System.EventArgs e)
        {
            // Closes without copying global.imap into global.imaps.
            this.Close();
        }

        private void showHelp()
        {
            // The help topic follows the map's mode: the analysis topic for results maps, the
            // survey topic otherwise.
            if (global.imap.isResultsMode)
            {
                HelpOpener.ShowHelp(this, HelpOpener.eHelpIds.IDH_MAP_ANALYSISMAIN);
            }
            else
            {
                HelpOpener.ShowHelp(this, HelpOpener.eHelpIds.IDH_MAP_SURVEYMAIN);
            }
        }
        
        private void HelpBtn_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                showHelp();
            }
            catch (Exception ex)
            {
                global.msgBox_error(ex);
            }
        }

        private void nudMainImageSize_Enter(System.Object sender, System.EventArgs e)
        {
        }
               
        
        private void updateShapesAnalysisFill(bool selectedShapesOnly)
        {
            // Does nothing outside results mode or without a gradient fill; sub-images are updated
            // before the fill is applied, and the box is redrawn afterwards.
            if (global.imap.isResultsMode && global.imap.gradientFill != null)
            {
                this.updateSubImages();
                if (selectedShapesOnly)
                {
                    global.imap.selectedShapes.setGradientFill(global.imap.gradientFill);
                }
                else
                {
                    global.imap.shapes.setGradientFill(global.imap.gradientFill);
                }
                this.redrawBox();
            }
        }

        
        private void toolStripButton_vardetails_Click(object sender, System.EventArgs e)
        {
            try
            {
                // These two flags decide which parts frmCodes shows.
                bool showSnapshot = false;
                bool showStylesheet = false;

                // A style variable with codes, or stand-alone mode, turns on the stylesheet part.
                if (global.imap.styleVar != null && !global.imap.styleVar.isCodesEmpty())
                {
                    showStylesheet = true;
                }
                else if (global.isStandAloneMode == true)
                {
                    // allowed to choose a different survey variable
                    showStylesheet = true;
                }

                if (!global.isStandAloneMode && global.imap.snapVar != null && !global.imap.snapVar.isCodesEmpty())
                {
                    showSnapshot = true;
                }

                // Results mode always shows the snapshot part; otherwise, outside stand-alone
                // mode, the snapshot part is shown whenever neither part would be, so the dialog
                // never opens there with both parts off.
                if (global.imap.isResultsMode == true)
                {
                    // Don't change survey variable in results mode
                    showSnapshot = true;
                }
                else if (!global.isStandAloneMode && showStylesheet == false && showSnapshot == false)
                {
                    // If we have no variable defined at all, show snapshot.
                    showSnapshot = true;
                }

                frmCodes frm = new frmCodes(showSnapshot, showStylesheet);

                frm.varMapping = global.imap.varMapping;
                if (global.isStandAloneMode == true)
                {
                    // The dialog gets clones, so its edits reach global.imap only through the
                    // assignments after OK; in stand-alone mode no snapshot variable is passed to
                    // it.
                    frm.styleVar = global.imap.styleVar != null ? global.imap.styleVar.clone() : null;
                }
                else
                {
                    frm.snapVar = global.imap.snapVar != null ? global.imap.snapVar.clone() : null;
                    frm.styleVar = global.imap.styleVar != null ? global.imap.styleVar.clone() : null;
                }


                if (frm.ShowDialog() == DialogResult.OK)
                {
                    //
                    // If this is a results map we don't actually pay any attention to anything changed in the dialog.
                    //
                    if (global.imap.isResultsMode == false)
                    {
                        // Results maps ignore the dialog's changes; otherwise both variables are
                        // taken from the dialog.
                        global.imap.styleVar = frm.styleVar;
                        global.imap.snapVar = frm.snapVar;

                        //
                        // Update the intellimapcollection
                        // 
                        if (frm.varMapping != null && frm.varMapping != null && frm.varMapping.Count > 0)
                        {
                            // A non-empty mapping reassigns shapes by that mapping; otherwise
                            // shapes may revert to their original values, and their code labels
                            // are refreshed from the snapshot variable, or from the style variable
                            // in stand-alone mode.
                            global.imap.shapes.setAssignmentByVarMapping(frm.varMapping, global.imap.snapVar);
                            global.imap.varMapping = frm.varMapping;
                        }
                        else
                        {
                            if (frm.m_UsingDefaults == true)
                            {
                                global.imap.shapes.useOriginalValues();
                            }

                            // Update codelabels from the snapshot variable - so if the variable text has changed, the bmp will show the updated text
                            if (!global.isStandAloneMode)
                            {
                                global.imap.shapes.updateCodeLabels(global.imap.snapVar);
                            }
                            else
                            {
                                global.imap.shapes.updateCodeLabels(global.imap.styleVar);
                            }
                        }

                        // force the fill to be setup correctly!
                        // also redo the paths
                        this.updateShapesAnalysisFill(false);
                        // Runs after the fill for all shapes has been refreshed; then the
                        // assigned-code display and the code list are reloaded.
                        this.UpdateAssignedCodeDisplay();
                        this.loadVarCodes();
                    }
                }
            }
            catch (Exception ex)
            {
                global.msgBox_error(ex);
            }
        }

        private void contentsToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                showHelp();                

            }
            catch (Exception ex)
            {
                global.msgBox_error(ex);
            }
        }

        private void contextMenuStrip1_Opened(System.Object sender, System.EventArgs e)
        {

        }

        private void panel1_Click(System.Object sender, System.EventArgs e)
        {
            // Clicking the panel background clears the selection.
            this.deselectAll();
        }

        private void panel1_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }
    }
}
