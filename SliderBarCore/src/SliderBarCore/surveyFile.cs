/*
 * Models one survey being changed by this program. It opens the file, unpacking a .zip into a
 * temporary folder when needed, and hands back a format-specific subclass. It then adds or removes
 * the slider script, saves per-survey settings and copies question images. The editing hooks here
 * are virtual and mostly empty; this class runs the sequence around them: setSliderIds, the
 * subclass's line edit, writeFile to filePath plus .tmp, then renameFiles over the original. State
 * shared across these steps is the inherited lines list of surveyLine objects, newLines for
 * appended text, qList for questions and codeLabels for code lists. After a removal qList is
 * rebuilt from lines, and a zipped survey's extracted files are packed back into the zip.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace SliderBarCore
{
    /// <summary>
    /// Base for the survey formats. Because addFunctionToLines, removeFunctionFromLines and
    /// writeFile return false here, addFunction and removeFunction only succeed on a subclass that
    /// overrides them.
    /// </summary>
    class surveyFile : fileUtil
    {
        
        private const sbyte MSF_FILE = 5;

        /// <summary>
        /// Values for publishMethod, chosen by setPublishMethod from the file extension; 0 means
        /// neither extension matched.
        /// </summary>
        internal const int PUBLISHED_TO_WEB = 1;
        internal const int PUBLISHED_TO_MSF = 2;

        internal bool isSnapFile = false;
        internal int snapVersion = 0;
        internal bool usesSliderBar = false;
        internal int publishMethod = 0;
        internal bool promptBeforeOverwritingImages = false;
        internal string imgSubPath;
        internal string cssLinks;

        /// <summary>
        /// Path of the scratch copy, always filePath plus ".tmp"; writeFile fills it and
        /// renameFiles then moves it over filePath, so the original is only replaced once the whole
        /// write has succeeded.
        /// </summary>
        internal string filePathTemp;

        // A survey opened from a .zip: the zip, and the folder it was extracted to.
        internal string zipFilePath;
        /// <summary>
        /// Both fields are set together only after a survey file was found in the zip;
        /// checkAddMsfToZip needs both, and checkDeleteSOLzipTemp clears zipTempDir.
        /// </summary>
        internal string zipTempDir;

        internal string scopeStr;

        /// <summary>
        /// Lines collected by addNewLine in call order, each flagged as added or modified; nothing
        /// in this class reads them back.
        /// </summary>
        internal ArrayList newLines = new ArrayList();

        internal questionList qList = new questionList();
        internal string bodyProps;

        /// <summary>
        /// Maps a question name to a SortedList of its code labels; setDispersedQuestionProperties
        /// turns each matching question into a stepped slider with one point per code.
        /// </summary>
        internal Hashtable codeLabels = new Hashtable();
        
        internal StringCollection sPlusVnames = new StringCollection();

        internal bool usesSurveyPlus = false;

        internal string codeLabelsFontTag;
        internal bool codeLabelsBold = false;
        internal bool codeLabelsItalic = false;

        internal int quHtmlLineNum;

        internal surveyFile()
        {
        }

        internal surveyFile(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// Finds the first tagName tag in htmlStr and prepends the survey's folder to its propName
        /// value through sUtils.prependToTagProperty, unless the folder text already appears in the
        /// tag, so a second call does not add it twice. Null or empty input, or input without such
        /// a tag, comes back unchanged.
        /// </summary>
        internal string addPathToFileName(string htmlStr, string tagName, string propName)
        {
            string tag = null;
            string dir = null;

            if ((htmlStr != null) && (htmlStr != String.Empty))
            {
                tag = sUtils.getHtmlTag(htmlStr, 0, tagName, ">");

                // Only the tag text goes to prependToTagProperty; its result takes the place of
                // that tag within htmlStr.
                if ((tag != null) && (htmlStr != String.Empty))
                {
                    dir = getDirOnly(filePath, true, false);
                    if (dir != null && dir != String.Empty)
                    {
                        if (tag.IndexOf(dir) < 0)
                        {
                            // IndexOf finds the first occurrence of the tag text, and only that
                            // occurrence is rebuilt from the text before it, the new tag and the
                            // text after it.
                            int tagPos = htmlStr.IndexOf(tag);
                            htmlStr = htmlStr.Substring(0, tagPos) + sUtils.prependToTagProperty(tag, propName, dir) + htmlStr.Substring(tagPos + tag.Length);
                        }
                    }
                }
            }
            return htmlStr;
        }
        /// <summary>
        /// Inserts at lineIndex and advances the caller's index, so a run of calls places lines one
        /// after another in the order they are made.
        /// </summary>
        internal virtual void insertLineIncrIndex(string lstr, ref int lineIndex)
        {
            insertLine(lstr, lineIndex);
            lineIndex++;
        }
        internal virtual void insertLineIncrIndex(surveyLine line, ref int lineIndex)
        {
            insertLine(line, lineIndex);
            lineIndex++;
        }
        /// <summary>
        /// Appends a tab-indented call to the slider setup script function to newLines as an added,
        /// unmodified line.
        /// </summary>
        internal virtual void insertIniSlidersCall()
        {
            addNewLine(
                "\t" + @global.jsNames.iniSlidersFunctionName + "();"
                , true, false);
        }

        internal virtual void addEventHandlers()
        {
            addNewLine(
                "\t" + @global.jsNames.viewDocName + "().onmousedown = "
                + @global.jsNames.mouseDownName + ";"
                , true,false);
            addNewLine(
                "\t" + @global.jsNames.viewDocName + "().onmousemove = "
                + @global.jsNames.mouseMoveName + ";"
                , true, false);
            addNewLine(
                "\t" + @global.jsNames.viewDocName + "().onmouseup = "
                + @global.jsNames.mouseUpName + ";"
                , true, false);

            

            addNewLine(
                "\t" + @global.jsNames.loadSliderAndDataName + "();"
                , true, false);
            addNewLine(
                "\t" + @global.jsNames.doIniPositioningName + "();"
                , true, false);
        }

        /// <summary>
        /// Short forms that mark the new line as not modified.
        /// </summary>
        internal void addNewLine(string lstr, bool isAdded)
        {
            addNewLine(lstr, isAdded, false);
        }

        internal void addNewLine(surveyLine line, bool isAdded)
        {
            addNewLine(line, isAdded, false);
        }

        /// <summary>
        /// Wraps the text in a new surveyLine carrying both flags and appends it to newLines; the
        /// surveyLine overload below is empty here.
        /// </summary>
        internal virtual void addNewLine(string lstr,bool isAdded,bool isModified)
        {
            surveyLine line = new surveyLine();
            line.isAdded = isAdded;
            line.isModified = isModified;
            line.lstr = lstr;
            newLines.Add(line);
        }

        /// <summary>
        /// Adds a trailing space to bodyProps (a null bodyProps gives just the space) and prepends
        /// the survey folder to its background property through sUtils.prependToTagProperty.
        /// </summary>
        internal string getBodyProps()
        {
            string lcBodyProps = bodyProps + " ";

            if (lcBodyProps != null)
            {
                lcBodyProps = sUtils.prependToTagProperty(lcBodyProps, "background", getDirOnly(filePath,true,true));
            }
            return lcBodyProps;
        }

        internal virtual void addNewLine(surveyLine line, bool isAdded, bool isModified)
        {
        }

        internal virtual void insertLine(string lstr, int lineIndex)
        {
        }
        internal virtual void insertLine(surveyLine line, int lineIndex)
        {
        }
        internal virtual void setInsertPoints()
        {
        }

        internal virtual bool addFunctionToLines()
        {
            return false;
        }

        /// <summary>
        /// Copies the text of each entry in lines into a new collection, one per index; a null
        /// entry yields a null string, so positions stay aligned with lines.
        /// </summary>
        internal StringCollection getStringLines()
        {
            StringCollection strColl = new StringCollection();  
            int lineNum;
            surveyLine line;
            string sVal = null;

            strColl = new StringCollection();
            for (lineNum = 0; lineNum < lines.Count; lineNum++)
            {
                sVal = null;
                if (lines[lineNum] != null)
                {
                    line = (surveyLine)lines[lineNum];
                    sVal = line.lstr;
                }
                strColl.Add(sVal);
            }

            return strColl;
        }

        internal virtual void addProgramTag()
        {
        }

        /// <summary>
        /// Numbers the questions that have a set slider 1, 2, 3 in question-list order. For
        /// example, with sliders on the first and third questions they get ids 1 and 2, and the
        /// second question's id is not touched.
        /// </summary>
        internal void setSliderIds()
        {
            int id = 1;
            snapVariable q;

            for (int i = 0; i < qList.list.Count; i++)
            {
                q = (snapVariable)qList.list[i];
                if (q.slider.isSet)
                {
                    q.slider.id = id;
                    id++;
                }
            }
        }

        internal virtual bool writeFile(string filePath)
        {
            return false;
        }

        /// <summary>
        /// Deletes the extraction folder and clears zipTempDir, so a second call does nothing.
        /// </summary>
        internal void checkDeleteSOLzipTemp()
        {
            if (zipTempDir != null)
            {
                deleteFolderAndContents(zipTempDir);
                zipTempDir = null;
            }
        }

        /// <summary>
        /// On the ZIP branch the survey file is extracted; when the ZIP holds none, the method
        /// reports failure and sets msgStr. Any other file with an extension passes.
        /// </summary>
        internal bool checkExtractSOLzip(string filePath,ref string msgStr)
        {
            if (getFileExtensionLower(filePath) == @global.appSett.zip_file_extension.ToLower())
            {   
                // Extensions of entries worth extracting: the survey file and picture types; any
                // other entry in the zip is left out.
                ArrayList lfs = new ArrayList();
                lfs.Add(".msf");
                lfs.Add(".gif");
                lfs.Add(".jpg");
                lfs.Add(".jpeg");
                lfs.Add(".jpg_t");  // thumbnail file
                lfs.Add(".jpm");
                lfs.Add(".jpe");
                lfs.Add(".ljp");
                lfs.Add(".jng");
                lfs.Add(".bmp");
                lfs.Add(".png");
                lfs.Add(".wpg");
                lfs.Add(".msf");

                // The listed files are extracted, folders kept, to a new temporary folder; the
                // first survey file found there becomes this file's path.
                string tempDir = createTempFolder().TrimEnd('\\');
                string msfPath = null;
                try
                {
                    // Any failure while opening the zip or extracting is caught below and treated
                    // as no survey file found.
                    using (System.IO.Compression.ZipArchive za = System.IO.Compression.ZipFile.OpenRead(filePath))
                    {
                        foreach (System.IO.Compression.ZipArchiveEntry en in za.Entries)
                        {
                            string ext = getFileExtensionLower(en.Name);
                            // Entries with an empty Name are folder entries and are skipped; the
                            // extension is compared lower-case against the list.
                            if (en.Name != String.Empty && ext != null && lfs.Contains(ext))
                            {
                                // Zip entry paths use '/', so they are turned into local
                                // separators to rebuild the folder tree under tempDir; for example
                                // 'img/a.gif' becomes tempDir\img\a.gif.
                                string dest = Path.Combine(tempDir, en.FullName.Replace('/', Path.DirectorySeparatorChar));
                                // Parent folders are created first because ExtractToFile does not
                                // create them; passing true overwrites a file of the same name.
                                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                                System.IO.Compression.ZipFileExtensions.ExtractToFile(en, dest, true);
                                // Only the first survey-extension entry is kept as the path; later
                                // ones are still extracted.
                                if (msfPath == null && ext == @global.appSett.msf_file_extension.ToLower())
                                {
                                    msfPath = dest;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    msfPath = null;
                }
                // On success filePath now points at the extracted copy, so later reads and writes
                // work inside the temp folder.
                if (msfPath != null)
                {
                    zipFilePath = filePath;
                    zipTempDir = tempDir;
                    this.filePath = msfPath;
                    return true;
                }
                // tempDir is stored only so that checkDeleteSOLzipTemp below can remove the
                // partial extraction.
                zipTempDir = tempDir;

                msgStr = "Could not extract the survey file from the ZIP file.\nPlease check this is a valid Snap Online ZIP file.\nSnap Online survey files have the file extension "
                    + "\"" + @global.appSett.msf_file_extension + "\"" + ".";
                checkDeleteSOLzipTemp();
                return false;
            }
            else if (getFileExtensionLower(filePath) != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For a survey opened from a .zip, puts the extracted files (the changed survey file and
        /// any pictures written next to it) back into the zip, replacing the entries of the same
        /// name. Returns false for any other survey.
        /// </summary>
        internal bool checkAddMsfToZip(ref string msgStr)
        {
            if (zipFilePath == null || zipTempDir == null)
            {
                return false;
            }
            try
            {
                using (System.IO.Compression.ZipArchive za = System.IO.Compression.ZipFile.Open(zipFilePath, System.IO.Compression.ZipArchiveMode.Update))
                {
                    // Every file under the temp folder is written back, changed or not, with
                    // subfolders included.
                    foreach (string f in Directory.GetFiles(zipTempDir, "*", SearchOption.AllDirectories))
                    {
                        // The entry name is the path relative to zipTempDir with '/' separators;
                        // for example zipTempDir\img\a.gif becomes 'img/a.gif', matching the
                        // layout checkExtractSOLzip extracted.
                        string entryName = f.Substring(zipTempDir.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
                        System.IO.Compression.ZipArchiveEntry old = za.GetEntry(entryName);
                        if (old != null)
                        {
                            // The old entry is deleted first because CreateEntryFromFile would
                            // otherwise add a second entry with the same name.
                            old.Delete();
                        }
                        System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(za, f, entryName);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                msgStr = "Could not update the ZIP file:\n" + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Runs in order: number the sliders, let the subclass add the script to lines, write
        /// everything to filePath plus .tmp, then rename that over the original. usesSliderBar and
        /// the modification stamp change only after all steps succeed.
        /// </summary>
        internal bool addFunction(ref string msgstr)
        {
            if (filePath != null && filePath != String.Empty)
            {
                setSliderIds();
                // Set while addFunctionToLines runs and cleared once it returns true.
                @global.addingToFramedSurvey = true;
                // When addFunctionToLines or writeFile returns false, the method returns false
                // with msgstr left as it was.
                if (addFunctionToLines())
                {
                    @global.addingToFramedSurvey = false;
                    filePathTemp = filePath + ".tmp";
                    if (writeFile(filePathTemp))
                    {
                        if (renameFiles())
                        {
                            usesSliderBar = true;

                            setLastModifiedByThisProgram();

                            return true;
                        }
                        else
                        {
                            msgstr = "Could not rename the survey file.";
                        }
                    }
                }
            }
            else
            {
                msgstr = "File path is empty.";
            }
            return false;
        }

        internal virtual bool removeFunctionFromLines()
        {
            return false;
        }

        internal virtual void checkDeleteZipImages()
        {
        }

        internal virtual void checkAddImageListLine(StringCollection coll)
        {
        }

        /// <summary>
        /// Removes the script in the same write-then-rename order as addFunction. It then rebuilds
        /// qList from the rewritten lines, reapplies the page-wide and code-label properties, and
        /// drops questions that removeInvalidQus rejects.
        /// </summary>
        internal bool removeFunction(ref string msgstr)
        {
            if (filePath != null && filePath != String.Empty)
            {
                if (removeFunctionFromLines())
                {
                    filePathTemp = filePath + ".tmp";

                    // Written in the survey's own format (an .msf as bytes, encoded if it was).
                    if (writeFile(filePathTemp))
                    {
                            if (renameFiles())
                        {
                            setLastModifiedByThisProgram();
                            usesSliderBar = false;

                            qList.createQuestionList(lines);
                            setDispersedQuestionProperties();
                            qList.removeInvalidQus();

                            // The result is ignored: for a survey not opened from a zip it returns
                            // false and the removal still counts as success, while a zip write
                            // error leaves its text in msgstr.
                            checkAddMsfToZip(ref msgstr);
                            return true;
                        }
                        else
                        {
                            msgstr = "Could not rename the survey file.";
                        }
                    }
                }
                else
                {
                    msgstr = "Could not remove function from survey.";
                }
            }
            else
            {
                msgstr = "File path is empty.";
            }
            return false;
        }



        /// <summary>
        /// Moves filePathTemp onto filePath through the fileUtil overload, so writeFile must
        /// already have created filePathTemp.
        /// </summary>
        internal bool renameFiles()
        {
            return renameFiles(filePathTemp, filePath);
        }
        /// <summary>
        /// Scans forward from lineIndex, inclusive, to the first end-of-grid line and returns the
        /// part of its text that sUtils.getMidStrOrderedAvoid extracts between double quotes.
        /// Returns null when the index is out of range or no such line follows.
        /// </summary>
        internal string getNextGridLastLineStr(int lineIndex)
        {
            string lstr = null;

            if (lineIndex >= 0 && lineIndex < lines.Count)
            {

                while (lineIndex < lines.Count)
                {
                    surveyLine line = (surveyLine)lines[lineIndex];

                    if (line.isEndGrid)
                    {
                        lstr = sUtils.getMidStrOrderedAvoid(line.lstr, 0, "\"", "\"", "\\", "\\", false, false);
                        break;
                    }
                    lineIndex++;
                }
            }
            return lstr;
        }

        /// <summary>
        /// Walks back by list position from lineIndex, inclusive, and returns the nearest
        /// start-of-grid line, or null if none lies at or before it.
        /// </summary>
        internal surveyLine getNextGridFirstLine2(int lineIndex)
        {
            surveyLine line = null;
          if (lineIndex >= 0 && lineIndex < lines.Count)
            {
                while (lineIndex >= 0)
                {
                    line = (surveyLine)lines[lineIndex];

                    if (line.isStartGrid)
                    {
                        return line;
                    }
                    lineIndex--;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches on each line's own lineIndex field, not its list position, and returns the first
        /// match. The range check uses the list size, so a field value at or past lines.Count is
        /// never found.
        /// </summary>
        internal surveyLine getLine(int lineIndex)
        {
            if (lineIndex >= 0 && lineIndex < lines.Count)
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    surveyLine line = (surveyLine)lines[i];
                    if (line.lineIndex == lineIndex) {return (surveyLine)lines[i];}
                }
            }
            return null;
        }
        
        /// <summary>
        /// Same search as getNextGridFirstLine2, but it starts at the line whose lineIndex field
        /// matches and follows each line's lastLine link instead of list positions.
        /// </summary>
        internal surveyLine getNextGridFirstLine(int lineIndex)
        {
            surveyLine line = null;
            if (lineIndex >= 0 && lineIndex < lines.Count)
            {
                line = getLine(lineIndex);
                while (lineIndex >= 0 && line != null)
                {
                    
                    if (line.isStartGrid)
                    {
                        return line;
                    }

                    line = line.lastLine;
                    if (line != null && line.isStartGrid) { return line; }
                    // lineIndex only limits the walk here: at most lineIndex + 1 links are
                    // followed before giving up.
                    lineIndex--;
                }
            }
            return null;
        }

        internal override bool isValidFileName()
        {
            return isValidFileName(filePath);
        }

        internal virtual void setLineList()
        {
        }

        /// <summary>
        /// Builds the survey folder plus imgSubPath when that is not blank, ending in a separator.
        /// For example, if getDirOnly gives C:\s and imgSubPath is img, the result is C:\s\img\, or
        /// C:\\s\\img\\ with escapeSlashes on. URL format uses '/' and is never escaped, and an
        /// empty path is returned as it is.
        /// </summary>
        internal string getImageDir(bool escapeSlashes,bool useURLformat)
        {
            string path = getDirOnly(filePath,useURLformat,false);
            string sl = @"\";
            if (useURLformat) { sl = "/"; }

            if (imgSubPath != null && imgSubPath.Trim() != String.Empty)
            {
                path = path + sl + imgSubPath;
            }

            if (path != null && path != String.Empty)
            {
                if (path.Substring(path.Length - 1, 1) != sl)
                {
                    path += sl;
                }

                if (escapeSlashes && !useURLformat) { path = path.Replace(@"\", @"\\"); }
            }


            return path;
        }

        internal bool checkPromptOverwriteImages()
        {
            if (promptBeforeOverwritingImages)
            {
                questionList qList = @global.survFile.qList;
                StringCollection images = qList.getImages();
                string lcImageDir = null;
                if (images.Count > 0) { lcImageDir = getImageDir(false,false); }

                for (int i = 0; i < images.Count; i++)
                {
                    string destPath = lcImageDir + getFileName(images[i]);
                    FileInfo fi = new FileInfo(destPath);
                    if (fi.Exists) { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads saved settings lines. Lines inside the question-list block build snapVariable
        /// objects, and all other lines go to loadSettingsLine. A question is added to newQList at
        /// the first later line that is in the list block but outside a question block, and only if
        /// its slider was set.
        /// </summary>
        internal bool loadSettings(StringCollection lines, ref string msgStr, ref MessageBoxIcon msgIcon)
        {
            settingsLine line = null;
            snapVariable qu = new snapVariable();
            settingsLine lastLoopLine = new settingsLine();
            questionList newQList = new questionList();

            for (int i = 0; i < lines.Count; i++)
            {

                // Each settingsLine is built from the previous one as well as the raw text.
                line = new settingsLine(line, lines[i]);

                if (line.isInQuestionListBlock())
                {

                    if (line.isInQuestionBlock())
                    {

                        // Only the first line of a question block starts a fresh question; the
                        // lines that follow it add to the same one.
                        if (!lastLoopLine.isInQuestionBlock())
                        {
                            qu = new snapVariable();
                        }

                        qu.loadSettingsLine(line);

                    }
                    else if (!line.isInQuestionBlock() && qu.slider.isSet)
                    {

                        newQList.add(qu);
                    }
                }
                else
                {
                    loadSettingsLine(line);
                }
                lastLoopLine = line;
            }

            // Copies the loaded settings into the existing qList. setLoadedMessage then fills
            // msgStr and msgIcon, and its result is what is returned.
            qList.copySettings(newQList, ref msgStr);
            if (qList.setLoadedMessage(newQList, ref msgStr, ref msgIcon))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal void loadSettingsLine(settingsLine line)
        {
            line.loadStr("imgSubPath", ref imgSubPath);
            line.loadBool("promptBeforeOverwritingImages", ref promptBeforeOverwritingImages);
        }

        /// <summary>
        /// Writes the two survey-level settings as key=value lines under the names that
        /// loadSettingsLine reads, followed by the question list's own lines. The bool prints as
        /// True or False.
        /// </summary>
        internal StringCollection getSaveFileLines()
        {
            StringCollection lines = new StringCollection();
            

            lines.Add("imgSubPath=" + imgSubPath);
            lines.Add("promptBeforeOverwritingImages=" + promptBeforeOverwritingImages);

            StringCollection qSaveColl = new StringCollection();
            qSaveColl = qList.getSaveFileLines();
            string[] strArray = new string[qSaveColl.Count];
            qSaveColl.CopyTo(strArray, 0);
            lines.AddRange(strArray);


            return lines;
        }

        /// <summary>
        /// Copies each image into the image folder, creating the folder if absent. A source already
        /// at its destination path is skipped, and an existing file is replaced only when overwrite
        /// is true. Returns true whenever it ends without throwing; copy errors propagate to the
        /// caller.
        /// </summary>
        internal bool copyImagesToDir(StringCollection images, bool overwrite)
        {
            string lcImageDir = null;
            
            if (images.Count > 0)
            {

                lcImageDir = getImageDir(false,false);

                if (!checkDirExists(lcImageDir))
                {
                    createDir(lcImageDir);
                }
                

                for (int i = 0; i < images.Count; i++)
                {
                    string destPath = lcImageDir + getFileName(images[i]);
                    FileInfo fi = new FileInfo(images[i]);
                    // Plain string comparison, so the same path written with different casing
                    // counts as a different file.
                    if (images[i] != destPath)
                    {
                        bool fileExists = checkFileExists(destPath);
                        if (!fileExists || overwrite)
                        {
                            // get rid of read-only flags
                            try
                            {
                                // GetAttributes throws when destPath does not exist yet; the empty
                                // catch lets a first-time copy go ahead.
                                if ((File.GetAttributes(destPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    // XOR flips only the ReadOnly bit, which the test above showed
                                    // is set, so CopyTo can replace the file and other attributes
                                    // stay as they were.
                                    File.SetAttributes(destPath, File.GetAttributes(destPath) ^ FileAttributes.ReadOnly);
                                }
                            }
                            catch (Exception e) { }

                            fi.CopyTo(destPath, true);
                        }
                    }
                }
            }
            return true;
        }

        internal bool copyImagesToZip(StringCollection images, bool overwrite)
        {
            
            if (images.Count > 0)
            {
                for (int i = 0; i < images.Count; i++)
                {
                    string newFilePath = imgSubPath + getFileName(images[i]);
                    
                }
            }
            return true;
        }

        internal bool copyImages(bool overwrite)
        {
            try
            {
                questionList qList = @global.survFile.qList;
                StringCollection images = qList.getImages();
                string extLower = getFileExtension(filePath).ToLower();

                return copyImagesToDir(images, overwrite); 
            }
            catch (Exception e)
            {
                throw;
            }    
        }

        /// <summary>
        /// Needs the base checks to pass and the extension to equal one of the three configured
        /// extensions. Unlike the lower-cased comparisons elsewhere in this class, this one is
        /// case-sensitive.
        /// </summary>
        internal override bool isValidFileName(string filePath)
        {
            if (base.isValidFileName(filePath))
            {
                if (getFileExtension(filePath) == @global.appSett.msf_file_extension
                    || getFileExtension(filePath) == @global.appSett.web_file_extension
                    || getFileExtension(filePath) == @global.appSett.zip_file_extension)
                {

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a new surveyLine built from the named question's line, or null when no line has
        /// that name.
        /// </summary>
        internal virtual object getLineCopy(string questionName)
        {
            surveyLine origLine = getLine(questionName); surveyLine line = null;
            

            if (origLine != null)
            {
                line = new surveyLine(origLine);
            }
            return line;
        }

        /// <summary>
        /// Scans all lines and keeps the last match, so when names repeat the latest line wins;
        /// null when none match.
        /// </summary>
        internal virtual surveyLine getLine(string questionName)
        {
            surveyLine retLine = null; surveyLine line = null;
            for (int i = 0; i < lines.Count; i++)
            {
                line = (surveyLine)lines[i];
                if (line.qu.name == questionName)
                {
                    retLine = line;
                }
            }
            return retLine;
        }

        internal virtual void addLine(surveyLine line)
        {
            lines.Add(line);
        }

        /// <summary>
        /// Null when the question has no line; otherwise that line's HTML, unescaped when unEscape
        /// is true.
        /// </summary>
        internal virtual string getLineHTML(string questionName,bool unEscape)
        {
            surveyLine line = getLine(questionName);
            string returnStr = null;
            if (line != null) { returnStr = line.getLineHTML(unEscape); }
            return returnStr;
        }

        /// <summary>
        /// Looks for the marker comment in at most the first 20 raw lines, stopping at the first
        /// hit; a null or empty line collection gives false.
        /// </summary>
        internal bool isFramelessHtm()
        {
            bool isFrameless = false;

            if (strCollLines != null)
            {
                for (int i = 0; i < 20 && !isFrameless; i++)
                {
                    if (i < strCollLines.Count)
                    {
                        isFrameless = sUtils.instrAny(strCollLines[i], false, "<!-- Dynamic HTML Questionnaire -->");
                    }
                }
            }

            return isFrameless;
        }
        internal virtual previewFile getNewPreviewFile()
        {
            previewFile prevFile = new previewFile();
            return prevFile;
        }
        /// <summary>
        /// The web extension yields a survey after a read check and a load of the raw lines; an
        /// .msf, or a .zip holding one, after a read check. This object's filePath is overwritten
        /// along the way. Returns null otherwise.
        /// </summary>
        internal surveyFile getNewSurveyFile(string filePath, ref string msgStr)
        {
            fileUtil fu = new fileUtil();
            // The extension is lower-cased, so for example .MSF and .msf both match below.
            string thisExtLower = fu.getFileExtension(filePath).ToLower();
            surveyFile survFile = null;

            if (thisExtLower == @global.appSett.web_file_extension.ToLower())
            {
                this.filePath = filePath;
                if (verifyFile(FileAccess.Read,ref msgStr))
                {
                    // setSeqFileLines must succeed, since it fills the raw lines that
                    // isFramelessHtm scans.
                    if (setSeqFileLines())
                    {
                        survFile = new webSurveyFile(filePath, isFramelessHtm());
                    }
                }
            }
            else if (thisExtLower == @global.appSett.msf_file_extension.ToLower()
                || thisExtLower == @global.appSett.zip_file_extension.ToLower())
            {
                this.filePath = filePath;
                // checkExtractSOLzip can switch this.filePath to the extracted survey, so
                // verifyFile and the new msfSurveyFile both use the extracted path.
                if (checkExtractSOLzip(filePath, ref msgStr) && verifyFile(FileAccess.Read, ref msgStr))
                {
                    survFile = new msfSurveyFile(this.filePath);
                    // The zip fields are handed to the new object so it can write back into the
                    // zip and remove the temp folder later.
                    survFile.zipFilePath = zipFilePath;
                    survFile.zipTempDir = zipTempDir;
                }
                else
                {
                    // Removes any extraction folder left from this attempt.
                    checkDeleteSOLzipTemp();
                }
            }

            return survFile;
        }

        /// <summary>
        /// Clears the detected file details and both the raw and parsed lines. filePath, qList,
        /// publishMethod and the zip fields are kept.
        /// </summary>
        internal void resetFileDetails()
        {
            isSnapFile = false;
            strCollLines.Clear();
            publishType = 0;
            isEncodedMsf = false;
            lastModified = null;
            lastModifiedByThisProg = null;
            msfPublishType = 0;
            snapVersion = 0;
            usesSliderBar = false;
            lines = new ArrayList();
        }

        /// <summary>
        /// Applies properties that depend on more than one line. Questions on a page holding a
        /// commented grid line are marked, and questions named in codeLabels become stepped
        /// sliders.
        /// </summary>
        internal virtual void setDispersedQuestionProperties()
        {
            for (int i = 0; i < lines.Count; i++)
            {
                surveyLine line = (surveyLine)lines[i];
                // Every following line on the same page is marked as using SurveyPlus. The scan
                // stops at the end of the list.
                if (line.isCommentedCgridLine)
                {
                    int pageNum = line.pageNumber;
                    while(line.pageNumber == pageNum){
                        line.qu.usesSurveyPlus = true;
                        // The outer loop's i is advanced here, so lines already marked are not
                        // scanned again by the outer loop.
                        i += 1;
                        if (i >= lines.Count) { break; }
                        line = (surveyLine)lines[i];
                    }
                }
            }

            if (codeLabels.Count > 0)
            {
                for (int i = 0; i < codeLabels.Count; i++)
                {
                    IDictionaryEnumerator enumerator = codeLabels.GetEnumerator(); 
                    while (enumerator.MoveNext())
                    {
                        string vname = enumerator.Key.ToString();
                        snapVariable qu = qList.getQuestion2(vname);
                        if (qu != null)
                        {
                            // Each question named in codeLabels and found by getQuestion2 gets
                            // those codes and a slider with one stop per code; for example, 5
                            // codes give max 5, maxValue 5 and 5 points with stops on. Names with
                            // no question are skipped.
                            qu.codes = (SortedList)enumerator.Value;
                            qu.slider.maxValue = qu.getNumCodes();
                            qu.max = qu.getNumCodes();
                            qu.slider.numPoints = qu.getNumCodes();
                            qu.slider.useStops = true;
                            qu.slider.setCodeLabelBoxDims(qu);
                        }
                    }
                }
            }
        }

        internal virtual bool setDetails(ref string msgStr, ref bool disableUi)
        {
            return true;
        }

        internal virtual void setFileDetails()
        {
            setLastModified();
        }

        /// <summary>
        /// The base returns false, which makes checkFileDetails skip the already-in-use message.
        /// </summary>
        internal virtual bool checkSnapVersion(ref string msgStr)
        {
            return false;
        }

        /// <summary>
        /// Builds the status message after the details are read. It returns false whenever msgStr
        /// is left non-null, unless a valid survey already uses the slider: that message then
        /// replaces any other, disables the UI and returns true. With no message, it returns true
        /// and may add a warning about other add-on programs.
        /// </summary>
        internal bool checkFileDetails(ref string msgStr, ref bool disableUi)
        {
            

            if (!isSnapFile)
            {
                msgStr = "Please browse for a published Snap " + @global.appSett.web_version + " survey.";
            }

            // checkSnapVersion runs first and can set msgStr itself, which leads to false unless
            // the slider case above applies.
            if (checkSnapVersion(ref msgStr) && usesSliderBar)
            {
                msgStr = "This survey already uses " + @global.appSett.programName + ".\n"
                    + "Click Remove to remove " + @global.appSett.programName + ".";
                disableUi = true;
                return true;
            }
            else if (msgStr == null)
            {
                if (usesSurveyPlus)
                {
                    msgStr = "Some questions in this survey use other SurveyPlus programs.\n"
                        + @global.appSett.programName + " cannot be used on these questions.\nIn addition, "
                        + @global.appSett.programName + " cannot be used on the same survey page as any "
                        + "questions that use Compound Grid.";
                }
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Maps the inherited extension to a publish constant by exact comparison; any other
        /// extension leaves publishMethod unchanged.
        /// </summary>
        internal void setPublishMethod()
        {
            if(extension == @global.appSett.web_file_extension){ publishMethod = PUBLISHED_TO_WEB;}
            else if(extension == @global.appSett.msf_file_extension){ publishMethod = PUBLISHED_TO_MSF;}
        }
        
    }

}
