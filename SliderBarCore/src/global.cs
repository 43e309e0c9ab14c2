/*
 * Holds the program's shared static state and its helpers: startup, message boxes, bitmap sizing
 * and format lookup, saving and loading slider styles, and building the JavaScript that a
 * published survey runs. Main calls init first. init loads the app settings, creates prevFile,
 * makes the image and style directories absolute, loads the script file into jFile and fills
 * jsNames, and later code reads all of these. The variables and sliders lists are linked by each
 * variable's styleIndex, and getGeneralJavaScript walks both of them together with jFile's lines
 * to build the script text. deserialiseSlider reads back what serialiseSlider writes: a Version
 * followed by a sliderItem.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;



public class global
{
    /// <summary>
    /// init replaces this placeholder with the executing assembly's version.
    /// </summary>
    public static System.Version version = new Version(1,0,0,0);

    /// <summary>
    /// deserialiseSlider sets this from the Version stored at the front of each style stream it
    /// reads, so it describes the style loaded most recently.
    /// </summary>
    public static System.Version versionOfLoadedStyle = new System.Version();

    internal static bool showOriginalOnPreview = false;
    internal static bool isUnSavedChanges = false;

    /// <summary>
    /// When true, init skips the directory setup and the script file load.
    /// </summary>
    public static bool isPollMode = false;
    public static string relativeImgSubPath = null;
    internal static bool addingToFramedSurvey = false;
    public static int[] customColours = new int[0];

    /// <summary>
    /// Main opens a window only when this is true. LoadComponentAssembly also uses it to choose
    /// between the .exe and .dll extension.
    /// </summary>
    public static bool isStandAloneMode = true;

    /// <summary>
    /// Names that the generated JavaScript uses to call functions and arrays. init fills this, and
    /// the code built here calls them, so they must match names defined on the published page.
    /// </summary>
    public struct jsNameMapping
    {
        public string iniSlidersFunctionName;
        public string slidersArrayName;
        public string sliderItemFunctionName;
        public string loadSliderAndDataName;
        public string doIniPositioningName;
        public string mouseDownName;
        public string mouseMoveName;
        public string mouseUpName;
        public string viewDocName;
        public string replaceHtmlWithSliderName;
        public string updateSliderFromInputName;
        public string resetSlidersName;
        public string resetAllSlidersName;
        public string preloadImagesName;
        public string cLabelsName;
    }

    public static jsNameMapping jsNames;

    internal static bool isObfuscated = true;

    internal static appSettings appSett = new appSettings();

    internal static System.Windows.Forms.MessageBoxIcon MSGBOX_INFO = MessageBoxIcon.Asterisk;
    internal static System.Windows.Forms.MessageBoxIcon MSGBOX_EXCL = MessageBoxIcon.Exclamation;
    /// <summary>
    /// Uses the same icon as MSGBOX_EXCL.
    /// </summary>
    internal static System.Windows.Forms.MessageBoxIcon MSGBOX_WARNING = MessageBoxIcon.Exclamation;


    internal static void msgBox(string msgStr, System.Windows.Forms.MessageBoxIcon icon)
    {
        System.Windows.Forms.MessageBox.Show(msgStr, global.appSett.programName, System.Windows.Forms.MessageBoxButtons.OK, icon);
    }
    internal static void msgBox_Excl(string msg)
    {
        System.Windows.Forms.MessageBox.Show(msg, appSett.programName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
    }

    /// <summary>
    /// Shows only the exception's Message, with no stack trace or inner exception.
    /// </summary>
    public static void msgBox_error(Exception e1)
    {
        System.Windows.Forms.MessageBox.Show(e1.Message, global.appSett.programName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
    }

    /// <summary>
    /// No is the default button, so pressing Enter returns false.
    /// </summary>
    internal static bool msgBox_YesNo(string msgStr)
    {
        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(msgStr, global.appSett.programName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button2);

        return (result == System.Windows.Forms.DialogResult.Yes);
    }
    /// <summary>
    /// Unlike msgBox_YesNo, Yes is the default button here, so pressing Enter returns true.
    /// </summary>
    internal static bool msgBox_YesNo2(string msgStr)
    {
        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(msgStr, global.appSett.programName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxDefaultButton.Button1);

        return (result == System.Windows.Forms.DialogResult.Yes);
    }




    internal static SliderBarCore.surveyFile survFile = new SliderBarCore.surveyFile();

    internal static SliderBarCore.errorHandler errHandler = new SliderBarCore.errorHandler();

    internal static actionType action = new actionType();

    /// <summary>
    /// With an argument the published-survey window opens (a survey path fills its file box);
    /// without one the wizard opens.
    /// </summary>
    [STAThread]
    static void Main(string[] args)
    {
        // This must run before any window opens, because the forms read appSett, prevFile, jFile
        // and jsNames.
        global.init();

        if (isStandAloneMode)
        {
            try
            {
                if (args.Length > 0)
                    System.Windows.Forms.Application.Run(new SliderBarCore.frmMain(args[0]));
                else
                    System.Windows.Forms.Application.Run(new SliderBarCore.frmAddModify(true));
            }
            catch(Exception e1)
            {
                // Errors thrown while the first window is built or run are shown here instead of
                // ending the process without a message.
                global.msgBox("Error starting program:\n" + e1.Message, MessageBoxIcon.Error);
            }
        }
    }

    /// <summary>
    /// True only when the program is hosted, not stand-alone, and the preview file's active
    /// question is empty: it has no codes, a null vName and an input type of none.
    /// </summary>
    internal static bool isStyleMode()
    {
        return !isStandAloneMode && prevFile != null && prevFile.activeQuestion != null && prevFile.activeQuestion.isEmpty();
    }


    /// <summary>
    /// selectCurItems reselects these names in a list box.
    /// </summary>
    internal static StringCollection selectedQNames = new StringCollection();

    internal static bool fromMainForm = false;

    /// <summary>
    /// Indexed by each snapVariable's styleIndex. Code here skips indexes that fall outside this
    /// list.
    /// </summary>
    public static System.Collections.Generic.List<SliderBarCore.sliderItem> sliders = new System.Collections.Generic.List<SliderBarCore.sliderItem>();

    public static System.Collections.Generic.List<SliderBarCore.snapVariable> variables = new System.Collections.Generic.List<SliderBarCore.snapVariable>();


    public static string defaultVname = "Vn";

    public static string absoluteImagePath = null;
    public static string accessName = null;
    /// <summary>
    /// For each variable on the page (0 means every page) that has a valid style, this sets the
    /// style slider's default mapping for that variable, builds the variable's code label text, and
    /// then replaces the slider's pointCodes with getSaveCopy(false) before a later variable uses
    /// the same style.
    /// </summary>
    private static void setCodeLabelArrayStr(int pageNum)
    {
        for (int ctr = 0; ctr < global.variables.Count; ctr++)
        {
            var vbl = global.variables[ctr];

            if (vbl == null || vbl.styleIndex < 0 || vbl.styleIndex >= global.sliders.Count)
                continue;

            if (pageNum != 0 && vbl.pageNumber != pageNum)
                continue;

            var sli = global.sliders[vbl.styleIndex];

            if (sli == null) continue;

            sli.pointCodes.setDefaultMapping(vbl);
            vbl.codeLabelArrayStr = sli.getIniSlidersText_codeLabels(vbl, sli.pointCodes, true, false, false);
            sli.pointCodes = sli.pointCodes.getSaveCopy(false);
        }
    }

    /// <summary>
    /// Gathers distinct code label strings and gives each variable the index of its string. For
    /// example, if three variables have the strings A, B and A, the list is A, B and their indexes
    /// are 0, 1 and 0. A variable is counted only when its slider is set, shows code labels and has
    /// label text. Any other variable keeps its earlier codeLabelArrayIndex.
    /// </summary>
    private static StringCollection getCodeLabelArrayList(int pageNum)
    {
        var sCollCodeLabelList = new StringCollection();
        int indexNum = 0;

        for (int ctr = 0; ctr < global.variables.Count; ctr++)
        {
            if (global.variables[ctr] != null)
            {
                var vbl = global.variables[ctr];

                if (vbl.styleIndex >= 0 && vbl.styleIndex < global.sliders.Count)
                    if (pageNum == 0 || vbl.pageNumber == pageNum)
                    {
                        var sli = global.sliders[vbl.styleIndex];

                        if (sli.isSet && vbl.codeLabelArrayStr != null && sli.showCodeLabels)
                        {
                            if (sCollCodeLabelList.Contains(vbl.codeLabelArrayStr) == false)
                            {
                                sCollCodeLabelList.Add(vbl.codeLabelArrayStr);
                                vbl.codeLabelArrayIndex = indexNum;
                                indexNum++;
                            }
                            else
                                vbl.codeLabelArrayIndex = sCollCodeLabelList.IndexOf(vbl.codeLabelArrayStr);
                        }
                    }
            }
        }
        return sCollCodeLabelList;
    }


    public static string GetCodeLabels(int pageNum)
    {
        // For example, with the long names the output starts with var cLabels=new Array(); and
        // then has one cLabels[n]=text; entry for each distinct string. Each string is inserted as
        // raw script text.
        string codeLabelText = "var " + global.jsNames.cLabelsName + "=new Array();";

        // This must run before getCodeLabelArrayList, which reads the codeLabelArrayStr values set
        // here.
        global.setCodeLabelArrayStr(pageNum);

        var sCollCodeLabelList = getCodeLabelArrayList(pageNum);


        for (int ctr = 0; ctr < sCollCodeLabelList.Count; ctr++)
        {
            codeLabelText = codeLabelText + global.jsNames.cLabelsName + "[" + ctr.ToString() + "]=" + sCollCodeLabelList[ctr] + ";";
        }

        return codeLabelText;
    }


    public static string getGeneralJavaScript(int pubMethod, string accessName)
    {

        // pubMethod is cast without any check. 0, 1 and 2 select the three publishing methods, and
        // any other value matches none of the branches below.
        ePubType eType = (ePubType)pubMethod;

        string js = null;

        // The code label array is left out for msf publishing. js then starts as null, and C#
        // treats a null string in concatenation as empty.
        if (eType != ePubType.pubMsf)
        {
            js = global.GetCodeLabels(0);
        }

        for (int ctr = 0; ctr < global.jFile.lines.Count; ctr++)
        {
            if (global.jFile.lines[ctr] != null)
            {
                SliderBarCore.jsLine line = (SliderBarCore.jsLine)global.jFile.lines[ctr];

                // Comment lines and preview-only lines never reach the output. Msf takes only
                // printable msf lines. Dynamic leaves out lines marked msf-only or framed-only.
                // Frameless leaves out lines marked msf-only or frameless-only.
                if (line.isCommentLine() == false && line.isPreviewOnly == false)
                {
                    if (line.isPrintableMsf() && eType == ePubType.pubMsf)
                    {
                        js = js + line.lstr;
                    }
                    else if (eType == ePubType.pubDynamic && line.isMsfOnly == false && line.isFramedOnly == false)
                    {
                        js = js + line.lstr;
                    }
                    else if (eType == ePubType.pubFramelessHtml && line.isMsfOnly == false && line.isFramelessHtmOnly == false)
                    {
                        js = js + line.lstr;
                    }
                }
            }
        }

        // Added for every publishing method. If a snapVars entry exists for the vName, this sets
        // its change handler to load the slider and then calls the handler once, so the slider
        // loads straight away.
        js += "function sbar_initSnapVar(vName)\r\n";
        js += "{\r\n";
        js += "  if (typeof snapVars != 'undefined')\r\n";
        js += "  {\r\n";
        js += "\t    var sVar = snapVars[vName];\r\n";
        js += "\t    if (sVar)\r\n";
        js += "\t    {\r\n";
        js += "\t\t    sVar.OnChangeFn = function(){sbar_loadSlider(vName)};\r\n";
        js += "\t\t    if (sVar.OnChangeFn)\r\n";
        js += "\t\t\t    sVar.OnChangeFn();\r\n";
        js += "      }\r\n";
        js += "  }";
        js += "}";

        if (eType == ePubType.pubDynamic)
        {
            // Only dynamic publishing gets an initialiser function. It links the reset and restart
            // buttons, adds each variable's slider code, attaches the mouse handlers to the
            // document and then runs loading and positioning, in that order.
            js = js + "function " + global.jsNames.iniSlidersFunctionName + "(){";
            // These handler names are written as literals rather than read from jsNames, so they
            // stay bq and bT whichever name set init picked.
            js = js + "linkButton('b_reset', bq);";
            js = js + "linkButton('b_restart', bT);";


            SliderBarCore.fileUtil fUtil = new SliderBarCore.fileUtil();
            int varCode = 0;

            for (int ctr = 0; ctr < global.variables.Count; ctr++)
            {
                var vbl = global.variables[ctr];

                if (vbl == null) continue;


                if (vbl.styleIndex >= 0 && vbl.styleIndex < global.sliders.Count && global.sliders[vbl.styleIndex] != null)
                {
                    // varCode counts from 1 and goes up only for variables whose style slider
                    // exists, so it numbers the sliders as they are emitted, not by their position
                    // in variables.
                    varCode++;
                    var sli = global.sliders[vbl.styleIndex];

                    js = js + sli.getVariableJavaScript(fUtil, false, false, vbl, varCode);
                }
            }

            js = js + "\t" + global.jsNames.viewDocName + "().onmousedown = " + global.jsNames.mouseDownName + ";";
            js = js + "\t" + global.jsNames.viewDocName + "().onmousemove = " + global.jsNames.mouseMoveName + ";";
            js = js + "\t" + global.jsNames.viewDocName + "().onmouseup = " + global.jsNames.mouseUpName + ";";
            js = js + "\t" + global.jsNames.loadSliderAndDataName + "();";
            js = js + "\t" + global.jsNames.doIniPositioningName + "();";
            js = js + "}";
        }

        return js;
    }

    /// <summary>
    /// ImageFormat.ToString gives names such as Png or Jpeg, so a JPEG bitmap gives jpeg, not the
    /// jpg that getImageFormat expects.
    /// </summary>
    public static string getBitmapExtension(System.Drawing.Bitmap bmp)
    {
        System.Drawing.Imaging.ImageFormat imgFormat = global.getBitmapFormat(bmp);

        if (imgFormat != null)
        {
            return imgFormat.ToString().ToLower();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The match is exact and case-sensitive and needs the leading dot, so .JPG, .jpeg or png all
    /// give null.
    /// </summary>
    public static ImageFormat getImageFormat(string extension)
    {
        if (extension == ".gif")
            return System.Drawing.Imaging.ImageFormat.Gif;
        else if (extension == ".jpg")
            return System.Drawing.Imaging.ImageFormat.Jpeg;
        else if (extension == ".png")
            return System.Drawing.Imaging.ImageFormat.Png;
        else if (extension == ".bmp")
            return System.Drawing.Imaging.ImageFormat.Bmp;
        else
            return null;

    }

    public static ImageFormat getBitmapFormat(System.Drawing.Bitmap bmp)
    {
        if (bmp != null)
        {
            if (bmp.RawFormat.Equals(ImageFormat.Gif))
                return System.Drawing.Imaging.ImageFormat.Gif;
            else if (bmp.RawFormat.Equals(ImageFormat.Bmp))
                return System.Drawing.Imaging.ImageFormat.Bmp;
            else if (bmp.RawFormat.Equals(ImageFormat.Jpeg))
                return System.Drawing.Imaging.ImageFormat.Jpeg;
            else if (bmp.RawFormat.Equals(ImageFormat.Png))
                return System.Drawing.Imaging.ImageFormat.Png;
            else if (bmp.RawFormat.Equals(ImageFormat.MemoryBmp))
                return System.Drawing.Imaging.ImageFormat.Png;
        }
        return null;

    }


    /// <summary>
    /// This scales by factor and then caps the width and the height in turn, keeping the aspect
    /// ratio. For example, a 400x200 bitmap with factor 0.5 and a 150x150 limit: the width becomes
    /// 200, which is over 150, so the factor becomes 0.375 and the size becomes 150x75.
    /// </summary>
    public static Bitmap sizeBitmap(System.Drawing.Bitmap bmp, float factor, int maxWidth, int maxHeight)
    {
        int width1 = (int)(bmp.Width * factor);
        int height1 = (int)(bmp.Height * factor);

        if (width1 > maxWidth)
        {
            width1 = maxWidth;
            factor = (float)maxWidth / (float)bmp.Width;
            height1 = (int)(bmp.Height * factor);
        }

        if (height1 > maxHeight)
        {
            height1 = maxHeight;
            factor = (float)maxHeight / (float)bmp.Height;
            width1 = (int)(bmp.Width * factor);
        }

        // A very small factor would give a zero size, which the Bitmap constructor rejects, so
        // each side is kept at least 1 pixel.
        if (width1 <= 0) width1 = 1;
        if (height1 <= 0) height1 = 1;

        System.Drawing.Bitmap newSizedImage = new Bitmap(width1, height1);

        Graphics g1 = Graphics.FromImage(newSizedImage);

        g1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

        g1.DrawImage(bmp, new System.Drawing.Rectangle(0, 0, width1, height1));

        return newSizedImage;
    }

    public static Bitmap sizeBitmap(System.Drawing.Bitmap bmp, float factor)
    {
        int width1 = (int)(bmp.Width * factor);
        int height1 = (int)(bmp.Height * factor);

        if (width1 <= 0) width1 = 1;
        if (height1 <= 0) height1 = 1;

        System.Drawing.Bitmap newSizedImage = new Bitmap(width1, height1);

        Graphics g1 = Graphics.FromImage(newSizedImage);

        g1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

        g1.DrawImage(bmp, new System.Drawing.Rectangle(0, 0, width1, height1));

        return newSizedImage;
    }



    /// <summary>
    /// The height scales by the same factor. For example, a 400x200 bitmap with a target width of
    /// 100 becomes 100x50.
    /// </summary>
    public static Bitmap sizeBitmap(System.Drawing.Bitmap bmp, int targetWidth)
    {
        float factor = (float)targetWidth / bmp.Width;
        return sizeBitmap(bmp, factor);
    }

    public static Bitmap sizeBitmap2(System.Drawing.Bitmap bmp, int targetHeight)
    {
        float factor = (float)targetHeight / bmp.Height;
        return sizeBitmap(bmp, factor);
    }

    /// <summary>
    /// The Version is written before the slider, and deserialiseSlider reads them back in that same
    /// order. A null slider gives null.
    /// </summary>
    public static byte[] serialiseSlider(System.Version ver, SliderBarCore.sliderItem slider)
    {
        if (slider != null)
        {
            IFormatter formatter = new BinaryFormatter();
            MemoryStream stream1 = new MemoryStream();

            formatter.Serialize(stream1, ver);
            formatter.Serialize(stream1, slider);

            stream1.Close();
            return stream1.GetBuffer();
        }
        return null;
    }

    public static SliderBarCore.sliderItem deserialiseSlider(string styleFilePath)
    {
        SliderBarCore.fileUtil futil=new SliderBarCore.fileUtil();

        byte[] data=futil.readBinaryFile2(styleFilePath);

        SliderBarCore.sliderItem newSlider=global.deserialiseSlider(data);

        return newSlider;
    }

    public static SliderBarCore.sliderItem deserialiseSlider(byte[] data)
    {
        SliderBarCore.sliderItem slider = null;

        if (data != null && data.Length > 0)
        {
            // While reading, assembly names in the stream are resolved through
            // LoadComponentAssembly. The handler is removed again after both objects are read.
            ResolveEventHandler Resolver = new ResolveEventHandler(LoadComponentAssembly);

            AppDomain.CurrentDomain.AssemblyResolve += Resolver;

            IFormatter formatter = new BinaryFormatter();

            // The binder limits the types the formatter may build. A stream that names any other
            // type throws SerializationException.
            formatter.Binder = new SliderBarCore.styleFileBinder(typeof(global).Assembly);

            Stream stream1 = new MemoryStream(data);

            global.versionOfLoadedStyle = (System.Version)formatter.Deserialize(stream1);

            slider = (SliderBarCore.sliderItem)formatter.Deserialize(stream1);

            stream1.Close();

            AppDomain.CurrentDomain.AssemblyResolve -= Resolver;
        }

        return slider;
    }

    /// <summary>
    /// Takes the assembly's simple name from the text before the first comma in the requested name,
    /// and then looks beside the executing assembly. Stand-alone it looks for .exe, hosted it looks
    /// for .dll, and if the .dll is not there it falls back to .exe.
    /// </summary>
    public static Assembly LoadComponentAssembly(object sender, ResolveEventArgs args)
    {
        SliderBarCore.fileUtil fUtil = new SliderBarCore.fileUtil();

        string assName = args.Name.Substring(0, args.Name.IndexOf(','));

        string sDir = fUtil.getDirOnly(Assembly.GetExecutingAssembly().Location, false, true);

        string sExt = global.isStandAloneMode ? ".exe" : ".dll";

        string thePath = sDir + assName + sExt;

        // SliderBarCore is built as an .exe, so hosted there is no .dll of that name beside it.
        if (!File.Exists(thePath)) thePath = sDir + assName + ".exe";

        return Assembly.LoadFrom(thePath);
    }

    public static void init()
    {
        var ass = System.Reflection.Assembly.GetExecutingAssembly();
        
        // Overwrites the static default version with the assembly's version.
        global.version = new Version(ass.GetName().Version.ToString());

        appSettings aSetts = new appSettings(System.Windows.Forms.Application.StartupPath);
        aSetts.load();
        global.appSett = aSetts;

        SliderBarCore.fileUtil fUtil = new SliderBarCore.fileUtil();
        prevFile = new SliderBarCore.previewFile_Snap10();

        // Each call prefixes both directories again with the executable's folder, so init must run
        // only once.
        if (isPollMode == false)
        {
            string jsPath = fUtil.getDirOnly(Application.ExecutablePath, false, false);

            var fu = new SliderBarCore.fileUtil();

            appSett.imagesDirectory = jsPath + appSett.imagesDirectory;
            appSett.stylesDirectory = jsPath + appSett.stylesDirectory;

            fUtil.createDir(appSett.imagesDirectory);
            fUtil.createDir(appSett.stylesDirectory);

            // If the script file is missing, a warning is shown and jFile keeps the empty jsFile
            // from its field initializer, so generated scripts then hold no lines from the file.
            if (fu.checkFileExists(appSett.jsFilePath) == true)
            {
                SliderBarCore.jsFile jf=new SliderBarCore.jsFile(appSett.jsFilePath);
                jf.setLineList();
                jFile=jf;
            }
            else
            {
                global.msgBox("Cannot find the JavaScript file \"" + appSett.jsFilePath + "\"", MessageBoxIcon.Warning);
            }
        }

        // Two sets of names are kept. The generated script and jsFile must use the same set,
        // because getGeneralJavaScript writes calls to these names.
        if (global.isObfuscated == true)
        {
            global.jsNames.iniSlidersFunctionName = "initSliders";
            global.jsNames.slidersArrayName = "C";
            global.jsNames.sliderItemFunctionName = "ck";
            global.jsNames.loadSliderAndDataName = "bK";
            global.jsNames.doIniPositioningName = "bM";
            global.jsNames.mouseDownName = "cq";
            global.jsNames.mouseMoveName = "bm";
            global.jsNames.mouseUpName = "bW";
            global.jsNames.viewDocName = "A";
            global.jsNames.replaceHtmlWithSliderName = "ay";
            global.jsNames.updateSliderFromInputName = "az";
            global.jsNames.resetSlidersName = "bq";
            global.jsNames.resetAllSlidersName = "bT";
            global.jsNames.preloadImagesName = "xxx";
            global.jsNames.cLabelsName = "www";
        }
        else
        {
            global.jsNames.iniSlidersFunctionName = "initSliders";
            global.jsNames.slidersArrayName = "sliders";
            global.jsNames.sliderItemFunctionName = "sliderItem";
            global.jsNames.loadSliderAndDataName = "loadSliderAndData";
            global.jsNames.doIniPositioningName = "doIniPositioning";
            global.jsNames.mouseDownName = "MouseDown";
            global.jsNames.mouseMoveName = "MouseMove";
            global.jsNames.mouseUpName = "MouseUp";
            global.jsNames.viewDocName = "viewDoc";
            global.jsNames.replaceHtmlWithSliderName = "replaceHtmlWithSlider";
            global.jsNames.updateSliderFromInputName = "updateSliderFromInput";
            global.jsNames.resetSlidersName = "resetSliders";
            global.jsNames.resetAllSlidersName = "resetAllSliders";
            global.jsNames.preloadImagesName = "preloadImages";
            global.jsNames.cLabelsName = "cLabels";
        }
    }


    /// <summary>
    /// A placeholder string. Nothing in the code shown here uses it.
    /// </summary>
    public static string msfImagePlaceholder = "<<i>>";

    public static SliderBarCore.sliderItem slider = null;

    internal static SliderBarCore.jsFile jFile = new SliderBarCore.jsFile();


    /// <summary>
    /// Stays null until init creates it. isStyleMode and snapVariable.checkUpdateCodes both check
    /// for null before reading it.
    /// </summary>
    internal static SliderBarCore.previewFile prevFile = null;

    /// <summary>
    /// isSet shows whether the saved position and size are known yet.
    /// </summary>
    public struct winRect
    {
        public bool isSet;
        public int left;
        public int top;
        public int width;
        public int height;
    }

    internal static winRect helpRec;
    internal static winRect prevRec;
    internal static winRect editRec;

    internal static SliderBarCore.frmHelp helpForm = null;
    internal static string addedQname;

    /// <summary>
    /// Matches an item by its display text and selects the first match. In a multi-select list,
    /// earlier selections stay selected. Returns false, changing nothing, when no item matches.
    /// </summary>
    internal static bool selectListItem(ref ListBox lst, string itemText)
    {
        for (int ctr = 0; ctr < lst.Items.Count; ctr++)
        {
            var itm = lst.Items[ctr];
            string s1 = lst.GetItemText(itm);

            if (itemText == s1)
            {
                lst.SetSelected(ctr, true);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Names that are not in the list are skipped without any message.
    /// </summary>
    internal static void selectCurItems(ref ListBox lst)
    {
        for (int ctr = 0; ctr < global.selectedQNames.Count; ctr++)
        {
            global.selectListItem(ref lst, global.selectedQNames[ctr]);
        }
    }

    /// <summary>
    /// Sets SelectedIndex to the first item whose display text matches exactly. If nothing matches,
    /// the current selection is kept and the method returns false.
    /// </summary>
    internal static bool setComboItem(System.Windows.Forms.ComboBox cmb, string itemText)
    {
        for (int ctr = 0; ctr < cmb.Items.Count; ctr++)
        {
            var itm = cmb.Items[ctr];
            string s1 = cmb.GetItemText(itm);

            if (itemText == s1)
            {
                cmb.SelectedIndex = ctr;
                return true;
            }
        }
        return false;
    }
}
