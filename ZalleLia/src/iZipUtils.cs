using System;
using System.Collections;

namespace ICSharpCode.SharpZipLib.Zip
{
    /// <summary>
    /// Zip helpers for the map settings file (not part of SharpZipLib).
    /// </summary>
    public interface iZipUtils
    {
        /// <summary>
        /// The folder the last extractFilesToTempFolder wrote to, without a trailing separator;
        /// null before any extraction.
        /// </summary>
        string tempFolder
        {
            get;
        }

        void extractFilesToTempFolder(ArrayList fileExtensions, string password, string zipPath);
        void createZipFile(string zipPath);
        void addFileToZip(string zipPath, string srcFile, string entryName);
    }
}
