/*
 * Builds and fills the slider editing form when a question and a saved slider style are loaded,
 * and lets the user pull a style's pictures out to a folder. Loading runs from
 * loadSlider(varIndex, styleIndex), which sets up the style browser and a fresh preview file. It
 * then calls loadSlider(styleIndex), which clones the chosen style and passes it to
 * loadSlider(sItem). That method copies the question's code count and range into the numeric
 * controls. It then calls loadVarCodes, which rebuilds the per-point table through initPointsTable
 * and then fills it. The methods share state through the global object (prevFile, slider, sliders)
 * and through the form's per-point control lists, which resetTableControls reallocates before each
 * rebuild.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Globalization;




namespace SliderBarCore
{
    public partial class frmAddModify : Form
    {
        #region PART A MOUSE WHEEL FUNCTIONS


        private void tableCodes_MouseWheel(object sender, MouseEventArgs e)
        {
            
        }
        #endregion



        #region PART B LOAD FORM AND PREVIEW STYLE

        /// <summary>
        /// Shows a one-button message box captioned with the program name from the application
        /// settings.
        /// </summary>
        private void msgBox(string msgStr, MessageBoxIcon icon)
        {
            MessageBox.Show(msgStr, global.appSett.programName, MessageBoxButtons.OK, icon);
        }
        /// <summary>
        /// Makes sItem the active slider for the active question, moves the question's codes and
        /// range into the form controls, and refreshes the preview. _dontModChangesFlag is held
        /// true for the whole load and cleared only at the very end, after _isUnsavedChanges has
        /// been reset to false. A style that already has settings (isSet) also switches on the
        /// picture-extract button.
        /// </summary>
        public void loadSlider(sliderItem sItem)
        {
            if (sItem.isSet)
            {
                _wasSliderLoaded = true;
                cmdStyleExtract.Enabled = true;
            }
            _dontModChangesFlag= true;
            // The slider keeps a link back to its question, and the chained assignment on the next
            // line makes global.slider and activeQuestion.slider refer to the same object.
            sItem.currVariable = global.prevFile.activeQuestion;
            global.slider = global.prevFile.activeQuestion.slider = sItem;
            //just to ensure that the var names match
            sItem.vName= global.prevFile.activeQuestion.vName;
            // In linked mode, a single-response question with a codes list sets the slider's point
            // count to its number of codes before the properties are pushed into the controls.
            if (!global.isStandAloneMode && global.prevFile.activeQuestion.isSingleResponse() 
                && global.prevFile.activeQuestion.codes != null)
            {//always load default codes as certain properties may be necessary for the table to load properly
                sItem.numPoints = global.prevFile.activeQuestion.getNumCodes();
            }
            
            loadSliderProperties(global.slider);
            lblColouriseStyle.Enabled = true;
            cmdStyleColourise.Enabled = true;
            loadVarCodes(global.prevFile.activeQuestion);
            
            if (global.prevFile != null && global.prevFile.activeQuestion != null)
            {
                // dontUpdatePreview brackets the block below, which sets several numeric controls
                // one after another.
                dontUpdatePreview = true;
                // Style mode runs both this branch and the quantity branch below, so the quantity
                // branch can overwrite the tick and point counts set here.
                if (global.prevFile.activeQuestion.isSingleResponse() || global.isStyleMode())
                {
                    if (!global.prevFile.activeQuestion.isCodesEmpty()
                        )//set up the maximum value (= number of categories)
                    {
                        int numCodes = global.prevFile.activeQuestion.getNumCodes();
                        // The tick count is clamped to the control's Maximum, but maxValue and the
                        // point count keep the true code count. For example, 12 codes against a
                        // Maximum of 10 give 10 ticks, with maxValue and NumPoints both 12.
                        if (numCodes <= this.nud_numTicks.Maximum)
                        {
                            this.nud_numTicks.Value = numCodes;
                        }
                        else
                        {
                            this.nud_numTicks.Value = this.nud_numTicks.Maximum;
                        }

                        sItem.maxValue = numCodes;
                        this.nud_NumPoints.Value = numCodes;
                    }
                    else if (global.prevFile.getActiveSlider().pointCodes != null
                        && global.prevFile.getActiveSlider().pointCodes.Count > 0)
                    {
                        this.nud_numTicks.Value = sItem.pointCodes.Count;
                        sItem.maxValue = sItem.pointCodes.Count;
                        this.nud_NumPoints.Value = sItem.pointCodes.Count;
                    }
                }
                if (global.prevFile.activeQuestion.isQuantityResponse() || global.isStyleMode())
                {
                    // If numPoints is above the control's Maximum, the tick control keeps its
                    // previous value rather than being clamped.
                    if (global.slider.numPoints <= this.nud_numTicks.Maximum)
                    {
                        this.nud_numTicks.Value = global.slider.numPoints;
                    }
                    // When the question defines a real range (min differs from max), that range is
                    // shown and the min/max inputs are locked. When min equals max, the inputs
                    // stay editable. InvariantCulture writes a decimal point whatever the user's
                    // locale, so 2.5 appears as "2.5", not "2,5".
                    if (global.prevFile.activeQuestion.min != global.prevFile.activeQuestion.max)
                    {
                        this.txtMin.Text = global.prevFile.activeQuestion.min.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        this.txtMax.Text = global.prevFile.activeQuestion.max.ToString(CultureInfo.InvariantCulture.NumberFormat);
                        this.lblMin.Enabled = false;
                        this.lblMax.Enabled = false;
                        this.lblCodeValues.Enabled = false;
                        this.txtMin.Enabled = false;
                        this.txtMax.Enabled = false;
                    }
                    this.nud_NumPoints.Value = global.slider.numPoints;
                }
                dontUpdatePreview = false;//leave it false at all times outside of this window

                
            }

            // Ticks and the no-reply bitmap are rebuilt after the point count has been settled
            // above, so that they match it.
            sItem.putTicksOnBar(true);

            sItem.setNoReplyBitmap();

            // A colour already chosen on the colourise button is applied to the newly loaded style
            // before the preview is drawn.
            if (!this.cmdStyleColourise.CenterColor.IsEmpty)
            {
                setStyleColour(sItem, cmdStyleColourise.CenterColor);
            }
            updatePreview();

            _isUnsavedChanges = false;
            // The flag is raised here so that the horizontal/vertical controls are set up again
            // for the new slider.
            _needToSetHorizVertCtrls = true;
            openPreview();
            _dontModChangesFlag = false;
        }

        /// <summary>
        /// Swaps in the stored style at styleIndex, which must be a valid index into
        /// global.sliders. A null entry does nothing at all.
        /// </summary>
        public void loadSlider(int styleIndex)
        {
            if (global.sliders[styleIndex] != null)
            {
                sliderItem currItem = global.prevFile.getActiveSlider();
                currItem.currVariable = global.prevFile.activeQuestion;
                
                stringUtils su = new stringUtils();
                // The outgoing slider's temporary preview files are deleted before it is replaced,
                // so that they are not left behind.
                if (currItem != null && currItem.pointCodes != null)
                {
                    currItem.pointCodes.deleteTempPreviewFiles();
                }
                // A clone of the stored style is loaded, not the global.sliders entry itself, and
                // _styleIndex is recorded only after the load finishes.
                sliderItem sItem = global.sliders[styleIndex].clone();
                               
                loadSlider(sItem);
                _styleIndex = styleIndex;

                // Renders a preview bitmap of the now-active slider at size 500.
                global.prevFile.getActiveSlider().getPreviewBitmap(global.prevFile.activeQuestion, 500, false, true);
            }
        }

        /// <summary>
        /// Takes every per-point control out of the table and starts empty lists. The designer's
        /// first-row controls are held in these lists too, so they are removed as well, and
        /// initPointsTable adds them back. SuspendLayout/ResumeLayout keep the table from re-laying
        /// out after each single removal.
        /// </summary>
        private void resetTableControls()
        {

            tableCodes.SuspendLayout();
            if (snapLabelCombos != null && snapLabelCombos.Count > 0)
            {
                foreach (ComboBox comb in snapLabelCombos)
                {
                    tableCodes.Controls.Remove(comb);
                }
            }
            if (pointLabelBoxes != null && pointLabelBoxes.Count > 0)
            {
                foreach (TextBox tb in pointLabelBoxes)
                {
                    tableCodes.Controls.Remove(tb);
                }
            }
            if (pointImagePboxes != null && pointImagePboxes.Count > 0)
            {
                foreach (PictureBox pBox in pointImagePboxes)
                {
                    tableCodes.Controls.Remove(pBox);
                }
            }
            if (pointImageBrowseButtons != null && pointImageBrowseButtons.Count > 0)
            {
                foreach (Button button in pointImageBrowseButtons)
                {
                    tableCodes.Controls.Remove(button);
                }
            }
            if (pointInsertButtons != null && pointInsertButtons.Count > 0)
            {
                foreach (Button button in pointInsertButtons)
                {
                    tableCodes.Controls.Remove(button);
                }
            }
            if (pointDeleteButtons != null && pointDeleteButtons.Count > 0)
            {
                foreach (Button button in pointDeleteButtons)
                {
                    tableCodes.Controls.Remove(button);
                }
            }
            tableCodes.ResumeLayout();


            snapLabelCombos = new List<ComboBox>();
            pointLabelBoxes = new List<TextBox>();
            pointImagePboxes = new List<PictureBox>();
            pointImageBrowseButtons = new List<Button>();
            pointInsertButtons = new List<Button>();
            pointDeleteButtons = new List<Button>();
        }
        /// <summary>
        /// Lays out one table row per point, using whichever is larger of the question's code count
        /// and the style's point count. For example, 5 snap codes and 3 style points give 5 rows.
        /// Row 0 uses the designer's controls, and rows 1 to 4 are copies made from them with the
        /// same handlers.
        /// </summary>
        private void initPointsTable(int numSnapCodes, int numStyleCodes)
        {
            int minNumCodes = numSnapCodes > numStyleCodes ? numSnapCodes : numStyleCodes;
            
            // Row structure is reset to a single 34-pixel row, and each further point adds another
            // 34-pixel row.
            tableCodes.RowCount = 1;
            tableCodes.RowStyles.Clear();
            tableCodes.RowStyles.Add(new RowStyle(SizeType.Absolute, 34));
            tableCodes.AutoScroll = true; //to be on the safe side

            resetTableControls();

            snapLabelCombos.Add(this.cmbSnapLabel1);
            pointLabelBoxes.Add(this.txtPointLabel1);
            // Removing the handler before adding it keeps repeated table rebuilds from stacking
            // duplicate double-click handlers on the first picture box.
            this.pboxPoint1.DoubleClick -= cmdPointImageBrowse1_Click;
            this.pboxPoint1.DoubleClick += cmdPointImageBrowse1_Click;
            pointImagePboxes.Add(this.pboxPoint1);
            pointImageBrowseButtons.Add(this.cmdPointImageBrowse1);

            // When the question has codes, the points follow those codes. The insert and delete
            // columns are collapsed to zero width and the first row's buttons are disabled; every
            // insert/delete button is hidden after the table is built.
            if (numSnapCodes > 0)
            {
                this.cmdPointInsert1.Enabled = false;
                this.cmdPointDelete1.Enabled = false;

                int c = (int)MagicNumberCodeDisplay.POINT_LIST_INSERT;
                int v = (int)MagicNumberCodeDisplay.POINT_LIST_DELETE;
                
                if (c < this.tableCodes.ColumnStyles.Count && v < this.tableCodes.ColumnStyles.Count)
                {
                    tableCodes.ColumnStyles[c].Width = 0;
                    tableCodes.ColumnStyles[v].Width = 0;
                    if (tableCodesContainer.ColumnStyles.Count >= 3)
                    {
                        tableCodesContainer.ColumnStyles[2].Width = 26;
                    }
                }

            }
            else if (global.isStandAloneMode || global.isStyleMode())
            {
                tableCodes.ColumnStyles[0].Width = 0;
                this.tableCodesContainer.ColumnStyles[0].Width = 0;
                this.tableCodesContainer.ColumnStyles[1].Width = 67;
                this.tableCodesContainer.ColumnStyles[2].Width = 33;
                this.lblPointLabels.Anchor =  AnchorStyles.Left;

                this.tableCodesContainer.RowStyles[3].Height = 162;
                this.tableCodesContainer.RowStyles[4].Height = 0;

                this.tableCodes.Dock = DockStyle.Fill;
                
            }
            this.pointInsertButtons.Add(this.cmdPointInsert1);
            this.pointDeleteButtons.Add(this.cmdPointDelete1);
            // Starts at 1 because row 0 already holds the designer's controls. If both counts are
            // 0, only that single row exists.
            for (int n = 1; n < minNumCodes; n++)
            {
                tableCodes.RowCount += 1;
                tableCodes.RowStyles.Add(new RowStyle(SizeType.Absolute, 34));

                snapLabelCombos.Add(createSnapLabelCombo(cmbSnapLabel1, new System.EventHandler(cmbSnapLabel1_SelectedIndexChanged),
                    new System.EventHandler(cmbSnapLabel1_Enter), new System.EventHandler(cmbSnapLabel1_Leave)));
                pointLabelBoxes.Add(createPointLabelTextBox(txtPointLabel1, new System.EventHandler(txtPointLabel1_TextChanged),
                    new System.EventHandler(txtPointLabel1_Enter), new System.EventHandler(txtPointLabel1_Leave)));
                pointImagePboxes.Add(createPointImagePbox(pboxPoint1, new System.EventHandler(cmdPointImageBrowse1_Click)));
                pointImageBrowseButtons.Add(createPointButton(cmdPointImageBrowse1, new System.EventHandler(cmdPointImageBrowse1_Click)));
                pointInsertButtons.Add(createPointButton(cmdPointInsert1, new System.EventHandler(cmdPointInsert1_Click)));
                pointDeleteButtons.Add(createPointButton(cmdPointDelete1, new System.EventHandler(cmdDelete1_Click)));
            }

            // Places every row's controls into their columns only after all the lists are filled.
            addControlsToTable();

            // A final auto-size row after the fixed 34-pixel rows takes up the remaining space.
            tableCodes.RowCount += 1;
            tableCodes.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            setTooltips();
            if (numSnapCodes > 0)
            {
                hideInsertDeleteButtons();
            }
        }
        /// <summary>
        /// Hides every insert and delete button in the lists. Null lists are skipped.
        /// </summary>
        private void hideInsertDeleteButtons()
        {
            if (pointInsertButtons != null)
            {
                foreach (Button button in pointInsertButtons)
                {
                    button.Visible = false;
                }
            }
            if (pointDeleteButtons != null)
            {
                foreach (Button button in pointDeleteButtons)
                {
                    button.Visible = false;
                }
            }
        }
        /// <summary>
        /// Puts the six controls at list position insertAfterIndex into table row insertAfterIndex,
        /// one in each point-list column.
        /// </summary>
        private void addControlsToTable(int insertAfterIndex)
        {

            tableCodes.Controls.Add(snapLabelCombos[insertAfterIndex],
                (int)MagicNumberCodeDisplay.POINT_LIST_SNAP, insertAfterIndex);

            tableCodes.Controls.Add(pointLabelBoxes[insertAfterIndex],
                (int)MagicNumberCodeDisplay.POINT_LIST_LABLE, insertAfterIndex);

            tableCodes.Controls.Add(pointImagePboxes[insertAfterIndex],
                (int)MagicNumberCodeDisplay.POINT_LIST_PIC, insertAfterIndex);

            tableCodes.Controls.Add(pointImageBrowseButtons[insertAfterIndex],
                (int)MagicNumberCodeDisplay.POINT_LIST_BROWSE, insertAfterIndex);

            tableCodes.Controls.Add(pointInsertButtons[insertAfterIndex],
                (int)MagicNumberCodeDisplay.POINT_LIST_INSERT, insertAfterIndex);

            tableCodes.Controls.Add(pointDeleteButtons[insertAfterIndex],
                (int)MagicNumberCodeDisplay.POINT_LIST_DELETE, insertAfterIndex);

        }
        /// <summary>
        /// Places the controls of every row n into row n of the table. It assumes all six lists
        /// have at least as many entries as snapLabelCombos.
        /// </summary>
        private void addControlsToTable()
        {
            tableCodes.SuspendLayout();

            for (int n = 0; n < snapLabelCombos.Count; n++)
            {

                tableCodes.Controls.Add(snapLabelCombos[n], (int)MagicNumberCodeDisplay.POINT_LIST_SNAP, n);
                tableCodes.Controls.Add(pointLabelBoxes[n], (int)MagicNumberCodeDisplay.POINT_LIST_LABLE, n);
                tableCodes.Controls.Add(pointImagePboxes[n], (int)MagicNumberCodeDisplay.POINT_LIST_PIC, n);
                tableCodes.Controls.Add(pointImageBrowseButtons[n], (int)MagicNumberCodeDisplay.POINT_LIST_BROWSE, n);
                tableCodes.Controls.Add(pointInsertButtons[n], (int)MagicNumberCodeDisplay.POINT_LIST_INSERT, n);
                tableCodes.Controls.Add(pointDeleteButtons[n], (int)MagicNumberCodeDisplay.POINT_LIST_DELETE, n);

            }
            tableCodes.ResumeLayout();
        }
        /// <summary>
        /// Makes a new combo box that copies the template's layout and items, selects its first
        /// item when it has any, and wires the given handlers. Selection is made before the
        /// handlers are attached, so it raises no SelectedIndexChanged through them.
        /// </summary>
        private ComboBox createSnapLabelCombo(ComboBox template,
            System.EventHandler changeHandler, System.EventHandler enterHandler, System.EventHandler leaveHandler)
        {
            ComboBox cmb = new ComboBox();
            cmb.Anchor = template.Anchor;
            cmb.DropDownStyle = template.DropDownStyle;
            cmb.Dock = template.Dock;
            cmb.Margin = template.Margin;
            object[] items = new object[template.Items.Count];
            template.Items.CopyTo(items, 0);
            cmb.Items.AddRange(items);
            if (cmb.Items.Count > 0)
            {
                cmb.SelectedIndex = 0;
            }

            cmb.SelectedIndexChanged += changeHandler;
            cmb.Enter += enterHandler;
            cmb.Leave += leaveHandler;
            return cmb;
        }
        /// <summary>
        /// Sets hover text on the browse, insert and delete buttons. Each loop stops one entry
        /// before the end of its list, so the last entry of each list gets no tooltip.
        /// </summary>
        private void setTooltips()
        {
            ToolTip tip = new ToolTip();
            tip.ShowAlways = true;
            for (int i = 0; i < (pointImageBrowseButtons.Count - 1); i++)
            {
                tip.SetToolTip(pointImageBrowseButtons[i], "Browse for image");
            }
            for (int i = 0; i < (pointInsertButtons.Count - 1); i++)
            {
                tip.SetToolTip(pointInsertButtons[i], "Insert point");
            }
            for (int i = 0; i < (pointDeleteButtons.Count - 1); i++)
            {
                tip.SetToolTip(pointDeleteButtons[i], "Delete point");
            }
        }
        /// <summary>
        /// Copies the template button's look, size, layout and enabled state onto a new button and
        /// attaches the click handler. The same Image object is assigned to each copy.
        /// </summary>
        private Button createPointButton(Button template, System.EventHandler clickHandler)
        {
            Button btn = new Button();

            btn.FlatStyle = template.FlatStyle;
            btn.Size = template.Size;
            btn.Anchor = template.Anchor;
            btn.Dock = template.Dock;
            btn.Text = template.Text;
            btn.Image = template.Image;
            btn.Enabled = template.Enabled;
            btn.Padding = template.Padding;
            btn.Margin = template.Margin;
            btn.Click += clickHandler;
            return btn;
        }
        /// <summary>
        /// Makes a picture box sized and laid out like the template, opening the image browser on
        /// double-click.
        /// </summary>
        private PictureBox createPointImagePbox(PictureBox template, System.EventHandler doubleClickHandler)
        {
            PictureBox pBox = new PictureBox();
            pBox.DoubleClick += doubleClickHandler; ;
            pBox.Margin = template.Margin;
            pBox.Padding = template.Padding;
            pBox.Size = template.Size;
            pBox.Dock = template.Dock;
            pBox.Anchor = template.Anchor;
            return pBox;
        }

        private void pbox_Click(object sender, EventArgs e)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Makes an empty text box laid out like the template and wires the change, enter and leave
        /// handlers.
        /// </summary>
        private TextBox createPointLabelTextBox(TextBox template,
            System.EventHandler changeHandler, System.EventHandler enterHandler, System.EventHandler leaveHandler)
        {
            TextBox t = new TextBox();
            t.Size = template.Size;
            t.Anchor = template.Anchor;
            t.Dock = template.Dock;
            t.Margin = template.Margin;
            t.TextChanged += changeHandler;
            t.Enter += enterHandler;
            t.Leave += leaveHandler;
            return t;
        }
        private void t_Click(object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;
            string number = Convert.ToString(box.Tag);
            MessageBox.Show(number);
        }

        /// <summary>
        /// Rebuilds the points table for svar and fills it in four stages. First it fixes the
        /// mapping between the question's codes and the style's points, then it builds the rows.
        /// Next it fills each snap-code combo and, if needed, creates points from the codes. Last,
        /// loadSavedVarCodes restores saved mappings, labels and images.
        /// </summary>
        private void loadVarCodes(snapVariable svar)
        {

            
            // A null svar counts as having neither question codes nor style points.
            bool svarHasCodes = (svar != null && !svar.isCodesEmpty());
            bool hasStyleCodes = (svar != null && svar.slider.pointCodes != null
                && svar.slider.pointCodes.Count > 0);

            int numSnapCodes = 0;
            int numStyleCodes = 0;
            if (svarHasCodes)
            {
                numSnapCodes = svar.getNumCodes();
            }
            if (hasStyleCodes)
            {
                
                    numStyleCodes = svar.slider.pointCodes.Count;
                
            }


            //if standAlone or has No Codes -> (pointsTable has no snap code combo boxes)
            //    -> follow style's point codes
            
            if (svarHasCodes)
            {
                // A mismatch such as 4 question codes against 6 style points resets the style to
                // the default mapping. Equal counts keep whatever mapping is saved.
                if (hasStyleCodes && numSnapCodes != numStyleCodes)
                {
                    svar.slider.pointCodes.setDefaultMapping(svar);
                    //the user will be able to reselect point mappings later on.
                }
            }
            
            initPointsTable(numSnapCodes, numStyleCodes);// this should work with no snap codes too

            /*AUTOMAP: The only time we should add in default mappings is when we don't have the same number
             * of items between the styleCodes and the snapCodes. if there are the same number, its probably
             * ok to say the values'll be the same*/
            
            int n;
            if (svarHasCodes)//any Not null codes list
            {
                tableCodes.SuspendLayout();
                // Each combo gets a placeholder at index 0 and then one item per code, so code l
                // sits at combo index l + 1.
                for (n = 0; n < snapLabelCombos.Count; n++)
                {
                    ComboBox label = snapLabelCombos[n];
                    label.SuspendLayout();

                    label.Items.Clear();
                    label.Items.Add("--Click here--");
                     

                    if (!hasStyleCodes)
                    {
                        // Since this runs once per combo, the collection is rebuilt on each pass
                        // and ends with one point per question code.
                        svar.slider.pointCodes = new styleCodeCollection();
                    }
                    for (int l = 0; l < numSnapCodes; l++)
                    {
                        object ovalue = svar.codes.GetByIndex(l);//in case there are blank values
                        string value = string.Empty;
                        bool wasNull = false;
                        if (ovalue != null)
                        {
                            value = (string)(ovalue);
                        }
                        // A blank or missing code is shown in the combo as "(code n)" with a
                        // 1-based n; for example, a blank third code shows as "(code 3)". The
                        // point created from it keeps an empty label instead.
                        if (value == null || value == string.Empty)
                        {
                            value = "(code " + (l + 1).ToString() + ")";
                            wasNull = true;
                        }

                        label.Items.Add(value);

                        
                        if (!hasStyleCodes)  /* these codes are blank, so the codes need to be default mapping, 
                                              * but we can't map them property to previous codes if they dont exist...*/
                        {
                            if (wasNull)
                                value = "";
                            svar.slider.pointCodes.Add(new styleCode(value));
                            // This writes the label of row l, so there must be at least
                            // numSnapCodes label boxes. initPointsTable guarantees that, because
                            // it builds at least that many rows.
                            this.pointLabelBoxes[l].Text = value; //deliberately set here, because we don't have codes  saved
                        }

                        // _dontUpdate marks the selection change below as made by the code rather
                        // than the user.
                        _dontUpdate = true;
                        label.SelectedIndex = 0;
                        _dontUpdate = false;

                    }
                    label.ResumeLayout();
                }
                tableCodes.ResumeLayout();
                

                
            }
            int k;
            // Copies each style point's label and picture into its row, skipping points that have
            // no row to show them in.
            if (hasStyleCodes)
            {
                for (k = 0; k < svar.slider.pointCodes.Count; k++) //sync codes and points here...
                {
                    if (k < this.pointLabelBoxes.Count)
                    {
                        this.pointLabelBoxes[k].Text = svar.slider.pointCodes[k].pointLabel;
                    }
                    if (k < this.pointImagePboxes.Count && svar.slider.pointCodes[k].pointBitmap != null)
                    {
                        setPboxBitmap(this.pointImagePboxes[k], svar.slider.pointCodes[k].getBitmapForDisplay());
                    }
                }
                
            }
           

            loadSavedVarCodes(svar);

        }


        /// <summary>
        /// Repairs and restores the mapping between question codes and style points. If no point
        /// has a snapCodeIndex of 0 or more, each code c is mapped to point c. Points that are
        /// missing are then created from the codes. After that, every row's label, picture and
        /// combo selection are refreshed from the points.
        /// </summary>
        private void loadSavedVarCodes(snapVariable svar)
        {
            


            if (svar.codes != null && !svar.isCodesEmpty())
            {
                bool codeIndicesNotNull = false;
                if (svar.slider.pointCodes != null && svar.slider.pointCodes.Count > 0)
                {
                    // The search stops at the first point that has a code index of 0 or more.
                    for (int i = 0; i < svar.slider.pointCodes.Count && !codeIndicesNotNull; i++)
                    {
                        if (svar.slider.pointCodes[i].snapCodeIndex >= 0)
                        {
                            codeIndicesNotNull = true;
                        }
                    }
                }


                if (!codeIndicesNotNull)
                {

                  /* if there are no code indices, then the program thinks this is a standAlone, even if
                   * the files do exist. SO - we need to find the standAlone by indicies and load the
                   * codes manually in the points...
                   * 
                   * this shouldnt interfere with its role as a standalone, since this will only happen
                   * when something goes wrong*/


                    for (int c = 0; c <  svar.getNumCodes  ()  ; c++)
                    {

                        object ov = svar.codes.GetByIndex(c);//in case there are blank values
                        string v = string.Empty;
                        if (ov != null)
                        {
                            v = (string)(ov);
                        }

                        // Selects the combo item whose text equals the code. A blank code matches
                        // no item, because blanks are listed as "(code n)".
                        setCombo(snapLabelCombos[c], v);

                        if (svar.slider.pointCodes != null && c < svar.slider.pointCodes.Count)
                        {
                            svar.slider.pointCodes[c].snapCodeIndex = c;
                        }

                        // Codes past the end of the point list get new points. For example, 4
                        // codes and 2 points map points 0 and 1 to codes 0 and 1, and add points 2
                        // and 3 labelled with codes 2 and 3.
                        if (svar.slider.pointCodes == null || svar.slider.pointCodes.Count == 0
                            || c > svar.slider.pointCodes.Count - 1)
                        {//we need to make a point here that goes with each code

                            svar.slider.pointCodes.Add(new styleCode(v, c));
                            this.pointLabelBoxes[c].Text = v;
                        }
                    }
                }
            }

            if (svar.slider.pointCodes != null)
            {
                for (int i = 0; i < svar.slider.pointCodes.Count; i++)
                {
                    // The label and picture are written only when both a label box and a picture
                    // box exist for that row.
                    if (i < this.pointLabelBoxes.Count && i < this.pointImagePboxes.Count)
                    {
                        this.pointLabelBoxes[i].Text = svar.slider.pointCodes[i].pointLabel;
                        setPboxBitmap(this.pointImagePboxes[i], svar.slider.pointCodes[i].getBitmapForDisplay());
                    }

                    if (svar.slider.pointCodes[i].snapCodeIndex >= 0 && i < snapLabelCombos.Count)
                    {
                        _dontUpdate = true;
                        // Combo index is the code index plus 1, to step over the "--Click here--"
                        // placeholder. With 5 codes the combo holds 6 items, so code index 2
                        // selects item 3. An index of 5 or more would be past the end and is left
                        // unselected.
                        if (svar.slider.pointCodes[i].snapCodeIndex < this.snapLabelCombos[i].Items.Count - 1)
                        {
                            this.snapLabelCombos[i].SelectedIndex = svar.slider.pointCodes[i].snapCodeIndex + 1;
                        }
                        _dontUpdate = false;
                    }
                }
            }


        }

        /// <summary>
        /// Selects the item whose text exactly matches optionValue. If several items match, the
        /// last one wins, and with no match the selection is left as it was. Each step sets
        /// _dontUpdate around the check.
        /// </summary>
        private void setCombo(ComboBox cmb, string optionValue)
        {
            
            
            if (cmb != null && optionValue != null)
            {
                for (int i = 0; i < cmb.Items.Count; i++)
                {
                    _dontUpdate = true;

                    if (cmb.Items[i].ToString() == optionValue)
                    {
                        cmb.SelectedIndex = i;
                    }
                    _dontUpdate = false;
                }
            }
        }
        /// <summary>
        /// Scales the bitmap to the box's current width through global.sizeBitmap and then resizes
        /// the box to the scaled image. A null bitmap clears the picture.
        /// </summary>
        private void setPboxBitmap(PictureBox pbox, Bitmap bmp)
        {
            if (bmp != null)
            {
                pbox.Image = global.sizeBitmap(bmp, pbox.Width);
                pbox.Size = pbox.Image.Size;
            }
            else { pbox.Image = null; }
        }
        /// <summary>
        /// Replaces the contents of the style group box with a folder browser of the styles
        /// directory. Along the bottom it adds the Browse and Extract buttons, the colourise label
        /// and the colourise button. Extract and colourise start disabled; loadSlider(sItem) later
        /// enables colourise, and Extract when a style that has settings is loaded.
        /// </summary>
        private void initSliderBrowser()
        {

            // The question list stays when frmMain opened the wizard.
            if (!_isFromMainForm)
                lstQus.Dispose();
            gpLoadStyle.Controls.Clear();

            // The browser is inset inside the group box, leaving a 50-pixel band below it for the
            // buttons.
            sBrowser = new sliderBrowser(this, global.appSett.stylesDirectory);
            sBrowser.Padding = new Padding(0, 0, 0, 0);
            sBrowser.Width = gpLoadStyle.Width - DEFAULT_MAX_VALUE;
            sBrowser.Height = gpLoadStyle.Height - 50;
            sBrowser.Left = 6;
            sBrowser.Top = 15;
            cmdStyleBrowse = new Button();
            cmdStyleBrowse.Text = "&Browse";
            cmdStyleBrowse.Top = gpLoadStyle.Top + gpLoadStyle.Height - 40;
            cmdStyleBrowse.Left = sBrowser.Left + 3;
            cmdStyleBrowse.Size = new Size(64, 24);

            cmdStyleExtract = new Button();
            cmdStyleExtract.Text = "&Extract";
            cmdStyleExtract.Top = cmdStyleBrowse.Top;
            // Extract sits to the right of Browse, one button width plus DEFAULT_MAX_VALUE along,
            // and is the same size.
            cmdStyleExtract.Left = cmdStyleBrowse.Left + cmdStyleBrowse.Width + DEFAULT_MAX_VALUE;
            cmdStyleExtract.Size = cmdStyleBrowse.Size;
            cmdStyleExtract.Enabled = false;



            cmdStyleExtract.Click += new EventHandler(cmdStyleExtract_Click);
            cmdStyleExtract.Visible = true;
            cmdStyleBrowse.Click += new EventHandler(cmdStyleBrowse_Click);

            gpLoadStyle.Controls.Add(sBrowser);
            gpLoadStyle.Controls.Add(cmdStyleBrowse);
            gpLoadStyle.Controls.Add(cmdStyleExtract);

            sBrowser.drawFolder(global.appSett.stylesDirectory);
            this.lblColouriseStyle.Text = "Colourize template";
            this.lblColouriseStyle.Top = cmdStyleBrowse.Top + 5;
            this.lblColouriseStyle.AutoSize = true;
            this.lblColouriseStyle.Left = gpLoadStyle.Width - 190;
            this.lblColouriseStyle.Enabled = false;


            // The colourise button is tagged "style" and placed at the right-hand edge, 75 pixels
            // in from the group box's width.
            this.cmdStyleColourise.Text = null;
            this.cmdStyleColourise.Click += new EventHandler(colorButton_Style_Click);
            this.cmdStyleColourise.Tag = "style";
            this.cmdStyleColourise.Size = new Size(64, 24);
            this.cmdStyleColourise.Top = cmdStyleBrowse.Top;
            this.cmdStyleColourise.Left = gpLoadStyle.Width - 75;
            this.cmdStyleColourise.Enabled = false;

            gpLoadStyle.Controls.Add(lblColouriseStyle);
            gpLoadStyle.Controls.Add(cmdStyleColourise);



        }

        /// <summary>
        /// Builds the result text for an extract from the flags and error messages filled in by
        /// saveAllImages, opens the target folder in Explorer, and shows the message. For each
        /// picture kind that was not saved, a line is added: the error when there is one, otherwise
        /// a note that the picture is missing.
        /// </summary>
        private void showExtractMsg(string folderPath, 
            bool isSavedBar, bool isSavedSlider, bool isSavedTick, bool isSavedAnyPointBitmaps, bool isSavedAllPointBitmaps,
            string barErrMsg, string sliderErrMsg, string tickErrMsg, string pointBitmapsErrMsg)
        {

            // Appending to a null string in C# treats the null as empty, so partialMsg stays null
            // only when nothing failed.
            string partialMsg = null;
            string msg = null;

            if (!isSavedBar)
            {
                if (barErrMsg != null)
                {
                    partialMsg += " - Error saving bar picture: " + barErrMsg + "\n";
                }
                else
                {
                    partialMsg += " - Bar picture is missing from style file.\n";
                }
            }
            if (!isSavedTick)
            {
                if (tickErrMsg != null)
                {
                    partialMsg += " - Error saving scale marker picture: " + tickErrMsg + "\n";
                }
                else
                {
                    partialMsg += " - Scale marker picture is missing from style file.\n";
                }
            }
            if (!isSavedSlider)
            {
                if (sliderErrMsg != null)
                {
                    partialMsg += " - Error saving slider picture: " + sliderErrMsg + "\n";
                }
                else
                {
                    partialMsg += " - Slider picture is missing from style file.\n";
                }
            }
            if (!isSavedAnyPointBitmaps)
            {
                if (pointBitmapsErrMsg != null)
                {
                    partialMsg += " - Error saving point pictures: " + pointBitmapsErrMsg + "\n";
                }
                else
                {
                    partialMsg += " - No point pictures were found in style file.\n";
                }
            }
            else if (isSavedAnyPointBitmaps && !isSavedAllPointBitmaps)
            {
                if (pointBitmapsErrMsg != null)
                {
                    partialMsg += " - Error saving some point pictures: " + pointBitmapsErrMsg + "\n";
                }
                else
                {
                    partialMsg += " - Some points did not have pictures.\n";
                }
            }

            MessageBoxIcon icon;
            // If at least one picture was saved, the result is either a warning listing what
            // failed or an information message. For example, with the bar saved and the tick
            // missing without an error, the result is a warning with the line "Scale marker
            // picture is missing from style file."
            if (isSavedBar || isSavedSlider || isSavedAnyPointBitmaps || isSavedTick)
            {
                if (partialMsg != null)
                {
                    msg = "Some pictures were extracted, but the following failed...\n";
                    msg += partialMsg;
                    icon = MessageBoxIcon.Warning;
                }
                else
                {
                    msg = "All pictures were extracted successfully.";
                    icon = MessageBoxIcon.Information;
                }
            }
            else
            {
                // When nothing was saved, the message lists the failures if any error text exists;
                // otherwise it says the style has no pictures. Both cases use the warning icon.
                if (barErrMsg != null || sliderErrMsg != null || pointBitmapsErrMsg != null || tickErrMsg != null)
                {
                    msg = "Did not extract any pictures:\n" + partialMsg;
                }
                else
                {
                    msg = "Style does not contain any pictures.";
                }
                icon = MessageBoxIcon.Warning;
            }
            try
            {
                System.Diagnostics.Process.Start("explorer.exe", folderPath);
            }
            catch (Exception ex) { }//just in case folder not exists
            global.msgBox(msg, icon);
        }

        /// <summary>
        /// Asks for a folder and writes the active slider's pictures into it. A chosen folder that
        /// exists is saved back as the default extract path for next time. Any exception is shown
        /// through global.msgBox_error.
        /// </summary>
        private void cmdStyleExtract_Click(object sender, EventArgs e)
        {
            try
            {
                // Extraction runs only when there is an active slider with at least one picture
                // set; otherwise the user is asked to pick a style.
                if (global.prevFile != null && global.prevFile.getActiveSlider() != null
                    && global.prevFile.getActiveSlider().isAnyImagesSet())
                {
                    FolderBrowserDialog fbd = new FolderBrowserDialog();
                    fbd.RootFolder = Environment.SpecialFolder.MyComputer;
                    fbd.SelectedPath = global.appSett.extract_path;
                    if (fbd.ShowDialog() == DialogResult.OK)
                    {
                       
                            string folderPath = fbd.SelectedPath;
                            if (fUtils.checkDirExists(folderPath))
                            {
                                global.appSett.extract_path = folderPath;
                                sliderItem currItem = global.prevFile.getActiveSlider();

                                bool isSavedBar = false;
                                bool isSavedSlider = false;
                                bool isSavedTick = false;
                                bool isSavedAnyPointBitmaps = false;
                                bool isSavedAllPointBitmaps = false;
                                string barErrMsg=null;
                                string sliderErrMsg = null;
                                string tickErrMsg = null;
                                string pointBitmapsErrMsg = null;
                                

                                // saveAllImages reports each part's outcome back through the ref
                                // flags and messages, which all start as false or null.
                                currItem.saveAllImages(folderPath,
                                    ref isSavedBar, ref isSavedSlider, ref isSavedTick,
                                    ref isSavedAnyPointBitmaps, ref isSavedAllPointBitmaps,
                                    ref barErrMsg, ref sliderErrMsg, ref tickErrMsg, ref pointBitmapsErrMsg);

                                //we then show different message details...
                                showExtractMsg(folderPath, 
                                    isSavedBar, isSavedSlider, isSavedTick, 
                                    isSavedAnyPointBitmaps, isSavedAllPointBitmaps, 
                                    barErrMsg, sliderErrMsg, tickErrMsg, pointBitmapsErrMsg);
                                
                        }
                        else
                        {
                            global.msgBox_Excl("Cannot find folder,\n" + folderPath);
                        }
                    }
                    
                }
                else
                {
                    global.msgBox_Excl("Please select or browse for a " + global.appSett.programName + ".");
                }
            }
            catch (Exception ex)
            {
                global.msgBox_error(ex);
            }
        }
        
        /// <summary>
        /// Entry point for editing. It resets the UI if the current slider has no settings yet and
        /// sets up the style browser unless in standalone mode. It then starts a new preview file,
        /// loads the question, and loads the style at styleIndex. The question must be in place
        /// before the style is loaded, because loadSlider(sItem) reads
        /// global.prevFile.activeQuestion.
        /// </summary>
        public void loadSlider(int varIndex, int styleIndex)
        {
            sliderItem currItem = null;
            if (global.prevFile != null)
            {
                currItem = global.prevFile.getActiveSlider();
            }
            if (currItem != null && !currItem.isSet)
            {
                initUI();
            }

            if (!global.isStandAloneMode)
            {
                initSliderBrowser();
            }
            global.prevFile = new previewFile_Snap10();


            global.prevFile.activeQuestion = new snapVariable(false);
            // A negative varIndex leaves a new blank question in place. Otherwise the form works
            // on getCopy() of the question, not on the entry in global.variables.
            if (varIndex >= 0)
            {
                global.prevFile.activeQuestion = global.variables[varIndex].getCopy();
            }

            global.prevFile.activeQuestion.haveCodesBeenEdited = false; /* needa set this to falsee by default,
                 part of the practice preview system*/
            bool isSingleResponse = global.prevFile.activeQuestion.isSingleResponse();
            // Quantity controls are enabled only for questions that are not single-response.
            enableQuantityControls(!isSingleResponse);

            loadSlider(styleIndex);
            // The colourise button's colour is taken from the loaded style, so a later load with
            // this button set recolours that style.
            if (global.prevFile.getActiveSlider() != null)
            {
                cmdStyleColourise.CenterColor = global.prevFile.getActiveSlider().styleColour;
            }
        }

        /// <summary>
        /// Opens a .sld file from the styles directory, deserialises its bytes into a slider and
        /// loads it straight into the form. Unlike loading from the list, this does not change
        /// _styleIndex. A cancelled dialog returns null and does nothing.
        /// </summary>
        private void cmdStyleBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                string path = getOpenFilePath(global.appSett.programName + " style files |*.sld", 
                    global.appSett.stylesDirectory, null, false);
                if (path != null)
                {
                    fileUtil fl = new fileUtil();
                    byte[] c = fl.readBinaryFile2(path);
                    sliderItem s = global.deserialiseSlider(c);
                    loadSlider(s);
                }
            }
            catch (Exception ex) { global.msgBox_error(ex); };

        }

        #endregion
        #region PART C SAVE SLIDER
        /// <summary>
        /// Fills the question list from the survey file's question list. When adding or cloning, it
        /// shows questions whose slider has no settings yet. When editing, it shows the questions
        /// named in global.selectedQNames.
        /// </summary>
        private void loadQuestionList()
        {
            questionList qList = global.survFile.qList;
            if (qList.list.Count > 0)
            {
                for (int i = 0; i < qList.list.Count; i++)
                {
                    snapVariable sv = (snapVariable)qList.list[i];

                    if (
                        (!sv.slider.isSet && (global.action.isAdding() || global.action.isCloning())) ||
                        (global.selectedQNames.IndexOf(sv.name) >= 0 && global.action.isEditing())
                        )
                    {
                        lstQus.Items.Add(sv.name);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Enables or disables every bar setting together with its label, so that each input and
        /// its caption stay in the same state.
        /// </summary>
        private void enableBarControls(bool enable)
        {
            this.nud_BarHeight.Enabled = enable;
            this.nud_BarVoffset.Enabled = enable;
            this.nud_BarHoffset.Enabled = enable;
            this.nud_BarWidth.Enabled = enable;
            this.colorButton_Bar.Enabled = enable;

            this.lblBarAltText.Enabled = enable;
            this.lblBarColourise.Enabled = enable;
            this.lblBarHeight.Enabled = enable;
            this.lblBarHoffset.Enabled = enable;
            this.lblBarVoffset.Enabled = enable;
            this.lblBarWidth.Enabled = enable;
            this.txtBarAltText.Enabled = enable;
        }
        /// <summary>
        /// Enables or disables the button size, offset, colour, alt-text and move/stretch settings
        /// together with their labels.
        /// </summary>
        private void enableButtonControls(bool enable)
        {
            this.nud_ButtonHeight.Enabled = enable;
            this.nud_ButtonVoffset.Enabled = enable;
            this.nud_ButtonHoffset.Enabled = enable;
            this.nud_ButtonWidth.Enabled = enable;
            this.colorButton_Button.Enabled = enable;
            this.optMove.Enabled = enable;
            this.optStretch.Enabled = enable;

            this.lblButtonAltText.Enabled = enable;
            this.lblButtonColourise.Enabled = enable;
            this.lblButtonHeight.Enabled = enable;
            this.lblButtonHoffset.Enabled = enable;
            this.lblButtonVoffset.Enabled = enable;
            this.lblButtonWidth.Enabled = enable;
            this.txtButtonAltText.Enabled = enable;
        }
        /// <summary>
        /// Enables or disables the tick count, position and range inputs, their labels and the
        /// exclude-end-ticks checkbox as one group.
        /// </summary>
        private void enableTickControls(bool enable)
        {
            this.nud_TicksEnd.Enabled = enable;
            this.nud_TicksPerpendPosition.Enabled = enable;
            this.nud_TicksStart.Enabled = enable;
            this.nud_numTicks.Enabled = enable;

            this.lblTicksEnd.Enabled = enable;
            this.lblTicksPerpendPosition.Enabled = enable;
            this.lblTicksStart.Enabled = enable;
            this.lblNumTicks.Enabled = enable;
            this.chkExcludeEndTicks.Enabled = enable;
        }



    }
}
