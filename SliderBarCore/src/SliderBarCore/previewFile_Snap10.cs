/*
 * Builds the HTML for a single-question preview of the active slider. The page section is replaced
 * with a centred table holding a select list or a text box, and positioning script is written in
 * at the functions insert point. All generated element ids end in "_1", to match the slider id of
 * 1 that getHTML sets. The rectangle script caches its bounding box in outerRec, and the
 * title-change snippet resets it so the next query measures again.
 */
namespace SliderBarCore
{
	internal class previewFile_Snap10 : previewFile_Frameless
	{
		/// <summary>
		/// getActiveSlider returns global.slider, so slider and global.slider are one object.
		/// Clearing isSet for the original view affects the lines built below, and isSet is put
		/// back before returning.
		/// </summary>
		internal override string getHTML(bool showOriginal)
		{
			sliderItem slider = getActiveSlider();
			
			bool saveIsSet = slider.isSet;
			savePreviewImages(slider);

			if (showOriginal)
			{
				if (saveIsSet)
					global.slider.isSet = false;
			}

			setQuSpecificLines();
			setQuestionLines();

			// The ids built below ('barbox_1', 'buttonbox_1', 'bar_1' and the vName with "_1")
			// assume this id.
			slider.id = 1;	//the position of the slider bar

			surveyFile sFile = new surveyFile();
			if (activeQuestion != null)
			{
				replaceHtmlLine.setReplaceHtmlCall(sFile, activeQuestion, true);
			}
			string fileStr = getQuestionHtml(sFile);
			slider.isSet = saveIsSet;
			return fileStr;
		}

		/// <summary>
		/// hasCode1Img tests the point code at the default value less one. For example, a default
		/// of 3 checks pointCodes[2].pointBitmap. Only when that bitmap exists does the script add
		/// the code label's rectangle to the bounding box.
		/// </summary>
		private void setQuestionLines()
		{
			bool hasCode1Img=false;
			sliderItem slider = getActiveSlider();
			if (slider != null && slider.pointCodes != null )
			{
				int idx = (int) slider.getDefaultValue(activeQuestion) - 1;
				if (idx >= 0 && idx < slider.pointCodes.Count && slider.pointCodes[idx].pointBitmap != null)
				{
					hasCode1Img = true;
				}
			}
			
			webSurveyLine line = null;
			
			for (int i=0; i< lines.Count; i++)
			{
				line = (webSurveyLine) lines[i];
				// Each line in the page HTML section is overwritten with the whole table, not just
				// the first such line.
				if (line.inPageHtmlSection)
				{
					line.lstr = "<table width='100%' height='100%' border='0' cellspacing='0'>";
					line.lstr += "<tr><td height='40'>&nbsp;</td></tr>";
					line.lstr += "<tr><td align='center' valign='top'>";
					line.lstr += "<table border='0' width='10' height='10'><tr><td align='center' valign='middle'>";
					if (slider.isSet)
					{
						if (activeQuestion.isSingleResponse())
						{
							line.lstr += "<select name='" + 
							   activeQuestion.vName + "' id='" + activeQuestion.vName + "_1' tabindex='1'>";
							line.lstr += "<option value=''>--Click Here--</option>";
							// Codes are read with 1-based indexes from 1 to getNumCodes. A null
							// code gives an option with an empty label.
							for (int c=1; c<=activeQuestion.getNumCodes(); c++)
							{
								line.lstr += "<option value='" + c.ToString() + "'>";
								if (activeQuestion.codes[c] != null)
								{
									line.lstr += activeQuestion.codes[c].ToString();
								}
								line.lstr += "</option>";
							}
							line.lstr += "</select>";
						}
						else
						{
							line.lstr += "<input type='text' name='" +
								activeQuestion.vName + "' id='" + activeQuestion.vName +
								"_1'>";
						}
					}
					line.lstr += "</td></tr></table>";
					line.lstr += "</td></tr></table>";
				}

				// A line matching this insert point gets only the script below, even if it was
				// also rewritten above as page HTML.
				if (line.atFunctionsInsertPoint)
				{
					string jsStr=null;
					// findObjX and findObjY add up offsetLeft or offsetTop along the offsetParent
					// chain, falling back to x or y. For example, offsets of 30 and then 70 give a
					// total of 100.
					jsStr += "function findObjY(obj)\r\n";
					jsStr += "{\r\n";
					jsStr += "\tvar curtop = 0;\r\n";
					jsStr += "\tif (obj && obj.offsetParent)\r\n";
					jsStr += "\t{\twhile (obj.offsetParent)\r\n";
					jsStr += "\t\t{\r\n";
					jsStr += "\t\t\tcurtop += obj.offsetTop;\r\n";
					jsStr += "\t\t\tobj = obj.offsetParent;\r\n";
					jsStr += "\t\t}\r\n";
					jsStr += "\t}\r\n";
					jsStr += "\telse if (obj && obj.y)\r\n";
					jsStr += "\t\tcurtop = obj.y;\r\n";
					jsStr += "\treturn curtop;\r\n";
					jsStr += "}\r\n";
					jsStr += "function findObjX(obj)\r\n";
					jsStr += "{\r\n";
					jsStr += "\tvar curtop = 0;\r\n";
					jsStr += "\tif (obj && obj.offsetParent)\r\n";
					jsStr += "\t{\twhile (obj.offsetParent)\r\n";
					jsStr += "\t\t{\r\n";
					jsStr += "\t\t\tcurtop += obj.offsetLeft;\r\n";
					jsStr += "\t\t\tobj = obj.offsetParent;\r\n";
					jsStr += "\t\t}\r\n";
					jsStr += "\t}\r\n";
					jsStr += "\telse if (obj && obj.x)\r\n";
					jsStr += "\t\tcurtop = obj.x;\r\n";
					jsStr += "\treturn curtop;\r\n";
					jsStr += "}\r\n";
					jsStr += "function findObjWidth(obj)\r\n";
					jsStr += "{\r\n";
					jsStr += "\tvar curwidth = 0;\r\n";
					jsStr += "\tif (obj && obj.offsetWidth)\r\n";
					jsStr += "\t\tcurwidth = obj.offsetWidth;\r\n";
					jsStr += "\telse if (obj && obj.width)\r\n";
					jsStr += "\t\tcurwidth = obj.width;\r\n";
					jsStr += "\treturn curwidth;\r\n";
					jsStr += "}\r\n";
					jsStr += "function findObjHeight(obj)\r\n";
					jsStr += "{\r\n";
					jsStr += "\tvar curheight = 0;\r\n";
					jsStr += "\tif (obj && obj.offsetHeight)\r\n";
					jsStr += "\t\tcurheight = obj.offsetHeight;\r\n";
					jsStr += "\telse if (obj && obj.height)\r\n";
					jsStr += "\t\tcurheight = obj.height;\r\n";
					jsStr += "\treturn curheight;\r\n";
					jsStr += "}\r\n";
					jsStr += "var outerRec = null;\r\n";
					jsStr += "var codeLabelBox = null;\r\n";
					jsStr += "function rectangle()\r\n";
					jsStr += "{\r\n";
					jsStr += "\tthis.left = 0;\r\n";
					jsStr += "\tthis.top = 0;\r\n";
					jsStr += "\tthis.width = 0;\r\n";
					jsStr += "\tthis.height = 0;\r\n";
					jsStr += "\tthis.bottom = function(){return this.top + this.height;};\r\n";
					jsStr += "\tthis.right = function(){return this.left + this.width;};\r\n";
					jsStr += "}\r\n";
					// outerRec is worked out only while it is null. For a vertical bar (height
					// greater than width), the bar's top is raised by the button's height. Worked
					// example: bar at left 100, top 50, 200 by 20, and button at 90, 70, 20 by 30,
					// give left 90, top 50, width 300-90=210 and height 100-50=50.
					jsStr += "function checkSetRectangle()\r\n";
					jsStr += "{\r\n";
					jsStr += "\tif (outerRec == null)\r\n";
					jsStr += "\t{\r\n";
					jsStr += "\t\tbarBox = document.getElementById('barbox_1');\r\n";
					jsStr += "       var codeLabelRec = null;\r\n";
					if (hasCode1Img)
					{
						jsStr += "\t\tif (codeLabelBox)\r\n";
						jsStr += "\t\t\tcodeLabelRec = getRectangle(codeLabelBox);\r\n";
					}
					jsStr += "\t\tbuttonBox = document.getElementById('buttonbox_1');\r\n";
					jsStr += "\t\t//These rectangles are the absolute position on the page, determined by DOM position, ...\r\n";
					jsStr += "\t\tvar barRec = getRectangle(barBox);\r\n";
					jsStr += "\t\tvar buttonRec = getRectangle(buttonBox);\r\n";
					jsStr += "       if (barRec.height > barRec.width)\r\n";
					jsStr += "           barRec.top -= buttonRec.height;\r\n";
					jsStr += "       if (C[0] != null && !(C[0].j && C[0].n))\r\n";
					jsStr += "       {//For vertical therms the button does not appear below the bar in the HTML\r\n";
					jsStr += "           buttonRec.top += barRec.height;\r\n";
					jsStr += "       }\r\n";
					jsStr += "\t\touterRec = new rectangle();\r\n";
					jsStr += "       var lowestPoint = 0;\r\n";
					jsStr += "       var rightestPoint = 0;\r\n";
					jsStr += "       if (codeLabelRec != null)\r\n";
					jsStr += "       {\r\n";
					jsStr += "   \t\touterRec.left = getSmallest(barRec.left, buttonRec.left, codeLabelRec.left);\r\n";
					jsStr += "\t    \touterRec.top = getSmallest(barRec.top, buttonRec.top, codeLabelRec.top);\r\n";
					jsStr += "           lowestPoint = getLargest(barRec.bottom(), buttonRec.bottom(), codeLabelRec.bottom());\r\n";
					jsStr += "\t\t    rightestPoint = getLargest(barRec.right(), buttonRec.right(), codeLabelRec.right());\r\n";
					jsStr += "       }\r\n";
					jsStr += "       else\r\n";
					jsStr += "       {\r\n";
					jsStr += "   \t\touterRec.left = getSmallest(barRec.left, buttonRec.left);\r\n";
					jsStr += "\t    \touterRec.top = getSmallest(barRec.top, buttonRec.top);\r\n";
					jsStr += "           lowestPoint = getLargest(barRec.bottom(), buttonRec.bottom());\r\n";
					jsStr += "\t\t    rightestPoint = getLargest(barRec.right(), buttonRec.right());\r\n";
					jsStr += "       }\r\n";
					jsStr += "\t\touterRec.width = rightestPoint - outerRec.left;\r\n";
					jsStr += "\t\touterRec.height = lowestPoint - outerRec.top;\r\n";
					jsStr += "\t}\r\n";
					jsStr += "}\r\n";
					// Null arguments are skipped, so getSmallest(10, null, 4) returns 4. This lets
					// the all-null rectangle from getRectangle(null) drop out of the bounding box.
					jsStr += "function getSmallest()\r\n";
					jsStr += "{\r\n";
					jsStr += "\tvar smallest = null;\r\n";
					jsStr += "\tfor (var i = 0; i < arguments.length; i++)\r\n";
					jsStr += "\t{\r\n";
					jsStr += "\t\tif (arguments[i] != null && (smallest == null || smallest > arguments[i]))\r\n";
					jsStr += "\t\t\tsmallest = arguments[i];\r\n";
					jsStr += "\t}\r\n";
					jsStr += "\treturn smallest;\r\n";
					jsStr += "}\r\n";
					jsStr += "function getLargest()\r\n";
					jsStr += "{\r\n";
					jsStr += "\tvar largest = null;\r\n";
					jsStr += "\tfor (var i = 0; i < arguments.length; i++)\r\n";
					jsStr += "\t{\r\n";
					jsStr += "\t\tif (arguments[i] != null && (largest == null || largest < arguments[i]))\r\n";
					jsStr += "\t\t\tlargest = arguments[i];\r\n";
					jsStr += "\t}\r\n";
					jsStr += "\treturn largest;\r\n";
					jsStr += "}\r\n";
					jsStr += "function getRectangle(ob)\r\n";
					jsStr += "{\r\n";
					jsStr += "   var rec = new rectangle();\r\n";
					jsStr += "   if (ob != null)\r\n";
					jsStr += "   {\r\n";
					jsStr += "   \trec.left = findObjX(ob);\r\n";
					jsStr += "   \trec.top = findObjY(ob);\r\n";
					jsStr += "   \trec.width = findObjWidth(ob);\r\n";
					jsStr += "   \trec.height = findObjHeight(ob);\r\n";
					jsStr += "   }\r\n";
					jsStr += "   else\r\n";
					jsStr += "   {\r\n";
					jsStr += "       rec.left = rec.top = rec.width = rec.height = null;\r\n";
					jsStr += "   }\r\n";
					jsStr += "\treturn rec;\r\n";
					jsStr += "}\r\n";
					jsStr += "\r\n";
					jsStr += "function getContainerLeft()\r\n";
					jsStr += "{\r\n";
					jsStr += "\tcheckSetRectangle();\r\n";
					jsStr += "\treturn outerRec.left;\r\n";
					jsStr += "}\r\n";
					jsStr += "function getContainerTop()\r\n";
					jsStr += "{\r\n";
					jsStr += "\tcheckSetRectangle();\r\n";
					jsStr += "\treturn outerRec.top;\r\n";
					jsStr += "}\r\n";
					jsStr += "function getContainerWidth()\r\n";
					jsStr += "{\r\n";
					jsStr += "\tcheckSetRectangle();\r\n";
					jsStr += "\treturn outerRec.width;\r\n";
					jsStr += "}\r\n";
					jsStr += "function getContainerHeight()\r\n";
					jsStr += "{\r\n";
					jsStr += "\tcheckSetRectangle();\r\n";
					jsStr += "\treturn outerRec.height;\r\n";
					jsStr += "}\r\n";
					jsStr += "\r\n";
					line.lstr = jsStr;
				}
				else if (line.atPreviewTitleChangedPoint)
				{
					// Resetting outerRec forces the box to be measured again, and the title
					// alternates between 'loaded' and 'loaded2' so it changes on every run. The
					// button image is left out for therm-style sliders.
					string jsStr2 = null;
					jsStr2 = "codeLabelBox = document.getElementById('codelabel_1');\r\n";
					jsStr2 += "if (codeLabelBox != null && C != null && C[0] != null && C[0].bb != null && C[0].bb.length != null && C[0].bb.length > 0)\r\n";
					jsStr2 += "{\r\n";
					jsStr2 += "}\r\n";
					jsStr2 += "fixPng('bar_1');\r\n";
					if (! slider.isThermStyle)
					{
						jsStr2 += "fixPng('button_1');\r\n";
					}
					jsStr2 += "fixPng('" + styleCode.NR_IMAGEID_PREFIX + "1');\r\n";
					jsStr2 += "outerRec = null;\r\n";
					jsStr2 += "document.title = (document.title == 'loaded') ? 'loaded2' : 'loaded';\r\n";
					line.lstr = jsStr2;
				}
			}
		}

		internal override sliderItem getActiveSlider()
		{
			return global.slider;
		}

		/// <summary>
		/// Does nothing unless the global slider is set. In that case the first global-doc line is
		/// emptied, the second gets getGlobalDocLine, and the iniSliders line is built for the
		/// active question.
		/// </summary>
		internal override void setQuSpecificLines()
		{
			if (global.slider.isSet)
			{
				iniSlidersLine_globalDoc.lstr  = null;
				iniSlidersLine_globalDoc2.lstr = getGlobalDocLine();
				iniSlidersLine.lstr = global.slider.getIniSlidersText(activeQuestion, true);
			}
		}
	}
}
