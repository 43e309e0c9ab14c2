using System;
using System.Collections;
using System.IO;

namespace ICSharpCode.SharpZipLib.Zip
{
    /// <summary>
    /// Zip helpers for the map settings file, on SharpZipLib (not part of SharpZipLib).
    /// </summary>
    public class ZipUtils : iZipUtils
    {
        private string m_tempFolder = null;

        public string tempFolder
        {
            get { return m_tempFolder; }
        }

        /// <summary>
        /// Extracts the entries whose extension (as ".png", any case) is in fileExtensions into a
        /// new folder under the system temp folder, all side by side whatever folder they had in
        /// the zip. An empty or null list extracts every file. An empty password means none. The
        /// caller deletes the folder when done with it.
        /// </summary>
        public void extractFilesToTempFolder(ArrayList fileExtensions, string password, string zipPath)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            m_tempFolder = folder;

            using (ZipFile zf = new ZipFile(zipPath))
            {
                if (!String.IsNullOrEmpty(password))
                {
                    zf.Password = password;
                }
                foreach (ZipEntry entry in zf)
                {
                    if (!entry.IsFile)
                    {
                        continue;
                    }
                    // entries written on Windows may use either separator
                    string name = entry.Name.Replace('\\', '/');
                    name = name.Substring(name.LastIndexOf('/') + 1);
                    if (name.Length == 0 || !isWantedExtension(fileExtensions, Path.GetExtension(name)))
                    {
                        continue;
                    }
                    string destPath = Path.Combine(folder, name);
                    using (Stream zipStream = zf.GetInputStream(entry))
                    using (FileStream outStream = File.Create(destPath))
                    {
                        zipStream.CopyTo(outStream);
                    }
                }
            }
        }

        private static bool isWantedExtension(ArrayList fileExtensions, string ext)
        {
            if (fileExtensions == null || fileExtensions.Count == 0)
            {
                return true;
            }
            foreach (object o in fileExtensions)
            {
                string wanted = o as string;
                if (wanted == null)
                {
                    continue;
                }
                if (!wanted.StartsWith("."))
                {
                    wanted = "." + wanted;
                }
                if (String.Equals(wanted, ext, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates an empty zip file, replacing any file of that name.
        /// </summary>
        public void createZipFile(string zipPath)
        {
            using (ZipOutputStream zos = new ZipOutputStream(File.Create(zipPath)))
            {
                zos.Finish();
            }
        }

        /// <summary>
        /// Adds srcFile to the zip as entryName, replacing an entry of that name.
        /// </summary>
        public void addFileToZip(string zipPath, string srcFile, string entryName)
        {
            using (ZipFile zf = new ZipFile(zipPath))
            {
                zf.BeginUpdate();
                if (zf.FindEntry(entryName, true) >= 0)
                {
                    zf.Delete(entryName);
                }
                zf.Add(srcFile, entryName);
                zf.CommitUpdate();
            }
        }
    }
}
