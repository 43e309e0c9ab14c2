/*
 * Models one line of a survey source file, linked to the line before it so that state such as page
 * number, grid membership and inserted-block status carries forward line by line. Each line owns a
 * snapVariable in qu that collects what the line tells about its question: variable name, response
 * kind and input type read from its first input tag, and whether survey-plus features are used.
 * setProperties marks added or modified status first and then calls the overridable
 * setInsertPoints; many hooks here are empty and are filled in by subclasses. addSliderHtml and
 * removeInsertedCode put in and take out slider markup wrapped in the configured insert start and
 * end tags.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace SliderBarCore
{
	internal class surveyLine:fileLine
	{
        /// <summary>
        /// Carried over from the previous line by the chaining constructor; a value above zero puts
        /// the line in the page HTML section.
        /// </summary>
        internal int pageNumber;
        /// <summary>
        /// Previous line in the chain; setAddedOrModified and setInGrid read its flags to continue
        /// a block or grid that began earlier.
        /// </summary>
        internal surveyLine lastLine = null;
        internal bool inPageHtmlSection = false;
        internal bool inGrid=false;
        internal string vName;
        /// <summary>
        /// Question data for this line; every constructor gives the line its own instance.
        /// </summary>
        internal snapVariable qu;
        /// <summary>
        /// True while the line lies inside an inserted start/end block, including the lines holding
        /// either tag alone.
        /// </summary>
        internal bool isAdded;
        /// <summary>
        /// True when the line holds a complete start/end pair or a slider comment marker, or after
        /// addSliderHtml has inserted slider markup.
        /// </summary>
        internal bool isModified;

 
        /// <summary>
        /// Insert-point markers for generated code; this class only copies them and never sets them
        /// itself.
        /// </summary>
        internal bool atIniSlidersCallPoint = false;
        internal bool atFunctionsInsertPoint=false;
        internal bool atEventHandlersInsertPoint=false;
        internal bool atPreviewTitleChangedPoint=false;
        internal bool atProgramTagInsertPoint = false;
        internal bool isCommentedCgridLine=false;
        internal bool isStartGrid = false;
        internal bool isEndGrid = false;
        internal int lineIndex=0;
        internal bool dontUseInQuList=false;
        internal string gridRowVname="";
        /// <summary>
        /// Chaining constructor: the previous line must not be null. copyLast is virtual, so a
        /// subclass override runs here before the subclass constructor body. Example: a previous
        /// line with index 4 on page 2 gives index 5, page 2 and inPageHtmlSection true.
        /// </summary>
        internal surveyLine(surveyLine lastLine,string lstr) 
		{
            copyLast(lastLine);
            this.pageNumber = lastLine.pageNumber;
            this.lineIndex = lastLine.lineIndex + 1;
            if (pageNumber > 0)
            {
                inPageHtmlSection = true;
            }
            this.lstr = lstr;
            this.qu = new snapVariable();
		}
        /// <summary>
        /// The base version returns a new empty line rather than a copy of this one; subclasses
        /// override it to return a real copy.
        /// </summary>
        internal virtual surveyLine copyThis()
        {
            surveyLine line=new surveyLine();
            return line;
        }
        /// <summary>
        /// Copies the flags and text field by field; lastLine is shared with the source, and qu is
        /// rebuilt from the source's qu through the snapVariable constructor.
        /// </summary>
        internal surveyLine(surveyLine copyThis)
        {
            this.atEventHandlersInsertPoint = copyThis.atEventHandlersInsertPoint;
            this.atFunctionsInsertPoint = copyThis.atFunctionsInsertPoint;
            this.atIniSlidersCallPoint = copyThis.atIniSlidersCallPoint;
            this.atProgramTagInsertPoint = copyThis.atProgramTagInsertPoint;
            this.inGrid = copyThis.inGrid;
            this.inPageHtmlSection = copyThis.inPageHtmlSection;
            this.isAdded = copyThis.isAdded;
            this.isModified = copyThis.isModified;
            this.lastLine = copyThis.lastLine;
            this.lstr = copyThis.lstr;
            this.lineIndex = copyThis.lineIndex;
            this.pageNumber = copyThis.pageNumber;
            this.qu = new snapVariable(copyThis.qu);
            this.vName = copyThis.vName;

        }
        internal virtual void setDispersedProps(surveyFile file)
        {

        }
        /// <summary>
        /// Virtual so that subclasses can also set their own more specific previous-line field.
        /// </summary>
        internal virtual void copyLast(object lastLine)
        {
            this.lastLine = (surveyLine)lastLine;
        }
        
        internal surveyLine()
		{
            this.sUtils = new stringUtils();
            this.qu = new snapVariable();
        }

        /// <summary>
        /// Returns true when two input tags in a row carry different non-empty names, so one line
        /// holds more than one question. Example: names q1, q1, q2 gives true at the third tag;
        /// names q1, q1 gives false. A tag with an empty or missing name is not compared against
        /// the tag after it.
        /// </summary>
        internal virtual bool checkCgridOnLine()
        {

            StringCollection codes = sUtils.getAllInputTags(lstr);


            string curName=null;
            string lastName=null;
            bool retVal = false;
            if (codes != null && codes.Count > 0)
            {
                for (int i = 0; i < codes.Count; i++)
                {
                    curName = sUtils.getTagPropertyValue(codes[i], "name");
                    // Skipped for the first tag, and after any tag that has no name.
                    if (lastName!=null && lastName!=string.Empty && curName != lastName)
                    {
                        retVal = true;
                    }
                    lastName = curName;
                }
            }
            return retVal;
        }
        internal virtual void setIsCommentedCgridLine()
        {

        }

        /// <summary>
        /// Only lines in the page HTML section are judged. Event-handler attributes or
        /// printfulltext, a commented compound-grid block, or several input names on one line all
        /// mark the question as using survey-plus; otherwise the flag is cleared. Outside the page
        /// section the flag is left as it was.
        /// </summary>
        internal void setQuUsesSurveyPlus()
        {

             if (this.inPageHtmlSection)
             {
                 if (sUtils.instrAny(lstr, false, "onclick=", "onblur=", "onchange=", "printfulltext"))
                 {
                     qu.usesSurveyPlus = true;
                 }
                 else if(this.isCommentedCgridLine || this.checkCgridOnLine())
                 {
                     qu.usesSurveyPlus = true;
                 }
                 else
                 {
                     qu.usesSurveyPlus=false;
                 }
  
             }

        }
        internal virtual void setIsSurveyPlusLabel(ref bool usesSplus)
        {

        }
        /// <summary>
        /// Added or modified status is worked out first, so an override of setInsertPoints can rely
        /// on isAdded and isModified.
        /// </summary>
        internal virtual void setProperties(surveyFile survFile)
        {
            this.setAddedOrModified();
            this.setInsertPoints();

        }
        internal virtual void setInsertPoints()
        {


        }
        internal virtual string getQname()
        {
            return null;
        }

        /// <summary>
        /// Uses the same extraction as setVname but stores nothing; it returns null outside the
        /// page HTML section.
        /// </summary>
        internal string getVname()
        {
            if (inPageHtmlSection)
            {
                string vName = sUtils.getMidStrOrdered(lstr, 0, "V", "=", true, false, true);
                return vName;
            }
            return null;
        }

        internal virtual string getInputTagHtml()
        {

            string inputTagHtml = sUtils.getNextInputTag(lstr, 0);
            return inputTagHtml;
        }

        internal virtual void setBodyProps(surveyFile file)
        { 
        }
        /// <summary>
        /// Maps the first form element to a response kind: radio gives single, checkbox gives
        /// multi, text gives quantity; select gives multi when the multiple attribute is present
        /// and single otherwise; textarea gives quantity. Any other tag or input type, or empty
        /// input, gives N_VR_NONE. Names are lower-cased, so letter case does not matter.
        /// </summary>
        internal virtual SnVarResponse getResponseType(string inputTagHtml)
        {
            SnVarResponse responseType = SnVarResponse.N_VR_NONE;

            if (inputTagHtml != null && inputTagHtml != string.Empty)
            {
                string tagName = sUtils.getTagName(inputTagHtml);

                if (tagName != null && tagName != string.Empty)
                {
                    tagName = tagName.ToLower();

                    if (tagName == "input")
                    {
                        string typeName = sUtils.getTagPropertyValue(inputTagHtml, "type");
                        if (typeName != null && typeName != string.Empty)
                        {
                            typeName = typeName.ToLower();

                            switch (typeName)
                            {
                                case "radio":
                                    responseType = SnVarResponse.N_VR_SINGLE;
                                    break;
                                case "checkbox":
                                    responseType = SnVarResponse.N_VR_MULTI;
                                    break;
                                case "text":
                                    responseType = SnVarResponse.N_VR_QUANTITY;
                                    break;
                                default:
                                    responseType = SnVarResponse.N_VR_NONE;
                                    break;

                            }

                        }
                    }
                    else if (tagName == "select")
                    {
                        bool multi = sUtils.isTagAttributePresent(inputTagHtml, "multiple");
                        if (multi)
                        {
                            responseType = SnVarResponse.N_VR_MULTI;
                        }
                        else
                        {
                            responseType = SnVarResponse.N_VR_SINGLE;
                        }
                    }
                    else if (tagName == "textarea")
                    {
                        responseType = SnVarResponse.N_VR_QUANTITY;
                    }
                }
            }
            return responseType;
            }
            /// <summary>
            /// Checks the same tags as getResponseType but reports the element kind; select maps to
            /// select whether or not it allows several choices.
            /// </summary>
            internal virtual snapVariable.inputType_enum getInputType(string inputTagHtml)
            {
                snapVariable.inputType_enum inputType = snapVariable.inputType_enum.none;

                if (inputTagHtml != null && inputTagHtml != string.Empty)
                {
                    string tagName = sUtils.getTagName(inputTagHtml);

                    if (tagName != null && tagName != string.Empty)
                    {
                        tagName = tagName.ToLower();

                        if (tagName == "input")
                        {
                            string typeName = sUtils.getTagPropertyValue(inputTagHtml, "type");
                            if (typeName != null && typeName != string.Empty)
                            {
                                typeName = typeName.ToLower();

                                switch (typeName)
                                {
                                    case "radio":
                                        inputType = snapVariable.inputType_enum.radio;
                                        break;
                                    case "checkbox":
                                        inputType = snapVariable.inputType_enum.checkbox;
                                        break;
                                    case "text":
                                        inputType = snapVariable.inputType_enum.text;
                                        break;
                                    default:
                                        inputType = snapVariable.inputType_enum.none;
                                        break;

                                }

                            }
                        }
                        else if (tagName == "select")
                        {

                            inputType = snapVariable.inputType_enum.select;



                        }
                        else if (tagName == "textarea")
                        {
                            inputType = snapVariable.inputType_enum.textarea;
                        }
                    }
                }
                return inputType;


            }

            internal virtual void getSnapVersion(ref int snapVersion)
            {
            }
            internal virtual void getUsesSliderBar(ref bool usesSliderBar)
            {
            }
            /// <summary>
            /// Takes the directory part of the first img tag's src. Example: "images/sl/knob.gif"
            /// gives "images/sl". A src with no slash, or with only a leading slash, leaves
            /// imgSubPath unchanged.
            /// </summary>
            internal void getImageSubPath(ref string imgSubPath)
            {
                string imgTagHtml = sUtils.getHtmlTag(lstr, 0, "<img", ">");
                if (imgTagHtml != null && imgTagHtml != string.Empty)
                {
                    string src = sUtils.getTagPropertyValue(imgTagHtml, "src");
                    if (src != null && src != string.Empty)
                    {
                        int lastIndex = src.LastIndexOf("/");
                        if (lastIndex > 0)
                        {
                            string temp = src.Substring(0, lastIndex);
                            if (temp.IndexOf("<<") < 0) //don't set it of it's got server-side tag in it
                                imgSubPath = temp;
                        }
                    }
                }
            }
            /// <summary>
            /// Parsing is delegated; usesMask is set by the callee.
            /// </summary>
            internal SortedList getSelectOptionLabels(ref bool usesMask)
            {
                return sUtils.getSelectOptionLabels(this.lstr, qu, ref usesMask);
            }

            internal virtual bool getUsesCodeRotation()
            {

                return false;
            }
            internal virtual void setInPageHtmlSection()
            {
                //don't know syntax - this gets overridden
            }

            internal virtual void setPageNumber()
            {
                //don't know syntax - this gets overridden
            }

            internal virtual bool isInputInLine(params string[] inputTypes)
            {
                return true;
            }


            /// <summary>
            /// Tags and line are upper-cased so that matching ignores case. The outcomes are
            /// checked in order: exactly one tag on the line sets added; a previous line that
            /// closed a block clears added; a previous added line carries added on; both tags or a
            /// slider comment start set modified; otherwise both flags are cleared. The early
            /// returns leave isModified as it was.
            /// </summary>
            internal void setAddedOrModified()
            {
                string compLine = this.lstr;
                if (compLine != null)
                    compLine = compLine.ToUpper();

                string start = @global.appSett.insertStartTag;
                if (start != null)
                    start = start.ToUpper();

                string end = @global.appSett.insertEndTag;
                if (end != null)
                    end = end.ToUpper();

                //order here is important if start/end tags are added on same line
                //new start tag
                if (compLine != null && (compLine.IndexOf(start) >= 0 || compLine.IndexOf(end) >= 0))
                {
                    // Only one of the two tags is on this line, so the line opens or closes an
                    // inserted block.
                    if (compLine.IndexOf(start) < 0 || compLine.ToUpper().IndexOf(end) < 0)
                    {
                        isAdded = true;
                        return;
                    }
                }
                //end tag when we've used start tag before
                if (lastLine != null && lastLine.lstr != null && lastLine.lstr.ToUpper().IndexOf(end) >= 0 && lastLine.lstr.ToUpper().IndexOf(start) < 0)
                {
                    isAdded = false;
                    return;
                }
                //end tag obviously
                else if (this.lastLine != null && this.lastLine.isAdded)
                {
                    isAdded = true;
                    return;
                }

                //either they're using the new or the old sliders start tag here
                if ((this.lstr != null && this.lstr.ToUpper().IndexOf(start) >= 0 && this.lstr.ToUpper().IndexOf(end) >= 0) || this.lstr.ToUpper().IndexOf(@global.appSett.sliderHtmlCommentStart.ToUpper()) >= 0)
                {
                    isModified = true;
                    isAdded = false;
                    return;
                }

                isModified = false;
                isAdded = false;


            }

            /// <summary>
            /// Deletes the start/end block with removeStrOrdered, then removes the slider comment
            /// markers, leaving the original line text. Survey-plus use is worked out again because
            /// the removed markup may have held event attributes. This method always returns true.
            /// </summary>
            internal virtual bool removeInsertedCode()
            {
                string start = @global.appSett.insertStartTag;
                string end = @global.appSett.insertEndTag;

                lstr = sUtils.removeStrOrdered(lstr, start, end);
                lstr = lstr.Replace(@global.appSett.sliderHtmlCommentStart, null);
                lstr = lstr.Replace(@global.appSett.sliderHtmlCommentEnd, null);

                this.setQuUsesSurveyPlus();

                isModified = false;

                return true;
            }



            /// <summary>
            /// Stores the name in both qu and vName; isStartGridFunc depends on qu.vName being set
            /// first.
            /// </summary>
            internal void setVname()
            {
                qu.vName = sUtils.getMidStrOrdered(lstr, 0, "V", "=", true, false, true);
                this.vName = qu.vName;

            }

            /// <summary>
            /// Only changes inGrid inside the page HTML section. Start and end grid lines count as
            /// inside the grid, and the line after an end line leaves it. Example: a start-grid
            /// line, two question lines and an end-grid line all get inGrid true, and the next line
            /// gets false. isStartGrid and isEndGrid are only ever set here, never cleared.
            /// </summary>
            internal void setInGrid()
            {
                if (inPageHtmlSection)
                {
                    if (this.isStartGridFunc())
                    {
                        inGrid = true;
                        isStartGrid = true;
                    }
                    else if (this.isEndGridFunc())
                    {
                        inGrid = true;
                        isEndGrid = true;
                    }
                    else if (lastLine != null && lastLine.isEndGrid)
                    {
                        inGrid = false;
                    }
                    else if (lastLine != null && lastLine.inGrid)
                    {

                        inGrid = true;
                    }
                    else
                        inGrid = false;


                }
            }

            /// <summary>
            /// Needs qu.vName set, so setVname must run first; the trimmed line is checked against
            /// "V" and "GRID=".
            /// </summary>
            internal bool isStartGridFunc()
            {
                if (qu.vName != null && qu.vName != string.Empty)
                {
                    if (lstr != null && lstr != string.Empty)
                    {
                        string lLine = lstr.Trim();
                        if (sUtils.isLeftLineStringIntString2(lLine, "V", "GRID="))
                        {
                            return true;
                        }
                    }//eoif there is a line
                }//eoif there's a vName
                return false;
            }

            internal string getHtml(bool unEscape)
            {
                return getHtml(unEscape, null);
            }

            internal virtual string getHtml(bool unEscape, string scopeStr)
            {

                return null;
            }
            /// <summary>
            /// Tests the vName field rather than qu.vName, and uses "EGRID" as the second marker.
            /// </summary>
            internal bool isEndGridFunc()
            {
                if (vName != null)
                {
                    if (lstr != null)
                    {

                        string lLine = lstr.Trim();
                        if (sUtils.isLeftLineStringIntString2(lLine, "V", "EGRID"))
                        {
                            return true;
                        }
                    }//eoif there is a line
                }//eoif there's a vName
                return false;
            }




            /// <summary>
            /// Does nothing unless a slider is set. For a single-response question, comment markers
            /// go around the select element; for a quantity question, they go around the first
            /// input tag. In both cases the wrapped slider HTML follows the end marker. For any
            /// other response kind, lstr is left unchanged but isModified is still set.
            /// </summary>
            internal virtual void addSliderHtml(string imgSubPath, bool useAbsPaths, string scopeStr)
            {

                if (qu.slider.isSet)
                {
                    string html = qu.slider.getSliderHtml(qu, imgSubPath, useAbsPaths, scopeStr);
                    // Wrapping in the insert tags is what lets removeInsertedCode and
                    // setAddedOrModified find this markup later.
                    html = @global.appSett.insertStartTag + html + @global.appSett.insertEndTag;



                    if (qu.isSingleResponse())
                    {
                        lstr = sUtils.insertBeforeText(lstr, "<select", @global.appSett.sliderHtmlCommentStart);
                        lstr = sUtils.insertAfterText(lstr, "</select>", @global.appSett.sliderHtmlCommentEnd);
                        lstr = sUtils.insertAfterText(lstr, @global.appSett.sliderHtmlCommentEnd, html);

                    }
                    else if (qu.isQuantityResponse())
                    {
                        string nextInputTag = sUtils.getNextInputTag(lstr, 0);
                        lstr = sUtils.insertBeforeText(lstr, nextInputTag, @global.appSett.sliderHtmlCommentStart);
                        lstr = sUtils.insertAfterText(lstr, nextInputTag, @global.appSett.sliderHtmlCommentEnd);
                        lstr = sUtils.insertAfterText(lstr, @global.appSett.sliderHtmlCommentEnd, html);


                    }

                    isModified = true;
                }
            }


            internal virtual string getLineHTML(bool unEscape)
            {
                return string.Empty;
            }
        }
    }
