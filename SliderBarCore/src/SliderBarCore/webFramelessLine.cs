/*
 * Reads a frameless web survey page one line at a time. Each line object links to the line before
 * it through lastLine, so the section flags, the current question, the grid row and the tag
 * counters carry forward down the chain. setProperties runs once per line: it works out which
 * sections the line is in, collects select-option code labels and their formatting, and inside the
 * variable-init block copies the arguments of a "new snapVariable(" call into the line's question
 * by position. setQuestion links HTML lines to questions from the survey's question list through
 * their table, row and input tags. The replace-call methods build the JavaScript statement that
 * swaps a question's markup for slider HTML.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace SliderBarCore {
	/// <summary>
	/// Summary description for webFramelessLine.
	/// </summary>
	internal class webFramelessLine : webSurveyLine {
		/// <summary>
		/// Positions of the arguments in a "new snapVariable(...)" call, as read by setVarProps
		/// from the parameter list returned by sUtils.getJSfCallParams.
		/// </summary>
		internal const int FIELD_INDEX_VNAME = 0;
		internal const int FIELD_INDEX_QNAME = 1;
		internal const int FIELD_INDEX_GRID_FIRST_VNAME = 2;
		internal const int FIELD_INDEX_INPUT_TYPE = 3;
		internal const int FIELD_INDEX_RESPONSE_TYPE = 4;
		internal const int FIELD_INDEX_NUM_CODES = 5;
		internal const int FIELD_INDEX_PAGENUM = 6;
		internal const int FIELD_INDEX_ASKED_CALC = 7;
		internal const int FIELD_INDEX_VALIDATION = 8;
		internal const int FIELD_INDEX_FORCE_REPLY = 9;
		internal const int FIELD_INDEX_EXCLUSIVE = 10;
		internal const int FIELD_INDEX_CODE_LABELS = 11;
		internal const int	FIELD_INDEX_DEPENDENTS = 12;
		internal const int	FIELD_INDEX_CODE_ROTATION = 13;
		internal const int	FIELD_INDEX_CODE_MASK = 14;
		internal const int	FIELD_INDEX_GRID_ROTATION = 15;
		internal const int	FIELD_INDEX_AUTO_ANSWER = 16;
		internal bool isAtReplaceCallPoint;
		internal webFramelessLine() {
		}
		
		/// <summary>
		/// Gives the first line a fresh, empty predecessor, so code that reads lastLine finds an
		/// object instead of null.
		/// </summary>
		internal webFramelessLine(string lstr) : base(lstr) {
			lastLine = new webFramelessLine();
			this.lstr = lstr;
		}
		
		/// <summary>
		/// Chains this line to the one before it, so the flags and the question can be inherited
		/// from it.
		/// </summary>
		internal webFramelessLine(webSurveyLine lastLine, string lstr) : base(lastLine, lstr) {
			this.lastLine = lastLine;
		}
		
		/// <summary>
		/// The flag turns on at a line containing both "&lt;form" and "SnapForm", and every later
		/// line then copies it from its predecessor. Nothing in this class turns it off again.
		/// </summary>
		internal override void setInPageHtmlSection() {
			if (sUtils.instrAll(lstr, "<form", "SnapForm")) {
				this.inPageHtmlSection = true;
				return;
			}
			if (this.lastLine != null) {
				this.inPageHtmlSection = lastLine.inPageHtmlSection;
			}
		}

		/// <summary>
		/// nameStr gets the text sUtils.getMidStrOrdered finds between searchStr and the closing
		/// "']". valueStr gets the text after "=". If searchStr is absent, both refs keep their
		/// incoming values.
		/// </summary>
		internal void getAssocArrayAssignment(string searchStr, ref string nameStr, ref string valueStr) {
			if (sUtils.instrAny(lstr, false, searchStr)) {
				 nameStr = sUtils.getMidStrOrdered(lstr, 0, searchStr, "']", false, false, false);
				 valueStr = sUtils.getRightStr(lstr, "=");
			}
		}

		/// <summary>
		/// Only the first select with a given name is stored, so a repeated name keeps its earlier
		/// labels. The font, bold and italic settings come from the previous line and are
		/// overwritten on every select line, so the last select decides them. Double quotes in the
		/// font tag become single quotes because setReplaceHtmlCall places this tag inside a
		/// double-quoted JavaScript string argument.
		/// </summary>
		internal void getCodeLabels(surveyFile survFile) {
			if (inPageHtmlSection && sUtils.instrAll(lstr, "<select", "</select>")) {
				string selTag = sUtils.getHtmlTag(lstr, 0, "<select", ">");
				string selName = sUtils.getTagPropertyValue(selTag, "name");
				if (selName != null && !survFile.codeLabels.ContainsKey(selName)) {
					  SortedList tempLabelsList = sUtils.getSelectOptionLabels(lstr);
					  survFile.codeLabels.Add(selName, tempLabelsList);
				}
				if (this.lastLine != null && this.lastLine.lstr != null) {
				  survFile.codeLabelsFontTag = sUtils.getHtmlTag(lastLine.lstr, 0, "<font", ">");
					
				  if (survFile.codeLabelsFontTag != null) {
							survFile.codeLabelsFontTag = survFile.codeLabelsFontTag.Replace("\"","'");
				  }
				  survFile.codeLabelsBold = sUtils.instrAny(lastLine.lstr,false, "<B>");
				  survFile.codeLabelsItalic = sUtils.instrAny(lastLine.lstr,false, "<I>");
				}
			}
		}

		/// <summary>
		/// Copies the body's bgcolor and background values into one attribute string with single
		/// quotes. Each stylesheet link line has its href prefixed with the survey file's directory
		/// from getDirOnly and is appended to cssLinks, so several links accumulate. Replace
		/// changes every occurrence of the href text inside the tag.
		/// </summary>
		internal override void setBodyProps(surveyFile file) {
			if (sUtils.instrAll(lstr, "<body")) {
				string bodyTagStr = sUtils.getHtmlTag(lstr, 0, "<body", ">");
				if (bodyTagStr != null && bodyTagStr != string.Empty) {
					string bodyProps = "bgcolor='" + sUtils.getTagPropertyValue(bodyTagStr, "bgcolor") + "'";
					bodyProps += " background='" + sUtils.getTagPropertyValue(bodyTagStr, "background") + "'";
					file.bodyProps = bodyProps;
				}
			}
			if (sUtils.instrAll(lstr, "<link", ".css")) {
				string linkTagString = sUtils.getHtmlTag(lstr, 0, "<link", ">");
				string hrefVal = sUtils.getTagPropertyValue(linkTagString, "href");
				string toReplace;
				if (hrefVal != null) {
						toReplace = file.getDirOnly(file.filePath, false, true) + hrefVal;
						linkTagString = linkTagString.Replace(hrefVal, toReplace);
				}
				file.cssLinks += linkTagString;
			}
		}
		/// <summary>
		/// Builds the same statement as setReplaceHtmlCall, but without the font, bold or italic
		/// wrapping and without checking slider.isSet. qu.slider must therefore already exist.
		/// </summary>
		internal static string getReplaceHtmlCall(surveyFile file, snapVariable qu, bool absolutePaths) {
			string jsCallArgsStr = qu.slider.getSliderHtml(qu, global.relativeImgSubPath, absolutePaths, null);
			string reStr;
			if (qu.isSingleResponse()) {
				jsCallArgsStr = jsCallArgsStr + "<input type='hidden' name='" + qu.vName + "' id='" + qu.vName + "_1'>";
			}
			reStr = "\t" + global.jsNames.replaceHtmlWithSliderName + "(\"" + qu.vName + "_1\", \"" + jsCallArgsStr + "\");";
			return reStr;
		}
		/// <summary>
		/// The formatting is layered in order: bold first, then italic around it, then the font tag
		/// prepended outermost. For example, markup S with both flags set becomes &lt;font
		/// ...&gt;&lt;i&gt;&lt;b&gt;S&lt;/b&gt;&lt;/i&gt;. When there is no set slider, the line
		/// text is blanked and false is returned.
		/// </summary>
		internal bool setReplaceHtmlCall(surveyFile file, snapVariable qu, bool absolutePaths) {
			if (qu.slider != null && qu.slider.isSet) {
				string jsCallArgsStr = qu.slider.getSliderHtml(qu, global.relativeImgSubPath, absolutePaths, null);
				if (file.codeLabelsBold) {
				  jsCallArgsStr = "<b>"+jsCallArgsStr+"</b>";
				}
				if (file.codeLabelsItalic) {
				  jsCallArgsStr = "<i>"+jsCallArgsStr+"</i>";
				}
				if (file.codeLabelsFontTag != null) {
				  jsCallArgsStr = file.codeLabelsFontTag+jsCallArgsStr;
				}
				string reStr;
				// The hidden input's id, vName_1, equals the first argument of the generated call.
				// It is appended after the formatting, so it is never wrapped.
				if (qu.isSingleResponse()) {
					jsCallArgsStr = jsCallArgsStr + "<input type='hidden' name='" + qu.vName + "' id='" + qu.vName + "_1'>";
				}
				reStr = "\t" + global.jsNames.replaceHtmlWithSliderName + "(\"" + qu.vName + "_1\", \"" + jsCallArgsStr + "\");";
				this.lstr = reStr;
				return true;
			}
			this.lstr = "";
			return false;
		}

		/// <summary>
		/// The order matters. getCodeLabels reads inPageHtmlSection, and both the validation flag
		/// and setVarProps read inVarInitSection, so the two section setters must run first.
		/// </summary>
		internal override void setProperties(surveyFile survFile) {
			if (isAdded) {
				lineIndex--;
			}

			setInPageHtmlSection();
			setInVarInitBlock();
			this.isInValidationSection = this.inVarInitSection;
			getCodeLabels(survFile);

			if (inVarInitSection) {
				setVarProps(survFile);
			}
			base.setProperties(survFile);
		}

		/// <summary>
		/// Frameless pages offer no reset-page insert point.
		/// </summary>
		internal override bool isAtResetPageInsertPoint() {
			return false;
		}

		internal override bool isAtResetSurveyInsertPoint() {
			return false;
		}

		/// <summary>
		/// Marks a line as the functions insert point only when it contains both "function" and
		/// "linkbutton". Otherwise the flag is cleared.
		/// </summary>
		internal void setAtFunctionsInsertPoint() {
			this.atFunctionsInsertPoint = false;
			if (lstr != null && sUtils.instrAll(lstr, "function", "linkbutton")) {
				this.atFunctionsInsertPoint = true;
			}
		}

		internal override void setInsertPoints() {
			setAtFunctionsInsertPoint();
			setAtEventHandlersInsertPoint();
			setAtProgramTagInsertPoint();
		}

		/// <summary>
		/// The event handler insert point must be a line inside the variable-init block that calls
		/// snapnextpage(.
		/// </summary>
		internal void setAtEventHandlersInsertPoint() {
			if (inVarInitSection && lstr != null && sUtils.instrAny(lstr, false, "snapnextpage(")) {
				this.atEventHandlersInsertPoint = true;
				return;
			}
			this.atEventHandlersInsertPoint = false;
		}


		/// <summary>
		/// The start and end markers come from application settings. If a line holds both, the
		/// start marker wins. The start line counts as inside the block and the end line as
		/// outside. Other lines inherit from their predecessor, or default to false.
		/// </summary>
		internal void setInVarInitBlock() {
			if (lstr != null && lstr.IndexOf(global.appSett.frameless_snapInit_start) >= 0) {
				inVarInitSection = true;
				return;
			} 
			if (lstr != null && lstr.IndexOf(global.appSett.frameless_snapInit_end) >= 0) {
				inVarInitSection  = false;
				return;
			} 
			
			if (lastLine != null) {
				inVarInitSection = lastLine.inVarInitSection;
				return;
			}
			inVarInitSection = false;
		}
		
		/// <summary>
		/// Collects RangeCheck calls only from lines outside both the init block and the page HTML.
		/// Otherwise it returns null, which callers must allow for.
		/// </summary>
		internal override ArrayList getMinMaxCalls() {
			if (!inVarInitSection && !inPageHtmlSection) {
				return sUtils.getFunctionCalls(lstr, "RangeCheck");
			}
			return null;
		}
		
		internal override void getFileType(ref webSurveyFile.fileType_enum fType, string filePath) {
		}

		/// <summary>
		/// Example: the argument  "Q1"  is trimmed and loses its quotes, giving Q1. The literal
		/// text null becomes a real null, and so does a null argument.
		/// </summary>
		internal void setStringProp(string fieldData, ref string stringProp) {
			
			if (fieldData != null) {
				fieldData = sUtils.removeWrappingQuotes(fieldData.Trim());
			}

			if (fieldData == "null") {
				fieldData = null;
			}
			stringProp = fieldData;
		}

		/// <summary>
		/// Acts only inside the page HTML and keeps such lines out of the question list. A table id
		/// has "_GRID" removed before the lookup, and ids containing "_SPACER" are skipped. A
		/// question already on the line is kept when the lookup finds nothing.
		/// </summary>
		internal void setQuestion(surveyFile file) {
			if (inPageHtmlSection) {
				dontUseInQuList = true;
				if (sUtils.instrAll(lstr, "<table", "id")) {
					string tableTagStr = sUtils.getHtmlTag(lstr, 0, "<table", ">");
					string tableIdVar = sUtils.getTagPropertyValue(tableTagStr, "id");
					this.tableTagCount++;
					if (tableIdVar != null && tableIdVar.IndexOf("_SPACER") < 0) {
						tableIdVar = tableIdVar.Replace("_GRID", null);
						snapVariable quFromList = file.qList.getQuestion2(tableIdVar);
						if (quFromList != null) {
							qu = quFromList;
						}
					}
				} else if (sUtils.instrAny(lstr, false, "</table>")) {
					if (lastLine != null && lastLine.qu != null) {
					  qu = lastLine.qu;
					}
				} else if (lastLine != null && lastLine.qu != null && lastLine.qu != null && lastLine.qu.name != null && lastLine.inPageHtmlSection && this.lastLine.tableTagCount > 0) {
					qu = lastLine.qu;
					this.tableTagCount = lastLine.tableTagCount;
				}
 
				// Row tracking works the same way: a tr id becomes the grid row variable name, a
				// closing tr keeps the previous one, and other lines inherit it.
				if (sUtils.instrAll(lstr, "<tr", "id")) {
					string trTagStr = sUtils.getHtmlTag(lstr, 0, "<tr", ">");
					if (trTagStr != null) {
						string trIdVar = sUtils.getTagPropertyValue(trTagStr, "id");
						this.trTagCount++;
						if (trIdVar != null) {
							gridRowVname = trIdVar;
						}
					}
				} else if (sUtils.instrAny(lstr, false, "</tr>")) {
					if (lastLine != null && lastLine.gridRowVname != null) {
						gridRowVname = lastLine.gridRowVname;
					}
				} else if (lastLine != null && lastLine.qu != null && lastLine.qu != null && lastLine.qu.name != null && lastLine.inPageHtmlSection) {
						gridRowVname = lastLine.gridRowVname;
						this.trTagCount = lastLine.trTagCount;
				}

				// A text input whose name differs from the current question's vName belongs to
				// another variable, such as a grid row item. Its tag is stored on that question if
				// the list knows it, and on the current question otherwise.
				if (qu != null && sUtils.instrAll(lstr, "<input", "type", "text")) {
					string imgTagStr = sUtils.getHtmlTag(lstr, 0, "<input", ">");
					if (imgTagStr != null) {
						imgTagStr = imgTagStr.Replace("\"", "'");
					}
					string vName = sUtils.getTagPropertyValue(imgTagStr, "name");
					if (vName != qu.vName) {
						snapVariable mvQu = file.qList.getQuestion2(vName);
						if (mvQu != null) {
							mvQu.inputTagHtml = imgTagStr;
						}
					} else {
						qu.inputTagHtml = imgTagStr;
					}
				}
			}
		}
			/// <summary>
			/// This method only delegates to setQuestion.
			/// </summary>
			internal override void setDispersedProps(surveyFile file) {
				setQuestion(file);
			}
		/// <summary>
		/// Each argument is read only if its index is below the argument count, so a shorter call
		/// leaves later properties unchanged. The rotation and mask flags are set by any argument
		/// that is not empty and not null, and they are never cleared. The auto-answer flag is set
		/// by any value other than -1.
		/// </summary>
		internal void setVarProps(surveyFile file) {
			if (lstr != null) {
				if (sUtils.instrAny(lstr, false, "new snapVariable(")) {
					StringCollection paramList = sUtils.getJSfCallParams(lstr);
					if (FIELD_INDEX_VNAME < paramList.Count) {
						setStringProp(paramList[FIELD_INDEX_VNAME], ref qu.vName);
					}
					if (FIELD_INDEX_QNAME < paramList.Count) {
						setStringProp(paramList[FIELD_INDEX_QNAME], ref qu.name);
					}
					if (FIELD_INDEX_GRID_FIRST_VNAME < paramList.Count) {
						setStringProp(paramList[FIELD_INDEX_GRID_FIRST_VNAME], ref qu.gridLabel);
					}
					if (FIELD_INDEX_INPUT_TYPE < paramList.Count) {
						qu.setInputType(paramList[FIELD_INDEX_INPUT_TYPE]);
					}
					if (FIELD_INDEX_RESPONSE_TYPE < paramList.Count) {
						qu.setResponseType(paramList[FIELD_INDEX_RESPONSE_TYPE]);
					}
					if (FIELD_INDEX_ASKED_CALC < paramList.Count) {
						setStringProp(paramList[FIELD_INDEX_ASKED_CALC], ref qu.routingStr);
					}
					if (FIELD_INDEX_DEPENDENTS < paramList.Count) {
						setStringProp(paramList[FIELD_INDEX_DEPENDENTS], ref qu.dependentsStr);
					}
					if (FIELD_INDEX_VALIDATION < paramList.Count) {
						setStringProp(paramList[FIELD_INDEX_VALIDATION], ref qu.validationStr);
					}
					if (FIELD_INDEX_PAGENUM < paramList.Count) {
						qu.setPageNumber(paramList[FIELD_INDEX_PAGENUM]);
					}
					if (FIELD_INDEX_CODE_ROTATION < paramList.Count && paramList[FIELD_INDEX_CODE_ROTATION] != null && paramList[FIELD_INDEX_CODE_ROTATION].Trim() != string.Empty && paramList[FIELD_INDEX_CODE_ROTATION].Trim() != "null")
					{
					  qu.usesCodeRotation = true;
					}
					if (FIELD_INDEX_CODE_MASK < paramList.Count && paramList[FIELD_INDEX_CODE_MASK] != null && paramList[FIELD_INDEX_CODE_MASK].Trim() != string.Empty && paramList[FIELD_INDEX_CODE_MASK].Trim() != "null") {
						qu.usesMask = true;
					}
					// Convert.ToBoolean accepts only true or false text, ignoring case. Any other
					// text throws, the exception is ignored, and mustAnswer keeps its earlier
					// value.
					if (FIELD_INDEX_FORCE_REPLY < paramList.Count) {
						try {
							qu.mustAnswer = Convert.ToBoolean(paramList[FIELD_INDEX_FORCE_REPLY]);
						} catch (Exception) {
						}
					}
					if (FIELD_INDEX_GRID_ROTATION < paramList.Count) {
						try {
							// The grid rotation argument can set the code rotation flag but never
							// clears it.
							qu.usesCodeRotation = qu.usesCodeRotation || Convert.ToBoolean(paramList[FIELD_INDEX_GRID_ROTATION]);
						} catch (Exception) {
						}
					}
					if (FIELD_INDEX_EXCLUSIVE < paramList.Count) {
						setStringProp(paramList[FIELD_INDEX_EXCLUSIVE], ref qu.exclusiveStr);
					} 
					if (FIELD_INDEX_AUTO_ANSWER < paramList.Count && paramList[FIELD_INDEX_AUTO_ANSWER] != null && paramList[FIELD_INDEX_AUTO_ANSWER].Trim() != string.Empty && (paramList[FIELD_INDEX_AUTO_ANSWER].Trim() != "-1") ) {
						qu.autoAnswer = true;
					}
				} else if (sUtils.instrAll(lstr, "snapVarMask")) {
					// Walks back through lastLine to the nearest line whose question has this
					// vName and marks it as using a mask. The walk stops at the first match or at
					// the start of the chain.
					string name = sUtils.getMidStrOrdered(lstr, 0, "snapVarMask(\"", "\"", false, false, true);
					if (name != null) {
						webSurveyLine earlierLine = lastLine;
						bool done = false; 
						while (earlierLine != null && !done) {
							if (earlierLine.qu != null && earlierLine.qu.vName == name) {
								earlierLine.qu.usesMask = true;
								done = true;
							} else if (earlierLine.lastLine != null){
								earlierLine = earlierLine.lastLine;
							} else {
								done = true;
							}
						}
					}
				} else if (sUtils.instrAll(lstr, "snapVarRotation(")) {
					// Same backward search as for snapVarMask, but it sets the code rotation flag
					// instead.
					string name = sUtils.getMidStrOrdered(lstr, 0,"snapVarRotation(\"", "\"", false, false, true);
					if (name != null) {
						webSurveyLine earlierLine = lastLine;
						bool done = false; 
						while (earlierLine != null && !done) {
							if (earlierLine.qu != null && earlierLine.qu.vName == name) {
								earlierLine.qu.usesCodeRotation = true;
								done = true;
							} else if (earlierLine.lastLine != null){
								earlierLine = earlierLine.lastLine;
							} else {
								done = true;
							}
						}
					}
				} else if (lstr != null && lstr.IndexOf("addSurveyPlus") >= 0 && sUtils.instrAny(lstr, false, "totalise", "rc_textBox", "rc_select")) {
						string[] names = sUtils.getAddSurveyPlusVnames(lstr);
						file.sPlusVnames.AddRange(names);
				}
			}
		}
	}
}
