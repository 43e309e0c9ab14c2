/*
 * Reads an HTML web survey into a list of line objects, checks which variant of the survey file
 * was chosen and switches to the accepted one, and then adds or strips slider-bar JavaScript and
 * HTML. setDetails drives loading: it verifies and reads the file, builds typed lines in
 * setLineList, and retries on the "c.htm" file when the type is neither framed dynamic nor
 * frameless. Only then does it build the question list and apply per-line ranges and rotation.
 * addFunctionToLines copies every line, plus generated lines, into newLines and then swaps
 * newLines in for lines. removeFunctionFromLines reverses this using the isAdded and isModified
 * flags. State is shared through base-class fields (lines, newLines, fileType, scopeStr, qList)
 * and through global settings and script names.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace SliderBarCore {
	internal class webSurveyFile : surveyFile {
		/// <summary>
		/// Codes taken by the sbyte constructor; only ACCESSNAME_C changes anything there.
		/// </summary>
		const sbyte ACCESSNAME = 1;
		const sbyte ACCESSNAME_B = 2;
		const sbyte ACCESSNAME_C = 3;
		const sbyte ACCESSNAME_T = 4;
		const sbyte FRAMELESS_DYN = 5;
		internal fileType_enum fileType;
		/// <summary>
		/// Positions inside each StringCollection returned by getMinMaxCalls; a call is used only
		/// when it holds exactly NumFields (five) entries.
		/// </summary>
		const int rangeCheckParamIndex_vName = 0;
		const int rangeCheckParamIndex_qName = 1;
		const int rangeCheckParamIndex_min = 2;
		const int rangeCheckParamIndex_max = 3;
		const int rangeCheckParamIndex_UiCode = 4;
		const int rangeCheckParamIndex_NumFields = 5;
		/// <summary>
		/// The file variant. accessName, accessNameb, accessNamec and accessName_t match the
		/// filename endings ".htm", "b.htm", "c.htm" and "_t.htm". Only accessNamec and frameless
		/// pass isWrongWebFile.
		/// </summary>
		internal enum fileType_enum {
			none = 0,
			frameless = 1,
			accessName = 2,
			accessNameb = 3,
			accessNamec = 4,
			accessName_t = 5,
			snapOnlineLoginPage = 6,
			snapOnlinePreviewPage = 7
		}
		internal webSurveyFile(): base() {
		}
		/// <summary>
		/// Only the scope prefix is set here; fileType stays none until setLineList detects it.
		/// </summary>
		internal webSurveyFile(sbyte fileType) {
			if (fileType == webSurveyFile.ACCESSNAME_C) {
				scopeStr = "parent.control_frame.";
			}
		}
		/// <summary>
		/// Frameless dynamic files get the frameless preview type; all others get the plain one.
		/// </summary>
		internal override previewFile getNewPreviewFile() {
			if (isFramelessDynamic()) {
				return new previewFile_Frameless();
			}
			return new previewFile();
		}
		/// <summary>
		/// Rebuilds strCollLines from the current line objects first, so lines inserted or removed
		/// since loading are what gets written.
		/// </summary>
		internal override bool writeFile(string filePath) {
			strCollLines = getStringLines();
			return writeLines(filePath, strCollLines);
		}
		/// <summary>
		/// Framed files get the "parent.control_frame." prefix that addFunctionToLines passes to
		/// addSliderHtml; a framed file's fileType is set later, by setLineList.
		/// </summary>
		internal webSurveyFile(string filePath, bool isFrameless): base() {
			this.filePath = filePath;
			if (isFrameless) fileType = fileType_enum.frameless;
			if (!isFrameless) scopeStr = "parent.control_frame.";
		}
		internal bool isFramedDynamic() {
			return (fileType == fileType_enum.accessNamec);
		}
		internal bool isFramelessDynamic() {
			return(fileType == fileType_enum.frameless);
		}
		internal bool isWrongWebFile() {
			return !(fileType == fileType_enum.accessNamec || fileType == fileType_enum.frameless);
		}
		/// <summary>
		/// Maps a suffixed variant back to the base name. For example, with fileType accessName_t,
		/// "_t.htm" is replaced by ".htm"; any other type returns filePath unchanged.
		/// </summary>
		internal string getAccessNamePath() {
			if (fileType == fileType_enum.accessNameb) {
				return(changeFileExtension(filePath, "b.htm", ".htm"));
			} else if (fileType == fileType_enum.accessNamec) {
				return(changeFileExtension(filePath, "c.htm", ".htm"));
			} else if (fileType == fileType_enum.accessName_t) {
				return(changeFileExtension(filePath, "_t.htm", ".htm"));
			}
			return(filePath);
		}
		/// <summary>
		/// Retargets the three non-c variants to their "c.htm" sibling and makes the type
		/// accessNamec. For example, "x_t.htm" becomes "xc.htm". It returns false for every other
		/// type, which makes setDetails report an error.
		/// </summary>
		internal bool setCorrectWebFile() {
			if (fileType == fileType_enum.accessName) {
				filePath = changeFileExtension(filePath, ".htm", "c.htm");
				fileType = fileType_enum.accessNamec;
			} else if (fileType == fileType_enum.accessNameb) {
				filePath = changeFileExtension(filePath, "b.htm", "c.htm");
				fileType = fileType_enum.accessNamec;
			} else if (fileType == fileType_enum.accessName_t) {
				filePath = changeFileExtension(filePath, "_t.htm", "c.htm");
				fileType = fileType_enum.accessNamec;
			} else {
				return(false);
			}
			return(true);
		}
	
		/// <summary>
		/// The retry after setCorrectWebFile reads the new path from the start, so every check runs
		/// again on the "c.htm" file.
		/// </summary>
		internal override bool setDetails(ref string msgStr, ref bool disableUi) {
			if (this.verifyFile(System.IO.FileAccess.Read, ref msgStr)) {
				if (this.setSeqFileLines()) {
					setLineList();
					if (checkFileDetails(ref msgStr, ref disableUi)) {
						if (this.isWrongWebFile()) {
							// Clears details gathered from the rejected file before the retry
							// reloads them.
							this.resetFileDetails();
							if (setCorrectWebFile()) {
								return(setDetails(ref msgStr, ref disableUi));
							} else {
								// Login and preview pages get their own messages, naming the
								// survey file extension from settings.
								if (this.fileType == fileType_enum.snapOnlineLoginPage) {
									msgStr = "This is a Snap Online login file.\nYou must browse for the survey file which" +
											" has the extension \"" + global.appSett.msf_file_extension + "\".\nSee Help for details.";
									return(false);
								} else if (this.fileType == fileType_enum.snapOnlinePreviewPage) {
									msgStr = "This is a Snap Preview file.\nYou must browse for the survey file which" +
											" has the extension \"" + global.appSett.msf_file_extension + "\".\nSee Help for details.";
									return(false);
								} else {
									msgStr = "This file is not a recognised Snap survey file.\n" +
											"Please click Help for details on selecting the correct file.";
									return(false);
								}
							}
						}
						// The question list is built only from a file whose type was accepted, and
						// before the dispersed properties and ranges are applied to it.
						this.qList.createQuestionList(this.lines);
						this.setDispersedQuestionProperties();
						qList.removeInvalidQus();
						// A file already marked as using the slider bar is accepted even when
						// qList.isValid fails.
						if (this.usesSliderBar || this.qList.isValid(ref msgStr)) {
							return true;
						}
					}
				} else {
					msgStr = "File is empty.";
				}
			}
			return false;
		}
		/// <summary>
		/// Applies a min/max range call found on a line to the question it names. For a call to be
		/// applied, no other call on the same line may name that question; both bounds must be
		/// integers; and max must exceed min.
		/// </summary>
		internal void setMinMax(webSurveyLine line) {
			ArrayList rangeCheckCalls = line.getMinMaxCalls();
			bool calledTwice = false;
			if (rangeCheckCalls != null && rangeCheckCalls.Count > 0) {
				for (int m = 0; m < rangeCheckCalls.Count; m++) {
					StringCollection sc1 = (StringCollection)rangeCheckCalls[m];
					if (sc1.Count == rangeCheckParamIndex_NumFields) {
						// Reset for each candidate call so that one duplicate does not block
						// later, distinct calls.
						calledTwice = false;
						for (int n = 0; n < rangeCheckCalls.Count; n++) {
							if (m != n) {
								StringCollection sc2 = (StringCollection)rangeCheckCalls[n];
								if (sc1[rangeCheckParamIndex_qName] == sc2[rangeCheckParamIndex_qName]) {
									calledTwice = true;
								}
							}
						}
						if (!calledTwice) {
							string minStr = sc1[rangeCheckParamIndex_min];
							string maxStr = sc1[rangeCheckParamIndex_max];
							if (convert.isInt(minStr) && convert.isInt(maxStr)) {
								int min = Convert.ToInt32(minStr);
								int max = Convert.ToInt32(maxStr);
								// Equal or reversed bounds leave the question unchanged.
								if (max > min) {
									string vName = sc1[rangeCheckParamIndex_qName];
									// Removes backslashes, double and single quotes and
									// surrounding spaces, so a quoted JavaScript argument matches
									// the question name.
									vName = vName.Replace("\\", null).Trim().Replace("\"", null).Replace("'", null);
									snapVariable qu = qList.getQuestion(vName);
									if (qu != null) {
										qu.min = qu.slider.minValue = min;
										qu.max = qu.slider.maxValue = max;
										// One point per integer in the range: min 1 and max 7 give
										// 7 points.
										qu.slider.numPoints = Convert.ToInt32(qu.slider.maxValue) - Convert.ToInt32(qu.slider.minValue) + 1;
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Runs after the base pass. Grid rows copy code rotation from their parent question, then
		/// every line applies its own dispersed properties and range calls.
		/// </summary>
		internal override void setDispersedQuestionProperties() {
			base.setDispersedQuestionProperties();
			snapVariable currQu = null;
			for (int i = 0; i < this.lines.Count; i++) {
				webSurveyLine line = (webSurveyLine)this.lines[i];
				if (line != null &&line.qu != null && line.qu.name != null && line.qu.gridLabel != null) {
					if (line.qu.vName != line.qu.gridLabel) {
						// The parent question is cached, so consecutive rows of the same grid need
						// only one lookup.
						if (currQu == null || currQu.vName != line.qu.gridLabel) {
							currQu = qList.getQuestion2(line.qu.gridLabel);
						}
						if (currQu != null && currQu.usesCodeRotation) {
							line.qu.usesCodeRotation = true;
						}
					}
				}
				line.setDispersedProps(this);
				setMinMax(line);
			}
			// Names collected in sPlusVnames while the lines were read are flagged usesSurveyPlus
			// on their questions.
			for (int i = 0; i < this.sPlusVnames.Count; i++) {
				snapVariable qu = qList.getQuestion2((string)this.sPlusVnames[i]);
				if (qu != null) {
					qu.usesSurveyPlus = true;
				}
			}
		}
		internal override void setInsertPoints() {
			webSurveyLine line;
			for (int i = 0; i < this.lines.Count; i++) {
				line = (webSurveyLine)this.lines[i];
				line.setInsertPoints();
			}
		}

		// MODIFY - ADD - INSERT LINES
		internal override void addProgramTag() {
			// The comment is wrapped in the configured start and end tags and added to newLines
			// with isAdded set. DateTime.Now is written in the current culture's format.
			addNewLine(global.appSett.insertStartTag, true, false);
			this.addNewLine("<!-- " + global.appSett.programName + " added on " + DateTime.Now + "-->", true, false);
			addNewLine(global.appSett.insertEndTag, true, false);
		}
		/// <summary>
		/// Inserted lines are flagged isAdded, so removeFunctionFromLines deletes them later.
		/// </summary>
		internal override void insertLine(string lstr, int lineIndex) {
			webSurveyLine line = new webSurveyLine(lstr);
			line.isAdded = true;
			this.lines.Insert(lineIndex, line);
		}
		internal override void insertLine(surveyLine line, int lineIndex) {
			line.isAdded = true;
			this.lines.Insert(lineIndex, line);
		}
        /// <summary>
        /// Advances the caller's index so repeated calls keep the inserted lines in call order.
        /// </summary>
        internal override void insertLineIncrIndex(string lstr, ref int lineIndex) {
                    this.insertLine(lstr, lineIndex);
            lineIndex = lineIndex + 1;
		}

        internal override void insertLineIncrIndex(surveyLine line, ref int lineIndex) {
                    webSurveyLine webLine = (webSurveyLine)line;
            this.insertLine(line, lineIndex);
            lineIndex = lineIndex + 1;
		}
		
		// MODIFY - ADD - Web specific functions
		internal virtual void getScopeFunctions() {
			addNewLine("function viewDoc(){return parent.view_frame.document;}", true, false);
			addNewLine("function viewWin(){return parent.view_frame.window;}", true, false);
			addNewLine("function win(){return parent.view_frame.window;}", true, false);
		}
		/// <summary>
		/// Copies the shared script file's lines into newLines between insert tags, skipping lines
		/// marked isMsfOnly. At the init-sliders marker, the marker is not copied; instead the
		/// global survey's question list generates the init-sliders and preload-images functions
		/// into this file.
		/// </summary>
		internal virtual void addJsFunctions() {
			jsFile jsFile = global.jFile;			
			addNewLine(global.appSett.insertStartTag, true, false);
			jsLine jsLine;
			for (int i = 0; i < jsFile.lines.Count; i++) {
				jsLine = (jsLine)jsFile.lines[i];
				if (!jsLine.isMsfOnly) {
					if (jsLine.isInsertIniSlidersPoint()) {		
						questionList qList = global.survFile.qList;	
						qList.getIniSlidersFunction(this);
						qList.getPreloadImagesFunction(this,false);
					} else if (jsLine.isPrintableWeb(this)) {
						addNewLine(jsLine.lstr, true, false);
					}
				}
			}
			addNewLine(global.appSett.insertEndTag, true, false);
		}
		/// <summary>
		/// Linear search that returns the first line whose question name matches, or null.
		/// </summary>
		internal override surveyLine getLine(string questionName) {
			webSurveyLine webSurveyLine = null;
			webSurveyLine tempWebSurveyLine = null;
			bool isFound = false;
			for (int i = 0; i < this.lines.Count && !isFound; i++) {
				tempWebSurveyLine = (webSurveyLine)this.lines[i];
				if (tempWebSurveyLine.qu.name == questionName) {
					webSurveyLine = tempWebSurveyLine;	
					isFound = true;
				}
			}
			return webSurveyLine;
		}
		/// <summary>
		/// Returns a new line built by the copy constructor, or null when no line matches.
		/// </summary>
		internal override object getLineCopy(string questionName) {
			webSurveyLine webSurveyLine = (webSurveyLine)getLine(questionName);
			webSurveyLine newWebSurveyLine = null;
			if (webSurveyLine != null) {
				newWebSurveyLine = new webSurveyLine(webSurveyLine);			
			}
			return newWebSurveyLine;
		}
		/// <summary>
		/// For each question in the global survey, adds a replace-HTML call when setReplaceHtmlCall
		/// accepts it. It then links the reset buttons, calls the slider init, hooks mouse handlers
		/// on the view document, loads data and presets positions. It closes with the end tag; the
		/// start tag is written by addFunctionToLines before this call.
		/// </summary>
		internal void addFrameLessCode() {
			int i;
			snapVariable qu;
			webFramelessLine line;
			for (i = 0; i < global.survFile.qList.list.Count; i++) {
				qu = (snapVariable)global.survFile.qList.list[i];
				line = new webFramelessLine();
				if (line.setReplaceHtmlCall(this, qu, false)) {
					addNewLine(line, true, false);	
				}
			}
			addNewLine(("linkButton('b_reset', " + global.jsNames.resetSlidersName + ");"), true, false); 
			addNewLine(("linkButton('b_restart', " + global.jsNames.resetAllSlidersName+ ");"), true, false); 
			addNewLine((global.jsNames.iniSlidersFunctionName + "();"), true, false);
			addNewLine("\t" + global.jsNames.viewDocName + "().onmousedown = " +  global.jsNames.mouseDownName + ";", true, false);
			addNewLine("\t" + global.jsNames.viewDocName + "().onmousemove = " +  global.jsNames.mouseMoveName + ";", true, false);
			addNewLine("\t" + global.jsNames.viewDocName + "().onmouseup = " + global.jsNames.mouseUpName + ";", true, false);
			addNewLine(("\t" + global.jsNames.loadSliderAndDataName + "();"), true, false); // ini loadSlider[1-9] variables
			addNewLine(("\t" + global.jsNames.doIniPositioningName + "();"), true, false); // preset slider positions using val[1-9]
			addNewLine(global.appSett.insertEndTag, true, false);
		}
		internal override void addEventHandlers() {
		}
		/// <summary>
		/// Wraps the base class's call in insert tags, so it is marked as inserted code.
		/// </summary>
		internal override void insertIniSlidersCall() {
			addNewLine(global.appSett.insertStartTag, true, false);
			base.insertIniSlidersCall();
			addNewLine(global.appSett.insertEndTag, true, false);		
		}
	
		internal void printTest() {
			//get lines into string collection and print to file
			strCollLines = getStringLines();
			filePathTemp = changeFileExtension(filePath, ".htm", ".htm.tmp");
			// create output path
			string outputPath = @"C:\vb\projects\SliderBar\testing2\testOutput.html";
			writeLines(outputPath, strCollLines);
		}


		/// <summary>
		/// Modified lines are restored with removeInsertedCode; added lines are deleted. The i--
		/// keeps the line that shifts into the removed slot from being skipped. Each removal lowers
		/// quHtmlLineNum by one. Returns true if any line changed.
		/// </summary>
		internal override bool removeFunctionFromLines() {
			bool retValue = false;
			if (lines.Count > 0) {
				for (int i = 0; i < lines.Count; i++) {
					webSurveyLine line = (webSurveyLine)lines[i];
					if (line.isModified) {
						line.removeInsertedCode();
						retValue = true;
					} else if (line.isAdded) {
						lines.Remove(line);
						retValue = true;
						this.quHtmlLineNum--;
						i--;
					}		
				}
			}
			return retValue;
		}
		
		internal virtual void addLine(string lstr) {
			webSurveyLine line = new webSurveyLine(lstr);
			this.lines.Add(line);
		}
		internal override void addLine(surveyLine line) {
			if (line is webSurveyLine) {
				this.lines.Add((webSurveyLine)line);
			} else {
				this.lines.Add(line);
			}
		}
		
		/// <summary>
		/// New lines go to newLines, not lines. Frameless files get frameless line objects so their
		/// later processing matches.
		/// </summary>
		internal override void addNewLine(string lstr, bool isAdded, bool isModified) {
			webFramelessLine frameLessLine;
			if (isFramelessDynamic()) {
				frameLessLine = new webFramelessLine(lstr);
				frameLessLine.isAdded = isAdded;
				frameLessLine.isModified = isModified;
				this.newLines.Add(frameLessLine);
			} else {
				webSurveyLine line = new webSurveyLine(lstr);
				line.isAdded = isAdded;
				line.isModified = isModified;
				this.newLines.Add(line);
			}
		}
		internal override void addNewLine(surveyLine line, bool isAdded, bool isModified) {
			line.isAdded = isAdded;
			line.isModified = isModified;
			if (line is webSurveyLine) {
				this.newLines.Add((webSurveyLine)line);
			} else {
				this.newLines.Add(line);
			}
		}
		internal webSurveyLine testLine(ArrayList arr, int i) {
			return ((webSurveyLine)arr[i]);
		}
		/// <summary>
		/// Index of the first event-handler insert point, or -1 when there is none.
		/// </summary>
		internal int testGetEventInsertPoint() {
				for (int i = 0; i < lines.Count; i++) {
					webSurveyLine line = (webSurveyLine)lines[i];
					if (line.atEventHandlersInsertPoint) return i;
				}
			return -1;
		}
		/// <summary>
		/// allPages becomes the JavaScript literal true or false in the reset call.
		/// </summary>
		internal void insertResetCall(bool allPages) {
			this.addNewLine(global.appSett.insertStartTag, true, false);
			addNewLine("\t" + global.jsNames.resetSlidersName + "(" + allPages.ToString().ToLower() + ");", true, false);
			addNewLine(global.appSett.insertEndTag, true, false);
		}
		/// <summary>
		/// The branches are exclusive and checked in order, so a line at the program-tag point
		/// never also gets slider HTML. The event-handler block is added only at the first such
		/// point. Each original line is appended after its generated lines.
		/// </summary>
		internal override bool addFunctionToLines() {
			bool isAdded = false;
                    if (this.lines.Count > 0) {
				for(int i = 0; i < this.lines.Count; i++) {
					if (lines[i] != null) {
						webSurveyLine line = (webSurveyLine)lines[i];
						if (line.atProgramTagInsertPoint) {
							this.addProgramTag();
							this.addNewLine(line, false, false);
						} else if (line.atFunctionsInsertPoint) {
							this.addJsFunctions();
							this.addNewLine(line, false, false);
						}
						else if (line.qu.slider.isSet && this.isFramedDynamic()) {
							line.addSliderHtml(imgSubPath, false, scopeStr);
							// Flagged isModified, so removeFunctionFromLines strips the slider
							// HTML instead of deleting the line.
							this.addNewLine(line, false, true);
						} else if (line.atEventHandlersInsertPoint && !isAdded) {
							isAdded = true;
							addNewLine(global.appSett.insertStartTag, true, false);
							if (isFramelessDynamic()) {
								this.addFrameLessCode();
							} else {
								if (global.addingToFramedSurvey) {
									this.addNewLine(global.jsNames.viewDocName + "().onmousedown = " + global.jsNames.mouseDownName + ";", true, false);
									this.addNewLine(global.jsNames.viewDocName + "().onmousemove = " + global.jsNames.mouseMoveName + ";", true, false);
									this.addNewLine(global.jsNames.viewDocName + "().onmouseup = " + global.jsNames.mouseUpName + ";", true, false);
									// write code to call loadSlider and Data
									this.addNewLine(global.jsNames.loadSliderAndDataName + "();", true, false);
									this.addNewLine(global.appSett.insertEndTag, true, false);
								}
							}							
							addNewLine(line, false, false);
						} else if (this.isFramedDynamic() && line.atIniSlidersCallPoint) {
							insertIniSlidersCall();
							addNewLine(line, false, false);
						} else if (this.isFramedDynamic() && line.isAtResetPageInsertPoint()) {
							insertResetCall(false);
							addNewLine(line, false, false);
						} else if (this.isFramedDynamic() && line.isAtResetSurveyInsertPoint()) {
							insertResetCall(true);
							addNewLine(line, false, false);
						} else {
							addNewLine(line, false, false);
						}
					}
				}  
				// Swaps in the rebuilt list and starts a fresh buffer for the next pass.
				this.lines = newLines;
				this.newLines = new ArrayList();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Renumbers lines from 1 in list order.
		/// </summary>
		private void updateLineIndeces() {
			webSurveyLine line;
			for(int i = 0; i < this.lines.Count; i ++) {
				line = (webSurveyLine)lines[i];
				line.lineIndex = i + 1;
			}
		}
		

		
		/// <summary>
		/// Clears lines and re-parses strCollLines. Each line may update fileType, the image
		/// subpath, version, slider use and other flags by reference. A filename containing
		/// "_t.htm" presets accessName_t before parsing.
		/// </summary>
		internal override void setLineList() {
			webSurveyLine webLine = new webSurveyLine();
			if (isFramelessDynamic()) {
				webLine = new webFramelessLine();
			} else {
				webLine = new webFramedLine();
			}
			lines.Clear();
			if (filePath.ToLower().IndexOf("_t.htm") >= 0){
				fileType = webSurveyFile.fileType_enum.accessName_t;
			}
			if (isFramelessDynamic()) {
				fileType = webSurveyFile.fileType_enum.frameless;
			}
			int i;
			for(i = 0; i < this.strCollLines.Count; i++) {				
				// The previous line object is passed to getNewLine along with the next text and
				// this file.
				webLine = webSurveyLine.getNewLine(webLine, strCollLines[i], this);
				webLine.setProperties(this);
				webLine.getFileType(ref fileType, filePath);
				webLine.getImageSubPath(ref imgSubPath);
				webLine.getSnapVersion(ref this.snapVersion);
				webLine.getUsesSliderBar(ref this.usesSliderBar);				
				webLine.setIsSurveyPlusLabel(ref usesSurveyPlus);
				webLine.setBodyProps(this);
				// set quHtmlLineNum
				if (webLine.inPageHtmlSection && quHtmlLineNum == 0) {
					quHtmlLineNum = webLine.lineIndex;
				}
				this.add(webLine);
			}
			// Preview pages are treated as recognised with version 9; any positive version also
			// marks the file as recognised.
			if (fileType == webSurveyFile.fileType_enum.snapOnlinePreviewPage) {
				this.isSnapFile = true;
				this.snapVersion = 9;
			}
			if (this.snapVersion > 0) {
				this.isSnapFile = true;
			}
			// The base details are set here, because this class overrides setFileDetails to do
			// nothing.
			base.setFileDetails();
		}
		internal override void setFileDetails() {
			return;
		}

		// check functions

		internal override bool checkSnapVersion(ref string msgStr) {
			appSettings appSett = global.appSett;
			// The version read from the file must equal web_version exactly; otherwise msgStr
			// explains the required version.
			if (snapVersion != appSett.web_version) {
				msgStr = appSett.programName + " can only be used on a Snap " + appSett.web_version + " survey.";
				return(false);
			}
			return(true);
		}
	   
}
}
