/*
 * Reads one line of a settings file as a name=value pair and copies its value into a caller's
 * field only when the line's name matches the requested one. Each line can link to the line before
 * it through lastLine, so the block checks walk back up that chain until they meet a start or end
 * marker. The load helpers leave the target unchanged when the name differs or the value is empty,
 * so a caller can try many property names against the same line.
 */
using System;

namespace SliderBarCore
{
    internal class settingsLine : fileLine
    {
        /// <summary>
        /// Previous line in the file, or null for the first; the block checks use it to inherit
        /// membership from earlier lines.
        /// </summary>
        internal settingsLine lastLine;

		internal settingsLine(string settingsLine)
		{
			this.lstr=settingsLine;
		}
        internal settingsLine()
        {
        }

        internal settingsLine(settingsLine lastLine, string lstr)
        {
            this.lstr = lstr;
            this.lastLine = new settingsLine();
            this.lastLine = lastLine;
        }

        /// <summary>
        /// Hands filePath to sUtils.replace together with the images-directory tag and directory
        /// taken from global.appSett.
        /// </summary>
        internal string getAbsPath(string filePath)
        {
            return sUtils.replace(false,filePath,global.appSett.imagesDirTag,
                                                     global.appSett.imagesDirectory);
        }


        /// <summary>
        /// Same as loadStr, except that the value first goes through getAbsPath.
        /// </summary>
        internal void loadStrAndReplacePathTag(string searchStr, ref string prop)
        {
            string val = this.getStringProperty(searchStr);

            if (val != null && val != string.Empty)
            {
                prop = this.getAbsPath(val);
            }
        }

        internal void loadStr(string searchStr, ref string prop)
        {
            string val = this.getStringProperty(searchStr);

            if (val != null && val != string.Empty)
            {
                prop = val;
            }
        }

        /// <summary>
        /// Convert.ToBoolean throws FormatException unless the value reads as true or false,
        /// ignoring case.
        /// </summary>
        internal void loadBool(string searchStr, ref bool prop)
        {
            string val = this.getStringProperty(searchStr);

            if (val != null && val != string.Empty)
            {
                prop =System.Convert.ToBoolean(val);
            }
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
        /// outside the int range.
        /// </summary>
        internal void loadInt(string searchStr, ref int prop)
        {
            string val = this.getStringProperty(searchStr);

            if (val != null && val != string.Empty)
            {
                prop = System.Convert.ToInt32 (val);
            }
        }

        internal void loadDouble(string searchStr, ref double prop)
        {
            string val = this.getStringProperty(searchStr);

            if (val != null && val != string.Empty)
            {
                prop = System.Convert.ToDouble(val);
            }
        }

        internal void loadResponseTypeEnum(string searchStr, ref SnVarResponse prop)
        {
            string val = this.getStringProperty(searchStr);

            if (val != null && val != string.Empty)
            {
               prop= snapVariable.getResponseTypeFromString(val);
            }
        }

        internal void loadInputTypeEnum(string searchStr, ref snapVariable.inputType_enum prop)
        {
            string val = this.getStringProperty(searchStr);

            if (val != null && val != string.Empty)
            {
                prop = snapVariable.getInputTypeFromString(val);
            }
        }


        /// <summary>
        /// Returns the trimmed text after the first '=' when the text before it, trimmed, matches
        /// nameStr ignoring case, and null otherwise. For example, "Width = a=b" with nameStr
        /// "width" gives "a=b", because only the first '=' splits the line.
        /// </summary>
        internal string getStringProperty(string nameStr)
        {
            string val = null;

            if (this.lstr != null && this.lstr != string.Empty && nameStr!=null && nameStr!=string.Empty)
            {
                int eq = this.lstr.IndexOf("=");

                // Requiring eq > 0 rejects lines that start with '=', since they have no name.
                if (eq > 0)
                {
                    string thisName=this.lstr.Substring(0, eq).Trim().ToLower();

                    if (thisName==nameStr.ToLower())
                    {
                        val=this.lstr.Substring(eq+1).Trim();
                    }
                }
            }
            return val;
        }

        /// <summary>
        /// A line that contains SLIDER_START anywhere, in any case, counts as inside the block, and
        /// one that contains SLIDER_END counts as outside. Any other line, including an empty one,
        /// takes the answer of the line before it, so each call can recurse back to the nearest
        /// marker.
        /// </summary>
        internal bool isInSliderItemBlock()
        {
            if(this.lstr!=null && this.lstr!=string.Empty)
            {
                if(this.lstr.ToUpper().IndexOf("SLIDER_START")>=0)
                    return true;
                else if (this.lstr.ToUpper().IndexOf("SLIDER_END")>=0)
                    return false;
                else if (this.lastLine!=null && this.lastLine.isInSliderItemBlock())
                    return true;
                else
                    return false;
            }
            else
                return this.lastLine!=null && this.lastLine.isInSliderItemBlock();
        }

        /// <summary>
        /// Follows the same rules as isInSliderItemBlock, using QUESTION_START and QUESTION_END.
        /// "QUESTIONLIST_START" does not contain "QUESTION_START", so list markers don't affect
        /// this check.
        /// </summary>
        internal bool isInQuestionBlock()
        {
            if(this.lstr!=null && this.lstr!=string.Empty)
            {
                if(this.lstr.ToUpper().IndexOf("QUESTION_START")>=0)
                    return true;
                else if (this.lstr.ToUpper().IndexOf("QUESTION_END")>=0)
                    return false;
                else if (this.lastLine!=null && this.lastLine.isInQuestionBlock())
                    return true;
                else
                    return false;
            }
            else
                return this.lastLine!=null && this.lastLine.isInQuestionBlock();
        }

        /// <summary>
        /// Follows the same rules as isInSliderItemBlock, using QUESTIONLIST_START and
        /// QUESTIONLIST_END.
        /// </summary>
        internal bool isInQuestionListBlock()
        {
            if(this.lstr!=null && this.lstr!=string.Empty)
            {
                if(this.lstr.ToUpper().IndexOf("QUESTIONLIST_START")>=0)
                    return true;
                else if (this.lstr.ToUpper().IndexOf("QUESTIONLIST_END")>=0)
                    return false;
                else if (this.lastLine!=null && this.lastLine.isInQuestionListBlock())
                    return true;
                else
                    return false;
            }
            else
                return this.lastLine!=null && this.lastLine.isInQuestionListBlock();
        }

	}
}
