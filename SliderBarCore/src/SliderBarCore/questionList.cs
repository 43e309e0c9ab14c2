/*
 * Holds the survey's snapVariable questions in one shared ArrayList and drives everything done
 * with them as a group. createQuestionList fills the list from parsed survey lines, and
 * removeInvalidQus can prune it. getSaveFileLines writes the set sliders out as marker-bracketed
 * lines, and copySettings followed by setLoadedMessage applies a loaded list back by question name
 * and builds the user message. getPreloadImagesFunction and getIniSlidersFunction write script
 * functions into a surveyFile, and the second fills each slider's code-label array index as it
 * goes. Every method casts list items to snapVariable, so the list must hold nothing else.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;


namespace SliderBarCore
{
	/// <summary>
	/// Ordered list of snapVariable questions taken from the survey lines, plus saving and loading
	/// of their slider settings.
	/// </summary>
	internal class questionList
	{
        /// <summary>
        /// These two markers are written as the first and last lines of getSaveFileLines output,
        /// around all the per-question blocks.
        /// </summary>
        internal const string START_QUESTIONLIST_QUESTION_SETTINGS="QUESTIONLIST_START";
        internal const string END_QUESTIONLIST_QUESTION_SETTINGS = "QUESTIONLIST_END";

        /// <summary>
        /// Items are cast straight to snapVariable throughout, so adding any other type makes later
        /// calls throw InvalidCastException.
        /// </summary>
        internal System.Collections.ArrayList list = new ArrayList();
        internal fileUtil file=new fileUtil();

		internal questionList()
		{

		}
        /// <summary>
        /// Replaces the default fileUtil created by the field initialiser with the one passed in.
        /// </summary>
        internal questionList(fileUtil file)
        {
            this.file = file;
        }
        /// <summary>
        /// True if a valid question still has no slider set; invalid questions are ignored.
        /// </summary>
        internal bool isAnyNotSet()
        {
            // The null check comes first so slider and isValid are never read on a null entry; an
            // empty list gives false.
            for (int i = 0; i < this.list.Count; i++)
            {
                snapVariable q = (snapVariable)list[i];
                if (q != null && q.slider.isSet == false && q.isValid())
                {
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// Appends without checking for duplicates or null and always reports success.
		/// </summary>
		internal bool add(snapVariable qu)
		{
            list.Add(qu);
			return true;
		}
        internal StringCollection getImages()
        {
            // Collects raw bar and button paths of set sliders, each at most once, e.g. two set
            // questions sharing a bar image but with different buttons give three entries; unlike
            // getSliderImgsArray, no full path is built.
            StringCollection images = new StringCollection();
            for (int i = 0; i < this.list.Count; i++)
            {
                snapVariable qu = (snapVariable)list[i];
                if (qu.slider.isSet)
                {
                    if (images.Contains(qu.slider.barImagePath) == false)
                    {
                        images.Add(qu.slider.barImagePath);
                    }
                    if (images.Contains(qu.slider.buttonImagePath) == false)
                    {
                        images.Add(qu.slider.buttonImagePath);
                    }
                }
            }
            return images;
        }

        internal bool remove(snapVariable qu)
        {

            return true;
        }

        internal bool clear(snapVariable qu)
        {
            return true;
        }
        /// <summary>
        /// An out-of-range index gives a fresh empty snapVariable, never null.
        /// </summary>
        internal snapVariable getQuestion(int index)
        {
            // The fresh object returned for a bad index is not in the list, so changes made to it
            // are not kept.
            snapVariable retStruc = new snapVariable();

            if (index >= 0 && index < list.Count)
            {
                retStruc = (snapVariable)list[index];


            }
            return retStruc;
        }
        internal bool isAnySlidersSet()
        {
            // Scans the whole list rather than stopping at the first hit; the answer is true once
            // any slider is set, and false for an empty list.
            bool isSet = false;
            for (int i = 0; i < this.list.Count; i++)
            {
                snapVariable qu = (snapVariable)list[i];
                if (qu.slider.isSet)
                {
                    isSet = true;
                }

            }

            return isSet;
        }

        /// <summary>
        /// Exact, case-sensitive match on name; the first match wins, and null is returned when
        /// nothing matches.
        /// </summary>
        internal snapVariable getQuestion(string questionName)
        {
            // A null or empty questionName returns null without scanning, and questions with no
            // name are never matched.
            snapVariable retStruc = null;
            if (questionName != null && questionName != string.Empty)
            {
                for (int i = 0; i < this.list.Count; i++)
                {
                    retStruc = (snapVariable)this.list[i];
                    if (retStruc.name != null && retStruc.name != string.Empty)
                    {
                        if (retStruc.name == questionName)
                        {
                            return retStruc;
                        }
                    }

                }
            }
            return null;
        }
        internal snapVariable getQuestion2(string vName)
        {
            // Same search as getQuestion by name, but compares the vName field instead.
            snapVariable retStruc = null;
            if (vName != null && vName != string.Empty)
            {
                for (int i = 0; i < this.list.Count; i++)
                {
                    retStruc = (snapVariable)this.list[i];
                    if (retStruc.vName != null && retStruc.vName != string.Empty)
                    {
                        if (retStruc.vName == vName)
                        {
                            return retStruc;
                        }
                    }

                }
            }
            return null;
        }

        /// <summary>
        /// Settings are matched to questions by name only. Unmatched entries are flagged
        /// errorLoading and their names appended to errMsg, one per line, for setLoadedMessage.
        /// </summary>
        internal void copySettings(questionList settingsQList,ref string errMsg)
        {
            // Each saved entry is looked up in this list; e.g. saved entries A and B with only A
            // in the survey load A through loadDetails, while B is flagged and errMsg gains "- B"
            // and a newline.
            for (int i = 0; i < settingsQList.list.Count; i++)
            {
                snapVariable settStruc = (snapVariable)settingsQList.list[i];
                snapVariable qu = getQuestion(settStruc.name);
                if (qu != null && qu.name !=null && qu.name !=string.Empty)
                {
                    qu.loadDetails(settStruc);
                }
                else
                {
                    settStruc.errorLoading=true;
                    errMsg += "- " + settStruc.name + "\n";
                }

            }

        }
        /// <summary>
        /// Returns true when at least one setting was applied. msgStr should come in holding the
        /// list of unmatched names built by copySettings.
        /// </summary>
        internal bool setLoadedMessage(questionList settingsQList,ref string msgStr,ref MessageBoxIcon msgIcon)
        {
            // The two flags record whether any entry failed and whether any succeeded, which picks
            // one of the four messages below.
            bool anySet = false;
            bool anyNotSet = false;


            for (int i = 0; i < settingsQList.list.Count; i++)
            {
                snapVariable settStruc = (snapVariable)settingsQList.list[i];
                if (settStruc.errorLoading)
                {
                    anyNotSet = true;
                    

                }
                else
                {
                    anySet = true;
                }

            }
            // An empty settings list takes this branch before the flags are looked at, and the
            // method returns false.
            if(settingsQList.list.Count==0)
            {

                msgStr = "There were no saved items.";
                msgIcon = MessageBoxIcon.Exclamation;
            }
            else if (anyNotSet && !anySet)
            {

                string notSetMsg = "None of the items could be loaded.";
                if (msgStr != null && msgStr.Length > 0)
                {
                    notSetMsg += "\nPlease check the following questions are in the survey:\n" + msgStr;
                }
                msgStr = notSetMsg;
                msgIcon = MessageBoxIcon.Exclamation;
            }
            else if (anyNotSet && anySet)
            {

                // Mixed result, e.g. three entries with one flagged: the unmatched-name list is
                // prefixed with an explanation and the method still returns true.
                if (msgStr != null && msgStr.Length > 0)
                {
                    msgStr = "The following questions could not be loaded.\nPlease check these question names appear in the survey.\n" + msgStr;
                }
                else
                {
                    msgStr = "Some of the items could not be loaded.";
                }
                msgIcon = MessageBoxIcon.Exclamation;
                return true;
            }
            else if (!anyNotSet && anySet)
            {
                // The icon passed in is left unchanged here, so the caller's default icon is used
                // for full success.
                msgStr = "Your settings have been loaded.";
                return true;
            }
            // Reached only when there were no saved items or none could be loaded.
            return false;
        }


        /// <summary>
        /// Only questions with a slider set are written, each between QUESTION_START and
        /// QUESTION_END, and the whole list is bracketed by the list start and end markers.
        /// </summary>
        internal StringCollection getSaveFileLines()
        {
            // Output looks like QUESTIONLIST_START, then QUESTION_START, six name=value lines, the
            // slider's own lines and QUESTION_END per set question, then QUESTIONLIST_END.
            StringCollection save = new StringCollection();

            save.Add(START_QUESTIONLIST_QUESTION_SETTINGS);

            for (int i = 0; i < this.list.Count; i++)
            {
                snapVariable qu = (snapVariable)this.list[i];
                if (qu.slider.isSet)
                {

                    save.Add("QUESTION_START");

                    save.Add("gridLabel=" + qu.gridLabel);
                    save.Add("inputType=" + qu.inputType);
                    save.Add("responseType=" + qu.responseType);
                    save.Add("name=" + qu.name);
                    save.Add("pageNumber=" + qu.pageNumber);
                    save.Add("vName=" + qu.vName);

                    StringCollection sliderLines = new StringCollection();
                    sliderLines = qu.slider.getSaveFileLines(false);
                    // StringCollection.AddRange takes a string array, so the slider's lines are
                    // copied into one first.
                    string[] stringArray = new string[sliderLines.Count];
                    sliderLines.CopyTo(stringArray, 0);
                    save.AddRange(stringArray);

                    save.Add("QUESTION_END");

                }
            }

            save.Add(END_QUESTIONLIST_QUESTION_SETTINGS);
            return save;
        }

        internal StringCollection getSliderImgsArray(bool removeSOLtags)
        {

            // Full paths are built with the survey file's image subpath; null slider entries and
            // null questions are skipped here.
            StringCollection imgColl = new StringCollection();
            for (int i = 0; i < this.list.Count; i++)
            {
                snapVariable qu = (snapVariable)this.list[i];

                if (qu != null)
                {
                    if (qu.slider != null)
                    {
                        if (qu.slider.isSet)
                        {
                            // Paths are deduplicated, so questions that share an image contribute
                            // it only once.
                            string barFullPath = qu.slider.getFullBarPath(@global.survFile.imgSubPath, false);
                            string buttonFullPath = qu.slider.getFullButtonPath(@global.survFile.imgSubPath, false);
                            if (removeSOLtags)
                            {
                                // With removeSOLtags, the image placeholder prefix is stripped so
                                // the paths are plain relative paths.
                                barFullPath = barFullPath.Replace(@global.msfImagePlaceholder + "/", null);
                                buttonFullPath = buttonFullPath.Replace(@global.msfImagePlaceholder + "/", null);
                            }

                            // An empty or null path is not added, so a slider with only one image
                            // contributes one entry.
                            if (barFullPath != null && barFullPath.Length > 0)
                            {
                                if (imgColl.IndexOf(barFullPath) < 0)
                                {
                                    imgColl.Add(barFullPath);
                                }
                            }
                            if (buttonFullPath != null && buttonFullPath.Length > 0)
                            {
                                if (imgColl.IndexOf(buttonFullPath) < 0)
                                {
                                    imgColl.Add(buttonFullPath);
                                }
                            }



                        }
                    }
                }
            }
            return imgColl;
        }
        /// <summary>
        /// Writes a script function that preloads images, then a call to it. Variable numbering
        /// pic1, pic2… continues from option-label images into slider images.
        /// </summary>
        internal void getPreloadImagesFunction(surveyFile sFile, bool preloadSliderImages)
        {


            stringUtils sUtils = new stringUtils();

            // n counts the pic variables written so far and is shared by the label and slider
            // loops, so names never clash inside the function.
            int n = 0;



            sFile.addNewLine("function " + @global.jsNames.preloadImagesName + "()", true, false);
            sFile.addNewLine("{", true, false);

            StringCollection images = new StringCollection();
            for (int i = 0; i < list.Count; i++)
            {
                snapVariable qu = (snapVariable)list[i];
                // codes is read by index, and only the first img tag in each option label is
                // looked at; labels without one are skipped.
                for (int k = 0; k <= qu.getNumCodes() - 1; k++)
                {
                    string labelTd = qu.codes.GetByIndex(k).ToString();

                    string imgTag = sUtils.getHtmlTag(labelTd, 0, "<img", ">");
                    if (imgTag != null && imgTag != string.Empty)
                    {
                        string imageSrc = sUtils.getTagPropertyValue(imgTag, "src");
                        if (imageSrc != null)
                        {
                            // Label images are deduplicated by src; slider images below are not
                            // checked against them, so the same file can be preloaded twice.
                            if (images.IndexOf(imageSrc) < 0)
                            {
                                // E.g. two distinct label images give pic1 and pic2, and the first
                                // slider image then becomes pic3.
                                string imageVName = "pic" + System.Convert.ToString(n + 1);
                                string thisPreloadLine = "\tvar " + imageVName + " = new Image();";
                                thisPreloadLine += imageVName + ".src=" + "\"" + imageSrc + "\";";
                                sFile.addNewLine(thisPreloadLine, true, false);
                                images.Add(imageSrc);
                                n++;
                            }
                        }

                    }
                }
            }

            if (preloadSliderImages)
            {
                // Called with false, so the image placeholder prefix stays in these preload paths.
                StringCollection sliderImages = getSliderImgsArray(false);

                for (int k = 0; k < sliderImages.Count; k++)
                {
                    string imageVName = "pic" + System.Convert.ToString(n + 1);
                    string thisPreloadLine = "\tvar " + imageVName + " = new Image();";
                    thisPreloadLine += imageVName + ".src=" + "\"" + sliderImages[k] + "\";";
                    sFile.addNewLine(thisPreloadLine, true, false);

                    n++;
                }



            }


            // The stripped-path version goes to checkAddImageListLine, which writes inside the
            // function body because the closing brace comes after it.
            StringCollection imgColl = this.getSliderImgsArray(true);
            sFile.checkAddImageListLine(imgColl);

            sFile.addNewLine("}", true, false);


            // The call is written right after the function so the preload runs when this script is
            // loaded.
            sFile.addNewLine(@global.jsNames.preloadImagesName + "();", true, false);
        }



        internal void setCodeLabelArrayStr()
        {
            // Every question gets its string built, set or not; getCodeLabelArrayList then uses
            // only set sliders.
            for (int i = 0; i < this.list.Count; i++)
            {
                snapVariable qu = (snapVariable)this.list[i];
                
                qu.slider.setCodeLabelArrayStr(qu);
            }

        }

        /// <summary>
        /// Questions with identical code-label arrays share one array entry, e.g. three questions
        /// with two distinct arrays get indexes 0, 1 and 0 or 1. This must run after
        /// setCodeLabelArrayStr.
        /// </summary>
        internal StringCollection getCodeLabelArrayList()
        {
            StringCollection cLabelArrays = new StringCollection();
            // thisIndex always equals the number of arrays added so far, so each new array's index
            // matches its position in cLabelArrays.
            int thisIndex = 0;
            for (int i = 0; i < this.list.Count; i++)
            {
                snapVariable qu = (snapVariable)this.list[i];

                // Questions whose slider has no label string, or is not set, keep whatever
                // codeLabelArrayIndex they already had.
                if (qu.slider.codeLabelArrayStr != null)
                {
                    if (qu.slider.isSet)
                    {
                        if (cLabelArrays.Contains(qu.slider.codeLabelArrayStr) == false)
                        {
                            cLabelArrays.Add(qu.slider.codeLabelArrayStr);
                            qu.codeLabelArrayIndex = thisIndex;
                            thisIndex++;
                        }
                        else
                        {
                            qu.codeLabelArrayIndex = cLabelArrays.IndexOf(qu.slider.codeLabelArrayStr);
                        }
                    }

                }
            }
            return cLabelArrays;
        }

        internal void getIniSlidersFunction(surveyFile sFile)
        {


            sFile.addNewLine("function " + @global.jsNames.iniSlidersFunctionName + "()", true, false);
            sFile.addNewLine("{", true, false);

            // The label strings have to be built first, because getCodeLabelArrayList reads them
            // and assigns each slider its array index.
            setCodeLabelArrayStr();

            StringCollection cLabelArrays = getCodeLabelArrayList();


            // Each distinct array is written as an element of one script array, so a slider's
            // codeLabelArrayIndex names its entry here.
            sFile.addNewLine("var " + @global.jsNames.cLabelsName + "=new Array();", true, false);
            for (int i = 0; i < cLabelArrays.Count; i++)
            {
                sFile.addNewLine(@global.jsNames.cLabelsName + "[" + i.ToString() + "]=" + cLabelArrays[i] + ";", true, false);
            }

            int itemsSet = 0;
            for (int i = 0; i < this.list.Count; i++)
            {
                snapVariable qu = (snapVariable)list[i];
                sliderItem slider = qu.slider;

                // Only set sliders get init text, one addNewLine per slider.
                if (qu.slider.isSet)
                {
                    sFile.addNewLine(slider.getIniSlidersText(qu, false), true, false);
                    itemsSet++;
                }
            }
            sFile.addNewLine("}", true, false);
        }

        internal ArrayList getSliderList()
        {
            // Returns the slider objects themselves, in list order, not copies.
            ArrayList thisList = new ArrayList();

            for (int i = 0; i < this.list.Count; i++)
            {
                snapVariable qu = (snapVariable)list[i];

                if (qu.slider.isSet)
                {
                    thisList.Add(qu.slider);
                }
            }

            return thisList;


        }


        internal void removeInvalidQus()
        {
            for (int i = 0; i < this.list.Count; i++)
            {

                snapVariable qu = (snapVariable)list[i];

                // E.g. list [A invalid, B valid]: A is removed at i=0, i drops to -1, the loop
                // step brings it back to 0, and B is checked there.
                if (qu.isValid() == false)
                {


                    list.RemoveAt(i);

                    // Steps back one index after RemoveAt so the item that shifted into this
                    // position is still checked.
                    i--;
                }
            }

        }

        /// <summary>
        /// Rebuilds the list from scratch. Lines without a question name, grid start lines and
        /// lines marked dontUseInQuList are skipped.
        /// </summary>
        internal void createQuestionList(ArrayList lines)
        {

            // Clearing first makes repeated calls rebuild rather than append duplicates.
            list.Clear();

            for (int i = 0; i < lines.Count; i++)
            {
                surveyLine line = (surveyLine)lines[i];

                // Grid start lines are left out even when named; the question object is added by
                // reference, so the line and this list share it.
                if (line.qu.name != null && line.qu.name != string.Empty && !line.isStartGrid && !line.dontUseInQuList)
                {

                    // add always returns true, so its result is not checked.
                    this.add(line.qu);

                }
              

            }


        }


        /// <summary>
        /// An empty list appends an explanation to msgStr, adding a newline first if msgStr already
        /// has text, and returns false.
        /// </summary>
        internal bool isValid(ref string msgStr)
        {
            

            if (this.list.Count <= 0)
            {
                // A newline is put in front only when msgStr already has text, e.g. "X" becomes
                // "X", a newline, then this explanation.
                if (msgStr!=null && msgStr != string.Empty)
                {
                    msgStr += "\n";
                }

                msgStr += "Cannot identify any questions compatible with this program.\n";
                // The program name comes from the application settings, so the message names
                // whatever program is configured.
                msgStr += @global.appSett.programName + " can only be applied to single response questions that are shown as drop-down boxes, and quantity questions.";

            }
            else
            {
                // Any non-empty list counts as valid here; the questions themselves are not
                // checked.
                return true;
            }

            return false;

        }




	}


}
