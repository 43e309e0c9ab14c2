using System;
using System.IO;
using SliderBarCore;

namespace Tests.SliderBarCoreTests
{
    /// <summary>
    /// Sets the program-wide state that the survey classes read (settings, script names, the
    /// slider script) without the message boxes of global.init, and copies sample surveys into a
    /// fresh folder so a test can change them.
    /// </summary>
    internal static class SurveyTestSetup
    {
        internal static readonly object Lock = new object();

        internal static string RepoDir()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !Directory.Exists(Path.Combine(dir, "004_SliderBarCore")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }

        internal static string SliderBarDir()
        {
            return Path.Combine(RepoDir(), "004_SliderBarCore", "SliderBar");
        }

        internal static void Init()
        {
            global.isPollMode = true;
            global.init();
            global.isPollMode = false;
            global.isStandAloneMode = true;
            global.fromMainForm = false;
            global.selectedQNames.Clear();
            global.appSett.debug_mode = false;
            global.appSett.imagesDirectory = Path.Combine(SliderBarDir(), "images") + Path.DirectorySeparatorChar;
            jsFile jf = new jsFile(Path.Combine(SliderBarDir(), "js_functions_sbar.txt"));
            jf.setLineList();
            global.jFile = jf;
        }

        /// <summary>Copies a sample survey to a new temporary folder and returns the copy's path.</summary>
        internal static string CopySample(string fileName)
        {
            string src = Path.Combine(RepoDir(), "tests", "data", "surveys", fileName);
            string dir = Path.Combine(Path.GetTempPath(), "sbcsurvey_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string dest = Path.Combine(dir, fileName);
            File.Copy(src, dest);
            return dest;
        }

        /// <summary>Opens a survey the way frmMain.readInputFile does.</summary>
        internal static surveyFile Open(string path, out string msg)
        {
            string busMsg = null;
            bool invalidVariable = false;
            surveyFile setFile = new surveyFile().getNewSurveyFile(path, ref busMsg);
            msg = busMsg;
            if (setFile == null || busMsg != null)
                return setFile;
            global.prevFile = setFile.getNewPreviewFile();
            bool good = setFile.setDetails(ref busMsg, ref invalidVariable);
            if (good)
                global.prevFile.fillLines(ref setFile);
            global.survFile = setFile;
            msg = busMsg;
            return good ? setFile : null;
        }

        /// <summary>A slider made from the grey bar and button pictures that ship with the program.</summary>
        internal static sliderItem MakeSlider()
        {
            sliderItem s = new sliderItem();
            s.setBarBitmapFromPath(Path.Combine(SliderBarDir(), "images", "Bars", "Bar_Grey.gif"), true);
            s.setButtonBitmapFromPath(Path.Combine(SliderBarDir(), "images", "Sliders", "Slider_Grey.gif"));
            s.setIsSet();
            return s;
        }
    }
}
