/*
 * Adds web-format rules to survey lines: it detects the program version comment, the slider bar's
 * own "added" comment, body and stylesheet tags, and commented compound-grid blocks. A second,
 * more specific lastLine field hides the base one, and copyLast keeps both pointing at the same
 * previous line. The static getNewLine methods choose the framed or frameless subclass from the
 * file layout. getHtml rebuilds any slider markup before returning a line's HTML.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace SliderBarCore
{
    internal class webSurveyLine : surveyLine
    {
        /// <summary>
        /// Hides surveyLine.lastLine; copyLast sets both fields, but the other constructors set
        /// only this one.
        /// </summary>
        internal webSurveyLine lastLine=null;
        internal bool inVarInitSection;
        internal bool isInValidationSection;
        internal string gridLabel;
        internal int tableTagCount=0;
        internal int trTagCount=0;

        internal webSurveyLine()
        {
            sUtils = new stringUtils();
        }
        /// <summary>
        /// The previous line is a blank line, so checks on lastLine see default false flags;
        /// base.lastLine stays null.
        /// </summary>
        internal webSurveyLine(string lstr)
        {
            sUtils = new stringUtils();
            this.lastLine = new webSurveyLine();
            this.lstr = lstr;
        }
        /// <summary>
        /// The base constructor already calls the copyLast override, which sets both previous-line
        /// fields; the field is then assigned again here.
        /// </summary>
        internal webSurveyLine(webSurveyLine lastLine, string lstr)
            : base ((surveyLine) lastLine,lstr)
        {
            sUtils = new stringUtils();
            this.lastLine = lastLine;
        }
        internal override void copyLast(object lastLine)
        {
            this.lastLine = (webSurveyLine)lastLine;
            base.lastLine = (webSurveyLine)lastLine;
        }
        /// <summary>
        /// The previous line is cast to the subclass that matches the layout, so passing a line of
        /// the other subclass throws InvalidCastException.
        /// </summary>
        internal static webSurveyLine getNewLine(webSurveyLine lastLine, string lstr, webSurveyFile file)
        {

            if (file.isFramelessDynamic())
            {
                webFramelessLine lastFrameless=(webFramelessLine)lastLine;
                return new webFramelessLine((webSurveyLine)lastFrameless, lstr);
            }
            else
            {
                webFramedLine lastFramed=(webFramedLine)lastLine;
                return new webFramedLine(lastFramed, lstr);

            }

        }
        /// <summary>
        /// The file layout chooses the subclass the same way as above: frameless gives webFramelessLine,
        /// anything else gives webFramedLine.
        /// </summary>
        internal static webSurveyLine getNewLine(webSurveyFile file)
        {

            if (!file.isFramelessDynamic())
            {
                return new webFramedLine();
            }
            else
            {
                return new webFramelessLine();

            }

        }

        internal void init(string lstr)
        {
            this.lstr = lstr;
        }

        /// <summary>
        /// Only ever sets the flag to true, so a caller can run it over every line and keep the
        /// result. The line must be an HTML comment containing "added on" together with one of the
        /// listed feature labels.
        /// </summary>
        internal override void setIsSurveyPlusLabel(ref bool usesSplus)
        {
            if (sUtils.instrAll(this.lstr, "<!--", "added on", "-->") && sUtils.instrAny(this.lstr, false, "rating check", "totalise","compound grid"))
            {
                usesSplus=true;
            }
        }
        /// <summary>
        /// The body attributes are rebuilt with backslash-escaped quotes so they can sit inside a
        /// quoted string. Example: bgcolor="#FFFFFF" background="1234.jpg" becomes
        /// bgcolor=\"#FFFFFF\" background=\"1234.jpg\". Each matching line overwrites bodyProps.
        /// Stylesheet links have the survey file's directory put in front of their href and are
        /// appended to cssLinks.
        /// </summary>
        internal override void setBodyProps(surveyFile file)
        {
            if (this.sUtils.instrAll(this.lstr, "outstring", "<body"))
            {
                //<body bgcolor="#FFFFFF" background="1234.jpg">
                string bodyTag = this.sUtils.getHtmlTag(lstr, 0, "<body", ">");
                if (bodyTag != null && bodyTag != string.Empty)
                {
                    string bgc = "bgcolor=\\\"" + this.sUtils.getTagPropertyValue(bodyTag, "bgcolor") + "\\\"";
                    bgc += " background=\\\"" + this.sUtils.getTagPropertyValue(bodyTag, "background") + "\\\"";

                    file.bodyProps = bgc;
                }
            }
            if (this.sUtils.instrAll(this.lstr, "<link", ".css"))
            {
                string linkTag = this.sUtils.getHtmlTag(lstr, 0, "<link", ">");
                string pPath = this.sUtils.getTagPropertyValue(linkTag, "href");
                if (pPath != null)
                {
                    string nPath = file.getDirOnly(file.filePath, false, true) + pPath;
                    // Replace changes every occurrence of the href text in the tag, not only the
                    // attribute value.
                    linkTag = linkTag.Replace(pPath, nPath);
                }
                file.cssLinks += linkTag;


            }
            //<link rel="stylesheet" type="text/css" href="webstyle.css">
        }
        /// <summary>
        /// Copies only part of the state. The copy keeps the fresh snapVariable made by the base
        /// constructor, and only the web lastLine field is set.
        /// </summary>
        internal webSurveyLine(webSurveyLine copyThis):base()
        {
            this.atFunctionsInsertPoint = copyThis.atFunctionsInsertPoint;
            this.atProgramTagInsertPoint = copyThis.atProgramTagInsertPoint;
            this.inGrid = copyThis.inGrid;
            this.inPageHtmlSection = copyThis.inPageHtmlSection;
            this.isAdded = copyThis.isAdded;
            this.isModified = copyThis.isModified;
            this.lastLine = copyThis.lastLine;
            this.lstr = copyThis.lstr;
            this.pageNumber = copyThis.pageNumber;
            this.vName = copyThis.vName;

        }
        /// <summary>
        /// Both spacings of the version comment are matched, as in isProgramTagInsertPoint.
        /// </summary>
        internal void setAtProgramTagInsertPoint()
        {
            if (sUtils.instrAny(this.lstr, false, "<!-- snap", "<!--snap"))
            {
                atProgramTagInsertPoint = true;
            }
            else
            {
                atProgramTagInsertPoint = false;
            }
        }
        /// <summary>
        /// Takes the first number after "snap" in the version comment; a result of zero or below
        /// leaves snapVersion unchanged.
        /// </summary>
        internal override void getSnapVersion(ref int snapVersion)
        {


            if (sUtils.instrAny(this.lstr, false, "<!--snap", "<!-- snap"))
            {
                int thisVersion = sUtils.getFirstNumberInString(this.lstr, "snap");
                if (thisVersion > 0)
                    snapVersion = thisVersion;
            }
        }
        internal virtual void getFileType(ref webSurveyFile.fileType_enum fType, string filePath)
        {
        }
        /// <summary>
        /// Only sets the flag to true; it matches the program's own "added" comment with or without
        /// a space after "&lt;!--".
        /// </summary>
        internal override void getUsesSliderBar(ref bool usesSliderBar)
        {
            if (sUtils.instrAny(this.lstr, false, "<!--" + global.appSett.programName + " added", "<!-- " + global.appSett.programName + " added"))
            {
                usesSliderBar = true;
            }

        }
        internal bool isProgramTagInsertPoint()
        {
            if (sUtils.instrAny(this.lstr, false, "<!-- snap", "<!--snap"))
            {
                return true;
            }
            return false;
        }
        internal virtual ArrayList getMinMaxCalls()
        {
            return null;
        }

        internal virtual bool isAtResetPageInsertPoint()
        {
            return false;
        }
        internal virtual bool isAtResetSurveyInsertPoint()
        {
            return false;
        }



    
        /// <summary>
        /// A start marker sets the flag, an end marker clears it on that same line, and other lines
        /// inherit it from the previous web line. A line holding both markers counts as commented,
        /// because the start marker is checked first.
        /// </summary>
        internal override void setIsCommentedCgridLine()
        {
            if (this.inPageHtmlSection)
            {
                string startTag=@global.appSett.web_Cgrid_comment_block_start.ToUpper();
                string endTag=@global.appSett.web_Cgrid_comment_block_end.ToUpper();

                if(this.lstr!=null && this.lstr.ToUpper().IndexOf(startTag)>=0)
                {
                    this.isCommentedCgridLine=true;
                }
                else if(this.lstr!=null && this.lstr.ToUpper().IndexOf(endTag)>=0)
                {
                    this.isCommentedCgridLine=false;
                }
                else if (this.lastLine != null && this.lastLine.isCommentedCgridLine)
                {
                    this.isCommentedCgridLine = true;
                }
                else
                {
                    this.isCommentedCgridLine=false;
                }
          
            }
            
        }


        /// <summary>
        /// The inputTypes argument is ignored; any input tag on the line gives true.
        /// </summary>
        internal override bool isInputInLine(params string[] inputTypes)
        {
            string inputTag=sUtils.getNextInputTag(lstr, 0);
            if (inputTag != null && inputTag != string.Empty)
            {
                return true;
            }
            return false;
        }


       




        internal override surveyLine copyThis()
        {
            webSurveyLine line = new webSurveyLine(this);
            return line;
        }

        /// <summary>
        /// For page lines, this returns the string literal between =" and ";// and, when asked,
        /// turns \" back into ". Lines outside the page section give null rather than an empty
        /// string.
        /// </summary>
        internal override string getLineHTML(bool unEscape)
        {
            string linePart=null;
            
            if (inPageHtmlSection && pageNumber>0)
            {
                linePart = sUtils.getMidStrOrdered(lstr, 0, "=\"", "\";//",false,false,true);

                if (unEscape)
                {
                    linePart = sUtils.replace(false, linePart, "\\\"", "\"");
                }
            }

            return linePart;
        }

        internal override string getHtml(bool unEscape, string scopeStr)
        {
            // Existing inserted code is removed before new slider markup is added, so repeated
            // calls do not stack copies; absolute paths are used.
            if (qu.slider.isSet)
            {
                this.removeInsertedCode();
                this.addSliderHtml(null, true, scopeStr);
            }

            string linePart = lstr;

            

            if(linePart!=null)
            {
                // Grid marker lines and V-assignment lines are cut down with getMidStrNormRev
                // between "<" and ">"; other lines are returned whole.
                if (this.isStartGrid || this.isEndGrid || sUtils.isLeftLineStringIntString(linePart.Trim(), "V", "="))
                {
                    linePart = sUtils.getMidStrNormRev(lstr, "<", ">", true, true, true);
                }
            }


            if (unEscape)
            {
                linePart = sUtils.replace(false, linePart, "\\\"", "\"");
            }
            return linePart;
        }
        internal override void addSliderHtml(string imgSubPath, bool useAbsPaths,string scopeStr)
        {
            base.addSliderHtml(imgSubPath, useAbsPaths,scopeStr);
        }
    }
}
