/*
 * Lays out and paints a colour key for a map image: one filled swatch and text label per data
 * point of the attached gradientFiller. Sizing starts from measured label text in
 * setActualMinDims, then squashFromTop or stretchFromSides picks a column count that fits the box,
 * and setSpacing spreads rows and columns over outerRec. For preset positions the box is placed
 * outside the image, checkExtendImage enlarges the bitmap to make room, and drawLegend paints it
 * with negative coordinates clamped to zero. unknownLocation keeps default placement pending until
 * the first drawContent.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Globalization;

using SliderBarCore;
namespace ZalleLia {
    /// <summary>
    /// Marked serializable so the public style fields, both rectangles and colourBoxHeight persist;
    /// fields flagged NonSerialized are layout scratch values that are rebuilt from measurement.
    /// </summary>
    [Serializable()]
    public class legendClass {
        /// <summary>
        /// Filled only by the constructor that takes series lists; the measuring and drawing code
        /// reads labels and colours from grad's data points instead.
        /// </summary>
        public List<Color> colours;
        public List<string> codeLabels;
        public frameStyleEnum frameStyle;
        public bool Visible;
        public locationPresetEnum locationPreset;
        public bool isLocationCustom;
        public fillTypeEnum fillType;
        public Color fillFromColor, fillToColor;
        public int fontSize;
        public fontStyleEnum fontStyle;
        public string fontName;
        public Color fontColour, frameColour;
        /// <summary>
        /// Pen width in pixels for one frame line; getFrameThickness multiplies it by the number of
        /// line widths the chosen frame style occupies.
        /// </summary>
        public int frameWidth;
        public gradientTypeEnum gradientType;
        public Rectangle innerRec; //the gradient
        /// <summary>
        /// Pixel coordinates relative to the map image; a preset layout may leave it partly or
        /// wholly outside the image to ask checkExtendImage for extra room.
        /// </summary>
        public Rectangle outerRec; //the whole box
        [NonSerialized()] private const int MAX_BORDER_WIDTH = 10;
        [NonSerialized()] private const int MIN_PADDING = 16;
        /// <summary>
        /// Starts at MIN_PADDING, but setSpacing overwrites it with the computed vertical gap, so
        /// it is not a fixed margin.
        /// </summary>
        [NonSerialized()] private int padding = MIN_PADDING;
        /// <summary>
        /// Side length of one square swatch, taken from the tallest measured label, so swatches
        /// scale with font size.
        /// </summary>
        private Int32 colourBoxHeight;
        [NonSerialized()] private Int32 maxCodeLabelHeight;
        /// <summary>
        /// Column count chosen by squashFromTop or stretchFromSides and later read by drawContent
        /// to decide where each column wraps.
        /// </summary>
        [NonSerialized()] private int numCols;
        [NonSerialized()] private int vertSpacing;
        [NonSerialized()] private int horizSpacing;
        /// <summary>
        /// Widest label plus one swatch, i.e. the horizontal space one column needs.
        /// </summary>
        [NonSerialized()] private int largestWidth;
        /// <summary>
        /// Source of the data points; while it is null no measuring or drawing happens.
        /// </summary>
        [NonSerialized()] internal gradientFiller grad;
        /// <summary>
        /// Stays true until drawContent finishes a draw; while true, checkInitDims may reposition
        /// the box and drawLegend refreshes the labels.
        /// </summary>
        [NonSerialized()] internal bool unknownLocation = true;

        public legendClass(Graphics dc, gradientFiller grad) {
            this.grad = grad;
            // Measures the labels and places the box at its default location straight away.
            checkInitDims(dc, true);
        }
        public legendClass(Graphics dc, List<Color> seriesColours, List<string> seriesCodeLabels) {
            codeLabels = seriesCodeLabels;
            colours = seriesColours;
            // grad is not set here, so the measuring inside checkInitDims skips the label loop and
            // sizes the box from zero-sized content.
            checkInitDims(dc, true);
        }
        #region "String conversions"
        /// <summary>
        /// Converts pixels to centimetres via inches (2.54 cm each), rounded to two decimals; e.g.
        /// 96 px at 96 DPI is 1 inch, giving 2.54.
        /// </summary>
        private double pixelsToCentimetres(Graphics dc, int pixLen, bool isXaxis) {
            try {
                if (isXaxis)
                    return Math.Round(pixLen / dc.DpiX * 2.54, 2);
                else
                    return Math.Round(pixLen / dc.DpiY * 2.54, 2);
            } catch (Exception) {
                // Any exception while reading the DPI, for example from an unusable Graphics, is
                // reported as 0 cm rather than thrown.
                return 0;
            }
        }
        /// <summary>
        /// Inverse of pixelsToCentimetres: 2.54 cm at 96 DPI becomes 96 px; the final rounding is
        /// left to convert.round.
        /// </summary>
        private int centimetresToPixels(Graphics dc, double cm, bool isXaxis) {
            if (isXaxis)
                return convert.round((cm / 2.54) * dc.DpiX);
            else
                return convert.round((cm / 2.54) * dc.DpiY);
        }
        public string getWidthCm(Graphics dc) {
            // Invariant formatting keeps a dot as the decimal separator regardless of the user's
            // culture, e.g. "2.54cm".
            return pixelsToCentimetres(dc, outerRec.Width, true).ToString(NumberFormatInfo.InvariantInfo) + "cm";
        }
        public string getHeightCm(Graphics dc) {
            return pixelsToCentimetres(dc, outerRec.Height, false).ToString(NumberFormatInfo.InvariantInfo) + "cm";
        }
        public string getLeftCm(Graphics dc) {
            return pixelsToCentimetres(dc, outerRec.X, true).ToString(NumberFormatInfo.InvariantInfo) + "cm";
        }
        public string getTopCm(Graphics dc) {
            return pixelsToCentimetres(dc, outerRec.Y, false).ToString(NumberFormatInfo.InvariantInfo) + "cm";
        }
        public string getFrameWidthStr() {
            // The integer frame width is shown with a "pt" suffix without any unit conversion.
            return frameWidth.ToString() + "pt";
        }
        #endregion
        #region "setup and init"
        public void setDefault(Graphics dc) {
            // Defaults place the box by the custom-location logic and keep it hidden until Visible
            // is set.
            isLocationCustom = true;
            locationPreset = locationPresetEnum.midRight;
            fillType = fillTypeEnum.none;
            fillFromColor = Color.White;
            fillToColor = Color.LightBlue;
            frameStyle = frameStyleEnum.singleLine;
            frameColour = Color.Black;
            frameWidth = 1;
            fontStyle = fontStyleEnum.regular;
            fontSize = 10;
            fontName = "Arial";
            fontColour = Color.Black;
            Visible = false;
            gradientType = gradientTypeEnum.solid;
            unknownLocation = true;
            checkInitDims(dc, true);
            // checkInitDims does not clear the flag, but raising it again makes sure default
            // placement and label refresh stay pending until the next draw.
            ResetLocation();
        }
        private void setMinOuterHeightFromInner() {
            // Outer height is inner height plus one swatch height (half above, half below,
            // matching setInnerRectFromOuter) plus the frame on both sides; e.g. inner 100, swatch
            // 15, single frame width 2 gives 119.
            outerRec.Height = innerRec.Height + colourBoxHeight + (getFrameThickness() * 2);
        }
        public void checkInitDims(Graphics dc, bool AllowMove) {
            // Does nothing once a legend has been drawn, so user-moved positions are not
            // overwritten.
            if (unknownLocation) {
                if (dc != null) {
                    setActualMinDims(dc);
                }
                // An empty rectangle means no position was ever set, so moving is forced even when
                // the caller asked not to move.
                if (outerRec.IsEmpty) { AllowMove = true; }
                if (AllowMove) {
                    outerRec = new Rectangle();
                    innerRec.X = 20;
                    innerRec.Y = 20;
                    // With padding 16 and frame thickness 1, an inner X of 20 puts the outer X at
                    // 3, and the width grows by 32 plus 2.
                    outerRec.X = innerRec.X - (padding) - getFrameThickness();
                    outerRec.Y = innerRec.Y - (padding) - getFrameThickness();
                    outerRec.Width = innerRec.Width + (padding * 2) + (getFrameThickness() * 2);
                    setMinOuterHeightFromInner();
                    // The default custom location then overrides the provisional position just
                    // computed.
                    if (AllowMove) setDefaultCustomLoc();
                }
            }
        }
        private void setDefaultCustomLoc() {
            // This local padding shadows the field and is a fixed 20-pixel margin from the image
            // edges.
            int padding = 20;
            Rectangle imgRec = new Rectangle(0, 0, global.imap.mapWidth, global.imap.mapHeight);
            int ox = imgRec.Width - outerRec.Width - padding;
            int oy = 20;
            Rectangle test = new Rectangle(ox, oy, outerRec.Width, outerRec.Height);
            // First choice is the top-right corner of the map; if any corner of that box touches a
            // shape the bottom-right corner is tried next.
            if (!isRectInShapes(test)) outerRec = test;
            else {
                oy = imgRec.Height - outerRec.Height - padding;
                test = new Rectangle(ox, oy, outerRec.Width, outerRec.Height);
                if (!isRectInShapes(test)) outerRec = test;
            }//else use 0,0 from above
        }
        private bool isRectInShapes(Rectangle test) {
            // Only the four corner points are tested, so a shape lying between the corners without
            // covering one is not reported as overlapping.
            if (global.imap.shapes.isPointInShapes(new Point(test.X, test.Y), false))//top left
                return true;
            if (global.imap.shapes.isPointInShapes(new Point(test.X + test.Width, test.Y), false))//top right
                return true;
            if (global.imap.shapes.isPointInShapes(new Point(test.X, test.Y + test.Height), false))//bottom left
                return true;
            if (global.imap.shapes.isPointInShapes(new Point(test.X + test.Width, test.Y + test.Height), false))//bottom right
                return true;
            return false;
        }
        private Font getFontFromNameAndSize(string fName, Int32 fSize) {
            System.ComponentModel.TypeConverter converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font));
            // Builds a string such as "Arial, 10pt" with invariant number formatting and lets the
            // Font type converter parse it, so the result does not depend on culture settings.
            return ((Font)converter.ConvertFromInvariantString(fName + ", " + fSize.ToString(CultureInfo.InvariantCulture) + "pt"));
        }
        private Font getFont() {
            Font retFont = getFontFromNameAndSize(fontName, fontSize);
            switch (fontStyle) {
                case fontStyleEnum.bold:
                    // The Font(Font, FontStyle) constructor replaces the style, so each case
                    // yields exactly the chosen combination.
                    retFont = new Font(retFont, FontStyle.Bold);
                    break;
                case fontStyleEnum.italic:
                    retFont = new Font(retFont, FontStyle.Italic);
                    break;
                case fontStyleEnum.boldItalic:
                    retFont = new Font(retFont, FontStyle.Bold | FontStyle.Italic);
                    break;
                case fontStyleEnum.regular:
                    break;
                default:
                    break;
            }
            return retFont;
        }
        /// <summary>
        /// Each call builds a fresh Font from the current settings, so size changes take effect on
        /// the next measurement.
        /// </summary>
        public SizeF getStringSize(Graphics dc, string text) {
            Font useFont = getFont();
            SizeF s = new SizeF();
            s = dc.MeasureString(text, useFont);
            return s;
        }
        #endregion
        #region "dialog allocation routines"
        /// <summary>
        /// Takes the first number-like run in the text and ignores the rest; e.g. "-1.5cm" gives
        /// -1.5 with allowNegative and 1.5 without, "12,5" gives 12 because a comma is not matched,
        /// and text with no digits gives 0.
        /// </summary>
        private double cleanFloatString(string floatString, bool allowNegative) {
            string clean = null;
            if (allowNegative)
                clean = Regex.Match(floatString, @"[-+]?([0-9]*\.[0-9]+|[0-9]+)").ToString();
            else
                clean = Regex.Match(floatString, @"([0-9]*\.[0-9]+|[0-9]+)").ToString();
            // Regex.Match returns an empty value on no match, so the empty-string test is what
            // sends non-numeric input to 0.
            if (clean != null && clean != string.Empty) return Convert.ToDouble(clean, CultureInfo.InvariantCulture);
            else return 0;
        }
        /// <summary>
        /// Parses the dialog text, stores the pixel value and returns the normalised text for the
        /// text box to show back.
        /// </summary>
        public string setCustomTop(Graphics dc, string txtBoxStr) {
            double topTi = cleanFloatString(txtBoxStr, true);
            outerRec.Y = centimetresToPixels(dc, topTi, false);
            return topTi.ToString(NumberFormatInfo.InvariantInfo) + "cm";
        }
        public string setCustomLeft(Graphics dc, string txtBoxStr) {
            double val = cleanFloatString(txtBoxStr, true);
            outerRec.X = centimetresToPixels(dc, val, true);
            return val.ToString(NumberFormatInfo.InvariantInfo) + "cm";
        }
        public string setCustomWidth(Graphics dc, String txtBoxStr) {
            // Negative signs are not matched for sizes, so "-3" is read as 3.
            double val = cleanFloatString(txtBoxStr, false);
            outerRec.Width = centimetresToPixels(dc, val, true);
            return val.ToString(NumberFormatInfo.InvariantInfo) + "cm";
        }
        public string setCustomHeight(Graphics dc, string txtBoxStr) {
            double val = cleanFloatString(txtBoxStr, false);
            outerRec.Height = centimetresToPixels(dc, val, false);
            return val.ToString(NumberFormatInfo.InvariantInfo) + "cm";
        }
        public string setFrameWidth(string txtBoxStr) {
            stringUtils su = new stringUtils();
            frameWidth = su.getFirstNumberInString(txtBoxStr, 0);
            // Values above MAX_BORDER_WIDTH are clamped to 10.
            if (frameWidth > MAX_BORDER_WIDTH) frameWidth = MAX_BORDER_WIDTH;
            return frameWidth.ToString() + "pt";
        }
        #endregion
        #region "dim set routines"
        /// <summary>
        /// The out parameter shadows the field of the same name, so only the caller's variable
        /// receives the tallest height and the field is left as it was.
        /// </summary>
        private SizeF getInnerSize(Graphics dc, out Int32 maxCodeLabelHeight) {
            maxCodeLabelHeight = 0;
            Int32 height = 0;
            Int32 width = 0;
            for (int i = 0; i < grad.dataPoints.Count; i++) {
                string codeLabel = grad.dataPoints[i].codeLabel;
                Color colour = grad.dataPoints[i].color;
                // Measures each label with two extra "W" characters; width keeps the widest
                // result.
                SizeF oneSize = getStringSize(dc, "WW" + codeLabel);
                if (oneSize.Height > maxCodeLabelHeight) {
                    maxCodeLabelHeight = (Int32)oneSize.Height;
                }
                if (oneSize.Width > width) {
                    width = (Int32)oneSize.Width;
                }
                // Heights of all rows except the last are summed.
                if (i < grad.dataPoints.Count - 1) {
                    height += (Int32)oneSize.Height;//no space for padding
                }
            }
            return new SizeF(width, height);
        }
        private void setSpacing(int numCols) {
            // Rows are filled column by column, so e.g. 7 points in 3 columns need ceil(7/3) = 3
            // rows.
            int numRows = (int)Math.Ceiling((double)grad.dataPoints.Count / (double)numCols);
            int spaceVertRemaining = outerRec.Height - getFrameThickness() * 2;
            spaceVertRemaining = spaceVertRemaining - (numRows * colourBoxHeight);
            // Vertical slack is split into rows+1 gaps plus the frame width; e.g. outer height
            // 119, thickness 2, 3 rows of 15: (119 - 4 - 45) / 4 = 17, plus 2 gives 19.
            vertSpacing = (spaceVertRemaining) / (numRows + 1) + getFrameWidth();
            // padding follows the vertical gap so later inner-rectangle offsets use the same
            // spacing.
            padding = vertSpacing;

            int spaceHorizRemaining = outerRec.Width - getFrameThickness() * 2;
            spaceHorizRemaining = spaceHorizRemaining - (numCols * largestWidth);
            horizSpacing = (spaceHorizRemaining) / (numCols + 1);
            // Horizontal slack is split into cols+1 gaps but never below MIN_PADDING, so tight
            // boxes still separate columns by 16 px.
            if (horizSpacing < MIN_PADDING) horizSpacing = MIN_PADDING;
        }
        private void setInnerRectFromOuter() {
            int frameThickness = getFrameThickness();
            // Inner box is inset by the frame plus 16 px on the left and by the frame plus half a
            // swatch at the top.
            int x = outerRec.X + frameThickness + MIN_PADDING;
            int y = outerRec.Y + frameThickness + (colourBoxHeight / 2);
            // The 32 is MIN_PADDING on both sides.
            int width = (outerRec.Width - 32 - frameThickness * 2);
            // Subtracting one swatch height removes the half-swatch margins at top and bottom, the
            // inverse of setMinOuterHeightFromInner.
            int height = (outerRec.Height - (colourBoxHeight) - frameThickness * 2);
            innerRec = new Rectangle(x, y, width, height);
        }
        /// <summary>
        /// Presets are measured and placed first; then, for every location, the box height decides
        /// how many columns the swatches need.
        /// </summary>
        private void setDims(Graphics dc, Rectangle ImgRect) {
            if (!isLocationCustom) {
                setActualMinDims(dc);
                setPresetLocation(ImgRect);
            }
            setInnerRectFromOuter();
            // The requested height must be captured before setActualMinDims, which overwrites
            // innerRec.Height with the single-column minimum.
            int requestedInnerHeight = innerRec.Height;
            setActualMinDims(dc);
            squashFromTop(requestedInnerHeight);
        }
        /// <summary>
        /// Adds columns while the target width still exceeds the width of the current column count,
        /// stopping at one column per data point.
        /// </summary>
        private void stretchFromSides(int requestedInnerWidth) {
            numCols = 1;
            int requestedWidth = getInnerWidthFromCols(numCols);
            bool exit = false;
            while ((requestedInnerWidth > requestedWidth) && (numCols < grad.dataPoints.Count) && !exit) {
                // For preset locations a column is added only if it still fits, so the legend
                // never becomes wider than requested.
                if ((!isLocationCustom) && ((getInnerWidthFromCols(numCols + 1)) > requestedInnerWidth)) { // stop one short for preset locations, avoids overshooting by 1 column
                    exit = true;
                } else {
                    numCols++;
                    innerRec.Height = getInnerHeightFromCols(numCols);
                    innerRec.Width = requestedWidth = getInnerWidthFromCols(numCols);
                }
            }
            // Normalises the grid so no column is empty: 7 points in 5 columns need 2 rows, and 2
            // rows need only 4 columns.
            int numRows = getNumRows(numCols); numCols = getNumCols(numRows);
            // setPresetLocation zeroes the outer height before this call, which leaves the inner
            // height negative, so this minimum becomes the real height; e.g. 3 rows of 15 give 45
            // + 2 * 7 = 59.
            if (innerRec.Height <= 0) innerRec.Height = (numRows * colourBoxHeight) + (numRows - 1) * (colourBoxHeight / 2);//min size - inner 
            setMinOuterHeightFromInner();
            setSpacing(numCols);
        }
        private int getNumCols(int numRows) {
            return (int)Math.Ceiling((double)grad.dataPoints.Count / (double)numRows);
        }
        private int getNumRows(int numCols) {
            return (int)Math.Ceiling((double)grad.dataPoints.Count / (double)numCols);
        }
        private int getInnerWidthFromCols(int numCols) {
            // Columns of largestWidth plus 32 px of side padding; e.g. largestWidth 80 and 3
            // columns give 272.
            return largestWidth * numCols + 32;
        }
        private int getInnerHeightFromCols(int numCols) {
            int numRows = getNumRows(numCols);
            // Rows of swatches with half-swatch gaps between them; e.g. swatch 15, 7 points, 2
            // columns: 4 rows give 60 + 3 * 7 = 81.
            int channelWidth = (colourBoxHeight * numRows) + ((colourBoxHeight / 2) * (numRows - 1));
            return channelWidth;
        }
        /// <summary>
        /// Adds columns until the grid height fits the requested height; e.g. swatch 15, 7 points,
        /// requested 60: 1 column needs 147, 2 need 81, 3 need 59, so 3 columns are used.
        /// </summary>
        private void squashFromTop(int requestedInnerHeight) {
            numCols = 1;
            int requestedHeight = getInnerHeightFromCols(numCols);
            while ((requestedInnerHeight < requestedHeight) && (numCols < grad.dataPoints.Count)) {
                numCols++;
                // innerRec.Height changes only when the loop runs; otherwise the single-column
                // height from setActualMinDims stays.
                innerRec.Height = requestedHeight = getInnerHeightFromCols(numCols);
            }
            // Unlike getInnerWidthFromCols, this width does not include the 32 px of side padding.
            innerRec.Width = largestWidth * numCols;
            setSpacing(numCols);
        }
        #endregion
        /// <summary>
        /// Sets the minimum single-column layout from the measured labels; if grad or its points
        /// are null only padding and the two maxima are reset, and colourBoxHeight and innerRec
        /// keep their earlier values.
        /// </summary>
        private void setActualMinDims(Graphics dc) {
            padding = MIN_PADDING;
            maxCodeLabelHeight = 0;
            largestWidth = 0;
            if (grad != null && grad.dataPoints != null) {
                for (int i = 0; i < grad.dataPoints.Count; i++) {
                    string codeLabel = grad.dataPoints[i].codeLabel;
                    Color colour = grad.dataPoints[i].color;
                    // Width is measured with one extra "W" added to the label.
                    SizeF oneSize = getStringSize(dc, "W" + codeLabel);
                    if (oneSize.Height > maxCodeLabelHeight) {
                        maxCodeLabelHeight = (Int32)oneSize.Height;
                    }
                    if (oneSize.Width > largestWidth) {
                        largestWidth = (Int32)oneSize.Width;
                    }
                }
                colourBoxHeight = (Int32)(maxCodeLabelHeight * 1);
                // Adds one swatch width so a column holds swatch and text side by side.
                largestWidth += colourBoxHeight;
                vertSpacing = colourBoxHeight / 2;
                // One column of swatches with half-swatch gaps; e.g. 3 points of height 15 give 45
                // + 2 * 7 = 59, and zero points give 0.
                innerRec.Height = (Int32)(colourBoxHeight * grad.dataPoints.Count + (colourBoxHeight / 2) * (grad.dataPoints.Count - 1));
                innerRec.Width = largestWidth;
            }
        }
        private Int32 getFrameThickness() {//frame is OUTSIDE Inner
            // Width taken up by the frame on one side; e.g. width 2 gives 2 for a single line, 6
            // for a double line and 8 for either thick style.
            if (frameStyle == frameStyleEnum.singleLine) return frameWidth;
            if (frameStyle == frameStyleEnum.doubleLine) return frameWidth * 3;
            if (frameStyle == frameStyleEnum.thickInner || frameStyle == frameStyleEnum.thickOuter) return frameWidth * (2 * 2);//4
            return 0;
        }
        private Int32 getFrameWidth() {
            Int32 w = frameWidth;
            // Unlike getFrameThickness this returns one line width for every framed style and 0
            // only when there is no frame.
            if (frameStyle == frameStyleEnum.none) {
                w = 0;
            }
            return w;
        }
        private bool isPresetTop() {
            // Every preset test is false for a custom location, so none of the preset branches
            // apply then.
            return (!isLocationCustom && (locationPreset == locationPresetEnum.topLeft || locationPreset == locationPresetEnum.topMid || locationPreset == locationPresetEnum.topRight));
        }
        private bool isPresetBottom() {
            return (!isLocationCustom && (locationPreset == locationPresetEnum.bottomLeft || locationPreset == locationPresetEnum.bottomMid || locationPreset == locationPresetEnum.bottomRight));
        }
        private bool isPresetLeft() {
            return (!isLocationCustom && (locationPreset == locationPresetEnum.topLeft || locationPreset == locationPresetEnum.midLeft || locationPreset == locationPresetEnum.bottomLeft));
        }
        private bool isPresetRight() {
            return (!isLocationCustom && (locationPreset == locationPresetEnum.topRight || locationPreset == locationPresetEnum.midRight || locationPreset == locationPresetEnum.bottomRight));
        }
        private bool isPresetMid() {
            // Only the top and bottom middle presets count as mid; the side middles are handled by
            // the left and right branches.
            return (!isLocationCustom && (locationPreset == locationPresetEnum.bottomMid || locationPreset == locationPresetEnum.topMid));
        }
        private void setPresetLocation(Rectangle ImgRect) {
            // Top and bottom legends are made 100 px narrower than the image, or the full image
            // width if that would be under 300 px; e.g. a 350 px image gives 250, so 350 is used.
            int overlap = 100;
            int minWidth = 300;
            Size cSize = new Size(ImgRect.Width, ImgRect.Height);
            if (isPresetTop() || isPresetBottom()) {

                outerRec.X = 0;
                outerRec.Width = cSize.Width - (overlap);
                if (outerRec.Width < minWidth) outerRec.Width = cSize.Width;
                if (outerRec.Width < cSize.Width) {
                    if (isPresetMid()) {
                        // On an 800 px image the 700 px legend sits at X 50 for mid and 100 for
                        // right.
                        outerRec.X = (cSize.Width - outerRec.Width) / 2;
                    } else if (isPresetRight()) {
                        outerRec.X = cSize.Width - outerRec.Width;
                    }
                }//else outerRec.X=0 which is default above
                outerRec.Height = 0;  //will work from inners
                setInnerRectFromOuter();
                // Chooses a column count that fills the width, then derives the height from the
                // rows.
                stretchFromSides(innerRec.Width);
                innerRec.X = innerRec.X + horizSpacing;
                //now push out of bounds
                if (isPresetBottom()) {
                    // The box is placed wholly below or above the image so checkExtendImage adds a
                    // strip of its height there.
                    outerRec.Y = cSize.Height;
                } else if (isPresetTop()) {
                    outerRec.Y = 0 - outerRec.Height;
                }
                innerRec.Y = outerRec.Y + MIN_PADDING;

            } else if (isPresetLeft()) {
                outerRec.Width = MIN_PADDING + colourBoxHeight + largestWidth;
                // n swatches with n+1 gaps of one swatch height each; e.g. 3 points of height 15
                // give 105.
                outerRec.Height = colourBoxHeight * (grad.dataPoints.Count * 2 + 1);
                outerRec.X = 0 - outerRec.Width;  //set outside image boundary

                if (locationPreset == locationPresetEnum.midLeft) {
                    outerRec.Y = (cSize.Height - outerRec.Height) / 2;
                } else if (locationPreset == locationPresetEnum.topLeft) {
                    outerRec.Y = 0;
                } else if (locationPreset == locationPresetEnum.bottomLeft) {
                    outerRec.Y = cSize.Height - outerRec.Height;
                }

                setInnerRectFromOuter(); //sets up any padding information;
                // Picks the column count from the inner height just derived from this outer box.
                squashFromTop(innerRec.Height);//will preserve current height;
                outerRec.X = 0 - outerRec.Width;  //set outside image boundary
                innerRec.Y = innerRec.Y + padding;

            } else if (isPresetRight()) {
                outerRec.Width = MIN_PADDING + colourBoxHeight + largestWidth;
                outerRec.Height = colourBoxHeight * (grad.dataPoints.Count * 2 + 1);
                outerRec.Y = (cSize.Height - outerRec.Height) / 2;

                setInnerRectFromOuter(); //sets up any padding information;
                squashFromTop(innerRec.Height);//will preserve current height;
                // The box is first placed just inside the right edge so innerRec gets in-image
                // coordinates, then moved past the edge so the image is widened on the right.
                outerRec.X = cSize.Width - outerRec.Width;  //in from image boundary
                innerRec.X = outerRec.X + MIN_PADDING;
                innerRec.Y = innerRec.Y + padding;
                outerRec.X = cSize.Width;//move outside bounds
            }
        }
        private void setOuterRecFromInner() {
            // Places the outer box around the inner one with the frame plus 16 px on every side,
            // 32 px in total per axis.
            outerRec.X = innerRec.X - getFrameThickness() - MIN_PADDING;
            outerRec.Y = innerRec.Y - getFrameThickness() - MIN_PADDING;
            outerRec.Width = innerRec.Width + getFrameThickness() * 2 + 32;
            outerRec.Height = innerRec.Height + getFrameThickness() * 2 + 32;
        }
        /// <summary>
        /// Returns where the original image now sits inside the enlarged bitmap, e.g. a 120 px top
        /// legend on an 800x600 image gives a 800x720 bitmap and an offset of (0, 120); (0, 0) when
        /// the legend is hidden or fits.
        /// </summary>
        public Point checkExtendImage(ref Bitmap bmp) {
            Point Diff = new Point(0, 0);
            if (Visible) {
                Color pfColour = Color.White;
                Rectangle ImgRect = new Rectangle(0, 0, bmp.Width, bmp.Height);
                Rectangle newRec = ImgRect; Rectangle oldImRec = ImgRect;
                Graphics g = Graphics.FromImage(bmp);
                // Layout needs a Graphics only for text measurement, so a temporary one on the
                // bitmap is created and released right away.
                setDims(g, ImgRect);
                g.Dispose();

                if (outerRec.Y < 0) {
                    newRec.Height += (-outerRec.Y);
                    // Overhang above or left of the image both enlarges the bitmap and shifts
                    // where the old image is drawn.
                    oldImRec.Y += (-outerRec.Y);
                }
                if (outerRec.Bottom > ImgRect.Bottom) {
                    newRec.Height += (outerRec.Bottom - ImgRect.Bottom);
                }
                if (outerRec.X < 0) {
                    newRec.Width += (-outerRec.X);
                    oldImRec.X += (-outerRec.X);
                }
                if (outerRec.Right > ImgRect.Right) {
                    newRec.Width += (outerRec.Right - ImgRect.Right);
                }
                // The ref parameter receives the new bitmap, so callers keep using the enlarged
                // image.
                bmp = addImBorders(bmp, newRec.Width, newRec.Height, oldImRec, pfColour);
                Diff.X = oldImRec.X;
                Diff.Y = oldImRec.Y;
            }
            return Diff;
        }
        private Bitmap addImBorders(Bitmap bmp, int targetWidth, int targetHeight, Rectangle overlayRec, Color borderColour) {
            // A null source is replaced by a blank bitmap of the target size, which then needs no
            // borders and is returned as it is.
            if (bmp == null) bmp = new Bitmap(targetWidth, targetHeight);
            if (targetWidth > bmp.Width || targetHeight > bmp.Height) {
                //we need to add some borders
                Bitmap tmp = new Bitmap(targetWidth, targetHeight);
                Graphics tmpg = Graphics.FromImage(tmp);

                tmpg.FillRectangle(new SolidBrush(borderColour), 0, 0, targetWidth, targetHeight);
                // overlayRec has the old image's size, so it is copied unscaled at its offset over
                // the border-coloured background.
                tmpg.DrawImage(bmp, overlayRec);
                tmpg.Dispose();
                return tmp;
            } else
                return bmp;
        }
        private bool isValidDc(Graphics g) {
            try {
                // Reading DpiX throws when the Graphics cannot be used, and any exception maps to
                // false.
                double t = g.DpiX;
                return true;//no error
            } catch (Exception) {
                return false;
            }
        }
        public void drawLegend(Graphics dc) {
            if (Visible && grad != null) {
                if (unknownLocation) {
                    grad.setCodeLabelsFromExpression();
                }
                // Negative coordinates are clamped to zero for drawing, which lands a top or left
                // legend in the strip checkExtendImage added; the original rectangle is restored
                // afterwards so later layouts see the same out-of-bounds position.
                Rectangle oldRec = outerRec;
                if (outerRec.X < 0)
                    outerRec.X = 0;
                if (outerRec.Y < 0)
                    outerRec.Y = 0;
                // The fill is painted first so the frame and swatches are drawn over it.
                if (fillType == fillTypeEnum.gradient) { fillGradient(dc); }//filled base - solve the fill to background problem
                Rectangle newRec = new Rectangle(outerRec.X, outerRec.Y, outerRec.Width - getFrameThickness(), outerRec.Height - getFrameThickness());
                if (frameStyle == frameStyleEnum.singleLine) {
                    // A pen is centred on the rectangle edge, so shifting by half its width keeps
                    // the whole stroke inside the box; e.g. width 3 shifts by 1.
                    Int32 offset = (Int32)Math.Floor((double)frameWidth / 2);
                    newRec.X += offset;
                    newRec.Y += offset;
                    dc.DrawRectangle(new Pen(frameColour, frameWidth), newRec);
                } else if (frameStyle == frameStyleEnum.doubleLine) {
                    Int32 offset = (Int32)Math.Floor((double)frameWidth / 2);
                    newRec.X += offset; newRec.Y += offset;
                    // The outer line is grown by two widths, then a second line is drawn two
                    // widths inside it, leaving a one-width gap between the lines.
                    newRec.Width += (frameWidth * 2); newRec.Height += (frameWidth * 2);
                    dc.DrawRectangle(new Pen(frameColour, frameWidth), newRec);
                    //inner mid to mid
                    Rectangle oneInset = new Rectangle(newRec.X + (frameWidth * 2), newRec.Y + (frameWidth * 2), newRec.Width - (frameWidth * 4), newRec.Height - (frameWidth * 4));
                    dc.DrawRectangle(new Pen(frameColour, frameWidth), oneInset);

                } else if (frameStyle == frameStyleEnum.thickInner) {
                    Int32 offset = (Int32)Math.Floor((double)frameWidth / 2);
                    newRec.X += offset; newRec.Y += offset;
                    newRec.Width += (frameWidth * 3); newRec.Height += (frameWidth * 3);
                    dc.DrawRectangle(new Pen(frameColour, frameWidth), newRec);
                    //inner thick - fill
                    int width = (Int32)Math.Ceiling(frameWidth * 2.5);
                    Rectangle oneInset = new Rectangle(newRec.X + width, newRec.Y + width, newRec.Width - (frameWidth * 5), newRec.Height - (frameWidth * 5));
                    dc.DrawRectangle(new Pen(frameColour, frameWidth * 2), oneInset);
                } else if (frameStyle == frameStyleEnum.thickOuter) {
                    Int32 offset = (Int32)Math.Ceiling(frameWidth * .5);
                    int width = (Int32)(frameWidth * 2.5);
                    // Here the thick line is outermost and the thin line sits 2.5 widths inside
                    // it, mirroring the thickInner layout.
                    Rectangle oneInset = new Rectangle(outerRec.Left + offset, outerRec.Top + offset, outerRec.Width - frameWidth, outerRec.Height - frameWidth);
                    dc.DrawRectangle(new Pen(frameColour, frameWidth * 2), oneInset);
                    Rectangle twoInset = new Rectangle(oneInset.X + width, oneInset.Y + width, oneInset.Width - (frameWidth * 5), oneInset.Height - (frameWidth * 5));
                    dc.DrawRectangle(new Pen(frameColour, frameWidth), twoInset);
                } else if (frameStyle == frameStyleEnum.none) { }//no frame
                drawContent(dc);
                // Restores the possibly negative position set by the layout.
                outerRec = oldRec;
            }
        }
        private void fillGradient(Graphics dc) {
            Int32 frameThickness = getFrameThickness();
            // The fill rectangle is inset by the frame thickness but grows back by half a line
            // width, so it runs under the inner half of the frame strokes.
            Rectangle newRec = new Rectangle(outerRec.X + frameThickness - frameWidth / 2 - 1, outerRec.Y + frameThickness - frameWidth / 2, outerRec.Width - frameThickness * 2 + frameWidth + 1, outerRec.Height - frameThickness * 2 + frameWidth);
            float angle = 0;

            if (gradientType == gradientTypeEnum.solid) {
                SolidBrush fillBrush = new SolidBrush(fillFromColor);
                dc.FillRectangle(fillBrush, newRec);
            } else if (gradientType == gradientTypeEnum.horizontal) {
                // Angle 0 runs the blend left to right; angle 90 below runs it top to bottom.
                Brush rk = new LinearGradientBrush(newRec, fillFromColor, fillToColor, angle);
                dc.FillRectangle(rk, newRec);
            } else if (gradientType == gradientTypeEnum.vertical) {
                angle = 90;
                //rs=90 if vertical..so fix the gradient 'protrusion' left and right of rect boundary
                Rectangle rk1 = newRec;
                rk1.Y -= 2; rk1.Height += 2;
                Brush rk = new LinearGradientBrush(rk1, fillFromColor, fillToColor, angle);
                dc.FillRectangle(rk, newRec);
            } else if (gradientType == gradientTypeEnum.oval) {
                GraphicsPath path1 = new GraphicsPath();
                // The rectangle is first filled with the outer colour so the corners outside the
                // ellipse are not left blank.
                dc.FillRectangle(new SolidBrush(fillToColor), newRec);
                Rectangle shape1 = newRec; path1.AddEllipse(shape1);
                PathGradientBrush PathFillEffect1 = new PathGradientBrush(path1);
                // FocusScales of 0.5 keep the centre colour over a central region half the path's
                // size before the blend starts.
                PathFillEffect1.FocusScales = new PointF(0.5F, 0.5F);
                PathFillEffect1.CenterPoint = new PointF(newRec.Width / 2 + newRec.X, newRec.Height / 2 + newRec.Y);
                PathFillEffect1.CenterColor = fillFromColor; PathFillEffect1.SurroundColors = new Color[] { fillToColor };
                dc.FillRectangle(PathFillEffect1, newRec);
            } else if (gradientType == gradientTypeEnum.rectangle) {
                GraphicsPath path1 = new GraphicsPath();
                // A rectangular path already covers the whole fill area, so no base fill is needed
                // here.
                path1.AddRectangle(newRec);
                PathGradientBrush PathFillEffect1 = new PathGradientBrush(path1);
                PathFillEffect1.FocusScales = new PointF(0.5F, 0.5F);
                PathFillEffect1.CenterPoint = new PointF(newRec.Width / 2 + newRec.X, newRec.Height / 2 + newRec.Y);
                PathFillEffect1.CenterColor = fillFromColor;
                PathFillEffect1.SurroundColors = new Color[] { fillToColor };
                dc.FillRectangle(PathFillEffect1, newRec);
            }
        }
        private void drawContent(Graphics dc) {
            Pen framePen = new Pen(Color.Black, 1f);
            int numRows = getNumRows(numCols);
            int y = outerRec.Top + vertSpacing;
            // Double and thick frames take more room, so the first row starts two frame widths
            // lower.
            if (frameStyle == frameStyleEnum.doubleLine || frameStyle == frameStyleEnum.thickInner || frameStyle == frameStyleEnum.thickOuter) { y += frameWidth * 2; }
            if (horizSpacing < 0) horizSpacing = 0;
            int x = outerRec.X + horizSpacing;
            // The swatch is one pen width smaller than colourBoxHeight so its 1 px outline stays
            // inside the swatch height.
            int st = colourBoxHeight - (int)framePen.Width;
            for (int i = 0; i < grad.dataPoints.Count; i++) {
                // Items fill column by column: with 7 points and 3 columns, numRows is 3, so items
                // 0 to 2 form the first column, 3 to 5 the second and 6 the third.
                if (i % numRows == 0) {
                    if (numCols > 1) {
                        if (i > 0) {
                            y = outerRec.Top + vertSpacing;
                            x += largestWidth + horizSpacing;
                        }
                    }
                }
                // Without a frame, each item after the first moves down one extra pixel.
                if (i > 0 && frameStyle == frameStyleEnum.none) y++; ;
                string codeLabel = grad.dataPoints[i].codeLabel;
                Color colour = grad.dataPoints[i].color;
                Rectangle oneRec = new Rectangle(x, y, st, st);
                dc.FillRectangle(new SolidBrush(colour), oneRec);
                dc.DrawRectangle(framePen, oneRec);
                // The label starts half a swatch width to the right of the swatch.
                PointF tP = new PointF(oneRec.Right + (oneRec.Width / 2), oneRec.Y);
                dc.DrawString(codeLabel, getFont(), new SolidBrush(fontColour), tP);
                y += vertSpacing + st;
            }
            // After the first full draw the layout counts as settled, so checkInitDims stops
            // repositioning and labels are no longer refreshed from the expression.
            unknownLocation = false;
        }
        /// <summary>
        /// Copies style and position settings from the dialog's copy but not colours, labels, grad
        /// or innerRec.
        /// </summary>
        internal void CopyDialogSettings(legendClass copyFrom) {
            if (copyFrom != null) {
                this.isLocationCustom = copyFrom.isLocationCustom;
                this.locationPreset = copyFrom.locationPreset;
                this.fillType = copyFrom.fillType;
                this.fillFromColor = copyFrom.fillFromColor;
                this.fillToColor = copyFrom.fillToColor;
                this.frameWidth = copyFrom.frameWidth;
                this.frameStyle = copyFrom.frameStyle;
                this.frameColour = copyFrom.frameColour;
                this.fontSize = copyFrom.fontSize;
                this.fontName = copyFrom.fontName;
                this.fontColour = copyFrom.fontColour;
                this.fontStyle = copyFrom.fontStyle;
                this.Visible = copyFrom.Visible;
                this.outerRec = copyFrom.outerRec;
                this.gradientType = copyFrom.gradientType;
            }
            // Runs even when copyFrom is null, so the layout is recomputed on the next pass either
            // way.
            ResetLocation();
        }
        /// <summary>
        /// Raising the flag makes checkInitDims re-place the box and drawLegend refresh the labels
        /// before the next draw.
        /// </summary>
        internal void ResetLocation() {
            unknownLocation = true;
        }
    }
}
