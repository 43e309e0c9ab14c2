/*
 * Loads a survey file whose text may be stored byte-encoded, rebuilds its line list with the
 * slider-bar code inserted or removed, and writes it back out through the same encoding. Reading
 * runs through setDetails: raw bytes are split into strCollLines, setLineList turns them into
 * msfSurveyLine objects, and the question list is then built from those lines. Insertion copies
 * lines into newLines with the generated tags and script placed before the marked insert points,
 * then swaps newLines in as lines. Every entry in lines is cast to msfSurveyLine, so the list must
 * hold only that type.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;

namespace SliderBarCore
{
	internal class msfSurveyFile : surveyFile
	{
		internal bool isEncoded;
		/// <summary>
		/// Set to the collection last passed to checkAddImageListLine, which is stored by reference
		/// and not copied; it starts out empty.
		/// </summary>
		internal StringCollection sbarImages = new StringCollection();

		/// <summary>
		/// The path is stored only; nothing is read until setDetails runs.
		/// </summary>
		internal msfSurveyFile(string filePath)
		{
			this.filePath = filePath;
		}
		internal msfSurveyFile()
		{}
		
		internal override void setFileDetails()
		{
			base.setFileDetails();
		}
		internal override void setInsertPoints()
		{
			for (int i=0; i<lines.Count; i++)
			{
				msfSurveyLine line = (msfSurveyLine) lines[i];
				line.setAtFunctionsInsertPoint();
				line.setAtProgramTagInsertPoint();
			}
		}
		/// <summary>
		/// Lines added with isJScomment true are wrapped as C="..." with no quote escaping; with
		/// false, an added line is kept exactly as given. addProgramTag relies on this second case
		/// to write its three lines unwrapped.
		/// </summary>
		internal void addNewLine(string lstr, bool isAdded, bool isModified, bool isJScomment)
		{
			msfSurveyLine line = new msfSurveyLine(lstr);
			line.isAdded = isAdded;
			line.isModified = isModified;
			
			if (line.isAdded)
			{
				if (isJScomment)
				{
					line.lstr = "C=\"" + line.lstr + "\"";
				}
			}
			newLines.Add(line);
		}

		/// <summary>
		/// Added lines have their quotes escaped and are then wrapped as J="...". Lines that are
		/// not added keep their text unchanged.
		/// </summary>
		internal override void addNewLine(string lstr, bool isAdded, bool isModified)
		{
			msfSurveyLine line = new msfSurveyLine(lstr);
			line.isAdded = isAdded;
			line.isModified = isModified;
			
			if (line.isAdded)
			{
				line.lstr = sUtils.escapeQuotes(line.lstr);
				line.lstr = "J=\"" + line.lstr + "\"";
			}
			newLines.Add(line);
		}

		/// <summary>
		/// The same line object is appended after its flags are set, so the flags change on the
		/// caller's object as well.
		/// </summary>
		internal override void addNewLine(surveyLine line, bool isAdded, bool isModified)
		{
			line.isAdded = isAdded;
			line.isModified = isModified;
			if (line is msfSurveyLine)
				newLines.Add((msfSurveyLine) line);
			else
				newLines.Add(line);
		}
		
		internal override void addProgramTag()
		{
			addNewLine(global.appSett.insertStartTag, true, false, false);
			addNewLine(global.appSett.programName + " added on " + DateTime.Now, true, false, false);
			addNewLine(global.appSett.insertEndTag, true, false, false);
		}

		/// <summary>
		/// Writes the script block in this order: start tag, the iniSliders and preload-images
		/// functions built by the question list, every script line that is not HTML-only and is
		/// printable for this format, then the iniSliders call, the event handlers, and the end
		/// tag. The start and end tags take the C= form; the script lines take the J= form.
		/// </summary>
		internal virtual void addJsFunctions()
		{
			jsFile jFile = global.jFile;
			addNewLine(global.appSett.insertStartTag, true, false, true);
			questionList qList = global.survFile.qList;
			qList.getIniSlidersFunction(this);
			qList.getPreloadImagesFunction(this, false);
			for (int i=0; i<jFile.lines.Count; i++)
			{
				jsLine line = (jsLine) jFile.lines[i];
				if ((! line.isHtmOnly) && line.isPrintableMsf())
				{
					addNewLine(line.lstr, true, false);
				}
			}
			insertIniSlidersCall();
			addEventHandlers();
			addNewLine(global.appSett.insertEndTag, true, false, true);
		}
		
		internal override void checkDeleteZipImages()
		{
		}

		/// <summary>
		/// For example, {"a.png","b.png"} gives start tag + "a.png|b.png|" + end tag, so a trailing
		/// "|" always comes before the end tag.
		/// </summary>
		internal override void checkAddImageListLine(StringCollection coll)
		{
			sbarImages = coll;
			string str = global.appSett.sol_image_list_start_tag;
			foreach (string scriptImageName in coll)
			{
				str += scriptImageName + "|";
			}
			str += global.appSett.sol_image_list_end_tag;
			addNewLine(str, true, false);
		}
		
		/// <summary>
		/// Remove any lines that include the inserted code.
		/// </summary>
		/// <returns>true, if there is any sliderBar added code</returns>
		internal override bool removeFunctionFromLines()
		{
			bool funcFound=false;
			
			if (lines.Count > 0)
			{
				for (int i=0; i<lines.Count; i++)
				{
					msfSurveyLine line = (msfSurveyLine) lines[i];
					if (line.isModified)
					{
						line.removeInsertedCode();
						funcFound = true;
					}
					else if (line.isAdded)
					{
						lines.Remove(line);
						funcFound = true;
						i--;
					}
				}
			}
			return funcFound;
		}
		
		internal override void insertIniSlidersCall()
		{
			base.insertIniSlidersCall();
		}

		internal override void addEventHandlers()
		{
			base.addEventHandlers();
		}
		
		/// <summary>
		/// Null entries are left out of the rebuilt list. A program-tag or functions insert point
		/// gets its generated block placed before the line itself. A line whose question has a set
		/// slider gets slider HTML and is flagged as modified. Returns false, changing nothing,
		/// when there are no lines.
		/// </summary>
		internal override bool addFunctionToLines()
		{
			if (lines.Count > 0)
			{
				for (int i=0; i<lines.Count; i++)
				{
					if (lines[i] != null)
					{
						msfSurveyLine line = (msfSurveyLine) lines[i];
						if (line.atProgramTagInsertPoint)
						{
							addProgramTag();
							addNewLine(line, false, false);
						}
						else if (line.atFunctionsInsertPoint)
						{
							addJsFunctions();
							addNewLine(line, false, false);
						}
						else if (line.qu.slider.isSet)
						{
							line.addSliderHtml(imgSubPath, false, scopeStr);
							addNewLine(line, false, true);
						}
						else 
						{
							addNewLine(line, false, false);
						}
					}
				}
				lines = newLines;
				// newLines must be emptied here; otherwise the next rebuild would append onto the
				// list that is now lines.
				newLines = new System.Collections.ArrayList();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Each line is built from the line before it, starting from a blank one, and each piece is
		/// trimmed. The file-level values passed by ref (image path, version, slider and label
		/// flags) are updated line by line as the loop goes.
		/// </summary>
		internal override void setLineList()
		{
			msfSurveyLine line = new msfSurveyLine();
			lines.Clear();
			for (int i=0; i<strCollLines.Count; i++)
			{
				line = new msfSurveyLine(line, strCollLines[i].Trim());
				line.setProperties(this);
				line.qu.setDetails(line);
				line.getImageSubPath(ref imgSubPath);
				line.getSnapVersion(ref snapVersion);
				line.getUsesSliderBar(ref usesSliderBar);
				line.setIsSurveyPlusLabel(ref usesSurveyPlus);
				line.setBodyProps(this);
				line.setSbarImages(this);
				// The check against 0 keeps the index of the first line found in the page HTML
				// section.
				if (line.inPageHtmlSection && quHtmlLineNum == 0)
					quHtmlLineNum = line.lineIndex;
				add(line);
			}
			// Any version read from the lines above zero marks this as a Snap file.
			if (snapVersion > 0)
				isSnapFile = true;
			base.setFileDetails();
		}

		internal void setUsesCodeRotation(msfSurveyLine line)
		{
			if (line.inRotationBlock)
			{
				snapVariable qu = qList.getQuestion2(line.rotationVname);
				if (qu != null)
				{
					qu.usesCodeRotation = true;
				}
			}
		}

		internal override void setDispersedQuestionProperties()
		{
			base.setDispersedQuestionProperties();
			for (int i=0; i<lines.Count; i++)
			{
				msfSurveyLine msLine = (msfSurveyLine) lines[i];
				setUsesCodeRotation(msLine);
			}
		}

		/// <summary>
		/// Works like encode, but on the given array in place. The pad starts 0, 1, 1, 2, 3, 5, 8
		/// and wraps mod 256, so the first byte is never changed. Running it a second time with the
		/// same pad gives back the input.
		/// </summary>
		internal byte[] encode2(byte[] fBytes)
		{
			byte seed1=0;
			byte seed2=1;
			byte tmpByte=0;
			for (int i=0; i<fBytes.Length; i++)
			{
				byte bt = fBytes[i];
				fBytes[i] = (byte) (bt ^ seed1);
				tmpByte = (byte) ((seed1+seed2) & 0xFF);
				seed1 = seed2;
				seed2 = tmpByte;
			}
			return fBytes;
		}
		
		/// <summary>
		/// Turns the text into bytes with the platform default encoding and XORs each byte with the
		/// same wrapping Fibonacci pad as encode2.
		/// </summary>
		internal byte[] encode(string fContents)
		{
			byte seed1=0;
			byte seed2=1;
			byte tmpByte=0;
			
			System.Text.Encoding def = System.Text.Encoding.Default;
			byte[] fBytes = def.GetBytes(fContents);
			for (int i=0; i<fBytes.Length; i++)
			{
				byte bt = fBytes[i];
				fBytes[i] = (byte) (bt ^ seed1);
				tmpByte = (byte) ((seed1+seed2) & 0xFF);
				seed1 = seed2;
				seed2 = tmpByte;
			}
			return fBytes;
		}
		
		internal override bool writeFile(string fPath)
		{
			byte[] fBytes = getBinaryFileContents();
			return writeBinaryFile(fPath, fBytes);
		}

		internal byte[] getBinaryFileContents()
		{
			// Starting from null, an empty line list gives a null string here.
			string fContents = null;
			
			for (int i=0; i<lines.Count; i++)
			{
				msfSurveyLine line = (msfSurveyLine) lines[i];
				// Lines are joined as setBinaryFileLines split them, so the file's end is kept.
				fContents += (i > 0 ? "\r\n" : null) + line.lstr;
			}
			
			byte[] fBytes = null;
			if (isEncodedMsf)
				fBytes = encode(fContents);
			else
			{
				fBytes = System.Text.Encoding.Default.GetBytes(fContents);
			}
			return fBytes;
		}

		/// <summary>
		/// The text is split on "\r" alone. Any line feed left at the start of a piece is removed
		/// by the Trim in setLineList. Returns false on null or empty content, which setDetails
		/// reports as an empty file.
		/// </summary>
		internal bool setBinaryFileLines()
		{
			string fContents = readBinaryFile(filePath);
			if (fContents != null && fContents != String.Empty)
			{
				string[] strLines = sUtils.split(fContents, "\r");
				strCollLines = new StringCollection();
				strCollLines.AddRange(strLines);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Steps must run in this order: check read access, read and split the file, build lines,
		/// check the file details, build questions, set the dispersed properties, and drop invalid
		/// questions. When usesSliderBar is true, isValid is skipped, so the file passes however
		/// its questions stand.
		/// </summary>
		internal override bool setDetails(ref string msgStr, ref bool disableUi)
		{
			FileAccess accessType = FileAccess.Read;
			if (verifyFile(accessType, ref msgStr))
			{
				if (setBinaryFileLines())
				{
					setLineList();
					if (checkFileDetails(ref msgStr, ref disableUi))
					{
						qList.createQuestionList(lines); 
						setDispersedQuestionProperties();
						qList.removeInvalidQus();
						if (usesSliderBar || qList.isValid(ref msgStr))
						{
							return true;
						}
					}
				}
				else
				{
					msgStr = "File is empty.";
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Fails, with a message naming the program, whenever the version read from the lines
		/// differs from msf_version.
		/// </summary>
		internal override bool checkSnapVersion(ref string msgStr)
		{
			appSettings appSetts = global.appSett;
			if (snapVersion != appSetts.msf_version)
			{
				msgStr = appSetts.programName + " can only be used on a Snap " + appSetts.web_version + " survey.";
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Search the list of lines and return the line object that sets the question.
		/// </summary>
		/// <param name="questionName"></param>
		/// <returns>The last line object whose question has the given name</returns>
		internal msfSurveyLine getLine(string questionName)
		{
			// Returns null when no line's question has the name.
			msfSurveyLine sLine = null;
			msfSurveyLine msLine = null;
			for (int i=0; i<lines.Count; i++)
			{
				msLine = (msfSurveyLine) lines[i];
				if (msLine.qu.name == questionName)
					sLine = msLine;
			}
			return sLine;
		}
	}
}
