/*
 * Builds the preview page for a frameless survey layout. fillLines lays out an HTML skeleton with
 * empty marker lines (page-HTML placeholder, function and event-handler insert points, title
 * point) and a JavaScript init run on window load. getHTML refreshes the active question's slider
 * lines and then calls getQuestionHtml. That call splices copies of the matching survey lines in
 * at the placeholder, renders the page text and restores the line list. The three webFramelessLine
 * fields are placed into the page as objects and their text is filled in later, so what they hold
 * at render time is what appears.
 */
namespace SliderBarCore
{
	using System;
	using System.Collections;
	using System.Windows.Forms;

	internal class previewFile_Frameless : previewFile
	{
		internal webFramelessLine iniSlidersLine			= new webFramelessLine();
		internal webFramelessLine replaceHtmlLine			= new webFramelessLine();
		internal webFramelessLine previewChangeTitleLine	= new webFramelessLine();

		internal previewFile_Frameless() : base()
		{}

		/// <summary>
		/// See comments for previewFile.setQuestion()
		/// </summary>
		internal override bool setQuestion(string questionName)
		{
			surveyFile s = global.survFile;

			snapVariable q = global.survFile.qList.getQuestion(questionName);
			// Lines are gathered only the first time a question is added, so repeated calls do not
			// duplicate qLines entries.
			if (this.qList.list.IndexOf(q) < 0)
			{
				this.qList.add(q);

				for (int i = 0; i < s.lines.Count; i++)
				{
					// Every survey line must be a webFramelessLine or the cast throws
					// InvalidCastException.
					webFramelessLine t = (webFramelessLine)s.lines[i];
					if ((t.inPageHtmlSection)&&(t.qu!=null)&&(t.qu.name!=null)&&(t.qu.name == questionName))
					{
						this.qLines.Add(t);
					}
				}
			}
			// The result is always false.
			return false;
		}

		/// <summary>
		/// See comments for previewFile.getQuestionHtml();
		/// </summary>
		internal override string getQuestionHtml(surveyFile sFile)
		{
			// A shallow clone of the list lets the inserted question lines be dropped afterwards
			// by swapping the backup back in.
			object linesBackup = lines.Clone();
			int i = 0;
			int ex = 0;
			bool found = false;
			// Finds ex, the index of the first placeholder line added by fillLines. If there is
			// none, nothing is inserted and the page is rendered as it stands.
			while ((ex < lines.Count) && (!found))
			{
				webFramelessLine ns = (webFramelessLine)lines[ex];
				if (ns.inPageHtmlSection)
				{ 
					found = true;
				}
				else
				{
					ex++;
				}
			}

			if (found)
			{
				for (int j = sFile.quHtmlLineNum; j < sFile.lines.Count; j++)
				{
					surveyLine ns = (surveyLine)sFile.lines[j];
					if ((ns != null) && (ns.inPageHtmlSection) && (ns.qu != null) && (ns.qu.name != null) && (activeQuestion != null))
					{
						snapVariable currq = activeQuestion;
						// A line matches when its question name equals the active one, or its
						// vName equals the active gridLabel. It must also have no grid row or a
						// row equal to the active question's vName.
						if (((ns.qu.name == currq.name)||(ns.qu.vName == currq.gridLabel)) && (string.IsNullOrEmpty(ns.gridRowVname) || (ns.gridRowVname == currq.vName)))
						{
							webFramelessLine newLine = new webFramelessLine();
							newLine.lstr = ns.lstr;
							newLine.qu = ns.qu.getCopy();
							newLine.lineIndex = ns.lineIndex;
							newLine.gridRowVname = ns.gridRowVname;
							// Each match goes at ex + i, one past the previous match, so matched
							// lines keep their survey order ahead of the placeholder.
							insertLine(newLine, ex + i);
							i++;
						}
					}
				}
			}

			string f = getFileLinesString();
			lines = (ArrayList)linesBackup;
			return f;
		}

		internal override void getCodeBoxDims(ref sliderItem sItem)
		{
			surveyFile survey	= global.survFile;
			int bWidth			= 0;
			int bHeight			= 0;

			// Width and height are maxima taken separately over all survey questions, so they may
			// come from different questions. With no questions both are 0.
			for (int c = 0; c<survey.qList.list.Count; c++)
			{
				snapVariable sn = (snapVariable)survey.qList.list[c];
				if (sn.slider.codeLabelBoxWidth > bWidth)
				{
					bWidth = sn.slider.codeLabelBoxWidth;
				}
				if (sn.slider.codeLabelBoxHeight > bHeight)
				{
					bHeight = sn.slider.codeLabelBoxHeight;
				}
			}

			sItem.codeLabelBoxWidth		= bWidth;
			sItem.codeLabelBoxHeight	= bHeight;
		}

		/// <summary>
		/// Returns the slider of the current active question
		/// </summary>
		internal override sliderItem getActiveSlider()
		{
			if (activeQuestion != null)
			{
				return activeQuestion.slider;
			}
			return null;
		}

        /// <summary>
        /// See abstract class surveyFile for the comments on this function.
        /// </summary>
        internal override bool getIsSingleGroupCompat()
        {		
            return base.getIsSingleGroupCompat();
        }

		internal override void setActiveQuestion(string qName)
		{
			snapVariable tempQ = null;

			if (activeQuestion != null)
			{
				// A copy of the previous question is taken before switching, so its slider
				// settings can be carried over below.
				tempQ = activeQuestion.getCopy();
			}

			activeQuestion = this.qList.getQuestion(qName);

			// Falls back to the whole survey's list when the question is not yet in this preview.
			// activeQuestion can still end up null.
			if (activeQuestion == null)
			{
				activeQuestion = global.survFile.qList.getQuestion(qName);
			}

			// In the wizard, a slider that is already set carries over to the newly active question,
			// and its init script is regenerated. From the main form each question keeps its own.
			if ((!global.fromMainForm) && (tempQ != null) && (tempQ.slider != null) && (tempQ.slider.isSet))
			{
				// A clone takes the whole slider, points included.
				if (global.action.isCloning())
					activeQuestion.slider = tempQ.slider.clone();
				activeQuestion.iniSlider(tempQ.slider);
				// Regenerates the init-sliders text now, so the carried-over slider is what the
				// page initialises.
				iniSlidersLine.init(activeQuestion.slider.getIniSlidersText(activeQuestion, true));
			}
		}

		internal override void setQuSpecificLines()
		{
			sliderItem s = getActiveSlider();

			// With an unset slider the three lines keep whatever text they held before.
			if (s.isSet)
			{
				iniSlidersLine_globalDoc.lstr = s.getIniSlidersText_globalDocAssign(activeQuestion);
				iniSlidersLine_globalDoc2.lstr = getGlobalDocLine();
				iniSlidersLine.lstr = s.getIniSlidersText(activeQuestion, true);
			}
		}

		/// <summary>
		/// See comments for previewFile.getHTML();
		/// </summary>
		internal override string getHTML(bool showOriginal)
		{
			bool sliderIsSet = activeQuestion.slider.isSet;
			// showOriginal renders the question as if no slider were set by clearing isSet before
			// setQuSpecificLines runs. The flag is restored once the HTML is built.
			if (showOriginal)
			{
				if (sliderIsSet) 
				{ 
					activeQuestion.slider.isSet = false;
				}
			}

			savePreviewImages(activeQuestion.slider);
			setQuSpecificLines();
			// The id is not restored, so it stays 1 after the call.
			activeQuestion.slider.id = 1;
			replaceHtmlLine.setReplaceHtmlCall(global.survFile, activeQuestion, true);

			string h = getQuestionHtml(global.survFile);
		
			activeQuestion.slider.isSet = sliderIsSet;		
			return h;
		}

		internal override void removeQlinesItem(string qName)
		{
			for (int k = 0; k<qLines.Count; k++)
			{
				webSurveyLine wSLine = (webSurveyLine)qLines[k];
				if ((wSLine!=null) && (wSLine.qu!=null)&& (wSLine.qu.name!=null)&&(wSLine.qu.name == qName))
				{
					qLines.RemoveAt(k);
					// Stepping back re-checks the same index after a removal, so adjacent matching
					// lines are not skipped.
					k--;
				}
			}
		}

		internal override bool qLinesContainsQuLine(string qName)
		{
			for (int i = 0; i < qLines.Count; i++)
			{
				webFramelessLine wLine = (webFramelessLine)qLines[i];
				if ((wLine!=null) && (wLine.qu!=null) && (wLine.qu.name!=null) && (wLine.qu.name == qName))
				{
					return true;
				}
			}
			return false;
		}

		internal override void addLine(string lstr)
		{
			webFramelessLine wLine = new webFramelessLine(lstr);
			this.lines.Add(wLine);
		}

		internal override void addLine(surveyLine line)
		{
			if (line is webFramelessLine)
			{
				this.lines.Add((webFramelessLine)line);
			}
			else
			{
				this.lines.Add(line);
			}
		}

		internal override void addNewLine(string lstr, bool isAdded, bool isModified)
		{	
			webFramelessLine wLine = new webFramelessLine(lstr);
			wLine.isAdded = isAdded;
			wLine.isModified = isModified;
			newLines.Add(wLine);
		}

		internal override void addNewLine(surveyLine line, bool isAdded, bool isModified)
		{
			// The flags are set on the passed line object itself, not on a copy.
			line.isAdded	= isAdded;
			line.isModified = isModified;

			if (line is webFramelessLine)
			{
				newLines.Add((webFramelessLine)line);
			}
			else
			{
				newLines.Add(line);
			}
		}

		internal override void getIniSlidersFunction()
		{
			getActiveSlider();
			// Emits a JavaScript function whose body is iniSlidersLine, carrying the text last set
			// by setActiveQuestion or setQuSpecificLines.
			addNewLine("function " + global.jsNames.iniSlidersFunctionName + "()", true, false);
			addNewLine("{", true, false);
			addNewLine(iniSlidersLine, true, false);
			addNewLine("}", true, false);
		}


		/// <summary>
		/// See comments for previewFile.fillLines();
		/// </summary>
		internal override void fillLines(ref surveyFile sFile)
		{
			lines.Clear();

			addLine("<html>");
			addLine("<head>");
			addLine("<style type='text/css'>th{font-weight:normal;}</style>");
			addLine(sFile.cssLinks);
			addLine("</head>");

			// Outside debug mode the page suppresses the browser's right-click menu.
			if (global.appSett.debug_mode)
			{
				addLine("<body " + sFile.getBodyProps() + ">");
			}
			else
			{
				addLine("<body " + sFile.getBodyProps() + " oncontextmenu='return false'>");
			}

			addLine("<form name='sliderForm'>");

			//the next line will contain the generic survey html, with one placeholder for the question
			webFramelessLine ls = new webFramelessLine();
			ls = new webFramelessLine();
			// getQuestionHtml looks for this flag to decide where to insert the question's lines.
			ls.inPageHtmlSection = true;
			addLine(ls);
			addLine("</form>");

			addLine("<script language=\"JavaScript\" type=\"text/javascript\">");
			addLine("<!-- hide from scriptless browsers");
			ls = new webFramelessLine();
			// These empty lines only mark positions where other code inserts functions and event
			// handlers.
			ls.atFunctionsInsertPoint = true;
			addLine(ls);
			ls = new webFramelessLine();
			ls.atEventHandlersInsertPoint = true;
			addLine(ls);

			// A fresh object on every fill, which setQuSpecificLines then writes into.
			iniSlidersLine_globalDoc2	= new webFramelessLine();

			// The helper uses attachEvent where it exists, else addEventListener in the capture
			// phase, and returns whether a listener was attached.
			addLine("function snapAddEvent(obj, evType, fn)");
			addLine("{");
			addLine("\tvar result=false;");
			addLine("\tif (obj)");
			addLine("\t{");
			addLine("\t\tif (obj.attachEvent)");
			addLine("\t\t{");
			addLine("\t\t\tresult=obj.attachEvent('on'+evType, fn);");
			addLine("\t\t} else if (obj.addEventListener)");
			addLine("\t\t{");
			addLine("\t\t\tobj.addEventListener(evType, fn, true);");
			addLine("\t\t\tresult=true;");
			addLine("\t\t}");
			addLine("\t}");
			addLine("\treturn result;");
			addLine("}");

			addLine("function init()");
			addLine("{");
			// The slider init function is called only if it is defined on the page, because
			// getIniSlidersFunction may not have emitted it.
			addLine("if (self." + global.jsNames.iniSlidersFunctionName + ")" + global.jsNames.iniSlidersFunctionName + "();");

			//do replace html call
			addLine(replaceHtmlLine);

			addLine(global.jsNames.loadSliderAndDataName + "();");

			addLine(global.jsNames.doIniPositioningName + "();");

			addLine(global.jsNames.viewDocName + "().onmousedown = " + global.jsNames.mouseDownName + ";");
			addLine(global.jsNames.viewDocName + "().onmousemove = " + global.jsNames.mouseMoveName + ";");
			addLine(global.jsNames.viewDocName + "().onmouseup = " + global.jsNames.mouseUpName + ";");

			previewChangeTitleLine.atPreviewTitleChangedPoint = true;
			addLine(previewChangeTitleLine);
			addLine("}");
			// init runs once the window has loaded, after the form markup exists.
			addLine("snapAddEvent(window, 'load', init);");

			addLine("// end hiding-->");
			addLine("</script>");
			addLine("</body>");
			addLine("</html>");

			addFunctionToLines();
		}
	}
}
