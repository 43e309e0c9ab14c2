/*
 * Event handlers for the dialog's spin boxes, colour buttons and a few commands, each of which
 * edits the active slider of @global.prevFile. A spin box ValueChanged handler marks the form
 * modified, checks checkPrevObj, writes the box value into the slider item and redraws through
 * updatePreview. The matching Leave handler rounds the box to a whole number. The three colour
 * buttons share one ColorPaletteDialog and the callingButton field: a click shows the palette
 * below the button, and the dialog's Deactivate event applies the chosen colour according to that
 * button's Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace SliderBarCore{
	/// <summary>
	/// frmAddModify is shown first, when Snap Sliders operates.
	/// It is the core dialog interface for all user interaction.
	/// </summary>
	public partial class frmAddModify : System.Windows.Forms.Form
	{
		#region events


		#endregion

		#region controlUtils

		/// <summary>
		/// Casting the decimal box value to int truncates toward zero, so 3.7 is stored as 3 until
		/// the Leave handler rounds the box itself.
		/// </summary>
		private void nud_BarHoffset_ValueChanged(object sender, System.EventArgs e)
		{
			checkSetModFlag();
			if(checkPrevObj())
			{
				sliderItem sItem = @global.prevFile.getActiveSlider();
				sItem.barLeft=(int)nud_BarHoffset.Value;
				updatePreview();
				nud_BarHoffset.Focus();
			}
		}

		/// <summary>
		/// Math.Round on a decimal rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
		/// Assigning the rounded Value raises ValueChanged again with the whole number when it
		/// differs.
		/// </summary>
		private void nud_BarHoffset_Leave(object sender, System.EventArgs e)
		{
			// Set Down-arrow behaviour, so that if you enter 2.33 you don't
			// have to hit the Down arrow twice to make it integer (2).
			nud_BarHoffset.Value = 
				System.Math.Round(nud_BarHoffset.Value);
		}

		private void nud_BarVoffset_ValueChanged(object sender, System.EventArgs e)
		{
			checkSetModFlag();
			if(checkPrevObj())
			{
				sliderItem sItem = @global.prevFile.getActiveSlider();
				int uiBarTop = (int)nud_BarVoffset.Value;
                // For vertical bars that are not thermometer style, moving the bar shifts the
                // scale end offset by twice the move. For example, barTop going from 10 to 15 with
                // an end offset of 20 gives 30. This reads the old barTop, so it must run before
                // barTop is overwritten below.
                if(sItem.isVertical() && sItem.isThermStyle==false)
                {
					sItem.scaleOffsetEnd_UI = sItem.scaleOffsetEnd_UI + 
						((uiBarTop - sItem.barTop)*2);
                    // Setting this box raises nud_ScaleEndOffset_ValueChanged, which either stores
                    // or restores the same value already written to the slider.
                    nud_ScaleEndOffset.Value=sItem.scaleOffsetEnd_UI;
                }
                sItem.barTop=uiBarTop;

				updatePreview();
				nud_BarVoffset.Focus();
			}
		}

		private void nud_BarVoffset_Leave(object sender, System.EventArgs e)
		{
			// Set Down-arrow behaviour, so that if you enter 2.33 you don't
			// have to hit the Down arrow twice to make it integer (2).
			nud_BarVoffset.Value = 
				System.Math.Round(nud_BarVoffset.Value);
		}

		private void nud_CodeLabelBoxWidth_ValueChanged(object sender, System.EventArgs e)
		{
			checkSetModFlag();
			if(checkPrevObj())
			{
				sliderItem sItem = @global.prevFile.getActiveSlider();
				sItem.codeLabelBoxWidth=(int)nud_CodeLabelBoxWidth.Value;
				updatePreview();
			}
		}

		private void nud_CodeLabelBoxWidth_Leave(object sender, System.EventArgs e)
		{
			// Set Down-arrow behaviour, so that if you enter 2.33 you don't
			// have to hit the Down arrow twice to make it integer (2).
			nud_CodeLabelBoxWidth.Value = 
				System.Math.Round(nud_CodeLabelBoxWidth.Value);
		}

		private void nud_CodeLabelBoxHeight_ValueChanged(object sender, System.EventArgs e)
		{
			checkSetModFlag();
			if(checkPrevObj())
			{
				sliderItem sItem = @global.prevFile.getActiveSlider();
				sItem.codeLabelBoxHeight=(int)nud_CodeLabelBoxHeight.Value;
				updatePreview();
			}

		}

		private void nud_CodeLabelBoxHeight_Leave(object sender, System.EventArgs e)
		{
			// Set Down-arrow behaviour, so that if you enter 2.33 you don't
			// have to hit the Down arrow twice to make it integer (2).
			nud_CodeLabelBoxHeight.Value = 
				System.Math.Round(nud_CodeLabelBoxHeight.Value);
		}
		private void nud_CodeLabelTab_ValueChanged(object sender, System.EventArgs e)
		{
			checkSetModFlag();
			if(checkPrevObj())
			{
				sliderItem sItem = @global.prevFile.getActiveSlider();
				sItem.codeLabelTabPercent=(int)nud_CodeLabelTab.Value;
				updatePreview();
			}
		}

		private void nud_CodeLabelTab_Leave(object sender, System.EventArgs e)
		{
			// Set Down-arrow behaviour, so that if you enter 2.33 you don't
			// have to hit the Down arrow twice to make it integer (2).
			nud_CodeLabelTab.Value = 
				System.Math.Round(nud_CodeLabelTab.Value);
		}


		private void nud_DecimalPlaces_ValueChanged(object sender, System.EventArgs e)
		{
			checkSetModFlag();
			if(checkPrevObj())
			{
				sliderItem sItem = @global.prevFile.getActiveSlider();
				sItem.decimalPlaces=(int)nud_DecimalPlaces.Value;
				updatePreview();
			}
		}

		private void nud_DecimalPlaces_Leave(object sender, System.EventArgs e)
		{
			// Set Down-arrow behaviour, so that if you enter 2.33 you don't
			// have to hit the Down arrow twice to make it integer (2).
			nud_DecimalPlaces.Value = 
				System.Math.Round(nud_DecimalPlaces.Value);
		}

		/// <summary>
		/// Unlike the plain boxes, the start offset is validated by checkStartOffset. A rejected
		/// value is put back to the slider's stored value, which raises this handler again with a
		/// value equal to what the slider already holds.
		/// </summary>
		private void nud_ScaleStartOffset_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(checkPrevObj())
				{
					sliderItem sItem = @global.prevFile.getActiveSlider();
					if(checkStartOffset())
					{
						sItem.scaleOffsetStart_UI=(int)nud_ScaleStartOffset.Value;
						updatePreview();
					}
					else
					{
						nud_ScaleStartOffset.Value=(decimal)sItem.scaleOffsetStart_UI;
					}
					// The modified flag is set after validation, even when the typed value was
					// rejected.
					checkSetModFlag();
				}
			}
			catch (System.Exception ex)
			{			
				@global.msgBox_error(ex);
			}
		}

		private void nud_ScaleStartOffset_Leave(object sender, System.EventArgs e)
		{
			// Set Down-arrow behaviour, so that if you enter 2.33 you don't
			// have to hit the Down arrow twice to make it integer (2).
			nud_ScaleStartOffset.Value = 
				System.Math.Round(nud_ScaleStartOffset.Value);
		}

		/// <summary>
		/// Uses the same validate-or-restore pattern as the start offset, through checkEndOffset.
		/// Here the active slider is fetched before the checkPrevObj guard.
		/// </summary>
		private void nud_ScaleEndOffset_ValueChanged(object sender, System.EventArgs e)
		{
			sliderItem sItem = @global.prevFile.getActiveSlider();
			if(checkPrevObj())
			{
				if(checkEndOffset())
				{
					sItem.scaleOffsetEnd_UI=(int)nud_ScaleEndOffset.Value;
					updatePreview();
				}
				else
				{
					nud_ScaleEndOffset.Value=(decimal)sItem.scaleOffsetEnd_UI;
				}
				checkSetModFlag();
			}
		}

		private void nud_ScaleEndOffset_Leave(object sender, System.EventArgs e)
		{
			// Set Down-arrow behaviour, so that if you enter 2.33 you don't
			// have to hit the Down arrow twice to make it integer (2).
			nud_ScaleEndOffset.Value = 
				System.Math.Round(nud_ScaleEndOffset.Value);
		}

		private void nud_MercuryBaseOffset_ValueChanged(object sender, System.EventArgs e)
		{
			checkSetModFlag();
			sliderItem sItem = @global.prevFile.getActiveSlider();
			if(checkPrevObj())
			{//mercuryBaseOffset
				// Vertical sliders store the offset negated, so entering 5 stores -5. Horizontal
				// sliders store it as entered.
				int newMercuryBaseOffset=(int)nud_MercuryBaseOffset.Value;
				if(sItem.isVertical()) newMercuryBaseOffset *= -1;
				sItem.mercuryBaseOffset=newMercuryBaseOffset;
				updatePreview();
			}
		}

		private void nud_MercuryBaseOffset_Leave(object sender, System.EventArgs e)
		{
			// Set Down-arrow behaviour, so that if you enter 2.33 you don't
			// have to hit the Down arrow twice to make it integer (2).
			nud_MercuryBaseOffset.Value = 
				System.Math.Round(nud_MercuryBaseOffset.Value);
		}

		/// <summary>
		/// Opens the colour palette just below this button: the button's bottom-left corner is
		/// converted to screen coordinates and moved 11 pixels right and down. callingButton
		/// records the button so that colourDialog_Deactivate knows which part to colour.
		/// </summary>
		private void colorButton_Bar_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.SuspendLayout();
				callingButton=(ColorButton)sender;
				Point pTemp = new Point(callingButton.Left,
					callingButton.Top + callingButton.Height);
				pTemp = this.PointToScreen(pTemp);
				pTemp.Y+=11;
				pTemp.X+=11;

				ColorButton sender_Col_btn = (ColorButton)sender;
				// One palette dialog is reused across all colour buttons. A new one is created,
				// and its Deactivate handler attached, only when none exists or the last one was
				// disposed, so each dialog instance gets the handler once.
				if(colourDialog == null || colourDialog.IsDisposed)
				{
					colourDialog = 
						new ColorPaletteDialog(colorButton_Bar,
						this,pTemp.X, pTemp.Y, sender_Col_btn.CenterColor, true);
					colourDialog.Deactivate +=new EventHandler(colourDialog_Deactivate);
					colourDialog.Show();
				}
				else
				{
					colourDialog.Location = new System.Drawing.Point(pTemp.X, pTemp.Y);
					colourDialog.Visible = true;
				}
				this.ResumeLayout();
			}
			catch (System.Exception ex)
			{	
				@global.msgBox_error(ex);
			}
		}

		/// <summary>
		/// Runs when the palette loses focus, and does nothing while isCustomClicked is true.
		/// areAnyPixGrayscale starts true and can be cleared only by the bar, button or style
		/// colour call through its ref argument, so a cancelled choice never shows the grayscale
		/// warning.
		/// </summary>
		private void colourDialog_Deactivate(object sender, EventArgs e)
		{
			try
			{
				if(colourDialog != null && colourDialog.isCustomClicked==false)
				{
					bool areAnyPixGrayscale=true;
					string tag = null;
					if(colourDialog.DialogResult==DialogResult.OK)
					{
						checkSetModFlag();
						sliderItem sItem = @global.prevFile.getActiveSlider();
						
						callingButton.CenterColor = colourDialog.Color;
						callingButton.setTooltip();
						// The Tag string selects which part of the slider takes the colour: bar,
						// button or style. A missing or other tag only sets the button's colour
						// and redraws.
						if(callingButton.Tag!=null)
						{
							tag = (string)callingButton.Tag;
						}
						if(tag=="bar")
						{
							sItem.setBarColour(colourDialog.Color, false, ref areAnyPixGrayscale);
						}
						else if(tag=="button")
						{
							sItem.setButtonColour(colourDialog.Color, false, ref areAnyPixGrayscale);
						}
						else if(tag=="style")
						{
							//The colorButton_Style no longer exists, because the 
							//  "Colourise Style" button is its replacement.
							this.setStyleColour(sItem, colourDialog.Color, ref areAnyPixGrayscale);
						}
						this.Invalidate();
						updatePreview();
						this.Focus();
					}
					
					// The dialog is hidden, not closed, so the next colour click can show the same
					// instance again.
					colourDialog.Visible= false;
					// When the picture has no grayscale pixels, the colour shown on the calling
					// button is cleared and the user is told why.
					if(areAnyPixGrayscale == false)
					{
						callingButton.CenterColor = Color.Empty;
						if(tag=="style")
						{
							@global.msgBox_Excl("Colourisation can only be used on grayscale pictures, or pictures with grayscale regions.\nThis style does not contain any grayscale pictures.");
						}
						else
						{
							@global.msgBox_Excl("Colourisation can only be used on grayscale pictures, or pictures with grayscale regions.\nThis picture does not contain any grayscale regions.");
						}
					}
				}
			}
			catch (System.Exception ex)
			{			
				@global.msgBox_error(ex);
			}
		}


		/// <summary>
		/// Overload for callers that do not need to know whether any grayscale pixels were found;
		/// the flag is discarded.
		/// </summary>
		private void setStyleColour(sliderItem sItem, Color col)
		{
			bool notNeeded = false;
			setStyleColour(sItem, col, ref notNeeded);
		}

		/// <summary>
		/// After colourising the style, the bar and button colour buttons are refreshed from the
		/// slider, so they show whatever colours it now holds. The question's codes are then
		/// reloaded.
		/// </summary>
		private void setStyleColour(sliderItem sItem, Color col, ref bool areAnyPixGrayscale)
		{
			sItem.setStyleColour(col, false, ref areAnyPixGrayscale);
			colorButton_Bar.CenterColor = sItem.barColour;
			colorButton_Button.CenterColor = sItem.buttonColour;
			this.loadVarCodes(@global.prevFile.activeQuestion);
		}

		/// <summary>
		/// Follows the same steps as the bar button click but with an 8 pixel offset. A new dialog
		/// is created with cmdStyleColourise as its first argument.
		/// </summary>
		private void colorButton_Style_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.SuspendLayout();

				callingButton=(ColorButton)sender;
				Point pTemp = new Point(callingButton.Left,
					callingButton.Top + callingButton.Height);
				pTemp = this.PointToScreen(pTemp);
				pTemp.Y+=8;
				pTemp.X+=8;

				ColorButton sender_Col_btn = (ColorButton)sender;
				if(colourDialog == null || colourDialog.IsDisposed)
				{
					colourDialog = 
						new ColorPaletteDialog(this.cmdStyleColourise,
						this,pTemp.X, pTemp.Y, sender_Col_btn.CenterColor, true);			
					colourDialog.Deactivate +=new EventHandler(colourDialog_Deactivate);
					colourDialog.Show();
				}
				else
				{
					colourDialog.Location = new System.Drawing.Point(pTemp.X, pTemp.Y);
					colourDialog.Visible = true;
				}
				ResumeLayout();
			}
			catch (System.Exception ex)
			{			
				@global.msgBox_error(ex);
			}
		}

		/// <summary>
		/// Uses the same positioning and dialog reuse as colorButton_Bar_Click, passing this button
		/// when a new dialog is created.
		/// </summary>
		private void colorButton_Button_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.SuspendLayout();
				callingButton=(ColorButton)sender;
				Point pTemp = new Point(callingButton.Left,
					callingButton.Top + callingButton.Height);
				pTemp = this.PointToScreen(pTemp);
				pTemp.Y+=11;
				pTemp.X+=11;

				ColorButton sender_Col_btn = (ColorButton)sender;
				if(colourDialog == null || colourDialog.IsDisposed)
				{
					colourDialog = 
						new ColorPaletteDialog(this.colorButton_Button,
						this,pTemp.X, pTemp.Y, sender_Col_btn.CenterColor, true);	
					colourDialog.Deactivate +=new EventHandler(colourDialog_Deactivate);
					colourDialog.Show();
				}
				else
				{
					colourDialog.Location = new System.Drawing.Point(pTemp.X, pTemp.Y);
					colourDialog.Visible = true;
				}
				ResumeLayout();
			}
			catch (System.Exception ex)
			{			
				@global.msgBox_error(ex);
			}
		}

		/// <summary>
		/// Regenerates the active slider's preview bitmap for the active question and stores it on
		/// the slider, without calling updatePreview.
		/// </summary>
		private void button6_Click(object sender, System.EventArgs e)
		{
			@global.prevFile.getActiveSlider().previewBitmap =
				@global.prevFile.getActiveSlider().getPreviewBitmap(
				@global.prevFile.activeQuestion, 0, false, true);
		}

		/// <summary>
		/// Copies the slider's point labels into the question's codes. Confirmation is asked only
		/// when the question already has codes, and answering No leaves everything unchanged. After
		/// copying, snap indexes are renumbered in order, the codes list is reloaded, ticks are
		/// placed on the bar and the preview is redrawn.
		/// </summary>
		private void cmdCopyPointsToCodes_Click(object sender, System.EventArgs e)
		{
			try
			{
				sliderItem sItem = @global.prevFile.getActiveSlider();
				snapVariable snapVar = @global.prevFile.activeQuestion;
				// Nothing happens, and nothing is shown, when there is no question, slider or
				// point codes.
				if(snapVar!=null && sItem!=null && sItem.pointCodes!=null)
				{
					bool abandonCopy=false;
					if(!snapVar.isCodesEmpty())
					{
						if(!@global.msgBox_YesNo("Your current Snap codes will be overwritten by the point labels.\nWould you like to continue?"))
						{
							abandonCopy=true;
						}
					}
					if(!abandonCopy)
					{
						@global.prevFile.activeQuestion.copyCodesFromPoints(sItem);
						sItem.pointCodes.setSequentialSnapIndeces();
						loadVarCodes(@global.prevFile.activeQuestion);
						sItem.putTicksOnBar(true);
						updatePreview();
					}
				}
			}
			catch(System.Exception ex)
			{
				@global.msgBox_error(ex);
			}
			
		}

		#endregion

		#region txtNumPoints


		/// <summary>
		/// Records this box's Leave handler and sender in the shared pending fields, replacing
		/// those of any control entered earlier.
		/// </summary>
		private void txtNumPoints_Enter(object sender, System.EventArgs e)
		{
			pendingEventHandler=new EventHandler(txtNumPoints_Leave);			
			pendingSenderOb=sender;
		}
		#endregion //txtNumPoints events

		#region advanced
		/// <summary>
		/// Relabels the wizard buttons for the selected tab. On the style-loading tab Next reads
		/// Advanced, and Finish reads Finish in stand-alone mode or OK otherwise. Every other tab
		/// restores Next &gt;&gt; and Finish. The finish tab also refreshes its text, and button
		/// enablement is recalculated on every tab change.
		/// </summary>
		private void tab1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(tab1.SelectedTab==this.tpLoadStyle)
				{
					if(@global.isStandAloneMode)
					{
						cmdNext.Text="Advanced";
						cmdFinish.Text="Finish";
					}
					else
					{
						cmdNext.Text="Advanced";
						cmdFinish.Text="OK";
					}
				}
				else
				{
					cmdNext.Text="Next >>";
					cmdFinish.Text="Finish";
				}
				if(tab1.SelectedTab==tpFinish)
				{
					setFinishText(); 
				}
				setEnableWizardButtons();
			}
			catch (System.Exception ex)
			{			
				@global.msgBox_error(ex);
			}
		}
		#endregion

		#region nud_NumPoints

		private void nud_NumPoints_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
				checkSetModFlag();
				sliderItem sItem = @global.prevFile.getActiveSlider();
				if(checkPrevObj())
				{
					sItem.numPoints=(int)nud_NumPoints.Value;
					// For quantity-response questions the ticks are placed on the bar again after
					// the point count changes; other questions are only redrawn.
					if(@global.prevFile.activeQuestion.isQuantityResponse())
					{
						sItem.putTicksOnBar(true);
					}
					updatePreview();
				}
			}
			catch (System.Exception ex)
			{			
				@global.msgBox_error(ex);
			}
		}

		private void nud_NumPoints_Enter(object sender, System.EventArgs e)
		{
			try
			{
				pendingEventHandler=new EventHandler(nud_NumPoints_Leave);
				pendingSenderOb=sender;
			}
			catch (System.Exception ex)
			{			
				@global.msgBox_error(ex);
			}
		}

		/// <summary>
		/// Leaving the box applies the current value through the same path as ValueChanged, which
		/// marks the form modified again.
		/// </summary>
		private void nud_NumPoints_Leave(object sender, System.EventArgs e)
		{
			try
			{
				nud_NumPoints_ValueChanged(sender, e);
			}
			catch (System.Exception ex)
			{			
				@global.msgBox_error(ex);
			}
		}
		#endregion

		private void cmdSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				sliderItem sItem = @global.prevFile.getActiveSlider();
				// Saving needs either unsaved changes or a loaded slider, and also an active
				// slider whose isSet is true. Otherwise the user is told to create a slider first.
				if((_isUnsavedChanges || _wasSliderLoaded) && sItem!=null && sItem.isSet)
				{
					saveStyle();
				}
				else
				{
					@global.msgBox("You must first create a slider control, before saving it.",
						MessageBoxIcon.Exclamation);
				}
			}
			catch (System.Exception ex)
			{			
				@global.msgBox_error(ex);
			}
		}
	}
}
