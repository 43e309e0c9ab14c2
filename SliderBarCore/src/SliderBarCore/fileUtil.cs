using System;
using System.Windows.Forms;
using System.Text;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing;

namespace SliderBarCore {
	/// <summary>
	/// Opens ASCII files for manipulating.  File lines are stored in stringcollection object.
	/// </summary>
	public class fileUtil {
		internal stringUtils sUtils = new stringUtils();

		internal ArrayList		lines = new ArrayList();
		internal StringCollection strCollLines;
		internal string			filePath;
		internal string			lastModified;
		internal string			lastModifiedByThisProg;
		internal int			msfPublishType;
		internal int			publishType;
		internal bool			isEncodedMsf = false;
		internal string			extension;

		public fileUtil() {}

		internal fileUtil(string filePath) {
			this.filePath = filePath;
			this.extension = this.getFileExtension(filePath);
		}

		internal void setLastModified() {
			this.lastModified = this.getFileLastWriteTime(this.filePath);
		}
		
		internal void setLastModifiedByThisProgram() {
			this.lastModifiedByThisProg = this.getFileLastWriteTime(this.filePath);
			this.setLastModified();
		}

		public bool deleteFolderAndContents(string folderPath) {
			bool successfulDeletion = false;;

			if (this.checkDirExists(folderPath)) {
				try {
					Directory.Delete(folderPath, true);
					successfulDeletion = true;
				}
				catch (Exception) {
					successfulDeletion = false;
				}
			}
			else
				return true;   //folder doesn't exist <=> "delete" was successful.

		return successfulDeletion;
		}

		public string createTempFolder() {
			// GetTempFileName creates an empty file with a unique name; deleting it and creating a
			// directory under that same name reuses the uniqueness. The returned path always ends
			// with a backslash.
			string tempFolderPath = Path.GetTempFileName();
			File.Delete(tempFolderPath);
			Directory.CreateDirectory(tempFolderPath);
			return tempFolderPath + "\\";
		}

		///<summary> Restores file path format from url (ex: file:///C:/filename.txt  to  C:\filename.txt)
		///</summary>
		public string convertUrlToLocalPath(string urlPath) {
			if (urlPath != null) {
				urlPath = urlPath.Replace("file:///", Path.DirectorySeparatorChar == '/' ? "/" : null);
				urlPath = urlPath.Replace('/', Path.DirectorySeparatorChar);
			}
			return urlPath;
		}

		internal string getImgFileName(Bitmap bmp, string srcFilePath, string defaultFileName) {
			string imgFileName = this.getFileName(srcFilePath);
			if (imgFileName == null)
				imgFileName = defaultFileName;
			
			//Let the image extension match the actual image type.  ex: If image from video capture in jpg format is pasted into folder which had .gif default earlier, correct the extension.
			imgFileName = this.changeFileExtension(imgFileName, global.getBitmapExtension(bmp));

			return imgFileName;			
		}

		public bool saveImage(Bitmap bmp, string folderPath,  string srcFilePath, string defaultFileName, ref string errMsg) {
			bool success = false;

			errMsg = null;

			if (bmp != null && this.checkDirExists(folderPath)) {
				string imgFileName  = this.getImgFileName(bmp, srcFilePath, defaultFileName);
				ImageFormat format = global.getBitmapFormat(bmp);

				try {
					string imgPath = Path.Combine(folderPath, imgFileName);
					// checkOpenWriteError never returns false: it either returns true or throws,
					// and the throw lands in the catch below, so success is true only when Save
					// also completed.
					if (this.checkOpenWriteError(imgPath))
						bmp.Save(imgPath, format);
					success = true;
				}
				catch(Exception exc) {
					errMsg = exc.Message;
				}
			}
			return success;
		}

		public bool saveImage(Bitmap bmp, string folderPath,  string srcFilePath, string defaultFileName, ref string errMsg, ref string savedAsFilename) {
			bool success = false;

			errMsg = null;

			if (bmp != null && this.checkDirExists(folderPath)) {

				string imgFileName  = this.getImgFileName(bmp, srcFilePath, defaultFileName);
				savedAsFilename = imgFileName;
				ImageFormat format = global.getBitmapFormat(bmp);

				string imgPath = Path.Combine(folderPath, imgFileName);
				success = this.saveImage(bmp, imgPath, format, ref errMsg);
			}
			return success;
		}

		private bool saveImage(Bitmap bmp, string filePath, ImageFormat format, ref string errMsg ) {
			bool success = false;
			try {
				if (this.checkOpenWriteError(filePath))
					bmp.Save(filePath, format);
				success = true;
			}
			catch(Exception exc) {
				errMsg = exc.Message;
			}
			return success;
		}

		public bool checkOpenWriteError(string filePath) {
			bool success = false;
			try {
				// OpenOrCreate means this probe creates an empty file when none exists, so a
				// failed Save afterwards can leave a zero-byte file behind.
				FileStream fileStream = File.Open(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None);
				fileStream.Close();
				success = true;
			}
			catch(Exception exc) {
				// Rethrowing with "throw exc" resets the stack trace to this method.
				throw exc;
			}
			return success;
		}
		
		public bool checkOpenReadError(string filePath) {
			bool success = false;
			try {
				FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
				fileStream.Close();
				success = true;
			}
			catch(Exception exc) {
				throw exc;
			}
			return success;
		}

		internal bool isReadOnly(string filePath) {
			bool isReadOnly = false;
			// A missing file reports false instead of throwing from GetAttributes.
			if (this.checkFileExists(filePath) && ((File.GetAttributes(filePath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly))
				isReadOnly = true;
			return isReadOnly;
		}

		///<summary> Converts file path format from local computer to internet (ex: C:\filename.txt  to  file:///C:/filename.txt) 
		///</summary>
		///<seealso cref="convertUrlToLocalPath"></seealso>
		public string convertLocalToUrlPath(string localPath) {
			if (localPath != null) {
				localPath = localPath.Replace("\\", "/");
				if (localPath.IndexOf("://") < 0)
					localPath = "file:///" + localPath;
			}
			return localPath;
		}

		public string combine(string path1, string path2) {
			string result = Path.Combine(path1, path2);			
			return result;
		}
		
		///<summary> Reads in file content as binary chars and returns a byte array.
		///</summary>
		///<seealso cref="readBinaryFile"></seealso>
		public byte[] readBinaryFile2(string filePath) {
			byte[] letter = null;
			if (filePath != null && filePath != string.Empty) {
				using(BinaryReader br = new BinaryReader(File.OpenRead(filePath))) {
					try {
						while (br.PeekChar() != -1) { // PeekChar (a) returns next char w/o consuming it;   (b) returns -1 if no chars remain
							// The array allocated here is discarded by ReadBytes on the next line;
							// a zero-length file leaves letter null because the loop never runs.
							letter = new byte[br.BaseStream.Length];
							letter = br.ReadBytes((int) br.BaseStream.Length);						
						}
					}
					catch(Exception exc) {
						// Read failures are shown to the user and swallowed, so callers must treat
						// a null return as "nothing read".
						global.msgBox(exc.Message, MessageBoxIcon.Error);
					}
					br.Close();
				}
			}
			return letter;
		}


		public StringCollection getFilesInFolder(string folderPath, string searchString) {
			StringCollection collection = new StringCollection();
			if (this.checkDirExists(folderPath)) {
				DirectoryInfo folder = new DirectoryInfo(folderPath);
				FileInfo[] files = folder.GetFiles(searchString);
				foreach(FileInfo file in files) {
					collection.Add(file.FullName);
				}
			}
			return collection;
		}
		
		
		public StringCollection getFilesInFolder(string folderPath) {
			StringCollection collection = new StringCollection();
			if (this.checkDirExists(folderPath)) {
				DirectoryInfo folder = new DirectoryInfo(folderPath);
				FileInfo[] files = folder.GetFiles();
				foreach(FileInfo file in files) {
					collection.Add(file.FullName);
				}
			}
			return collection;
		}

		///<summary> Returns the name of the directory that holds the specified directory or file.
		///</summary>
		///<param name="filePath"> Directory or file path. </param>
		///<param name="URLformat"> file:///C:/folder1 </param>
		public string getDirOnly2(string filePath, bool URLformat, bool endWithSlash) {
			string dirName = null;
			if (filePath != null && filePath.Trim() != "" && filePath.Trim().Length > 0) {
				FileInfo fileInfo = new FileInfo(filePath);
				// Directory.Name is only the last folder segment, e.g. "C:\a\b\f.txt" gives "b",
				// not the full directory path as getDirOnly returns.
				dirName = fileInfo.Directory.Name;
			}

			if(dirName != null && dirName.Length > 0) {

				if (endWithSlash) {
					string lastChar = dirName.Substring(dirName.Length - 1, 1);
					if (lastChar != "\\")
						dirName = dirName + "\\";
				}
				
				if (URLformat)
					dirName = dirName.Replace("\\", "/");
			}

			return dirName;
		}

		public string checkAddSlash(string folderPath, bool isUrlFormat) {
			string slashChar = isUrlFormat ? "/" : "\\";
			if (folderPath != null && folderPath.Length > 0) {
				string lastChar = folderPath.Substring(folderPath.Length - 1, 1);
				if (lastChar != "\\" && lastChar != "/")
					folderPath = folderPath + slashChar;
			}
			else
				return slashChar;
			return folderPath;
		}

		///<summary> Returns parent path of specified directory or directory/file.
		///</summary>
		///<param name="filePath"> Directory or file path. </param>
		///<param name="URLformat"> file:///C:/folder1 </param>
		///<returns> C:\ </returns>
		public string getDirOnly(string filePath) {
			return getDirOnly(filePath, false, false);
		}

		public string getDirOnly(string filePath, bool URLformat, bool endWithSlash) {
			string dirName = null;
			// Any "/" (on a system whose separator is "/": any "://") is treated as URL format, and the input is returned unchanged apart from
			// slash and prefix handling, so a URL that still ends in a file name keeps it.
			if (filePath != null && filePath.Trim() != "" && filePath.Trim().Length > 0 && filePath.IndexOf(Path.DirectorySeparatorChar == '/' ? "://" : "/") < 0) { 	//if input isn't URL format => we can treat it as file path.
				FileInfo fileInfo = new FileInfo(filePath);
				dirName = fileInfo.DirectoryName;
			
			}
			else {		//in URL format .. assume any trailing file name has already been removed.
				dirName = filePath;
			}

			if(dirName != null && dirName.Length > 0) {

				if (endWithSlash) {
					// The slash is added before the format conversion below, so for URLFormat the
					// added "/" survives, and for local format a "/" added here becomes "\" later.
					dirName = this.checkAddSlash(dirName, URLformat);
				}
				
				if (URLformat) {
					dirName = dirName.Replace("\\", "/");
					if (dirName.IndexOf("://") < 0)
						dirName = "file:///" + dirName.TrimStart('/');
				}
				else {
					dirName = dirName.Replace("file:///", Path.DirectorySeparatorChar == '/' ? "/" : null);
					dirName = dirName.Replace('/', Path.DirectorySeparatorChar);
				}
			}

			return dirName;
		}

		internal virtual string test() {
			return "fileUtil";
		}

		internal string getLineLstr(fileLine fLine) {
			if (fLine != null)
				return fLine.lstr;
			else
				return null;
		}

		internal int getLineIndex(fileLine fLine) {
			if (this.lines != null) {
				for (int i = 0; i < this.lines.Count; i++) {
					fileLine tempLine = (fileLine) this.lines[i];
					// Compares references, not contents, so two equal lines at different positions
					// are told apart.
					if ((object) tempLine == (object) fLine)  //  same reference to same object
						return i;
				}
			}
			return -1;
		}

		internal string getFileLastWriteTime(string filePath) {
			string fileLastWriteTime = null;
			if (filePath != null && filePath != string.Empty) {
				FileInfo fileInfo = new FileInfo(filePath);
				fileLastWriteTime = fileInfo.LastWriteTime.ToString();
			}
			return fileLastWriteTime;
		}

		internal bool checkFolderExists(string filePath) {
			if (filePath != null && filePath != string.Empty) {
				FileInfo fileInfo = new FileInfo(filePath);
				if (fileInfo.Directory != null && fileInfo.Directory.Exists)
					return true;
			}
			return false;
		}

		internal bool checkFileExists(string filePath) {
			if (filePath != null && filePath != string.Empty) {
				string illegalCharsStr = null;
				if (isValidPathChars(filePath, ref illegalCharsStr)) {

					FileInfo fileInfo = new FileInfo(filePath);
					if (fileInfo.Exists)
						return true;
				}
			}
			return false;
		}

		/// <param name="path">Acceptable relative paths:  "\folder1", "\" </param>
		public bool isValidPath(string path) {
			if (path != null) {
				// Accepts an optional drive letter ("C:") or leading backslash, followed by either a
				// single backslash or one or more "\name" segments (this system's separator counts as a
				// backslash). Other forward slashes, so URL forms, never match, which makes
				// checkDirExists return false for them.
				path = path.Replace(Path.DirectorySeparatorChar, '\\');
				System.Text.RegularExpressions.Regex regex=  new System.Text.RegularExpressions.Regex("^(([a-zA-Z]\\:)|(\\\\))?(\\\\{1}|((\\\\{1})[^\\\\]([^/:*?<>\"|]*))+)$");
				return regex.IsMatch(path);
			}
			return false;
		}

		public bool checkDirExists(string path) {
			if (path != null) {
				path = path.Trim();
				// Trimming happens before validation, so " C:\x " is checked as "C:\x". Relative
				// paths such as "folder1" fail the regex and are reported as not existing even
				// when they do.
				if (path != string.Empty && this.isValidPath(path)) {
					FileInfo fileInfo = new FileInfo(path);
					DirectoryInfo dirInfo = new DirectoryInfo(path);
					if (dirInfo.Exists)
						return true;
				}
			}
			return false;
		}

		internal bool createDir(string dirPath) {
			if (dirPath != null && dirPath.Trim() != string.Empty) {
				DirectoryInfo di = new DirectoryInfo(dirPath);
				if (!di.Exists) {
					di.Create();
					return true;
				}
			}
			return false;
		}

		internal bool checkSurveyFile(ref string msgStr) {

			return true;
		}

		internal bool verifyFile(FileAccess accessType, ref string msgStr) {

			if (this.filePath == null)
				msgStr = "File path is null.";

			else {

				FileInfo fileinfo = new FileInfo(this.filePath);

				if (accessType == FileAccess.Read) {
					if (! fileinfo.Exists)
						msgStr = "File does not exist.";

					else if (fileinfo.Length == 0)
						msgStr = "File is empty";

					else {
						// if we can't open it for read access throw exception
						try {
							FileStream stream = new FileStream(this.filePath, FileMode.Open, FileAccess.Read);
							try {
								// Reading one byte proves actual read access, not only that the
								// file exists.
								stream.ReadByte();
							}
							catch (Exception exc) {
								msgStr = "Cannot open the file for read access:\n" + exc.Message;
							}
							finally {
								stream.Close();
							}
						}
						catch (Exception exc) {
							msgStr = "Cannot open the file for read access:\n" + exc.Message;
						}
					}
				}
		
				else if (accessType == FileAccess.Write) {
					// if we can't open it for write access report it in msgStr
					FileStream stream = null;
					try {
						// Opening with write access proves access without changing the file's
						// contents. A file that does not exist is reported in msgStr.
						stream = new FileStream(this.filePath, FileMode.Open, FileAccess.Write);
						stream.Close();
					}
					catch (Exception exc) {
						msgStr = "Cannot open file for write access:\\n" + exc.Message;
					}
					finally {
						if (stream != null)
							stream.Close();
					}
				}
			}
			// msgStr must be null on entry; any earlier text makes this report failure.
			if (msgStr==null)
				return true;
			else
				return false;
		}

		internal virtual void setLineList(StringCollection lines) {}

		internal virtual bool isValidFileName(string filePath) {
			if (filePath != null && filePath != string.Empty) {
				string illegalCharsStr = null;
				if (this.isValidPathChars(filePath, ref illegalCharsStr)) {
					FileInfo fileInfo = new FileInfo(filePath);
					if (fileInfo.Name != null && fileInfo.Name.Length > 0)
						return (this.getFileExtension(filePath) == null ? false : true);
				}
			}
			return false;
		}

		internal virtual bool renameFiles(string oldFilePath, string newFilePath) {
			if (this.checkFileExists(oldFilePath)) {
				// An existing target is deleted first so File.Move does not fail on it; the
				// recheck guards against the delete not taking effect.
				if (this.checkFileExists(newFilePath)) { //file with desired new name already exists; delete it first.
					this.deleteFile(newFilePath);
				}
				if (! this.checkFileExists(newFilePath)) {
					File.Move(oldFilePath, newFilePath);
					return true;
				}
			}
			return false;
		}

		public string getFileNameMinusExtension(string filePath) {
			string fileName =  this.getFileName(filePath);
			// getLeftStr is given ".", so a name like "a.b.txt" depends on which dot it splits at.
			return this.sUtils.getLeftStr(fileName, ".");
		}

		internal string getFileName(string filePath) {
			stringUtils su = new stringUtils();
			if (filePath != null) {
				// Takes the text after the last "\" or "/"; with no separator the whole input is
				// the name.
				string fileName = su.getRightStr(filePath, "\\", "/");  //file path delimeter could be \ or /.
				if (fileName == null)  // there was no \ or /.
					fileName = filePath;
				return fileName;
			}
			return null;
		}

		internal void add(fileLine line) {
			this.lines.Add(line);
		}
	

		public string getParentDir(string folderPath) {
			DirectoryInfo dirInfo = new DirectoryInfo(folderPath);
			// Parent is null for a root such as "C:\", so this throws there.
			return dirInfo.Parent.FullName;
		}
		
		public StringCollection getSubFolders(string folderPath) {
			DirectoryInfo dir = new DirectoryInfo(folderPath);
			DirectoryInfo[] subFolders = dir.GetDirectories();
			StringCollection strColl = new StringCollection();
			foreach (DirectoryInfo fi in subFolders) {
				strColl.Add(fi.FullName);
			}
			return strColl;
		}


		internal virtual bool isValidFileName() {
			if (this.filePath != null && this.filePath != string.Empty) {
					FileInfo fileInfo = new FileInfo(this.filePath);
					if (fileInfo.Name != null && fileInfo.Name != string.Empty)
						return (this.getFileExtension(this.filePath) == null ? false : true);
			}
			return false;
		}
		
		internal bool isValidPathChars(string filePath, ref string illegalCharsStrForMessage) {
			char[] invalidChars = Path.GetInvalidPathChars();   // gets array of invalid chars that can never be used in either relative/absolute path.

			string tempStrInvalidChars = new string(invalidChars);
			// As a workaround, I am trying to put all invalid chars (either/both path and file name invalid) in one collection:
			string FileNameOnlyInvalidChars = (Path.DirectorySeparatorChar == '/') ? "*?\"<>|" : "/*?\"<>|";
			tempStrInvalidChars += FileNameOnlyInvalidChars;
			invalidChars = tempStrInvalidChars.ToCharArray();
			// The message string lists every disallowed character separated by spaces, not just
			// the ones actually found. Where "/" is not the path separator it is in the set, so
			// URL-style paths fail here, and checkFileExists then returns false for them.
			if (filePath.IndexOfAny(invalidChars) >= 0) {
				for (int i = 0 ; i < invalidChars.Length; i++) {
					illegalCharsStrForMessage = illegalCharsStrForMessage + invalidChars[i];
					if (i < invalidChars.Length - 1) // don't want space at end of string for easy adding of chars into message later.
						illegalCharsStrForMessage = illegalCharsStrForMessage + " ";
				}
				return false;
			}		
			return true;
		}

		public string getFileExtension(string filePath) {
			if (filePath != null) {
				int idx = filePath.LastIndexOf(".");
				if (idx >= 0) {
					// Stops the extension at a query string: "C:\db\d.flv?1234567" gives ".flv".
					// With no "." at all the result is null, and a dot inside a folder name
					// counts, so "C:\a.b\file" gives ".b\file".
					int idxQuestionMark = filePath.IndexOf("?", idx + 1);  //ex: "C:\db\d.flv?1234567" <= 20 chars.  getRightStr() is before filePath has been stripped of query string.
					if (idxQuestionMark > idx)
						return filePath.Substring(idx, (idxQuestionMark - idx));
					else
						return filePath.Substring(idx);
				}
			}
			return null;
		}

		public string getFileExtensionLower(string filePath) {
			string ext = this.getFileExtension(filePath);
			if (ext != null)
				ext = ext.ToLower();
			return ext;
		}

		internal string changeFileExtension(string filePath, string newExtension) {				
			string oldExtension = this.getFileExtension(filePath);
			
			//Extensions need "." after replace so if thing replacing it, add it.
			if (newExtension != null && newExtension.Length > 0 && newExtension.Substring(0,1) != ".")
				newExtension = "." + newExtension;
			
			return this.changeFileExtension(filePath, oldExtension, newExtension);
		}

		internal string changeFileExtension(string filePath, string oldExtension, string newExtension) {
			stringUtils stringU = new stringUtils(filePath);
			return stringU.replace(false, filePath, oldExtension, newExtension);
		}

		internal bool appendToFile(string filePath, string[] textToAppend) {
			StreamWriter wr = File.AppendText(filePath);
			if (textToAppend.Length > 0) {
				for (int i = 0; i < textToAppend.Length; i++) {
					wr.WriteLine(textToAppend[i]);
				}
			}
			wr.Close();
			return true;
		}
		
		internal bool appendToFile(string filePath, string textToAppend) {
			StreamWriter wr = File.AppendText(filePath);
			wr.WriteLine(textToAppend);
			wr.Close();
			return true;
		}
		
		internal bool deleteFile(string filePath) {
			if (File.Exists(filePath)){
				File.Delete(filePath);
				return true;
			}
			else 
				return false;
		}
		
		internal bool checkCreateFile(string filePath) {
			if (!File.Exists(filePath)) {
				File.Create(filePath).Close();
				return true;
			}
			else  
				return false;
		}

		internal bool writeLines(StringCollection linesStrColl) {
			return writeLines(this.filePath, linesStrColl);
		}

		internal bool writeLines(string filePath, StringCollection linesStrColl) {
			// Encoding.Default matches getFileLines and readBinaryFile, so text round-trips with
			// the system ANSI code page; the overload that takes no path writes through this one.
			// Mono's Encoding.Default is UTF-8 with a byte order mark; the mark is left out so a
			// file read in and written back keeps its bytes.
			Encoding enc = Encoding.Default.GetPreamble().Length > 0 ? new UTF8Encoding(false) : Encoding.Default;
			StreamWriter w = new StreamWriter(filePath, false, enc);
			for (int i = 0; i < linesStrColl.Count; i++) { 
				w.WriteLine(linesStrColl[i]);
			}
			w.Close();
			return true;
		}
		
		internal bool writeLine(string filePath, string lineStr) {
			if (File.Exists(filePath)) {
				// Only overwrites a file that already exists; the whole file is replaced by the
				// single line.
				StreamWriter w = File.CreateText(filePath);
				w.WriteLine(lineStr);
				w.Close();
				return true;
			}
			else 
				return false;
		}

        /// <summary>
        /// Does what the stream read method should always have done. It keeps reading from the stream until the whole array is populated or the stream is finished. 
        /// Normally data is read in smaller chunks, and you have to keep reading until you've got all the data you require. 
        /// This method will immediately throw an exception if there isn't enough data (even if it reads part of the array) 
        /// which makes handling missing data easy without having to track how long is left in the array.
        /// </summary>
		public static void ReadWholeArray(System.IO.Stream stream, byte[] data) {
		int offset = 0;
		int remaining = data.Length;
           	// Stream.Read may return fewer bytes than asked; looping until the array is full makes
           	// a short stream an EndOfStreamException instead of silently partial data.
           	while (remaining > 0) {
           		int read = stream.Read(data, offset, remaining);
           		if (read <= 0)
                	throw new System.IO.EndOfStreamException(String.Format("End of stream reached with {0} bytes left to read", remaining));
               remaining -= read;
               offset += read;
           }
       	}

		public bool writeBinaryFile(string filePath, byte[] byteArr, ref string msg) {
			BinaryWriter bw = null;
			try {
				using (bw = new BinaryWriter(File.Open(filePath, FileMode.Create))) {
					bw.Write(byteArr);
					bw.Close();
					return true;
				}
			}
			catch(Exception exc) {
				// bw is still null if File.Open threw, so this Close throws
				// NullReferenceException, which is swallowed; msg is then set and false returned.
				try {
					bw.Close();
				}
				catch (Exception) {
				}
				msg = "Error writing to file:\n" + exc.Message;
			}

		return false;
		}
		
		internal bool writeAsciiFile(string filePath, string fileContents) {
			// Characters outside ASCII are written as "?".
			ASCIIEncoding AE = new ASCIIEncoding();
			byte[] AEarr = AE.GetBytes(fileContents);
			// This overload rethrows on failure instead of filling a message.
			return this.writeBinaryFile(filePath, AEarr);
		}

		public bool writeBinaryFile(string filePath, byte[] byteArr) {
			BinaryWriter bw = null;
			try {
				using (bw = new BinaryWriter(File.Open(filePath, FileMode.Create))) {
					bw.Write(byteArr);
					bw.Close();
					return true;
				}
			}
			catch(Exception exc) {
				if (bw != null)
					bw.Close();	
				throw exc;
			}
		}

		///<summary> Converts file content (which is binary) to string.
		///</summary>
		///<seealso cref="readBinaryFile2"></seealso>
		internal string readBinaryFile(string filePath) {
			string contents = null;
			if (filePath != null && filePath != string.Empty) {
				using(BinaryReader br = new BinaryReader(File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) {
					try {
						byte[] letter = null;
						// PeekChar decodes a character with the reader's encoding, so the loop
						// body runs at most once: ReadBytes takes the whole stream and the next
						// peek returns -1.
						while (br.PeekChar() != -1) { // PeekChar (a) returns next char w/o consuming it;   (b) returns -1 if no chars remain
							letter = new byte[br.BaseStream.Length];
							letter = br.ReadBytes((int) br.BaseStream.Length);						
							}

						#region decode msf encoded


						
						// Only files whose first 8 bytes read "VERSION=" are taken as plain text;
						// anything else is passed through msfSurveyFile.encode2 and flagged
						// isEncodedMsf. A file shorter than 8 bytes, or an empty file (letter
						// stays null), throws here and the catch rethrows it to the caller.
						byte[] headerBytes =  new byte[8];
						int i;
						for (i = 0; i < 8; i ++) {
							headerBytes[i] = letter[i];
						}

						string str = Encoding.Default.GetString(headerBytes);
						if (str != "VERSION=") {
							this.isEncodedMsf = true;
							msfSurveyFile msf = new msfSurveyFile();
							letter = msf.encode2(letter);
						}

						#endregion decode msf encoded
						
						contents = Encoding.Default.GetString(letter);						
						br.Close();

					}
					catch {
						br.Close();
						throw;
					}
				}
			}
			return contents;
		}

		///<summary> Returns list of lines contents of file path passed in param.
		///</summary>
		internal StringCollection getFileLines(string filePath) {
			StringCollection lines = new StringCollection();
			if (filePath != null && filePath != string.Empty) {
				// lines is already a new, empty collection, so an empty or null path returns it
				// empty and never null.
				lines = new StringCollection();
				using(StreamReader reader = new StreamReader(filePath, Encoding.Default)) {
					try {
						string line;
						while ((line = reader.ReadLine()) != null) {
							lines.Add(line);
						}
						reader.Close();
					}
					catch {
						reader.Close();
						throw;
					}
				}
			}
			return lines;
		}
		
		///<summary> Gets All lines from file and stores them as Strings in fileUtil "strCollLines" field.
		///</summary>
		internal bool setSeqFileLines() {
			this.strCollLines = this.getFileLines(this.filePath);
			// An empty file and a null path both report false.
			if (this.strCollLines.Count > 0)
				return true;
			else
				return false;
		}
	}

}
