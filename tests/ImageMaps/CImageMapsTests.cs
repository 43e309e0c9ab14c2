/*
 * Tests CImageMaps against the state it keeps in ZalleLia's static global. Each instance gets its
 * own temporary folder, resets the global style and variable lists so indexes start at 0, and runs
 * a thread timer that records and closes any message box. EditorStyle builds a three-shape map
 * with the editor's own classes and saves it, then each test adds it as a style and drives
 * variables, editing, previews, publishing or analysis through the COM calls. Most tests end by
 * asserting that no message box appeared, so a reported error fails them. Dispose stops the timer
 * and restores the global.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests.ImageMapsTests
{
    // Inside the namespace, so that ImageMaps' ePubType and ZalleLia's global win over the
    // global-namespace ePubType and global of SliderBarCore.
    using ImageMaps;
    using ZalleLia;
    using SnVarResponse = ImageMaps.SnVarResponse;

    /// <summary>
    /// The host's jobs through the COM class CImageMaps, which keeps its styles and variables in
    /// ZalleLia's global. Maps are made as the editor makes them and saved by its own save code.
    /// In the collection of the other tests that show forms: under Mono they share one display
    /// and Application.OpenForms, and each closes the message boxes it finds there.
    /// </summary>
    [Collection("SliderBar global state")]
    public class CImageMapsTests : IDisposable
    {
        /// <summary>
        /// Label i belongs to code value i + 1: North 1, Centre 2, South 3.
        /// </summary>
        static readonly string[] Labels = { "North", "Centre", "South" };
        /// <summary>
        /// Painted behind the shapes, and compared at a corner outside every shape in the analysis
        /// test.
        /// </summary>
        static readonly Color Background = Color.FromArgb(245, 240, 225);
        /// <summary>
        /// Alpha 150 makes the fill partly transparent; EditorStyle applies it to every shape
        /// before saving.
        /// </summary>
        static readonly Color Fill = Color.FromArgb(150, 255, 200, 0);
        // Inside each shape: the rectangle (code 1), the circle (code 2), the triangle (code 3).
        static readonly Point[] Inside = { new Point(100, 80), new Point(290, 110), new Point(150, 240) };

        /// <summary>
        /// Unique per instance through a new Guid, so style files and published images of different
        /// tests never collide; Dispose deletes it.
        /// </summary>
        readonly string dir;
        readonly CImageMaps im;
        /// <summary>
        /// Written from the timer's pool thread under a lock and read by the assertions on the test
        /// thread.
        /// </summary>
        readonly List<string> messageBoxes = new List<string>();
        /// <summary>
        /// Fires every 300 ms, first after 300 ms.
        /// </summary>
        readonly System.Threading.Timer watcher;

        /// <summary>
        /// The global lists are static and survive from earlier tests, so they are reset here;
        /// without this, the asserted indexes 0 and 1 would not hold.
        /// </summary>
        public CImageMapsTests()
        {
            dir = Path.Combine(Path.GetTempPath(), "CImageMapsTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            im = new CImageMaps();
            im.ResetStyles();
            im.ResetVariables();
            // CImageMaps reports errors in message boxes; under Mono they are forms that can be
            // recorded and closed, so a failure cannot stall the run. A thread timer: xunit may run
            // the test on another thread than this constructor, and a form timer ticks only on the
            // thread that started it.
            watcher = new System.Threading.Timer(delegate { CloseMessageBoxes(); }, null, 300, 300);
        }

        /// <summary>
        /// The watcher is disposed first so no tick runs during cleanup. Clearing imap and setting
        /// isStandAloneMode back to true undoes what the tests leave in the global, since the
        /// hosted test shows a new CImageMaps leaves isStandAloneMode false. A failed folder delete
        /// is ignored.
        /// </summary>
        public void Dispose()
        {
            watcher.Dispose();
            im.ResetStyles();
            im.ResetVariables();
            ZalleLia.global.imap = null;
            ZalleLia.global.isStandAloneMode = true;
            try { Directory.Delete(dir, true); } catch (Exception) { }
        }

        void CloseMessageBoxes()
        {
            Form[] open;
            // OpenForms is copied in one step because other threads may open or close forms during
            // this tick.
            try
            {
                open = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
            }
            catch (Exception)
            {
                return;   // the list changed meanwhile: next tick
            }
            foreach (Form f in open)
            {
                // IsHandleCreated is required because BeginInvoke needs a window handle. The close
                // is posted with BeginInvoke so that it runs on the form's own thread, not on this
                // timer thread.
                if (f != null && f.GetType().Name == "MessageBoxForm" && f.IsHandleCreated)
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lock (messageBoxes) messageBoxes.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    f.BeginInvoke((MethodInvoker)delegate { f.Close(); });
                }
            }
        }

        /// <summary>
        /// A style file as the editor writes it: picture loaded and sized, a rectangle, a circle
        /// and a triangle drawn and assigned to codes 1-3 of the style variable, filled, then
        /// global.saveSettings.
        /// </summary>
        byte[] EditorStyle()
        {
            // The picture is 400 x 300, with each shape painted at the same coordinates as the map
            // shape built for it below.
            string bg = Path.Combine(dir, "background.png");
            using (Bitmap b = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(b))
                {
                    g.Clear(Background);
                    g.FillRectangle(Brushes.SteelBlue, 30, 30, 140, 100);
                    g.FillEllipse(Brushes.SeaGreen, 220, 40, 140, 140);
                    g.FillPolygon(Brushes.Peru, new Point[] { new Point(60, 270), new Point(150, 160), new Point(240, 270) });
                }
                b.Save(bg, ImageFormat.Png);
            }
            // The map is held in global.imap only while it is being built, and is cleared after
            // saving.
            imageMap imap = new imageMap();
            ZalleLia.global.imap = imap;
            imap.loadImage(bg);
            // The map's size is taken from the displayed background bitmap.
            Bitmap shown = imap.getBackgroundBitmap(true);
            imap.mapWidth = shown.Width;
            imap.mapHeight = shown.Height;
            // The style variable is single-response, with code values "1" to "3" and labels from
            // Labels.
            imap.styleVar = new snapVariable();
            imap.styleVar.isSingleResponse = true;
            imap.styleVar.codes = new List<snapVariableCode>();
            for (int i = 0; i < Labels.Length; i++)
            {
                snapVariableCode c = new snapVariableCode();
                c.codeValue = (i + 1).ToString();
                c.codeLabel = Labels[i];
                imap.styleVar.codes.Add(c);
            }
            Pen pen = new Pen(Color.DarkRed, 2);
            // The rectangle and circle take their bounds at once; the circle also needs its path
            // set. The polygon is built point by point, closed, and then has its rectangle, path
            // and bounds set in turn.
            IShape rect = new rectangle(new Rectangle(30, 30, 140, 100), new Pen(pen.Color, pen.Width), 1, true, 100);
            IShape circ = new circle(new Rectangle(220, 40, 140, 140), new Pen(pen.Color, pen.Width), 2, true, 100);
            circ.setGrapPath();
            polygon poly = new polygon(pen, true, 100);
            poly.addPoint(new Point(60, 270));
            poly.addPoint(new Point(150, 160));
            poly.addPoint(new Point(240, 270));
            poly.close();
            poly.setContainingRect();
            poly.setGrapPath();
            poly.setBounds();
            IShape[] shapes = { rect, circ, poly };
            // Each shape is added and then selected on its own, so assignCode gives code i to
            // exactly that shape; the assert fails the test if an assignment is refused.
            for (int i = 0; i < shapes.Length; i++)
            {
                imap.shapes.Add(shapes[i]);
                imap.selectedShapes.Clear();
                imap.selectedShapes.Add(shapes[i]);
                snapVariableCode code = imap.styleVar.codes[i];
                Assert.True(imap.selectedShapes.assignCode(ref code));
            }
            poly.zOrder = 3;
            // After the assignments are recorded, the shapes are cropped to the image, all are
            // filled with Fill and then deselected, and the map is marked modified before saving.
            // The file stays in dir as style.isf, where later tests read it again.
            imap.styleVar.setVarAssignments(imap.shapes);
            imap.shapes.crop(imap.GetImageForShapes(), false);
            imap.selectedShapes.Clear();
            imap.selectedShapes.AddRange(imap.shapes);
            imap.selectedShapes.setFill(Fill, true);
            imap.selectedShapes.Clear();
            imap.isModified = true;
            string path = Path.Combine(dir, "style.isf");
            Assert.True(ZalleLia.global.saveSettings(imap, path));
            ZalleLia.global.imap = null;
            return File.ReadAllBytes(path);
        }

        /// <summary>
        /// Gives the variable three codes labelled with the variable's name appended, such as
        /// "North Q1", and puts it on page 1. A negative style skips SetVarStyle, and each step
        /// must return vsOk.
        /// </summary>
        int AddCodedVariable(SnVarResponse type, string name, int style)
        {
            int v = im.AddVariable(type, name);
            Assert.Equal(eVarStatus.vsOk, im.SetVarCodeCount(v, 3));
            for (int c = 0; c < 3; c++)
                Assert.Equal(eVarStatus.vsOk, im.SetVarCodeLabel(v, c, Labels[c] + " " + name));
            Assert.Equal(eVarStatus.vsOk, im.SetVarPage(v, 1));
            if (style >= 0)
                Assert.Equal(eVarStatus.vsOk, im.SetVarStyle(v, style));
            return v;
        }

        /// <summary>
        /// Asserts non-null first, so a missing preview fails with a clear message instead of an
        /// exception inside Bitmap.
        /// </summary>
        static Bitmap ToBitmap(byte[] bmp)
        {
            Assert.NotNull(bmp);
            return new Bitmap(new MemoryStream(bmp));
        }

        /// <summary>
        /// Tests whether every RGB channel differs by less than 12; alpha is ignored. Example:
        /// (245,240,225) and (250,235,230) are near.
        /// </summary>
        static bool Near(Color a, Color b)
        {
            return Math.Abs(a.R - b.R) < 12 && Math.Abs(a.G - b.G) < 12 && Math.Abs(a.B - b.B) < 12;
        }

        /// <summary>
        /// Calls EditStyle over a host window and stands in for the user: with a label, it opens
        /// the codes dialog, relabels the first code and presses OK there; then it presses OK
        /// (or Cancel) in the editor.
        /// </summary>
        eEditStatus EditStyle(int style, int variable, string newLabel, bool pressOk, List<string> seen)
        {
            // The host form's caption "host" is what the owner check expects. Without a label,
            // step starts at 2 and the codes dialog is skipped.
            Form host = new Form();
            host.Text = "host";
            host.Show();
            int step = newLabel != null ? 0 : 2;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 250;
            // A forms timer on this thread ticks inside the modal editor's message loop. Step 0
            // clicks the variable-details button and moves to 1. Step 1, once the codes dialog is
            // open, sets the label, clicks OK there and moves to 2. Step 2, with the editor alone,
            // clicks OK or Cancel and moves to 3. Clicks are posted so this tick can return before
            // any dialog runs its own loop.
            t.Tick += delegate
            {
                frmImageMaps editor = null;
                frmCodes codes = null;
                foreach (Form f in Application.OpenForms)
                {
                    if (f is frmImageMaps && f.Visible) editor = (frmImageMaps)f;
                    else if (f is frmCodes && f.Visible) codes = (frmCodes)f;
                }
                // The caption of the editor's owner is recorded only once, on the first tick that
                // finds the editor.
                if (editor != null && seen.Count == 0)
                    seen.Add(editor.Owner != null ? editor.Owner.Text : null);
                if (codes != null && step == 1)
                {
                    step = 2;
                    codes.Controls.Find("txtLabel", true)[0].Text = newLabel;
                    Button ok = (Button)codes.Controls.Find("cmdOK", true)[0];
                    codes.BeginInvoke((MethodInvoker)delegate { ok.PerformClick(); });
                }
                else if (editor != null && codes == null && step == 0)
                {
                    step = 1;
                    ToolStripItem details = FindItem(editor, "toolStripButton_vardetails");
                    editor.BeginInvoke((MethodInvoker)delegate { details.PerformClick(); });
                }
                else if (editor != null && codes == null && step == 2)
                {
                    step = 3;
                    Button b = (Button)editor.Controls.Find(pressOk ? "cmdOK" : "cmdCancel", true)[0];
                    editor.BeginInvoke((MethodInvoker)delegate { b.PerformClick(); });
                }
                else if (editor != null && step >= 3 && ++step > 40)
                {
                    editor.Close();
                }
            };
            t.Start();
            try
            {
                // Blocks until the editor closes; finally then stops the timer and closes the host
                // on every path, including exceptions.
                return im.EditStyle(host.Handle, style, variable);
            }
            finally
            {
                t.Stop();
                t.Dispose();
                host.Close();
                host.Dispose();
            }
        }

        /// <summary>
        /// Searches depth-first through nested controls for a ToolStrip item with the given name;
        /// returns null if none exists.
        /// </summary>
        static ToolStripItem FindItem(Control parent, string name)
        {
            foreach (Control c in parent.Controls)
            {
                ToolStrip ts = c as ToolStrip;
                if (ts != null && ts.Items[name] != null) return ts.Items[name];
                ToolStripItem found = FindItem(c, name);
                if (found != null) return found;
            }
            return null;
        }

        // ---- 1. Styles ----

        [Fact]
        public void StylesFromTheEditorAndTheDefaultMapRoundTripThroughGetAndSetStyle()
        {
            // The constructor's reset makes these the first two slots, 0 and 1. An empty buffer
            // gives the default map, which is invalid because it has no picture.
            int saved = im.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            int empty = im.AddStyle(new byte[0], eStyleType.QS_DESIGN);
            Assert.Equal(0, saved);
            Assert.Equal(1, empty);
            Assert.True(im.IsValid(saved));
            Assert.Equal(3, ZalleLia.global.imaps[saved].shapes.Count);
            Assert.Equal(Labels, ZalleLia.global.imaps[saved].styleVar.codes.ConvertAll(c => c.codeLabel).ToArray());
            Assert.False(im.IsValid(empty));   // the default map has no picture

            byte[] buf = null;
            int len = 0;
            // GetStyle fills buf and len. Setting that buffer into the empty slot makes it valid,
            // with the same three shapes and matching circle coordinates.
            Assert.Equal(eGetStatus.gsOK, im.GetStyle(saved, ref buf, ref len));
            Assert.True(len > 0);
            Assert.Equal(eGetStatus.gsOK, im.SetStyle(empty, buf));
            Assert.True(im.IsValid(empty));
            Assert.Equal(3, ZalleLia.global.imaps[empty].shapes.Count);
            Assert.Equal(ZalleLia.global.imaps[saved].shapes[1].getHtmlCoordsStr(true), ZalleLia.global.imaps[empty].shapes[1].getHtmlCoordsStr(true));

            // An analysis slot keeps its mode when a design map is set into it.
            int analysis = im.AddStyle(null, eStyleType.ANALYSIS);
            Assert.Equal(eGetStatus.gsOK, im.SetStyle(analysis, buf));
            Assert.True(ZalleLia.global.imaps[analysis].isResultsMode);
            Assert.Empty(messageBoxes);
        }

        [Fact]
        public void SetStylePathLoadsAStyleFileAndDeleteStyleDetachesItsVariables()
        {
            // Called only to write style.isf into dir; the returned bytes are not used.
            EditorStyle();
            int s = im.AddStyle(new byte[0], eStyleType.QS_DESIGN);
            Assert.Equal(eGetStatus.gsOK, im.SetStylePath(s, Path.Combine(dir, "style.isf")));
            Assert.True(im.IsValid(s));
            // A missing file leaves the slot as it was and returns gsPathNotFound.
            Assert.Equal(eGetStatus.gsPathNotFound, im.SetStylePath(s, Path.Combine(dir, "none.isf")));

            int v = AddCodedVariable(SnVarResponse.N_VR_SINGLE, "Q1", s);
            Assert.Equal(s, ZalleLia.global.variables[v].styleIndex);
            // Deleting a style sets the styleIndex of the variables using it to -1. After that the
            // index is invalid, a second delete reports gsStyleNotFound, and it can no longer be
            // attached.
            Assert.Equal(eGetStatus.gsOK, im.DeleteStyle(s));
            Assert.Equal(-1, ZalleLia.global.variables[v].styleIndex);
            Assert.False(im.IsValid(s));
            Assert.Equal(eGetStatus.gsStyleNotFound, im.DeleteStyle(s));
            Assert.Equal(eVarStatus.vsStyleNotFound, im.SetVarStyle(v, s));
        }

        [Fact]
        public void ABufferThatIsNoStyleGivesTheDefaultMapAndAMessage()
        {
            // Bytes that are no style still take slot 0 with the default map. MessageBox calls are
            // modal, so AddStyle returns only once the watcher has recorded and closed the box,
            // which is why exactly one text is already there.
            int s = im.AddStyle(new byte[] { 1, 2, 3, 4 }, eStyleType.QS_DESIGN);
            Assert.Equal(0, s);
            Assert.False(im.IsValid(s));
            Assert.Equal(new[] { "Failed to load style file: unrecognised format." }, messageBoxes.ToArray());
        }

        /// <summary>
        /// The private resolver is called by reflection. The asserted false flag shows that
        /// constructing CImageMaps switched the global to hosted mode, and the resolver then
        /// returns the component's assembly loaded from ZalleLia.exe.
        /// </summary>
        [Fact]
        public void HostedTheAssemblyResolverFindsTheExeWhereItIsBuilt()
        {
            // Hosted, the serialized types are looked for as <name>.dll; the parts are built as .exe.
            MethodInfo resolve = typeof(ZalleLia.global).GetMethod("LoadComponentAssembly", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.False(ZalleLia.global.isStandAloneMode);
            Assembly a = (Assembly)resolve.Invoke(null, new object[] { null, new ResolveEventArgs(typeof(imageMap).Assembly.FullName) });
            Assert.Equal(typeof(imageMap).Assembly.FullName, a.FullName);
            Assert.EndsWith("ZalleLia.exe", a.Location);
        }

        // ---- 2. Variables ----

        [Fact]
        public void VariablesTakeCodesLabelsPagesAndAStyleThatAssignsShapesByCodeValue()
        {
            int s = im.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            // With the lists reset, the first variable is index 0.
            int v = im.AddVariable(SnVarResponse.N_VR_MULTI, "Q1");
            Assert.Equal(0, v);
            Assert.False(ZalleLia.global.variables[v].isSingleResponse);
            Assert.Equal(eVarStatus.vsOk, im.SetVarResponseType(v, (int)SnVarResponse.N_VR_SINGLE));
            Assert.True(ZalleLia.global.variables[v].isSingleResponse);
            Assert.Equal(0, im.GetNumCodes(v));
            // Setting 4 codes and then 3 leaves 3; code values are strings counted from 1, so code
            // index 2 has value "3".
            Assert.Equal(eVarStatus.vsOk, im.SetVarCodeCount(v, 4));
            Assert.Equal(eVarStatus.vsOk, im.SetVarCodeCount(v, 3));
            Assert.Equal(3, im.GetNumCodes(v));
            Assert.Equal("3", ZalleLia.global.variables[v].codes[2].codeValue);
            for (int c = 0; c < 3; c++)
                Assert.Equal(eVarStatus.vsOk, im.SetVarCodeLabel(v, c, "label " + c));
            Assert.Equal("label 1", im.GetVariableCodeLabel(v, 1));
            Assert.Equal(eVarStatus.vsOk, im.SetVarPage(v, 2));
            Assert.Equal(2, ZalleLia.global.variables[v].pageNum);

            // Attaching the style makes each shape's varCode the variable's own code object with
            // the same value, not a copy.
            Assert.Equal(eVarStatus.vsOk, im.SetVarStyle(v, s));
            Assert.Equal(s, ZalleLia.global.variables[v].styleIndex);
            for (int i = 0; i < 3; i++)
            {
                IShape shape = ZalleLia.global.imaps[s].shapes[i];
                Assert.Same(ZalleLia.global.variables[v].codes[i], shape.varCode);
                Assert.True(shape.varCode.isAssigned);
            }
            // The style has three coded shapes: counts from 1 to 3 pass, while 0 and 4 are
            // rejected.
            Assert.Equal(eVarStatus.vsOk, im.validateNumCodes(s, 3));
            Assert.Equal(eVarStatus.vsOk, im.validateNumCodes(s, 1));
            Assert.Equal(eVarStatus.vsCodeCountInvalid, im.validateNumCodes(s, 4));
            Assert.Equal(eVarStatus.vsCodeCountInvalid, im.validateNumCodes(s, 0));
            Assert.False(im.IsVarCodesChanged(v));

            // A deleted variable reports -1 codes and null labels, and deleting it again gives
            // vsVarNotFound.
            Assert.Equal(eVarStatus.vsOk, im.DeleteVariable(v));
            Assert.Equal(-1, im.GetNumCodes(v));
            Assert.Null(im.GetVariableCodeLabel(v, 0));
            Assert.Equal(eVarStatus.vsVarNotFound, im.DeleteVariable(v));
        }

        // ---- 3. Editing ----

        [Fact]
        public void EditStyleOpensTheEditorOverTheHostWindowAndOnOkKeepsTheMapAndTheEditedCodes()
        {
            int s = im.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            int v = AddCodedVariable(SnVarResponse.N_VR_SINGLE, "Q1", s);
            imageMap before = ZalleLia.global.imaps[s];
            List<string> owner = new List<string>();

            // The script relabels only code 1 and presses OK. The owner caption, a new stored map
            // object, the changed-codes flag and the new first label all show that the edit took
            // effect, while code 2 keeps its label.
            Assert.Equal(eEditStatus.esOk, EditStyle(s, v, "North, edited", true, owner));

            Assert.Equal(new[] { "host" }, owner.ToArray());   // the editor's owner is the host's window
            Assert.NotSame(before, ZalleLia.global.imaps[s]);   // the edited copy is stored
            Assert.True(im.IsValid(s));
            Assert.True(im.IsVarCodesChanged(v));
            Assert.Equal("North, edited", im.GetVariableCodeLabel(v, 0));
            Assert.Equal("Centre Q1", im.GetVariableCodeLabel(v, 1));
            Assert.Empty(messageBoxes);
        }

        [Fact]
        public void EditStyleCancelledLeavesStyleAndVariableAsTheyWere()
        {
            int s = im.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            int v = AddCodedVariable(SnVarResponse.N_VR_SINGLE, "Q1", s);
            imageMap before = ZalleLia.global.imaps[s];

            // Cancel keeps the very same map object, clears no flag and changes no label.
            Assert.Equal(eEditStatus.esUserCancel, EditStyle(s, v, null, false, new List<string>()));
            Assert.Same(before, ZalleLia.global.imaps[s]);
            Assert.False(im.IsVarCodesChanged(v));
            Assert.Equal("North Q1", im.GetVariableCodeLabel(v, 0));
        }

        // ---- 4. Data and previews ----

        [Fact]
        public void ResponseDataShowsInTheDataViewPreviewOnly()
        {
            int s = im.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            int single = AddCodedVariable(SnVarResponse.N_VR_SINGLE, "Q1", s);
            // Code 2 exists; 4 is rejected because the variable has only three codes.
            Assert.True(im.SetSingleResponseData(single, 2));
            Assert.False(im.SetSingleResponseData(single, 4));

            using (Bitmap design = ToBitmap(im.GetPreviewBitmap(single, s, 400, false)))
            using (Bitmap data = ToBitmap(im.GetPreviewBitmap(single, s, 400, true)))
            {
                // At width 400 the preview keeps the picture's 4:3 shape, giving 400 x 300. Only
                // the answered circle differs between design and data views.
                Assert.Equal(new Size(400, 300), design.Size);
                Assert.Equal(design.GetPixel(Inside[0].X, Inside[0].Y), data.GetPixel(Inside[0].X, Inside[0].Y));
                Assert.NotEqual(design.GetPixel(Inside[1].X, Inside[1].Y), data.GetPixel(Inside[1].X, Inside[1].Y));   // code 2 is filled
                Assert.Equal(design.GetPixel(Inside[2].X, Inside[2].Y), data.GetPixel(Inside[2].X, Inside[2].Y));
            }

            // A second style from the same file gives the multi variable its own map.
            int s2 = im.AddStyle(File.ReadAllBytes(Path.Combine(dir, "style.isf")), eStyleType.QS_DESIGN);
            int multi = AddCodedVariable(SnVarResponse.N_VR_MULTI, "Q2", s2);
            // "7" alone is rejected, but "1,3,7" is accepted. The data view then differs in areas
            // 1 and 3 and not in area 2.
            Assert.True(im.SetMultiResponseData(multi, "1,3"));
            Assert.False(im.SetMultiResponseData(multi, "7"));
            Assert.True(im.SetMultiResponseData(multi, "1,3,7"));
            using (Bitmap design = ToBitmap(im.GetPreviewBitmap(multi, s2, 400, false)))
            using (Bitmap data = ToBitmap(im.GetPreviewBitmap(multi, s2, 400, true)))
            {
                Assert.NotEqual(design.GetPixel(Inside[0].X, Inside[0].Y), data.GetPixel(Inside[0].X, Inside[0].Y));
                Assert.Equal(design.GetPixel(Inside[1].X, Inside[1].Y), data.GetPixel(Inside[1].X, Inside[1].Y));
                Assert.NotEqual(design.GetPixel(Inside[2].X, Inside[2].Y), data.GetPixel(Inside[2].X, Inside[2].Y));
            }

            // Under Mono the metafile handle is libgdiplus' object: its bounds are right, but
            // libgdiplus records nothing into it.
            IntPtr h = im.GetPreviewMetafile(single, s, 400, true);
            Assert.NotEqual(IntPtr.Zero, h);
            // Only the bounds are checked. The handle is wrapped with deleteEmf false, so
            // disposing the Metafile does not delete it.
            using (Metafile mf = new Metafile(h, false))
                Assert.Equal(new Rectangle(0, 0, 400, 300), mf.GetMetafileHeader().Bounds);
            Assert.NotEqual(IntPtr.Zero, im.GetPreviewMetafile(single, s, 400, false));
            Assert.Empty(messageBoxes);
        }

        // ---- 5. Publishing ----

        [Fact]
        public void PreparePublishWritesTheAreaImagesAndTheScriptsAndAreasName()
        {
            int s = im.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            int v = AddCodedVariable(SnVarResponse.N_VR_SINGLE, "Q1", s);
            string img = Path.Combine(dir, "img");
            Directory.CreateDirectory(img);

            Assert.Equal(ePublishStatus.pbOK, im.IsPubMethodValid(ePubType.pubDynamic));
            // Images are listed in a fixed order: one per area, named from the access name, the
            // variable and the code value, then the background, then a transparent pixel. The
            // circle's file is 142 pixels square: its 140-pixel bounds plus the pen.
            Assert.Equal(ePublishStatus.pbOK, im.PreparePublish(ePubType.pubDynamic, img, "img/", "acc"));
            Assert.Equal(5, im.getNumPubImages());   // three areas, the map picture, the transparent pixel
            List<string> names = new List<string>();
            for (int i = 0; i < im.getNumPubImages(); i++)
            {
                string p = im.GetPubImagePath(i);
                Assert.True(File.Exists(p), p);
                names.Add(Path.GetFileName(p.Replace('\\', '/')));
            }
            Assert.Equal(new[] { "acc_Q1_1.png", "acc_Q1_2.png", "acc_Q1_3.png", "Q1background.png", "transparent_1x1.gif" }, names.ToArray());
            Assert.True(File.Exists(Path.Combine(img, "acc_Q1_2.png")));
            using (Bitmap circle = new Bitmap(Path.Combine(img, "acc_Q1_2.png")))
                Assert.Equal(new Size(142, 142), circle.Size);   // the circle and its pen

            string js = im.GetGeneralJavascript(ePubType.pubDynamic, "acc");
            Assert.Contains("function init_ImageMaps()", js);
            Assert.Contains("initAreaDiv(currMap, 'd_Q1_2', 219, -363, 'img/acc_Q1_2.png');", js);
            Assert.Contains("ImapInitVar('Q1');", js);

            // The area HTML pairs each clickable area with a hidden radio button of the same code
            // value.
            string area = im.GetVariableCodeArea(ePubType.pubDynamic, v);
            Assert.Contains("<area onmouseup=\"imap_singleOnChange('Q1',2)\"", area);
            Assert.Contains("title=\"Centre Q1\" id=\"a_Q1_2\" shape='circle' coords='290,110,71'>", area);
            Assert.Contains("<input type=\"radio\" name=\"Q1\" value=\"2\" style=\"display:none\" id=\"Q1_2\">", area);

            // The page script comes from the MSF method and carries the image paths with its
            // placeholder prefix. Page 2 has no variables, so it returns null.
            string page = im.GetPageJavaScript(ePubType.pubMsf, 1);
            Assert.StartsWith("init_ImageMaps();", page);
            Assert.Contains("'<<i>>img/acc_Q1_2.png'", page);
            Assert.Contains("loadImap('Q1');", page);
            Assert.Null(im.GetPageJavaScript(ePubType.pubMsf, 2));
            Assert.Empty(messageBoxes);
        }

        // ---- 6. Analysis ----

        [Fact]
        public void AnalysisDataColoursTheShapesOfAnAnalysisStyle()
        {
            // An analysis style is in results mode. SetAnalysisData gives one value per code in
            // order, so 55 belongs to code index 1.
            int s = im.AddStyle(EditorStyle(), eStyleType.ANALYSIS);
            Assert.True(ZalleLia.global.imaps[s].isResultsMode);
            int v = AddCodedVariable(SnVarResponse.N_VR_SINGLE, "A1", s);
            Assert.True(im.SetAnalysisData(v, "10,55,90"));
            Assert.Equal(55.0, ZalleLia.global.variables[v].codes[1].analysisData);

            using (Bitmap b = ToBitmap(im.GetAnalysisBitmap(v, s, 400)))
            {
                // The three shapes get clearly different colours, while the corner at (390, 290),
                // outside every shape, stays the background colour.
                Color c1 = b.GetPixel(Inside[0].X, Inside[0].Y), c2 = b.GetPixel(Inside[1].X, Inside[1].Y), c3 = b.GetPixel(Inside[2].X, Inside[2].Y);
                Assert.False(Near(c1, c2) || Near(c2, c3) || Near(c1, c3));
                Assert.True(Near(Background, b.GetPixel(390, 290)));
            }
            // The style itself keeps its shapes: the analysis draws on a copy.
            Assert.Null(ZalleLia.global.imaps[s].gradientFill);
            Assert.NotEqual(IntPtr.Zero, im.GetAnalysisMetafile(v, s, 400));
            Assert.Empty(messageBoxes);
        }

        // ---- Status rules ----

        [Fact]
        public void BadIndexesGiveTheirStatus()
        {
            int s = im.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            int v = AddCodedVariable(SnVarResponse.N_VR_SINGLE, "Q1", s);
            byte[] buf = null;
            int len = 0;

            // Only slot 0 exists here, so indexes -1, 1, 5 and 7 all count as missing styles, and
            // a null path gives gsPathNotFound.
            Assert.False(im.IsValid(-1));
            Assert.False(im.IsValid(1));
            Assert.Equal(eGetStatus.gsStyleNotFound, im.GetStyle(1, ref buf, ref len));
            Assert.Equal(eGetStatus.gsStyleNotFound, im.SetStyle(-1, buf));
            Assert.Equal(eGetStatus.gsStyleNotFound, im.DeleteStyle(5));
            Assert.Equal(eGetStatus.gsPathNotFound, im.SetStylePath(s, null));

            // Literal and date variables are refused with -1. A quantity variable with no name
            // still takes index 1, with the global default name.
            Assert.Equal(-1, im.AddVariable(SnVarResponse.N_VR_LITERAL, "L"));
            Assert.Equal(-1, im.AddVariable(SnVarResponse.N_VR_DATE, "D"));
            Assert.Equal(1, im.AddVariable(SnVarResponse.N_VR_QUANTITY, null));
            Assert.Equal(ZalleLia.global.defaultVname, ZalleLia.global.variables[1].vName);
            Assert.Equal(eVarStatus.vsInvalidResponse, im.SetVarResponseType(v, (int)SnVarResponse.N_VR_NONE));
            Assert.Equal(eVarStatus.vsVarNotFound, im.SetVarResponseType(9, (int)SnVarResponse.N_VR_SINGLE));
            Assert.Equal(eVarStatus.vsVarNotFound, im.SetVarCodeCount(9, 3));
            // A negative code count is rejected, and code index 3 is past the three codes.
            Assert.Equal(eVarStatus.vsCodeCountInvalid, im.SetVarCodeCount(v, -1));
            Assert.Equal(eVarStatus.vsVarNotFound, im.SetVarCodeLabel(-1, 0, "x"));
            Assert.Equal(eVarStatus.vsCodeNotFound, im.SetVarCodeLabel(v, 3, "x"));
            Assert.Equal(eVarStatus.vsVarNotFound, im.SetVarPage(9, 1));
            Assert.Equal(eVarStatus.vsStyleNotFound, im.SetVarStyle(v, 7));
            Assert.Equal(eVarStatus.vsVarNotFound, im.SetVarStyle(9, s));
            Assert.Equal(eVarStatus.vsStyleNotFound, im.validateNumCodes(7, 3));
            Assert.Equal(eVarStatus.vsVarNotFound, im.DeleteVariable(9));
            Assert.Equal(-1, im.GetNumCodes(9));
            Assert.Null(im.GetVariableCodeLabel(v, 3));
            Assert.False(im.IsVarCodesChanged(9));

            // Bad indexes are refused before any window opens, so a zero handle is enough here.
            Assert.Equal(eEditStatus.esInvalidVar, im.EditStyle(IntPtr.Zero, s, 9));
            Assert.Equal(eEditStatus.esInvalidStyle, im.EditStyle(IntPtr.Zero, 7, v));

            Assert.False(im.SetSingleResponseData(9, 1));
            Assert.False(im.SetMultiResponseData(v, null));
            Assert.Null(im.GetPreviewBitmap(9, s, 400, true));
            Assert.Null(im.GetPreviewBitmap(v, 7, 400, true));
            Assert.Equal(IntPtr.Zero, im.GetPreviewMetafile(v, 7, 400, false));

            Assert.Equal(ePublishStatus.pbInvalidMethod, im.IsPubMethodValid(ePubType.pubFramed));
            Assert.Equal(ePublishStatus.pbInvalidMethod, im.IsPubMethodValid(ePubType.pubInvalid));
            // A missing target folder makes PreparePublish fail, after which the image list is
            // empty and index 0 gives null.
            Assert.Equal(ePublishStatus.pdUnknownError, im.PreparePublish(ePubType.pubDynamic, Path.Combine(dir, "none"), "img/", "acc"));
            Assert.Equal(0, im.getNumPubImages());
            Assert.Null(im.GetPubImagePath(0));
            Assert.Null(im.GetVariableCodeArea(ePubType.pubDynamic, 9));
            Assert.Null(im.GetPageJavaScript(ePubType.pubDynamic, 1));

            // Analysis data is refused for an unknown variable or a null string, and an unknown
            // style or variable gives no picture.
            Assert.False(im.SetAnalysisData(9, "1,2"));
            Assert.False(im.SetAnalysisData(v, null));
            Assert.Null(im.GetAnalysisBitmap(v, 7, 400));
            Assert.Equal(IntPtr.Zero, im.GetAnalysisMetafile(9, s, 400));
            Assert.Empty(messageBoxes);
        }
    }
}
