/*
 * Holds the program's shared state and helpers: the map being edited, the application settings,
 * message boxes, list and file dialogs, and the saving and loading of a map's settings. Main calls
 * init, which reads the version from the assembly, loads appSettings from the startup folder and
 * writes the transparent_1x1 resource to the file named by transparent_gif_name if it is missing;
 * in stand-alone mode Main then runs the main form. saveSettings writes the program version
 * followed by the imageMap with BinaryFormatter, and loadSettings reads that pair back through
 * deserialiseImap, falling back to loadSettingsFromZip when that gives null. While deserialising,
 * LoadComponentAssembly finds referenced assemblies in the program's own folder.
 */
using System;
using System.IO;
using System.Web;
using SliderBarCore;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using ICSharpCode.SharpZipLib.Zip;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using ZalleLia.Properties;
using System.Xml.Serialization;
namespace ZalleLia
{
    public class global
    {
        internal static Pen myPen;
        public static Version version = new Version(1, 0, 0, 0);           //current version of this software
        public static Version versionTemp = new Version();
        /// <summary>
        /// The map being edited; the filter dialogs work on its selectedShapes, and loadSettings
        /// swaps it for the loaded map through its ref parameter.
        /// </summary>
        public static imageMap imap = null;
        public static string accessName = null;
        public static List<imageMap> imaps = new List<imageMap>();
        internal static int shape_hittest_increment = 10;
        internal static string progName = "Map Control Editor";
        public static string defaultVname = "Vn";
        internal static string divIdPrefix = "d_";
        internal static Color formColour = Color.FromKnownColor(KnownColor.Control);
        internal static int numPolyPoints = 0;
        internal static bool isObfuscated = true;
        internal static appSettings appSett = new appSettings();
        internal static MessageBoxIcon MSGBOX_INFO = MessageBoxIcon.Asterisk;
        internal static MessageBoxIcon MSGBOX_EXCL = MessageBoxIcon.Exclamation;
        internal static MessageBoxIcon MSGBOX_WARNING = MessageBoxIcon.Exclamation;
        internal static errorHandler errHandler = new errorHandler();
        public static List<snapVariable> variables = new List<snapVariable>();
        internal static string COMBO_CLICK_HERE_TEXT = "--Click here--";
        internal static bool includeLine = true;
        public static string msfImagePlaceholder = "<<i>>";

        /// <summary>
        /// When true, Main runs the main form and the assembly resolver looks for .exe files; when
        /// false, the filter dialogs hide their icon and the resolver tries .dll first.
        /// </summary>
        public static bool isStandAloneMode = true;
        internal static frmHelp helpForm = null;
        public struct winRect
        {
            public bool isSet;
            public int left, top, width, height;
        }
        /// <summary>
        /// Main runs a form only in stand-alone mode; otherwise it returns as soon as init is done.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // represents entry point

            init();
            if (isStandAloneMode)
            {
                System.Windows.Forms.Application.Run(new frmImageMaps(true));
            }



        }//end main

        public static void init()
        {
            //load app settings
            Assembly a = Assembly.GetExecutingAssembly();
            version = new Version(a.GetName().Version.ToString());

            // The trailing backslash lets file names be appended straight onto the path.
            string appPath = System.Windows.Forms.Application.StartupPath + @"\";
            appSett = new appSettings(appPath);
            appSett.load();

            //initialise necessary files


            fileUtils fu = new fileUtils();
            string transpFilePath = fu.getDirOnly(appSett.appPath, false, true) + appSett.transparent_gif_name;

            // The file is written only when missing, so an existing copy is kept as it is.
            if (!fu.checkFileExists(transpFilePath))
            {
                File.WriteAllBytes(transpFilePath, Resources.transparent_1x1);
            }


        }


        /// <summary>
        /// Makes a deep copy by serialising to memory and reading it back with a Clone streaming
        /// context; every object in the graph must be serialisable, or Serialize throws. A null
        /// argument gives null.
        /// </summary>
        public static Object cloneObjectBySerialize(Object ob)
        {
            Object newOb2 = null;
            if (ob != null)
            {
                MemoryStream ms2 = new MemoryStream();
                BinaryFormatter bf2 = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
                bf2.Serialize(ms2, ob);
                ms2.Seek(0, System.IO.SeekOrigin.Begin);
                newOb2 = bf2.Deserialize(ms2);
                ms2.Close();
                return newOb2;
            }
            return null;
        }
        /// <summary>
        /// Gives one of the four formats the editor handles from the bitmap's RawFormat; any other
        /// format, or a null bitmap, gives null. A bitmap made in memory rather than loaded from a
        /// file reports MemoryBmp, so it also gives null.
        /// </summary>
        public static ImageFormat getBitmapFormat(Bitmap bmp)
        {
            if (bmp != null)
            {
                if (bmp.RawFormat.Equals(ImageFormat.Gif))
                {
                    return ImageFormat.Gif;
                }
                if (bmp.RawFormat.Equals(ImageFormat.Bmp))
                {
                    return ImageFormat.Bmp;
                }
                if (bmp.RawFormat.Equals(ImageFormat.Jpeg))
                {
                    return ImageFormat.Jpeg;
                }
                if (bmp.RawFormat.Equals(ImageFormat.Png))
                {
                    return ImageFormat.Png;
                }
            }
            return null;

        }
        internal static void msgBox(string msgStr, MessageBoxIcon icon)
        {
            MessageBox.Show(msgStr, progName, MessageBoxButtons.OK, icon);
        }

        public static void handleException(Exception e)
        {
            // handle all errors
            msgBox_error(e.Message);
        }
        /// <summary>
        /// Accepts the same four formats as getBitmapFormat: GIF, BMP, JPEG and PNG.
        /// </summary>
        public static bool isLegalImageFormat(ImageFormat test)
        {
            if (test.Equals(ImageFormat.Gif))
            {
                return true;
            }
            if (test.Equals(ImageFormat.Bmp))
            {
                return true;
            }
            if (test.Equals(ImageFormat.Jpeg))
            {
                return true;
            }
            if (test.Equals(ImageFormat.Png))
            {
                return true;
            } 
            return false;
        }
        /// <summary>
        /// Maps any format outside those four to Bmp, so Tiff, for example, comes back as Bmp.
        /// </summary>
        public static ImageFormat checkLegalImageFormat(ImageFormat test)
        {
            if (test.Equals(ImageFormat.Gif))
            {
                return ImageFormat.Gif;
            }
            if (test.Equals(ImageFormat.Bmp))
            {
                return ImageFormat.Bmp;
            }
            if (test.Equals(ImageFormat.Jpeg))
            {
                return ImageFormat.Jpeg;
            }
            if (test.Equals(ImageFormat.Png))
            {
                return ImageFormat.Png;
            } 
            return ImageFormat.Bmp;
        }

        internal static string getProgramFilesDir()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\";
        }
        internal static string getMyDocumentsDir()
        {
            return System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\";
        }

        /// <summary>
        /// An existing folder in initialPath becomes the dialog's start folder; an existing file
        /// has its name filled in. Gives the chosen path, or null if the dialog is cancelled.
        /// </summary>
        public static string getOpenFilePath(string initialPath, string filterStr)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.ShowReadOnly = false;
            dlg.Filter = filterStr;

            fileUtils fl = new fileUtils();
            if (fl.checkDirExists(initialPath))
            {
                dlg.InitialDirectory = initialPath;
            }
            if (fl.checkFileExists(initialPath))
            {
                string fname = fl.getFileName(initialPath);
                dlg.FileName = fname;
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                return dlg.FileName;
            }
            return null;
        }

        public static void msgBox_error(Exception e1)
        {
            MessageBox.Show(e1.Message, progName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        internal static void msgBox_error(string msgStr)
        {
            MessageBox.Show(msgStr, progName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        internal static void msgBox_Excl(string msg)
        {
            MessageBox.Show(msg, progName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        /// <summary>
        /// Yes/No with No as the default button, so Enter answers No.
        /// </summary>
        internal static bool msgBox_YesNo(string msgStr)
        {
            return (MessageBox.Show(msgStr, progName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2) == DialogResult.Yes);
        }
        /// <summary>
        /// As msgBox_YesNo, but Yes is the default button.
        /// </summary>
        internal static bool msgBox_YesNo2(string msgStr)
        {
            return (MessageBox.Show(msgStr, progName, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) == DialogResult.Yes);
        }
        /// <summary>
        /// Selects the first item whose display text equals itemText exactly; with no match it
        /// returns false and leaves the selection unchanged.
        /// </summary>
        internal static bool selectListItem(ref ListBox lst, string itemText)
        {
            for (int i = 0; i < lst.Items.Count; i++)
            {
                Object itm = lst.Items[i];
                string txt = lst.GetItemText(itm);
                if (itemText == txt)
                {
                    lst.SetSelected(i, true);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// As selectListItem, but sets the combo's SelectedIndex, which raises its
        /// SelectedIndexChanged event.
        /// </summary>
        internal static bool setComboItem(ComboBox cmb, string itemText)
        {
            for (int i = 0; i < cmb.Items.Count; i++)
            {
                Object itm = cmb.Items[i];
                string txt = cmb.GetItemText(itm);
                if (itemText == txt)
                {
                    cmb.SelectedIndex = i;
                    return true;
                }
            }
            return false;
        }

        //These lines are used to tell the application the name of where to find slider control .dll
        //at runtime
        private static Assembly LoadComponentAssembly(object sender, ResolveEventArgs args)
        {
            // args.Name is a full assembly name, so the text before the first comma is the simple
            // name: "SliderBarCore, Version=…" gives "SliderBarCore", which is then looked for
            // beside the running assembly.
            string id = args.Name.Substring(0, args.Name.IndexOf(','));
            fileUtils fu = new fileUtils();
            string path = fu.getDirOnly(Assembly.GetExecutingAssembly().Location,false,true);

            string dllFileName = isStandAloneMode ? ".exe" : ".dll";
            string thePath = path + id + dllFileName;

            // ZalleLia (and SliderBarCore) are built as an .exe, so hosted there is no .dll of that name beside it.
            if (!File.Exists(thePath)) thePath = path + id + ".exe";

            return Assembly.LoadFrom(thePath);
        }


        //public utilities
        public static bool loadSettings(frmImageMaps mainForm, string filePath, ref imageMap imap, ref bool isSerialised)
        {

            // The whole file is read into memory first, because deserialiseImap works on a byte
            // array.
            fileUtils fl = new fileUtils();
            byte[] bfr = fl.readBinaryFile2(filePath);

            // Values taken from the current map so loading a settings file carries them over to
            // the new map instead of dropping them.
            snapVariable codeVar = null;
            gradientFiller grad = null;
            imageMap oldImap = imap;
            string oldSettingsFilePath = imap != null ? imap.settingsPath : null;
            snapVariable backup = null;
            if (imap!=null && imap.varBackupToCompareCodes!=null)
            { 
                backup = imap.varBackupToCompareCodes.clone();
            }
            if (imap != null)
            {
                codeVar = imap.snapVar;
                grad = imap.gradientFill;
            }

            // Errors are suppressed here: a null buffer gives a new default map, which takes the
            // serialised path below, while an empty buffer or one that fails to deserialise gives
            // null, which takes the zip path.
            imap = deserialiseImap(bfr,true);
            if (imap == null)
            {
                // Zip path: a fresh map gets the carried-over values and a cloned code backup, and
                // the result is whatever loadSettingsFromZip reports; isSerialised is left
                // untouched.
                imap = new imageMap();
                imap.snapVar = codeVar;
                imap.varBackupToCompareCodes = backup;
                imap.gradientFill = grad;
                imap.history = new historyCollection(mainForm,appSett.undoHistoryLength);
                bool res= imap.loadSettingsFromZip(filePath);

                return res;
            }

                // isSerialised is only ever set to true, never to false, so the caller must set it
                // before calling.
                isSerialised = true;

                // The previous gradient fill is kept only when the file has none, and its legend
                // is hidden.
                if (imap.gradientFill == null && grad!=null)
                {
                    imap.gradientFill = grad;
                    if (imap.gradientFill.legend != null)
                    {
                        imap.gradientFill.legend.Visible = false;
                    }
                }


                // snapVar is always taken from the previous map, even when that is null. The code
                // backup is passed on without cloning here, unlike on the zip path.
                imap.snapVar = codeVar;
                if (oldImap != null)
                {
                    imap.varBackupToCompareCodes = oldImap.varBackupToCompareCodes;
                }
                // The loaded map gets a new history sized by undoHistoryLength, and settingsPath
                // is set back to the previous map's value instead of the one stored in the file.
                imap.history = new historyCollection(mainForm,appSett.undoHistoryLength);
                imap.settingsPath = oldSettingsFilePath;

                return true;
        }

        public static bool saveSettings(imageMap imap, string filePath)
        {
            // isSavingVariableCodes is on only while serialiseImap runs.
            imap.isSavingVariableCodes = true;
            byte[] bfr = serialiseImap(version, imap);
            imap.isSavingVariableCodes = false;
            if (bfr != null)
            {
                fileUtils fl = new fileUtils();
                fl.writeBinaryFile(filePath, bfr);
                return true;
            }
            return false;
        }
        #region SerialisationHelpers
        /// <summary>
        /// Reads two objects in the order serialiseImap writes them, a Version and then the
        /// imageMap, through styleFileBinder for this assembly. The resolver is attached only while
        /// this runs. Any exception gives null, with a message unless suppressErrorMsg is set.
        /// </summary>
        public static imageMap deserialiseImap(byte[] data, bool suppressErrorMsg)
        {
            try
            {
                imageMap imap2 = null;
                if (data == null)
                {
                    return getDefaultImap();
                }
                Stream sr = new MemoryStream(data);

                ResolveEventHandler resolve = new ResolveEventHandler(LoadComponentAssembly);
                AppDomain.CurrentDomain.AssemblyResolve += resolve;


                if (validateBuffer(data))
                {
                    IFormatter formatter = new BinaryFormatter();
                    formatter.Binder = new styleFileBinder(typeof(global).Assembly);
                    // The file's version goes into the shared versionTemp as well as onto the
                    // loaded map.
                    versionTemp = (Version)formatter.Deserialize(sr);
                    imap2 = (imageMap)formatter.Deserialize(sr);
                    imap2.version = versionTemp;
                    sr.Close();
                }
                AppDomain.CurrentDomain.AssemblyResolve -= resolve;
                if (imap2 != null && imap2.shapes!=null)
                {
                    // The shape scales are adjusted to the map's imagePercentSize after loading.
                    imap2.shapes.FixBaseScale(imap2.imagePercentSize);
                }
                return imap2;
            }
            catch (Exception)
            {
                if (!suppressErrorMsg)
                {
                    msgBox_Excl("Failed to load style file: unrecognised format.");
                }
                return null;

            }
 
        }
        /// <summary>
        /// The stream holds the version followed by the map. GetBuffer still works after Close and
        /// returns the stream's whole internal array, which can run past the written bytes;
        /// deserialiseImap reads only the two objects and ignores the rest.
        /// </summary>
        public static byte[] serialiseImap(Version ver, imageMap imap)
        {
            if (imap != null)
            {
                IFormatter formatter = new BinaryFormatter();
                MemoryStream stream = new MemoryStream();
                formatter.Serialize(stream, ver);
                if (imap != null)
                {
                    formatter.Serialize(stream, imap);
                }
                stream.Close();

                return stream.GetBuffer();
            }
            return null;
        }
        public static imageMap getDefaultImap()
        {
            imageMap i = new imageMap();
            return i;
        }
        /// <summary>
        /// A null or empty buffer fails, so deserialiseImap returns null for it without trying to
        /// deserialise.
        /// </summary>
        private static bool validateBuffer(byte[] data)
        {
            if (data == null || data.Length <= 0)
            {
                return false;
            }
            return true;
        }
        #endregion

    }//end class

}//end namespace
