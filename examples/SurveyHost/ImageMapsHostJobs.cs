using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Host
{
    // Inside the namespace, so that ImageMaps' ePubType and ZalleLia's global win over the
    // global-namespace ePubType and global of SliderBarCore.
    using ImageMaps;
    using ZalleLia;
    using SnVarResponse = ImageMaps.SnVarResponse;

    /// <summary>
    /// The image-map part of the example host: it plays a survey host that drives the COM class
    /// CImageMaps (002) through each of its jobs, on input of its own, and writes what the host
    /// would publish: a page (HTML, the map image and the area images) on which clicking an area
    /// selects its code, and the preview and analysis pictures.
    /// </summary>
    static class ImageMapsHostJobs
    {
        static StringBuilder s_log;
        static int s_failed;

        /// <summary>The number of checks that failed in the last Run (0 when all went as expected).</summary>
        public static int Failed { get { return s_failed; } }

        /// <summary>Runs every job and writes its output under outDir/imagemaps.</summary>
        public static void Run(string outDir)
        {
            s_log = new StringBuilder();
            s_failed = 0;
            string dir = Path.Combine(Path.GetFullPath(outDir), "imagemaps");
            string inDir = Path.Combine(dir, "input");
            string imgDir = Path.Combine(dir, "img");
            Directory.CreateDirectory(inDir);
            if (Directory.Exists(imgDir)) Directory.Delete(imgDir, true);
            Directory.CreateDirectory(imgDir);

            // CImageMaps reports errors in message boxes; off Windows these are forms that the
            // watcher can log and close, so a failing job cannot stall the host.
            Timer watcher = new Timer();
            watcher.Interval = 250;
            watcher.Tick += delegate { CloseMessageBoxes(); };
            watcher.Start();
            try
            {
                RunJobs(dir, inDir, imgDir);
            }
            finally
            {
                watcher.Stop();
                watcher.Dispose();
            }
            Log(s_failed == 0 ? "image maps: all checks passed" : ("image maps: " + s_failed + " checks failed"));
            File.WriteAllText(Path.Combine(dir, "jobs.txt"), s_log.ToString());
        }

        static void RunJobs(string dir, string inDir, string imgDir)
        {
            // The host creates the COM object first: its constructor sets hosted mode.
            CImageMaps im = new CImageMaps();
            im.ResetStyles();
            im.ResetVariables();

            // ---- Input: a background picture and a style saved by the editor's own save code ----
            string bgPath = Path.Combine(inDir, "background.png");
            WriteBackground(bgPath);
            string stylePath = Path.Combine(inDir, "style.isf");
            string[] labels = { "North", "Centre", "South" };
            Check("editor saves a style", SaveStyleAsEditor(bgPath, stylePath, labels));
            byte[] styleBytes = File.ReadAllBytes(stylePath);

            // ---- 1. Styles ----
            Log("-- 1. Styles");
            int sDesign = im.AddStyle(styleBytes, eStyleType.QS_DESIGN);
            Check("AddStyle(saved map) = 0", sDesign == 0);
            Check("IsValid(saved map)", im.IsValid(sDesign));
            int sDefault = im.AddStyle(new byte[0], eStyleType.QS_DESIGN);
            Check("AddStyle(empty buffer) = 1, the default map", sDefault == 1);
            Check("IsValid(default map) is false: it has no picture", !im.IsValid(sDefault));
            byte[] got = null;
            int gotLen = 0;
            Check("GetStyle(0) = gsOK", im.GetStyle(sDesign, ref got, ref gotLen) == eGetStatus.gsOK && gotLen > 0);
            Check("SetStyle(1, GetStyle(0)) = gsOK", im.SetStyle(sDefault, got) == eGetStatus.gsOK);
            Check("round trip: style 1 now valid, same shapes", im.IsValid(sDefault)
                && ZalleLia.global.imaps[sDefault].shapes.Count == ZalleLia.global.imaps[sDesign].shapes.Count);
            int sByPath = im.AddStyle(new byte[0], eStyleType.QS_DESIGN);
            Check("SetStylePath(2, file) = gsOK", im.SetStylePath(sByPath, stylePath) == eGetStatus.gsOK && im.IsValid(sByPath));
            Check("SetStylePath(2, missing file) = gsPathNotFound",
                im.SetStylePath(sByPath, Path.Combine(inDir, "missing.isf")) == eGetStatus.gsPathNotFound);
            Check("GetStyle(99) = gsStyleNotFound", im.GetStyle(99, ref got, ref gotLen) == eGetStatus.gsStyleNotFound);

            // ---- 2. Variables ----
            Log("-- 2. Variables");
            int vQ1 = im.AddVariable(SnVarResponse.N_VR_SINGLE, "Q1");
            Check("AddVariable(single, Q1) = 0", vQ1 == 0);
            Check("SetVarResponseType(single) = vsOk", im.SetVarResponseType(vQ1, (int)SnVarResponse.N_VR_SINGLE) == eVarStatus.vsOk);
            Check("SetVarResponseType(literal) = vsInvalidResponse", im.SetVarResponseType(vQ1, (int)SnVarResponse.N_VR_LITERAL) == eVarStatus.vsInvalidResponse);
            Check("SetVarCodeCount(3) = vsOk", im.SetVarCodeCount(vQ1, 3) == eVarStatus.vsOk);
            for (int i = 0; i < labels.Length; i++)
            {
                Check("SetVarCodeLabel(" + i + ") = vsOk", im.SetVarCodeLabel(vQ1, i, labels[i] + " area") == eVarStatus.vsOk);
            }
            Check("SetVarCodeLabel(code 7) = vsCodeNotFound", im.SetVarCodeLabel(vQ1, 7, "x") == eVarStatus.vsCodeNotFound);
            Check("GetNumCodes = 3", im.GetNumCodes(vQ1) == 3);
            Check("GetVariableCodeLabel(1) = 'Centre area'", im.GetVariableCodeLabel(vQ1, 1) == "Centre area");
            Check("SetVarPage(1) = vsOk", im.SetVarPage(vQ1, 1) == eVarStatus.vsOk);
            Check("SetVarStyle(Q1, 0) = vsOk", im.SetVarStyle(vQ1, sDesign) == eVarStatus.vsOk);
            Check("SetVarStyle assigned the shapes by code value", AllShapesAssigned(sDesign, vQ1));
            Check("validateNumCodes(0, 3) = vsOk", im.validateNumCodes(sDesign, 3) == eVarStatus.vsOk);
            Check("validateNumCodes(0, 4) = vsCodeCountInvalid", im.validateNumCodes(sDesign, 4) == eVarStatus.vsCodeCountInvalid);
            Check("validateNumCodes(default map, 3) = vsCodeCountInvalid", im.validateNumCodes(im.AddStyle(null, eStyleType.QS_DESIGN), 3) == eVarStatus.vsCodeCountInvalid);
            Check("IsVarCodesChanged(Q1) is false", !im.IsVarCodesChanged(vQ1));

            int vQ2 = im.AddVariable(SnVarResponse.N_VR_MULTI, "Q2");
            im.SetVarCodeCount(vQ2, 3);
            for (int i = 0; i < labels.Length; i++) im.SetVarCodeLabel(vQ2, i, labels[i]);
            im.SetVarPage(vQ2, 1);
            Check("SetVarStyle(Q2, 1) = vsOk", im.SetVarStyle(vQ2, sDefault) == eVarStatus.vsOk);

            int vTmp = im.AddVariable(SnVarResponse.N_VR_SINGLE, "Tmp");
            im.SetVarCodeCount(vTmp, 3);
            im.SetVarStyle(vTmp, sByPath);
            Check("DeleteStyle(2) = gsOK", im.DeleteStyle(sByPath) == eGetStatus.gsOK);
            Check("DeleteStyle detached Tmp from style 2", ZalleLia.global.variables[vTmp].styleIndex == -1);
            Check("DeleteStyle(2) again = gsStyleNotFound", im.DeleteStyle(sByPath) == eGetStatus.gsStyleNotFound);
            Check("DeleteVariable(Tmp) = vsOk", im.DeleteVariable(vTmp) == eVarStatus.vsOk);
            Check("GetNumCodes(deleted variable) = -1", im.GetNumCodes(vTmp) == -1);
            Check("DeleteVariable(Tmp) again = vsVarNotFound", im.DeleteVariable(vTmp) == eVarStatus.vsVarNotFound);
            Check("AddVariable(literal) = -1", im.AddVariable(SnVarResponse.N_VR_LITERAL, "L") == -1);

            // ---- 3. EditStyle: the editor opens over the host's window ----
            Log("-- 3. EditStyle");
            eEditStatus es = EditOverHostWindow(im, sDesign, vQ1, "North (edited)", Path.Combine(dir, "editor.png"));
            Check("EditStyle(0, Q1) = esOk", es == eEditStatus.esOk);
            Check("edited label copied to Q1", im.GetVariableCodeLabel(vQ1, 0) == "North (edited)");
            Check("IsVarCodesChanged(Q1) is true", im.IsVarCodesChanged(vQ1));
            Check("edited map stored in style 0", ZalleLia.global.imaps[sDesign] == ZalleLia.global.imap && im.IsValid(sDesign));
            Check("EditStyle(bad style) = esInvalidStyle", EditOverHostWindow(im, 42, vQ1, null, null) == eEditStatus.esInvalidStyle);

            // ---- 4. Data and previews ----
            Log("-- 4. Data and previews");
            Check("SetSingleResponseData(Q1, 2)", im.SetSingleResponseData(vQ1, 2));
            Check("SetSingleResponseData(Q1, 9) is false", !im.SetSingleResponseData(vQ1, 9));
            Check("SetMultiResponseData(Q2, \"1,3\")", im.SetMultiResponseData(vQ2, "1,3"));
            SaveBitmap("GetPreviewBitmap(Q1, design view)", im.GetPreviewBitmap(vQ1, sDesign, 400, false), Path.Combine(dir, "preview_design.png"));
            SaveBitmap("GetPreviewBitmap(Q1, data view)", im.GetPreviewBitmap(vQ1, sDesign, 400, true), Path.Combine(dir, "preview_data_q1.png"));
            SaveBitmap("GetPreviewBitmap(Q2, data view)", im.GetPreviewBitmap(vQ2, sDefault, 400, true), Path.Combine(dir, "preview_data_q2.png"));
            ReportMetafile("GetPreviewMetafile(Q1, design view)", im.GetPreviewMetafile(vQ1, sDesign, 400, false));
            ReportMetafile("GetPreviewMetafile(Q1, data view)", im.GetPreviewMetafile(vQ1, sDesign, 400, true));

            // ---- 5. Publishing ----
            Log("-- 5. Publishing");
            Check("IsPubMethodValid(pubDynamic) = pbOK", im.IsPubMethodValid(ePubType.pubDynamic) == ePublishStatus.pbOK);
            Check("IsPubMethodValid(pubMsf) = pbOK", im.IsPubMethodValid(ePubType.pubMsf) == ePublishStatus.pbOK);
            Check("IsPubMethodValid(pubFramed) = pbInvalidMethod", im.IsPubMethodValid(ePubType.pubFramed) == ePublishStatus.pbInvalidMethod);
            Check("PreparePublish(missing folder) = pdUnknownError",
                im.PreparePublish(ePubType.pubDynamic, Path.Combine(dir, "no_such_dir"), "img/", "survey") == ePublishStatus.pdUnknownError);
            Check("PreparePublish(img folder) = pbOK", im.PreparePublish(ePubType.pubDynamic, imgDir, "img/", "survey") == ePublishStatus.pbOK);
            int numImages = im.getNumPubImages();
            Check("getNumPubImages > 0", numImages > 0);
            for (int i = 0; i < numImages; i++)
            {
                string p = im.GetPubImagePath(i);
                Check("GetPubImagePath(" + i + ") exists: " + Path.GetFileName(p.Replace('\\', '/')), File.Exists(p));
            }
            Check("GetPubImagePath(bad index) = null", im.GetPubImagePath(numImages) == null);
            string generalJs = im.GetGeneralJavascript(ePubType.pubDynamic, "survey");
            Check("GetGeneralJavascript", generalJs != null && generalJs.Contains("function initImapAreas()"));
            string pageJs = im.GetPageJavaScript(ePubType.pubMsf, 1);
            Check("GetPageJavaScript(pubMsf, 1)", pageJs != null && pageJs.StartsWith("init_ImageMaps();"));
            Check("GetPageJavaScript(pubDynamic, 1) = null", im.GetPageJavaScript(ePubType.pubDynamic, 1) == null);
            string area1 = im.GetVariableCodeArea(ePubType.pubDynamic, vQ1);
            string area2 = im.GetVariableCodeArea(ePubType.pubDynamic, vQ2);
            Check("GetVariableCodeArea(Q1)", area1 != null && area1.Contains("<map name='map_main0'>"));
            Check("GetVariableCodeArea(Q2)", area2 != null && area2.Contains("<map name='map_main1'>"));
            Check("GetVariableCodeArea(bad index) = null", im.GetVariableCodeArea(ePubType.pubDynamic, 17) == null);
            WritePage(Path.Combine(dir, "page.html"), generalJs, new string[] { "Q1", "Q2" }, new string[] { area1, area2 });

            // ---- 6. Analysis ----
            Log("-- 6. Analysis");
            int sAnalysis = im.AddStyle(styleBytes, eStyleType.ANALYSIS);
            int vA = im.AddVariable(SnVarResponse.N_VR_SINGLE, "A1");
            im.SetVarCodeCount(vA, 3);
            for (int i = 0; i < labels.Length; i++) im.SetVarCodeLabel(vA, i, labels[i]);
            Check("SetVarStyle(A1, analysis style) = vsOk", im.SetVarStyle(vA, sAnalysis) == eVarStatus.vsOk);
            Check("SetAnalysisData(A1, \"10,55,90\")", im.SetAnalysisData(vA, "10,55,90"));
            Check("SetAnalysisData(bad index) is false", !im.SetAnalysisData(99, "1"));
            SaveBitmap("GetAnalysisBitmap(A1)", im.GetAnalysisBitmap(vA, sAnalysis, 400), Path.Combine(dir, "analysis.png"));
            Check("GetAnalysisBitmap(bad index) = null", im.GetAnalysisBitmap(99, sAnalysis, 400) == null);
            ReportMetafile("GetAnalysisMetafile(A1)", im.GetAnalysisMetafile(vA, sAnalysis, 400));
        }

        #region Input

        /// <summary>A 400x300 picture of three areas: a box, a disc and a triangle.</summary>
        static void WriteBackground(string path)
        {
            using (Bitmap b = new Bitmap(400, 300))
            using (Graphics g = Graphics.FromImage(b))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.FromArgb(245, 240, 225));
                g.FillRectangle(new SolidBrush(Color.FromArgb(120, 170, 220)), 30, 30, 140, 100);
                g.FillEllipse(new SolidBrush(Color.FromArgb(130, 200, 120)), 220, 40, 140, 140);
                g.FillPolygon(new SolidBrush(Color.FromArgb(230, 160, 90)), new Point[] { new Point(60, 270), new Point(150, 160), new Point(240, 270) });
                b.Save(path, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Builds a map the way the editor does (picture loaded, a rectangle, a circle and a
        /// polygon drawn, each assigned to a code of the style variable, then filled) and saves it with the
        /// editor's own save code.
        /// </summary>
        static bool SaveStyleAsEditor(string bgPath, string stylePath, string[] labels)
        {
            imageMap imap = new imageMap();
            ZalleLia.global.imap = imap;
            imap.loadImage(bgPath);
            // The editor sizes the map to the picture once it is loaded (sizeImageMap).
            Bitmap shown = imap.getBackgroundBitmap(true);
            imap.mapWidth = shown.Width;
            imap.mapHeight = shown.Height;
            imap.styleVar = new snapVariable();
            imap.styleVar.isSingleResponse = true;
            imap.styleVar.codes = new List<snapVariableCode>();
            for (int i = 0; i < labels.Length; i++)
            {
                snapVariableCode c = new snapVariableCode();
                c.codeValue = (i + 1).ToString();
                c.codeLabel = labels[i];
                imap.styleVar.codes.Add(c);
            }
            Pen pen = new Pen(Color.DarkRed, 2);
            IShape rect = new rectangle(new Rectangle(30, 30, 140, 100), new Pen(pen.Color, pen.Width), imap.shapes.Count + 1, true, imap.imagePercentSize);
            AddShape(imap, rect, 0);
            IShape circ = new circle(new Rectangle(220, 40, 140, 140), new Pen(pen.Color, pen.Width), imap.shapes.Count + 1, true, imap.imagePercentSize);
            circ.setGrapPath();
            AddShape(imap, circ, 1);
            polygon poly = new polygon(pen, true, imap.imagePercentSize);
            poly.addPoint(new Point(60, 270));
            poly.addPoint(new Point(150, 160));
            poly.addPoint(new Point(240, 270));
            poly.close();
            poly.setContainingRect();
            poly.setGrapPath();
            poly.setBounds();
            AddShape(imap, poly, 2);
            poly.zOrder = imap.shapes.Count;
            imap.styleVar.setVarAssignments(imap.shapes);
            // The editor's Fill on all shapes: the area images show the chosen areas in colour.
            imap.shapes.crop(imap.GetImageForShapes(), false);
            imap.selectedShapes.AddRange(imap.shapes);
            imap.selectedShapes.setFill(Color.FromArgb(150, 255, 200, 0), true);
            imap.selectedShapes.Clear();
            imap.isModified = true; // as each drawn shape leaves it
            return ZalleLia.global.saveSettings(imap, stylePath);
        }

        static void AddShape(imageMap imap, IShape shape, int codeIndex)
        {
            imap.shapes.Add(shape);
            imap.selectedShapes.Clear();
            imap.selectedShapes.Add(shape);
            snapVariableCode code = imap.styleVar.codes[codeIndex];
            imap.selectedShapes.assignCode(ref code);
            imap.selectedShapes.Clear();
        }

        #endregion

        #region EditStyle

        /// <summary>
        /// Opens the editor through EditStyle over a host window and, standing in for the user,
        /// relabels code 1 in the codes dialog and presses OK. A null newLabel presses OK only.
        /// </summary>
        static eEditStatus EditOverHostWindow(CImageMaps im, int styleIndex, int varIndex, string newLabel, string shotPath)
        {
            Form host = new Form();
            host.Text = "Survey host";
            host.StartPosition = FormStartPosition.Manual;
            host.Location = new Point(10, 10);
            host.Size = new Size(900, 700);
            host.Show();
            Application.DoEvents();

            int step = 0;
            Timer timer = new Timer();
            timer.Interval = 300;
            timer.Tick += delegate
            {
                frmImageMaps editor = null;
                frmCodes codes = null;
                foreach (Form f in Application.OpenForms)
                {
                    if (f is frmImageMaps && f.Visible) editor = (frmImageMaps)f;
                    else if (f is frmCodes && f.Visible) codes = (frmCodes)f;
                }
                if (codes != null && step == 1)
                {
                    step = 2;
                    Control[] txt = codes.Controls.Find("txtLabel", true);
                    if (txt.Length > 0) txt[0].Text = newLabel;
                    Control[] ok = codes.Controls.Find("cmdOK", true);
                    codes.BeginInvoke((MethodInvoker)delegate { ((Button)ok[0]).PerformClick(); });
                }
                else if (editor != null && codes == null && step == 0)
                {
                    step = -1; // one tick for the editor to paint
                }
                else if (editor != null && codes == null && step == -1)
                {
                    Log("   the editor is open at " + editor.Bounds + ", owner " + (editor.Owner != null ? editor.Owner.Text + " at " + editor.Owner.Bounds : "(native window)") + ", title '" + editor.Text + "'");
                    if (shotPath != null)
                    {
                        try
                        {
                            // The screen where the editor stands over the host window.
                            Rectangle r = Rectangle.Intersect(Rectangle.Union(host.Bounds, editor.Bounds), Screen.PrimaryScreen.Bounds);
                            using (Bitmap shot = new Bitmap(r.Width, r.Height))
                            using (Graphics g = Graphics.FromImage(shot))
                            {
                                g.CopyFromScreen(r.Location, Point.Empty, r.Size);
                                shot.Save(shotPath, ImageFormat.Png);
                            }
                        }
                        catch (Exception e) { Log("   (no picture of the editor: " + e.Message + ")"); }
                    }
                    if (newLabel != null)
                    {
                        step = 1;
                        ToolStripItem item = FindToolStripItem(editor, "toolStripButton_vardetails");
                        editor.BeginInvoke((MethodInvoker)delegate { item.PerformClick(); });
                    }
                    else
                    {
                        step = 2;
                    }
                }
                else if (editor != null && codes == null && step == 2)
                {
                    step = 3;
                    Control[] ok = editor.Controls.Find("cmdOK", true);
                    editor.BeginInvoke((MethodInvoker)delegate { ((Button)ok[0]).PerformClick(); });
                }
                else if (editor != null && step >= 3 && ++step > 20)
                {
                    Log("   the editor did not close on OK; closing it");
                    editor.Close();
                }
            };
            timer.Start();
            eEditStatus status;
            try
            {
                status = im.EditStyle(host.Handle, styleIndex, varIndex);
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
                host.Close();
                host.Dispose();
            }
            return status;
        }

        static ToolStripItem FindToolStripItem(Control parent, string name)
        {
            foreach (Control c in parent.Controls)
            {
                ToolStrip ts = c as ToolStrip;
                if (ts != null && ts.Items[name] != null) return ts.Items[name];
                ToolStripItem found = FindToolStripItem(c, name);
                if (found != null) return found;
            }
            return null;
        }

        #endregion

        #region Output

        static bool AllShapesAssigned(int styleIndex, int varIndex)
        {
            snapVariable v = ZalleLia.global.variables[varIndex];
            foreach (IShape s in ZalleLia.global.imaps[styleIndex].shapes)
            {
                if (!s.varCode.isAssigned || !v.codes.Contains(s.varCode)) return false;
            }
            return true;
        }

        static void SaveBitmap(string what, byte[] bmp, string pngPath)
        {
            bool ok = bmp != null && bmp.Length > 0;
            if (ok)
            {
                using (Image img = Image.FromStream(new MemoryStream(bmp)))
                {
                    img.Save(pngPath, ImageFormat.Png);
                    what += " " + img.Width + "x" + img.Height + " -> " + Path.GetFileName(pngPath);
                }
            }
            Check(what, ok);
        }

        /// <summary>
        /// Opens the enhanced metafile behind the handle and says what it holds: its bounds, the
        /// size of its records and whether playing it back draws anything.
        /// </summary>
        static void ReportMetafile(string what, IntPtr hemf)
        {
            Check(what + " returns a handle", hemf != IntPtr.Zero);
            if (hemf == IntPtr.Zero) return;
            string info;
            try
            {
                using (Metafile mf = new Metafile(hemf, false))
                {
                    MetafileHeader h = mf.GetMetafileHeader();
                    int drawn = 0;
                    using (Bitmap b = new Bitmap(Math.Max(1, mf.Width), Math.Max(1, mf.Height)))
                    {
                        using (Graphics g = Graphics.FromImage(b))
                        {
                            g.Clear(Color.White);
                            g.DrawImage(mf, 0, 0, b.Width, b.Height);
                        }
                        for (int y = 0; y < b.Height; y += 3)
                            for (int x = 0; x < b.Width; x += 3)
                                if (b.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) drawn++;
                    }
                    info = h.Type + ", " + mf.Width + "x" + mf.Height + ", " + h.MetafileSize + " bytes of records, played back: "
                        + (drawn > 0 ? "a picture" : "blank");
                }
            }
            catch (Exception e)
            {
                info = "cannot be opened: " + e.Message;
            }
            Log("     " + info);
        }

        /// <summary>Logs and closes any message box that is open (Mono shows them as forms).</summary>
        static void CloseMessageBoxes()
        {
            Form[] open = new Form[Application.OpenForms.Count];
            ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
            foreach (Form f in open)
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    System.Reflection.FieldInfo text = f.GetType().GetField("msgbox_text",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    Check("no message box: '" + (text != null ? text.GetValue(f) : f.Text) + "'", false);
                    f.Close();
                }
            }
        }

        /// <summary>
        /// The host page: the general script, the code area of each variable and a form with
        /// the inputs the areas check; snapOnChange shows the selected code.
        /// </summary>
        static void WritePage(string path, string generalJs, string[] vNames, string[] areas)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<!DOCTYPE html>\r\n<html><head><meta charset='utf-8'><title>Image map host page</title></head>\r\n");
            sb.Append("<body onload='init_ImageMaps()'>\r\n<form name='SnapForm' id='SnapForm'>\r\n");
            for (int i = 0; i < vNames.Length; i++)
            {
                sb.Append("<h3>" + vNames[i] + "</h3>\r\n");
                sb.Append(areas[i]);
                sb.Append("\r\n<p>Selected in " + vNames[i] + ": <span id='sel_" + vNames[i] + "'>(none)</span></p>\r\n");
            }
            sb.Append("</form>\r\n<script type='text/javascript'>\r\n");
            sb.Append("var pageNumber = 1;\r\nvar snapVars = new Array();\r\n");
            sb.Append("function snapOnChange(vName)\r\n{\r\n\tvar els = document.getElementsByName(vName);\r\n\tvar sel = '';\r\n");
            sb.Append("\tfor (var i = 0; i < els.length; i++) if (els[i].checked) sel += (sel ? ',' : '') + els[i].value;\r\n");
            sb.Append("\tdocument.getElementById('sel_' + vName).innerHTML = sel ? sel : '(none)';\r\n}\r\n");
            sb.Append(generalJs);
            sb.Append("</script>\r\n</body></html>\r\n");
            File.WriteAllText(path, sb.ToString());
            Log("   page written: " + Path.GetFileName(path));
        }

        static void Check(string what, bool ok)
        {
            if (!ok) s_failed++;
            Log((ok ? "ok   " : "FAIL ") + what);
        }

        static void Log(string line)
        {
            s_log.Append(line).Append("\r\n");
            Console.WriteLine(line);
        }

        #endregion
    }
}
