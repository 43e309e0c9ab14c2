/*
 * Drives a dialog that edits a gradient shading and the look of its legend. The shading is a list
 * of data points, each with a colour, a value expression and a code-label expression. On load,
 * loadData copies the global imap.gradientFill into a working gradientFiller and builds parallel
 * control lists with one entry per data point; a control's list position and its Tag both equal
 * the point's index. Row inserts and deletes shift values along those lists and call insertCode or
 * deleteCode on the gradient, so the lists and the points stay the same length. Legend edits go
 * straight into the static legend, and legend colour buttons call delegates kept in their Tag.
 * DoApply parses the data boxes into the points, replaces the global gradientFill with a copy and
 * redraws the main form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Web;

#pragma warning disable 0219        //for suppressing the level of warning on unused variables while testing
#pragma warning disable 0168        //for suppressing the level of warning on unused variables while testing

using SliderBarCore;
namespace ZalleLia
{
    public partial class frmFill_Series : Form
    {
        /// <summary>
        /// Alpha that colourClick uses when it builds m_newColor1; this class never assigns it any
        /// other value.
        /// </summary>
        private byte m_opacity = 255;   //default, not visible in this dialog

        #region "REGION A - START - Attributes and enumerations"
        // PURPOSE
        //    All the private variables defined for this class

        //private attributes

        private Color m_newColor1;      //temporarily holds colour selected

        //for series (shading) tab
        private System.Collections.Generic.List<CheckBox> fixedCheckboxes = null;
        /// <summary>
        /// Parallel lists: entry i of each list belongs to gradientFill.dataPoints[i].
        /// frmFill_Series_Load seeds them with the two rows made by the designer, and loadData
        /// appends the middle rows.
        /// </summary>
        private System.Collections.Generic.List<Button> insertButtons;
        private System.Collections.Generic.List<Button> deleteButtons;
        private System.Collections.Generic.List<ColorButton> colourButtons;
        /// <summary>
        /// The label boxes and their number labels sit in tableLabels on the Labels tab and have
        /// one row for every data point, the first and last included.
        /// </summary>
        private System.Collections.Generic.List<insertTextbox> codeLabelBoxes;
        private System.Collections.Generic.List<Label> codeLabelLabels;
        private System.Collections.Generic.List<insertTextbox> dataBoxes;
        /// <summary>
        /// Working copy, built in loadData from the global gradient. Nothing reaches the global
        /// gradient until DoApply copies this one out, so closing with Cancel drops these edits.
        /// </summary>
        private gradientFiller gradientFill;        //the shading that will be assigned
        /// <summary>
        /// Static, so it outlives one dialog instance. loadData reuses it when it already exists
        /// and only re-points its grad. The static delegFrameColour, delegFillFrom and delegFillTo
        /// write to it.
        /// </summary>
        private static legendClass legend;        //the legend being edited

        /// <summary>
        /// Set around programmatic check-box and drop-down changes so that chkFixed_CheckedChanged
        /// and cmbColorModel_SelectedIndexChanged neither write back to the data points nor
        /// recompute colours.
        /// </summary>
        private bool m_dontUpdate = false;
        /// <summary>
        /// checkUpdateFormHeight resizes the form only while this is true; this class starts it at
        /// false.
        /// </summary>
        private bool m_autoSizeForm = false;

        /// <summary>
        /// Supplies picBoxMain.Image for measuring the legend and takes the redraw, redo and bitmap
        /// calls.
        /// </summary>
        private frmImageMaps m_mainForm;

        /// <summary>
        /// Set by every location, frame, font and visibility edit. DoApply calls SetupPicbox only
        /// when it is true, and frmFill_Series_Load clears it after loadData.
        /// </summary>
        private bool m_legendSizesChanged = false;      //used to redraw picBox if changed

        /// <summary>
        /// Kept apart from m_dontUpdate and used only for the legend location radio buttons and
        /// loadLegend. radCustomLocation_CheckedChanged and presetLocationChecked set it before
        /// unchecking the other radios, so the handlers those changes raise skip their legend
        /// writes.
        /// </summary>
        private bool dontUpdate = false;            //to prevent recursive Checked events

        public bool dontCloseColourDialog = false;   //For preventing the colorDialogs to closes immediately after choosing a colour.

        /// <summary>
        /// Signature of the four legend colour setters. An instance is kept in each legend
        /// ColorButton's Tag, and colourDialogLegend_Deactivate reads it back and calls it with the
        /// chosen colour.
        /// </summary>
        private delegate void ColorButtonDelegate(Color col);

        /// <summary>
        /// RGB triple with no alpha. HSL2RGB returns it, and it converts to and from
        /// System.Drawing.Color.
        /// </summary>
        public struct ColorRGB 
        {
          public byte R;
          public byte G;
          public byte B;

          public ColorRGB(System.Drawing.Color value) 
          {
            R = value.R;
            G = value.G;
            B = value.B;
           }

          /// <summary>
          /// The three-argument FromArgb gives alpha 255, so the conversion is implicit and loses
          /// nothing.
          /// </summary>
          public static implicit operator System.Drawing.Color(ColorRGB rgb)
          {
            Color c = System.Drawing.Color.FromArgb(rgb.R, rgb.G, rgb.B);
            return c;
          }
          /// <summary>
          /// Explicit because the Color's alpha is dropped.
          /// </summary>
          public static explicit operator ColorRGB(System.Drawing.Color c)
          {
            return new ColorRGB(c);
          }
        }
        #endregion "REGION A - END - Attributes and enumerations"

        #region "REGION B - START - Constructors and destructors"
        // PURPOSE
        //    Events and supporting code to initialize an instance of a class

        //set up data form
        public frmFill_Series(frmImageMaps mainForm)
        {
            m_mainForm = mainForm;
            InitializeComponent();

            //set up event handlers
            cmdColour1.CustomChangeEvent = new EventHandler(colourDialogSeries_Deactivate);
            // Series colour buttons report changes to colourDialogSeries_Deactivate, which reads
            // the row index from the button's Tag; cmdColour1 and cmdColour2 get int Tags in
            // frmFill_Series_Load. The four legend buttons use colourDialogLegend_Deactivate,
            // which calls the delegate kept in their Tag.
            cmdColour2.CustomChangeEvent = new EventHandler(colourDialogSeries_Deactivate);
            cmdFrameColour.CustomChangeEvent = new EventHandler(colourDialogLegend_Deactivate);
            cmdFillToColour.CustomChangeEvent = new EventHandler(colourDialogLegend_Deactivate);
            cmdFillFromColour.CustomChangeEvent = new EventHandler(colourDialogLegend_Deactivate);
            cmdFontColour.CustomChangeEvent = new EventHandler(colourDialogLegend_Deactivate);

        }
        #endregion "REGION B - END - Constructors and destructors"

        #region "REGION C - START - Event code"
        // PURPOSE
        //    All the events and code supporting them and public methods

        #region Colour Picker Code

        //used to pop up a colour selection dialog
        void colourClick(object sender, EventArgs e)
        {
            try
            {
                // The row index comes from the Tag through Convert.ToInt32, so a boxed int and a
                // numeric string both work.
                Button btn = (Button)sender;
                int index = Convert.ToInt32(btn.Tag);

                ColorDialog MyDialog = new ColorDialog();

                // The shared custom colour slots are passed in only when some exist; otherwise the
                // dialog opens with its defaults.
                if (@global.imap.customColours != null && @global.imap.customColours.Length > 0)
                    MyDialog.CustomColors = @global.imap.customColours;

                if (MyDialog.ShowDialog() == DialogResult.OK)
                {
                    @global.imap.customColours = new int[16];
                    // Stores the dialog's custom slots globally, so the next colour dialog opens
                    // with any colours added here.
                    @global.imap.customColours = MyDialog.CustomColors;

                    //keep the selected colour at the dialog's opacity
                    m_newColor1 = Color.FromArgb(m_opacity, MyDialog.Color.R, MyDialog.Color.G, MyDialog.Color.B);

                    //Without the below line, transparency will be set at 25% + color; this results in
                    //the colours being clear but semi-transparent rather than alpha coloured
                    Color col = Color.FromArgb(255, m_newColor1.R, m_newColor1.G, m_newColor1.B);
                    // The point always gets alpha 255 and is marked user-set, so
                    // gradientFill.setColours will keep it as an anchor.
                    gradientFill.dataPoints[index].color = col;
                    gradientFill.dataPoints[index].isSetByUser = true;

                    // The check box is ticked under m_dontUpdate. Its CheckedChanged handler
                    // therefore does not rewrite isSetByUser or recompute, because that happens
                    // just below.
                    if (fixedCheckboxes[index] != null)
                    {
                        m_dontUpdate = true;
                        SetUserColour(index, true);
                        m_dontUpdate = false;
                    }
                    // The gradient first recomputes its auto colours around the user-set points,
                    // then setColours copies colours and expressions back into the row controls.
                    gradientFill.setColours();
                    setColours();
                }
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        #endregion

        #region "REGION Z - Start - Legend code"



        //resize the legend
        private void resizeLegend()
        {
            // Measures against a Graphics made from the main picture box image, so the legend
            // dimensions match that bitmap. The custom Top, Left, Width and Height boxes are then
            // refreshed from the new size.
            Graphics g = GetGraphicsForSizing();
            legend.checkInitDims(g, false);
            // Graphics.FromImage creates a new object, so each caller of GetGraphicsForSizing
            // disposes it.
            g.Dispose();
            updateCustomDims();
        }
        #endregion "REGION Z   - END - Legend code"

        #region Data Series (Shading) Code

        //apply the changes and close the dialog
        private void cmdOK_Click(object sender, EventArgs e)
        {
            try
            {
                // If DoApply throws, Close is skipped and the dialog stays open with the error
                // shown.
                DoApply();
                Close();
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }
        //Converts HSL to RGB where h in [0 .. 1.0), sl [0 .. 1.0) and l [0 .. 1.0).
        static public ColorRGB HSL2RGB(double h, double sl, double l)
        {
            double v;
            double r, g, b;
            r = l;   // default to gray
            g = l;
            b = l;
            // v is the largest of the three channels: l*(1+s) when l is at most 0.5, otherwise
            // l+s-l*s. For example l=0.5 and s=1 give v=1.0. When v is 0 (l=0) the grey default,
            // which is black here, is kept.
            v = (l <= 0.5) ? (l * (1.0 + sl)) : (l + sl - l * sl);
            if (v > 0)
            {
                double m;
                double sv;
                int sextant;
                double fract, vsf, mid1, mid2;

                //m is smallest of R, G and B.
                m = l + l - v;
                // m = 2l - v is the smallest channel, and sv is the chroma as a fraction of v.
                // With l=0.5 and s=1: m=0 and sv=1.
                sv = (v - m) / v;
                // Scaling by 6 splits the hue circle into six sextants; the integer part picks the
                // sextant and fract is the position inside it. For example h=0.25 becomes 1.5,
                // giving sextant 1 and fract 0.5.
                h *= 6.0;
                sextant = (int)h;
                fract = h - sextant;
                // mid1 rises from m toward v across a sextant and mid2 falls from v toward m. With
                // v=1, sv=1 and fract=0.5: vsf=0.5, so mid1=0.5 and mid2=0.5, and sextant 1 gives
                // r=0.5, g=1, b=0.
                vsf = v * sv * fract;
                mid1 = m + vsf;
                mid2 = v - vsf;
                // h must be below 1.0. At h=1.0 the sextant is 6, no case matches, and the grey
                // default is returned.
                switch (sextant)
                {
                    case 0:
                        r = v;
                        g = mid1;
                        b = m;
                        break;
                    case 1:
                        r = mid2;
                        g = v;
                        b = m;
                        break;
                    case 2:
                        r = m;
                        g = v;
                        b = mid1;
                        break;
                    case 3:
                        r = m;
                        g = mid2;
                        b = v;
                        break;
                    case 4:
                        r = mid1;
                        g = m;
                        b = v;
                        break;
                    case 5:
                        r = v;
                        g = m;
                        b = mid2;
                        break;
                }
            }
            ColorRGB rgb;
            // Convert.ToByte rounds to the nearest value, with halves going to the even number,
            // and throws when the value falls outside 0..255. For example 0.5 becomes 127.5 and
            // rounds to 128.
            rgb.R = Convert.ToByte(r * 255.0f);
            rgb.G = Convert.ToByte(g * 255.0f);
            rgb.B = Convert.ToByte(b * 255.0f);
            return rgb;
        }


        //paint cells with background colour
        private void tableLayoutPanel2_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            //paint every other cell
            if ((e.Row % 2 == 0) && (e.Row < (tableLayoutPanel2.RowCount - 1)))
            {
                // Only even rows are filled grey, and the last row is left alone. For a RowCount
                // of 5, rows 0 and 2 are painted, while row 4 is skipped because it is the last
                // row.
                Graphics g = e.Graphics;
                Rectangle r = e.CellBounds;
                g.FillRectangle(new SolidBrush(Color.Gray), r);
            }
        }

        //add row and item to bottom of h table layout panel
        private void addNewTableRow()
        {
            // The row is always appended at the bottom. insertRow then shifts values downward, so
            // the new controls end up holding the last data point rather than the inserted one.
            tableLayoutPanel2.RowCount++;

            CheckBox chkFixedColour = new CheckBox();
            // Each new control's Tag is the list count before the Add below, which equals its
            // index once it is appended.
            chkFixedColour.Tag = fixedCheckboxes.Count; //index
            chkFixedColour.Text = "";
            chkFixedColour.Margin = new Padding(4, 6, 3, 3);
            chkFixedColour.Visible = false;
            chkFixedColour.CheckedChanged += new System.EventHandler(this.chkFixed_CheckedChanged);

            ColorButton cmdDataColour = new ColorButton(this.colourDialogSeries_Deactivate); ;
            setColourBrowseButton(cmdDataColour);
            cmdDataColour.Tag = colourButtons.Count; //index
            // A new row starts as an auto colour: the button offers and shows the automatic option
            // until a user picks a colour.
            cmdDataColour.allowAuto = true;
            cmdDataColour.isAuto = true;

            insertTextbox txtData = new insertTextbox(false, false);
            setInsertDataPopupMenu(txtData);
            txtData.Tag = dataBoxes.Count; //index
            // Dock Fill below stretches the box to the cell, so this width applies only until
            // layout runs.
            txtData.Width = 154 - 60;
            txtData.Margin = new Padding(3);
            txtData.TextChanged += new System.EventHandler(this.txtData1_TextChanged);
            txtData.Dock = DockStyle.Fill;

            Button cmdInsert = new Button();
            cmdInsert.Text = "+";
            cmdInsert.Click += new EventHandler(insertRow);
            cmdInsert.Width = 26;
            // The button takes its image, margin, size and flat look from cmdInsert1, and its text
            // is cleared; the "+" set above does not stay.
            setInsertButtonAsImage(cmdInsert);

            Button cmdDelete = new Button();
            cmdDelete.Text = "x";
            cmdDelete.Click += new EventHandler(deleteRow);
            cmdDelete.Width = 26;
            setDeleteButtonAsImage(cmdDelete);

            // All five controls go into row RowCount-1, the row just added.
            tableLayoutPanel2.Controls.Add(chkFixedColour
                , 0, tableLayoutPanel2.RowCount - 1);
            tableLayoutPanel2.Controls.Add(cmdDataColour
                , 1, tableLayoutPanel2.RowCount - 1);
            tableLayoutPanel2.Controls.Add(txtData
                , 2, tableLayoutPanel2.RowCount - 1);
            tableLayoutPanel2.Controls.Add(cmdInsert
                , 3, tableLayoutPanel2.RowCount - 1);
            tableLayoutPanel2.Controls.Add(cmdDelete
                , 4, tableLayoutPanel2.RowCount - 1);

            // Every list gets its new entry in the same call, so the lists keep equal lengths and
            // matching indexes.
            fixedCheckboxes.Add(chkFixedColour);
            colourButtons.Add(cmdDataColour);
            dataBoxes.Add(txtData);
            insertButtons.Add(cmdInsert);
            deleteButtons.Add(cmdDelete);
        }

        //add popup menu items
        private void setInsertDataPopupMenu(insertTextbox txt)
        {
            // Labels and inserted strings are paired by position: choosing "Use maximum value"
            // inserts "{max}".
            txt.popupMenuLabels.Add("Use maximum value");
            txt.popupMenuInsertedStrings.Add("{max}");

            txt.popupMenuLabels.Add("Use minimum value");
            txt.popupMenuInsertedStrings.Add("{min}");

            txt.Leave += new EventHandler(this.DataItemLeave);
        }

        public void DataItemLeave(object sender, EventArgs e)
        {
            // Reduces a data box's text to a form the parser expects. Text starting with "{max}"
            // or "{min}" becomes just that token. Otherwise only the leading run of digits and
            // dots is kept, and "0" is used when there is no such run. For example "12.5kg"
            // becomes "12.5", "-3" becomes "0" because '-' ends the run at once, and "{max}abc"
            // becomes "{max}".
            insertTextbox itb = sender as insertTextbox;
            if (itb != null)
            {
                string str = itb.Text;
                if (str.StartsWith("{max}"))
                {
                    str = "{max}";
                }
                else if (str.StartsWith("{min}"))
                {
                    str = "{min}";
                }
                else
                {
                    // Char.IsNumber also accepts numeric characters from other scripts, not only
                    // 0-9.
                    int i = 0;
                    while ((i < str.Length) && (Char.IsNumber(str[i]) || str[i].Equals('.')))
                    {
                        i++;
                    }
                    if (0 < i)
                    {
                        str = str.Substring(0, i);
                    }
                    else
                    {
                        str = "0";
                    }
                }
                // The text is written only when it differs, so input that is already clean raises
                // no TextChanged.
                if (str != itb.Text)
                {
                    itb.Text = str;
                }
            }
        }

        // Assign a default ToolTip to all buttons.
        private void setTooltips()
        {
            // A new ToolTip is created on every call, and FinaliseSeriesTable calls this after
            // each load, insert and delete.
            ToolTip ToolTip1 = new System.Windows.Forms.ToolTip();
            ToolTip1.ShowAlways = true;

            // The last insert button gets no tip, which matches disableEndButtons leaving it
            // disabled.
            for (int i = 0; i < insertButtons.Count - 1; i++)
            {
                ToolTip1.SetToolTip(insertButtons[i], "Insert data point after this row");
            }
            // The first and last delete buttons get no tips, the two that disableEndButtons always
            // disables.
            for (int i = 1; i < deleteButtons.Count - 1; i++)
            {
                ToolTip1.SetToolTip(deleteButtons[i], "Delete data point");
            }
        }

        //add row and item to bottom of table layout panel
        private void addNewLabelsTableRow()
        {
            RowStyle rowStyle;
            // tableLabels starts with RowCount 2 (a 20-pixel header row and a filler row). Each
            // call adds a row just above the filler. On the first call RowCount goes to 3, the
            // label reads "1", the style goes in at index 1 and the box edits dataPoints[0]; on
            // the second call the label reads "2" and the box edits dataPoints[1].
            tableLabels.RowCount++;

            Label lbl = new Label();
            lbl.Text = (tableLabels.RowCount - 2).ToString();
            rowStyle = new RowStyle(SizeType.Absolute, 30);
            // Inserting the style at RowCount-2 keeps the 100% filler style after every data row.
            tableLabels.RowStyles.Insert(tableLabels.RowCount - 2, rowStyle);


            insertTextbox txt = new insertTextbox(true, true);
            txt.popupMenuInsertedStrings.Add("{value}");
            txt.popupMenuLabels.Add("Insert value");
            txt.Dock = DockStyle.Fill;
            txt.Width = 200;
            // The data point must already exist, so insertRow calls gradientFill.insertCode before
            // it adds this row.
            txt.Text = gradientFill.dataPoints[tableLabels.RowCount - 3].codeLabelExpression;
            // txtLabel_Leave reads this Tag as the point index. Rows are only appended at the end,
            // so the Tag stays equal to the row's position.
            txt.Tag = tableLabels.RowCount - 3;
            txt.Leave += new System.EventHandler(this.txtLabel_Leave);
            

            codeLabelBoxes.Add(txt);
            codeLabelLabels.Add(lbl);

            tableLabels.Controls.Add(lbl
                , 0, tableLabels.RowCount - 2);
            tableLabels.Controls.Add(txt
                , 1, tableLabels.RowCount - 2);
        }

        private void txtLabel_Leave(object sender, EventArgs e)
        {
            insertTextbox txt = (insertTextbox)sender;
            int row = (int)txt.Tag;
            // loadData points legend.grad at gradientFill, so both writes normally land on the
            // same point. The legend is then resized, because a new label can change its width.
            gradientFill.dataPoints[row].codeLabelExpression = txt.Text;
            legend.grad.dataPoints[row].codeLabelExpression = txt.Text;
            resizeLegend();
        }

        //insert a new row into all series related tables
        private void insertRow(object sender, EventArgs e)
        {
            try
            {
                Button btn = (Button)sender;
                int index = Convert.ToInt32(btn.Tag);
                // No insert after the last row: with n points RowCount is n+1, so an index of n-1
                // or more returns at once. It also returns when the gradient refuses the new
                // point, and in that case no control is changed.
                if ((index >= (tableLayoutPanel2.RowCount - 2)) || (false == gradientFill.insertCode(index + 1)))
                    return;

                suspendAllLayout();

                // The table is hidden and layout is suspended, so the row shuffle below does not
                // repaint row by row.
                tableLayoutPanel2.Visible = false;

                addNewTableRow();
                addNewLabelsTableRow();

                // Copies each row's values from the row above, from the bottom up, freeing slot
                // index+1. For example, with 4 points and insert clicked on row 1, a row 4 is
                // appended and the copies run 3→4, 2→3, 1→2; row 2 then becomes the new point.
                for (int i = fixedCheckboxes.Count - 1; i > index; i--)
                {
                    fixedCheckboxes[i].Tag = i;
                    // Shifted rows become middle rows, so they may take auto colours. setColours
                    // later locks the last row again.
                    AllowAutoColour(i, true);

                    m_dontUpdate = true;
                    SetUserColour(i, fixedCheckboxes[i - 1].Checked);
                    m_dontUpdate = false;

                    colourButtons[i].Tag = i;
                    colourButtons[i].CenterColor = colourButtons[i - 1].CenterColor;
                    colourButtons[i].isAuto = colourButtons[i - 1].isAuto;

                    dataBoxes[i].Text = dataBoxes[i - 1].Text;
                    dataBoxes[i].Tag = dataBoxes[i - 1].Tag;

                    codeLabelBoxes[i].Text = codeLabelBoxes[i - 1].Text;

                    insertButtons[i].Tag = i;
                    insertButtons[i].Enabled = true;

                    deleteButtons[i].Enabled = true;
                    deleteButtons[i].Tag = i;
                }
                // The new row starts with the expression of the row it follows and with an auto
                // colour.
                dataBoxes[index + 1].Text = gradientFill.dataPoints[index].expression;
                // Not wrapped in m_dontUpdate. If the copied box was ticked, unticking it raises
                // chkFixed_CheckedChanged, which marks point index+1 as not user-set and
                // recomputes.
                SetUserColour(index + 1, false);
                colourButtons[index + 1].Enabled = true;


                // Order matters: the gradient recomputes first, then the legend is resized, then
                // setColours pushes colours and expressions into the rows and resets every Tag to
                // its row position, and finally the edit and button states are applied again.
                gradientFill.setColours();
                resizeLegend();
                setColours();
                FinaliseSeriesTable();

                // The label text for the new row comes from the gradient after the insert; the
                // value shifted into it by the loop is replaced.
                codeLabelBoxes[index + 1].Text = gradientFill.dataPoints[index + 1].codeLabelExpression;

                checkUpdateFormHeight();

                tableLayoutPanel2.Visible = true;

                resumeAllLayout();
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        //disable insert/delete within dataset of less than three items, so there is always at least one insert and one delete option
        private void disableEndButtons()
        {
            if (insertButtons != null && insertButtons.Count > 0)
            {
                // Insert is on for every row but the last, and off for all rows once there are 10
                // or more. With 3 rows, rows 0 and 1 are on; with 10 rows, none are.
                for (int i = insertButtons.Count, ct = 0; ct < i; ct++)
                {
                    insertButtons[ct].Enabled = (i - 1 <= ct) || (i >= 10) ? false : true;
                }
            }
            if (deleteButtons != null && deleteButtons.Count > 0)
            {
                // The first and last rows can never be deleted, whatever the count.
                deleteButtons[deleteButtons.Count - 1].Enabled = false;
                deleteButtons[0].Enabled = false;
            }
        }

        //delete a row from the instance data layout panel, colour tiles, min and max colour pickers
        //and delete a code level too
        private void deleteRow(object sender, EventArgs e)
        {
            // With RowCount at 3 or less only the two end points remain, and nothing is deleted.
            try
            {
                //if less than three, you cannot delete a row.
                if (tableLayoutPanel2.RowCount <= 3)
                    return;

                suspendAllLayout();

                tableLayoutPanel2.Visible = false;

                Button btn = (Button)sender;
                // The Tag is unboxed directly, so it must hold an int. frmFill_Series_Load
                // replaces the designer's string Tags with ints, and setColours and addNewTableRow
                // assign ints as well.
                int index = (int)btn.Tag;

                // Moves the values of rows index+1 onward up by one, over the deleted row. The
                // last row's controls, now a duplicate, are removed below. For example, deleting
                // row 2 of 5 copies 3→2 and 4→3, then removes row 4.
                for (int i = index; i < fixedCheckboxes.Count - 1; i++)
                {
                    //move values up one
                    fixedCheckboxes[i].Tag = i;
                    colourButtons[i].Tag = i;

                    // The tick state is copied under m_dontUpdate, so no data point flag changes
                    // here; deleteCode removes the point itself later.
                    m_dontUpdate = true;
                    SetUserColour(i, fixedCheckboxes[i + 1].Checked);
                    m_dontUpdate = false;

                    dataBoxes[i].Tag = i;
                    dataBoxes[i].BackColor = dataBoxes[i + 1].BackColor;
                    dataBoxes[i].Text = dataBoxes[i + 1].Text;
                    codeLabelBoxes[i].Text = codeLabelBoxes[i + 1].Text;

                    colourButtons[i].CenterColor = colourButtons[i + 1].CenterColor;
                    colourButtons[i].isAuto = colourButtons[i + 1].isAuto;

                    insertButtons[i].Tag = i;
                    deleteButtons[i].Tag = i;

                }
                //delete last row

                //get items
                CheckBox lastCheckbox = fixedCheckboxes[colourButtons.Count - 1];
                // The bottom controls are removed from both layouts and from every list, so the
                // lists stay the same length.
                ColorButton lastColourButton = colourButtons[colourButtons.Count - 1];
                insertTextbox lastDataBox = dataBoxes[dataBoxes.Count - 1];
                Button lastInsertButton = insertButtons[insertButtons.Count - 1];
                Button lastDeleteButton = deleteButtons[deleteButtons.Count - 1];
                insertTextbox lastLabelBox = codeLabelBoxes[dataBoxes.Count - 1];
                Label lastLabel = codeLabelLabels[dataBoxes.Count - 1];

                //remove from layouts
                tableLayoutPanel2.Controls.Remove(lastCheckbox);
                tableLayoutPanel2.Controls.Remove(lastColourButton);
                tableLayoutPanel2.Controls.Remove(lastDataBox);
                tableLayoutPanel2.Controls.Remove(lastInsertButton);
                tableLayoutPanel2.Controls.Remove(lastDeleteButton);
                tableLabels.Controls.Remove(lastLabelBox);
                tableLabels.Controls.Remove(lastLabel);


                //delete panel items
                fixedCheckboxes.Remove(lastCheckbox);
                colourButtons.Remove(lastColourButton);
                dataBoxes.Remove(lastDataBox);
                insertButtons.Remove(lastInsertButton);
                deleteButtons.Remove(lastDeleteButton);
                codeLabelBoxes.Remove(lastLabelBox);
                codeLabelLabels.Remove(lastLabel);

                // Both tables lose one row to match the removed controls.
                tableLayoutPanel2.RowCount--;
                tableLabels.RowCount--;

                tableLayoutPanel2.Visible = true;

                // Scrolls to the row that now follows the deleted one, or to the row now at that
                // index when the deleted row was near the end.
                if (index + 1 < insertButtons.Count)
                {
                    tableLayoutPanel2.ScrollControlIntoView(insertButtons[index + 1]);
                }
                else if (index < insertButtons.Count)
                {
                    tableLayoutPanel2.ScrollControlIntoView(insertButtons[index]);
                }


                // The point is removed only after the controls, so the lists and dataPoints have
                // the same count again before setColours indexes both.
                gradientFill.deleteCode(index);

                gradientFill.setColours();
                resizeLegend();
                setColours();
                FinaliseSeriesTable();

                checkUpdateFormHeight();

                resumeAllLayout();
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }

        }

        private void loadDataset()
        {
        }

        private void colourDialogLegend_Deactivate(object sender, EventArgs e)
        {
            try
            {
                ColorButton cb = sender as ColorButton;
                if (cb != null)
                {
                    // The Tag holds the setter that frmFill_Series_Load stored; a button with any
                    // other Tag does nothing here.
                    ColorButtonDelegate DoColourSet = cb.Tag as ColorButtonDelegate;
                    if (DoColourSet != null)
                    {
                        DoColourSet(cb.CenterColor);
                    }
                }
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void colourDialogSeries_Deactivate(object sender, EventArgs e)
        {
            try
            {
                ColorButton cb = sender as ColorButton;
                if (cb != null)
                {
                    // The row index comes from the button's Tag, which setColours keeps equal to
                    // the row position.
                    int index = Convert.ToInt32(cb.Tag);
                    // When the button allows auto and the automatic option is chosen, the point
                    // stops being an anchor and its colour will be recomputed. Otherwise the
                    // chosen colour is stored as a user-set anchor.
                    if (cb.allowAuto && cb.isAuto)
                    {
                        gradientFill.dataPoints[index].isSetByUser = false;
                    }
                    else
                    {
                        gradientFill.dataPoints[index].color = cb.CenterColor;
                        gradientFill.dataPoints[index].isSetByUser = true;
                    }

                    if (fixedCheckboxes[index] != null)
                    {
                        // The check box is synced under m_dontUpdate, so its handler does not
                        // write the flag a second time.
                        m_dontUpdate = true;
                        SetUserColour(index, gradientFill.dataPoints[index].isSetByUser);
                        m_dontUpdate = false;
                    }
                    gradientFill.setColours();
                    setColours();
                    this.Invalidate();
                }
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        #endregion "code to support shading"

        #region "Dialog load/save code"
        //load the dialog with colour and font info
        void loadLegend(legendClass leg)
        {
            // While dontUpdate is true, checking the location radios below does not write back to
            // the legend through presetLocationChecked or radCustomLocation_CheckedChanged. The
            // fill, frame, gradient and font handlers do still run and write the same values back.
            dontUpdate = true;

            chkVisible.Checked = leg.Visible;

            // Location controls are enabled only while the legend is visible.
            gbLocationCustom.Enabled = leg.Visible;
            gbLocationPreset.Enabled = leg.Visible;

            radCustomLocation.Checked = leg.isLocationCustom;
            radCustomLocation.Enabled = leg.Visible;

            // A preset radio is checked only for a preset location; with a custom location all
            // eight stay unchecked.
            if (false == leg.isLocationCustom)
            {
                switch (leg.locationPreset)
                {
                    case locationPresetEnum.bottomLeft:
                        radBottomLeft.Checked = true;
                        break;

                    case locationPresetEnum.bottomMid:
                        radBottomMid.Checked = true;
                        break;

                    case locationPresetEnum.bottomRight:
                        radBottomRight.Checked = true;
                        break;

                    case locationPresetEnum.midLeft:
                        radMidLeft.Checked = true;
                        break;

                    case locationPresetEnum.midRight:
                        radMidRight.Checked = true;
                        break;

                    case locationPresetEnum.topLeft:
                        radTopLeft.Checked = true;
                        break;

                    case locationPresetEnum.topMid:
                        radTopMid.Checked = true;
                        break;

                    case locationPresetEnum.topRight:
                        radTopRight.Checked = true;
                        break;
                }
            }

            updateCustomDims();

            // All fill controls are disabled first, and the fill type then enables only its own.
            cmbGradient.Enabled = false;
            cmbBrush.Enabled = false;
            cmdFillFromColour.Enabled = false;
            cmdFillToColour.Enabled = false;

            switch (leg.fillType)
            {
                case fillTypeEnum.none:
                    radNoFill.Checked = true;
                    break;

                case fillTypeEnum.gradient:
                    cmbGradient.Enabled = true;
                    radGradient.Checked = true;
                    cmdFillFromColour.Enabled = true;
                    cmdFillToColour.Enabled = true;
                    break;

                case fillTypeEnum.brush:
                    radBrush.Checked = true;
                    cmdFillFromColour.Enabled = true;
                    cmdFillToColour.Enabled = true;
                    break;
            }

            // These indexes follow the designer's item order: Solid, Horizontal, Vertical,
            // Rectangle, Oval.
            switch (leg.gradientType)
            {
                case gradientTypeEnum.solid:
                    cmbGradient.SelectedIndex = 0;
                    break;

                case gradientTypeEnum.horizontal:
                    cmbGradient.SelectedIndex = 1;
                    break;

                case gradientTypeEnum.vertical:
                    cmbGradient.SelectedIndex = 2;
                    break;

                case gradientTypeEnum.rectangle:
                    cmbGradient.SelectedIndex = 3;
                    break;

                case gradientTypeEnum.oval:
                    cmbGradient.SelectedIndex = 4;
                    break;
            }
            // Runs after the gradient type is known, so the "to" colour is disabled for a solid
            // fill.
            EnableColourControls();

            cmdFillFromColour.CenterColor = leg.fillFromColor;
            cmdFillToColour.CenterColor = leg.fillToColor;

            cmdFrameColour.CenterColor = leg.frameColour;
            txtFrameWidth.Text = leg.getFrameWidthStr();

            //if there is no frame, disable frame options
            switch (leg.frameStyle)
            {
                // With no frame, the frame colour and width controls are disabled.
                case frameStyleEnum.none:
                    cmbFrameStyle.SelectedIndex = 0;
                    lblFrameColour.Enabled = false;
                    lblFrameWidth.Enabled = false;
                    txtFrameWidth.Enabled = false;
                    cmdFrameColour.Enabled = false;
                    lblFillFrom.Enabled = false;
                    lblFillTo.Enabled = false;
                    break;

                case frameStyleEnum.singleLine:
                    cmbFrameStyle.SelectedIndex = 1;
                    break;

                case frameStyleEnum.doubleLine:
                    cmbFrameStyle.SelectedIndex = 2;
                    break;

                case frameStyleEnum.thickInner:
                    cmbFrameStyle.SelectedIndex = 3;
                    break;

                case frameStyleEnum.thickOuter:
                    cmbFrameStyle.SelectedIndex = 4;
                    break;
            }

            //look up and set defaults to any options if necessary
            InstalledFontCollection fontColl = new InstalledFontCollection();

            // -1 means not found. cmbFont starts empty and gets every installed family in
            // collection order, so a family index is also its combo index.
            int selectionArial = -1;
            int selectionTNR = -1;
            int selectionExisting = -1;

            //go through all fonts and look for defaults and existing selection
            for (int i = 0; i < fontColl.Families.Length; i++)
            {
                FontFamily ff = fontColl.Families[i];
                // The saved font name is matched exactly, while Arial and Times New Roman are
                // matched ignoring case.
                cmbFont.Items.Add(ff.Name);

                if (ff.Name == leg.fontName)
                {
                    selectionExisting = i;
                }
                else if (ff.Name.ToLower() == "arial")
                {
                    selectionArial = i;
                }
                else if (ff.Name.ToLower() == "times new roman")
                {
                    selectionTNR = i;
                }
            }

            //set preferred defaults
            if (selectionExisting >= 0)
            {
                // The saved font wins, then Arial, then Times New Roman, then the first installed
                // family.
                cmbFont.SelectedIndex = selectionExisting;
            }
            else if (selectionArial >= 0)
            {
                cmbFont.SelectedIndex = selectionArial;
            }
            else if (selectionTNR >= 0)
            {
                cmbFont.SelectedIndex = selectionTNR;
            }
            else
            {
                cmbFont.SelectedIndex = 0;
            }

            switch (leg.fontStyle)
            {
                case fontStyleEnum.regular:
                    cmbFontStyle.SelectedIndex = 0;
                    break;

                case fontStyleEnum.bold:
                    cmbFontStyle.SelectedIndex = 1;
                    break;

                case fontStyleEnum.italic:
                    cmbFontStyle.SelectedIndex = 2;
                    break;

                case fontStyleEnum.boldItalic:
                    cmbFontStyle.SelectedIndex = 3;
                    break;
            }

            cmbFontSize.Text = leg.fontSize.ToString();
            cmdFontColour.CenterColor = leg.fontColour;

            dontUpdate = false;
        }

        private void frmFill_Series_Load(object sender, EventArgs e)
        {
            // Layout stays suspended until the end of Load and is resumed by resumeAllLayout.
            suspendAllLayout();

            if (!@global.isStandAloneMode)
            {
                this.ShowIcon = false; // do not show icon on the taskbar
            }
            // The last top-level tab is restored only when its index is in range. Tree node i
            // matches tab i: Shading is 0 and Legend is 1.
            if ((@global.imap != null) && (@global.imap.gradientFill != null) && (@global.imap.gradientFill.seriesFormLastTabIndex < tabControlTopLevel.TabPages.Count))
            {
                tabControlTopLevel.SelectedIndex = @global.imap.gradientFill.seriesFormLastTabIndex;
                treeView1.SelectedNode = treeView1.Nodes[tabControlTopLevel.SelectedIndex];
            }

            // The selected shapes are recorded in history before editing, and redo is then turned
            // off.
            @global.imap.history.addShapeColl(@global.imap.selectedShapes);     //save the instance

            m_mainForm.enableRedoButton(false);         //cause redo to be wiped out
            m_mainForm.checkCreateShapeBitmaps();

            // Enter triggers OK and Escape triggers Cancel.
            this.AcceptButton = cmdOK;
            this.CancelButton = cmdCancel;

            //set up table layout panel with first two rows
            insertButtons = new System.Collections.Generic.List<Button>();
            // The lists are created here and not in the constructor, so any handler that indexes
            // them needs Load to have run first.
            deleteButtons = new System.Collections.Generic.List<Button>();
            colourButtons = new System.Collections.Generic.List<ColorButton>();
            codeLabelBoxes = new System.Collections.Generic.List<insertTextbox>();
            codeLabelLabels = new System.Collections.Generic.List<Label>();
            dataBoxes = new System.Collections.Generic.List<insertTextbox>();
            fixedCheckboxes = new System.Collections.Generic.List<CheckBox>();

            // These replace the designer's string Tags with ints. loadData's row loop later sets
            // fixedCheckboxes[i].Tag to i for i from 1 to count-2, which covers chkFixed2 when
            // there are more than two points.
            chkFixed1.Tag = 0;
            chkFixed2.Tag = 0;

            cmdColour1.Tag = 0;
            cmdColour2.Tag = 1;

            cmdDelete1.Tag = 0;
            cmdDelete2.Tag = 1;

            cmdInsert1.Tag = 0;

            // cmdInsert2 and cmdDelete2 take the image look of cmdInsert1 and cmdDelete1, in the
            // same way as rows added later.
            setInsertButtonAsImage(cmdInsert2);
            setDeleteButtonAsImage(cmdDelete2);


            // The two designer rows become entries 0 and 1 of each list.
            colourButtons.Add(cmdColour1);
            colourButtons.Add(cmdColour2);

            dataBoxes.Add(txtData1);
            dataBoxes.Add(txtData2);

            insertButtons.Add(cmdInsert1);
            insertButtons.Add(cmdInsert2);

            deleteButtons.Add(cmdDelete1);
            deleteButtons.Add(cmdDelete2);

            fixedCheckboxes.Add(chkFixed1);
            fixedCheckboxes.Add(chkFixed2);

            // Drops the designer's third row style, the 100% filler, leaving the two fixed
            // 30-pixel rows. Rows added later get no RowStyle of their own.
            tableLayoutPanel2.RowStyles.RemoveAt(2);

            // loadData must come before loadLegend, because it creates or re-points the static
            // legend that loadLegend reads.
            loadData();

            // Cleared after loadData so that loading alone does not count as a legend size change.
            m_legendSizesChanged = false;
            checkUpdateFormHeight();

            // The delete column becomes auto-size, with 50 kept as its width value.
            tableLayoutPanel2.ColumnStyles[4].Width = 50;
            tableLayoutPanel2.ColumnStyles[4].SizeType = SizeType.AutoSize;

            loadLegend(legend);

            //legend colour button events
            ColorButtonDelegate bd = new ColorButtonDelegate(delegFillFrom);
            // Fill-from, fill-to and frame use static setters, since they touch only the static
            // legend. The font setter is an instance method because it also recolours
            // lblFontSample.
            cmdFillFromColour.Tag = bd;

            bd = new ColorButtonDelegate(delegFillTo);
            cmdFillToColour.Tag = bd;

            bd = new ColorButtonDelegate(delegFontColour);
            cmdFontColour.Tag = bd;

            bd = new ColorButtonDelegate(delegFrameColour);
            cmdFrameColour.Tag = bd;

            // Runs after every row exists, so the end-row edit states and button states cover the
            // full list.
            FinaliseSeriesTable();

            // Fits the tab control to the form's current size.
            frmFill_Series_Resize(sender, e);

            // Added rows get their popup menu in addNewTableRow; the two designer boxes get theirs
            // here.
            setInsertDataPopupMenu(txtData1);
            setInsertDataPopupMenu(txtData2);

            resumeAllLayout();

            this.Invalidate();
        }

        private void FinaliseSeriesTable()
        {
            disableEndButtons();
            setTooltips();

            //only the start and end data series textboxes are editable
            int count = fixedCheckboxes.Count;
            for (int i = 0; i < count; i++)
            {
                // Only the first and last boxes are enabled and show the popup button. With count
                // 4, rows 0 and 3 are editable, and rows 1 and 2 show the values that setColours
                // takes from the gradient.
                dataBoxes[i].ShowButton = (i == 0) || ((i + 1) == count);
                dataBoxes[i].Enabled = (i == 0) || ((i + 1) == count);

            }
        }

        private void suspendAllLayout()
        {
            //suspend layout events clear during edits
            this.SuspendLayout();
            // Paired with resumeAllLayout. Load, insertRow and deleteRow call both around their
            // edits.
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanelSeries.SuspendLayout();
            tabControlTopLevel.SuspendLayout();
            tabPageSeries.SuspendLayout();
        }

        private void resumeAllLayout()
        {
            //resume layout events after edits
            this.ResumeLayout();
            // Resumes the same five containers that suspendAllLayout suspended.
            tableLayoutPanel2.ResumeLayout();
            tableLayoutPanelSeries.ResumeLayout();
            tabControlTopLevel.ResumeLayout();
            tabPageSeries.ResumeLayout();
        }

        //generic delegates

        static private void delegFrameColour(Color col)
        {
            // Static because it touches only the static legend.
            legend.frameColour = col;
        }



        private void delegFontColour(Color col)
        {
            // The sample label's colour changes as well, so the Font tab preview shows the new
            // colour.
            legend.fontColour = col;
            lblFontSample.ForeColor = col;
        }

        static private void delegFillFrom(Color col)
        {
            legend.fillFromColor = col;
        }

        static private void delegFillTo(Color col)
        {
            legend.fillToColor = col;
        }

        //check if the height of the form is less than num rows. If so, increase size.
        private void checkUpdateFormHeight()
        {
            //adjust the height to fit the number of data points - but no more than we can visually fit on the screen
            if (m_autoSizeForm)
            {
                // Allows 33 pixels per row on top of 120, capped at the screen height minus the
                // form's top and a 50-pixel margin. For example, RowCount 5 wants 285; on a
                // 1080-pixel screen with Top at 100 the cap is 930, so the height becomes 285.
                int desiredDataFormHeight = 120 + (33 * tableLayoutPanel2.RowCount);
                int topPosition = this.Top;
                int maximumWindowHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 50 - topPosition; //50p safety margin to ensure it fits vertically

                this.Height = (desiredDataFormHeight > maximumWindowHeight) ? maximumWindowHeight : desiredDataFormHeight;
            }
        }

        private void setColorModelDropDown(colorModelEnum c)
        {
            // Index 0 is RGB and index 1 is HSL, matching the designer's items. loadData calls
            // this under m_dontUpdate, so the change handler sets the model but skips the
            // recompute.
            switch (c)
            {
                case colorModelEnum.RGB:
                    cmbColorModel.SelectedIndex = 0;
                    break;

                case colorModelEnum.HSL:
                    cmbColorModel.SelectedIndex = 1;
                    break;
            }
        }

        private void setStepTypeDropDown(dataStepTypeEnum stepType)
        {
            // Index 0 is Stepped and index 1 is Continuous, matching the designer's items.
            switch (stepType)
            {
                case dataStepTypeEnum.stepped:
                    cmbStepType.SelectedIndex = 0;
                    break;

                case dataStepTypeEnum.continuous:
                    cmbStepType.SelectedIndex = 1;
                    break;
            }
        }
        //load the dialog with colour and min and max values
        private void loadData()
        {
            // When the global gradient is null, gradientFill keeps its current value, which is
            // null on a new dialog until the default is built below.
            if (@global.imap.gradientFill != null)
            {
                //this dialog should have been passed a colour and range set to work with.
                //If one has been set in the imap, then edit it instead
                //so changes to the one-true selection are made

                gradientFill = new gradientFiller(@global.imap.gradientFill);
            }

            // Disposed after the legend has been created or reset, since legendClass measures with
            // it.
            Graphics g = GetGraphicsForSizing();

            if (legend == null)
            {
                // The first dialog ever opened creates the static legend; later dialogs reuse it.
                legend = new legendClass(g, gradientFill);
            }
            else
            {
                legend.grad = gradientFill;
            }

            // Saved legend settings are copied in when they exist; otherwise the legend resets to
            // defaults sized against the picture.
            if ((@global.imap.gradientFill != null) && (@global.imap.gradientFill.legend != null))
            {
                legend.CopyDialogSettings(@global.imap.gradientFill.legend);        //copy in saved settings
            }
            else
            {
                legend.setDefault(g);
            }
            g.Dispose();

            // Re-points the legend at the working gradient after the copy, so the legend reads
            // this gradient's points.
            legend.grad = gradientFill;

            // When the gradient is missing or empty, a default grouping is built and the legend is
            // pointed at it.
            if ((gradientFill == null) || (gradientFill.dataPoints.Count == 0))
            {
                gradientFill = new gradientFiller();
                gradientFill.setDefaultDataGrouping();
                legend.grad = gradientFill;
            }

            // The drop-downs mirror the gradient here without triggering a recompute.
            m_dontUpdate = true;
            setColorModelDropDown(gradientFill.colorModel);
            setStepTypeDropDown(gradientFill.stepType);
            m_dontUpdate = false;

            //get the data to display
            //create the rows
            gradientFill.setColours();

            //min and max always highest and lowest colours
            if (gradientFill.dataPoints.Count > 2)
            {
                // With more than two points, row 1 (chkFixed2 and cmdColour2) is a middle row, so
                // it may take an auto colour.
                AllowAutoColour(1, true);
            }

            //for the other rows
            for (int i = 1; i < gradientFill.dataPoints.Count - 1; i++)
            {
                // One row is appended per middle point, so with the two designer rows each list
                // ends up with exactly dataPoints.Count entries. For example, 4 points add 2 rows,
                // for 4 in all.
                addNewTableRow();
                fixedCheckboxes[i].Tag = i;
                SetUserColour(i, gradientFill.dataPoints[i].isSetByUser);
            }

            for (int i = 0; i < gradientFill.dataPoints.Count; i++)
            {
                // Label rows are added for every point, first and last included.
                addNewLabelsTableRow();
                codeLabelBoxes[i].Text = gradientFill.dataPoints[i].codeLabelExpression;
            }


            // Copies the computed colours and expressions into the rows and resets every Tag to
            // its position.
            setColours();

            //always set first and last colours manually
            SetUserColour(0, true);             //by default, start and end colours cannot be changed by the gradient fill gradientFiller
            // The two end rows are always user-set anchors with no auto option.
            AllowAutoColour(0, false);

            SetUserColour(fixedCheckboxes.Count - 1, true);
            AllowAutoColour(fixedCheckboxes.Count - 1, false);

            // The stored value must lie within 0..10, the control's range; otherwise assigning
            // Value throws ArgumentOutOfRangeException.
            nud_DecimalPlaces.Value = @global.imap.legendDecimalPlaces;
        }

        //set colours in table.
        private void setColours()
        {
            // Reads dataPoints[i] for each colour button, so the lists must not be longer than the
            // point list.
            for (int i = 0; i < colourButtons.Count; i++)
            {
                // Tags are reset from the row positions, which repairs any Tags left stale by row
                // shifts.
                colourButtons[i].Tag = i;
                dataBoxes[i].Tag = i;

                insertButtons[i].Tag = i;
                deleteButtons[i].Tag = i;

                colourButtons[i].CenterColor = gradientFill.dataPoints[i].color;
                dataBoxes[i].Text = gradientFill.dataPoints[i].expression;

            }

            //always set last and end colours userset
            SetUserColour(fixedCheckboxes.Count - 1, true);
            AllowAutoColour(fixedCheckboxes.Count - 1, false);
        }

        //set whether the colour is user-set and not auto-generated
        private void SetUserColour(int rowIndex, bool UserColour)
        {
            // Setting Checked raises chkFixed_CheckedChanged when the value changes. Callers that
            // must not touch the data point wrap this call in m_dontUpdate.
            fixedCheckboxes[rowIndex].Checked = UserColour;
            colourButtons[rowIndex].isAuto = !UserColour;

        }

        //set whether the colour is user-set and not auto-generated
        private void AllowAutoColour(int rowIndex, bool allow)
        {
            // A disabled check box together with allowAuto false means the colour can only be set
            // by the user.
            fixedCheckboxes[rowIndex].Enabled = allow;
            colourButtons[rowIndex].allowAuto = allow;
        }



        //copy the look and position of a existing button to a new button control
        private void CopyButtonsettings(Button btn, Button Frombtn)
        {
            //copy the button look from the original button
            Bitmap i = new Bitmap(Frombtn.Image);

            //insert data button with an arrow picture
            btn.Image = i;
            // Each button gets its own Bitmap copy of the source image, so no two buttons share
            // one Image.
            btn.Margin = new Padding(Frombtn.Margin.Left, Frombtn.Margin.Top,
                Frombtn.Margin.Right, Frombtn.Margin.Bottom);
            btn.FlatAppearance.BorderSize = Frombtn.FlatAppearance.BorderSize;
            btn.FlatStyle = Frombtn.FlatStyle;
            // Text is cleared so that only the image shows.
            btn.Text = "";
            btn.Size = new Size(Frombtn.Size.Width, Frombtn.Size.Height);
        }
        private void setColourBrowseButton(Button colourBtn)
        {
            //colour picker button
            colourBtn.Width = cmdColour1.Width;
            // Added colour buttons take their size, style and margin from cmdColour1, so every row
            // lines up in column 1.
            colourBtn.Height = cmdColour1.Height;
            colourBtn.FlatStyle = cmdColour1.FlatStyle;
            colourBtn.Margin = new Padding(cmdColour1.Margin.Left, cmdColour1.Margin.Top,
                cmdColour1.Margin.Right, cmdColour1.Margin.Bottom);
        }
        //copy the look and position of a existing button to a new button control
        void setInsertButtonAsImage(Button btn)
        {
            CopyButtonsettings(btn, cmdInsert1);

        }
        //copy the look and position of a existing button to a new button control
        void setDeleteButtonAsImage(Button btn)
        {
            CopyButtonsettings(btn, cmdDelete1);
        }

        private void radRGB_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                //force updated data
                gradientFill.colorModel = colorModelEnum.RGB;
                // Same effect as choosing RGB in cmbColorModel, but with no m_dontUpdate check.
                gradientFill.setColours();
                setColours();
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void radHSL_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                //force updated data
                gradientFill.colorModel = colorModelEnum.HSL;
                gradientFill.setColours();
                setColours();
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }


        //called whenever a given row's fixed settings are updated. To force a set as a user-set item, this updates
        //the underlying data item in the gradientFiller data list.
        private void chkFixed_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (false == m_dontUpdate)
                {
                    CheckBox chkBox = (CheckBox)sender;
                    int index = (int)chkBox.Tag;

                    // The point's anchor flag and the button's auto state follow the tick.
                    gradientFill.dataPoints[index].isSetByUser = chkBox.Checked;
                    colourButtons[index].isAuto = !chkBox.Checked;

                    if (false == chkBox.Checked)    //if userset removed, then recompute
                    {
                        gradientFill.setColours();
                        setColours();
                    }

                }
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Closes without DoApply, so working gradient edits are dropped. Legend edits stay
                // on the static legend, but loadData overwrites them from the saved legend next
                // time, if one exists.
                this.Invalidate();

                this.Close();
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void radContinuous_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only the step type changes; no colours are recomputed.
                gradientFill.stepType = dataStepTypeEnum.continuous;
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void radStepped_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                gradientFill.stepType = dataStepTypeEnum.stepped;
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void cmbColorModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any index other than 0 selects HSL.
                if (cmbColorModel.SelectedIndex == 0)
                {
                    gradientFill.colorModel = colorModelEnum.RGB;
                }
                else
                {
                    gradientFill.colorModel = colorModelEnum.HSL;
                }

                // During loadData only the model is stored; the recompute and repaint happen on
                // user changes.
                if (!m_dontUpdate)
                {
                    gradientFill.setColours();
                    setColours();
                    this.Invalidate();
                    this.Refresh();
                }
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void cmbStepType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any index other than 0 selects continuous; the step type does not affect the row
                // colours shown here.
                if (cmbStepType.SelectedIndex == 0)
                {
                    gradientFill.stepType = dataStepTypeEnum.stepped;
                }
                else
                {
                    gradientFill.stepType = dataStepTypeEnum.continuous;
                }
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }
        private void DoApply()
        {
            //wipe out the undo cache, since lack of colour edits means undo for that feature would be gone

            if ((@global.imap != null) && (@global.imap.history != null))
            {
                // Undo history is cleared before the shapes take the new gradient.
                @global.imap.ResetHistory();
            }

            // The working gradient gets its own legend if it has none, and the dialog's legend
            // settings are copied into it.
            if (gradientFill.legend == null)
            {
                gradientFill.legend = new legendClass(null, gradientFill);
            }
            gradientFill.legend.CopyDialogSettings(legend);

            // dataBoxes and dataPoints have equal counts, so each box parses into the point of the
            // same index, with the gradient's min and max used for the "{min}" and "{max}" tokens.
            for (int i = 0; i < dataBoxes.Count; i++)
            {
                gradientFill.dataPoints[i].setCodeValueFromText(dataBoxes[i].Text, gradientFill.minDataValue, gradientFill.maxDataValue);
            }
            // The global gradient is replaced by a copy, so later edits in this dialog do not
            // reach it until the next apply.
            gradientFill.updateDataPoints();
            @global.imap.gradientFill = new gradientFiller(gradientFill);
            // The shapes take the new gradient first, and the code labels are then evaluated on
            // it.
            @global.imap.shapes.setGradientFill(@global.imap.gradientFill);
            @global.imap.gradientFill.setCodeLabelsFromExpression();
            //if the picbox needs updating, update it
            if (m_legendSizesChanged)
            {
                // The picture box is rebuilt only after legend size or placement edits, while a
                // redraw always happens.
                m_mainForm.SetupPicbox();
            }
            m_mainForm.redrawBox();
        }
        private void cmdApply_Click(object sender, EventArgs e)
        {
            try
            {
                DoApply();
                // Copies the stored legend back into the dialog's legend so both match, then
                // refreshes the custom location boxes, since SetupPicbox may have changed the
                // picture size.
                legend.CopyDialogSettings(@global.imap.gradientFill.legend);     //copy back settings so they can be saved again in new form
                updateCustomDims();
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private Graphics GetGraphicsForSizing()
        {
            // Needs picBoxMain.Image to be non-null. The caller owns and must dispose the returned
            // Graphics.
            return Graphics.FromImage(m_mainForm.picBoxMain.Image);
        }

        private void updateCustomDims()
        {
            Graphics g = GetGraphicsForSizing();
            // The four boxes show the legend's current position and size in centimetres, measured
            // against the picture.
            txtCustomTop.Text = legend.getTopCm(g);
            txtCustomLeft.Text = legend.getLeftCm(g);
            txtCustomWidth.Text = legend.getWidthCm(g);
            txtCustomHeight.Text = legend.getHeightCm(g);
            g.Dispose();
        }


        private void colourPicker1_Load(object sender, EventArgs e)
        {

        }

        private void colourPicker1_Click(object sender, EventArgs e)
        {
        }

        private void frmFill_Series_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Invalidate();
        }

        private void frmFill_Series_Resize(object sender, EventArgs e)
        {
            try
            {
                // The tab control is kept 40 pixels shorter and 110 pixels narrower than the form,
                // leaving room for the tree and the button row. At the minimum size of 480x309 it
                // becomes 370x269.
                tabControlTopLevel.Height = this.Height - 40;
                tabControlTopLevel.Width = this.Width - 110;
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Node i selects tab i; the tree has two nodes for the two top-level tabs.
            tabControlTopLevel.SelectedIndex = e.Node.Index;
        }

        private void radCustomLocation_CheckedChanged(object sender, EventArgs e)
        {
            // When a preset is clicked, presetLocationChecked unchecks this radio under dontUpdate
            // and this body is skipped. So in practice it runs when the user checks the custom
            // radio.
            if (!dontUpdate)
            {
                dontUpdate = true;

                // Unchecking each preset raises its handler, which disables gbLocationCustom but,
                // because of dontUpdate, writes nothing to the legend.
                radBottomLeft.Checked = false;
                radBottomMid.Checked = false;
                radBottomRight.Checked = false;
                radMidLeft.Checked = false;
                radMidRight.Checked = false;
                radTopLeft.Checked = false;
                radTopMid.Checked = false;
                radTopRight.Checked = false;

                dontUpdate = false;

                // The group box is re-enabled here, after the preset handlers disabled it.
                legend.isLocationCustom = true;
                gbLocationCustom.Enabled = radCustomLocation.Checked;
                m_legendSizesChanged = true;
            }

        }

        private void presetLocationChecked(locationPresetEnum loc)
        {
            // Disabling the custom group happens even while dontUpdate is set, so during
            // loadLegend a checked preset also leaves the custom boxes disabled.
            gbLocationCustom.Enabled = false;
            if (!dontUpdate)
            {
                dontUpdate = true;
                radCustomLocation.Checked = false;
                legend.locationPreset = loc;
                legend.isLocationCustom = false;
                dontUpdate = false;
                m_legendSizesChanged = true;
            }
        }

        private void radTopLeft_CheckedChanged(object sender, EventArgs e)
        {
            // Each preset radio passes its own position to presetLocationChecked.
            presetLocationChecked(locationPresetEnum.topLeft);

        }

        private void radTopMid_CheckedChanged(object sender, EventArgs e)
        {
            presetLocationChecked(locationPresetEnum.topMid);
        }

        private void radTopRight_CheckedChanged(object sender, EventArgs e)
        {
            presetLocationChecked(locationPresetEnum.topRight);

        }

        private void radMidLeft_CheckedChanged(object sender, EventArgs e)
        {
            presetLocationChecked(locationPresetEnum.midLeft);
        }

        private void radMidRight_CheckedChanged(object sender, EventArgs e)
        {
            presetLocationChecked(locationPresetEnum.midRight);
        }

        private void radBottomLeft_CheckedChanged(object sender, EventArgs e)
        {
            presetLocationChecked(locationPresetEnum.bottomLeft);
        }

        private void radBottomMid_CheckedChanged(object sender, EventArgs e)
        {
            presetLocationChecked(locationPresetEnum.bottomMid);
        }

        private void radBottomRight_CheckedChanged(object sender, EventArgs e)
        {
            presetLocationChecked(locationPresetEnum.bottomRight);
        }

        private void chkVisible_CheckedChanged(object sender, EventArgs e)
        {
            // The custom boxes are enabled only when the legend is visible and uses a custom
            // location.
            gbLocationCustom.Enabled = (chkVisible.Checked && legend.isLocationCustom);
            radCustomLocation.Enabled = (chkVisible.Checked);
            gbLocationPreset.Enabled = chkVisible.Checked;

            legend.Visible = chkVisible.Checked;
            m_legendSizesChanged = true;
        }

        private void radGradient_CheckedChanged(object sender, EventArgs e)
        {
            // Gradient fill enables the gradient list and then the colour buttons that list
            // allows.
            cmbGradient.Enabled = true;
            cmbBrush.Enabled = false;
            EnableColourControls();
            legend.fillType = fillTypeEnum.gradient;
        }

        private void EnableColourControls()
        {
            // The from colour follows the gradient list's enabled state. The to colour also needs
            // a non-solid gradient: for example, horizontal enables both colours, solid enables
            // only the from colour, and no fill disables both.
            bool val = cmbGradient.Enabled;
            lblFillFrom.Enabled = val;
            cmdFillFromColour.Enabled = val;
            if (val && (legend.gradientType == gradientTypeEnum.solid))
            {
                val = false;
            }
            lblFillTo.Enabled = val;
            cmdFillToColour.Enabled = val;
        }

        private void radBrush_CheckedChanged(object sender, EventArgs e)
        {
            // Brush fill enables both colours and the brush list; the designer hides these brush
            // controls.
            lblFillTo.Enabled = true;
            lblFillFrom.Enabled = true;
            cmdFillFromColour.Enabled = true;
            cmdFillToColour.Enabled = true;

            cmbBrush.Enabled = true;
            legend.fillType = fillTypeEnum.brush;

        }

        private void cmbFrameStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is None, and only a real frame style enables frame colour and width. The
            // switch follows the designer's item order.
            bool val = (cmbFrameStyle.SelectedIndex > 0);
            lblFrameColour.Enabled = val;
            cmdFrameColour.Enabled = val;
            lblFrameWidth.Enabled = val;
            txtFrameWidth.Enabled = val;

            switch (cmbFrameStyle.SelectedIndex)
            {
                case 0:
                    legend.frameStyle = frameStyleEnum.none;
                    break;

                case 1:
                    legend.frameStyle = frameStyleEnum.singleLine;
                    break;

                case 2:
                    legend.frameStyle = frameStyleEnum.doubleLine;
                    break;

                case 3:
                    legend.frameStyle = frameStyleEnum.thickInner;
                    break;

                case 4:
                    legend.frameStyle = frameStyleEnum.thickOuter;
                    break;
            }
            m_legendSizesChanged = true;

        }

        private void cmdFillFromColour_Click(object sender, EventArgs e)
        {

        }

        private void cmdFillToColor_Click(object sender, EventArgs e)
        {

        }

        private void txtCustomTop_Leave(object sender, EventArgs e)
        {
            try
            {
                Graphics g = GetGraphicsForSizing();
                // The legend parses the entered value and returns its own text for it, which
                // replaces what was typed.
                txtCustomTop.Text = legend.setCustomTop(g, txtCustomTop.Text);
                g.Dispose();
                m_legendSizesChanged = true;
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void txtCustomLeft_Leave(object sender, EventArgs e)
        {
            try
            {
                Graphics g = GetGraphicsForSizing();
                txtCustomLeft.Text = legend.setCustomLeft(g, txtCustomLeft.Text);
                g.Dispose();
                m_legendSizesChanged = true;
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void txtCustomHeight_Leave(object sender, EventArgs e)
        {
            try
            {
                Graphics g = GetGraphicsForSizing();
                txtCustomHeight.Text = legend.setCustomHeight(g, txtCustomHeight.Text);
                g.Dispose();
                m_legendSizesChanged = true;
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void txtCustomWidth_Leave(object sender, EventArgs e)
        {
            try
            {
                Graphics g = GetGraphicsForSizing();
                txtCustomWidth.Text = legend.setCustomWidth(g, txtCustomWidth.Text);
                g.Dispose();
                m_legendSizesChanged = true;
            }
            catch (Exception ex)
            {
                // Display the error and stack trace.
                @global.msgBox_error(ex.Message);
            }
        }

        private void radNoFill_CheckedChanged(object sender, EventArgs e)
        {
            // No fill disables the gradient list, and EnableColourControls then disables both
            // colours.
            legend.fillType = fillTypeEnum.none;
            cmbGradient.Enabled = false;
            cmbBrush.Enabled = false;
            EnableColourControls();
        }

        private void gbFill_Enter(object sender, EventArgs e)
        {

        }

        private void getStringSize(string text)
        {

        }

        private void cmbFontStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cases follow the designer's order: Regular, Bold, Italic, Bold Italic. The sample
            // label is rebuilt in the same style.
            switch (cmbFontStyle.SelectedIndex)
            {
                case 0:
                    legend.fontStyle = fontStyleEnum.regular;
                    lblFontSample.Font = new Font(lblFontSample.Font, FontStyle.Regular);
                    break;

                case 1:
                    legend.fontStyle = fontStyleEnum.bold;
                    lblFontSample.Font = new Font(lblFontSample.Font, FontStyle.Bold);
                    break;

                case 2:
                    legend.fontStyle = fontStyleEnum.italic;
                    lblFontSample.Font = new Font(lblFontSample.Font, FontStyle.Italic);
                    break;

                case 3:
                    legend.fontStyle = fontStyleEnum.boldItalic;
                    lblFontSample.Font = new Font(lblFontSample.Font, (FontStyle.Italic | FontStyle.Bold));
                    break;
            }
            m_legendSizesChanged = true;
        }

        private void cmbFontSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            getFontSize();
        }

        private void getFontName()
        {
            // cmbFont is editable, so the name can be typed and need not be in the list.
            legend.fontName = cmbFont.Text;            
            // The sample keeps its current size and takes the new family.
            lblFontSample.Font = new Font(cmbFont.Text, lblFontSample.Font.Size);
            m_legendSizesChanged = true;
        }

        private void cmbFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            getFontName();
        }

        private void cmbGradient_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Cases follow the designer's item order; EnableColourControls then turns the to
            // colour off for Solid.
            switch (cmbGradient.SelectedIndex)
            {
                case 0:
                    legend.gradientType = gradientTypeEnum.solid;
                    break;

                case 1:
                    legend.gradientType = gradientTypeEnum.horizontal;
                    break;

                case 2:
                    legend.gradientType = gradientTypeEnum.vertical;
                    break;

                case 3:
                    legend.gradientType = gradientTypeEnum.rectangle;
                    break;

                case 4:
                    legend.gradientType = gradientTypeEnum.oval;
                    break;
            }
            EnableColourControls();

        }

        private void txtFrameWidth_Leave(object sender, EventArgs e)
        {
            // The legend parses the width and returns its own text for it, which is written back
            // to the box.
            txtFrameWidth.Text = legend.setFrameWidth(txtFrameWidth.Text);
            m_legendSizesChanged = true;
        }

        private void treeView1_KeyUp(object sender, KeyEventArgs e)
        {
            // Arrow keys in the tree move the top-level tab by one step, and focus is returned to
            // the tree.
            if (e.KeyCode == Keys.Down)
            {
                tabControlTopLevel.SelectedIndex += 1;
            }
            else if (e.KeyCode == Keys.Up)
            {
                tabControlTopLevel.SelectedIndex -= 1;
            }
            treeView1.Focus();
        }

        private void txtData1_TextChanged(object sender, EventArgs e)
        {

        }

        private void txtData1_Leave(object sender, EventArgs e)
        {
            insertTextbox itb = (insertTextbox)sender;
            if ((null == itb.Text) || (string.Empty == itb.Text))
            {
                // An empty box becomes "{mid}". DataItemLeave, subscribed later in
                // frmFill_Series_Load, also handles txtData1 and runs after this handler.
                itb.Text = "{mid}";
            }
        }

        #endregion "Dialog load/save code"

        #endregion "REGION C   - END - Event code"

        private void helpBtn_Click(object sender, EventArgs e)
        {
            // The shading page and any unmatched index use the colours topic; the legend page
            // picks a topic from its sub-tab, which runs Location, Backdrop, Font, Labels at
            // indexes 0 to 3.
            HelpOpener.eHelpIds ids = HelpOpener.eHelpIds.IDH_MAP_LEGEND_COLOURS;      //0 is tree defaults to 0
            int index = tabControlTopLevel.SelectedIndex;
            switch(index)
            {                
                case 0:
                    ids = HelpOpener.eHelpIds.IDH_MAP_LEGEND_COLOURS;
                    break;

                case 1:
                    switch (tabControlLegend.SelectedIndex)
                    {
                        case 0:
                            ids = HelpOpener.eHelpIds.IDH_MAP_LEGEND_LOCATION;
                            break;

                        case 1:
                            ids = HelpOpener.eHelpIds.IDH_MAP_LEGEND_BACKDROP;
                            break;

                        case 2:
                            ids = HelpOpener.eHelpIds.IDH_MAP_LEGEND_FONT;
                            break;

                        case 3:
                            ids = HelpOpener.eHelpIds.IDH_MAP_LEGEND_LABELS;
                            break;
                    }
                    break;


            }
            HelpOpener.ShowHelp(this, ids);
        }

        private void getFontSize()
        {
            // The size comes from legend.fontSize; only cmbFontSize_Leave writes that field from
            // the combo text.
            lblFontSample.Font = new Font(lblFontSample.Font.FontFamily, legend.fontSize);

            //now centre it
            Graphics g = lblFontSample.CreateGraphics();
            SizeF size = g.MeasureString(lblFontSample.Text, lblFontSample.Font);
            // Centres the sample text in its panel. For example, a 184x74 panel and 60x15 text
            // give Left 62 and Top 29.
            lblFontSample.Left = (int)(((float)panelFontSample.Width - size.Width) / 2);
            lblFontSample.Top = (int)(((float)panelFontSample.Height - size.Height) / 2);

            m_legendSizesChanged = true;
        }

        private void cmbFontSize_Leave(object sender, EventArgs e)
        {
            if (cmbFontSize.Text != null)
            {
                // The text is passed through convert.stringToInt and written back, so the box then
                // shows the integer that Convert.ToInt32 parses below.
                cmbFontSize.Text = convert.stringToInt(cmbFontSize.Text).ToString();
            }
            legend.fontSize = Convert.ToInt32(cmbFontSize.Text);
            // Sizes below 1 are clamped to 1, so "0" becomes 1 in both the legend and the box.
            if (legend.fontSize < 1)
            {
                legend.fontSize = 1;
                cmbFontSize.Text = "1";

            }
            getFontSize();

        }

        private void cmbFont_Leave(object sender, EventArgs e)
        {
            getFontName();
        }

        private void nud_DecimalPlaces_ValueChanged(object sender, EventArgs e)
        {
            // Written straight to the global map, so this takes effect without Apply and stays
            // after Cancel.
            @global.imap.legendDecimalPlaces = (int)nud_DecimalPlaces.Value;
        }
    }
}
