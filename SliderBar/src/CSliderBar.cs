/*
 * Exposes the COM interface ISliderBar, through which a host program manages slider styles and
 * survey variables, opens a style editor dialog, renders preview and analysis bitmaps, and
 * generates publishing images and JavaScript. Styles and variables live in the @global lists and
 * are addressed by list index. Both DeleteStyle and DeleteVariable null an entry instead of
 * removing it, so other indices stay valid. A variable is tied to a style through its styleIndex,
 * which SetVarStyle or EditStyle sets, and that link decides what PreparePublish and
 * GetPageJavaScript emit. PreparePublish writes images and fills pubImages; getNumPubImages and
 * GetPubImagePath then read that list, and GetPageJavaScript builds per-page scripts.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using SliderBarCore;

namespace SliderBar
{
    // Interface definition
    [ComVisible(true)]
    public interface ISliderBar
    {
        // Styles
        void ResetStyles();
        int NewStyle();
        /// <summary>
        /// Style indices returned here stay usable for later calls because deleted styles leave a
        /// null slot rather than shifting later entries.
        /// </summary>
        int AddStyle(byte[] pBuffer, eStyleType styleType);
        eGetStatus SetStyle(int styleIndex, byte[] pBuffer);
        eGetStatus GetStyle(int styleIndex, ref byte[] pBuffer, ref int dataLen);
        eGetStatus DeleteStyle(int styleIndex);
        int SetStylePath(string Path);
        eGetStatus SetStylePath(int styleIndex, string Path);
        eGetStatus GetDefaultStylePath(ref string rPath);
        eGetStatus GetStylePath(int styleIndex, ref string rPath);
        bool CompareStyles(int StyleIndex1, int StyleIndex2);
        int SynthesiseStyle(int StyleA1, int StyleA2, int StyleB1);

        // variables
        void ResetVariables();
        /// <summary>
        /// Returns the variable's list index; calling it again with a name already in the list
        /// returns that variable's index instead of adding a duplicate.
        /// </summary>
        int AddVariable(SnVarResponse responseType, string vName);
        eVarStatus DeleteVariable(int varIndex);
	    bool IsVarCodesChanged(int varIndex);
	    string GetVariableCodeLabel(int varIndex, int codeIndex);
	    int GetNumCodes(int varIndex);
        eVarStatus validateNumCodes(int StyleIndex, int numCodes);

        // variable properties
        eVarStatus SetVarResponseType(int varIndex, int responseType);
        eVarStatus SetVarCodeCount(int varIndex, int numCodes);
        eVarStatus SetVarCodeLabel(int varIndex, int codeIndex, string codeLabel);
        eVarStatus SetVarGridLabel(int varIndex, string gridLabel);
        eVarStatus SetVarPage(int varIndex, int pageNumber);
        eVarStatus SetVarMinMax(int varIndex, double minValue, double maxValue);
        eVarStatus SetVarStyle(int varIndex, int styleIndex);

        //  edit-related & preview functions
        eEditStatus EditStyle(IntPtr hwnd, int styleIndex, int varIndex);
        byte[] GetPreviewBitmap(int varIndex, int styleIndex, int targetWidth, bool isDataView);
  
        // data functions
        bool ClearResponseData(int varIndex);
        bool SetSingleResponseData(int varIndex, int codeValue);
        bool SetQuantityData(int varIndex, int Value);
        bool SetMultiResponseData(int varIndex, string csv);

        // Publishing
        ePublishStatus IsPubMethodValid(ePubType pubMethod);
        /// <summary>
        /// Must run before the image queries and before GetPageJavaScript, since it fills the image
        /// list and creates the file helper those rely on.
        /// </summary>
        ePublishStatus PreparePublish(ePubType pubMethod, string absoluteImagePath, string relativeImagePath, string accessName);
        string GetGeneralJavascript(ePubType pubMethod, string accessName);
        string GetPageJavaScript(ePubType pubMethod, int pageNumber);
        string GetVariableCodeArea(ePubType pubMethod, int varIndex);
        int getNumPubImages();
        string GetPubImagePath(int imageIndex);

        // analysis data
        bool SetAnalysisData(int varIndex, string csvData);
        byte[] GetAnalysisBitmap(int varIndex, int styleIndex, int targetWidth);
    }

    // COM object creatable class
    [ComVisible(true)]
    public class CSliderBar : ISliderBar
    {
        // max string length for char buffers
        private const int MAX_STR_LEN = 32000;

        //  utilities
        fileUtil fUtils;
        /// <summary>
        /// Both helpers are created by PreparePublish; fUtils is then reused by GetPageJavaScript,
        /// so before the first publish it is still null.
        /// </summary>
        stringUtils sUtils;
        
        // published image paths
        StringCollection pubImages = new StringCollection();

        //-----------------------------------------------------------------
        public CSliderBar()
        {
            // Sets up the @global state that holds the style and variable lists; the flag set
            // after it marks the component as driven by a COM client.
            @global.init();

            // regardless of how this DLL is built, its methods are available for use as a COM client.
            @global.isStandAloneMode = false; 
        }

        //----------------------------------------------------------
        #region buffer utility functions

        //----------------------------------------------------------------
        private byte[] serialiseOb(object ob)
        {
            IFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, ob);
            stream.Close();
            return stream.GetBuffer();
        }

        //----------------------------------------------------------------
        private byte[] serialiseImap(Version ver, sliderItem slider)
        {
            // Writes the version object followed by the style as two consecutive BinaryFormatter
            // records in one stream, so a reader must deserialise them in that order. ToArray
            // returns only the bytes written. A null style yields null, which GetStyle reports as
            // gsUnknownError.
            if (slider != null)
            {
                IFormatter formatter = new BinaryFormatter();
                MemoryStream stream = new MemoryStream();
                formatter.Serialize(stream, ver);
                formatter.Serialize(stream, slider);
                stream.Close();
                return stream.ToArray();
            }
            return null;
        }

        //----------------------------------------------------------------
        private bool validateBuffer(byte[] data, ref eGetStatus retVal)
        {
            // validation
            if (data == null || data.Length == 0)
            {
                retVal = eGetStatus.gsBufferTooSmall;
                return false;
            }
            return true;
        }

        //----------------------------------------------------------
        private static void streamToBuffer(MemoryStream stream, ref byte[] data)
        {
            data = stream.GetBuffer();
        }
        #endregion

        #region SliderBar interface implementation

        // STYLES  /////////////////////////

        //----------------------------------------------------------
        public void ResetStyles()
        {
            // clear the styles collection
            @global.sliders.Clear();
        }

        //----------------------------------------------------------
        public int NewStyle()
        {
            int index = 0;
            return index;
        }

        //----------------------------------------------------------------
        private sliderItem getDefaultSlider()
        {
             return new sliderItem();            
        }


        //----------------------------------------------------------------
        public int AddStyle(byte[] pBuffer, eStyleType styleType)
        {
            // Returns the new style's index, or -1 if an exception was caught. Any buffer that
            // does not throw adds a style. Example: with three entries in @global.sliders, deleted
            // null slots included, the new style gets index 3.
            int retVal = -1;
            try
            {
                // try to deserialise 
                sliderItem slider = @global.deserialiseSlider(pBuffer);
                // deserialiseSlider can return null for an unreadable buffer; that case falls back
                // to a fresh default style with stops turned on instead of failing the call.
                if (slider == null)
                {
                    // styles could be null if invalid buffer
                    slider = getDefaultSlider();
                    slider.useStops = true;
                }
                // ANALYSIS buffers produce a style in results mode; QS_DESIGN sets isResultsMode
                // to false, whatever the buffer held.
                slider.isResultsMode = styleType == eStyleType.ANALYSIS;
                @global.sliders.Add(slider);
                retVal = @global.sliders.Count - 1;
            }
            catch (Exception ex)
            {
                // Errors are shown through msgBox_error and the method returns -1, so a caller
                // must check for a negative index.
                @global.msgBox_error(ex);
            }
            return retVal;
        }


        //----------------------------------------------------------------
        public eGetStatus DeleteStyle(int styleIndex)
        {
            // Out-of-range and already-deleted indices both report gsStyleNotFound. A valid style
            // is nulled in place rather than removed, keeping every other style's index unchanged
            // for the variables and callers that hold them.
            eGetStatus retVal = eGetStatus.gsOK;
            try
            {
                // check index
                if (styleIndex < 0 || styleIndex >= @global.sliders.Count || @global.sliders[styleIndex] == null)
                {
                    retVal = eGetStatus.gsStyleNotFound;
                }
                else
                {
                    // go thru the variables and update any associated with this style
                    for (int i = 0; i < @global.variables.Count; i++)
                    {
                        if (@global.variables[i] != null)
                        {
                            if (@global.variables[i].styleIndex == styleIndex)
                            {
                                snapVariable var = @global.variables[i];
                                // -1 unlinks the variable. PreparePublish and GetPageJavaScript
                                // skip variables whose styleIndex is outside the style list, so
                                // this variable drops out of publishing until a style is set
                                // again.
                                var.styleIndex = -1; // ie. not valid
                                @global.variables[i] = var;
                            }
                        }
                    }
                    // delete any ancillary files for this style
                    @global.sliders[styleIndex].deleteTmpFiles();

                    // and nullify the style object
                    @global.sliders[styleIndex] = null;
                }
            }
            catch (Exception)
            {
                retVal = eGetStatus.gsUnknownError;
            }
            return retVal;
        }

        //----------------------------------------------------------
        public eGetStatus SetStyle(int styleIndex, byte[] pBuffer)
        {
            eGetStatus retVal;
            try
            {
                retVal = eGetStatus.gsOK;
                // The buffer is deserialised before the index check, so if deserialisation throws,
                // the result is gsUnknownError even for a bad index. A buffer that yields null
                // replaces the style with a default one. Unlike AddStyle, stops are not switched
                // on and isResultsMode is not set.
                sliderItem slider = @global.deserialiseSlider(pBuffer);
                if (styleIndex < 0 || styleIndex >= @global.sliders.Count)
                {
                    retVal = eGetStatus.gsStyleNotFound;
                }
                else
                {
                    if (slider == null)
                    {
                        // styles could be null if invalid buffer
                        slider = getDefaultSlider();
                    }
                    // Replacing the entry leaves linked variables pointing at this index, so they
                    // now use the new style. A slot nulled by DeleteStyle can be refilled here
                    // because only the range is checked.
                    @global.sliders[styleIndex] = slider;
                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex);
                retVal = eGetStatus.gsUnknownError;
            }            
            return retVal;
        }

        //----------------------------------------------------------
        public eGetStatus GetStyle(int styleIndex, ref byte[] pBuffer, ref int dataLen)
        {
            eGetStatus retVal;
            try
            {
                // Only the range is checked here. A deleted, null slot makes serialiseImap return
                // null, which is reported as gsUnknownError. On success, pBuffer is replaced by a
                // new array holding the version record and the style, and dataLen is set to its
                // exact byte count.
                retVal = eGetStatus.gsOK;
                // check index
                if (styleIndex < 0 || styleIndex >= @global.sliders.Count)
                {
                    retVal = eGetStatus.gsStyleNotFound;
                }
                else
                {
                    // serialise to buffer ...
                    pBuffer = serialiseImap(@global.version, @global.sliders[styleIndex]);
                    if (pBuffer == null)
                    {
                        retVal = eGetStatus.gsUnknownError;
                    }
                    else
                    {
                        // save the data length and check buffer capacity vs data length
                        if (pBuffer.Length > 0)
                        {
                            dataLen = pBuffer.Length;                            
                            retVal = eGetStatus.gsOK;
                        }
                        else
                        {
                            // Reached only if serialisation produced no bytes; gsBufferTooSmall
                            // doubles as the empty-result status.
                            retVal = eGetStatus.gsBufferTooSmall;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex);
                retVal = eGetStatus.gsUnknownError;
            }
            return retVal;
        }

        //----------------------------------------------------
        public int SetStylePath(string Path)
        {
            int retVal = -1;
            return retVal;
        }

        //----------------------------------------------------
        public eGetStatus SetStylePath(int styleIndex, string Path)
        {
            eGetStatus retVal = eGetStatus.gsOK;
            return retVal;
        }

        //----------------------------------------------------
        public eGetStatus GetDefaultStylePath(ref string rPath)
        {
            eGetStatus retVal = eGetStatus.gsStyleNotFound;
            return retVal;
        }

        //----------------------------------------------------
        public eGetStatus GetStylePath(int styleIndex, ref string rPath)
        {
            eGetStatus retVal = eGetStatus.gsOK;

            rPath = "ｽﾅﾌﾟ";
            return retVal;
        }

        //----------------------------------------------------
        public bool CompareStyles(int StyleIndex1, int StyleIndex2)
        {
            // Indices at or beyond the list length give false. Two deleted slots compare equal,
            // one deleted slot and one live style compare unequal, and two live styles defer to
            // sliderItem.CompareStyle.
            bool retVal = false;
            if (StyleIndex1 < @global.sliders.Count && StyleIndex2 < @global.sliders.Count)
            {

                sliderItem A = @global.sliders[StyleIndex1];
                sliderItem B = @global.sliders[StyleIndex2];
                if (A == null && B == null)
                {
                    retVal = true;
                }
                else
                {
                    if (A == null && B != null || B == null && A != null)
                    {
                        retVal = false;
                    }
                    else
                    {
                        retVal = A.CompareStyle(B);
                    }
                }
            }
            return retVal;
        }

        //----------------------------------------------------
        public int SynthesiseStyle(int StyleA1, int StyleA2, int StyleB1)
        {
            int retVal = 0;
            return retVal;
        }


        // VARIABLES  /////////////////////////

        //----------------------------------------------------
        public void ResetVariables()
        {
            // clear the variables collection
            @global.variables.Clear();
        }

        //----------------------------------------------------
        public eVarStatus DeleteVariable(int varIndex)
        {
            // Nulls the slot so the other variables keep their indices. The style list is not
            // touched.
            eVarStatus ret = eVarStatus.vsOk;
            try
            {
                // check index
                if (varIndex < 0 || varIndex >= @global.variables.Count || @global.variables[varIndex] == null)
                {
                    ret = eVarStatus.vsVarNotFound;
                }
                else
                {
                    // for now, just delete it
                    @global.variables[varIndex] = null;
                }
            }
            catch (Exception ex)
            {
                ret = eVarStatus.vsUnknownError;
                @global.msgBox_error(ex);
            }
            return ret;
        }

        //----------------------------------------------------
        private bool isValidResponseType(SnVarResponse responseType)
        {
            // Only single-choice and quantity responses are accepted; any other SnVarResponse
            // value makes AddVariable return -1 without adding anything.
            if (responseType == SnVarResponse.N_VR_SINGLE || responseType == SnVarResponse.N_VR_QUANTITY)
            {
                return true;
            }
            return false;
        }

        //----------------------------------------------------
        public int AddVariable(SnVarResponse responseType, string vName)
        {
            int ret = -1;
            try
            {
                if (isValidResponseType(responseType))
                {
                    // check if we've got a var with a matching vName already - as its a valid call
                    // to use this method when adding a published variable for the first time.
                    if (vName == null || vName == string.Empty)
                    {
                        // A null or empty name becomes @global.defaultVname, so every unnamed call
                        // resolves to the same list entry after the first.
                        vName = @global.defaultVname;
                    }
                    snapVariable snapvar;
                    // Linear search for the first live variable with exactly this case-sensitive
                    // name; the ret < 0 condition stops the loop at the first match. Example:
                    // variables ["q1", null, "q2"] and vName "q2" give ret 2.
                    for (int i = 0; i < @global.variables.Count && ret < 0; i++)
                    {
                        snapvar = @global.variables[i];
                        if (snapvar != null)
                        {
                            if (snapvar.vName == vName)
                            {
                                ret = i;
                            }
                        }
                    }
                    if (ret < 0)
                    {
                        // nope - create a new one with default settings
                        snapvar = new snapVariable(false);
                        // A new variable starts with an empty SortedList of codes, so GetNumCodes
                        // reports 0 rather than -1 for it.
                        snapvar.codes = new SortedList();
                        snapvar.vName = vName;
                    }
                    else
                    {
                        // yep - use existing var
                        snapvar = (snapVariable)@global.variables[ret];
                    }
                    // now set the responseType and input type
                    setResponseType(ref snapvar, responseType);
                    // Both new and existing variables get their response and input type reset, so
                    // re-adding a name with another type changes it. setInputType runs after the
                    // name is assigned because the quantity input tag embeds vName.
                    setInputType(ref snapvar, responseType);

                    // and assign it to the array if required
                    if (ret < 0)
                    {
                        // Only newly created variables are appended; the returned index is the new
                        // last slot.
                        @global.variables.Add(snapvar);
                        ret = @global.variables.Count - 1;
                    }
                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex);
            }
            return ret;
        }


        //----------------------------------------------------
        public eVarStatus validateNumCodes(int styleIndex, int numCodes)
        {
            // Checks numCodes against the variable currently attached to the style, not against
            // any variable index. SetVarStyle, GetPreviewBitmap, GetAnalysisBitmap and
            // PreparePublish set that attachment. The valid range is 1 to that variable's code
            // count: with 5 codes, 5 passes while 0 or 6 give vsCodeCountInvalid.
            eVarStatus res;
            try
            {
                res = eVarStatus.vsOk;

                // check for this style
                if (styleIndex < 0 || styleIndex >= @global.sliders.Count || @global.sliders[styleIndex] == null)
                {
                    res = eVarStatus.vsStyleNotFound;
                }
                else
                {
                    // check for variable
                    if (@global.sliders[styleIndex].currVariable == null)
                    {
                        res = eVarStatus.vsVarNotFound;
                    }
                    else
                    {
                        // check for codes and present codes vs the numCodes
                        if (@global.sliders[styleIndex].currVariable.codes == null)
                        {
                            res = eVarStatus.vsCodeCountInvalid;
                        }
                        else
                        {
                            if (numCodes < 1 || numCodes > @global.sliders[styleIndex].currVariable.getNumCodes())
                            {
                                res = eVarStatus.vsCodeCountInvalid;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                res = eVarStatus.vsUnknownError;
                @global.msgBox_error(ex);
            }
            return res;
        }


        //----------------------------------------------------
        private void setInputType(ref snapVariable svar, SnVarResponse rType)
        {
            // Single-choice variables get a select input; quantity variables get a text input plus
            // a prebuilt HTML tag. Other response types leave the input fields unchanged. Example:
            // vName q1 yields name='q1' and id='q1_1'.
            switch (rType)
            {
                case SnVarResponse.N_VR_SINGLE:
                    svar.inputType = snapVariable.inputType_enum.select;
                    break;
                case SnVarResponse.N_VR_QUANTITY:
                    svar.inputType = snapVariable.inputType_enum.text;
                    svar.inputTagHtml = "<input type='text' name='" + svar.vName + "' id='" + svar.vName + "_1' size='5'>";
                    break;
            }
        }

        //----------------------------------------------------
        private void setResponseType(ref snapVariable svar, SnVarResponse rType)
        {
            svar.responseType = rType;
        }


        //----------------------------------------------------------------------------------
        // variable properties
        //----------------------------------------------------------------------------------

        //----------------------------------------------------
        public eVarStatus SetVarResponseType(int varIndex, int responseType)
        {
            // The int is cast straight to SnVarResponse, so any number other than the single or
            // quantity value is rejected with vsInvalidResponse before the variable index is
            // looked at.
            eVarStatus retVal;
            try
            {
                retVal = eVarStatus.vsOk;
                SnVarResponse rType;

                // validate the responseType
                rType = (SnVarResponse)responseType;
                if (rType != SnVarResponse.N_VR_QUANTITY &&
                    rType != SnVarResponse.N_VR_SINGLE
                   )
                {
                    retVal = eVarStatus.vsInvalidResponse;
                }
                else
                {
                    // go ahead and set ....
                    if (varIndex < 0 || varIndex >= @global.variables.Count || @global.variables[varIndex] == null)
                    {
                        retVal = eVarStatus.vsVarNotFound;
                    }
                    else
                    {
                        snapVariable snapvar = @global.variables[varIndex];
                        setResponseType(ref snapvar, rType);
                        setInputType(ref snapvar, rType);
                        retVal = eVarStatus.vsOk;
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = eVarStatus.vsUnknownError;
                @global.msgBox_error(ex);
            }
            return retVal;
        }

        //----------------------------------------------------
        public eVarStatus SetVarCodeCount(int varIndex, int numCodes)
        {
            eVarStatus ret;
            try
            {
                ret = eVarStatus.vsOk;
                // Codes are kept in a SortedList keyed by 1-based code number, so resizing works
                // on positions at the end. numCodes 0 is allowed and removes every code; a
                // negative count gives vsCodeCountInvalid.
                if (varIndex < 0 || varIndex >= @global.variables.Count || @global.variables[varIndex] == null)
                {
                    ret = eVarStatus.vsVarNotFound;
                }
                else
                {
                    if (numCodes < 0)
                    {
                        ret = eVarStatus.vsCodeCountInvalid;
                    }
                    else
                    {
                        snapVariable snapvar = @global.variables[varIndex];
                        if (snapvar.codes == null)
                        {
                            snapvar.codes = new SortedList();
                        }
                        int codeCount = snapvar.getNumCodes();

                        // See if we're just resetting the number of labels to the current size, smaller or bigger
                        if (numCodes < codeCount)
                        {
                            // Just delete the codes from the end forward
                            while (snapvar.getNumCodes() > numCodes)
                            {
                                // RemoveAt takes a 0-based position, and position numCodes is the
                                // first entry past the ones kept, so each pass drops one surplus
                                // code. Example: 5 codes cut to 3 removes positions 3 and 4, which
                                // are keys 4 and 5 when keys run 1 to 5.
                                snapvar.codes.RemoveAt(numCodes);
                            }
                        }
                        else if (numCodes > codeCount)
                        {
                            // Add empty strings to the end
                            for (int i = codeCount; i < numCodes; i++)
                            {
                                // New codes get keys codeCount+1 to numCodes and null labels.
                                // SortedList.Add throws if a key already exists, and the catch
                                // turns that into vsUnknownError. Example: growing 2 codes to 4
                                // adds keys 3 and 4.
                                snapvar.codes.Add(i + 1, null);
                            }
                        }
                        ret = eVarStatus.vsOk;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = eVarStatus.vsUnknownError;
                @global.msgBox_error(ex);
            }
            return ret;
        }

        //----------------------------------------------------
        public eVarStatus SetVarCodeLabel(int varIndex, int codeIndex, string codeLabel)
        {
            eVarStatus ret;
            try
            {
                ret = eVarStatus.vsOk;
                if (varIndex < 0 || varIndex >= @global.variables.Count || @global.variables[varIndex] == null)
                {
                    ret = eVarStatus.vsVarNotFound;
                }
                else
                {
                    snapVariable snapvar = @global.variables[varIndex];
                    // codeIndex is 0-based and maps to key codeIndex + 1; the indexer adds or
                    // replaces that key. Example: codeIndex 0 sets the label of code 1.
                    // GetVariableCodeLabel reads by sorted position, so the two agree while keys
                    // run 1 to n.
                    if (codeIndex < 0 || codeIndex >= snapvar.getNumCodes())
                    {
                        ret = eVarStatus.vsCodeNotFound;
                    }
                    else
                    {
                        snapvar.codes[codeIndex + 1] = codeLabel;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = eVarStatus.vsUnknownError;
                @global.msgBox_error(ex);
            }
            return ret;
        }

        //----------------------------------------------------
        public eVarStatus SetVarGridLabel(int varIndex, string gridLabel)
        {
            eVarStatus retVal = eVarStatus.vsOk;
            return retVal;
        }

        //----------------------------------------------------
        public eVarStatus SetVarMinMax(int varIndex, double minValue, double maxValue)
        {
            eVarStatus retVal = eVarStatus.vsOk;
            if (varIndex < 0 || varIndex >= @global.variables.Count || @global.variables[varIndex] == null)
            {
                retVal = eVarStatus.vsVarNotFound;
            }
            else
            {
                snapVariable snapvar = @global.variables[varIndex];
                snapvar.min = minValue;
                snapvar.max = maxValue;
            }
            return retVal;
        }

        //----------------------------------------------------
        public eVarStatus SetVarPage(int varIndex, int pageNumber)
        {
            eVarStatus retVal = eVarStatus.vsOk;
            if (varIndex < 0 || varIndex >= @global.variables.Count || @global.variables[varIndex] == null)
            {
                retVal = eVarStatus.vsVarNotFound;
            }
            else
            {
                snapVariable snapvar = @global.variables[varIndex];
                // The page number decides which variables GetPageJavaScript emits for a given
                // page.
                snapvar.pageNumber = pageNumber;
                @global.variables[varIndex] = snapvar;
            }
            return retVal;
        }

        //----------------------------------------------------
        public eVarStatus SetVarStyle(int varIndex, int styleIndex)
        {
            eVarStatus ret;
            try
            {
                ret = eVarStatus.vsOk;

                // check for this style
                if (styleIndex < 0 || styleIndex >= @global.sliders.Count || @global.sliders[styleIndex] == null)
                {
                    ret = eVarStatus.vsStyleNotFound;
                }
                else
                {
                    // check for variable
                    if (varIndex < 0 || varIndex >= @global.variables.Count || @global.variables[varIndex] == null)
                    {
                        ret = eVarStatus.vsVarNotFound;
                    }
                    else
                    {
                        // Links both ways: the style's currVariable points at the variable, and
                        // the variable's styleIndex records the style. This style also becomes the
                        // current @global.slider. A style holds only one currVariable, so linking
                        // a second variable replaces the first there while both keep the same
                        // styleIndex.
                        snapVariable snapvar = @global.variables[varIndex];
                        @global.sliders[styleIndex].currVariable = snapvar;
                        snapvar.styleIndex = styleIndex;

                        // update vars with a copy of the style
                        @global.variables[varIndex] = snapvar;

                        // set the current use of this style
                        @global.slider = @global.sliders[styleIndex];
                    }
                }
            }
            catch (Exception ex)
            {
                ret = eVarStatus.vsUnknownError;
                @global.msgBox_error(ex);
            }
            return ret;
        }

        //--------------------------------------
        // edit-related & preview functions
        //--------------------------------------


        //------------------------------------------------------------
        public eEditStatus EditStyle(IntPtr hwnd, int styleIndex, int varIndex)
        {
            eEditStatus retVal;
            try
            {
                // The host window handle is wrapped in a NativeWindow so it can own the modal
                // dialog, which is centred over it.
                System.Windows.Forms.NativeWindow wind = new NativeWindow();
                wind.AssignHandle(hwnd);
                frmAddModify f = new frmAddModify(false);
                // A negative varIndex edits the style without a variable; a non-negative one must
                // name a live variable, or esInvalidVar is returned before the style is checked.
                if (varIndex >= 0)
                {
                    if (varIndex >= @global.variables.Count || @global.variables[varIndex] == null)
                    {
                        retVal = eEditStatus.esInvalidVar;
                        return retVal;
                    }
                }
                if (styleIndex < 0 || styleIndex >= @global.sliders.Count || @global.sliders[styleIndex] == null)
                {
                    retVal = eEditStatus.esInvalidStyle;
                }
                else
                {
                    f.loadSlider(varIndex, styleIndex);
                    f.StartPosition = FormStartPosition.CenterParent;

                    // ShowDialog blocks until the dialog closes. The form is disposed and the
                    // handle released before the result is read, so only the @global state carries
                    // the edits out of the form.
                    DialogResult ret = f.ShowDialog(wind);
                    f.Dispose();
                    wind.ReleaseHandle();
                    // On OK, the edited style in @global.slider replaces the stored entry, with
                    // its pointCodes swapped for getSaveCopy(false). A given variable is relinked
                    // to the style, and checkUpdateCodes reconciles its codes with the edited
                    // slider. @global.slider is then cleared. On cancel the list entry is not
                    // reassigned.
                    if (ret == DialogResult.OK)
                    {                        
                        retVal = eEditStatus.esOk;
                        if (@global.slider.pointCodes != null)
                        {
                            @global.slider.pointCodes = @global.slider.pointCodes.getSaveCopy(false);
                        }

                        // copy the style back to its storing variable
                        @global.sliders[styleIndex] = @global.slider;
                        if (varIndex >= 0)
                        {
                            snapVariable v = @global.variables[varIndex];
                            v.styleIndex = styleIndex;
                            v.checkUpdateCodes(@global.slider);
                            @global.variables[varIndex] = v;
                        }

                        // remove references
                        @global.slider = null;                        
                    }
                    else
                    {
                        retVal = eEditStatus.esUserCancel;
                    }
                }

            }
            catch (Exception ex)
            {
                retVal = eEditStatus.esUnknownError;
                @global.msgBox_error(ex);
            }
            return retVal;
        }

        //------------------------------------------------------------
        private byte[] bitmapToBuffer(Bitmap bmp)
        {
            // Encodes the bitmap as a BMP file image; ToArray copies just the bytes written. A
            // null bitmap gives null.
            if (bmp != null)
            {
                MemoryStream stream = new MemoryStream();
                bmp.Save(stream, ImageFormat.Bmp);
                return stream.ToArray();
            }
            return null;
        }

        //------------------------------------------------------------
        public byte[] GetPreviewBitmap(int varIndex, int styleIndex, int targetWidth, bool isDataView)
        {
            try
            {
                // Both indices must be in range and their slots live. The variable becomes the
                // style's currVariable and the point-code mapping is reset to the variable's
                // defaults, so a preview call also changes the stored style object.
                if (varIndex >= 0 && varIndex < @global.variables.Count && styleIndex >= 0 && styleIndex < @global.sliders.Count &&
                    @global.variables[varIndex] != null && @global.sliders[styleIndex] != null)
                {
                    sliderItem sl = @global.sliders[styleIndex];
                    snapVariable sVar = @global.variables[varIndex];
                    sl.currVariable = sVar;
                    sl.pointCodes.setDefaultMapping(sVar);
                    Bitmap bmp = sl.getPreviewBitmap(sVar, targetWidth, isDataView, false);
                    return bitmapToBuffer(bmp);
                }
                else
                {
                    // dummy one
                    Bitmap emptyImage = new Bitmap(100, 100);
                    // Invalid indices still return an image, a blank 100 by 100 bitmap, so the
                    // caller gets null only when an exception occurs.
                    return bitmapToBuffer(emptyImage);
                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex);
                return null;
            }
        }


        //------------------------------------------------------------
        public bool ClearResponseData(int varIndex)
        {
            bool retVal = false;
            return retVal;
        }

        //------------------------------------------------------------
        public bool SetSingleResponseData(int varIndex, int codeValue)
        {
            bool retVal = false;
            return retVal;
        }

        //------------------------------------------------------------
        public bool SetQuantityData(int varIndex, int Value)
        {
            bool retVal = false;
            return retVal;
        }

        //------------------------------------------------------------
        public bool SetMultiResponseData(int varIndex, string csv)
        {
            bool retVal = false;
            return retVal;
        }

        //------------------------------------------------------------
        public ePublishStatus IsPubMethodValid(ePubType pubMethod)
        {
            ePublishStatus ret = ePublishStatus.pbInvalidMethod;
            // Only pubDynamic and pubMsf are accepted; pubFramed and pubInvalid give
            // pbInvalidMethod.
            if (pubMethod == ePubType.pubDynamic || pubMethod == ePubType.pubMsf)
            {
                ret = ePublishStatus.pbOK;
            }
            return ret;            
        }

        //------------------------------------------------------------
        public ePublishStatus PreparePublish(ePubType pubMethod, string absoluteImagePath, string relativeImagePath, string accessName)
        {
            ePublishStatus ret = ePublishStatus.pbInvalidMethod;
            try
            {
                // A fresh fileUtil is created on every publish and kept in fUtils for
                // GetPageJavaScript. The image list and every style's publish-image state are
                // reset first, so results of an earlier publish are dropped even if this call then
                // fails.
                fUtils = new fileUtil();
                @global.accessName = accessName;

                // RESET everything 
                pubImages.Clear();
                foreach (sliderItem s in @global.sliders)
                {
                    if (s != null)
                    {
                        s.resetPublishImgVars();
                    }
                }

                // sanity check on file path
                if (!fUtils.checkDirExists(absoluteImagePath))
                {
                    // A nonexistent absolute image directory ends the publish with pdUnknownError
                    // before the image path globals are updated; only accessName has been stored
                    // by then.
                    ret = ePublishStatus.pdUnknownError;
                    return ret;
                }

                sUtils = new stringUtils();
                // add the '\' 
                if (relativeImagePath != null)
                {
                    if (relativeImagePath.Length > 0)
                    {
                        // Null or empty paths skip checkAddSlash and are passed on as they are.
                        relativeImagePath = fUtils.checkAddSlash(relativeImagePath, true);
                    }
                }
                if (absoluteImagePath != null)
                {
                    if (absoluteImagePath.Length > 0)
                    {
                        absoluteImagePath = fUtils.checkAddSlash(absoluteImagePath, false);
                    }
                }
                @global.absoluteImagePath = absoluteImagePath;

                if (pubMethod == ePubType.pubMsf)
                {
                    relativeImagePath = @global.msfImagePlaceholder + relativeImagePath;
                }

                // replace slash alignment because the relativeImagePath is used in the CSS file as well and needs to be
                // forward slashes rather than backslashes on the web server
                if (relativeImagePath != null)
                {
                    // Only the relative path is converted to forward slashes, after any MSF
                    // placeholder is prepended; the absolute path keeps its backslashes. Example:
                    // img\sub\ becomes img/sub/.
                    relativeImagePath = relativeImagePath.Replace(@"\", "/");
                }
                @global.relativeImgSubPath = relativeImagePath;

                // Only variables linked to a live style are published, in list order. Each one
                // becomes its style's currVariable and @global.slider before preparePublish runs,
                // and each call may append image paths to pubImages. A style shared by several
                // variables is prepared once per variable.
                for (int i = 0; i < @global.variables.Count; i++)
                {
                    if (@global.variables[i] != null)
                    {
                        snapVariable svar = @global.variables[i];
                        if (svar.styleIndex >= 0 && svar.styleIndex < @global.sliders.Count)
                        {
                            if (@global.sliders[svar.styleIndex] != null)
                            {
                                @global.slider = @global.sliders[svar.styleIndex];
                                @global.sliders[svar.styleIndex].currVariable = svar;
                                // preparePublish() returns the name of the created image filename and also fills up the pubImages string collection
                                // repetitive calls to this function will create unique names that are placed in pubImages. The file system resource
                                // value is then polled from pubImages and accessible thru the COM interface
                                sliderItem sl = @global.sliders[svar.styleIndex];
                                sl.preparePublish(fUtils, true, absoluteImagePath, relativeImagePath, accessName, svar, ref pubImages);
                            }
                        }
                    }
                }
                // Success does not depend on any image being produced; getNumPubImages can be 0
                // after pbOK.
                ret = ePublishStatus.pbOK;
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex);
                ret = ePublishStatus.pdUnknownError;
            }
            return ret;
        }

        //------------------------------------------------------------
        public string GetGeneralJavascript(ePubType pubMethod, string accessName)
        {
            string retVal = null;
            try
            {
                // The enum is passed as its integer value, 0 to 3 per ePubType; an exception
                // yields null.
                retVal = @global.getGeneralJavaScript((int)pubMethod, accessName);
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex);
            }
            return retVal;
        }

        //------------------------------------------------------------
        public string GetPageJavaScript(ePubType pubMethod, int pageNumber)        
        {
            // Starts as null, and C# concatenation treats null as empty, so the first += works.
            // Every method other than pubMsf returns null.
            string retVal = null;
            // only really need these for MSF mode
            try
            {
                // include the code labels
                if (pubMethod == ePubType.pubMsf)
                {
                    retVal += @global.GetCodeLabels(pageNumber);

                    // Emits one JavaScript function, named by jsNames.iniSlidersFunctionName. It
                    // sets up the sliders of the requested page, then wires mouse events and loads
                    // the data.
                    retVal += "function " + @global.jsNames.iniSlidersFunctionName + "(){";
                    // iterate thru variables for the style - add the slider vars for each slider and set the mapping
                    int sliderCount = 0;
                    for (int i = 0; i < @global.variables.Count; i++)
                    {
                        snapVariable v = @global.variables[i];
                        if (v != null)
                        {
                            if (v.styleIndex >= 0 && v.styleIndex < @global.sliders.Count)
                            {
                                if (@global.sliders[v.styleIndex] != null)
                                {
                                    // Only variables on this page that have a live style take
                                    // part, in list order. sliderCount is the 1-based number
                                    // passed to getVariableJavaScript, and sliderCount - 1 is the
                                    // slot in the slider array. Example: the second matching
                                    // variable gets number 2 and array index 1.
                                    if (v.pageNumber == pageNumber)
                                    {
                                        sliderCount++;
                                        // Each slider block saves the variable's current value
                                        // with sbar_getVarVal, emits the slider script, then
                                        // restores the saved value with sbar_setVarVal.
                                        retVal += "var temp = sbar_getVarVal('" + v.vName + "');";
                                        sliderItem sl = @global.sliders[v.styleIndex];
                                        retVal += sl.getVariableJavaScript(fUtils, false, false, v, sliderCount);
                                        retVal += "sbar_setVarVal('" + v.vName + "', temp);\r\n";

                                        // add slider to the list and init
                                        retVal += "aw(" + @global.jsNames.slidersArrayName + "[" + (sliderCount - 1) + "],false);\r\n";
                                    }
                                }
                            }
                        }
                    }

                    // event handling
                    retVal += "\t" + @global.jsNames.viewDocName + "().onmousedown = " + @global.jsNames.mouseDownName + ";";
                    // The mouse handlers are attached to the document returned by
                    // jsNames.viewDocName, after all slider blocks.
                    retVal += "\t" + @global.jsNames.viewDocName + "().onmousemove = " + @global.jsNames.mouseMoveName + ";";
                    retVal += "\t" + @global.jsNames.viewDocName + "().onmouseup = " + @global.jsNames.mouseUpName + ";";

                    // draw the sliders and load the data and call the resizeIframe  routine
                    retVal += "\t" + @global.jsNames.loadSliderAndDataName + "();";

                    // optimisation for NONJCROSS browsers calls paintSliderBars etc. etc.
                    retVal += "\t" + @global.jsNames.doIniPositioningName + "();";

                    // The closing brace ends the init function, so the load and positioning calls
                    // run inside it after the sliders are registered.
                    retVal += "}";
                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex);
            }
            return retVal;
        }

        //------------------------------------------------------------
        public string GetVariableCodeArea(ePubType pubMethod, int varIndex)
        {
            return null;
        }

        //------------------------------------------------------------
        public int getNumPubImages()
        {
            // pubImages belongs to this instance, unlike the style and variable lists in @global,
            // and holds what the last PreparePublish produced.
            return this.pubImages.Count;
        }
        
        //------------------------------------------------------------
        public string GetPubImagePath(int imageIndex)
        {
            string ret = null;
            // Out-of-range indices return null rather than throwing.
            if (imageIndex >= 0 && imageIndex < this.pubImages.Count)
            {
                ret = this.pubImages[imageIndex];
            }
            return ret;
        }

        //------------------------------------------------------------
        // Analysis methods
        //------------------------------------------------------------

        public bool SetAnalysisData(int varIndex, string csvData)
        {
            bool ret = false;
            return ret;
        }
        /// <summary>
        /// Uses the same validation and blank 100 by 100 fallback as GetPreviewBitmap. The style is
        /// given the variable, loads its data through setAnalysisData and draws with
        /// getAnalysisBitmap.
        /// </summary>
        public byte[] GetAnalysisBitmap(int varIndex, int styleIndex, int targetWidth)
        {
            try
            {
                if (varIndex >= 0 && varIndex < @global.variables.Count && styleIndex >= 0 && styleIndex < @global.sliders.Count &&
                    @global.variables[varIndex] != null && @global.sliders[styleIndex] != null)
                {
                    sliderItem sl = @global.sliders[styleIndex];
                    snapVariable sVar = @global.variables[varIndex];
                    sl.currVariable = sVar;
                    sl.setAnalysisData();
                    Bitmap bmp = sl.getAnalysisBitmap();
                    return bitmapToBuffer(bmp);
                }
                else
                {
                    // dummy one
                    Bitmap emptyImage = new Bitmap(100, 100);
                    return bitmapToBuffer(emptyImage);
                }
            }
            catch (Exception ex)
            {
                @global.msgBox_error(ex);
                return null;
            }
        }
 
        /// <summary>
        /// Returns false for out-of-range or deleted variables, so false does not tell an absent
        /// variable from an unedited one.
        /// </summary>
        public bool IsVarCodesChanged(int varIndex)
        {
            if (varIndex < 0 || varIndex >= @global.variables.Count)
            {
                return false;
            }

            if (@global.variables[varIndex] == null)
            {
                return false;
            }

            return @global.variables[varIndex].haveCodesBeenEdited;
        }

        ////////////
        public string GetVariableCodeLabel(int varIndex, int codeIndex)
        {
            // This function will be called by the survey engine to pass labels back
            // to the script on the designer that creates the slider. It is 0 based for
            // VB use.
            if (varIndex >= 0 && varIndex < @global.variables.Count && @global.variables[varIndex] != null)
            {
                snapVariable v = @global.variables[varIndex];
                // codeIndex is a 0-based position in key order, not a key: GetByIndex(0) is the
                // label of the lowest code. A code added by SetVarCodeCount without a label
                // returns null.
                if (v.codes != null && codeIndex >= 0 && codeIndex < v.codes.Count)
                {
                    return ((string)v.codes.GetByIndex(codeIndex));
                }
            }
            return null;
        }

        ////////////
        public int GetNumCodes(int varIndex)
        {
            if (varIndex >= 0 && varIndex < @global.variables.Count && @global.variables[varIndex] != null)
            {
            // -1 marks an absent variable or code list, while 0 means an existing but empty list.
            if (@global.variables[varIndex].codes != null)
            {
                return (@global.variables[varIndex].codes.Count);
            }
            }
            return (-1);
        }

        #endregion
    }
}
