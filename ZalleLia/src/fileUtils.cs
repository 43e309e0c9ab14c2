using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using System.Security.Cryptography;

using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

using ZalleLia;

using SliderBarCore;
namespace ZalleLia
	{
	public class fileUtils
		{
		internal StringCollection strCollLines;
		internal stringUtils sUtils = new stringUtils();
		internal string filePath;
		internal string lastModified;
		internal string lastModifiedByThisProg;
		internal string extension;
		public fileUtils()
			{
			}

		public fileUtils(string filePath)
			{
			this.filePath = filePath;
			// Evaluated once here; changing filePath later does not update extension.
			this.extension = getFileExtension();
			}

		internal void setLastModified()
			{
			this.lastModified = getFileLastWriteTime(filePath);
			}
		internal void setLastModifiedByThisProgram()
			{
			this.lastModifiedByThisProg = getFileLastWriteTime(filePath);
			// Both fields take the same write time, so a later difference between them shows a
			// change made outside this program.
			setLastModified();
			}
		
		/// <summary>
		/// Get only the directory portion (not including file).
		/// </summary>
		/// <param name="filePath">The full path to the file.</param>
		/// <param name="URLformat">True to have the path formatted as a URL.</param>
		/// <param name="endWithSlash">True to end the path with a slash <b>\</b> (for local) or <b>/</b> (for URL).</param>
		/// <returns></returns>
		public string getDirOnly(string filePath, bool URLformat, bool endWithSlash)
			{
			string dirPath = null;
			if(filePath != null && (filePath.Trim() != String.Empty && filePath.Trim().Length > 0))
				{
				FileInfo fi2 = new FileInfo(filePath);
				dirPath = fi2.DirectoryName;
				}
			if (dirPath != null && dirPath.Length > 0)
				{
				if (endWithSlash)
					{
					// Adds a separator only when one is not already there, so a root such as "C:\"
					// is not doubled.
					string lastChar = dirPath.Substring(dirPath.Length - 1, 1);
					if (lastChar != Path.DirectorySeparatorChar.ToString())
						dirPath = dirPath + Path.DirectorySeparatorChar;
					}
				if (URLformat)
					{
					// The slash is added before conversion, so in URL form the path ends with "/".
					dirPath = dirPath.Replace("\\", "/");
					dirPath = "file:///" + dirPath;
					}
				}
			return dirPath;
			}

			
		internal virtual string test()
			{
			return "fileUtils";
			}
			
		internal string getFileLastWriteTime(string filePath)
			{
			string lastWriteTimeStr = null;
			if(filePath != null && filePath != String.Empty)
				{
				FileInfo fi = new FileInfo(filePath);
				lastWriteTimeStr = fi.LastWriteTime.ToString();
				}
			return lastWriteTimeStr;
			}

		internal bool checkFolderExists(string filePath)
			{
			if(filePath != null && filePath != String.Empty)
				{
				FileInfo fi = new FileInfo(filePath);
				if(fi.Directory != null)
					{
					if(fi.Directory.Exists)
						{
						return true;
						}
					}
				}
			return false;
			}

		internal string changePathFormatToLocal(string urlFormatPath)
			{
			if(urlFormatPath != null)
				{
				int indx2 = urlFormatPath.LastIndexOf(":");
				if (indx2 > 0)
					{
					// Searches backwards from the colon, so only the prefix before the drive
					// letter is dropped.
					int indx1 = urlFormatPath.LastIndexOf("/", indx2);
					if (indx1 >= 0)
						{
						urlFormatPath = urlFormatPath.Substring(indx1 + 1);
						}
					}
				urlFormatPath = urlFormatPath.Replace('/', Path.DirectorySeparatorChar);
				}
			return urlFormatPath;
			}

		/// <summary>
		/// Checks whether the file exists at the path specified.
		/// </summary>
		/// <param name="filePath">The full path to the file.</param>
		/// <returns>True if the specified file exists.</returns>
		public bool checkFileExists(string filePath)
			{
			if(filePath != null && filePath != String.Empty)
				{
				string badChars = null;
				if (isValidPathChars(filePath, ref badChars))
					{
					FileInfo fi = new FileInfo(filePath);
					if (fi.Exists)
						{
						return true;
						}
					}
				}
			return false;
			}
		
		/// <summary>
		/// Checks whether the directory exists at the path specified.
		/// </summary>
		/// <param name="path">The full path to the directory.</param>
		/// <returns>True if the specified directory exists.</returns>
		public bool checkDirExists(string path)
			{
			if(path != null)
				{
				path = path.Trim();
				if (path != String.Empty && isValidPath(path))
					{
					FileInfo fi = new FileInfo(path);
					DirectoryInfo di = new DirectoryInfo(path);
					if (di.Exists)
						{
						return true;
						}
					}
				}
			return false;
			}
		
		/// <summary>
		/// Creates a directory at the specified path.
		/// </summary>
		/// <param name="dirPath">The full path to the directory to be created.</param>
		/// <returns>True if successful.</returns>
		public bool createDir(string dirPath)
			{
			if(dirPath != null)
				{
				if(dirPath.Trim() != String.Empty)
					{
					DirectoryInfo di = new DirectoryInfo(dirPath);
					if(!di.Exists)
						{
						di.Create();
						return true;
						}
					}
				}
			return false;
			}		

		internal bool checkSurveyFile(ref string msgStr)
			{
			return true;
			}

		internal bool verifyFile(FileAccess accessType, ref string msgStr)
			{
			if(filePath == null)
				{
				msgStr = "File path is null.";
				}
			else
				{
				FileInfo fi = new FileInfo(filePath);
				// The checks run in order: missing file, then empty file, then a trial read; only
				// the first problem found is reported.
				if(accessType == FileAccess.Read && fi.Exists == false)
					msgStr = "File does not exist.";
				else if(accessType == FileAccess.Read && fi.Length == 0)
					msgStr = "File is empty";
				else if(accessType == FileAccess.Read)
					{
					try
						{
						FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
						try
							{
							stream.ReadByte();
							}
						catch(Exception exc)
							{
							msgStr = "Cannot open the file for read access:\n"+exc.Message;
							}
						finally
							{
							stream.Close();
							}
						}
					catch(Exception exc)
						{
						msgStr = "Cannot open the file for read access:\n"+exc.Message;
						}
					}
				else if(accessType == FileAccess.Write)
					{
					FileStream stream = null;
					try
						{
						// Opening with write access proves access without changing the file's
						// contents. A file that does not exist is reported in msgStr.
						stream = new FileStream(filePath, FileMode.Open, FileAccess.Write);
						stream.Close();
						}
					catch(Exception exc)
						{
						msgStr = "Cannot open file for write access:\n"+exc.Message;
						}
					finally
						{
						if(stream != null)
							stream.Close();
						}
					}
				}

			// Success depends only on msgStr staying null, so callers must pass it in as null.
			if(msgStr == null)
				{
				return true;
				}
			else
				{
				return false;
				}
			}
			
		internal virtual void setLineList(StringCollection lines)
			{
			}

		internal virtual bool isValidFileName(string filePath)
			{
			if(filePath != null && filePath != String.Empty)
				{
				string badChars = null;
				if (isValidPathChars(filePath, ref badChars))
					{
					FileInfo fi = new FileInfo(filePath);
					if (fi.Name != null)
						{
						if (fi.Name.Length > 0)
							{
							// FileInfo.Extension returns an empty string, not null, when the name
							// has no extension.
							return getFileExtension(filePath) != null;
							}
						}
					}
				}
			return false;
			}

		internal virtual bool renameFiles(string oldFilePath, string newFilePath)
			{
			if (checkFileExists(oldFilePath))
				{
				// Any file already at the new path is deleted first, so a rename replaces the
				// target; if that delete fails, the second check keeps Move from running and false
				// is returned.
				if (checkFileExists(newFilePath))
					deleteFile(newFilePath);
				if (!checkFileExists(newFilePath))
					{
					System.IO.File.Move(oldFilePath, newFilePath);
					return true;
					}
				}
			return false;
			}

		public byte[] readBinaryFile2(string filePath)
			{
			byte[] bytesBuf = null;
			if(filePath != null && filePath != String.Empty)
				{
				using (BinaryReader reader = new BinaryReader(File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
					{
					try
						{
						int bytePeeked;
						// PeekChar decodes a character rather than a byte, so it can throw on byte
						// sequences that are not valid in the reader's encoding; any exception is
						// shown in a message box and null is returned.
						while ((bytePeeked = reader.PeekChar()) != -1)
							{
							// The loop body reads the whole remaining stream in one call, so it
							// runs once for a non-empty file; an empty file leaves the result
							// null.
							bytesBuf = new byte[reader.BaseStream.Length];
							bytesBuf = reader.ReadBytes((int) reader.BaseStream.Length);
							}
						}
						
					catch (Exception exc)
						{
						global.msgBox(exc.Message, MessageBoxIcon.Hand);
						}
					reader.Close();
					}
				}
			return bytesBuf;
			}

		internal string readBinaryFile(string filePath)
			{
			string fileStr = null;
			if(filePath != null && filePath != String.Empty)
				{
				using (BinaryReader reader = new BinaryReader(File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
					{
					try
						{
						int bytePeeked;
						byte[] bytesBuf=new byte[0];
						while ((bytePeeked = reader.PeekChar()) != -1)
							{
							// Reads the full stream in one pass; the loop runs once and exits when
							// PeekChar reports the end.
							bytesBuf = new byte[reader.BaseStream.Length];
							bytesBuf = reader.ReadBytes((int) reader.BaseStream.Length);
							}
						// Copies at most the first 8 bytes, so a shorter or empty file is read
						// as it is.
						byte[] headerBytes = new byte[8];
						for (int ii = 0; ii < 8 && ii < bytesBuf.Length; ii++)
							{
							headerBytes[ii] = bytesBuf[ii];
							}
						Encoding d = System.Text.Encoding.Default;
						// Decodes with the system ANSI code page, the same encoding the text
						// writers and readers in this class use.
						fileStr = d.GetString(bytesBuf);
						reader.Close();
						}
					catch
						{
						reader.Close();
						throw;
						}
					}
				}
			return fileStr;
			}

		///<summary>
		///Get the name of the file. This strips the name of the file from the path.
		///</summary>
		/// <returns>The name of the file, or null if the path is null.</returns>
		public string getFileName(string filePath)
			{
			stringUtils s2 = new stringUtils();
			if(filePath != null)
				{
				string fileName = s2.getRightStr(filePath, "\\", "/");
				if(fileName == null)
					{
					fileName = filePath;
					}
				return fileName;
				}
			return null;
			}

		public bool isValidPath(string path)
			{
			if(path != null)
				{
				// Accepts a drive-letter or backslash-rooted path, e.g. "C:\maps", "\maps" or
				// "\\server\share" (this system's separator counts as a backslash); relative paths fail.
				path = path.Replace(Path.DirectorySeparatorChar, '\\');
				Regex r = new Regex(@"^(([a-zA-Z]\:)|(\\))?(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$");
				if(r.IsMatch(path))
					{
					return true;
					}
				}
			return false;
			}		

		internal virtual bool isValidFileName()
			{
			if(filePath != null && filePath != String.Empty)
				{
				FileInfo fi = new FileInfo(filePath);
				if (fi.Name != null && fi.Name != String.Empty)
					{
					return getFileExtension(filePath) != null;
					}
				}
			return false;
			}

		/// <summary>
		///Checks whether the new path contains any characters that are illegal in Windows-based filenames.
		///</summary>
		///<param name="filePath">The full path to the file.</param>
		/// <returns>False if any illegal characters are found.</returns>
		internal bool isValidPathChars(string filePath, ref string illegalCharsStrForMessage)
			{
			char[] a = Path.GetInvalidPathChars();
			string b = new string(a);
			// Adds wildcard and URL characters to the platform list so that names such as "a*.htm"
			// or "maps/a.htm" are refused here, before FileInfo sees them ("/" only where it is not
			// the path separator).
			string c = (Path.DirectorySeparatorChar == '/') ? "*?\"<>|" : "/*?\"<>|";

			b = b+c;
			a = b.ToCharArray();
			// On failure, every character in the combined set is listed in the message, not only
			// the ones found in the path.
			if (filePath.IndexOfAny(a) >= 0)
				{
				for(int ii=0; ii<a.Length; ii++)
					{
					illegalCharsStrForMessage += a[ii];
					if(ii < a.Length)
						illegalCharsStrForMessage += " ";
					}
				return false;
				}
			return true;
			}
		
		///<summary>
		///Get the file extension. This examines the string which holds the path to the file.
		///</summary>
		///<param name="filePath">The full path to the file.</param>
		/// <returns>The file extension, including the '.', as a string.</returns>
		public string getFileExtension(string filePath)
			{
			FileInfo fi = new FileInfo(filePath);
			return fi.Extension;
			}

		public string getFileExtension()
			{
			FileInfo fi = new FileInfo(filePath);
			return fi.Extension;
			}

		///<summary>
		///Change the file extension of the file.
		///</summary>
		///<param name="filePath">The full path to the file.</param>
		///<param name="newExtension">The new file extension, including the '.'. If it
		/// doesn't start with the '.' it will be added.</param>
		/// <returns>The full path to the file, with new path extension, as a string.</returns>
		internal string changeFileExtension(string filePath, string newExtension)
			{
			stringUtils s = new stringUtils(filePath);
			if(filePath != null && filePath.Length > 0)
				{
				if(newExtension != null && newExtension.Length > 0)
					{
					int index = filePath.LastIndexOf(".");
					// A dot at index 0 or no dot at all returns null; the text from the last dot
					// on is treated as the old extension.
					if(index > 0)
						{
						string s3 = filePath.Substring(index);
						// Adds a leading dot, so "png" and ".png" give the same result.
						if (newExtension.Substring(0, 1) != ".")
							{
							newExtension = "." + newExtension;
							}
						return changeFileExtension(filePath, s3, newExtension);
						}
					}
				}
			return null;
			}

		///<summary>
		///Change the file extension of the file.
		///</summary>
		///<param name="filePath">The full path to the file.</param>
		///<param name="oldExtension">The file extension to change.</param>
		///<param name="newExtension">The new file extension, including the '.'. If it
		/// doesn't start with the '.' it will be added.</param>
		/// <returns>The full path to the file, with new file extension, as a string.</returns>
		internal string changeFileExtension(string filePath, string oldExtension, string newExtension)
			{
			stringUtils s = new stringUtils(filePath);
			// The first argument is passed as false to the string replace; which occurrence of the
			// old extension is changed depends on stringUtils.replace.
			return s.replace(false, filePath, oldExtension, newExtension);
			}

		///<summary>
		///Append strings to the end of the specified file.
		///</summary>
		///<param name="filePath">The full path to the file.</param>
		///<param name="textToAppend">The string collection to write to the file.</param>
		/// <returns>True if successful.</returns>
		internal bool appendToFile(string filePath, string[] textToAppend)
			{
			StreamWriter sw = File.AppendText(filePath);
			if(textToAppend.Length > 0)
				{
				for(int ii=0; ii<textToAppend.Length; ii++)
					{
					sw.WriteLine(textToAppend[ii]);
					}
				}
			sw.Close();
			return true;
			}

		///<summary>
		///Append strings to the end of the specified file.
		///</summary>
		///<param name="filePath">The full path to the file.</param>
		///<param name="textToAppend">The string to write to the file.</param>
		/// <returns>True if successful.</returns>
		internal bool appendToFile(string filePath, string textToAppend)
			{
			StreamWriter sw = File.AppendText(filePath);
			sw.WriteLine(textToAppend);
			sw.Close();
			return true;
			}

		///<summary>
		///Deletes folder specified by path.
		///</summary>
		///<param name="folderPath">The full path to the folder.</param>
		/// <returns>True if successful.</returns>
		internal bool deleteFolder(string folderPath)
			{
			// Deletes recursively, including all subfolders and files; any error is thrown to the
			// caller.
			Directory.Delete(folderPath, true);
			return true;
			}
		
		///<summary>
		///Deletes file specified by path. If the file doesn't exist, nothing is done.
		///</summary>
		///<param name="filePath">The full path to the file.</param>
		/// <returns>True if the file was deleted.</returns>
		internal bool deleteFile(string filePath)
			{
			if(File.Exists(filePath))
				{
				try
					{
					File.Delete(filePath);
					return true;
					}
				catch(Exception ex)
					{
					// A failed delete is reported to the user and returns false instead of
					// throwing.
					global.msgBox_error("Error deleting temp file:\n" + ex.Message);
					}
				}
			return false;
			}

		///<summary>
		///If the file doesn't already exist, create it. If it does exist, nothing is done.
		///</summary>
		///<param name="filePath">The full path to the file.</param>
		/// <returns>True if file was created. False otherwise (e.g. if file has already been created).</returns>
		public bool checkCreateFile(string filePath)
			{
			if(!File.Exists(filePath))
				{
				// Closes the handle that File.Create returns right away so the new file is not
				// left locked.
				File.Create(filePath).Close();
				return true;
				}
			return false;
			}
		
		internal bool writeLines(StringCollection linesStrColl)
			{
			// Writes in the system ANSI code page, as the overload that takes a path does, so
			// getFileLines reads the lines back as they were.
			StreamWriter sw = new StreamWriter(this.filePath, false, System.Text.Encoding.Default);
			for(int ii=0; ii<linesStrColl.Count; ii++)
				{
				sw.WriteLine(linesStrColl[ii]);
				}
			sw.Close();
			return true;
			}
		
		/// <summary>
		/// Writes lines to a file. This uses local encoding.
		/// </summary>
		/// <param name="filePath">The full path to the file.</param>
		/// <param name="linesStrColl">The string collection with the lines to be written.</param>
		/// <returns>True if successful.</returns>	
		internal bool writeLines(string filePath, StringCollection linesStrColl)
			{
			StreamWriter sw = new StreamWriter(filePath, false, System.Text.Encoding.Default);
			for(int ii=0; ii<linesStrColl.Count; ii++)
				{
				sw.WriteLine(linesStrColl[ii]);
				}
			sw.Close();
			return true;
			}
		
		internal bool writeLines(List<string> linesStrColl)
			{
			StreamWriter sw = new StreamWriter(this.filePath, false, System.Text.Encoding.Default);
			for(int ii=0; ii<linesStrColl.Count; ii++)
				{
				sw.WriteLine(linesStrColl[ii]);
				}
			sw.Close();
			return true;
			}
		
		internal bool writeLine(string filePath, string lineStr)
			{
			// Writes only when the file already exists, and then replaces its whole contents with
			// this one line.
			if(File.Exists(filePath))
				{
				StreamWriter sw = File.CreateText(filePath);
				sw.WriteLine(lineStr);
				sw.Close();
				return true;
				}
			return false;
			}

		public static void ReadWholeArray(Stream stream, byte[] data)
			{
			int offset=0;
			int remaining = data.Length;
			while (remaining > 0)
				{
				int read = stream.Read(data, offset, remaining);
				// A zero-byte read means the stream has ended before the buffer was filled, so it
				// throws rather than looping forever.
				if (read <= 0)
					throw new EndOfStreamException(String.Format("End of stream reached with {0} bytes left to read", remaining));
				remaining -= read;
				offset += read;
				}
			}

		internal bool writeFile(string filePath, string fileContents)
			{
			StreamWriter sw = File.CreateText(filePath);
			// WriteLine adds a line break after the contents, so the file is one newline longer
			// than the string.
			sw.WriteLine(fileContents);
			sw.Close();
			return true;
			}

			
		public bool writeBinaryFile(string filePath, byte[] byteArr)
			{
			BinaryWriter writer = null;
			try
				{
				// FileMode.Create truncates an existing file; a null array leaves an empty file.
				using (writer = new BinaryWriter(File.Open(filePath, FileMode.Create)))
					{
					if (byteArr != null)
						{
						writer.Write(byteArr);
						}
					writer.Close();
					return true;
					}
				}
			catch (Exception exc)
				{
				if (writer != null)
					{
					writer.Close();
					}
				// Rethrowing with "throw exc" resets the stack trace to this method.
				throw exc;
				}
			}

		internal StringCollection getFileLines(string filePath)
			{
			// An empty or null path returns an empty collection rather than null.
			StringCollection col = new StringCollection();
			if(filePath != null && filePath != String.Empty)
				{
				col = new StringCollection();
				using(StreamReader sr = new StreamReader(filePath, System.Text.Encoding.Default))
					{
					try
						{
						string lineOfFile;
						while((lineOfFile = sr.ReadLine()) != null)
							{
							col.Add(lineOfFile);
							}
						sr.Close();
						}
					catch
						{
						sr.Close();
						throw;
						}
					}
				}
			return col;
			}

		///<summary>
		///Read from the specified file its contents and return as a string.
		///</summary>
		///<param name="filePath">The full path to the file.</param>
		///<returns>A string with all the contents of the file.</returns>
		internal string getFileContents(string filePath)
			{
			string fileStr = null;
			if(filePath != null && filePath != String.Empty)
				{
				using(StreamReader sr = new StreamReader(filePath, System.Text.Encoding.Default))
					{
					try
						{
						fileStr = sr.ReadToEnd();
						sr.Close();
						}
					catch
						{
						sr.Close();
						throw;
						}
					}
				}
			return fileStr;
			}
		
		internal List<string> getFileLines2(string filePath)
			{
			List<string> col = new List<string>();
			if(filePath != null && filePath != String.Empty)
				{
				using(StreamReader sr = new StreamReader(filePath, System.Text.Encoding.Default))
					{
					try
						{
						string lineOfFile;
						while((lineOfFile = sr.ReadLine()) != null)
							{
							col.Add(lineOfFile);
							}
						sr.Close();
						}
					catch
						{
						sr.Close();
						throw;
						}
					}
				}
			return col;
			}

		internal bool setSeqFileLines()
			{
			strCollLines = getFileLines(this.filePath);
			// Returns false for an empty file, and also when no path has been set.
			if(strCollLines.Count > 0)
				{
				return true;
				}
			return false;
			}
		}
	}
