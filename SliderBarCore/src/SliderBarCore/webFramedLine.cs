/*
 * Classifies one line of a framed web survey file by carrying state forward from the previous
 * line. Each section flag, for showpage, startsurvey, fReset, fResetPage and doDataExchange, is
 * set when the line opens the function and cleared by that section's closing pattern. Otherwise
 * the flag is copied from lastLine. Because every flag reads the flags lastLine already holds,
 * setProperties must run on the lines in file order. The flags then mark insert points for event
 * handlers, functions, the slider init call and reset code, and they supply page numbers,
 * RangeCheck calls and the file type.
 */
using System;
using System.Web;
using System.Collections; 


namespace SliderBarCore{

	/// <summary>
	/// Summary description for webFramedLine.
	/// </summary>
	internal class webFramedLine : webSurveyLine  
	{
		/// <summary>
		/// The previous line of the file, from which every section flag below is derived. A null
		/// value, as on the first line, means no section is inherited.
		/// </summary>
		internal webFramedLine lastLine;
		internal bool inShowPage;
		internal bool inStartSurvey;

		internal bool isInResetSurveySection;
		internal bool isInResetPageSection;
		/// <summary>
		/// The words passed to instrAll to recognise the return false line that closes fReset and
		/// fResetPage.
		/// </summary>
		internal string[] resetPageInsertPointSearchStrs = 
			new string[]{"return", "false"};


		internal webFramedLine (){}
		
		internal webFramedLine (webFramedLine lastLine, string lstr) : 
			base((webSurveyLine)lastLine, lstr)
		{
			this.lastLine = lastLine;
		}
		
		/// <summary>
		/// Gives inPageHtmlSection and inShowPage the same value. getInShowPage reads this line's
		/// inPageHtmlSection, which is still false for a new line, so a showpage function header is
		/// detected.
		/// </summary>
		internal override void setInPageHtmlSection()
		{
			//assumes these getInShowPage() is not auto dependent
			//and is, thus, later overridden by overriding class
			inPageHtmlSection=inShowPage=getInShowPage();

		}

		internal override void setDispersedProps(surveyFile file)
		{ }

		internal override void setInsertPoints()
		{
			setAtEventHandlersInsertPoint();
			setAtFunctionsInsertPoint();
			setAtIniSlidersCallPoint();
			setAtProgramTagInsertPoint();
		}
		internal bool isInsertIniSlidersCallPoint()
		{
			if(inStartSurvey && sUtils.instrAll(lstr, "showpage(")) return true;
			return false;
		}
		/// <summary>
		/// The startsurvey section opens on the line with function and startsurvey(, and closes on
		/// the line with allowStore = true, which itself counts as outside. Other lines copy
		/// lastLine. With no lastLine and no header, the flag keeps its current value.
		/// </summary>
		internal virtual void setInStartSurvey()
		{
			if(inStartSurvey==false && sUtils.instrAll(lstr, "function", 
				"startsurvey("))
			{
				inStartSurvey=true;
			}
			else if(lastLine!=null && lastLine!=null && lastLine.inStartSurvey &&
				sUtils.instrAll(lstr, "allowStore", "=", "true"))
			{
				inStartSurvey=false;
			}
			else if(lastLine!=null && lastLine!=null && lastLine.inStartSurvey)
			{
				inStartSurvey=true;
			}
			else if(lastLine!=null && lastLine!=null && lastLine.inStartSurvey==false)
			{
				inStartSurvey=false;
			}
		}
		/// <summary>
		/// True on the first line after the showpage function ends, where this line is outside it
		/// and the previous line was inside.
		/// </summary>
		internal bool isEventInsertPoint()
		{
			if(lastLine!=null && !getInShowPage() && lastLine.getInShowPage())
			{
				return true;
			}
			return false;
		}
        internal override bool isAtResetSurveyInsertPoint()
        {
			if(isInResetSurveySection && sUtils.instrAll(lstr,
				resetPageInsertPointSearchStrs))
			{
				return true;
			}
			return false;
        }

		/// <summary>
		/// Unlike startsurvey, this section closes one line late, on the line after the return
		/// false line. For example, the fResetPage header, its body and the return false line are
		/// all true, so isAtResetPageInsertPoint holds on the return false line; the next line is
		/// false.
		/// </summary>
		internal void setInResetPageSection()
		{
			if(sUtils.instrAll(lstr, "function fResetPage("))
			{
				isInResetPageSection=true;
			}
			else if(lastLine!=null && (bool)lastLine.isInResetPageSection &&
				lastLine.sUtils.instrAll((string)lastLine.lstr,
				resetPageInsertPointSearchStrs))
			{
				isInResetPageSection=false;
			}
			else if(lastLine!=null && lastLine.isInResetPageSection)
			{
				isInResetPageSection=true;
			}
			else
			{
				isInResetPageSection=false;
			}
		}

		/// <summary>
		/// Applies the same one-line-late rule as setInResetPageSection, for the fReset function.
		/// </summary>
		internal void setInResetSurveySection()
		{
			if(sUtils.instrAll(lstr, "function fReset("))
			{
				isInResetSurveySection=true;
			}
			else if(lastLine!=null && (bool)lastLine.isInResetSurveySection &&
				lastLine.sUtils.instrAll((string)lastLine.lstr,
				resetPageInsertPointSearchStrs))
			{
				isInResetSurveySection=false;
			}
			else if(lastLine!=null && lastLine.isInResetSurveySection)
			{
				isInResetSurveySection=true;
			}
			else
			{
				isInResetSurveySection=false;
			}
		}
        
        /// <summary>
        /// Marks the showpage( call made inside startsurvey, so setInStartSurvey must already have
        /// run for this line.
        /// </summary>
        internal void setAtIniSlidersCallPoint()
		{
			atIniSlidersCallPoint=false;
			if(inStartSurvey && sUtils.instrAll(lstr, "showpage("))
			{
				atIniSlidersCallPoint=true;
			}
		}

		internal override bool isAtResetPageInsertPoint()
		{
			if(isInResetPageSection && sUtils.instrAll(lstr,
				resetPageInsertPointSearchStrs))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Copies the flags and text from another line. qu gets its own snapVariable built from the
		/// other line's, while the lastLine reference is shared.
		/// </summary>
		internal webFramedLine(webFramedLine copyThis)
		{
			this.atEventHandlersInsertPoint=copyThis.atEventHandlersInsertPoint;
			this.atIniSlidersCallPoint=copyThis.atIniSlidersCallPoint;
			this.inShowPage=copyThis.inShowPage;
			this.inStartSurvey=copyThis.inStartSurvey;
			this.isInResetPageSection=copyThis.isInResetPageSection;
			this.isInResetSurveySection=copyThis.isInResetSurveySection;
			this.qu = new snapVariable(copyThis.qu);
			this.atFunctionsInsertPoint=copyThis.atFunctionsInsertPoint;
			this.atProgramTagInsertPoint=copyThis.atProgramTagInsertPoint;
			this.inGrid=copyThis.inGrid;
			this.inPageHtmlSection=copyThis.inPageHtmlSection;
			this.isAdded=copyThis.isAdded;
			this.isModified=copyThis.isModified;
			this.lastLine=copyThis.lastLine;
			this.lstr=copyThis.lstr;
			this.pageNumber=copyThis.pageNumber;
			this.vName=copyThis.vName;
		}

		/// <summary>
		/// Runs the per-line analysis in the order the flags depend on. The page section comes
		/// first, startsurvey comes before the init-call point that reads it, the page number comes
		/// after inPageHtmlSection, and qu.setDetails runs last, once vName and the other flags are
		/// set. Lines flagged isAdded have lineIndex reduced by one after the base call.
		/// </summary>
		internal override void setProperties(surveyFile survFile)
		{
			base.setProperties(survFile);
            if(isAdded)
            {
                lineIndex--;
            }
			setInPageHtmlSection();
			setInStartSurvey();
			setAtIniSlidersCallPoint();
			setPageNumber();
			setInResetPageSection();
			setInResetSurveySection();
			setVname();
			setInGrid();
			setInValidationSection();
			setIsCommentedCgridLine();
			setQuUsesSurveyPlus();
			qu.setDetails(this);
		}
		/// <summary>
		/// The doDataExchange section opens on its header and closes on the line after one
		/// containing return true;, the same one-line-late rule as the reset sections.
		/// </summary>
		internal void setInValidationSection()
		{
			if( sUtils.instrAll(lstr, "function doDataExchange("))
			{
				isInValidationSection=true;
			}
			else if(lastLine!=null && lastLine.isInValidationSection &&
				lastLine.sUtils.instrAll(lastLine.lstr, "return true;"))
			{
				isInValidationSection=false;
			}
			else if(lastLine!=null && lastLine.isInValidationSection)
			{
				isInValidationSection=true;
			}
			else
			{
				isInValidationSection=false;
			}
		}
		/// <summary>
		/// The showpage header starts the section. A return objects line ends it and counts as
		/// outside. Otherwise the previous line's state carries over, and with no lastLine and no
		/// header the result is false.
		/// </summary>
		internal bool getInShowPage()
		{
			if (inPageHtmlSection==false && 
				sUtils.instrAll(lstr, "function", "showpage("))
			{
				return true;
			}
			else if (lastLine!=null && lastLine.inPageHtmlSection && sUtils.instrAll(lstr,
				"return", "objects"))//must allow only 'return objects' and
                                    // not 'return objects.length' which is used
                                    // in a for loop.
			{
				return false;
			}
			else if(lastLine!=null && lastLine.inPageHtmlSection)
			{
				return true;
			}
			else if(lastLine!=null && lastLine.inPageHtmlSection==false)
			{
				return false;
			}
			return false;
		}
		/// <summary>
		/// Only if lines inside the page section that contain pagenumber and == set pageNumber;
		/// lines mentioning lastPageNumber or outString are skipped. The number is read after ==,
		/// and every other line keeps the pageNumber it already holds.
		/// </summary>
		internal override void setPageNumber()
		{
			if(inPageHtmlSection && sUtils.instrAll(lstr, true, "if", "pagenumber", "==") &&
				sUtils.instrAny(lstr, false, "lastPageNumber", "outString")==false)
			{
				pageNumber=sUtils.getFirstNumberInString(lstr, "==");
				//this does not allow anything except basic if statements
			}

		
		}

		internal bool isFunctionInsertPoint()
		{
			if(sUtils.instrAll(lstr, "function", "startsurvey"))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// RangeCheck calls are collected only from doDataExchange lines. Elsewhere the result is
		/// null, not an empty list.
		/// </summary>
		internal override System.Collections.ArrayList getMinMaxCalls()
		{
			if(isInValidationSection)
			{
				return sUtils.getFunctionCalls(lstr, "RangeCheck");
			}
			return null;
		}

		internal void setAtFunctionsInsertPoint()
		{
			if(sUtils.instrAll(lstr, "function", "startsurvey"))
			{
				atFunctionsInsertPoint=true;
			}
			else
			{
				atFunctionsInsertPoint=false;
			}
		}

		/// <summary>
		/// Only a file type that is still none is changed, so across lines the first matching line
		/// wins. The checks run in order: a checkload function, a body onload checkload in a path
		/// containing b.htm in any case, a showpage function, then the two tags from the
		/// application settings.
		/// </summary>
		internal override void getFileType(ref webSurveyFile.fileType_enum fType, string filePath)
		{

			if(fType==webSurveyFile.fileType_enum.none)
			{
				if(sUtils.instrAll(lstr, "function", "checkload"))
				{
					fType=webSurveyFile.fileType_enum.accessName;
				}
				else if(sUtils.instrAll(lstr, "<body", "onload", "checkload") &&
					filePath!=null  &&  filePath.ToLower().IndexOf("b.htm")>=0)
				{
					fType=webSurveyFile.fileType_enum.accessNameb;
				}
				else if(sUtils.instrAll(lstr, "function", "showpage"))
				{
					fType=webSurveyFile.fileType_enum.accessNamec;
				}//for metadata router
				else if(sUtils.instrAll(lstr, @global.appSett.snapOnlineLoginTag))
				{
					fType=webSurveyFile.fileType_enum.snapOnlineLoginPage;
				}
				else if(sUtils.instrAll(lstr, @global.appSett.snapOnlinePreviewTag))
				{
					fType=webSurveyFile.fileType_enum.snapOnlinePreviewPage;
				}
			}

		}

		/// <summary>
		/// Stores the same test as isEventInsertPoint: true on the first line after showpage ends.
		/// </summary>
		internal void setAtEventHandlersInsertPoint()
		{
			if(lastLine!=null && (bool)(!getInShowPage()) &&
				lastLine.getInShowPage() == true)
			{
				atEventHandlersInsertPoint=true;
			}
			else
			{
				atEventHandlersInsertPoint=false;
			}
		}

		/// <summary>
		/// True when the line contains the variable name followed directly by order; for example, a
		/// vName of Q1 matches Q1order.
		/// </summary>
		internal override bool getUsesCodeRotation()
		{
			if(sUtils.instrAny(lstr, false, vName+"order"))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reads the question name from the line's //name=" marker, taking the text up to the
		/// closing quote.
		/// </summary>
		internal override string getQname()
		{
			return sUtils.getMidStrRevOrdered(this.lstr,
				"//name=\"", "\"", false, false);
		}

	}
}
