/*
 * Edits the slider of the active preview question from the slider tab of frmAddModify. It loads
 * style settings lines into the slider, saves styles and templates, manages a table of per-point
 * rows, and copies tick, button and bar controls into the slider. Most handlers follow one order:
 * checkSetModFlag, then checkPrevObj, then a change to the slider from global.prevFile, then
 * updatePreview. Shared flags hold back follow-on events while controls are set in code:
 * preventLoopBack, _dontModChangesFlag, _updateObj and _dontUpdate. Six parallel control lists and
 * slid.pointCodes are kept aligned by the row index in tableCodes.
 */
#region namespace and imports
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

namespace SliderBarCore
{
#endregion
	public partial class frmAddModify : Form
	{
		#region loadStyle
		/// <summary>
		/// Rebuilds the slider from settings lines, then reloads its bar bitmap at that bitmap's
		/// own size. For a therm style, the scale end moves by the change in bar length. Messages
		/// for missing bar and button images are gathered into one box. cmdFinish is enabled only
		/// when neither image is missing, and it is not disabled here when one is.
		/// </summary>
		private void loadStyle(StringCollection fileLines)
		{
            // In stand-alone mode the slider comes from the active question; otherwise it comes
            // from getActiveSlider.
            sliderItem slid = null;
            if (global.isStandAloneMode)
            {
                slid = global.prevFile.activeQuestion.slider;
            }
            else
            {
                slid = global.prevFile.getActiveSlider();
            }
            // Resetting first means a setting absent from the file does not keep its value from
            // the previous style.
            slid.reset();
            int i;
            settingsLine sLine;
            for (i = 0; i < fileLines.Count; i++)
			{
                sLine = new settingsLine(fileLines[i]);
				slid.loadSettingsLine(sLine);
			}

            //style bitmap being loaded, revert to origional and then stretch
            //to fit:
            int oldNumScalePoints = global.prevFile.getNumScalePoints();
            int oldBarWidth = slid.barWidth;
            int oldBarHeight = slid.barHeight;

            // A non-blank styleStr replaces any bar path from the file with the standard bar file
            // for the scale point count.
            if (slid.styleStr != null && slid.styleStr.Trim().Length > 0)
                slid.barImagePath = slid.getStdBarFilePath(oldNumScalePoints);

            //check files:
            string errorStr = null;
            if (global.survFile.checkFileExists(slid.barImagePath))
			{
                if (slid.styleStr != null)
                {
                    // Backslashes are swapped for the platform separator so paths stored with
                    // Windows separators still open.
                    Bitmap barBitmap = new Bitmap(slid.barImagePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));

                    picBox1.Image = (Image)barBitmap;

                    // Only the length along the slider's axis takes the bitmap size: width when
                    // horizontal, height when vertical.
                    if (!slid.isVertical())
                    {
                        //since we revert to origional bitmap size
                        //we have to resize it:
                        slid.barWidth = picBox1.Image.Width;

                        if (slid.isThermStyle)
                        {
                            // Example: oldBarWidth 300 and an image 250 wide lowers
                            // scaleOffsetEnd_UI by 50; an image 320 wide raises it by 20.
                            slid.scaleOffsetEnd_UI -= oldBarWidth - slid.barWidth;
                        }
                    }
                    else
                    {
                        slid.barHeight = picBox1.Image.Height;

                        if (slid.isThermStyle)
                        {
                            slid.scaleOffsetEnd_UI -= oldBarHeight - slid.barHeight;
                        }
                    }
                    
                }
			}
			else
			{
                errorStr = "Cannot find bar picture:\n" + slid.barImagePath;
			}

			if(!global.survFile.checkFileExists(slid.buttonImagePath))
			{
                // errorStr is still null when the bar was found, and += on a null string yields
                // just the button message, so no blank line leads it.
                if (errorStr != null) errorStr += "\n\n";
                errorStr += "Cannot find slider picture:\n" + slid.buttonImagePath;              
			}

            if (errorStr != null)
            {
                msgBox(errorStr, MSGBOX_EXCL);
            }

            loadSliderProperties(slid);

            // Without a styleStr, the size controls are set back to the sizes read from the file,
            // over whatever loadSliderProperties put there.
            if (slid.styleStr == null)
            {
                nud_BarWidth.Value = oldBarWidth;
                nud_BarHeight.Value = oldBarHeight;
            }
            
			nud_NumPoints.Value = global.prevFile.activeQuestion.getNumPoints();

			updatePreview();

            if (errorStr == null)
            {
                cmdFinish.Enabled = true;
            }
		}
		#endregion

		/// <summary>
		/// Opens a file dialog in the styles directory. If the box already holds a path with the
		/// settings extension, the dialog starts in that path's folder with that file name instead.
		/// The chosen path goes into txtLoadStyle, and txtLoadStyle_TextChanged does the loading.
		/// </summary>
		private void cmdLoadStyle_Click(object sender, EventArgs e)
		{
			try
			{
				string path = txtLoadStyle.Text;
                string defaultFileName = null;
                string defDirPath = global.appSett.stylesDirectory;

                if (path != null && path.Length > 0)
                {
                    if (global.survFile.getFileExtension(path) == global.appSett.style_settings_file_extension)
                    {
                        defaultFileName = fUtils.getFileName(path);
                        defDirPath = fUtils.getDirOnly(path);
                    }
                }

                // The filter lists both the settings and the style extensions, but only the
                // settings extension is loaded by txtLoadStyle_TextChanged.
                path = getOpenFilePath(global.appSett.programName + " style settings files " +
                                   "| *" + global.appSett.style_settings_file_extension + 
                                   ";*" + global.appSett.style_file_extension,
                                   defDirPath, defaultFileName, false);

                if (path != null && path != String.Empty)
                {
                    // The cleared text also runs txtLoadStyle_TextChanged once before the real
                    // path does.
                    txtLoadStyle.Text = null; //allow for when old file is same as new file:
                    txtLoadStyle.Text = path;
                    // The caret is put at the end so the file name end of a long path stays
                    // visible.
                    txtLoadStyle.SelectionStart = txtLoadStyle.Text.Length;

                    if (!fUtils.checkFileExists(path))
                    {
                        msgBox("Cannot find style file \"" + path + "\"", MSGBOX_EXCL);
                    }
                }
			}
			catch(Exception ex)
			{
				handleFormError(ex, "cmdLoadStyle_Click");
			}
		}

		private void cmdSaveStyle_Click(object sender, EventArgs e)
		{
		}

		#region chkShowCodeLabels2_CheckedChanged
		/// <summary>
		/// Copies this box to chkShowCodeLabels. When this handler runs as the echo of a copy
		/// started elsewhere, preventLoopBack is already set, so the copy is skipped, and the flag
		/// is cleared here in every case.
		/// </summary>
		private void chkShowCodeLabels2_CheckedChanged(object sender, EventArgs e)
		{
            checkSetModFlag();
			if(!preventLoopBack)
			{
				preventLoopBack = true;
                chkShowCodeLabels.Checked = chkShowCodeLabels2.Checked;
			}
			preventLoopBack = false;
		}
		#endregion

		#region cmdFinish2_Click
		private void cmdFinish2_Click(object sender, EventArgs e)
		{
			cmdFinish_Click(sender, e);
		}
		#endregion

		#region txtLoadStyle_TextChanged
		/// <summary>
		/// An existing file with the settings extension is loaded through loadStyle. An existing
		/// file with another extension only shows a message. A path that doesn't exist disables the
		/// two hint labels. _isUnsavedChanges is cleared on all three paths.
		/// </summary>
		private void txtLoadStyle_TextChanged(object sender, EventArgs e)
		{
			try
			{
				string filePath = txtLoadStyle.Text;
                // Marks the preview change as new; txtLoadStyle_Leave clears it again.
                _isNewChangeForPreview = true;

                if (fUtils.checkFileExists(filePath))
                {
                    if (global.survFile.getFileExtension(filePath) == global.appSett.style_settings_file_extension)
                    {
                        StringCollection lines = fUtils.getFileLines(filePath);

                        _dontModChangesFlag = true; //skips firing of (e.g. 'question asker changed') event in text boxes
                        loadStyle(lines);
                        _dontModChangesFlag = false;

                        lblLoadStyle2.Enabled = true;
                        lblLoadStyle3.Enabled = true;
                    }
                    else
                    {
                        msgBox("This is not a valid template file.\nPlease browse for a file with the extension \"" + global.appSett.style_settings_file_extension + "\"", MSGBOX_EXCL);
                    }
                }
                else
                {
                    lblLoadStyle2.Enabled = false;
                    lblLoadStyle3.Enabled = false;
                }
                
			    // A freshly loaded style does not count as an unsaved edit.
			    _isUnsavedChanges = false;
			}
			catch(Exception ex)
			{
				handleFormError(ex, "cmdLoadStyle_Click");
			}
		}
		#endregion
		
		#region optMove_CheckedChanged
		/// <summary>
		/// Switches the active slider to the moving-button style. It clears isThermStyle, enables
		/// the button size controls, disables the mercury base offset controls, puts the scale
		/// offsets back to the button-based defaults and sets the default button position to
		/// Middle.
		/// </summary>
		private void optMove_CheckedChanged(object sender, EventArgs e)
		{
			try
			{	
				checkSetModFlag();
                // Set before checkPrevObj, so the flag is raised even when there is no preview
                // object.
                _needToSetHorizVertCtrls = true;
                if (checkPrevObj())
                {
                    sliderItem slid = global.prevFile.getActiveSlider();
					
                    slid.isThermStyle = false;
					
					if (slid.isVertical())
					{
						nud_ButtonHeight.Enabled = true;
                        lblButtonHeight.Enabled = true;

                        stringUtils su = new stringUtils();
                        if (!su.instrAll(slid.barImagePath, "V_Therm")
                          && su.instrAll(slid.barImagePath, "V_Bar_Fader"))
						{
						}
					}
					else
					{
						nud_ButtonWidth.Enabled = true;
                        lblButtonWidth.Enabled = true;
					}

					nud_ButtonWidth.Enabled = true;
					
					spinBaseOffset.Enabled = false;
                    nud_MercuryBaseOffset.Enabled = false;
                    lblMercuryBaseOffset.Enabled = false;
					
					nud_ScaleStartOffset.Value = 0;
                    // The scale end sits one pixel past the button, e.g. a buttonHeight of 20
                    // gives an end offset of 21.
                    nud_ScaleEndOffset.Value = slid.buttonHeight + 1;
                    
                    // While dontUpdatePreview is set, only the controls change and the slider
                    // keeps its old scale offsets.
                    if (!dontUpdatePreview)
                    {
                        slid.scaleOffsetEnd_UI = (int)nud_ScaleEndOffset.Value;
                        slid.scaleOffsetStart_UI = 0;
                    }
					
                    global.setComboItem(cmbDefaultButtonPos, "Middle");
					
                    // A horizontal slider has its horizontal button offset zeroed and locked.
                    if (!slid.isVertical())
					{
                        lblButtonHoffset.Enabled = false;
                        nud_ButtonHoffset.Value = 0;
                        nud_ButtonHoffset.Enabled = false;
					}
				
                    setOffsetControlPoses();
					updatePreview();
				}
			}
			catch(Exception ex)
			{
				handleFormError(ex, "optMove_CheckedChanged");
			}
        }
		#endregion

		#region optStretch_CheckedChanged
		/// <summary>
		/// Switches the active slider to the thermometer style. isThermStyle follows
		/// optStretch.Checked, so this handler clears it too when the option is unchecked. It
		/// enables the base offset controls, locks the button size on the slider's axis, and
		/// derives the scale end from the bar length and mercuryBaseOffset.
		/// </summary>
		private void optStretch_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
                checkSetModFlag();
                _needToSetHorizVertCtrls = true;
				
				if(checkPrevObj())
				{
                    sliderItem slid = global.prevFile.getActiveSlider();
					
                    slid.isThermStyle = optStretch.Checked;
									
                    spinBaseOffset.Enabled = true;
                    nud_MercuryBaseOffset.Enabled = true;
                    lblMercuryBaseOffset.Enabled = true;
                    // A vertical therm places its button by horizontal offset only, so the
                    // vertical offset and the height controls are disabled.
                    if (slid.isVertical())
					{
                        lblButtonHoffset.Enabled = true;
                        nud_ButtonHoffset.Enabled = true;
						
                        lblButtonVoffset.Enabled = false;
                        nud_ButtonVoffset.Enabled = false;
                        nud_ButtonHeight.Enabled = false;
                        lblButtonHeight.Enabled = false;

                        // Example: barHeight 200 and mercuryBaseOffset 10 give 200 + 10 - 1 = 209.
                        nud_ScaleEndOffset.Value = slid.barHeight + slid.mercuryBaseOffset - 1;

					}
					else
					{
                        nud_ButtonWidth.Enabled = false;
                        lblButtonWidth.Enabled = false;
                      
                        // Here the offset is subtracted, e.g. barWidth 300 and mercuryBaseOffset
                        // 10 give 300 - 10 - 1 = 289.
                        nud_ScaleEndOffset.Value = slid.barWidth - slid.mercuryBaseOffset - 1;
					}

                    //do this second or else nud_ScaleEndOffset.Value maybe reset
                    if (!dontUpdatePreview)
                    {
                        // A therm scale always starts one pixel in.
                        nud_ScaleStartOffset.Value = 1;
                        slid.scaleOffsetStart_UI = 1;

                        slid.scaleOffsetEnd_UI = (int)nud_ScaleEndOffset.Value;
                    }

                    global.setComboItem(cmbDefaultButtonPos, "Left");
                    global.setComboItem(cmbDefaultButtonPos, "Bottom");
                    
					
                    setOffsetControlPoses();
					updatePreview();
				}
			}
			catch(Exception ex)
			{
				handleFormError(ex, "optStretch_CheckedChanged");
			}
		}
		#endregion
		
		#region saveStyle
		/// <summary>
		/// Renders a preview bitmap into the active slider and serialises the slider with
		/// global.version. It then asks for a path with the style extension, starting in
		/// stylesDirectorySavedTo, and writes the bytes as a binary file. Null bytes or a cancelled
		/// dialog end the method without a message.
		/// </summary>
		private void saveStyle()
		{
			try
			{
                sliderItem slid = global.prevFile.getActiveSlider();

                if (slid != null)
                {
                    // The preview is assigned before serialisation runs.
                    slid.previewBitmap = slid.getPreviewBitmap(global.prevFile.activeQuestion,0,false,true);

                    // isSavingToSettings is raised only around the serialise call.
                    slid.isSavingToSettings = true;
                    byte[] bitmapBytes = global.serialiseSlider(global.version, slid);
                    slid.isSavingToSettings = false;

                    if (bitmapBytes != null)
                    {
                        string defaultFileName = null;
                        string path = getSaveAsFilePath(global.appSett.programName + " style files " +
                                                            "| *" + global.appSett.style_file_extension,
                                                            global.appSett.stylesDirectorySavedTo, defaultFileName);
                        if (path != null)
                        {
                            // The folder is remembered before the write, so it is kept even when
                            // the write fails.
                            global.appSett.stylesDirectorySavedTo = fUtils.getDirOnly(path);

                            string errorMsg = null;
                            if (fUtils.writeBinaryFile(path, bitmapBytes, ref errorMsg))
                            {
                                msgBox("Your style has been saved.", MSGBOX_INFO);
                            }
                            else
                            {
                                global.msgBox_Excl(errorMsg);
                            }
                        }
                    }
                }
			}
			catch(Exception ex)
			{
				handleFormError(ex, "saveStyle");
			}
		}
        #endregion

        #region saveTemplate
        /// <summary>
        /// Writes the question slider's settings lines as text with the settings extension. That is
        /// the file type txtLoadStyle_TextChanged passes to loadStyle, so a saved template can be
        /// loaded back.
        /// </summary>
        private void saveTemplate()
        {
            try
            {
                StringCollection lines = global.prevFile.activeQuestion.slider.getSaveFileLines(true);

                if (lines != null)
                {
                    string defaultFileName = null;
                    string path = getSaveAsFilePath(global.appSett.programName + " settings files " +
                                                        "| *" + global.appSett.style_settings_file_extension,
                                                        global.appSett.stylesDirectory, defaultFileName);
                    if (path != null)
                    {
                        // The write result is not checked before the saved message is shown.
                        fUtils.writeLines(path, lines);

                        msgBox("Your template has been saved.", MSGBOX_INFO);
                    }
                }
                else
                {
                   msgBox("Could not save this template.", MSGBOX_EXCL);
                }
            }
            catch (Exception ex)
            {
                handleFormError(ex, "saveTemplate");
            }
        }
        #endregion
        #region cmdSaveTemplateAs_Click
        private void cmdSaveTemplateAs_Click(object sender, EventArgs e)
        {
        }
        #endregion

		/// <summary>
		/// Keeps a typed value inside the spinner's Minimum and Maximum when focus leaves it.
		/// </summary>
		private void spinBaseOffset_Leave(object sender, EventArgs e)
		{
			if(spinBaseOffset.Value > spinBaseOffset.Maximum)
			{
				spinBaseOffset.Value = spinBaseOffset.Maximum;
			}
			else if(spinBaseOffset.Value < spinBaseOffset.Minimum)
			{
				spinBaseOffset.Value = spinBaseOffset.Minimum;
			}
		}

		/// <summary>
		/// Copies the spinner into mercuryBaseOffset and redraws the preview.
		/// </summary>
		private void spinBaseOffset_ValueChanged(object sender, EventArgs e)
		{
            checkSetModFlag();
            sliderItem slid = global.prevFile.getActiveSlider();
            slid.mercuryBaseOffset = (int)spinBaseOffset.Value;
            
            updatePreview();
		}

        /// <summary>
        /// Pressing Enter reruns the load directly, so an unchanged path can be loaded again
        /// without retyping it.
        /// </summary>
        private void txtLoadStyle_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r' || e.KeyChar == '\r')
                {
                    txtLoadStyle_TextChanged(sender, e);
                }
            }
            catch (Exception ex)
            {
                handleFormError(ex, "txtLoadStyle_KeyPress");
            }
        }

        /// <summary>
        /// Ends the new-change state that txtLoadStyle_TextChanged raised.
        /// </summary>
        private void txtLoadStyle_Leave(object sender, EventArgs e)
        {
            _isNewChangeForPreview = false;
        }

        private void txtBarHoffset_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

		#region txtNumPoints
        /// <summary>
        /// Validates txtNumPoints and applies it to the active slider. The current slid.numPoints
        /// is handed to both checks together with the box. Ticks are re-laid only for
        /// quantity-response questions.
        /// </summary>
        private void txtNumPoints_Check()
        {
            checkSetModFlag();
            sliderItem slid = global.prevFile.getActiveSlider();

            // && short-circuits, so the range check (1 to int.MaxValue) runs only after
            // checkPrevObj and the integer check pass.
            if (checkPrevObj() && checkIntValue(ref txtNumPoints, slid.numPoints) && checkTxtRange(ref txtNumPoints, 1, int.MaxValue, slid.numPoints) == true)
            {
                slid.numPoints = convert.stringToInt(txtNumPoints.Text);

                if (global.prevFile.activeQuestion.isQuantityResponse())
                    slid.putTicksOnBar(true);

                updatePreview();
            }
        }

        private void txtNumPoints_Leave(object sender, EventArgs e)
        {
            try
            {
                txtNumPoints_Check();
            }
            catch (Exception ex)
            {
                handleFormError(ex, "txtNumPoints_Leave");
            }
        }

        /// <summary>
        /// Enter runs the same check as leaving the box, and focus goes back to the box so typing
        /// can continue.
        /// </summary>
        private void txtNumPoints_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Return)//Enter
                {
                    txtNumPoints_Check();
                    txtNumPoints.Focus();
                }
            }
            catch (Exception ex)
            {
                handleFormError(ex, "txtNumPoints_KeyDown");
            }
        }
		#endregion
        
        #region cmdDelete1_Click
        /// <summary>
        /// The row comes from the clicked button's position in tableCodes, not from a stored index.
        /// </summary>
        private void cmdDelete1_Click(object sender, EventArgs e)
        {
            try
            {
                Button button = (Button)sender;
                int rowIndex = tableCodes.GetRow(button);
                sliderItem slid = global.prevFile.getActiveSlider();
                
                if (slid.pointCodes != null && global.prevFile.activeQuestion != null && global.prevFile.activeQuestion.codes != null)
                {
                    int numPoints = slid.pointCodes.Count;
                    int numCodes = global.prevFile.activeQuestion.getNumCodes();
                }


                // deleteRow does nothing when one or no point codes remain, but the modified flag
                // is still set.
                deleteRow(rowIndex);
                checkSetModFlag();
            }
            catch (Exception ex)
            {
                global.msgBox_error(ex);
            }
        }
        #endregion

        #region cmdPointImageBrowse1_Click
        /// <summary>
        /// Opens the image dialog for the clicked row, prefilled from that row's code. If the row
        /// is past the end of pointCodes, a new blank styleCode is used instead.
        /// </summary>
        private void cmdPointImageBrowse1_Click(object sender, EventArgs e)
        {
            try
            {
                Control ctrl = (Control)sender;

                styleCode sc = new styleCode();
                int rowIndex = tableCodes.GetRow(ctrl);
                sliderItem slid = global.prevFile.getActiveSlider();

                if (rowIndex < slid.pointCodes.Count)
                {
                    // Inside the list, sc is the list's own object, so the edits below change the
                    // stored code in place.
                    sc = slid.pointCodes[rowIndex];
                }

                frmInsertImage frmIns = new frmInsertImage(sc.pointBitmap, sc.colourisedBitmap, sc.bitmapColour, sc.altText);

                if (frmIns.ShowDialog() == DialogResult.OK)
                {
                    checkSetModFlag();
                    sc.pointBitmap = frmIns.selectedBitmap;
                    sc.isPreviewBitmapSaved = false;
                    sc.colourisedBitmap = frmIns.colourisedBitmap;
                    sc.originalImageFileName = frmIns.imageFileName;
                    sc.bitmapColour = frmIns.colouriseColour;

                    // The row's picture box shows the result of getBitmapForDisplay.
                    setPboxBitmap(pointImagePboxes[rowIndex], sc.getBitmapForDisplay());

                    //image changed on this rowIndex so
                    //we need to reset the default image:
                    global.prevFile.activeQuestion.slider.setNoReplyBitmap();

                    // The label box only grows to fit an image and never shrinks. For example, a
                    // 30x40 box (height x width) and a 50x20 image give height 50 while width
                    // stays 40.
                    if (sc.pointBitmap != null)
                    {
                        if (sc.pointBitmap.Height > slid.codeLabelBoxHeight)
                        {
                            nud_CodeLabelBoxHeight.Value = sc.pointBitmap.Height;
                            slid.codeLabelBoxHeight = sc.pointBitmap.Height;
                        }

                        if (sc.pointBitmap.Width > slid.codeLabelBoxWidth)
                        {
                            nud_CodeLabelBoxWidth.Value = sc.pointBitmap.Width;
                            slid.codeLabelBoxWidth = sc.pointBitmap.Width;
                        }

                        sc.isAutoInserted = false;
                        chkShowCodeLabels.Checked = true;

                        // An empty list takes sc as its only code, so the first row's image is
                        // stored.
                        if (slid.pointCodes.Count == 0)
                        {
                            slid.pointCodes.Add(sc);
                        }
                    }

                    // Ticks are re-laid when exactly one code is present.
                    if (slid.pointCodes != null && slid.pointCodes.Count == 1)
                    {
                        slid.putTicksOnBar(true);
                    }

                    updatePreview();
                }
            }
            catch (Exception ex)
            {
                global.msgBox_error(ex);
            }
        }
        #endregion

        #region insertRow
        /// <summary>
        /// Adds a row of point controls at insertAfterIndex. The table is hidden while rows shift,
        /// a 34-pixel row style is inserted, and each of the six controls is built from the row-1
        /// template with the same handlers. The controls go into the parallel lists at the same
        /// index, a blank styleCode goes into pointCodes, and the ticks are re-laid.
        /// </summary>
        private void insertRow(int insertAfterIndex)
        {
            tableCodes.Visible = false;

            RowStyle r = new RowStyle(SizeType.Absolute, 34F);
            tableCodes.RowStyles.Insert(insertAfterIndex, r);
            tableCodes.RowCount = tableCodes.RowCount + 1;

            // Rows shift before the new controls are added, so the new ones stay in place.
            // Example: inserting at 2 moves rows 2 and 3 to 3 and 4, which leaves row 2 free.
            foreach (Control ctrl in tableCodes.Controls)
            {
                if (tableCodes.GetRow(ctrl) >= insertAfterIndex)
                {
                    tableCodes.SetRow(ctrl, tableCodes.GetRow(ctrl) + 1);
                }
            }

            snapLabelCombos.Insert(insertAfterIndex, createSnapLabelCombo(cmbSnapLabel1,
                                                           new EventHandler(cmbSnapLabel1_SelectedIndexChanged),
                                                           new EventHandler(cmbSnapLabel1_Enter),
                                                           new EventHandler(cmbSnapLabel1_Leave)));

            pointLabelBoxes.Insert(insertAfterIndex,
            	createPointLabelTextBox(txtPointLabel1, new EventHandler(txtPointLabel1_TextChanged),
                                                      new EventHandler(txtPointLabel1_Enter),
                                                      new EventHandler(txtPointLabel1_Leave)));

            pointImagePboxes.Insert(insertAfterIndex,
                createPointImagePbox(pboxPoint1, new EventHandler(cmdPointImageBrowse1_Click)));

            pointImageBrowseButtons.Insert(insertAfterIndex,
                createPointButton(cmdPointImageBrowse1, new EventHandler(cmdPointImageBrowse1_Click)));

            pointInsertButtons.Insert(insertAfterIndex,
                createPointButton(cmdPointInsert1, new EventHandler(cmdPointInsert1_Click)));

            pointDeleteButtons.Insert(insertAfterIndex,
                createPointButton(cmdPointDelete1, new EventHandler(cmdDelete1_Click)));

            sliderItem slid = global.prevFile.activeQuestion.slider;

            // If the list is empty, a code for the first row is added first. Inserting at 1 into
            // an empty list therefore leaves two codes.
            if (slid.pointCodes.Count == 0)
            {
                slid.pointCodes.Add(new styleCode());
            }

            slid.pointCodes.Insert(insertAfterIndex, new styleCode());
            slid.putTicksOnBar(true);

            // When the question has no codes, the number of points follows the number of rows.
            if (global.prevFile.activeQuestion.isCodesEmpty())
                nud_NumPoints.Value = global.prevFile.activeQuestion.slider.pointCodes.Count;

            addControlsToTable(insertAfterIndex);

            tableCodes.Visible = true;

            // Scrolls to the new row only when its index is inside the combo list.
            if (snapLabelCombos.Count > 0
                && insertAfterIndex >= 0
                && insertAfterIndex < snapLabelCombos.Count)
            {
                tableCodes.ScrollControlIntoView(snapLabelCombos[insertAfterIndex]);
            }

            setTooltips();
        }
        #endregion

        #region dleteRow
        /// <summary>
        /// Removes the row at deleteIndex when more than one point code exists, so the last row can
        /// never be deleted. Controls, list entries, the code, the row count and the row style are
        /// all removed. The view then scrolls to the row now at that index, or to the last row.
        /// </summary>
        private void deleteRow(int deleteIndex)
        {
            sliderItem slid = global.prevFile.getActiveSlider();

            if (slid != null
                && slid.pointCodes != null
                && slid.pointCodes.Count > 1)
            {
                tableCodes.Visible = false;

                tableCodes.Controls.Remove(snapLabelCombos[deleteIndex]);
                tableCodes.Controls.Remove(pointLabelBoxes[deleteIndex]);
                tableCodes.Controls.Remove(pointImagePboxes[deleteIndex]);
                tableCodes.Controls.Remove(pointImageBrowseButtons[deleteIndex]);
                tableCodes.Controls.Remove(pointInsertButtons[deleteIndex]);
                tableCodes.Controls.Remove(pointDeleteButtons[deleteIndex]);

                // The removed controls are already gone from tableCodes, so only later rows move
                // up. Example: deleting row 1 of rows 0 to 3 moves rows 2 and 3 to 1 and 2.
                foreach (Control ctrl in tableCodes.Controls)
                {
                    if (tableCodes.GetRow(ctrl) >= deleteIndex)
                    {
                        tableCodes.SetRow(ctrl, tableCodes.GetRow(ctrl) - 1);
                    }
                }

                snapLabelCombos.RemoveAt(deleteIndex);
                pointLabelBoxes.RemoveAt(deleteIndex);
                pointImagePboxes.RemoveAt(deleteIndex);
                pointImageBrowseButtons.RemoveAt(deleteIndex);
                pointInsertButtons.RemoveAt(deleteIndex);
                pointDeleteButtons.RemoveAt(deleteIndex);

                // The code is removed only if one exists at that index.
                if (deleteIndex < global.prevFile.activeQuestion.slider.pointCodes.Count)
                {
                    global.prevFile.activeQuestion.slider.pointCodes.RemoveAt(deleteIndex);
                }

                if (global.prevFile.activeQuestion.isCodesEmpty())
                    nud_NumPoints.Value = global.prevFile.activeQuestion.slider.pointCodes.Count;

                // The row count and the row style at that index are dropped after the controls
                // have moved up.
                tableCodes.RowCount = tableCodes.RowCount - 1;
                tableCodes.RowStyles.RemoveAt(deleteIndex);

                tableCodes.Visible = true;

                if (deleteIndex < snapLabelCombos.Count)
                {
                    tableCodes.ScrollControlIntoView(snapLabelCombos[deleteIndex]);
                }
                else if(snapLabelCombos.Count > 0)
                {
                    tableCodes.ScrollControlIntoView(snapLabelCombos[snapLabelCombos.Count - 1]);
                }

                slid.putTicksOnBar(true);

                updatePreview();
            }
        }
        #endregion

        #region cmdPointInsert1_Click
        /// <summary>
        /// Inserts after the clicked row, e.g. a click on row 3 calls insertRow(4).
        /// </summary>
        private void cmdPointInsert1_Click(object sender, EventArgs e)
        {
            try
            {
                Button button = (Button)sender;
                int rowIndex = tableCodes.GetRow(button);

                insertRow(rowIndex + 1);

                updatePreview();

                checkSetModFlag();
            }
            catch (Exception ex)
            {
                global.msgBox_error(ex);
            }
        }
        #endregion

        #region chkUseImagePointLabels_CheckedChanged
        private void chkUseImagePointLabels_CheckedChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region cmbSnapLabel1_SelectedIndexChanged
        private void cmbSnapLabel1_SelectedIndexChanged(object sender, EventArgs e)
        {
            checkSetModFlag();
        }
        #endregion

        #region txtPointLabel1_Leave
        /// <summary>
        /// Stores the box's text as the label of the point code in the same table row. A label that
        /// differs clears isAutoInserted and sets the modified flag.
        /// </summary>
        private void txtPointLabel1_Leave(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;

            sliderItem slid = global.prevFile.activeQuestion.slider;

            // An empty list gets a code so the first row has somewhere to store its label.
            if (slid.pointCodes.Count == 0)
            {
                slid.pointCodes.Add(new styleCode());
            }

            int index = tableCodes.GetRow(txt);

            if (index < slid.pointCodes.Count)
            {
                if (slid.pointCodes[index].pointLabel != txt.Text)
                {
                    slid.pointCodes[index].isAutoInserted = false;
                }

                // The comparison runs before tabs are stripped, so text whose only change is tabs
                // still counts as a change.
                if (txt.Text != slid.pointCodes[index].pointLabel)
                {
                    checkSetModFlag();
                }

                if (txt.Text != null)
                    txt.Text = txt.Text.Replace("\t", String.Empty);

                slid.pointCodes[index].pointLabel = txt.Text;
                updatePreview();
            }
        }
        #endregion

        #region pboxPoint1_Click
        private void pboxPoint1_Click(object sender, EventArgs e)
        {
        }
        #endregion

        #region txtPointLabel1_Enter
        /// <summary>
        /// While the box has focus, the pending fields pair its Leave handler with the box.
        /// </summary>
        private void txtPointLabel1_Enter(object sender, EventArgs e)
        {
            pendingEventHandler = new EventHandler(txtPointLabel1_Leave);
            pendingSenderOb = sender;
        }
        #endregion

        #region cmbSnapLabel1_Enter
        private void cmbSnapLabel1_Enter(object sender, EventArgs e)
        {
            pendingEventHandler = new EventHandler(cmbSnapLabel1_Leave);
            pendingSenderOb = sender;
        }
        #endregion

        #region cmbSnapLabel1_Leave
        /// <summary>
        /// Maps the combo choice onto the point code in the combo's row. The value stored is one
        /// less than SelectedIndex: the first item gives -1, the third gives 1, and no selection
        /// gives -2. Nothing happens while _dontUpdate is set.
        /// </summary>
        private void cmbSnapLabel1_Leave(object sender, EventArgs e)
        {
            if (!_dontUpdate)
            {
                ComboBox cmb = (ComboBox)sender;
                int rowIndex = tableCodes.GetRow(cmb);

                int mapping = cmb.SelectedIndex - 1;

                global.prevFile.activeQuestion.slider.pointCodes.setMapping(rowIndex, mapping);
                updatePreview();
            }
        }
        #endregion

		/// <summary>
		/// Opens an image dialog in ticksFolderPath, or in the folder of the path already in the
		/// box. A chosen file goes into txtTickImage, which stores it on the slider through
		/// txtTickImage_TextChanged. The tick controls are then enabled and the folder is
		/// remembered.
		/// </summary>
		private void cmdTicks_Click(object sender, EventArgs e)
		{
			try
			{
                string path = txtTickImage.Text;
                string defaultFileName = null;
                string defDirPath = global.appSett.ticksFolderPath;

                if (path != null && path.Length > 0)
                {
                    defaultFileName = fUtils.getFileName(path);
                    defDirPath = fUtils.getDirOnly(path);
                }

                path = getOpenFilePath("Image files " +
                                    "| *.jpg; *.jpeg; *.gif; *.png; *.bmp",
                                   defDirPath, defaultFileName, true);
                    if (path != null && path != String.Empty)
                    {
                        txtTickImage.Text = null; //allow for when old file is same as new file:
                        txtTickImage.Text = path;
                        enableTickControls(true);

                        checkSetModFlag();

                        global.appSett.ticksFolderPath = fUtils.getDirOnly(path);
                    }
			}
			catch(Exception ex)
			{
				global.msgBox_error(ex);
			}
		}

		#region txtTickImage_TextChanged
		/// <summary>
		/// Takes any text as the tick image path, then re-lays the ticks and redraws.
		/// </summary>
		private void txtTickImage_TextChanged(object sender, EventArgs e)
		{
			try
			{
				fileUtil fUtils = new fileUtil();
				checkSetModFlag();
				
				if(checkPrevObj())
				{
					global.prevFile.getActiveSlider().tickImageFilePath = txtTickImage.Text;
					global.prevFile.getActiveSlider().putTicksOnBar(true);
					updatePreview();
				}
			}
			catch(Exception ex)
			{
				handleFormError(ex, "txtTickImage_TextChanged");
			}
        }
		#endregion

		#region txtPointLabel1_TextChanged
        private void txtPointLabel1_TextChanged(object sender, EventArgs e)
        {
        }
	    #endregion

		#region nud_TicksHorizPosition_ValueChanged
		private void nud_TicksHorizPosition_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				checkSetModFlag();

                sliderItem slid = global.prevFile.getActiveSlider();
				
                if(checkPrevObj())
				{
                    slid.tickPerpendOffset = (int)nud_TicksPerpendPosition.Value;
                    slid.putTicksOnBar(true);
					updatePreview();
				}
                // The new-change state is cleared even when checkPrevObj fails.
                _isNewChangeForPreview = false;
			}
			catch(Exception ex)
			{
				handleFormError(ex, "nud_TicksHorizPosition_ValueChanged");
			}
        }
		#endregion

		private void nud_TicksPerpendPosition_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				checkSetModFlag();

                sliderItem slid = global.prevFile.getActiveSlider();
				

                if (checkPrevObj())
                {
                    slid.tickPerpendOffset = (int)nud_TicksPerpendPosition.Value;
                    slid.putTicksOnBar(true);

                    // The bar size controls are read back after putTicksOnBar, so they show the
                    // size it leaves on the slider.
                    nud_BarWidth.Value = slid.barWidth;
                    nud_BarHeight.Value = slid.barHeight;

                    updatePreview();
                }
                _isNewChangeForPreview = false;
			}
			catch(Exception ex)
			{
				handleFormError(ex, "nud_TicksPerpendPosition_ValueChanged");
			}
		}

		private void nud_TicksStart_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				checkSetModFlag();
				
                sliderItem slid = global.prevFile.getActiveSlider();
				

                if (checkPrevObj())
                {
                    slid.tickStartPosition = (int)nud_TicksStart.Value;
                    slid.putTicksOnBar(true);

                    nud_BarWidth.Value = slid.barWidth;
                    nud_BarHeight.Value = slid.barHeight;

                    updatePreview();
                }
                _isNewChangeForPreview = false;
			}
			catch(Exception ex)
			{
				handleFormError(ex, "nud_TicksStart_ValueChanged");
			}
		}

		private void nud_TicksEnd_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				checkSetModFlag();

                sliderItem slid = global.prevFile.getActiveSlider();
				
                if(checkPrevObj())
				{
                    slid.tickEndPosition = (int)nud_TicksEnd.Value;
                    slid.putTicksOnBar(true);
                    
                    nud_BarWidth.Value = slid.barWidth;
                    nud_BarHeight.Value = slid.barHeight;
                    
					updatePreview();
				}
                _isNewChangeForPreview = false;
			}
			catch(Exception ex)
			{
				handleFormError(ex, "nud_TicksEnd_ValueChanged");
			}
		}

		#region chkExcludeEndTicks_CheckedChanged
		private void chkExcludeEndTicks_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				checkSetModFlag();

                sliderItem slid = global.prevFile.getActiveSlider();
				
                if(checkPrevObj())
				{
                    slid.excludeEndTicks = chkExcludeEndTicks.Checked;
                    slid.putTicksOnBar(true);
					updatePreview();
				}
			}
			catch(Exception ex)
			{
				handleFormError(ex, "chkExcludeEndTicks_CheckedChanged");
			}
		}
		#endregion

		#region nud_numTicks_ValueChanged
		/// <summary>
		/// Sets the tick count, then re-lays the ticks. For a therm, it moves the button and the
		/// scale end by however much that changed the bar.
		/// </summary>
		private void nud_numTicks_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				checkSetModFlag();

                sliderItem slid = global.prevFile.getActiveSlider();
				

                if(checkPrevObj())
				{
                    slid.numTicksOnBar = (int)nud_numTicks.Value;

                    int oldBarWidth = slid.barWidth;
                    int oldBarHeight = slid.barHeight;

                    slid.putTicksOnBar(true);
                    // _updateObj is held false while the size and offset controls are set in code,
                    // and it is set back to true afterwards.
                    _updateObj = false;
                    nud_BarWidth.Value = slid.barWidth;
                    nud_BarHeight.Value = slid.barHeight;
                  
                    //update bar left/center when therm:
                    if (slid.isVertical() && slid.isThermStyle)
                    {
                        // Example for a vertical therm: bar width 40 growing to 50 moves
                        // buttonLeft by -10, and bar height 200 growing to 220 raises
                        // scaleOffsetEnd_UI by 20.
                        slid.buttonLeft += oldBarWidth - slid.barWidth;
                        nud_ButtonHoffset.Value = slid.buttonLeft;

                        slid.scaleOffsetEnd_UI += slid.barHeight - oldBarHeight;
                        nud_ScaleEndOffset.Value = slid.scaleOffsetEnd_UI;
                    }
                    else if (!slid.isVertical() && slid.isThermStyle)
                    {
                        // Example for a horizontal therm: bar width 300 growing to 330 raises
                        // scaleOffsetEnd_UI by 30.
                        slid.scaleOffsetEnd_UI += slid.barWidth - oldBarWidth;
                        nud_ScaleEndOffset.Value = slid.scaleOffsetEnd_UI;
                    }

                    _updateObj = true;

					updatePreview();
				}
			}
			catch(Exception ex)
			{
				handleFormError(ex, "nud_numTicks_ValueChanged");
			}
		}
		#endregion

		/// <summary>
		/// Rounds the decimal to a whole button top and keeps focus on the control. Math.Round on a
		/// decimal rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
		/// </summary>
		private void nud_ButtonVoffset_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				checkSetModFlag();

                if(checkPrevObj())
				{
                    global.prevFile.getActiveSlider().buttonTop = (int)Math.Round(nud_ButtonVoffset.Value);
					updatePreview();
					nud_ButtonVoffset.Focus();
				}
			}
			catch(Exception ex)
			{
				handleFormError(ex, "nud_ButtonVoffset_ValueChanged");
			}
		}

		/// <summary>
		/// Rounding the shown value on leave makes it match the whole number already stored.
		/// </summary>
		private void nud_ButtonVoffset_Leave(object sender, EventArgs e)
		{
			nud_ButtonVoffset.Value = Math.Round(nud_ButtonVoffset.Value);
		}

		/// <summary>
		/// Same as the vertical offset handler, but for buttonLeft.
		/// </summary>
		private void nud_ButtonHoffset_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				checkSetModFlag();

                if(checkPrevObj())
				{
                    global.prevFile.getActiveSlider().buttonLeft = (int)Math.Round(nud_ButtonHoffset.Value);
					updatePreview();
					nud_ButtonHoffset.Focus();
				}
			}
			catch(Exception ex)
			{
				handleFormError(ex, "nud_ButtonVoffset_ValueChanged");
			}
		}

		private void nud_ButtonHoffset_Leave(object sender, EventArgs e)
		{
			nud_ButtonHoffset.Value = Math.Round(nud_ButtonHoffset.Value);
		}

		/// <summary>
		/// The (int) cast truncates, so 12.7 stores 12. The Leave handler's rounding to 13 then
		/// fires this handler again and stores 13.
		/// </summary>
		private void nud_ButtonWidth_ValueChanged(object sender, EventArgs e)
		{
			checkSetModFlag();

            if(checkPrevObj())
			{
                sliderItem slid = global.prevFile.getActiveSlider();
                slid.buttonWidth = (int)nud_ButtonWidth.Value;
				updatePreview();
			}
		}

		private void nud_ButtonWidth_Leave(object sender, EventArgs e)
		{
			nud_ButtonWidth.Value = Math.Round(nud_ButtonWidth.Value);
		}

		private void nud_ButtonHeight_ValueChanged(object sender, EventArgs e)
		{
			checkSetModFlag();

            if(checkPrevObj())
			{
                sliderItem slid = global.prevFile.getActiveSlider();
                slid.buttonHeight = (int)nud_ButtonHeight.Value;
				updatePreview();
			}
		}

		private void nud_ButtonHeight_Leave(object sender, EventArgs e)
		{
			nud_ButtonHeight.Value = Math.Round(nud_ButtonHeight.Value);
		}

		/// <summary>
		/// Writes the bar width. The tick handlers also reach this handler when they copy barWidth
		/// back into the control.
		/// </summary>
		private void nud_BarWidth_ValueChanged(object sender, EventArgs e)
		{
			checkSetModFlag();

            if(checkPrevObj())
			{
                sliderItem slid = global.prevFile.getActiveSlider();
                slid.barWidth = (int)nud_BarWidth.Value;
				updatePreview();
			}
		}

		private void nud_BarWidth_Leave(object sender, EventArgs e)
		{
			nud_BarWidth.Value = Math.Round(nud_BarWidth.Value);
		}

		private void nud_BarHeight_ValueChanged(object sender, EventArgs e)
		{
			checkSetModFlag();

            if(checkPrevObj())
			{
                sliderItem slid = global.prevFile.getActiveSlider();
                slid.barHeight = (int)nud_BarHeight.Value;
				updatePreview();
			}
		}

		private void nud_BarHeight_Leave(object sender, EventArgs e)
		{
			nud_BarHeight.Value = Math.Round(nud_BarHeight.Value);
		}
	}
}
