using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SliderBarCore;
using Xunit;

namespace Tests.SliderBarCoreTests
{
    /// <summary>
    /// The wizard's jobs, run through frmAddModify as Main opens it (stand-alone), and the rules they rest on.
    /// </summary>
    [Collection("SliderBar global state")]
    public class WizardTests
    {
        /// <summary>
        /// The trailing separator is trimmed because Init joins Dir to the settings folders by
        /// plain concatenation, and Path.Combine is used for the rest.
        /// </summary>
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        static string Templates { get { return Path.Combine(Dir, "SliderBar", "templates"); } }
        static string Img(string folder, string file) { return Path.Combine(Dir, "SliderBar", "images", folder, file); }

        /// <summary>What global.init does at start, for the tests' folder (the test host is not the program).</summary>
        static void Init()
        {
            global.isStandAloneMode = true;
            global.fromMainForm = false;
            global.survFile = new surveyFile();
            global.appSett = new appSettings(Dir);
            global.appSett.load();
            // The stored folders are taken as relative to Dir, so they must begin with a
            // separator.
            global.appSett.imagesDirectory = Dir + global.appSett.imagesDirectory;
            global.appSett.stylesDirectory = Dir + global.appSett.stylesDirectory;
            global.jFile = new jsFile(global.appSett.jsFilePath);
            global.jFile.setLineList();
            // These are the names of the script's functions. The preview test looks for "function
            // ck(" and the others, so they must match the script file.
            global.jsNames = new global.jsNameMapping
            {
                iniSlidersFunctionName = "initSliders", slidersArrayName = "C", sliderItemFunctionName = "ck",
                loadSliderAndDataName = "bK", doIniPositioningName = "bM", mouseDownName = "cq", mouseMoveName = "bm",
                mouseUpName = "bW", viewDocName = "A", replaceHtmlWithSliderName = "ay", updateSliderFromInputName = "az",
                resetSlidersName = "bq", resetAllSlidersName = "bT", preloadImagesName = "xxx", cLabelsName = "www"
            };
            global.prevFile = new previewFile_Snap10();
            // Cleared so that templates listed by an earlier test are not counted again.
            global.sliders.Clear();
        }

        static frmAddModify Open()
        {
            // Runs before the form is created, so messages left by earlier windows cannot reach
            // it.
            Pump();
            var f = new frmAddModify(true);
            f.Show();
            // Lets the form's load and show handlers run before the test reads its state.
            Application.DoEvents();
            return f;
        }

        /// <summary>Closes the wizard and lets its window messages through before the next test's windows come.</summary>
        static void Shut(Form f)
        {
            f.Close();
            Pump();
        }

        /// <summary>Lets the window messages of closed windows through, so none reach the next test's windows.</summary>
        static void Pump()
        {
            for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        static object Call(object o, string name, params object[] args)
        {
            // GetMethod returns null for an unknown name, which makes Invoke throw. An exception
            // thrown by the method itself arrives wrapped in TargetInvocationException.
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        static object Field(object o, string name)
        {
            // Only non-public instance fields are searched; a public field name gives null here.
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>Runs the action; every message box it shows is read and closed (closing answers No).</summary>
        static List<string> Answering(Action action)
        {
            var seen = new List<string>();
            // A Windows Forms Timer ticks on the UI thread. It can only fire while a message loop
            // runs, such as the one a modal message box keeps, so it closes boxes that would
            // otherwise block the test.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Boxes are found by type name and a private field, so this depends on the Windows
                // Forms implementation in use.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                {
                    seen.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            // The timer is stopped even when an assert throws, so it cannot close the next test's
            // boxes.
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }

        static string Lines(sliderItem s)
        {
            return string.Join("\n", s.getSaveFileLines(true).Cast<string>());
        }

        [Fact]
        public void StartListsTheTemplatesAndTheirSubFolders()
        {
            Init();
            var msgs = Answering(() =>
            {
                var f = Open();
                Assert.Equal("Slider Control wizard", f.Text);
                var names = global.sliders.Select(s => Path.GetFileName(s.settingsFilePath)).ToList();
                Assert.Contains("Grey.sld", names);
                Assert.Contains("Dots.sld", names);
                var panel = ((Control)Field(f, "sBrowser")).Controls[0].Controls[0];
                Assert.Equal(names.Count + 2, panel.Controls.Count);   // + Horizontal and Vertical, each with this.png
                Shut(f);
            });
            // Any unexpected box is closed silently, so this list is the only sign that one
            // appeared.
            Assert.Empty(msgs);
        }

        [Fact]
        public void LoadingATemplateFillsTheTabs()
        {
            Init();
            var msgs = Answering(() =>
            {
                var f = Open();
                // "Browse": the file is read and deserialised, then loaded.
                sliderItem blue = global.deserialiseSlider(Path.Combine(Templates, "Horizontal", "Blue.sld"));
                f.loadSlider(blue);
                // loadSlider makes the given object itself the active slider, without copying it.
                Assert.Same(blue, global.prevFile.getActiveSlider());
                Assert.Equal("Very poor", f.txtPointLabel1.Text);
                Assert.True(f.optMove.Checked);
                Assert.Equal(blue.buttonTop, (int)f.nud_ButtonVoffset.Value);
                Assert.Equal(blue.useStops, f.chkUseStops.Checked);

                // The browser: a click on a template in a sub-folder loads global.sliders[i].
                ((sliderBrowser)Field(f, "sBrowser")).drawFolder(global.appSett.stylesDirectory + "Horizontal\\");
                int i = global.sliders.FindIndex(s => Path.GetFileName(s.settingsFilePath) == "Thermometer.sld");
                f.loadSlider(i);
                Assert.True(f.optStretch.Checked);
                Assert.True(global.prevFile.getActiveSlider().isThermStyle);
                Shut(f);
            });
            Assert.Empty(msgs);
        }

        [Fact]
        public void SettingTheSliderChangesTheActiveSlider()
        {
            Init();
            var msgs = Answering(() =>
            {
                var f = Open();
                f.txtBar.Text = Img("Bars", "Bar_Grey.gif");
                f.txtTickImage.Text = Img("Scale_markers", "Marker_Grey.gif");
                f.txtButton.Text = Img("Sliders", "Slider_Grey.gif");
                sliderItem s = global.prevFile.getActiveSlider();
                Assert.NotNull(s.barImage);
                Assert.NotNull(s.tickImage);
                Assert.NotNull(s.buttonImage);

                Call(f, "cmdPointInsert1_Click", f.cmdPointInsert1, EventArgs.Empty);
                // The new slider starts with 5 points. Insert adds one at index 1 with no label.
                Assert.Equal(6, s.pointCodes.Count);
                Assert.Null(s.pointCodes[1].pointLabel);
                // The delete button at index 1 removes the point just inserted.
                Call(f, "cmdDelete1_Click", ((List<Button>)Field(f, "pointDeleteButtons"))[1], EventArgs.Empty);
                Assert.Equal(5, s.pointCodes.Count);

                Call(f, "colorButton_Bar_Click", f.colorButton_Bar, EventArgs.Empty);
                var palette = (Form)Field(f, "colourDialog");
                // Each palette button carries its colour in Tag.
                palette.Controls.OfType<Button>().First(b => b.Tag is Color && (Color)b.Tag == Color.Red).PerformClick();
                Assert.Equal(Color.Red, s.barColour);
                Assert.False(palette.Visible);

                f.optStretch.Checked = true;
                Assert.True(s.isThermStyle);
                f.optMove.Checked = true;
                Assert.False(s.isThermStyle);

                f.chkUseStops.Checked = false;
                Assert.False(s.useStops);
                global.setComboItem(f.cmbDefaultButtonPos, "Left");
                Assert.Equal("Left", s.defaultButtonPos);
                global.setComboItem(f.cmbCodeDirection, "Right-to-left");
                Assert.Equal("Right-to-left", s.codeDirection);
                f.txtMax.Text = "7";
                f.nud_DecimalPlaces.Value = 1;
                // The text and number boxes update the slider as soon as they change, with no
                // Apply step.
                Assert.Equal(7, s.maxValue);
                Assert.Equal(1, s.decimalPlaces);
                Shut(f);
            });
            Assert.Empty(msgs);
        }

        [Fact]
        public void PreviewPageIsWrittenWithTheSliderAndTheScript()
        {
            Init();
            // Fixed name: loading a slider writes the preview here, and tests that write it must
            // not run at once.
            string file = Path.Combine(Path.GetTempPath(), "sbar_preview.htm");
            var msgs = Answering(() =>
            {
                var f = Open();
                f.loadSlider(global.deserialiseSlider(Path.Combine(Templates, "Dots.sld")));
                // Loading alone writes the page, before Preview is pressed.
                string page = File.ReadAllText(file);
                Assert.Equal(global.prevFile.getHTML(false), page);
                Assert.Contains("new ck(", page);
                foreach (string fn in new[] { "function ck(", "function bK(", "function bM(", "function cq(", "function bm(", "function bW(", "function ay(", "function A(" })
                    Assert.Contains(fn, page);
                sliderItem s = global.prevFile.getActiveSlider();
                Assert.Contains(s.barImageWithTicksTempFilePathUrl, page);
                Assert.True(File.Exists(s.barImageWithTicksTempFilePath));
                Assert.True(File.Exists(s.buttonImageTempFilePath));

                // Preview opens the window again after it was closed.
                Call(f, "cmdPreview_Click", f.cmdPreview, EventArgs.Empty);
                ((Form)Field(f, "_prevForm")).Close();
                // The closed window is disposed, so this second click must create a new one.
                Call(f, "cmdPreview_Click", f.cmdPreview, EventArgs.Empty);
                Form preview = (Form)Field(f, "_prevForm");
                Assert.True(preview.Visible && !preview.IsDisposed);
                Shut(f);
            });
            Assert.Empty(msgs);
        }

        [Fact]
        public void SavedTemplateLoadsBackTheSameAndExtractWritesItsPictures()
        {
            Init();
            // A fresh folder per run, so the file count below starts from zero.
            string dir = Path.Combine(Path.GetTempPath(), "sbar_test_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var msgs = Answering(() =>
            {
                var f = Open();
                f.loadSlider(global.deserialiseSlider(Path.Combine(Templates, "Dots.sld")));
                f.nud_BarVoffset.Value = 3;
                sliderItem s = global.prevFile.getActiveSlider();

                // What Save As writes (saveStyle, without its file dialog).
                s.previewBitmap = s.getPreviewBitmap(global.prevFile.activeQuestion, 0, false, true);
                // Set only around serialiseSlider and cleared straight after it.
                s.isSavingToSettings = true;
                byte[] bytes = global.serialiseSlider(global.version, s);
                s.isSavingToSettings = false;
                string path = Path.Combine(dir, "saved.sld");
                File.WriteAllBytes(path, bytes);
                // Taken before the wizard closes, to compare with the slider read back from the
                // file.
                string before = Lines(s);
                string[] labels = s.pointCodes.Cast<styleCode>().Select(c => c.pointLabel).ToArray();
                Shut(f);

                var g = Open();
                g.loadSlider(global.deserialiseSlider(path));
                sliderItem back = global.prevFile.getActiveSlider();
                Assert.Equal(before, Lines(back));
                Assert.Equal(labels, back.pointCodes.Cast<styleCode>().Select(c => c.pointLabel).ToArray());
                Assert.Equal(3, (int)g.nud_BarVoffset.Value);

                bool bar = false, slider = false, tick = false, anyPoint = false, allPoints = false;
                string e1 = null, e2 = null, e3 = null, e4 = null;
                back.saveAllImages(dir, ref bar, ref slider, ref tick, ref anyPoint, ref allPoints, ref e1, ref e2, ref e3, ref e4);
                Assert.True(bar && slider && tick && anyPoint && allPoints);
                Assert.Equal(5 + 3 + 1, Directory.GetFiles(dir).Length);   // points, bar/slider/marker, saved.sld
                Shut(g);
            });
            Directory.Delete(dir, true);
            Assert.Empty(msgs);
        }

        [Fact]
        public void FinishCancelAndBadInputGetTheCodesMessages()
        {
            Init();
            // Declared outside so the second Answering block can keep using the same wizard.
            frmAddModify f = null;
            var msgs = Answering(() =>
            {
                f = Open();
                f.tab1.SelectedTab = f.tpBarImage;
                // validateInput(0) checks the selected tab. With no bar picture chosen, the bar
                // tab fails.
                Assert.False((bool)Call(f, "validateInput", 0));
                f.tab1.SelectedTab = f.tpCodeLabels;
                f.txtMin.Text = "x";
                Assert.False((bool)Call(f, "validateInput", 0));
                f.txtMin.Text = "1";

                Call(f, "cmdCancel_Click", f.cmdCancel, EventArgs.Empty);   // answered No: nothing restarts
                Assert.Same(f.tpCodeLabels, f.tab1.SelectedTab);

                var delete = (List<Button>)Field(f, "pointDeleteButtons");
                // Leaves a single point, so Finish warns about having fewer than 2.
                while (global.prevFile.getActiveSlider().pointCodes.Count > 1)
                    Call(f, "cmdDelete1_Click", delete[0], EventArgs.Empty);
                Call(f, "cmdFinish_Click", f.cmdFinish, EventArgs.Empty);  // answered No: the wizard stays open
                Assert.True(f.Visible);
            });
            // Messages are listed in the order they were shown.
            Assert.Equal(new[] {
                "Please browse for the bar picture.",
                "Please specify a valid number for minimum value.",
                "Any unsaved settings will be lost.\nAre you sure you would like to continue?",
                "A Slider Control should have at least 2 points.\nAre you sure you would like to finish?" }, msgs);

            msgs = Answering(() =>
            {
                f.txtBar.Text = Img("Bars", "Bar_Grey.gif");
                f.txtButton.Text = Img("Sliders", "Slider_Grey.gif");
                // Brings the count back to 2, so Finish skips the point warning and asks only
                // about saving.
                Call(f, "cmdPointInsert1_Click", f.cmdPointInsert1, EventArgs.Empty);
                Call(f, "cmdFinish_Click", f.cmdFinish, EventArgs.Empty);  // unsaved: asks to save, answered No, then closes
                Assert.False(f.Visible);
            });
            Assert.Equal(new[] { "Would you like to save your changes as a slider control?" }, msgs);
        }

        [Fact]
        public void ScriptSectionMarkersAreReadAnywhereInALineAndInAnyCase()
        {
            var lines = new List<jsLine>();
            jsLine last = new jsLine();
            foreach (string t in new[] { "a", "x; // __msf_only_start", "b", "__MSF_ONLY_END", "c",
                "__PREVIEW_ONLY_START", "d", "__PREVIEW_ONLY_END", "___INSERT_INISLIDERS_FUNCTION_HERE", "e" })
            {
                // Each line carries state from the previous one. A marker anywhere in a line opens
                // its region on that line, and the end-marker line is still inside the region.
                last = new jsLine(last, t);
                lines.Add(last);
            }
            Assert.False(lines[0].isMsfOnly);
            Assert.True(lines[1].isMsfOnly && lines[2].isMsfOnly && lines[3].isMsfOnly);
            // Lines in an msf-only region are left out of the preview.
            Assert.False(lines[2].isPrintablePreview());
            Assert.False(lines[4].isMsfOnly);
            Assert.True(lines[6].isPreviewOnly && lines[6].isPrintablePreview());
            Assert.True(lines[5].isCommentLine());
            // The marker line itself is a comment line and is not printed.
            Assert.False(lines[5].isPrintablePreview());
            Assert.True(lines[8].isInsertIniSlidersPoint());
            Assert.False(lines[9].isPreviewOnly);
        }

        [Fact]
        public void PathHelpersTakeThisSystemsPathsAndWindowsPaths()
        {
            var fu = new fileUtil();
            string tmp = Path.GetTempPath().TrimEnd('/', '\\');
            Assert.True(fu.checkDirExists(tmp));
            // Checked both without and with a trailing Windows separator.
            Assert.True(fu.checkDirExists(tmp + "\\"));
            Assert.True(fu.isValidPath(@"C:\Program Files\x"));
            Assert.True(fu.isValidPath(@"\\server\share"));
            // A file URL and a bare relative name are both rejected as paths.
            Assert.False(fu.isValidPath("file:///tmp/x"));
            Assert.False(fu.isValidPath("folder1"));
            Assert.Equal("b.png", fu.getFileName(@"C:\a\b.png"));
            Assert.Equal("b.png", fu.getFileName("/a/b.png"));
            // The extension starts at the last dot of the file name, not at a dot in the folder
            // name.
            Assert.Equal(".png", fu.getFileExtension(@"C:\a.b\c.png"));
            Assert.Equal("file:///C:/a/b.png", fu.convertLocalToUrlPath(@"C:\a\b.png"));
            Assert.Equal("file:///tmp/a/", fu.getDirOnly("file:///tmp/a", true, true));
            Assert.Equal(@"C:\a\", fu.checkAddSlash(@"C:\a", false));
            Assert.Equal("/a/", fu.checkAddSlash("/a/", false));
            // Local paths follow this system's separator, so the expected values differ by system.
            if (Path.DirectorySeparatorChar == '/')
            {
                Assert.Equal("/tmp/a/b.png", fu.convertUrlToLocalPath("file:///tmp/a/b.png"));
                Assert.Equal("/tmp/a", fu.getDirOnly("/tmp/a/b.png"));
                Assert.Equal("file:///tmp/a/", fu.getDirOnly("/tmp/a/b.png", true, true));
            }
            else
            {
                Assert.Equal(@"C:\a\b.png", fu.convertUrlToLocalPath("file:///C:/a/b.png"));
                Assert.Equal(@"C:\a", fu.getDirOnly(@"C:\a\b.png"));
                Assert.Equal("file:///C:/a/", fu.getDirOnly(@"C:\a\b.png", true, true));
            }
        }

        [Fact]
        public void CopyOfAQuestionHasItsOwnCodes()
        {
            var qu = new snapVariable();
            qu.codes = new SortedList { { 1, "Poor" }, { 2, "Good" } };
            snapVariable copy = qu.getCopy();
            // The copy's codes are a new sortedList2 holding the same entries, so a change to the
            // copy leaves the original unchanged.
            Assert.IsType<sortedList2>(copy.codes);
            Assert.NotSame(qu.codes, copy.codes);
            Assert.Equal(qu.codes.Cast<DictionaryEntry>(), copy.codes.Cast<DictionaryEntry>());
            copy.codes[2] = "Fine";
            Assert.Equal("Good", qu.codes[2]);
            // Built from null, it is empty.
            Assert.Empty(new sortedList2(null));
        }
    }
}
