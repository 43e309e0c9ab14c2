/*
 * Backs the slider style wizard form: it checks the input on each wizard page, copies the form's
 * controls into a slider, manages the floating preview window, and handles control events that
 * write single settings into the active slider of global.prevFile. Most handlers follow one order:
 * checkSetModFlag, then a checkPrevObj gate, then a write to global.prevFile.getActiveSlider(),
 * then updatePreview, then focus goes back to the control. cmdFinish_Click is the exit point: it
 * validates the codes page, asks about too few points in validateAllPages, and then either applies
 * the slider to the selected questions, offers to save it, or hands a clone back through
 * global.slider. The _updateObj flag is lowered while the code itself changes controls, and
 * lstQus_SelectedIndexChanged rebuilds the preview file only while that flag is true. _prevForm
 * holds the preview window, and global.prevRec and global.editRec keep the window bounds between
 * openings.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Web;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Resources;
using System.Globalization;


namespace SliderBarCore
    {
    /// <summary>This class displays the Snap Style and Customization Gui </summary>
    public partial class frmAddModify : System.Windows.Forms.Form
        {
        /// <summary>Copies the values of the Snap Style and Customization Gui into the slider of the given question </summary>
        private void getInputValues(ref snapVariable qu)
            {
           
            sliderItem slider = qu.slider;
            // Sizes, offsets and decimal places come straight from the NumericUpDown values, cast
            // to int. The image paths and the code label position are copied as the user typed or
            // chose them.
            slider.barHeight = (int)nud_BarHeight.Value;
            slider.barImagePath = txtBar.Text;
            slider.buttonImagePath = txtButton.Text;
            slider.barWidth = (int)nud_BarWidth.Value;
            slider.codeLabelPosition = cmbPositionCodeLabels.Text;
            slider.codeLabelTabPercent = (int)nud_CodeLabelTab.Value;
            slider.decimalPlaces = (int)nud_DecimalPlaces.Value;
            // Marks the slider as holding user settings. getCurrentSlider and
            // cmbQuestion_SelectedIndexChanged reuse an active slider only when this flag is true.
            slider.isSet = true;
            // These text-box values are kept only for questions that are not single response. The
            // branch below overwrites both of them.
            slider.maxValue = convert.stringToInt(this.txtMax.Text);
            slider.minValue = convert.stringToInt(this.txtMin.Text);
           
            // A single-response question gets one point per code and the fixed range 1..number of
            // codes. For example, 5 codes give numPoints 5, minValue 1 and maxValue 5, whatever
            // txtMin and txtMax hold.
            if (qu.isSingleResponse())
                {
                slider.numPoints = qu.getNumCodes();
                slider.minValue = 1;
                slider.maxValue = slider.numPoints;
                }

            slider.buttonHeight = (int)nud_ButtonHeight.Value;
            slider.buttonWidth = (int)nud_ButtonWidth.Value;
            slider.barLeft = (int) nud_BarHoffset.Value;
            slider.barTop = (int)nud_BarVoffset.Value;
            slider.buttonLeft = (int) nud_ButtonHoffset.Value;
            slider.buttonTop = (int) this.nud_ButtonVoffset.Value;
            // Stops are taken from the check box even for single-response questions. updateUi
            // ticks that box when it is told a single-response question was found.
            slider.useStops = this.chkUseStops.Checked;
            }// getInputValues


        /// <summary>Validates the data on the codes page </summary>
        private string validateCodesPage()
            {
            // Stays null when there is nothing to report. Callers treat a non-null result as a
            // failed page.
            string errMsg = null;
            snapVariable snapQu = global.prevFile.activeQuestion;
           

            // The mapping is checked only when the question has a non-empty code list and the
            // slider already has at least one point code. With no point codes, the page passes
            // here, and validateAllPages asks about it at finish instead.
            if (snapQu.codes != null)
                {
                if (snapQu.isCodesEmpty() == false)
                    {
                    if (snapQu.slider.pointCodes != null && snapQu.slider.pointCodes.Count > 0)
                        {
                        bool hasDups = false;
                        bool hasMissing = false;
                        // checkValidMapping reports through the two ref flags. hasMissing means
                        // some of the getNumCodes() codes have no point, and hasDups means a code
                        // is tied to more than one point.
                        snapQu.slider.pointCodes.checkValidMapping(true,
                            snapQu.getNumCodes(),
                            ref hasMissing, ref hasDups);
                        if (hasMissing)
                            {
                            errMsg = "Please ensure all codes are associated with a point.\n";
                            }
   
                        // When only duplicates are found, errMsg is still null here. Concatenating
                        // null with a string gives just the duplicate message. When both flags are
                        // set, the two sentences are joined by the newline of the first.
                        if (hasDups)
                            {
                            errMsg += "Please ensure each code is associated with one point.";
                            }
                        }
                    }
            
                }
            return errMsg;
            }

        /// <summary>Validates the input on any current page of the wizard </summary>
        private bool validateInput(int tabIndex)
            {
            // Only the page on the currently selected tab is checked, and each tab has at most one
            // rule. Tabs not listed below always pass.
            string errMsg = null;
            // Outside stand-alone mode, the load-style page requires a slider style to be loaded
            // already.
            if (tab1.SelectedTab == tpLoadStyle
                && global.isStandAloneMode == false)
                {
                if (global.prevFile.getActiveSlider() == null)
                    {
                    errMsg = "Please browse for a slider style.";
                    }

                }
            else if (tab1.SelectedTab == tpCodes)
                {
                errMsg = validateCodesPage();
                }
            else if (tab1.SelectedTab == this.tpQuestion)
                {
                // In stand-alone mode, the question page needs at least one selected question, and
                // the selection must have produced an active question in the preview file.
                if (global.isStandAloneMode == true)
                    {
                    if (lstQus.SelectedItems.Count == 0)
                        {
                        errMsg = "You must select at least one question.";
                        }
                    else 
                        {
                        questionList qList = global.survFile.qList;
                        if (global.prevFile.activeQuestion == null)
                            {
                            errMsg = "There was an error reading the details of this question.";
                            }
                        }

                    }
                }
            else if (tab1.SelectedTab == tpBarImage)
                {
                sliderItem slider = global.prevFile.getActiveSlider();
                // When there is no active slider at all, the picture pages pass. Only a slider
                // without its picture is refused.
                if (slider != null && slider.barImage == null)
                    {
                    errMsg = "Please browse for the bar picture.";
                    }
                }
            else if (tab1.SelectedTab == tpButtonImage)
                {
                sliderItem slider = global.prevFile.getActiveSlider();
                if (slider != null && slider.buttonImage == null)
                    {
                    errMsg = "Please browse for the slider picture.";
                    }
                }
            else if (tab1.SelectedTab == this.tpCodeLabels)
                {
                // An empty minimum is accepted. Only text that is present has to pass
                // convert.isInt.
                if (txtMin.Text != null && txtMin.Text != string.Empty)
                    {
                    if (convert.isInt(txtMin.Text) == false)
                        {
                        errMsg = "Please specify a valid number for minimum value.";
                        }
                    }
             
                // The maximum is checked only when the minimum raised no error, so at most one
                // message is shown. Whitespace-only text in txtMax counts as empty.
                if (errMsg == null && txtMax.Text != null && txtMax.Text.Trim() != string.Empty)
                    {
                    if (convert.isInt(txtMax.Text) == false)
                        {
                        errMsg = "Please specify a valid number for maximum value.";
                        }
                    }
                }

            // Any non-empty message is shown as an exclamation box, and the page is reported as
            // invalid.
            if (errMsg != null && errMsg != string.Empty)
                {
                msgBox(errMsg, MSGBOX_EXCL);
                return false;
                }
            return true;
            }// validateInput

        /// <summary>Prompts the user if they want to save and saves if they do</summary>
        private void checkSaveSettings()
            {
            // Nothing is asked when there are no unsaved changes. On "No", the changes are dropped
            // without saving.
            if (this._isUnsavedChanges)
                {
                if (confirmYesNo("Would you like to save your changes as a slider control?"))
                    {
                    this.saveStyle();

                    }

                }
            }

        /// <summary>
        /// Steps forward one tab at a time, validating each page, until the Finish tab is reached
        /// or a page fails. On failure, the wizard stays on the failing page with its message
        /// shown.
        /// </summary>
        private void checkGotoFinishPage()
            {
            bool isPageOk = true;
            // The tab control is hidden while it steps through the pages and is shown again
            // afterwards, so the pages it passes through are not shown one after another.
            tab1.Visible = false;
            while (isPageOk && tab1.SelectedTab != this.tpFinish)
                {
                isPageOk = this.validateInput(tab1.SelectedIndex);
                if (isPageOk)
                    {
                    tab1.SelectedIndex = tab1.SelectedIndex + 1;

                    }

                }
            tab1.Visible = true;

            // The flag is set only for the duration of setHorizVertCtrls and cleared straight
            // after.
            this._dontModChangesFlag= true;
            this.setHorizVertCtrls();
            this._dontModChangesFlag = false;

            }

        /// <summary>Validates the data, detects if the user wants to save any changes, and closes Snap Style and Customization Gui</summary>
        private void cmdFinish_Click(object sender, System.EventArgs e)
            {
            try
                {
                // The codes page is checked first, whichever tab is showing. A codes error moves
                // the wizard to the codes tab and stops the finish.
                bool errCodesOnly = false;
                string codesPageErrMsg = validateCodesPage();
                if (codesPageErrMsg != null)
                    {
                    global.msgBox_Excl(codesPageErrMsg);
                    errCodesOnly = true;
                    this.tab1.SelectedTab = this.tpCodes;
                    }
                // After validation, there are three outcomes. Opened from the main form, the
                // slider goes to each selected question. In stand-alone mode, the user is offered
                // a save. Otherwise a clone of the active slider is returned through global.slider
                // with DialogResult.OK. The form closes in all three cases.
                if (!errCodesOnly && this.validateAllPages() == true)
                    {
                    if (_isFromMainForm)
                        {
                        this.setSelectedQuestionSliders();
                        }
                    else if (global.isStandAloneMode== true)
                        {
                        this.checkSaveSettings();
                        }
                    else
                        {
                        // A clone, not the active slider object itself, is what the caller
                        // receives in global.slider.
                        sliderItem resultSlider = global.prevFile.getActiveSlider().clone();
                        global.slider = resultSlider;
                        this.DialogResult = DialogResult.OK;
                        }
                    this.Close();
                    }   
                }
            catch (Exception err)
                {
                handleFormError(err, "cmdFinish_Click");
                }

            }//cmdFinish_Click

        /// <summary>Used by cmdFinish_Click to validate all the data </summary>
        private bool validateAllPages()
            {
            // Returns true when there is no preview file, no active slider or enough points. It
            // returns false only when the user answers No to the prompt.
            bool allPagesOk = true;
            if (global.prevFile != null)
                {
              
                sliderItem slider = global.prevFile.getActiveSlider();
                if (slider != null)
                    {
                    //check with user if they want to finish if they don't have codes
                    if (slider.pointCodes == null || slider.pointCodes.Count < 2)
                        {
                        bool isQuantity = false;
                        if (global.prevFile.activeQuestion != null)
                            {
                            isQuantity = global.prevFile.activeQuestion.isQuantityResponse();
                            }
                       
                        if (!isQuantity)
                            {
                            tab1.SelectedTab = tpCodes;
                            if (global.msgBox_YesNo("A " + global.appSett.programName + " should have at least 2 points." +
                                "\nAre you sure you would like to finish?") == false)
                                {
                                allPagesOk = false;
                                }
                            }
                        }
                    }
                
                }
            return allPagesOk;
            }//validateAllPages

        /// <summary>Clears the slider settings of the originally selected questions that are no longer selected </summary>
        private void removeDeselectedItems()
            {
            // _modOrigNames holds the questions the edit started with. Any of them that is missing
            // from the new global.selectedQNames has its slider marked as not set.
            for (int i = 0; i < this._modOrigNames.Length; i++)
                {
                // IndexOf returns -1 when the name is absent, so this test is true only for
                // questions that were deselected.
                if (global.selectedQNames.IndexOf(_modOrigNames[i])<=-1)
                    {
                    surveyLine line = global.survFile.getLine(_modOrigNames[i]);
                    if (line != null)
                        {
                        line.qu.slider.isSet = false;
                        }
                    }   
                
                }// for
            }//removeDeselectedItems()

        /// <summary>
        /// Opened from frmMain: the questions selected on the Question page get a copy of the
        /// wizard's slider (the range of each is its own, as snapVariable.loadDetails sets it), and
        /// their names go back in global.selectedQNames for frmMain's list. When editing, the
        /// questions that were deselected lose their slider.
        /// </summary>
        private void setSelectedQuestionSliders()
            {
            sliderItem active = global.prevFile.getActiveSlider();
            // global.selectedQNames is rebuilt from the list before removeDeselectedItems runs,
            // because that method compares the original names against this new list.
            global.selectedQNames.Clear();
            for (int i = 0; i < lstQus.SelectedItems.Count; i++)
                {
                global.selectedQNames.Add(lstQus.SelectedItems[i].ToString());
                }
            if (global.action.isEditing())
                {
                removeDeselectedItems();
                }
            // When there is no active slider, the loop body never runs. The selected names are
            // still stored for frmMain.
            for (int i = 0; i < global.selectedQNames.Count && active != null; i++)
                {
                snapVariable qu = global.survFile.qList.getQuestion(global.selectedQNames[i]);
                if (qu != null)
                    {
                    sliderItem s = active.clone();
                    // A slider carried over to another question (snapVariable.iniSlider) keeps the
                    // picture paths and sizes but not the pictures, so they are read again.
                    if (s.barImage == null && s.barImagePath != null)
                        {
                        // The wizard's bar size is saved before the picture is reloaded and
                        // written back after it, so the size chosen in the wizard is kept whatever
                        // the reload sets.
                        int w = s.barWidth, h = s.barHeight;
                        s.setBarBitmapFromPath(s.barImagePath, false);
                        s.barWidth = w;
                        s.barHeight = h;
                        }
                    if (s.buttonImage == null && s.buttonImagePath != null)
                        {
                        // The same save-and-restore keeps the wizard's button size when the button
                        // picture is reloaded.
                        int w = s.buttonWidth, h = s.buttonHeight;
                        s.setButtonBitmapFromPath(s.buttonImagePath);
                        s.buttonWidth = w;
                        s.buttonHeight = h;
                        }
                    s.setIsSet();
                    // The question is updated through loadDetails with a copy of itself that
                    // carries the new slider, rather than by assigning qu.slider directly.
                    snapVariable settings = qu.getCopy();
                    settings.slider = s;
                    qu.loadDetails(settings);
                    global.isUnSavedChanges = true;
                    }
                }
            }

        /// <summary>Opens the preview window. </summary>
        private bool openPreview()
            {
            // Returns true when a preview window was created or an open one was brought to front.
            // It returns false when this form is already disposed or an exception was handled.
            try
                {
                // A new preview window is created when none exists, the old one is disposed or
                // it is hidden; a visible one is just brought to front.
                if ((_prevForm == null || _prevForm.IsDisposed == true || _prevForm.Visible == false) && this.IsDisposed == false)
                    {
                    _prevForm = new frmPreview(this);
                    _prevForm.Owner = this;
                    // The preview's position is worked out only the first time, or when a stored
                    // corner is off-screen to the left or top. After that, global.prevRec is
                    // reused as stored.
                    if (global.prevRec.isSet == false || global.prevRec.left < 0 || global.prevRec.top < 0)
                        {
                        // The preview gets this form's size and goes just below it. Example: Top
                        // 100 and Height 500 on a 1000-pixel working area give frmBottom 1100 and
                        // diff 100. The preview then sits at top 600 with its height cut to 400,
                        // so it ends at 1000.
                        global.prevRec.width = this.Width;
                        global.prevRec.height = this.Height;
                        int frmRight = this.Left + global.prevRec.width;
                        int frmBottom = this.Top + this.Height + global.prevRec.height;
                        int diff = frmBottom - Screen.PrimaryScreen.WorkingArea.Height;
                        if (diff > 0)
                            {
                            global.prevRec.top = this.Top + this.Height;
                            // The height is cut only when it is larger than the overflow.
                            // Otherwise the full height is kept and the window runs past the
                            // working area.
                            if (global.prevRec.height > diff)
                                {
                                global.prevRec.height = global.prevRec.height - diff;
                                }

                            }
                        else
                            {
                            global.prevRec.top = this.Top + this.Height;
                            }
                        // Horizontal fit: with Left 700 and Width 500 on a working area 1000 wide,
                        // frmRight is 1200 and diff is 200. The preview is moved left to 500, so
                        // its right edge lands at 1000. With no overflow, it lines up with this
                        // form's left edge.
                        diff = frmRight - Screen.PrimaryScreen.WorkingArea.Width;
                        if (diff > 0)
                            {
                            global.prevRec.left = this.Left - diff;
                            }
                        else
                            {
                            global.prevRec.left = this.Left;
                            }
                        // From here on, the stored rectangle is used as it is, including any
                        // bounds written to global.prevRec elsewhere.
                        global.prevRec.isSet = true;
                        }
                    _prevForm.Parent = this.Parent;
                    _prevForm.Top = global.prevRec.top;
                    _prevForm.Left = global.prevRec.left;
                    _prevForm.Height = global.prevRec.height;
                    _prevForm.Width = global.prevRec.width;
                    _prevForm.Visible = false; 
                    _prevForm.Show();
                    return true;
                    }
                else if (_prevForm != null && _prevForm.IsDisposed == false && _prevForm.Visible)
                    {
                    _prevForm.BringToFront();
                    return true;

                    }
                return false;
                }
            catch (Exception ex)
                {
                handleFormError(ex, "openPreview");
                }
            return false;
            }//openPreview

        /// <summary>Closes the preview window. </summary>
        private bool closePreview()
            {
            try
                {
                // Only a visible preview is closed. The return value tells the caller whether a
                // close happened.
                if (_prevForm != null && _prevForm.Visible)
                    {
                    _prevForm.Close();
                    return true;
                    }
                return false;
                }
            catch (Exception ex)
                {
                handleFormError(ex, "closePreview");
                return false;
                }
            }//closePreview

        /// <summary>Opens the preview window to show the selected or default style. </summary>
        private void cmdPreview_Click(object sender, System.EventArgs e)
            {
            try
                {
                string errMsg = null;
                // A hidden preview is opened only when a question is selected on the first tab. If
                // the first tab has no selection, a message is shown instead. A visible preview is
                // raised and, if minimised, restored to normal size.
                if (_prevForm.Visible == false)
                    {
                    if (this.tab1.SelectedIndex == 0 && this.lstQus.SelectedItems.Count == 0)
                        {
                        errMsg = "Please select a question.";
                        }
                    if (errMsg == null)
                        {
                        this.openPreview();
                        }
                    else
                        {
                        msgBox(errMsg, MSGBOX_EXCL);
                        }

                    }
                else
                    {
                    _prevForm.BringToFront();
                    if (_prevForm.WindowState == FormWindowState.Minimized)
                        {
                        _prevForm.WindowState = FormWindowState.Normal;

                        }

                    }

                }// try

            catch (Exception err)
                {
                handleFormError(err, "cmdPreview_Click");
                }
            }//cmdPreview_Click

        private void chkUseStops_CheckedChanged(object sender, System.EventArgs e)
            {
            try
                {
                checkSetModFlag();
                if (global.prevFile != null)
                    {
                    if (global.prevFile.getActiveSlider()!= null)
                        {
                        // The number-of-points controls are enabled only with stops ticked, a
                        // quantity question, and _DisableNumPoints clear. updateUi sets that flag
                        // when several questions are selected or a single-response question was
                        // found.
                        if (chkUseStops.Checked && global.prevFile.activeQuestion.isQuantityResponse() && !_DisableNumPoints)
                            {
                            lblNumPoints.Enabled = true;
                            nud_NumPoints.Enabled = true;
                            }
                        else
                            {
                            lblNumPoints.Enabled = false;
                            nud_NumPoints.Enabled = false;
                            }

                        // Nothing is written when there is no preview file or active slider. The
                        // handler still calls checkSetModFlag first.
                        global.prevFile.getActiveSlider().useStops = chkUseStops.Checked;
                        updatePreview();
                        }
                    }

                }
            catch (Exception err)
                {
                handleFormError(err, "txtMax_TextChanged");
                }
            }

        private void txtDecimalPlaces_TextChanged(object sender, System.EventArgs e)
            {
        

            }

        private void frmAddModify_Closing(object sender, System.ComponentModel.CancelEventArgs e)
            {
            try
                {
                // The preview and help windows are closed only when the close has not been
                // cancelled.
                if (e.Cancel == false && _prevForm != null && _prevForm.Visible)
                    {
                    _prevForm.Close();

                    }
                if (e.Cancel == false && global.helpForm != null && global.helpForm.Visible)
                    {
                    global.helpForm.Close();
                    }
                // The form's current bounds are stored in global.editRec every time this handler
                // runs, including when the close is cancelled.
                global.editRec.left = this.Left;
                global.editRec.top = this.Top;
                global.editRec.width = this.Width;
                global.editRec.height = this.Height;
                global.editRec.isSet = true;
            

                // Temporary files written for the preview of the active question's point codes are
                // deleted when the form closes.
                if (global.prevFile.activeQuestion !=null && global.prevFile.activeQuestion.slider.pointCodes !=null)
                    {
                    global.prevFile.activeQuestion.slider.pointCodes.deleteTempPreviewFiles();
                    }
                }
            catch (Exception err)
                {
                this.handleFormError(err, "frmAddModify_Closing");
                }
            }

        /// <summary>Returns the slider customization settings from modSlider.</summary>
        private sliderItem getCurrentSlider()
            {

            sliderItem slider = null;
        
            // Never returns null. It gives a shallow copy of the active slider when that slider
            // exists and is set, and otherwise a new default sliderItem.
            if (global.prevFile.getActiveSlider() != null && global.prevFile.getActiveSlider().isSet==true)
                {
                slider = global.prevFile.getActiveSlider().getShallowCopy();
                }
            else
                {
                slider = new sliderItem();
                }
            return slider;

            }//getCurrentSlider

        private void updateUi(bool foundSingle)
            {
            // Preview updates are held off while the controls below are changed from code, and
            // they are allowed again at the end of the method.
            this.dontUpdatePreview = true;
            lblDecimalPlaces.Enabled = false;
            nud_DecimalPlaces.Enabled = false;
            int qCnt = global.prevFile.qLines.Count;
            bool isSingleGroup = global.prevFile.getIsSingleGroupCompat();
            // With several questions selected, or a single-response question found, min, max and
            // number of points are locked. _DisableNumPoints also stops chkUseStops_CheckedChanged
            // from re-enabling the points controls.
            if (qCnt > 1 || foundSingle == true)
                {
                this._DisableNumPoints = true;   
                lblMin.Enabled = false;
                txtMin.Enabled = false;
                if (qCnt >1)
                    {
                    // The boxes are emptied only for a multi-question selection. _updateObj is
                    // lowered while they are cleared and then restored to its earlier value.
                    bool tempUpd = this._updateObj;
                    this._updateObj = false;

                    this.txtMin.Text = null;
                    this.txtMax.Text = null;
                    this._updateObj = tempUpd;
                    }

                lblMax.Enabled = false;
                txtMax.Enabled = false;
                lblNumPoints.Enabled = false;
                nud_NumPoints.Enabled = false;
              
                }
            if (foundSingle == true)
                {
                chkUseStops.Checked = true;
                }
            // The settings of one question are shown when exactly one is selected, or when the
            // selection counts as one compatible group. In both cases, the first line in qLines
            // supplies them.
            if (qCnt == 1 || isSingleGroup)
                {
                surveyLine addLine = (surveyLine)global.prevFile.qLines[0];
                if (addLine != null)
                    {
                    if (addLine.qu != null)
                        {
                      
                        // Min, max and number of points are unlocked only for a quantity question
                        // whose range is not preset.
                        if (addLine.qu.isMinMaxPreset() == false)
                            {
                            if (addLine.qu.isQuantityResponse())
                                {
                                lblMin.Enabled = true;
                                txtMin.Enabled = true;
                                lblMax.Enabled = true;
                                txtMax.Enabled = true;
                                lblNumPoints.Enabled = true;
                                txtNumPoints.Enabled = true;
                                lblCodeValues.Enabled = true;
                                }
                            }
                        // A quantity question fills and enables the quantity controls and the
                        // decimal places. Any other question fills the single-response controls
                        // from the question itself.
                        if (addLine.qu.isQuantityResponse())
                            {
                            this.setQuantityControls(addLine.qu.slider);
                            enableQuantityControls(true);
                            lblDecimalPlaces.Enabled = true;
                            nud_DecimalPlaces.Enabled = true;
                     
                            }
                        else
                            {
                            this.setSingleControls(addLine.qu);
                           
                            }
                        }

                    }
                }
            if (global.prevFile.activeQuestion != null && global.prevFile.activeQuestion.slider !=null)
                {
               
                // The code-label boxes are cleared only for a set slider that hides its labels.
                // Otherwise they keep whatever state they already had.
                if (global.prevFile.activeQuestion.slider.isSet)
                    {
                    if (global.prevFile.activeQuestion.slider.isSet &&
                        global.prevFile.activeQuestion.slider.showCodeLabels == false)
                        {
                        chkShowCodeLabels.Checked = false;
                        chkShowCodeLabels2.Checked = false;
                   
                        }
                    }
               
                // getCodeBoxDims fills the code-label box size into the active question's slider
                // by reference. The two NumericUpDowns then show the values it produced.
                global.prevFile.getCodeBoxDims(ref global.prevFile.activeQuestion.slider);
                nud_CodeLabelBoxWidth.Value = (decimal)global.prevFile.activeQuestion.slider.codeLabelBoxWidth;
                nud_CodeLabelBoxHeight.Value = (decimal)global.prevFile.activeQuestion.slider.codeLabelBoxHeight;
           
                }
            dontUpdatePreview = false;
            }// updateUi

        private void lstQus_SelectedIndexChanged(object sender, System.EventArgs e)
            {
            try
                {
                // The wait cursor is put back both after normal completion and in the catch block.
                this.Cursor = Cursors.WaitCursor;
           
                checkSetModFlag();
                // The points lock is cleared on every selection change. updateUi sets it again
                // when the new selection needs it.
                _DisableNumPoints =false;
                
                // Selection changes are ignored while _updateObj is false, which is the case
                // during cmbQuestion_SelectedIndexChanged.
                if (this._updateObj ==true)
                    {
                    bool foundSingle = false;
                    // The preview file's question lines and question list are rebuilt from scratch
                    // to match the current selection.
                    global.prevFile.qLines.Clear();
                    global.prevFile.qList.list.Clear();
                    string firstQu = null;
                    // Items are walked in list order, so the first selected item in the list, not
                    // the first one clicked, becomes the active question. Unselected items are
                    // removed from qLines.
                    for (int i=0;i< this.lstQus .Items.Count;i++)
                        {
                        string tagVal = lstQus.Items[i].ToString();

                        if (lstQus.SelectedItems.Contains(tagVal))
                            {
                            //get line
                          
                            surveyLine addLine = global.survFile.getLine(tagVal);                             
                            global.prevFile.addQuestion(tagVal);
                            
                            if (firstQu == null)
                                {
                                global.prevFile.setActiveQuestion(tagVal);
                                firstQu = tagVal;
                                }
                            }
                        else
                            {

                            global.prevFile.removeQlinesItem(tagVal);
                            }
                        
                        }
               
                    updateUi(foundSingle);
                    updatePreview();
                    // With an active question, the preview opens automatically only when adding.
                    // When nothing is selected, the preview is closed.
                    if (global.prevFile.activeQuestion != null)
                        {
                        if (global.action.isAdding())
                            {
                            openPreview();

                            }

                        }
                    else
                        {
                        closePreview();

                        }
                    // An open preview refreshes its own question list to match the new selection.
                    if (this._prevForm != null && this._prevForm.Visible == true)
                        {
                        this._prevForm.updQuestionList();
                        }
                    }
              
                this.Cursor = Cursors.Default;
                }
            catch (Exception err)
                {
                this.Cursor = Cursors.Default;
                this.handleFormError(err, "lstQus_SelectedIndexChanged");
                }
           
            }


        private void cmbQuestion_SelectedIndexChanged(object sender, System.EventArgs e)
            {
            checkSetModFlag();
            if (global.prevFile != null && global.prevFile.activeQuestion !=null)
                {
                // _updateObj is lowered for the whole handler and set back to true at the end, not
                // to a saved value.
                this._updateObj = false;
                questionList qList = global.survFile.qList;
                snapVariable selectedQu = qList.getQuestion(cmbQuestion.Text);
                bool useCurSlider = false;
                if (selectedQu != null)
                    {
                    sliderItem slider;
                    // The current slider is carried over to the newly chosen question when it is
                    // set, and counts as the user's own only when the active question has a name.
                    // Otherwise a default slider is used, and the code-label boxes are ticked
                    // again.
                    if (global.prevFile.getActiveSlider() !=null && global.prevFile.getActiveSlider().isSet ==true)
                        {
                        slider = global.prevFile.getActiveSlider().getShallowCopy();
                        if (global.prevFile.activeQuestion.name !=null)
                            {
                            useCurSlider = true;
                            }
                        }
                    else
                        {
                        slider = new sliderItem();
                        }
                    enableCodeLabelsCtrls(chkShowCodeLabels.Checked);
                    // The switch happens only when the preview file accepts the question name. The
                    // active question becomes a copy of the chosen question, initialised with the
                    // slider picked above.
                    if (global.prevFile.setQuestion(cmbQuestion.Text))
                        {
                        global.prevFile.activeQuestion = selectedQu.getCopy();
                        global.prevFile.activeQuestion.iniSlider(slider);

                        if (!useCurSlider)
                            {
                            chkShowCodeLabels.Checked = true;
                            chkShowCodeLabels2.Checked = true;
                            }
                        // For a previewFile, the question line text is saved here and written back
                        // after the controls and preview are updated. The line keeps the value it
                        // had before this handler ran.
                        string prevQlineStr = null;
                        if (global.prevFile.GetType() == typeof(previewFile))
                            {
                            prevQlineStr = (((previewFile)global.prevFile).questionLine.lstr);
                            }
                        // Single-response questions lock the quantity controls and show the
                        // single-response settings. Other questions unlock the quantity controls
                        // and fill them from the active slider.
                        if (global.prevFile.activeQuestion.isSingleResponse())
                            {
                            enableQuantityControls(false);
                            this.setSingleControls(global.prevFile.activeQuestion);
                            }
                        else
                            {
                            enableQuantityControls(true);
                            this.setQuantityControls(global.prevFile.getActiveSlider());
                            }
                        // The preview HTML is regenerated only when the preview window is visible.
                        // Focus then goes back to the question combo box.
                        if (_prevForm.Visible)
                            {
                            this.updatePreview();
                            _prevForm.writeHtml(global.prevFile.getQuestionHtml(global.survFile));
                            this.cmbQuestion.Focus();
                            }
                        if (global.prevFile.GetType() == typeof(previewFile))
                            {
                            (((previewFile)global.prevFile).questionLine.lstr) = prevQlineStr;
                            }
                        }
                    }
               
                this._updateObj = true;
                }
            }// cmbQuestion_SelectedIndexChanged


        public void closeWithOutPrompt()
            {
            // closeDontPrompt is set before Close is called, so it is already set when the closing
            // events run.
            this.closeDontPrompt = true;
            this.Close(); 
            }


        private void txtBarHeight_TextChanged(object sender, System.EventArgs e)
            {

          
            }

        private void txtBarWidth_TextChanged(object sender, System.EventArgs e)
            {
      
            }

        private void txtButtonWidth_TextChanged(object sender, System.EventArgs e)
            {

            }

        private void txtButtonHeight_TextChanged(object sender, System.EventArgs e)
            {
       
            }

        ///<summary>Checks that the text box holds a double.  Returns True if it does, False after setting the text to the default value. </summary>
        private bool checkDoubleValue(ref System.Windows.Forms.TextBox txt, double defaultVal)
            {
            // Text that is not a double is replaced with defaultVal in invariant format, and the
            // method returns false. Text that parses returns true.
            if (convert.isDouble(txt.Text))
                {
                double testVal = Convert.ToDouble(txt.Text);
                if (testVal > double.MaxValue)
                    {
                    txt.Text = double.MaxValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                else if (testVal < double.MinValue)
                    {
                    txt.Text = double.MinValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                else
                    {
                    return true;
                    }
                }
            else
                {
                txt.Text = defaultVal.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                }
            return false;

            }


        /// <summary>Returns True if the text box holds an integer within the int range, otherwise False. </summary>
        private bool checkIntValue(System.Windows.Forms.TextBox txt)
            {
            // The text is parsed as Int64, so a value such as 3000000000 that convert.isInt
            // accepts is compared against the int limits and gives false. It does not fail a
            // 32-bit conversion. The text is left unchanged.
            long dLong;
            if (convert.isInt(txt.Text))
                {
                dLong = Convert.ToInt64(txt.Text);
                if (dLong >= int.MinValue && dLong <= int.MaxValue)
                    {
                    return true;
                    }
                }
            return false;

            }

        /// <summary>Checks that the text box holds an integer within the int range.  Returns True if it does, False after setting the text to the nearest limit or the default value. </summary>
        private bool checkIntValue(ref System.Windows.Forms.TextBox txt, int defaultVal)
            {
            // A result of false always means the text was rewritten. An out-of-range value is
            // clamped to the nearer int limit, for example 3000000000 becomes 2147483647, and text
            // that is not an integer becomes defaultVal.
            if (convert.isInt(txt.Text))
                {
                long i = Convert.ToInt64(txt.Text);
                if (i > int.MaxValue)
                    {
                    txt.Text = int.MaxValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                else if (i < int.MinValue)
                    {
                    txt.Text = int.MinValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                    }
                else
                    {
                    return true;
                    }
                }
            else
                {
                txt.Text = defaultVal.ToString();
                }
            return false;

            }

        /// <summary>Checks that the value of the text box lies between min and max.  Returns True if it does, False after setting the text to the default value. </summary>
        private bool checkTxtRange(ref System.Windows.Forms.TextBox txt, int min, int max, int defaultVal)
            {
            // The text must already parse as an int: Convert.ToInt32 throws FormatException or
            // OverflowException otherwise. The bounds are inclusive. For example, with min 0, max
            // 100 and default 50, "150" becomes "50" and the method returns false, while "100"
            // returns true.
            int val = Convert.ToInt32(txt.Text);
            if (val < min)
                {
                txt.Text = defaultVal.ToString();
                }
            else if (val > max)
                {
                txt.Text = defaultVal.ToString();
                }
            else
                {
                return true;
                }
            return false;
            }

        private void txtCodeLabelTab_TextChanged(object sender, System.EventArgs e)
            {
        
            }

        private void txtMin_TextChanged(object sender, System.EventArgs e)
            {
            try
                {
                checkSetModFlag();
                // The raw text goes to setMinValue unparsed, whatever its format. The preview is
                // then redrawn, and focus stays in the box while the user types.
                if (checkPrevObj())
                    {
                 global.prevFile.getActiveSlider().setMinValue(txtMin.Text);
                updatePreview();
                this.txtMin.Focus();
                    }
                }
            catch (Exception err)
                {
                handleFormError(err, "txtMin_TextChanged");
                }
         
            }

        private void txtMax_TextChanged(object sender, System.EventArgs e)
            {
            try
                {
                checkSetModFlag();
                if (checkPrevObj())
                    {
                // Same order as the minimum box: setMaxValue receives the raw text, then the
                // preview is redrawn.
                global.prevFile.getActiveSlider().setMaxValue( txtMax.Text);
                updatePreview();
                this.txtMax.Focus();
                    }
                }
            catch (Exception err)
                {
                handleFormError(err, "txtMax_TextChanged");
                }
  
            }


        private void cmbPositionCodeLabels_SelectedIndexChanged(object sender, System.EventArgs e)
            {
            try
                {
                checkSetModFlag();
                if (checkPrevObj())
                    {
                    // The combo box's display text, not its index, is what the slider stores as
                    // the label position.
                    global.prevFile.getActiveSlider().codeLabelPosition = cmbPositionCodeLabels.Text;
                    updatePreview();
                    cmbPositionCodeLabels.Focus();
                    }
                }
            catch (Exception err)
                {
                handleFormError(err, "cmbPositionCodeLabels_SelectedIndexChanged");
                }
         
            }

 



        private void vsScaleStartOffset_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
            {
           

            }

        private void vsScaleEndOffset_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
            {
        

            }


        /// <summary>Ensure the offset for vertical or horizontal scale is set properly</summary>
        private bool checkEndOffset()
            {
            sliderItem slider = global.prevFile.getActiveSlider();
            int endVal = (int)nud_ScaleEndOffset.Value;
            // Thermometer style needs the end offset to be more than one above the start. With a
            // start of 10, an end of 12 passes and 11 fails. Otherwise the test is end - 1 > start
            // - bar length. With start 0 and bar length 200, an end of -198 passes and -199 fails.
            if (slider.isThermStyle == true && endVal > slider.scaleOffsetStart_UI + 1)
                {
           
                return true;
                }
            else if (slider.isThermStyle == false &&
                    (endVal - 1 > (slider.scaleOffsetStart_UI - slider.getBarLen()
                    )))
                {
                return true;
                }
            // A rejected value is replaced with the slider's stored end offset while _updateObj is
            // lowered. The message is posted to show after the current event finishes, and the
            // method returns false.
            this._updateObj = false;
            nud_ScaleEndOffset.Value = (decimal)slider.scaleOffsetEnd_UI;

            if (slider.isVertical())
                {
                msgboxExcl_delayed( "The top point of the scale must be higher than the bottom point.");
                }
            else
                {
                msgboxExcl_delayed( "The rightmost point of the scale must be further right than the leftmost point.");
                }
            this._updateObj = true;
            return false;
            }

        /// <summary>Ensure the offset for vertical or horizontal scale is set properly</summary>
        private bool checkMercuryBaseOffset()
            {
            sliderItem slider = global.prevFile.getActiveSlider();
            // Returns false for any slider that is not thermometer style. For thermometer style, a
            // vertical slider, or a base offset below the end offset, is accepted.
            if (slider.isThermStyle)
                {
                int val = (int)nud_MercuryBaseOffset.Value;
                if (val < slider.scaleOffsetEnd_UI || slider.isVertical())
                    {
                    return true;
                    }
                else
                    {
                    // A rejected base offset is replaced with the slider's stored
                    // mercuryBaseOffset, with _updateObj lowered while the control is changed.
                    // Example: with an end offset of 100, a horizontal base of 120 is put back and
                    // the message is shown.
                    this._updateObj = false;

                    if (slider.isVertical())
                        {
                        nud_MercuryBaseOffset.Value = (decimal)(slider.mercuryBaseOffset *-1);
                        msgBox("The base offset must be less than the top offset.", MSGBOX_EXCL);
                        }
                    else
                        {
                        nud_MercuryBaseOffset.Value = (decimal)slider.mercuryBaseOffset;
                        msgBox("The base offset must be less than the right offset.", MSGBOX_EXCL);
                        }
                    this._updateObj = true;
                    return false;
                    }
           
                }
            return false;
            }


        /// <summary>
        /// Matches showMsgDelayed so that method can be queued through BeginInvoke with its two
        /// arguments.
        /// </summary>
        public delegate void msgboxDelayDelegate(string msgStr, MessageBoxIcon icon);
        private void showMsgDelayed(string msg, MessageBoxIcon icon)
            {
            // The icon argument is not used. The box always shows with MSGBOX_EXCL.
            msgBox(msg, MSGBOX_EXCL);
            }
        private void msgboxExcl_delayed(string msg)
            {
            // While the form is visible, BeginInvoke queues the message on the form's UI thread.
            // It appears after the current handler, such as a NumericUpDown value change, returns.
            // A hidden form shows the message straight away through global.msgBox_Excl.
            if (Visible == true)
                {
                frmAddModify.msgboxDelayDelegate sDel = new msgboxDelayDelegate(showMsgDelayed);
                Object[] arguments = new object[2] { msg, MessageBoxIcon.Exclamation };
                this.BeginInvoke(sDel, arguments);
                }
            else
                global.msgBox_Excl(msg);
            }


        /// <summary>Ensure the offset for vertical or horizontal scale is set properly</summary>
        private bool checkStartOffset()
            {
            sliderItem slider = global.prevFile.getActiveSlider();
            int startVal = (int)nud_ScaleStartOffset.Value;
            // Thermometer style needs the start offset to be more than one below the end. With an
            // end of 20, a start of 18 passes and 19 fails. Otherwise the start plus one must stay
            // below bar length plus end offset.
            if (slider.isThermStyle == true && startVal + 1 < slider.scaleOffsetEnd_UI)
                {
            
                return true;
                }
            else if (slider.isThermStyle == false &&
                (startVal + 1 < (slider.getBarLen() + slider.scaleOffsetEnd_UI)
                ))
                {
                return true;
                }
            // A rejected start is put back to the slider's stored scaleOffsetStart_UI while
            // _updateObj is lowered. The delayed message names top/bottom for a vertical slider
            // and left/right for a horizontal one.
            this._updateObj = false;
            nud_ScaleStartOffset.Value = (decimal)slider.scaleOffsetStart_UI;
            if (slider.isVertical())
                {
                msgboxExcl_delayed("The top point of the scale must be higher than the bottom point.");
                }
            else
                {
                msgboxExcl_delayed( "The leftmost point of the scale must be further left than the rightmost point.");
                }
            this._updateObj = true;
            return false;
            }

        /// <summary>Enables or disables codelabel customization controls</summary>
        /// <remarks>Called by AddModify.cmbQuestion_SelectedIndexChanged, AddModify.chkShowCodeLabels_CheckedChanged </remarks>
        private void enableCodeLabelsCtrls(bool enable)
            {
            // A single flag enables or disables every code-label setting together: direction,
            // position, tab percentage, box size and box alignment.
            lblCodeDirection.Enabled = enable;
            cmbCodeDirection.Enabled = enable;
            this.lblPositionCodeLabels.Enabled = enable;
            this.cmbPositionCodeLabels.Enabled = enable;
            lblCodeLabelTab.Enabled = enable;
            this.nud_CodeLabelTab.Enabled = enable;
            this.lblPercentSign.Enabled = enable;
            lblCodeLabelBoxWidth.Enabled = enable;
            lblCodeLabelBoxHeight.Enabled = enable;
            nud_CodeLabelBoxHeight.Enabled = enable;
            nud_CodeLabelBoxWidth.Enabled = enable;
            this.lblCodeBoxAlign.Enabled = enable;
            this.cmbCodeBoxAlign.Enabled = enable;
            }
        /// <summary>Hides and shows the codelabels display</summary>
        private void chkShowCodeLabels_CheckedChanged(object sender, System.EventArgs e)
            {
            try
                {
                checkSetModFlag();
                if (checkPrevObj())
                    {

                    global.prevFile.getActiveSlider().showCodeLabels = chkShowCodeLabels.Checked;
                    updatePreview();
                    chkShowCodeLabels.Focus();
                    // The second show-labels box is set to match this one, with preventLoopBack
                    // raised during that change. The flag is lowered again straight after, whether
                    // or not it was already set.
                    if (preventLoopBack == false)
                        {
                        preventLoopBack = true;
                        chkShowCodeLabels2.Checked = chkShowCodeLabels.Checked;
                        }
                    preventLoopBack = false;
                    }
                // The code-label controls follow the check box even when checkPrevObj fails and
                // nothing is written to the slider.
                enableCodeLabelsCtrls(chkShowCodeLabels.Checked);
                }
            catch (Exception err)
                {
                handleFormError(err, "chkShowCodeLabels_CheckedChanged");
                }
            }

        private void cmbCodeDirection_SelectedIndexChanged(object sender, System.EventArgs e)
            {
            try
                {
                checkSetModFlag();
                if (checkPrevObj())
                    {
                    sliderItem slider = global.prevFile.getActiveSlider();
                    // The direction text is stored first. The derived direction flag and the
                    // no-reply picture are then rebuilt from it, and only after that is the
                    // preview redrawn.
                    slider.codeDirection = this.cmbCodeDirection.Text;
                    slider.setCodeDirectionBool();
                    slider.setNoReplyBitmap();
                    updatePreview();
                    cmbCodeDirection.Focus();
                    }
                }
            catch (Exception err)
                {
                handleFormError(err, "cmbCodeDirection_SelectedIndexChanged");
                }

        
            }

        private void cmbDefaultButtonPos_SelectedIndexChanged(object sender, System.EventArgs e)
            {
            try
                {
                checkSetModFlag();
                if (checkPrevObj())
                    {
                    // After the default button position changes, the no-reply picture is rebuilt
                    // before the preview is redrawn.
                    global.prevFile.getActiveSlider().defaultButtonPos = cmbDefaultButtonPos.Text;
                    global.prevFile.getActiveSlider().setNoReplyBitmap();
                    updatePreview();
                    cmbDefaultButtonPos.Focus();
                    }
                }
            catch (Exception err)
                {
                handleFormError(err, "cmbDefaultButtonPos_SelectedIndexChanged");
                }
         
            }

        private void txtNumPoints_TextChanged(object sender, System.EventArgs e)
            {
         
            }



        private void txtCodeLabelBoxWidth_TextChanged(object sender, System.EventArgs e)
            {
        

            }

        private void txtCodeLabelBoxHeight_TextChanged(object sender, System.EventArgs e)
            {
   
            }

        private void checkEnableThermCtrls()
            {
            try
                {
                if (checkPrevObj())
                    {
                    // The thermometer style and orientation are read from the question line's
                    // slider, but the sizes used below come from the active slider.
                    if (global.prevFile.questionLine.qu.slider.isThermStyle == true)
                        {
                        if (global.prevFile.questionLine.qu.slider.isVertical())
                            {
                            // On a vertical thermometer, the button height is locked, and the
                            // horizontal button offset becomes -barWidth + buttonWidth / 2 using
                            // integer division. For example, a bar 40 wide and a button 25 wide
                            // give -40 + 12 = -28.
                            nud_ButtonHeight.Enabled = false;
                            lblButtonHeight.Enabled = false;
                            int btnHVal = (-global.prevFile.getActiveSlider().barWidth + global.prevFile.getActiveSlider().buttonWidth / 2);
                            this.nud_ButtonHoffset.Value = (decimal)btnHVal;
                            }
                        else
                            {
                            // On a horizontal thermometer, the button width is locked instead, and
                            // the offsets are left as they are.
                            nud_ButtonWidth.Enabled = false;
                            lblButtonWidth.Enabled = false;
                            }
                        }
                    }
                }
            catch (Exception err)
                {
                handleFormError(err, "chkThermStyle_CheckedChanged");
                }
            }


        private void showHelp(int topicId)
            {
            // The local help file name depends on the mode: the stand-alone help file in
            // stand-alone mode, the other help file otherwise. It is looked for directly in the
            // application folder.
            string helpFilePath = global.appSett.appPath + "\\";
            helpFilePath += (global.isStandAloneMode == true) ? global.appSett.standaloneHelpFileName : global.appSett.snapHelpFileName;
            if (fUtils.checkFileExists(helpFilePath))
                {
                // When the local help file exists, it opens at the given topic id.
                Help.ShowHelp(this, helpFilePath, HelpNavigator.TopicId, topicId.ToString());
                }
            else
                {
                try
                    {
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
                    // Without a local help file, the online help address with the topic id
                    // appended is started as a process. Any failure is reported with the
                    // exception's message.
                    process.StartInfo.FileName =global.appSett.onlineHelpUrl+topicId.ToString() ;
                    process.Start();
                    }
                catch(Exception ex)
                    {
                    msgBox(global.appSett.programName + " encountered a error opening online help:\n" + ex.Message, MessageBoxIcon.Error);
                    }

                }
            }


        private void cmdHelp_Click(object sender, System.EventArgs e)
            {
            try
                {
                // Each wizard tab opens its own help topic id. The question tab shows no help.
                if (tab1.SelectedTab == tpQuestion)
                    {

                    }
                else if (tab1.SelectedTab == tpLoadStyle)
                    {
                    this.showHelp(22518);
                    }
                else if (tab1.SelectedTab == tpCodes)
                    {
                    this.showHelp(22519);
                    }
                else if (tab1.SelectedTab == tpBarImage)
                    {
                    this.showHelp(22520);
                    }
                else if (tab1.SelectedTab == tpTicks)
                    {
                    this.showHelp(22521);
                    }
                else if (tab1.SelectedTab == tpButtonImage)
                    {
                    this.showHelp(22522);
                    }
                else if (tab1.SelectedTab == tpScale)
                    {
                    this.showHelp(22523);
                    }
                else if (tab1.SelectedTab == tpCodeLabels)
                    {
                    this.showHelp(22524);
                    }
                else if (tab1.SelectedTab == tpFinish)
                    {
                    this.showHelp(22525);
                    }
                }
            catch (Exception err)
                {
                handleFormError(err, "cmdHelp_Click");
                }
            }


        private void cmbCodeBoxAlign_SelectedIndexChanged(object sender, System.EventArgs e)
            {
            try
                {
                checkSetModFlag();

                if (checkPrevObj())
                    {

                    // The alignment is stored as the combo box's text. Unlike the other handlers
                    // here, focus is not moved back to the combo box afterwards.
                    global.prevFile.getActiveSlider().codeLabelBoxAlign = this.cmbCodeBoxAlign.Text;
                    updatePreview();
                    }
                }
            catch (Exception err)
                {
                handleFormError(err, "cmbCodeBoxAlign_SelectedIndexChanged");
                }
          
            }

        private void txtButtonAltText_TextChanged(object sender, System.EventArgs e)
            {
            try
                {
                checkSetModFlag();
                if (checkPrevObj())
                    {
                    // The button's alternative text is copied as typed on every change, and the
                    // preview is redrawn each time.
                    global.prevFile.getActiveSlider().buttonAltText = this.txtButtonAltText.Text;
                    updatePreview();
                    this.txtButtonAltText.Focus();
                    }
                }
            catch (Exception err)
                {
                handleFormError(err, "txtButtonAltText_TextChanged");
                }
        
            }

        private void txtBarAltText_TextChanged(object sender, System.EventArgs e)
            {
            try
                {
                checkSetModFlag();
                if (checkPrevObj())
                    {
                    // The bar's alternative text is copied as typed on every change, and focus
                    // stays in the box.
                    global.prevFile.getActiveSlider().barAltText = this.txtBarAltText.Text;
                    updatePreview();
                    this.txtBarAltText.Focus();
               
                    }
                }
            catch (Exception err)
                {
                handleFormError(err, "txtBarAltText_Leave");
                }
            }



        private void vsMercuryBaseOffset_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
            {
            }

       
        }

    }
