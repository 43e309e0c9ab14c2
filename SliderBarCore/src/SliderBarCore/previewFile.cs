/*
 * Builds the HTML page that previews a slider question as a list of lines, most of them JavaScript
 * statements. fillLines lays out the page skeleton and adds the placeholder line objects
 * questionLine and iniSlidersLine_globalDoc2 to lines; later calls edit those same objects, so
 * their new text appears when the lines are joined. setActiveQuestion copies the named question
 * into questionLine, and getHTML fills the placeholders and returns the joined text. addQuestion
 * and setQuestion fill qList, which the group-compat checks and getNumScalePoints read. fillLines
 * replaces questionLine, so it has to run before setActiveQuestion and getHTML.
 */
using System;
using System.Collections;

namespace SliderBarCore
{
	internal class previewFile:webSurveyFile
	{
		/// <summary>
		/// Placeholder that fillLines creates and adds to lines; setQuestionLineHtml turns its lstr
		/// into the statement that appends the question markup to htmlStr.
		/// </summary>
		internal surveyLine questionLine;
		internal SliderBarCore.snapVariable activeQuestion;
		/// <summary>
		/// Set only by setLine, from the survey file's index of the line it found.
		/// </summary>
		internal int questionLineIndex=0;
		/// <summary>
		/// Frameless copies of survey lines added by addQuestion, searched by question name and
		/// scanned by getCodeBoxDims.
		/// </summary>
		internal ArrayList qLines=new ArrayList();
		internal webSurveyLine iniSlidersLine_globalDoc=new webSurveyLine();

		internal webSurveyLine iniSlidersLine_globalDoc2=new webSurveyLine();
		
		/// <summary>
		/// Receives the body of the generated init-sliders function in getIniSlidersFunction and
		/// setQuSpecificLines.
		/// </summary>
		internal webSurveyLine iniSlidersLine=new webSurveyLine();

		public previewFile()
		{

		}
		/// <summary>
		/// Copies the HTML of sourceLine, its grid flag and a new snapVariable built from its
		/// question into targetLine; the second assignment to lstr replaces the first.
		/// </summary>
		internal void setQuestionLine(surveyLine sourceLine, ref webSurveyLine targetLine)
		{
			targetLine.lstr=sourceLine.lstr;
			targetLine.lstr=sourceLine.getLineHTML(false);
			targetLine.inGrid=sourceLine.inGrid;
			targetLine.qu=new SliderBarCore.snapVariable(sourceLine.qu);
		}
		/// <summary>
		/// Same copy as the overload above, but into questionLine, which must already exist.
		/// </summary>
		internal void setQuestionLine(surveyLine sLine)
		{
			questionLine.lstr=sLine.lstr;
			questionLine.lstr=sLine.getLineHTML(false);
			questionLine.inGrid=sLine.inGrid;
			questionLine.qu=new SliderBarCore.snapVariable(sLine.qu);
		}

		/// <summary>
		/// Returns true only when a non-blank name matches a survey line; the index is stored
		/// before the null check.
		/// </summary>
		internal bool setLine(string questionName, ref webSurveyLine newLine)
		{
			if(questionName!=null && questionName.Trim()!=string.Empty)
			{
				surveyLine surveyLine=global.survFile.getLine(questionName);
				questionLineIndex=global.survFile.getLineIndex(surveyLine);
				// Both casts assign back to a variable of the base type, so the reference is
				// unchanged; only the null test decides the outcome.
				if(surveyLine!=null && surveyLine.GetType()==typeof(webSurveyLine))
				{
					surveyLine=(webSurveyLine)surveyLine;
				}
				else if(surveyLine!=null && surveyLine.GetType()==typeof(msfSurveyLine))
				{
					surveyLine=(msfSurveyLine)surveyLine;
				}
				if(surveyLine!=null)
				{
					setQuestionLine(surveyLine, ref newLine);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Point count: quantity range max−min or code count−1, plus one, capped at 11 by finding a
		/// divisor. Examples: range 0..10 gives 10, then 11. Five codes give 4, then 5. Range 0..20
		/// gives 21&gt;11; 20%10==0 sets dispNew, the loop still decrements to 9, and +2 gives 11.
		/// Range 0..13 finds no divisor from 10 down to 3, so 2. No compatible group leaves 0 and
		/// returns 2.
		/// </summary>
		internal virtual int getNumScalePoints()
		{
			int numSliderPoints=0;
			int minSliderPoints=2;
			int minNumProds=3;
			int maxSliderPoints=11;
			bool dispNew=true;
			if(getIsQuantityGroupCompat2())
			{
				numSliderPoints=System.Convert.ToInt32(activeQuestion.max-activeQuestion.min);
			}
			else if(getIsSingleGroupCompat())
			{
				numSliderPoints=activeQuestion.getNumCodes()-1;
			}
			if(numSliderPoints > 0)
			{
				// A count below three points, such as two codes giving 1, keeps the default of 2.
				if((numSliderPoints+1)>=minNumProds)
				{
					minSliderPoints=numSliderPoints+1;
				}
				if(minSliderPoints>maxSliderPoints)
				{
					dispNew=false;
					minSliderPoints=maxSliderPoints-1;
					for(;minSliderPoints>=minNumProds && dispNew==false;minSliderPoints--)
					{
						if(numSliderPoints%minSliderPoints==0)
						{
							dispNew=true;
						}
					}
					//revert to increment of 2 to ensure reasonable answers are selected:-
					minSliderPoints=minSliderPoints + 2;
				}
			}
			if(dispNew==true)
			{
				return minSliderPoints;
			}
			else
			{
				return 2;
			}

		}

		/// <summary>
		/// On a match this fills questionLine; on no match the question is looked up in the
		/// survey's question list and appended to qList.
		/// </summary>
		internal virtual bool setQuestion(string questionName)
		{
			surveyLine e;
			if(questionName!=null && questionName.Trim()!=string.Empty)
			{
				e=global.survFile.getLine(questionName);
				questionLine.lineIndex=global.survFile.getLineIndex(e);
				if(e!=null && e.GetType()==typeof(webSurveyLine))
				{
					e=(webSurveyLine)e;
				}
				else if(e!=null && e.GetType()==typeof(msfSurveyLine))
				{
					e=(msfSurveyLine)e;
				}
				if(e!=null)
				{
					setQuestionLine(e);
					return true;
				}
			}
			SliderBarCore.snapVariable tempVar=global.survFile.qList.getQuestion(questionName);
			qList.add(tempVar);

			return false;
		}

		internal virtual string getQuestionHtml(SliderBarCore.surveyFile sFile)
		{
			
			// Stand-alone mode renders even without a named question.
			if((questionLine.qu!=null && questionLine.qu.name!=null && questionLine.qu.name!=string.Empty)  || global.isStandAloneMode)
			{
				setQuestionLineHtml(sFile);
				return getFileLinesString();
			}
			else{
				return "<html></html>";
			}
		}

		/// <summary>
		/// Builds the question markup: the opening of the next grid (for grid lines), the question
		/// HTML, then the grid's closing. It removes the image placeholder and puts the survey
		/// file's directory before every img src, then wraps the result as a JavaScript statement.
		/// Concatenation with a null string yields the other operand.
		/// </summary>
		internal void setQuestionLineHtml(surveyFile sFile)
		{
			string gridFirstLine=null;
			if(questionLine.inGrid)
			{
				surveyLine nextLine=sFile.getNextGridFirstLine(questionLine.lineIndex);
				if(nextLine!=null)
				{
					gridFirstLine=sFile.getNextGridFirstLine(questionLine.lineIndex).getHtml(false);
				}
			}
			gridFirstLine=gridFirstLine+ questionLine.getHtml(false);
			gridFirstLine=gridFirstLine.Replace(global.msfImagePlaceholder, null);
			//finish off the grid
			if(questionLine.inGrid)
			{
				gridFirstLine=gridFirstLine+sFile.getNextGridLastLineStr(questionLine.lineIndex);
			}
			
			// replace imgpath with file path including dir
			gridFirstLine=sUtils.insertBeforeAllTagProps(gridFirstLine, "img", "src",
				sFile.getDirOnly(sFile.filePath, true, true));
			gridFirstLine=gridFirstLine.Trim();
			// The markup becomes a literal in the script; htmlStr is declared by the line
			// fillLines adds before questionLine.
			gridFirstLine="htmlStr += \""+gridFirstLine+"\";";
			questionLine.lstr=gridFirstLine;
		}
		internal string getFileLinesString()
		{
			// Each line ends with a newline; with no lines the result stays null.
			strCollLines=getStringLines();
			string htmlStr=null;
			for(int i=0;i<strCollLines.Count;i++)
			{
				htmlStr+=strCollLines[i]+"\n";
			}
			return htmlStr;
		}

		/// <summary>
		/// True when every question in qList is single response with the same number of codes as
		/// the first; an empty list is also true, and any null entry makes it false.
		/// </summary>
		internal virtual bool getIsSingleGroupCompat()
		{
			int singleNumCodes=0;
			bool allSingle=true;
			for(int i=0;i<qList.list.Count && allSingle!=false;i++)
			{
				snapVariable var=(snapVariable)qList.list[i];
				if(var!=null && var.isSingleResponse())
				{
					if(i==0)
					{
						singleNumCodes=var.getNumCodes();
					}
					else if(var.getNumCodes()!=singleNumCodes)
					{
						allSingle=false;
					}
				}
				else
				{
					allSingle=false;
				}
			}
			return allSingle;
		}

		internal virtual bool getIsQuantityGroupCompat()
		{
			double min=0;double max=0;
			bool allQ=true;
			for(int i=0;i<qList.list.Count && allQ!=false;i++)
			{
				snapVariable var=(snapVariable)qList.list[i];
				if(var!=null && var.isQuantityResponse())
				{
					if(i==0)
					{
						min=var.min;
						max=var.max;
					}
					else if(var.min!=min || var.max!=max)
					{
						allQ=false;
					}
				}
				else
				{
					allQ=false;
				}
			}
			return allQ;
		}
		
		/// <summary>
		/// Like getIsQuantityGroupCompat, but bounds with a fractional part also fail, so min 0.5
		/// rejects the group even if all match.
		/// </summary>
		internal virtual bool getIsQuantityGroupCompat2()
		{
			double min=0;double max=0;
			bool allQ=true;
			for(int i=0;i<qList.list.Count && allQ!=false;i++)
			{
				snapVariable var=(snapVariable)qList.list[i];
				if(var!=null && var.isQuantityResponse())
				{
					if(i==0)
					{
						min=var.min;
						max=var.max;
					}
					else if(var.min!=min || var.max!=max)
					{
						allQ=false;
					}
					//discount quant qs with decimals
					if(var.min%1!=0 ||
						var.max%1!=0)
					{
						allQ=false;
					}
				}
				else
				{
					allQ=false;
				}
			}
			return allQ;
		}
	
		internal virtual  void setActiveQuestion(string qName)
		{
			sliderItem tempSlider=null;
			if(!global.fromMainForm)
			{
				// Outside the main form, questionLine.qu and its slider must already be set.
				tempSlider=questionLine.qu.slider.getShallowCopy();
			}

				surveyLine line=global.survFile.getLine(qName);

			// A copy, so edits to the preview question do not reach the survey line's question.
			questionLine.qu=line.qu.getCopy();
				activeQuestion=questionLine.qu;
				questionLine.lstr = line.lstr;
				questionLine.inGrid = line.inGrid;
				questionLine.lineIndex = line.lineIndex;
				questionLine.qu.slider.setCodeLabelBoxDims(global.prevFile.questionLine.qu);
				
			if(!global.fromMainForm)
			{
				// A clone takes the whole slider, points included, made for this question as Finish makes it.
				if(global.action.isCloning())
				{
					questionLine.qu.slider=tempSlider.clone();
					questionLine.qu.loadDetails(questionLine.qu);
				}
				questionLine.qu.iniSlider(tempSlider);
			}
		}

		internal void addQuestion(string qName)
		{
			surveyLine line=global.survFile.getLine(qName);
			webFramelessLine webLine=new webFramelessLine();
			webLine.lstr=line.lstr;
			webLine.qu=line.qu.getCopy();
			webLine.lineIndex=line.lineIndex;
			qLines.Add(webLine);
			qList.list.Add(webLine.qu);
		}

		/// <summary>
		/// When showOriginal is set, a switched slider is rendered unswitched; its isSet flag is
		/// restored at the end even when questionLine is null.
		/// </summary>
		internal virtual string getHTML(bool showOriginal)
		{
			// >showOriginal = true
			//show original values: print this on an unswitched slider and set it back afterwards
			string returnStr=null;
			bool isSwitched=activeQuestion.slider.isSet;
			if(showOriginal)
			{
				if(isSwitched)
				{
					activeQuestion.slider.isSet=false;
				}
			}
			if(questionLine!=null)
			{
				activeQuestion.slider.id = 1;
				// setQuestionLineHtml overwrites questionLine.lstr with the wrapped script, so the
				// text read here is written back after rendering for the next call.
				string sourceLine = global.prevFile.questionLine.lstr;
				// Images must exist as files before the markup that refers to them is generated.
				savePreviewImages(activeQuestion.slider);
				setQuSpecificLines();
				returnStr=getQuestionHtml(global.survFile);
				questionLine.lstr = sourceLine;	
			}
			activeQuestion.slider.isSet=isSwitched;
			return returnStr;
		}

		/// <summary>
		/// The images are saved as PNGs in a temp folder so the page can load them.
		/// </summary>
		internal void savePreviewImages(sliderItem slider)
		{
			// Creates the temp folder only once per point collection; bar and button images are
			// written only when present, and a colourised button is preferred over the plain one.
			slider.savedImgVname = slider.vName;
			fileUtil sFileUtil = new fileUtil();
			if (slider.pointCodes == null)
				slider.pointCodes = new styleCodeCollection();
			if (slider.pointCodes.previewTempDir == null)
				slider.pointCodes.previewTempDir = sFileUtil.createTempFolder();
			if (slider.barImageWithTicks != null)
				slider.barImageWithTicks.Save(slider.barImageWithTicksTempFilePath, System.Drawing.Imaging.ImageFormat.Png);
			if (slider.colourisedButton != null)
				slider.colourisedButton.Save(slider.buttonImageTempFilePath, System.Drawing.Imaging.ImageFormat.Png);
			else if (slider.buttonImage != null)
				slider.buttonImage.Save(slider.buttonImageTempFilePath, System.Drawing.Imaging.ImageFormat.Png);
		}

		internal virtual void setQuSpecificLines()
		{
			//inserts scripting into specific lines:
			//In this method, all lines are scripts, not web
			sliderItem iActiveSlider=getActiveSlider();
			// Placeholders are refreshed only for a switched slider; otherwise they keep their
			// last text.
			if(iActiveSlider.isSet)
			{
				iniSlidersLine_globalDoc.lstr=
					iActiveSlider.getIniSlidersText_globalDocAssign(activeQuestion);
				iniSlidersLine_globalDoc2.lstr=getGlobalDocLine();
				iniSlidersLine.lstr=iActiveSlider.getIniSlidersText(activeQuestion, true);
			}
		}

		/// <summary>
		/// Sets the slider's code label box size to the largest width and height over qLines; an
		/// empty qLines gives 0 by 0, and a null item is left alone.
		/// </summary>
		internal virtual void getCodeBoxDims(ref sliderItem sItem)
		{
			//Iterate through lines
			int maxCodeBoxWidth=0;
			int maxCodeBoxHeight=0;
			if(sItem!=null)
			{
				for(int i=0;i<qLines.Count;i++)
				{
					surveyLine tempLine=(surveyLine) qLines[i];
					if(tempLine.qu.slider.codeLabelBoxWidth>maxCodeBoxWidth)
					{
						maxCodeBoxWidth=tempLine.qu.slider.codeLabelBoxWidth;
					}
					
					if(tempLine.qu.slider.codeLabelBoxHeight>maxCodeBoxHeight)
					{
						maxCodeBoxHeight=tempLine.qu.slider.codeLabelBoxHeight;
					}
				}
				sItem.codeLabelBoxWidth=maxCodeBoxWidth;
				sItem.codeLabelBoxHeight=maxCodeBoxHeight;
			}
		}
		/// <summary>
		/// With a variable name, closes the slider form and adds a globalForm holding a hidden
		/// input of that name; otherwise only closes form, body and html.
		/// </summary>
		internal string getGlobalDocLine()
		{
			if(activeQuestion != null && activeQuestion.vName!=null && 
				activeQuestion.vName!=string.Empty)
			{
				return "htmlStr += \"</form><form name='globalForm'><input type='hidden' name='" + 
					activeQuestion.vName + "'></form></body></html>\";";
			}
			else 
			{
				return "htmlStr += \"</form></body></html>\";";
			}
		}

		internal virtual sliderItem getActiveSlider()
		{
			sliderItem tempSlider=null;
			if(questionLine!=null && questionLine.qu!=null && questionLine.qu.slider!=null)
			{
				tempSlider=questionLine.qu.slider;
			}
			return tempSlider;
		}

		/// <summary>
		/// Emits a function wrapper; the body is refreshed only when a slider, an active question
		/// and the line all exist, so otherwise the previous text is emitted.
		/// </summary>
		internal virtual void getIniSlidersFunction()
		{
			sliderItem sItem=getActiveSlider();

			addNewLine("function "+ global.jsNames.iniSlidersFunctionName +"()", true);
			addNewLine("{", true);
			if(iniSlidersLine!=null && sItem!=null && activeQuestion!=null)
			{
				iniSlidersLine.init(sItem.getIniSlidersText(activeQuestion, true));
			}
			addNewLine(iniSlidersLine, true);
			addNewLine("}",true);
			
		}

		internal override void getScopeFunctions()
		{
			addNewLine("function viewDoc(){return document;}", true);
			addNewLine("function viewWin(){return window;}", true);
			addNewLine("function win(){return window;}",true);
			addNewLine("function localDoc(){return document.forms[0].elements;}", true);	
		}
		
		/// <summary>
		/// Adds nothing when the JavaScript file is empty. Otherwise it writes the preload-images
		/// function, then each line marked printable for preview, and generates the init function
		/// at the insertion marker; other lines are dropped.
		/// </summary>
		internal override void addJsFunctions()
		{
			jsFile oFile=global.jFile;
			if(oFile.lines.Count>0)
			{
				addNewLine(global.appSett.insertStartTag, true);
				global.survFile.qList.getPreloadImagesFunction(this, false);
				
				for(int i=0;i<oFile.lines.Count;i++)
				{
					jsLine oLine=(jsLine)oFile.lines[i];
					//Is line printable preview
					if(oLine.isInsertIniSlidersPoint())
					{
						getIniSlidersFunction();
					}
					else if(oLine.isPrintablePreview())
					{
						addNewLine(oLine.lstr, true);
					}
				}				
				addNewLine(global.appSett.insertEndTag, true);
			}
		}
		
		/// <summary>
		/// Removes lines whose question name matches qName, comparing names with ==.
		/// </summary>
		internal virtual void removeQlinesItem(string qName)
		{
			if(qLines!=null)
			{
				for(int i=0;i<qLines.Count;i++)
				{
					surveyLine tempLine = (surveyLine)qLines[i];
					if(tempLine!=null && tempLine.qu.name==qName)
					{
						qLines.RemoveAt(i);
					}
				}
			}
		}

		internal surveyLine getQlinesItem(string qName)
		{
			if(qLines!=null)
			{
				for(int i=0;i<qLines.Count;i++)
				{
					surveyLine tempLine = (surveyLine)qLines[i];
					if(tempLine!=null && tempLine.qu.name==qName)
					{
						return tempLine;
					}
				}
			}
			return null;
		}

		internal virtual bool qLinesContainsQuLine(string qName)
		{
			if(qLines!=null)
			{
				for(int i=0;i<qLines.Count;i++)
				{
					surveyLine tempLine = (surveyLine)qLines[i];
					if(tempLine!=null && tempLine.qu.name==qName)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Rebuilds lines from scratch. The script declares htmlStr, appends the question markup
		/// and the closing form line, writes it with document.write, then calls the init, load and
		/// positioning functions and attaches the mouse handlers. Debug mode omits the context-menu
		/// block.
		/// </summary>
		internal virtual void fillLines(ref surveyFile sFile)
		{
			lines.Clear();
			addLine("<html>");
			addLine("<head>");
			addLine("<style type='text/css'>th{font-weight:normal;}</style>");
			addLine(sFile.cssLinks);
			addLine(@"<script language=""JavaScript"" type=""text/javascript"">");
			addLine("<!-- hide from scriptless browsers");
			
			webSurveyLine line=new webSurveyLine();
			// Marker lines where functions and event handlers are inserted later.
			line.atFunctionsInsertPoint=true;
			addLine(line);
			line=new webSurveyLine();
			line.atEventHandlersInsertPoint=true;
			addLine(line);
			if(global.appSett.debug_mode)
			{
				addLine("var htmlStr = \"<html><body "+ sFile.getBodyProps()+"><form name=\\\"sliderForm\\\">\";");
			}
			else
			{
				addLine("var htmlStr = \"<html><body "+ sFile.getBodyProps()+" oncontextmenu='return false'><form name=\\\"sliderForm\\\">\";");
			}
			// A new object each time, so question data set before this call is lost.
			questionLine=new webSurveyLine();
			addLine(questionLine);

			iniSlidersLine_globalDoc2=new webSurveyLine();
			iniSlidersLine_globalDoc2.lstr=getGlobalDocLine();
			addLine(iniSlidersLine_globalDoc2);

			addLine("document.write(htmlStr);");

			addLine("if (self."+global.jsNames.iniSlidersFunctionName+")"+ global.jsNames.iniSlidersFunctionName+"();");
			addLine(global.jsNames.loadSliderAndDataName+"();");
			addLine(global.jsNames.doIniPositioningName+"();");
			addLine(global.jsNames.viewDocName + "().onmousedown = " + global.jsNames.mouseDownName + ";");
			addLine(global.jsNames.viewDocName + "().onmousemove = " + global.jsNames.mouseMoveName + ";");
			addLine(global.jsNames.viewDocName + "().onmouseup = " + global.jsNames.mouseUpName +";");
			
			addLine("// end hiding-->");
			addLine("</script>");

			addLine("</head>");
			addLine("</html>");
			addFunctionToLines();
		}
	}
}
