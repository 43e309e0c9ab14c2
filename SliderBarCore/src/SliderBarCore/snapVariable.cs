/*
 * Holds the settings of one survey question and links them to a slider control. setDetails fills
 * the question from a parsed survey line, and isValid decides whether the question can be edited.
 * iniSlider, loadDetails and checkUpdateCodes keep the slider's range, points and code labels in
 * step with the question's codes or its min and max. getSaveFileLines writes the settings as
 * key=value lines between QUESTION_START and QUESTION_END, and loadSettingsLine reads them back
 * one line at a time. checkUpdateCodes also reads the shared @global.prevFile, so its result
 * depends on which file was processed before.
 */
#region namespaces
using System;
using System.Web;
using System.Collections.Specialized;
using System.Collections;
#endregion

namespace SliderBarCore {
    public class snapVariable {
        // instance vars
        #region declarations
        internal const String START_QUESTION_SETTINGS = "QUESTION_START";
        internal const String END_QUESTION_SETTINGS = "QUESTION_END";

        /// <summary>
        /// Answer labels in sort order. setDetails replaces this list with the select option labels
        /// and copyCodesFromPoints replaces it with the slider's point labels. A list whose only
        /// entry is null or empty still counts as empty in isCodesEmpty.
        /// </summary>
        public System.Collections.SortedList codes = new System.Collections.SortedList();

        // response types: what does the question ask?
        internal String name; // client: same as vName; maybe it better belongs there
        public String vName; // e.g. age, exactly as it's written on the vname=
        /// <summary>
        /// Comes from the survey line in setDetails, from setPageNumber, or from a "pageNumber="
        /// settings line.
        /// </summary>
        public int pageNumber;
        internal Boolean inGrid; // vName in the questions.txt file indicates the question is part of a grid, a group with the same name that appears in sequence in the file.
        public int styleIndex; // 0 through 4, the styles shown in sn-image-picker. Not used in the program. It is relevant only in the web page, so that it knows which image to display for the question when you click on this style.

        internal String gridLabel; // the name of the group that all the grid questions appear in.

        /// <summary>
        /// Can be null when the boolean constructor is passed false, or when a copied question had
        /// no slider. iniSlider, setDetails and getSaveFileLines read it without checking.
        /// </summary>
        public sliderItem slider;
        /// <summary>
        /// For coded questions setDetails sets min to 1 and max to the code count. When both min
        /// and max are 0, isValid rejects the question and isMinMaxPreset returns false.
        /// </summary>
        public double min; // minimum and maximum quantity (replaces "code" 1 and max)
        public double max;
        // This bit of data was the original code:. 
        //   e.g. codes[1]='Strongly disapprove'
        internal stringUtils sUtils;

        internal Boolean useImageCodes;
        internal String codeLabelArrayStr;
        internal int codeLabelArrayIndex;

        /// <summary>
        /// loadDetails sets this on the question passed to it: true at the start, and false only
        /// once the slider setup has finished.
        /// </summary>
        internal Boolean errorLoading;

        internal Boolean usesCodeRotation; // SNAP no longer uses code rotation, but this variable is still initialized where it loads data

        /// <summary>
        /// setDetails derives both inputType and responseType from this HTML.
        /// </summary>
        public String inputTagHtml;

        // chars that SurveyPlus uses in question definitions, if any are used the question can't load
        internal Boolean usesSurveyPlus;
        internal Boolean usesMask;
        internal String dependentsStr;
        internal Boolean mustAnswer;

        internal String validationStr;
        internal Boolean usesGridRotation;
        internal String exclusiveStr;
        internal Boolean autoAnswer;
        internal String routingStr;

        /// <summary>
        /// Set by copyCodesFromPoints. checkUpdateCodes reads this flag on the previous file's
        /// active question to decide whether to rebuild its own codes.
        /// </summary>
        public Boolean haveCodesBeenEdited;
        public inputType_enum inputType;
        public SnVarResponse responseType;
        #endregion

        /// <summary>
        /// Always creates a slider, so every method that uses the slider can use it right away.
        /// </summary>
        public snapVariable() {
            sUtils = new stringUtils();
            slider = new sliderItem();
        }

        /// <summary>
        /// Passing false leaves slider null until something assigns it.
        /// </summary>
        public snapVariable(Boolean createChildSliderInstance) {
            sUtils = new stringUtils();
            if (createChildSliderInstance) {
                slider = new sliderItem();
            }
        }

        /// <summary>
        /// A null string leaves pageNumber unchanged. " 3 " becomes 3, and a non-numeric string
        /// makes Convert.ToInt32 throw FormatException.
        /// </summary>
        internal void setPageNumber(String pageNumStr) {
            if (pageNumStr != null) {
                pageNumber = Convert.ToInt32(pageNumStr.Trim());
            }
        }
        /// <summary>
        /// note: this is not relevant for quantity questions
        /// </summary>
        /// <returns></returns>
        public int getNumCodes() {
            // A null list counts as zero codes.
            if (codes != null) {
                return codes.Count;
            } else {
                return 0;
            }
        }

        /// <summary>
        /// All three conditions must hold. name, min and max are not considered.
        /// </summary>
        internal Boolean isEmpty() {
            return isCodesEmpty() && vName == null && inputType == inputType_enum.none;
        }

        internal void test(sliderItem sItem) {

        }

        /// <summary>
        /// Only a single entry can count as empty. Two entries that are both empty strings make the
        /// list non-empty.
        /// </summary>
        internal Boolean isCodesEmpty() {
            if (codes == null || codes.Count == 0) {
                return true;
            } else if (codes.Count == 1 && (codes.GetByIndex(0) == null || (String)codes.GetByIndex(0) == String.Empty)) {
                return true;
            }
            return false;
        }

        public void checkUpdateCodes(sliderItem sItem) {
            // Codes are rebuilt from the slider's points when the slider has point codes and either
            // this question has no codes or the previous file's active question had its codes
            // edited. The snap indices are then renumbered in sequence to match the new list.
            if (sItem.pointCodes!=null && (isCodesEmpty() || (@global.prevFile!=null && @global.prevFile.activeQuestion!=null && @global.prevFile.activeQuestion.haveCodesBeenEdited))) {
                copyCodesFromPoints(sItem);
                sItem.pointCodes.setSequentialSnapIndeces();
            }
        }

        /// <summary>
        /// Replaces the whole list rather than merging. It marks the codes as edited, so when this
        /// question is the previous file's active question, checkUpdateCodes rebuilds the next
        /// file's codes.
        /// </summary>
        internal void copyCodesFromPoints(sliderItem sItem) {
            codes = sItem.pointCodes.getLabelsAsSortedList();
            haveCodesBeenEdited = true;
        }

        /// <summary>
        /// Lower-cases and trims the text before matching, so " S " selects N_VR_SINGLE. Null text
        /// or unknown text falls to N_VR_NONE.
        /// </summary>
        internal void setResponseType(String respType) {
            if (respType != null) {
                respType = sUtils.removeWrappingQuotes(respType.ToLower().Trim());
            }
            switch (respType) {
                case "s":
                    responseType = SnVarResponse.N_VR_SINGLE;
                    break;
                case "m":
                    responseType = SnVarResponse.N_VR_MULTI;
                    break;
                case "q":
                    responseType = SnVarResponse.N_VR_QUANTITY;
                    break;
                case "d":
                    responseType = SnVarResponse.N_VR_DATE;
                    break;
                case "t":
                    responseType = SnVarResponse.N_VR_TIME;
                    break;
                case "l":
                    responseType = SnVarResponse.N_VR_LITERAL;
                    break;
                default:
                    responseType = SnVarResponse.N_VR_NONE;
                    break;
            }
        }

        /// <summary>
        /// Matching works as in setResponseType: "Select" gives select. No input text maps to
        /// selectSingle or selectMultiple.
        /// </summary>
        internal void setInputType(String inputTypeStr) {
            if (inputTypeStr != null) {
                inputTypeStr = sUtils.removeWrappingQuotes(inputTypeStr.ToLower().Trim());
            }
            switch (inputTypeStr) {
                case "radio":
                    inputType = inputType_enum.radio;
                    break;
                case "checkbox":
                    inputType = inputType_enum.checkbox;
                    break;
                case "text":
                    inputType = inputType_enum.text;
                    break;
                case "textarea":
                    inputType = inputType_enum.textarea;
                    break;
                case "select":
                    inputType = inputType_enum.select;
                    break;
                default:
                    inputType = inputType_enum.none;
                    break;
            }
        }

        /// <summary>
        /// For a quantity question the count is the inclusive range: min 0 and max 100 give 101
        /// points. Convert.ToInt32 rounds a fractional difference to the nearest even integer, so
        /// 2.5 becomes 2 and the method returns 3. Otherwise the count is the number of codes.
        /// </summary>
        internal int getNumPoints() {
            if (isQuantityResponse()) {
                return Convert.ToInt32(max - min) + 1;
            } else if (codes != null) {
                return getNumCodes();
            } else {
                return 0;
            }
        }

        /// <summary>
        /// Copies the display settings of oldSlider into this question's existing slider one field
        /// at a time. The range comes from this question: a quantity question uses min..max and
        /// keeps the old point count, and any other question uses 1..code count, so 5 codes give
        /// 1..5 with 5 points.
        /// </summary>
        internal void iniSlider(sliderItem oldSlider) {
            slider.barAltText = oldSlider.barAltText;
            slider.barHeight = oldSlider.barHeight;
            slider.barImagePath = oldSlider.barImagePath;
            slider.barLeft = oldSlider.barLeft;
            slider.barTop = oldSlider.barTop;
            slider.barWidth = oldSlider.barWidth;
            slider.buttonAltText = oldSlider.buttonAltText;
            slider.buttonHeight = oldSlider.buttonHeight;
            slider.buttonImagePath = oldSlider.buttonImagePath;
            slider.buttonLeft = oldSlider.buttonLeft;
            slider.buttonTop = oldSlider.buttonTop;
            slider.buttonWidth = oldSlider.buttonWidth;
            slider.codeDirection = oldSlider.codeDirection;
            slider.codeDirectionReverse = oldSlider.codeDirectionReverse;
            slider.codeLabelBoxAlign = oldSlider.codeLabelBoxAlign;
            slider.codeLabelBoxHeight = oldSlider.codeLabelBoxHeight;
            slider.codeLabelBoxWidth = oldSlider.codeLabelBoxWidth;
            slider.defaultValue = oldSlider.defaultValue;
            slider.defaultButtonPos = oldSlider.defaultButtonPos;
            slider.codeLabelPosition = oldSlider.codeLabelPosition;
            slider.codeLabelTabPercent = oldSlider.codeLabelTabPercent;
            slider.isSet = oldSlider.isSet;
            slider.isThermStyle = oldSlider.isThermStyle;
            slider.decimalPlaces = oldSlider.decimalPlaces;
            slider.mercuryBaseOffset = oldSlider.mercuryBaseOffset;
            if (isQuantityResponse()) {
                slider.minValue = min;
                slider.maxValue = max;
                slider.numPoints = oldSlider.numPoints;
            } else {
                slider.minValue = 1;
                slider.maxValue = getNumCodes();
                slider.numPoints = getNumCodes();
            }
            slider.scaleOffsetStart_UI = oldSlider.scaleOffsetStart_UI;
            slider.scaleOffsetEnd_UI = oldSlider.scaleOffsetEnd_UI;
            slider.showCodeLabels = oldSlider.showCodeLabels;
            slider.useStops = oldSlider.useStops;
        }

        /// <summary>
        /// Returns false only when both min and max are 0. For example, min 0 and max 100 give
        /// true.
        /// </summary>
        internal Boolean isMinMaxPreset() {// e.g. 0 to 100, a quantity question (but a slider can now also do this)
            return (min != max || min != 0);
        }

        internal String getDefaultCode() {
            isSingleResponse();
            return null;
        }

        /// <summary>
        /// The codes are wrapped in a new sortedList2 and the slider is taken from getShallowCopy.
        /// The usesMask, usesSurveyPlus and usesCodeRotation flags are not copied, so they keep
        /// their default values.
        /// </summary>
        internal snapVariable(snapVariable copyThis) {
            codes = new sortedList2(copyThis.codes);
            errorLoading = copyThis.errorLoading;
            gridLabel = copyThis.gridLabel;
            inGrid = copyThis.inGrid;
            inputTagHtml = copyThis.inputTagHtml;
            inputType = copyThis.inputType;
            responseType = copyThis.responseType;
            name = copyThis.name;
            pageNumber = copyThis.pageNumber;
            if (copyThis.slider != null) {
                slider = copyThis.slider.getShallowCopy();
            }
            vName = copyThis.vName;
            min = copyThis.min;
            max = copyThis.max;

            haveCodesBeenEdited = copyThis.haveCodesBeenEdited;
        }

        /// <summary>
        /// Takes over qu's slider but sizes it from this question's own settings. A single-select
        /// question gets 1..code count. Otherwise the range is set only when min differs from max;
        /// for example, a quantity question with 0..10 gets 11 points. When min equals max, the
        /// slider keeps the range qu's slider already had.
        /// </summary>
        internal void loadDetails(snapVariable qu) {
            qu.errorLoading = true;
            if (qu.isValidInputType()) {
                slider = qu.slider;
                if (isSingleResponse()) {
                    slider.minValue = 1;
                    slider.maxValue = getNumCodes();
                    slider.numPoints = getNumCodes();
                } else if (min != max) {
                    slider.minValue = min;
                    slider.maxValue = max;
                    slider.numPoints = getNumPoints();
                }
                // Named, ticked and mapped for this question as Process does it, so the preview shows
                // what Process publishes.
                slider.vName = vName;
                // The slider keeps a reference back to this question, and setDefaultMapping is
                // handed the same question, so both refer to one object.
                slider.currVariable = this;
                slider.putTicksOnBar(true);
                slider.pointCodes.setDefaultMapping(this);
                qu.errorLoading = false;
            }
        }

        internal snapVariable getCopy() {
            return new snapVariable(this);
        }

        /// <summary>
        /// Both conditions are required, so a radio question with single response does not count as
        /// single here.
        /// </summary>
        internal Boolean isSingleResponse() {
            return inputType == inputType_enum.select && responseType == SnVarResponse.N_VR_SINGLE;
        }

        internal Boolean isQuantityResponse() {
            return responseType == SnVarResponse.N_VR_QUANTITY;
        }

        /// <summary>
        /// The page, HTML, types and codes are set only when both name and vName are non-empty.
        /// With 4 option labels, min becomes 1 and max becomes 4, and the slider's label boxes are
        /// sized for them.
        /// </summary>
        internal void setDetails(surveyLine sLine) {
            name = sLine.getQname();
            vName = sLine.getVname();
            inGrid = sLine.inGrid;
            if (name != null && name != String.Empty && vName != null && vName != String.Empty) {
                pageNumber = sLine.pageNumber;
                inputTagHtml = sLine.getInputTagHtml();
                inputType = sLine.getInputType(inputTagHtml);
                responseType = sLine.getResponseType(inputTagHtml);
                codes = sLine.getSelectOptionLabels(ref usesMask);
                if (codes != null && !isCodesEmpty()) {
                    min = 1;
                    max = getNumCodes();
                    slider.setCodeLabelBoxDims(this);
                }
                usesCodeRotation = sLine.getUsesCodeRotation();
            }
        }

        internal Boolean isValid() {// checks all details to determine whether the question uses notation that we aren't prepared to edit
            if (name != null && name != String.Empty && vName != null && vName != String.Empty && isValidInputType()) {
                // Both bounds at zero means no range was ever set.
                if (!(min == 0 && max == 0)) {
                    if (!usesCodeRotation) {
                        if (!usesSurveyPlus) {
                            if (!usesMask) {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        internal Boolean isValidInputType() {
            return isSingleResponse() || isQuantityResponse();
        }

        /// <summary>
        /// Enum values are written by name and booleans as True or False. This is the form that
        /// getInputTypeFromString, getResponseTypeFromString and loadSettingsLine read back. Slider
        /// lines are added only when the slider is set, and they go before the end marker.
        /// </summary>
        internal StringCollection getSaveFileLines() {
            StringCollection sColl = new StringCollection();
            sColl.Add(START_QUESTION_SETTINGS);

            sColl.Add("gridLabel=" + gridLabel);
            sColl.Add("inGrid=" + inGrid);
            sColl.Add("inputType=" + inputType);
            sColl.Add("responseType=" + responseType);
            sColl.Add("name=" + name);
            sColl.Add("pageNumber=" + pageNumber);
            sColl.Add("vName=" + vName);

            if (slider.isSet) {
                StringCollection sliderLines = slider.getSaveFileLines(false);
                String[] sliderLinesArray = new String[sliderLines.Count];
                sliderLines.CopyTo(sliderLinesArray, 0);
                sColl.AddRange(sliderLinesArray);
            }

            sColl.Add(END_QUESTION_SETTINGS);

            return sColl;
        }

        internal static SnVarResponse getResponseTypeFromString(String enumStr) {
            // Matches the exact, case-sensitive name produced by ToString. Any other text gives
            // N_VR_NONE.
            if (enumStr == SnVarResponse.N_VR_DATE.ToString()) {
                return SnVarResponse.N_VR_DATE;
            } else if (enumStr == SnVarResponse.N_VR_LITERAL.ToString()) {
                return SnVarResponse.N_VR_LITERAL;
            } else if (enumStr == SnVarResponse.N_VR_MULTI.ToString()) {
                return SnVarResponse.N_VR_MULTI;
            } else if (enumStr == SnVarResponse.N_VR_NONE.ToString()) {
                return SnVarResponse.N_VR_NONE;
            } else if (enumStr == SnVarResponse.N_VR_QUANTITY.ToString()) {
                return SnVarResponse.N_VR_QUANTITY;
            } else if (enumStr == SnVarResponse.N_VR_SINGLE.ToString()) {
                return SnVarResponse.N_VR_SINGLE;
            } else if (enumStr == SnVarResponse.N_VR_TIME.ToString()) {
                return SnVarResponse.N_VR_TIME;
            } else {
                return SnVarResponse.N_VR_NONE;
            }
        }

        internal static inputType_enum getInputTypeFromString(String enumStr) {
            // Only exact enum names match. selectSingle and selectMultiple are not checked, so
            // their names map to none.
            if (enumStr == inputType_enum.checkbox.ToString()) {
                return inputType_enum.checkbox;
            } else if (enumStr == inputType_enum.none.ToString()) {
                return inputType_enum.none;
            } else if (enumStr == inputType_enum.radio.ToString()) {
                return inputType_enum.radio;
            } else if (enumStr == inputType_enum.select.ToString()) {
                return inputType_enum.select;
            } else if (enumStr == inputType_enum.text.ToString()) {
                return inputType_enum.text;
            } else if (enumStr == inputType_enum.textarea.ToString()) {
                return inputType_enum.textarea;
            } else {
                return inputType_enum.none;
            }
        }

        /// <summary>
        /// Slider block lines go to the slider. A sliderData value holds a base64 serialised slider
        /// that replaces the current one, and the same line is then also passed to the new slider.
        /// Invalid base64 makes Convert.FromBase64String throw FormatException. Other non-empty
        /// lines are offered to each question key loader in turn.
        /// </summary>
        internal void loadSettingsLine(settingsLine line) {
            if (line.isInSliderItemBlock()) {
                string sliderData = line.getStringProperty("sliderData");
                if (sliderData != null) {
                    slider = global.deserialiseSlider(Convert.FromBase64String(sliderData));
                }
                slider.loadSettingsLine(line);
            } else if (line.lstr != null && line.lstr != String.Empty) {
                line.loadStr("gridLabel", ref gridLabel);
                line.loadBool("inGrid", ref inGrid);
                line.loadInputTypeEnum("inputType", ref inputType);
                line.loadResponseTypeEnum("responseType", ref responseType);
                line.loadStr("name", ref name);
                line.loadInt("pageNumber", ref pageNumber);
                line.loadStr("vName", ref vName);
            }
        }

        /// <summary>
        /// Values are written to the save file by name, so renaming a value breaks reading settings
        /// files that are already saved.
        /// </summary>
        public enum inputType_enum { none, radio, checkbox, select, selectSingle, selectMultiple, text, textarea };
        internal enum responseType_enum { none, single, multiple, quantity, date, time, literal};
    }
}
