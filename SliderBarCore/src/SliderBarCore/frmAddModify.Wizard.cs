/*
 * Drives the slider wizard form: it sets up the form for its launch mode, moves between tab pages,
 * mirrors a slider's settings into the controls and reloads images when file paths change. The
 * form starts in one of three modes: standalone, standalone opened from the main form, or
 * embedded. The mode decides the first page, which tabs Next and Back skip, and how Cancel
 * behaves. Changes go into the active slider of global.prevFile and are shown again through
 * updatePreview. The flags _dontModChangesFlag, dontUpdatePreview and _updateObj are raised around
 * changes made in code, so those changes do not count as user edits, do not refresh the preview
 * and do not write to the slider.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Globalization;

using System.Runtime;

namespace SliderBarCore
{
	public partial class frmAddModify : System.Windows.Forms.Form
	{
		/// <summary>
		/// Resets the layout, offset and code-label controls to zero or to their defaults and greys
		/// out the bar, button, tick and quantity groups. A new sliderItem is created only to read
		/// its default code-label box height and width.
		/// </summary>
		void initUI( )
		{
			nud_BarHoffset.Value = 0;
			enableBarControls( false );
			enableButtonControls( false );
			enableTickControls( false );
			nud_BarVoffset.Value = 0;
			nud_ButtonHoffset.Value = 0;
			nud_ButtonVoffset.Value = 0;
			nud_DecimalPlaces.Value=0;
			nud_CodeLabelTab.Value=sliderItem.DEFAULT_CODE_LABEL_TAB;
			nud_ScaleStartOffset.Value = 0;
			nud_ScaleEndOffset.Value = 0;
			this.spinBaseOffset.Value = 0;
			nud_MercuryBaseOffset.Value = 0;
			
			this.lblMercuryBaseOffset.Enabled = false;
			spinBaseOffset.Enabled = false;
			nud_MercuryBaseOffset.Enabled = false;

			this.CancelButton = this.cmdCancel;
			cmdBack.Enabled = false;
			cmbPositionCodeLabels.SelectedIndex = 0;
			enableQuantityControls( false );
			lblNumPoints.Enabled = false;
			nud_NumPoints.Enabled = false;
			
			global.setComboItem( cmbCodeBoxAlign, "Middle" );
			chkShowCodeLabels.Checked = false;
			sliderItem sItem = new sliderItem();
			this.nud_CodeLabelBoxHeight.Value = (decimal)sItem.codeLabelBoxHeight;
			this.nud_CodeLabelBoxWidth.Value = (decimal)sItem.codeLabelBoxWidth;
		}
		void test()
		{
			snapVariable qu = (snapVariable)global.survFile.qList.list[1];
			string str = qu.name;
			string str2 = qu.slider.isSet.ToString();
			string str3 = qu.slider.isSet.ToString();
		}
		void frmAddModify_Activated(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Runs the load steps in order: it hides the form, sets it up for the launch mode, creates
		/// the preview form and fills the preview file from the survey, then loads any edit or
		/// clone source. After that it places and shows the form and opens the preview. Any
		/// exception is passed to handleFormError, so a failure here shows a message box and the
		/// form still opens.
		/// </summary>
		void frmAddModify_Load(object sender, System.EventArgs e)
		{
			try
			{
			   Visible = false;
			   if( global.isStandAloneMode && _isFromMainForm )
			      initFromMainForm();
			   else if( global.isStandAloneMode )
			      initStandalone();
			   else
			   {
			      ShowIcon=false;
				  tab1.SelectedTab = tpLoadStyle;
				  cmdPreview.Enabled = false;
				  cmdBack.Enabled = false;
				  MinimizeBox = false;
				  if( global.isStyleMode() )
				  {
					  this.cmdCopyPointsToCodes.Visible = false;
				  }
			   }
			
			   // _updateObj must be true from here on so that checkPrevObj lets the text-changed
			   // handlers write to the active slider.
			   _updateObj = true;
			   _prevForm = new frmPreview( this );
			    global.prevFile.fillLines( ref global.survFile );
			    // Still set here, so the question loaded for editing or as the clone source
			    // keeps its own slider (previewFile.setActiveQuestion).
			    if( _isFromMainForm && global.action.isEditing() )
				    loadModItems();
			    else if( _isFromMainForm && global.action.isCloning() )
				    loadCloneItems();
			    global.fromMainForm = false;
			
			    this.Text = global.appSett.programName + " wizard";
			    // When the active slider already holds settings, the first preview waits for a
			    // short timer so that it opens after the form is shown.
			    if( !global.isStandAloneMode && global.prevFile.getActiveSlider()!= null && 
			        global.prevFile.getActiveSlider().isSet == true )
				   openPreviewUsingTimer();

			    // editRec keeps the wizard's size and position between openings; only the first
			    // opening works out a position, and later ones reuse the stored top, height and
			    // width.
			    if( !global.editRec.isSet )
			    {
				   // get the top of this form so it is centered vertically
				   int remainingHeight = ( ( Screen.PrimaryScreen.WorkingArea.Height ) 
												- (this.Height*2) );
				   if( remainingHeight > 0 )
				   {
					  int topOffset = remainingHeight / 2;
					  this.Top = this.Top - topOffset;
				   }
				   else
				     this.Top = 0;
				   global.editRec.top=this.Top;
				   global.editRec.left=this.Left;
				   global.editRec.height=this.Height;
				   global.editRec.width=this.Width;
				   global.editRec.isSet=true;
			   }
   			    else
			    {
				   this.Top = global.editRec.top;
			    }
   			    this.Height = global.editRec.height;
			    this.Width = global.editRec.width;
			    
			    this.Visible = true;
			     openPreview();
			    // Default stops, labels and range are set only after the form is visible and the
			    // preview is open, and the modification flag is raised around them so they are not
			    // counted as unsaved changes.
			    if( global.isStandAloneMode && !_isFromMainForm )
				    initStandalone2();
			}
			catch (Exception ex)
			{
				handleFormError(ex, "frmAddModify_Load");
			}
		}
		//container for stuff that has to be deferred
	    void initStandalone2()
		{
			// Setting these controls fires their change handlers; with the flag raised,
			// checkSetModFlag does not mark the wizard as having unsaved changes.
			_dontModChangesFlag = true;
			this.chkUseStops.Checked = true;
			this.chkShowCodeLabels.Checked = true;
			txtMin.Text = "1";
			txtMax.Text = DEFAULT_MAX_VALUE.ToString( System.Globalization.NumberFormatInfo.InvariantInfo );
			_dontModChangesFlag = false;
		}
		/// <summary>
		/// One-shot timer: tim_Tick stops and disposes it on the first tick, 100 ms later, and then
		/// refreshes and opens the preview.
		/// </summary>
		void openPreviewUsingTimer()
		{			
		   tim = new System.Windows.Forms.Timer();
		   tim.Interval = 100;
		   tim.Tick += new System.EventHandler(tim_Tick);
		   tim.Start();
		}
		/// <summary>
		/// Builds a new preview file holding a single select-type, single-response question named
		/// "Vn". global.slider is set to point at that question's own slider, so later edits to
		/// global.slider change the question being previewed. It then fills in five default point
		/// labels and loads the question's codes.
		/// </summary>
		void initStandalone()
		{
			_dontModChangesFlag = true;
			this.cmdCopyPointsToCodes.Visible = false;
			tab1.SelectedTab = tpLoadStyle;
			initSliderBrowser();
			cmdCancel.Text="Restart";
			ShowInTaskbar = true;
			ShowIcon = true;
			cmbPositionCodeLabels.SelectedIndex=0;
			cmbCodeBoxAlign.SelectedIndex=1;
			global.prevFile = new previewFile_Snap10();
			global.prevFile.activeQuestion = new snapVariable();
			global.prevFile.activeQuestion.vName="Vn";
			global.prevFile.activeQuestion.responseType = SnVarResponse.N_VR_SINGLE;
			global.prevFile.activeQuestion.inputType = snapVariable.inputType_enum.select;
			// global.slider and activeQuestion.slider are the same object after this line;
			// loadDefaultPoints relies on it to fill the question's points.
			global.slider=global.prevFile.activeQuestion.slider;
			global.slider.currVariable = global.prevFile.activeQuestion;		
			
			loadDefaultPoints();   
			this.loadVarCodes( global.prevFile.activeQuestion );
			global.slider.vName = global.prevFile.activeQuestion.vName;
			cmdBack.Enabled = false;
			_dontModChangesFlag = false;
		}
		
		/// <summary>
		/// Opened from frmMain: the survey's preview file and questions stay; the Question page
		/// comes first and the template page gets the style browser.
		/// </summary>
		void initFromMainForm()
		{
			_dontModChangesFlag = true;
			this.cmdCopyPointsToCodes.Visible = false;
			tab1.SelectedTab = tpQuestion;
			initSliderBrowser();
			cmbPositionCodeLabels.SelectedIndex=0;
			cmbCodeBoxAlign.SelectedIndex=1;
			cmdBack.Enabled = false;
			_dontModChangesFlag = false;
		}

		 /// <summary>
		 /// Appends the five labels in scale order; it does not clear existing point codes, so each
		 /// call adds five more.
		 /// </summary>
		 void loadDefaultPoints()
		{
			global.slider.pointCodes.Add( new styleCode( "Very poor" ) );
			global.slider.pointCodes.Add( new styleCode( "Poor" ) );
			global.slider.pointCodes.Add( new styleCode( "OK" ) );
			global.slider.pointCodes.Add( new styleCode( "Good" ) );
			global.slider.pointCodes.Add( new styleCode( "Very good" ) );
		}
		
		void tim_Tick(object sender, EventArgs e)
		{
		   tim.Stop();
		   tim.Dispose();
		   updatePreview();
		   openPreview();
		}
		/// <summary>
		/// A slider whose minimum equals its maximum, or a null slider, counts as having no
		/// quantity range. Then the controls show 1 to DEFAULT_MAX_VALUE with DEFAULT_MAX_VALUE
		/// points. For example, min 0 and max 10 are shown as they are, together with the slider's
		/// own numPoints.
		/// </summary>
		void setQuantityControls( sliderItem sItem )
		{
		   bool quants = false;
		   if( sItem != null && sItem.minValue != sItem.maxValue )
		   {
			  txtMin.Text = sItem.minValue.ToString( System.Globalization.NumberFormatInfo.InvariantInfo );
			  txtMax.Text = sItem.maxValue.ToString( System.Globalization.NumberFormatInfo.InvariantInfo ) ;
			  this.nud_NumPoints.Value = sItem.numPoints;
			  quants = true;
		   }
		
		   if( !quants )
		   {
			  txtMin.Text = ( 1 ).ToString( System.Globalization.NumberFormatInfo.InvariantInfo );
			  txtMax.Text = DEFAULT_MAX_VALUE.ToString( System.Globalization.NumberFormatInfo.InvariantInfo );
			  int defaultNumPoints = DEFAULT_MAX_VALUE;
			  nud_NumPoints.Value = defaultNumPoints;
		   }
		}
		/// <summary>
		/// Switches the min/max controls and relabels the label checkboxes: "response box" in
		/// quantity mode, "code labels/images" otherwise.
		/// </summary>
		void enableQuantityControls( bool enable )
		{
		   lblMin.Enabled=enable;
		   txtMin.Enabled=enable;
		   lblMax.Enabled=enable;
		   txtMax.Enabled=enable;
		   if( enable )
		   {
		      this.chkShowCodeLabels.Text = "Show response box";
			  this.chkShowCodeLabels2.Text = "Show response box";
		   }
		   else
		   {
			 this.chkShowCodeLabels.Text = "Show code labels/images";
			 this.chkShowCodeLabels2.Text = "Show code labels/images";
		   }
		   // The number of points is editable only for a quantity question that uses stops. In
		   // that case the code-label box size is not used, so it is set to 0 and greyed out.
		   if( global.prevFile != null &&
				global.prevFile.getActiveSlider() != null && 
			    global.prevFile.activeQuestion != null &&
			    global.prevFile.activeQuestion.isQuantityResponse() &&
			    global.prevFile.getActiveSlider().useStops && enable  != false 
		       )
		   {
			    lblNumPoints.Enabled = enable;
			    nud_NumPoints.Enabled = enable;
				this.lblCodeLabelBoxHeight.Enabled = false;
				this.lblCodeLabelBoxWidth.Enabled = false;
				this.nud_CodeLabelBoxHeight.Enabled = false;
				this.nud_CodeLabelBoxHeight.Value = 0;
				this.nud_CodeLabelBoxWidth.Value = 0;
				this.nud_CodeLabelBoxWidth.Enabled = false;
			  
		   }
		   else if( enable == false )
		   {
			   lblNumPoints.Enabled = enable;
			   nud_NumPoints.Enabled = enable;
			   this.lblCodeLabelBoxHeight.Enabled = true;
			   this.lblCodeLabelBoxWidth.Enabled = true;
			   this.nud_CodeLabelBoxHeight.Enabled = true;
			   this.nud_CodeLabelBoxWidth.Enabled = true;
		   }
		   this.lblDecimalPlaces.Enabled = enable;
		   this.nud_DecimalPlaces.Enabled = enable;
		   
		   this.lblCodeValues.Enabled = enable;
		}
		/// <summary>
		/// Copies a slider's settings into the controls, working on a shallow copy.
		/// dontUpdatePreview stays raised until the end, so the change handlers that fire as each
		/// control is set do not refresh the preview. A few settings (direction, reverse, stops,
		/// default button position, colourised button) are also written straight to the active
		/// question's slider, and not only to the controls.
		/// </summary>
		void loadSliderProperties( sliderItem s )
		{
			this.dontUpdatePreview = true;
			sliderItem sItem = s.getShallowCopy();
			if( sItem.barImage != null )
				enableBarControls( true );
			if( sItem.buttonImage != null )
			    enableButtonControls( true );
   			if( sItem.tickImage != null )
				enableTickControls( true );
				
			nud_BarHeight.Value = sItem.barHeight;
			colorButton_Bar.CenterColor = sItem.barColour;
			nud_BarWidth.Value = sItem.barWidth;
			this.colorButton_Button.CenterColor = sItem.buttonColour;
			bool colourisedImage;
			// A non-empty button colour is applied again to the copy, and the resulting colourised
			// button is handed to the active slider so the preview shows the coloured image.
			if( sItem.buttonColour.IsEmpty == false )
			{
				colourisedImage=false;
				sItem.setButtonColour( sItem.buttonColour, false, ref colourisedImage );
				global.prevFile.activeQuestion.slider.colourisedButton = sItem.colourisedButton ;
			}
			nud_ButtonHeight.Value = sItem.buttonHeight;
			nud_ButtonWidth.Value = sItem.buttonWidth;
			nud_CodeLabelTab.Value = sItem.codeLabelTabPercent;
			
			if( sItem.isThermStyle)
			   optStretch.Checked = true;
			else
			   optMove.Checked = true;
			nud_BarHoffset.Value = sItem.barLeft;
			nud_BarVoffset.Value = sItem.barTop;
			nud_ButtonHoffset.Value = sItem.buttonLeft;
			nud_ButtonVoffset.Value = sItem.buttonTop;
			chkUseStops.Checked = sItem.useStops;
			chkShowCodeLabels.Checked = sItem.showCodeLabels;
			enableCodeLabelsCtrls( chkShowCodeLabels.Checked );
			
			txtMax.Text = sItem.maxValue.ToString( System.Globalization.NumberFormatInfo.InvariantInfo );
			txtMin.Text = sItem.minValue.ToString( System.Globalization.NumberFormatInfo.InvariantInfo );
			nud_DecimalPlaces.Value = sItem.decimalPlaces;

			global.setComboItem( cmbPositionCodeLabels, sItem.codeLabelPosition);
			global.setComboItem( cmbCodeDirection, sItem.codeDirection ) ;
			nud_ScaleStartOffset.Value = sItem.scaleOffsetStart_UI ;
			nud_ScaleEndOffset.Value = sItem.scaleOffsetEnd_UI ;
			global.setComboItem( this.cmbCodeBoxAlign, sItem.codeLabelBoxAlign );	
			 
			global.prevFile.activeQuestion.slider.codeDirection = sItem.codeDirection ;
			global.prevFile.activeQuestion.slider.codeDirectionReverse = sItem.codeDirectionReverse;
			global.prevFile.activeQuestion.slider.useStops = sItem.useStops ;
			
			global.prevFile.activeQuestion.slider.defaultButtonPos = sItem.defaultButtonPos ;
			this.txtBarAltText.Text = sItem.barAltText;
			this.txtButtonAltText.Text = sItem.buttonAltText;
			this.nud_CodeLabelBoxHeight.Value = (decimal)sItem.codeLabelBoxHeight;
			this.nud_CodeLabelBoxWidth.Value = (decimal)sItem.codeLabelBoxWidth;
			int mercVal=sItem.mercuryBaseOffset;
			// The mercury base offset is stored with the opposite sign for vertical sliders, so
			// that the control shows the same sign in both orientations; for example, a stored -5
			// on a vertical slider shows as 5.
			if( sItem.isVertical() )
				mercVal = mercVal*-1;
			this.nud_MercuryBaseOffset.Value = mercVal;

			chkExcludeEndTicks.Checked = sItem.excludeEndTicks;
			nud_TicksStart.Value = sItem.tickStartPosition;
			nud_TicksEnd.Value = sItem.tickEndPosition;
			nud_numTicks.Value = sItem.numTicksOnBar;
			this.nud_TicksPerpendPosition.Value = sItem.tickPerpendOffset;
			
			dontUpdatePreview = false;
		}
		/// <summary>
		/// Only the first selected question is used as the clone source, and nothing happens when
		/// no question is selected.
		/// </summary>
		void loadCloneItems()
		{
			if( global.selectedQNames.Count > 0 )
			{
				_dontModChangesFlag = true;
				snapVariable qu = global.survFile.qList.getQuestion(  global.selectedQNames[0] );
				global.prevFile.setActiveQuestion( global.selectedQNames[0] );
				loadSliderProperties( qu.slider);
				_dontModChangesFlag = false;
			}
		}
		
		/// <summary>
		/// In standalone mode with a selection, it selects the chosen questions in lstQus, keeps
		/// their original names in _modOrigNames and loads the first one's slider. Embedded, it
		/// loads global.slider. Standalone with no selection loads nothing.
		/// </summary>
		void loadModItems()
		{
			_dontModChangesFlag = true;
			if( global.selectedQNames.Count > 0 &&
			   global.isStandAloneMode )
			{
				surveyLine line = global.survFile.getLine( global.selectedQNames[0] );
				// _updateObj is off while the list selection changes so that checkPrevObj returns
				// false and no handler writes to the slider in the middle of the load.
				_updateObj = false;
				global.selectCurItems( ref this.lstQus );
				_modOrigNames = new string[global.selectedQNames.Count];
				global.selectedQNames.CopyTo( _modOrigNames, 0 );
				_updateObj = true;
				// Called by hand after _updateObj is turned back on, so the question object is
				// refreshed exactly once for the final selection.
				lstQus_SelectedIndexChanged( new object(), new EventArgs() ); //update question object
				
				loadSliderProperties( line.qu.slider ) ;
				updatePreview(); 
			 }
			 else if( !global.isStandAloneMode)
			 {
				 loadSliderProperties( global.slider );
				 updatePreview( ); 
			 }
			 _dontModChangesFlag = false;
			 _updateObj = true;
		}
		/// <summary>
		/// For a single-response question the scale runs from 1 to the number of codes, with one
		/// point per code; for example, 5 codes give min 1, max 5 and 5 points.
		/// </summary>
		void setSingleControls( snapVariable qu )
		{
			 txtMin.Text = "1" ;
			 txtMax.Text = qu.getNumCodes().ToString();
			 nud_NumPoints.Value = qu.getNumCodes();
			 // Stops are forced on only when not cloning, so a cloned slider keeps the setting it
			 // was loaded with.
			 if( !global.action.isCloning() )
			    chkUseStops.Checked = true;
			nud_CodeLabelBoxHeight.Value = (decimal)qu.slider.codeLabelBoxHeight;
			nud_CodeLabelBoxWidth.Value = (decimal)qu.slider.codeLabelBoxWidth;
		}
		void cmdBack_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Back does nothing on the Question page. Embedded, for a question that is not
				// single-response and outside style mode, it moves two tabs back from the
				// bar-image page, matching the tab that cmdNext_Click skips going forward.
				if( tab1.SelectedTab != tpQuestion )
				{
				   if( !global.isStandAloneMode && 
				       tab1.SelectedTab == tpBarImage &&
				       (global.prevFile.activeQuestion.isSingleResponse() == false) &&
				       ( !global.isStyleMode() )  )
					  tab1.SelectedIndex -= 2;
				   else
				      tab1.SelectedIndex -= 1;
				}
			 }
			 catch (Exception ex)
			 {
				handleFormError(ex, "cmdBack_Click");
			 }
		}
		
		/// <summary>
		/// The two scale-offset controls swap screen positions and tab indices according to
		/// orientation, so the tab order follows what is on screen. A vertical thermometer-style
		/// slider puts the start offset in the lower slot, and every other slider puts it in the
		/// upper slot. Without an active slider nothing moves.
		/// </summary>
		void setOffsetControlPoses()
		{
			int listMaxTop=0;
			int listMinTop=0;
			int listMaxTabInd = 0;//need to switch these as well as tops
			int listMinTabInd = 0;
			
			if( nud_ScaleStartOffset.Top < nud_ScaleEndOffset.Top )
			{
				listMaxTop = nud_ScaleStartOffset.Top;
				listMinTop = nud_ScaleEndOffset.Top;
				listMaxTabInd = nud_ScaleStartOffset.TabIndex;
				listMinTabInd = nud_ScaleEndOffset.TabIndex;
			}
			else
			{
				listMaxTop = nud_ScaleEndOffset.Top;
				listMinTop = nud_ScaleStartOffset.Top;
				listMaxTabInd = nud_ScaleEndOffset.TabIndex;
				listMinTabInd = nud_ScaleStartOffset.TabIndex;
			}
			sliderItem sItem = global.prevFile.getActiveSlider();
			if( sItem != null)
			{
			  if( sItem.isVertical() &&
			      sItem.isThermStyle == true )
			  {  
				 this.nud_ScaleStartOffset.Top = listMinTop;
				 this.nud_ScaleEndOffset.Top = listMaxTop;
			
				 this.nud_ScaleStartOffset.TabIndex = listMinTabInd ;
				 this.nud_ScaleEndOffset.TabIndex = listMaxTabInd;
			  }
			  else
			  {
				  this.nud_ScaleStartOffset.Top = listMaxTop;
				  this.nud_ScaleEndOffset.Top = listMinTop;
			
				  this.nud_ScaleStartOffset.TabIndex = listMaxTabInd ;
				  this.nud_ScaleEndOffset.TabIndex = listMinTabInd;
			  }
			}
		}
		/// <summary>
		/// Rebuilds the orientation-dependent labels, enables and combo lists, then selects the
		/// slider's saved direction and default button position again. The combos are cleared
		/// first, which loses their selections, so the values are read from the slider before the
		/// lists are refilled.
		/// </summary>
		void setHorizVertCtrls()
		{
			cmbDefaultButtonPos.Items.Clear();
			cmbCodeDirection.Items.Clear();
			setOffsetControlPoses();
			if( global.prevFile!=null &&
			    global.prevFile.activeQuestion != null &&
			    global.prevFile.activeQuestion.slider != null )
			{
			  sliderItem sItem = global.prevFile.activeQuestion.slider;
			  string dir = sItem.codeDirection;
			  bool dirReverse = sItem.codeDirectionReverse;
			  string btn = sItem.defaultButtonPos;
			  if( sItem.isVertical() )
			  {
				this.lblScaleStartOffset.Text = "Top offset";
				this.lblScaleEndOffset.Text = "Bottom offset";
				this.lblTicksStart.Text = "Top offset";
				this.lblTicksEnd.Text = "Bottom offset";
				this.lblTicksPerpendPosition.Text = "Horizontal position";
				
				this.lblButtonVoffset.Enabled=false;
				this.nud_ButtonVoffset.Enabled=false;
				if( sItem.buttonImage != null )
				{
				  this.lblButtonHoffset.Enabled=true;
				  this.nud_ButtonHoffset.Enabled=true;
				}

				cmbDefaultButtonPos.Items.Add("Top");
				cmbDefaultButtonPos.Items.Add("Middle");
				cmbDefaultButtonPos.Items.Add("Bottom");
				if( sItem.buttonImage != null )
				{
					this.lblButtonWidth.Enabled=true;
					this.nud_ButtonWidth.Enabled=true;
				}
				if( sItem.isThermStyle )
				{
				   this.lblButtonHeight.Enabled=false;
				   this.nud_ButtonHeight.Enabled=false;
				}
				cmbCodeDirection.Items.Add("Bottom-to-top") ;
				cmbCodeDirection.Items.Add("Top-to-bottom") ;
				cmbCodeDirection.SelectedIndex = 0;
				global.setComboItem( cmbCodeDirection, dir );
				
				if( dir != null )
				  global.setComboItem( cmbCodeDirection , dir );
			 }
			 else
			 {
				this.lblTicksStart.Text = "Left offset";
				this.lblTicksEnd.Text = "Right offset";
				this.lblScaleStartOffset.Text = "Left offset";
				this.lblScaleEndOffset.Text = "Right offset";
				this.lblTicksPerpendPosition.Text = "Vertical position";
				if( sItem.buttonImage != null )
				{
				  this.lblButtonVoffset.Enabled=true;
				  this.nud_ButtonVoffset.Enabled=true;
				}
				this.lblButtonHoffset.Enabled=false;
				this.nud_ButtonHoffset.Enabled=false;

				cmbDefaultButtonPos.Items.Add("Left");
				cmbDefaultButtonPos.Items.Add("Middle");
				cmbDefaultButtonPos.Items.Add("Right");
				if( sItem.buttonImage != null )
				{
					this.lblButtonHeight.Enabled=true;
					this.nud_ButtonHeight.Enabled=true;
					this.lblButtonHeight.Enabled=true;
				}
				if( sItem.isThermStyle )
				{
				   this.lblButtonWidth.Enabled=false;
				   this.nud_ButtonWidth.Enabled=false;
				}
				
				cmbCodeDirection.Items.Add("Left-to-right") ;
				cmbCodeDirection.Items.Add("Right-to-left") ;
				cmbCodeDirection.SelectedIndex = 0;
				global.setComboItem( cmbCodeDirection, dir );
			}
			global.setComboItem( cmbDefaultButtonPos, "Middle" ); //default
			if( global.prevFile.activeQuestion.isSingleResponse() ||
				global.prevFile.activeQuestion.isQuantityResponse() ||
				global.isStyleMode() )
			{
				// For a thermometer style both "Bottom" and "Left" are tried, because the list
				// filled above holds only one of the two, depending on orientation.
				if( global.prevFile.getActiveSlider().isThermStyle )
				{
					global.setComboItem( cmbDefaultButtonPos, "Bottom" );  
					global.setComboItem( cmbDefaultButtonPos, "Left" );  
				}
				else
				{
					global.setComboItem( cmbDefaultButtonPos, "Middle" );
				}
				
				// A saved default button position takes priority over the defaults chosen just
				// above.
				if( btn != null )
					global.setComboItem( cmbDefaultButtonPos , btn ) ;
			}
		   }
			// Cleared even when no slider was present, so cmdNext_Click will not call this again
			// until a bar change sets the flag.
			_needToSetHorizVertCtrls = false;
		}
		/// <summary>
		/// Returns "loaded" only when a slider was loaded and has not been edited since; anything
		/// else counts as "created".
		/// </summary>
		string getVerbStr()
		{
			string verbStr=null;
			if( _wasSliderLoaded && !_isUnsavedChanges )
				    verbStr = "loaded";
			else
			    verbStr = "created";
			return verbStr;
		}
		/// <summary>
		/// Builds the summary shown on the finish page. The text is plural when the preview file
		/// holds more than one question, and the template line appears only when the template path
		/// points to an existing file.
		/// </summary>
		void setFinishText()
		{

			string str=null;
			int count = global.prevFile.qList.list.Count;
			string verbStr = getVerbStr();
			if( count > 1)
			   str = "You have "+ verbStr + " " + count + 
			            " slider controls with the following specification:";
			else
			   str = "You have "+ verbStr + " the following slider control:";
			str +=  "\n\n";
			sliderItem s = global.prevFile.activeQuestion.slider;
			if( txtLoadStyle.Text != null && global.survFile.checkFileExists( txtLoadStyle.Text  ) )
			{
			  string stylename = global.survFile.getFileName( txtLoadStyle.Text  );
			  str += "- Template name: " + stylename + "\n";
			}

			if( s.isVertical() )
				str += "- Vertical slider\n";
			else
				str += "- Horizontal slider\n";
			
			if( s.useStops  )
				str += "- Slider \"jumps\" between a fixed number of points on the scale\n";
			else
				str +=  "- Slider moves smoothly on a continuous scale\n";

			if( s.isThermStyle  )
				str +=  "- Slider stretches along bar\n";
			else
				str += "- Slider moves along bar\n";

			if( s.showCodeLabels  )
				str +=  "- Point labels / response box is displayed.";
			else
				str +=  "- Point labels / response box is not displayed";

           lblSummary.Text = str;
		}
		/// <summary>
		/// Back is enabled only from the third tab onward, and Next on every tab but the last.
		/// Finish is enabled together with Next but is not disabled here on the last tab.
		/// </summary>
		void setEnableWizardButtons()
		{
			if( tab1.SelectedIndex > 1 )
			   cmdBack.Enabled = true;
			else
			   cmdBack.Enabled = false;

			if( tab1.SelectedIndex < (tab1.TabCount - 1) )
			{
				cmdNext.Enabled = true;
				cmdFinish.Enabled = true;
			}
			else
			   cmdNext.Enabled = false;
		}
		void cmdNext_Click(object sender, System.EventArgs e)
		{
			try
			{
			   _dontModChangesFlag = true;
			   // The move happens only if the current page validates. For a question that is not
			   // single-response, embedded and outside style mode, one tab after the template page
			   // is skipped.
			   if( validateInput( this.tab1.SelectedIndex ) )
			   {
				  if( !global.isStandAloneMode && 
				       tab1.SelectedTab == tpLoadStyle &&
				       (global.prevFile.activeQuestion.isSingleResponse() == false) && 
				       ( ! global.isStyleMode() )  )
					  tab1.SelectedIndex += 2;
				  else
				      tab1.SelectedIndex += 1;
				  
				   
				 // The orientation controls are rebuilt only on reaching the ticks page, and only
				 // after a bar change has set _needToSetHorizVertCtrls.
				 if( tab1.SelectedTab == tpTicks && _needToSetHorizVertCtrls == true )
				 {
					_dontModChangesFlag = true; //combo box items get cleared while the form is manipulated, so changes made here are not user changes
					setHorizVertCtrls();
					_dontModChangesFlag = false;
				 }
				
				 if( tab1.SelectedTab == tpFinish )
				 {
					 setFinishText();
				 }
			   }
				_dontModChangesFlag = false;
			}
			catch (Exception ex)
			{
				handleFormError(ex, "cmdNext_Click");
			}
		}
		/// <summary>
		/// Returns true only for Yes; closing the box counts as No.
		/// </summary>
		bool confirmYesNo( string messageBoxText )
		{
			DialogResult result;
			result = MessageBox.Show(messageBoxText, global.appSett.programName, 
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

			if (result == System.Windows.Forms.DialogResult.Yes)
				return true;
			return false;
		}
		/// <summary>
		/// Returns true only for OK; closing the box counts as Cancel.
		/// </summary>
		bool confirmOkCancel( string messageBoxText )
		{
			DialogResult result;
			result = MessageBox.Show(messageBoxText, global.appSett.programName, 
				MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

			if (result == System.Windows.Forms.DialogResult.OK)
				return true;
			return false;
		
		}
		/// <summary>
		/// Puts a standalone wizard back to a fresh default slider on the template page and clears
		/// the unsaved, preview and loaded flags. initStandalone replaces global.prevFile, so
		/// fillLines and updatePreview work on the new file.
		/// </summary>
		void restart()
		{
			global.prevFile.getActiveSlider();
		    sliderItem newItem = new sliderItem();
		     
	
			global.prevFile.activeQuestion = new snapVariable();
			initStandalone();
			tab1.SelectedTab = tpLoadStyle;
   			global.prevFile.fillLines( ref global.survFile );
			this.updatePreview();
			initStandalone2();
			_isUnsavedChanges = false;
			_isNewChangeForPreview = false;
			_wasSliderLoaded = false;
		}
		void cmdCancel_Click(object sender, EventArgs e)
		{
			try
			{
				
				// Embedded, or opened from the main form, Cancel closes the form; the standalone
				// wizard starts over instead.
				if( global.isStandAloneMode==false || _isFromMainForm ) 
				   this.Close();
				else
				{
					bool cont = false;
					if( this._isUnsavedChanges )
					{
						// Confirmation is asked only when there are unsaved changes; restart runs
						// when there are none or when msgBox_YesNo returns true.
						cont = !global.msgBox_YesNo("Any unsaved settings will be lost.\nAre you sure you would like to continue?");
					}
					if( cont == false )
					   restart();
				}
			}
			catch (Exception ex)
			{
				handleFormError(ex, "cmdCancel_Click");
			}
		}

		/// <summary>
		/// Returns the chosen path, or null when the dialog is cancelled. The thumbnail view of
		/// _extender is switched on only for this dialog and turned off again after it closes,
		/// whatever the result.
		/// </summary>
		string getOpenFilePath( string filterStr, string initialDir, string initialFileName, bool isThumbNailView )
		{
			string str = null;
			if( isThumbNailView )
			{
			   
			   _extender.DialogViewType = FileDialogExtender.DialogViewTypes.Thumbnails;
			   _extender.Enabled = true;

			}
			
			
            OpenFileDialog dlg=new OpenFileDialog();
			dlg.ShowReadOnly=false;
			dlg.Filter = filterStr;
			if( initialDir != null )
			{
			   dlg.InitialDirectory = initialDir;
		    }  

			dlg.FileName = initialFileName;
			if( dlg.ShowDialog()==DialogResult.OK )
			{				
				str = dlg.FileName;
			}
			_extender.Enabled=false;
			return str;
		}
		/// <summary>
		/// Returns the chosen path, or null when the dialog is cancelled.
		/// </summary>
		string getSaveAsFilePath( string filterStr, string initialDir, string initialFileName )
		{
            SaveFileDialog dlg=new SaveFileDialog();
			dlg.Filter = filterStr;
			if( initialDir != null )
			{
			   dlg.InitialDirectory = initialDir;
		    }  

			dlg.FileName = initialFileName;
			if( dlg.ShowDialog()==DialogResult.OK )
			{				
				return dlg.FileName;
			}
			return null;
		}

		/// <summary>
		/// Logs the exception only in debug mode. If writing the log throws, the message says the
		/// log could not be updated and adds the reason in debug mode. The log file path is added
		/// only when debug mode is on and logging did not fail.
		/// </summary>
		void handleFormError( Exception e, string procName )
		{
			bool logError=true;
			string msgstr = procName + ": " + e.Message ;
			try{
			if( global.appSett.debug_mode )
				global.errHandler.logError( e );
			}
			catch( Exception errExc ) //could not update log file for some reason - lack of privileges
			{
			    msgstr += "\nCould not update error log file";
			    if( global.appSett.debug_mode )
					msgstr += ":\n" + errExc.Message ;
			    msgstr += ".";
				logError = false;
			}
		    if( logError == true )
			{
			   if( global.appSett.debug_mode )
				  msgstr += "\n\nSee log file for details:\n" + global.appSett.error_log_filePath;
			}
			msgBox( msgstr, MSGBOX_WARNING );
		}
		protected override void WndProc(ref Message m) 
		{
			// Every window message is also passed to _extender after the base handling, which the
			// thumbnail file dialog depends on.
			base.WndProc( ref m );
			this._extender.WndProc( ref m); 
		}

		/// <summary>
		/// The dialog starts in the folder of the current bar path, or in the last bar folder used
		/// when the box is empty; a chosen file's folder is stored as the new default.
		/// </summary>
		void cmdBar_Click(object sender, System.EventArgs e)
		{
			try
			{
				string filePath = this.txtBar.Text ;
				string fileName=null;
				string initialDir = global.appSett.barFolderPath;
				if( filePath != null && filePath.Length > 0 )
				{
				  fileName = fUtils.getFileName( filePath );
				  initialDir = fUtils.getDirOnly( filePath, false, false ) ;
				}
				filePath = getOpenFilePath( "Image files | *.jpg; *.jpeg; *.gif; *.png; *.bmp" , initialDir, fileName, true );
				
				if( filePath != null && filePath != String.Empty )
				{
				   // Clearing the box first means choosing the same file again still raises
				   // TextChanged with the full path, so the bar is read again.
				   txtBar.Text = null;
				   txtBar.Text = filePath;
				   global.appSett.barFolderPath = fUtils.getDirOnly( filePath, false, false );  
				}
			}
			catch (Exception ex)
			{
				handleFormError(ex, "cmdBar_Click");
			}
		}

		/// <summary>
		/// Works like cmdBar_Click, but for the button image and its own remembered folder.
		/// </summary>
		void cmdButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				string filePath = this.txtButton.Text ;
				string initialDir = global.appSett.buttonFolderPath; //default for the setting
				string fileName=null;
				if( filePath != null && filePath.Length > 0 )
				{
				  fileName = fUtils.getFileName( filePath );
				  initialDir = fUtils.getDirOnly( filePath, false, false );
				}
				filePath = getOpenFilePath( "Image files | *.jpg; *.jpeg; *.gif; *.png; *.bmp", initialDir, fileName, true );
				if( filePath != null && filePath != String.Empty )
				{
				   this.txtButton.Text = null;
				   txtButton.Text = filePath;
				   global.appSett.buttonFolderPath = fUtils.getDirOnly( filePath, false, false );  
				 }
			}
			catch (Exception ex)
			{
				handleFormError(ex, "cmdButton_Click");
			}

		}
		
		/// <summary>
		/// Does nothing while dontUpdatePreview is raised. Otherwise it updates the slider's set
		/// state, enables Finish when the slider is ready, and writes the new HTML to the preview
		/// form only when that form is visible. In standalone mode a slider that is not ready
		/// leaves Finish as it was.
		/// </summary>
		internal void updatePreview()
		{
			if (!dontUpdatePreview)
			{
			  sliderItem sItem = global.prevFile.getActiveSlider();
			  if( sItem != null )
	          {
				  sItem.setIsSet();
			  }
				 if( sItem != null && sItem.getIsReady() )
					this.cmdFinish.Enabled = true;
				 else if( ! global.isStandAloneMode  )
					this.cmdFinish.Enabled = false;
			string tempStr = global.prevFile.getHTML( false );
			if( _prevForm != null && _prevForm.Visible==true)
		    {
			   _prevForm.setEnableOriginalButton();
			   _prevForm.writeHtml( tempStr );
			}
			openPreview();
			   
			}
		}
		/// <summary>
		/// Only changes made while _dontModChangesFlag is down count as unsaved user edits.
		/// </summary>
		void checkSetModFlag()
		{
			if( _dontModChangesFlag == false)
			   _isUnsavedChanges = true;
		}
		/// <summary>
		/// The bar-size controls are greyed out first and enabled again only after a bar with a
		/// height above zero loads. Any bar change marks the orientation controls for a rebuild.
		/// </summary>
		void txtBar_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				checkSetModFlag();
				_needToSetHorizVertCtrls = true;
				enableBarControls( false );
				if( fUtils.isValidFileName( txtBar.Text ) ) //null or empty length==0 file name is valid. just means that no bar will be shown
				{
				   if( fUtils.checkFileExists( txtBar.Text ) && checkPrevObj()
				       && !dontUpdatePreview)
				   {
						  global.prevFile.getActiveSlider().setBarBitmapFromPath( txtBar.Text, true );
						 nud_BarWidth.Value = global.prevFile.getActiveSlider().barWidth ;
						 nud_BarHeight.Value = global.prevFile.getActiveSlider().barHeight;
						 if( nud_BarHeight.Value > 0 )
						    enableBarControls( true );
						 this.setHorizVertCtrls(); //to put the default button in the middle etc.
						 updatePreview();
				   }
				}
				else
				{
					// A name that is not valid clears the bar path and sets its size to zero, so
					// the preview shows no bar.
					if( checkPrevObj() )
					{
						global.prevFile.getActiveSlider().barImagePath = null;
						 global.prevFile.getActiveSlider().barHeight=0;
						  global.prevFile.getActiveSlider().barWidth=0;
						global.prevFile.getActiveSlider().setIsSet();
						updatePreview();
					}
				}
			}
			catch (Exception ex)
			{
				handleFormError(ex, "txtBar_TextChanged");
			}

		}
		/// <summary>
		/// True only when there is an active slider to write to and _updateObj has not been lowered
		/// during a load.
		/// </summary>
		bool checkPrevObj()
		{
			if( global.prevFile != null &&    global.prevFile.getActiveSlider() != null && this._updateObj == true )
			  return true;
			return false;
		}
		/// <summary>
		/// Loads the button image into picBox1 and sets the size controls to the image's size. Once
		/// the active slider can be written to, it places the button against the bar, stores the
		/// image on the slider, colours it again if a colour is chosen, and refreshes the preview.
		/// </summary>
		void txtButton_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				enableButtonControls( false );
				checkSetModFlag();
				if( fUtils.isValidFileName( txtButton.Text ) ) 
				{
				 if( fUtils.checkFileExists(txtButton.Text) ) 
				 {
					// Backslashes are turned into the platform's directory separator so that
					// stored Windows-style paths also open where the separator differs.
					System.Drawing.Bitmap bmp = new System.Drawing.Bitmap( txtButton.Text.Replace( '\\', System.IO.Path.DirectorySeparatorChar ) );
					picBox1.Image = bmp;
					// The maximum is raised first because NumericUpDown throws when Value is set
					// above Maximum.
					if( picBox1.Image.Width > nud_ButtonWidth.Maximum )
					{
					   nud_ButtonWidth.Maximum = picBox1.Image.Width;
					}
					if( picBox1.Image.Height > nud_ButtonHeight.Maximum )
					{
					   nud_ButtonHeight.Maximum = picBox1.Image.Height;
					}
					nud_ButtonWidth.Value = picBox1.Image.Width;
					nud_ButtonHeight.Value = picBox1.Image.Height;

					 if( checkPrevObj() )
					 {
						 sliderItem sItem = global.prevFile.getActiveSlider();
						 if( !sItem.isVertical() )
						 {
							 nud_BarVoffset.Value = picBox1.Image.Height;
							 // For example, a bar 20 high and a button 10 high give 20 - 10 - (10
							 // - 4) = 4.
							 sItem.buttonTop = sItem.barHeight - picBox1.Image.Height - (picBox1.Image.Height - 4);
							 nud_ButtonVoffset.Value = sItem.buttonTop;
						 }
						 else
						 {
							 // This comes to the bar width; for example, a bar 8 wide gives a
							 // button left of 8 for any image width.
							 sItem.buttonLeft = sItem.barWidth - picBox1.Image.Width + ( picBox1.Image.Width);
							 nud_ButtonHoffset.Value = sItem.buttonLeft;
						 }
						 sItem.setButtonBitmapFromPath( txtButton.Text );
						 if( sItem.buttonImage != null )
							enableButtonControls( true );
						 bool colourisedImage;
						 if( ! this.colorButton_Button.CenterColor.IsEmpty )
						 {
						   //color button not empty, so want to make sure that the button is colourised
						   colourisedImage=false;
						   sItem.setButtonColour( this.colorButton_Button.CenterColor, false, ref colourisedImage );
						 }
						 updatePreview();
					 }
				 }
				}
				else 
				{
					// A name that is not valid clears the button path and sets its size to zero
					// before refreshing the preview.
					if( checkPrevObj( ) )
					{
						global.prevFile.getActiveSlider().buttonImagePath = null;
						global.prevFile.getActiveSlider().buttonHeight=0;
						global.prevFile.getActiveSlider().buttonWidth=0;
						updatePreview();
					}
				}
			}
			catch (Exception ex)
			{
				handleFormError(ex, "txtButton_TextChanged");
			}
		}
	}
}
