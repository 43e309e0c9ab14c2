/*
 * Drives both survey components the way a host would and prints every status they return. Main
 * reads the arguments and creates the output folders. It then runs the image-map jobs, passing the
 * same folder and optional window, and after that takes a CSliderBar through styles, variables,
 * deletion, editing, previews and publishing. Style indexes must exist before SetVarStyle,
 * PreparePublish must run before the image list and scripts are read, and the final resets empty
 * the component's stored lists. Preview is shared with the image-map jobs, and CloseMessageBoxes
 * is the timer's way of dismissing error boxes when no user is present.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace SurveyHost
{
    // The usings sit inside the namespace, so that SliderBar.ePubType wins over the core's global ePubType.
    using SliderBar;
    using SliderBarCore;

    /// <summary>
    /// A survey host's part, in short: it makes CImageMaps and CSliderBar, gives them the shipped styles and
    /// variables, and publishes a page for each, printing what each call returned.
    /// SurveyHost [outputFolder] [--sld style.sld] [--edit]
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Passed as the access name to PreparePublish and GetGeneralJavascript, and also written
        /// as the page form's name, so the page and its scripts use the same name.
        /// </summary>
        const string ACCESS_NAME = "survey1";

        /// <summary>
        /// The host window, the timer and the components' modal editors all run on this one thread,
        /// which Windows Forms expects to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string outDir = "SurveyHost_out";
            string sldPath = null;
            bool edit = false;
            // The last plain argument wins as the output folder. "--sld" takes the next argument
            // only if one exists, so a trailing "--sld" becomes the output folder instead.
            // Example: "a --sld x.sld b" gives outDir "b" and sldPath "x.sld".
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--edit") edit = true;
                else if (args[i] == "--sld" && i + 1 < args.Length) sldPath = args[++i];
                else outDir = args[i];
            }
            // The folder is made absolute against the current directory, so the paths handed to
            // the components and printed in the console are full paths.
            outDir = Path.GetFullPath(outDir);
            string imgDir = Path.Combine(outDir, "images");
            Directory.CreateDirectory(imgDir);

            // With --edit the editors are the user's; otherwise no one is there to click the libraries' message boxes
            // (errors), so the host prints and closes them.
            Form hostWindow = null;
            // A Windows Forms timer ticks only while a message loop runs on this thread, such as
            // the loop of a modal message box, so it reaches boxes that would otherwise block the
            // calls below.
            var closer = new Timer { Interval = 250 };
            closer.Tick += delegate { CloseMessageBoxes(); };
            // With --edit the closer is never started, so any error boxes stay open for the user,
            // and the visible host window becomes the editors' owner.
            if (edit)
            {
                hostWindow = new Form { Text = "Host" };
                hostWindow.Show();
            }
            else
                closer.Start();

            // Runs first with the same folder and window; those jobs write into their own
            // "imagemaps" subfolder, so their files never collide with the slider files.
            Host.ImageMapsHostJobs.Run(outDir, hostWindow);

            var sb = new CSliderBar();

            // 1. Styles: templates saved by the editor's wizard, shipped in SliderBar/templates
            string templates = Path.Combine(Application.StartupPath, "SliderBar", "templates");
            // With no --sld, Grey.sld from the shipped templates is used.
            if (sldPath == null)
                sldPath = Path.Combine(templates, "Grey.sld");
            string quantityPath = Path.Combine(templates, "Horizontal", "Thermometer.sld");
            int sFile = sb.AddStyle(File.ReadAllBytes(sldPath), eStyleType.QS_DESIGN);
            int sQuantity = sb.AddStyle(File.ReadAllBytes(quantityPath), eStyleType.QS_DESIGN);
            Console.WriteLine("AddStyle: from {0} -> {1}, from {2} -> {3}", Path.GetFileName(sldPath), sFile, Path.GetFileName(quantityPath), sQuantity);

            // GetStyle fills both of these through ref; the length is printed after the call has
            // set it.
            byte[] buf = null;
            int len = 0;
            Console.WriteLine("GetStyle({0}): {1}, {2} bytes", sFile, sb.GetStyle(sFile, ref buf, ref len), len);
            // An empty buffer only reserves a style slot. SetStyle then fills it from the buffer
            // read above, and CompareStyles reports whether the copy matches its source.
            int sCopy = sb.AddStyle(new byte[0], eStyleType.QS_DESIGN);
            Console.WriteLine("SetStyle({0}) from that buffer: {1}; CompareStyles({0},{2}) = {3}",
                sCopy, sb.SetStyle(sCopy, buf), sFile, sb.CompareStyles(sCopy, sFile));

            // 2. Variables
            int q1 = sb.AddVariable(SnVarResponse.N_VR_SINGLE, "Q1");
            int q2 = sb.AddVariable(SnVarResponse.N_VR_QUANTITY, "Q2");
            string[] labels = { "Poor", "Fair", "Good", "Very good", "Excellent" };
            // SetVarCodeCount is called before the labels are set, because SetVarCodeLabel takes
            // an index within that count.
            Report("SetVarCodeCount(Q1, 5)", sb.SetVarCodeCount(q1, labels.Length));
            for (int c = 0; c < labels.Length; c++)
                sb.SetVarCodeLabel(q1, c, labels[c]);
            // Label indexes are zero-based, so index 4 is the fifth label set by the loop,
            // "Excellent".
            Console.WriteLine("GetNumCodes(Q1) = {0}, GetVariableCodeLabel(Q1, 4) = {1}", sb.GetNumCodes(q1), sb.GetVariableCodeLabel(q1, 4));
            Report("SetVarResponseType(Q2, quantity)", sb.SetVarResponseType(q2, (int)SnVarResponse.N_VR_QUANTITY));
            Report("SetVarMinMax(Q2, 0, 100)", sb.SetVarMinMax(q2, 0, 100));
            Report("SetVarPage(Q1, 1)", sb.SetVarPage(q1, 1));
            Report("SetVarPage(Q2, 1)", sb.SetVarPage(q2, 1));
            Report("SetVarStyle(Q1, " + sFile + ")", sb.SetVarStyle(q1, sFile));
            Report("SetVarStyle(Q2, " + sQuantity + ")", sb.SetVarStyle(q2, sQuantity));
            // Checks that the file style accepts a variable with five codes, matching Q1's label
            // count.
            Report("validateNumCodes(" + sFile + ", 5)", sb.validateNumCodes(sFile, 5));
            Console.WriteLine("IsVarCodesChanged(Q1) = {0}", sb.IsVarCodesChanged(q1));

            // a style and a variable that the host drops again
            int q3 = sb.AddVariable(SnVarResponse.N_VR_SINGLE, "Q3");
            // C# evaluates arguments from left to right, so DeleteStyle runs before the second
            // SetVarStyle, and the printed status shows what attaching to the deleted style now
            // returns.
            sb.SetVarStyle(q3, sCopy);
            Console.WriteLine("DeleteStyle({0}): {1}; SetVarStyle(Q3, {0}) now: {2}", sCopy, sb.DeleteStyle(sCopy), sb.SetVarStyle(q3, sCopy));
            Report("DeleteVariable(Q3)", sb.DeleteVariable(q3));

            // 3. EditStyle: the wizard, modal over the host's window
            if (hostWindow != null)
                Console.WriteLine("EditStyle: {0}", sb.EditStyle(hostWindow.Handle, sFile, q1));

            // 4. Preview bitmaps
            Preview(outDir, "preview_Q1.bmp", sb.GetPreviewBitmap(q1, sFile, 300, false));
            Preview(outDir, "preview_Q2.bmp", sb.GetPreviewBitmap(q2, sQuantity, 300, false));

            // 5. Publishing
            ePubType pub = ePubType.pubDynamic;
            // pubFramed is queried only to print its status beside the dynamic method that is
            // actually used.
            Console.WriteLine("IsPubMethodValid(pubFramed) = {0}, (pubDynamic) = {1}",
                sb.IsPubMethodValid(ePubType.pubFramed), sb.IsPubMethodValid(pub));
            // the folder with its closing separator, so that the images are not joined to it with a '\'
            ePublishStatus prepared = sb.PreparePublish(pub, imgDir + Path.DirectorySeparatorChar, "images", ACCESS_NAME);
            // The image list below is filled by this PreparePublish; listed before it, it would
            // not reflect this publish.
            Console.WriteLine("PreparePublish: {0}", prepared);
            for (int i = 0; i < sb.getNumPubImages(); i++)
                Console.WriteLine("  image {0}: {1}", i, sb.GetPubImagePath(i));

            // A null page script is replaced by explanatory text before printing.
            Console.WriteLine("GetPageJavaScript(pubDynamic, 1): {0}", sb.GetPageJavaScript(pub, 1) ?? "none, the general script starts the sliders");
            var page = new StringBuilder();
            page.Append("<html><head><title>Slider page</title>\r\n<script type=\"text/javascript\">\r\n");
            page.Append(sb.GetGeneralJavascript(pub, ACCESS_NAME));
            // The form is named with ACCESS_NAME, and the body's onload calls initSliders once the
            // page has loaded.
            page.Append("\r\n</script></head>\r\n<body onload=\"initSliders()\"><form name=\"" + ACCESS_NAME + "\">\r\n");
            // The empty first option means no answer. Each code's value is its one-based number
            // while labels are read by zero-based index, so c = 0 writes value "1" with label
            // "Poor".
            page.Append("<p>Q1</p><select name=\"Q1\" id=\"Q1_1\"><option value=\"\"></option>");
            for (int c = 0; c < sb.GetNumCodes(q1); c++)
                page.Append("<option value=\"" + (c + 1) + "\">" + sb.GetVariableCodeLabel(q1, c) + "</option>");
            page.Append("</select>\r\n");
            // Q2 is a plain text box with id Q2_1, the same id pattern as Q1's select.
            page.Append("<p>Q2</p><input type=\"text\" name=\"Q2\" id=\"Q2_1\" size=\"5\">\r\n");
            page.Append("</form></body></html>\r\n");
            string pagePath = Path.Combine(outDir, "page.html");
            File.WriteAllText(pagePath, page.ToString());
            Console.WriteLine("Wrote {0}", pagePath);

            // An MSF survey takes the general script once and a script per page; image paths start with its placeholder.
            Console.WriteLine("PreparePublish(pubMsf): {0}", sb.PreparePublish(ePubType.pubMsf, imgDir + Path.DirectorySeparatorChar, "images", ACCESS_NAME));
            string msfPath = Path.Combine(outDir, "page1.msf.js");
            // The MSF PreparePublish just above replaces the dynamic one. The general script and
            // page 1's script are joined into one file with CRLF after each.
            File.WriteAllText(msfPath, sb.GetGeneralJavascript(ePubType.pubMsf, ACCESS_NAME) + "\r\n" + sb.GetPageJavaScript(ePubType.pubMsf, 1) + "\r\n");
            Console.WriteLine("Wrote {0}", msfPath);

            // Clears the variables and styles added above.
            sb.ResetVariables();
            sb.ResetStyles();
        }

        /// <summary>
        /// Shared with the image-map jobs. A null bitmap writes no file and is reported as 0 bytes.
        /// </summary>
        internal static void Preview(string dir, string name, byte[] bmp)
        {
            if (bmp != null)
                File.WriteAllBytes(Path.Combine(dir, name), bmp);
            Console.WriteLine("GetPreviewBitmap -> {0}: {1} bytes", name, bmp == null ? 0 : bmp.Length);
        }

        static void CloseMessageBoxes()
        {
            // The open forms are copied into an ArrayList first, because Close removes a form from
            // Application.OpenForms while the loop is still walking it.
            foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
            {
                if (f.GetType().Name != "MessageBoxForm")
                    continue;
                // The text is read from the private field msgbox_text by reflection; if that field
                // does not exist, the form's caption is printed instead.
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Console.WriteLine("  message box: {0}", text != null ? text.GetValue(f) : f.Text);
                f.Close();
            }
        }

        /// <summary>
        /// Prints a label and the eVarStatus returned by a variable call, one per line.
        /// </summary>
        static void Report(string what, eVarStatus status)
        {
            Console.WriteLine("{0}: {1}", what, status);
        }
    }
}
