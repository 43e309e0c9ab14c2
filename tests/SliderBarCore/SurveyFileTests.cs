/*
 * Runs frmMain and the survey-file classes end to end on fresh copies of the sample surveys. The
 * tests cover loading (questions, ranges, codes and insert-point flags), refusing a page that is
 * not a survey, and writing sliders into the page and removing them again byte for byte. They also
 * cover cloning, previewing, saving and reloading settings, zipped surveys, and reading again a
 * survey changed on disk. Every test takes SurveyTestSetup.Lock and calls Init first, since
 * global.survFile and the other globals are shared. Answering supplies the dialog result and
 * returns the message texts shown. Give, Call and Field reach the form's private members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SliderBarCore;
using Xunit;

namespace Tests.SliderBarCoreTests
{
    /// <summary>
    /// The published-survey window (frmMain) on the sample surveys in tests/data/surveys:
    /// framedc.htm (a framed web page, "c.htm" kind), online.msf (an online survey file) and
    /// online.zip (one holding it), with sliders from the shipped templates.
    /// </summary>
    [Collection("SliderBar global state")]
    public class SurveyFileTests
    {
        [Fact]
        public void FramedPageGivesItsQuestionsRangesAndInsertPoints()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                frmMain main = SurveyTestSetup.OpenMain(SurveyTestSetup.CopySample("framedc.htm"));

                // IsType both checks the loaded type and returns the survey file typed as
                // webSurveyFile.
                webSurveyFile web = Assert.IsType<webSurveyFile>(global.survFile);
                Assert.Equal(webSurveyFile.fileType_enum.accessNamec, web.fileType);
                Assert.True(web.isSnapFile);
                Assert.Equal(9, web.snapVersion);
                Assert.False(web.usesSliderBar);

                // The checkbox question Q5 is not one a slider can take, so it is left out.
                Assert.Equal(new[] { "Q1", "Q2", "Q3", "Q4" }, Names(web.qList));

                snapVariable q1 = web.qList.getQuestion("Q1");
                Assert.Equal("V1", q1.vName);
                Assert.True(q1.isSingleResponse());
                Assert.Equal(1, q1.pageNumber);
                // Codes are numbered from 1: three codes give codes[1] "Poor" up to codes[3]
                // "Good".
                Assert.Equal(3, q1.getNumCodes());
                Assert.Equal("Poor", q1.codes[1]);
                Assert.Equal("Good", q1.codes[3]);

                // The range of the quantity question comes from its RangeCheck call.
                snapVariable q2 = web.qList.getQuestion("Q2");
                Assert.True(q2.isQuantityResponse());
                Assert.Equal(0, q2.min);
                Assert.Equal(10, q2.max);
                // Eleven points is one for each whole value from 0 to 10 inclusive (10 - 0 + 1).
                Assert.Equal(11, q2.slider.numPoints);

                // LineWith matches whole trimmed lines and throws when none matches, so each of
                // these asserts also proves the line is in the page.
                Assert.True(LineWith(web, "<!-- Snap 9 -->").atProgramTagInsertPoint);
                Assert.True(LineWith(web, "function startsurvey()").atFunctionsInsertPoint);
                Assert.True(LineWith(web, "showpage(1);").atIniSlidersCallPoint);
                Assert.True(LineWith(web, "return objects;").atEventHandlersInsertPoint);
                main.Close();

                // A commented compound grid on the last page does not stop the load; a select
                // without an empty first option keeps its first label, and a textarea is a question.
                string p = SurveyTestSetup.CopySample("framedc.htm");
                // The page holds its markup inside script strings, so the quotes appear as \" in
                // the text being replaced. The three edits are: comment-block markers before V5,
                // the empty first option removed, and V2's text box turned into a textarea.
                File.WriteAllText(p, File.ReadAllText(p).Replace("\tV5=", "\t// CGRID_COMMENT_BLOCK_START\n\t// CGRID_COMMENT_BLOCK_END\n\tV5=")
                    .Replace("<option value=\\\"\\\"></option>", "")
                    .Replace("<input type=\\\"text\\\" name=\\\"V2\\\" size=\\\"4\\\">", "<textarea name=\\\"V2\\\"></textarea>"));
                string msg = null;
                bool disable = false;
                // The edited copy is read straight through getNewSurveyFile and setDetails,
                // without a window. setDetails reports failure as false and fills msg, which
                // becomes the assert message.
                global.survFile = new surveyFile().getNewSurveyFile(p, ref msg);
                Assert.True(global.survFile.setDetails(ref msg, ref disable), msg);
                // With the empty option gone, codes[1] is still "Poor", so the first real option
                // keeps its own label.
                Assert.Equal("Poor", global.survFile.qList.getQuestion("Q1").codes[1]);
                Assert.True(global.survFile.qList.getQuestion("Q2").isQuantityResponse());
            }
        }

        [Fact]
        public void OnlineSurveyFileGivesItsQuestionsAndRanges()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                // The online survey is built and read directly, not through frmMain, and placed in
                // global.survFile as the window would do.
                msfSurveyFile msf = new msfSurveyFile(SurveyTestSetup.CopySample("online.msf"));
                global.survFile = msf;
                string msg = null;
                bool disable = false;

                Assert.True(msf.setDetails(ref msg, ref disable), msg);
                Assert.False(msf.isEncodedMsf);
                Assert.Equal(5, msf.snapVersion);
                Assert.Equal(new[] { "Q1", "Q2", "Q3" }, Names(msf.qList));

                snapVariable q1 = msf.qList.getQuestion("Q1");
                Assert.Equal("V1", q1.vName);
                Assert.True(q1.isSingleResponse());
                Assert.Equal(3, q1.getNumCodes());

                // F7 00 / F7 0A: short integers 0 and 10, then "to", "store", end.
                snapVariable q2 = msf.qList.getQuestion("Q2");
                Assert.True(q2.isQuantityResponse());
                Assert.Equal(0, q2.min);
                Assert.Equal(10, q2.max);

                // The cast checks that the line is an msfSurveyLine and reads the insert-point
                // flags through that type.
                Assert.True(((msfSurveyLine)LineWith(msf, "SURVEYPLUS_END")).atProgramTagInsertPoint);
                Assert.True(((msfSurveyLine)LineWith(msf, "JAVA_END")).atFunctionsInsertPoint);

                // A survey that another program holds open for reading is read too.
                using (new FileStream(msf.filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    global.survFile = new msfSurveyFile(msf.filePath);
                    Assert.True(global.survFile.setDetails(ref msg, ref disable), msg);
                }
            }
        }

        [Fact]
        public void PageThatIsNotASurveyIsRefused()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                // plain.htm is written beside the sample copy, so only its content differs from a
                // real survey.
                string path = Path.Combine(Path.GetDirectoryName(SurveyTestSetup.CopySample("framedc.htm")), "plain.htm");
                File.WriteAllText(path, "<html><body>hello</body></html>\n");
                frmMain main = null;

                // Opening shows a message box, so OpenMain runs inside Answering with OK. main is
                // set inside the lambda so the window can be checked and closed afterwards.
                var msgs = SurveyTestSetup.Answering(DialogResult.OK, () => main = SurveyTestSetup.OpenMain(path));

                Assert.Equal(new[] { "Slider Control can only be used on a Snap 9 survey." }, msgs);
                // After the refusal the question list is left disabled.
                Assert.False(((Control)SurveyTestSetup.Field(main, "lstList")).Enabled);
                // A settings file name is not accepted as a survey either.
                Assert.False(new surveyFile().isValidFileName("settings.sbs"));
                main.Close();
            }
        }

        [Fact]
        public void ProcessWritesEachSliderWithItsLabelsAndPicturesAndRemoveGivesThePageBack()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string p = SurveyTestSetup.CopySample("framedc.htm");
                string dir = Path.GetDirectoryName(p);
                // The untouched bytes are kept so the page after removal can be compared with them
                // exactly.
                byte[] original = File.ReadAllBytes(p);
                frmMain main = SurveyTestSetup.OpenMain(p);

                // Every prompt raised inside this block is answered Yes, and only the message
                // texts come back.
                var msgs = SurveyTestSetup.Answering(DialogResult.Yes, () =>
                {
                    SurveyTestSetup.Give(main, "addItems", "Grey.sld", "Q1");
                    SurveyTestSetup.Give(main, "addItems", "Dots.sld", "Q3");
                    // The click handler is called with a null sender and empty event args, as a
                    // button click would pass.
                    SurveyTestSetup.Call(main, "cmdProcess_Click", null, EventArgs.Empty);
                });

                Assert.Equal(new[] { "Slider Control has been added to the survey." }, msgs);
                string processed = File.ReadAllText(p);
                Assert.Contains("<!-- Slider Control added on", processed);
                Assert.Contains("id='bar_1'", processed);
                Assert.Contains("id='bar_2'", processed);
                // The question's own select stays in the page, wrapped in a SLIDERCOMMENT comment.
                Assert.Contains("<!--SLIDERCOMMENT<select name=\\\"V1\\\">", processed);
                // Each slider has its own labels: the grey one the codes, the dots their pictures.
                Assert.Contains("www[0]=new Array(\"Poor\", \"Fair\", \"Good\");", processed);
                // These numbers are the same for both sliders here; only the label array differs,
                // www[0] for V1 and www[1] for V3.
                Assert.Contains("\"V1\",2,0,-11,188,1,false,false,0,www[0],", processed);
                Assert.Matches("www\\[1\\]=new Array\\(\"<div[^\n]*src='_V3dot1.png' alt='Never'", processed);
                Assert.Contains("\"V3\",2,0,-11,188,1,false,false,0,www[1],", processed);
                // The pictures the page names stand beside it.
                foreach (string f in new[] { "sliderbar_V1.png", "sliderbutton_V1.png", "sliderbar_V3.png", "_V3dot1.png", "_V3dot5.png", "_V3_NR.png", "Bar_Grey.gif" })
                    Assert.True(File.Exists(Path.Combine(dir, f)), f);
                // The point pictures are written beside the survey, not into the working folder.
                Assert.False(File.Exists(Path.Combine(Directory.GetCurrentDirectory(), "_V3dot1.png")));

                msgs = SurveyTestSetup.Answering(DialogResult.Yes, () => SurveyTestSetup.Call(main, "cmdRemove_Click", null, EventArgs.Empty));
                // Removal shows two messages, the confirmation and the result; Yes answers the
                // first.
                Assert.Equal(new[] { "Are you sure you want to remove Slider Control?", "Slider Control has been removed from the survey." }, msgs);
                Assert.False(global.survFile.usesSliderBar);
                // After removal the page matches the original bytes once a leading byte order mark
                // is dropped.
                Assert.Equal(Encoding.ASCII.GetString(original), WithoutBom(File.ReadAllBytes(p)));
                SurveyTestSetup.Answering(DialogResult.Yes, () => main.Close());
            }
        }

        [Fact]
        public void CloneGivesTheNewQuestionsTheSliderAsItIs()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                frmMain main = SurveyTestSetup.OpenMain(SurveyTestSetup.CopySample("framedc.htm"));

                // Answering No to any prompt and getting an empty list back shows that cloning
                // asks nothing.
                var msgs = SurveyTestSetup.Answering(DialogResult.No, () =>
                {
                    SurveyTestSetup.Give(main, "addItems", "Dots.sld", "Q1");
                    // The first name is the source and the rest are the questions it is cloned to.
                    SurveyTestSetup.Give(main, "cloneItems", "Q1", "Q3", "Q4");
                });

                Assert.Empty(msgs);
                // The window lists the source and both clones, in that order.
                Assert.Equal(new object[] { "Q1", "Q3", "Q4" }, ((ListBox)SurveyTestSetup.Field(main, "lstList")).Items.Cast<object>());
                sliderItem q1 = global.survFile.qList.getQuestion("Q1").slider;
                foreach (string q in new[] { "Q3", "Q4" })
                {
                    sliderItem clone = global.survFile.qList.getQuestion(q).slider;
                    // Each clone has its own sliderItem, yet the same point labels in the same
                    // order, and its first point picture is set.
                    Assert.NotSame(q1, clone);
                    Assert.Equal(q1.pointCodes.Cast<styleCode>().Select(c => c.pointLabel), clone.pointCodes.Cast<styleCode>().Select(c => c.pointLabel));
                    Assert.NotNull(clone.pointCodes[0].pointBitmap);
                }
                SurveyTestSetup.Answering(DialogResult.Yes, () => main.Close());
            }
        }

        [Fact]
        public void PreviewShowsTheSelectedQuestionWithItsPicturesAndLabels()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                frmMain main = SurveyTestSetup.OpenMain(SurveyTestSetup.CopySample("framedc.htm"));
                // Each preview writes this same temp page; it is deleted first so the file read
                // below must come from this preview.
                string page = Path.Combine(Path.GetTempPath(), "sbar_preview.htm");

                var msgs = SurveyTestSetup.Answering(DialogResult.No, () =>
                {
                    SurveyTestSetup.Give(main, "addItems", "Grey.sld", "Q1");
                    // editItems swaps Q1's Grey slider for Dots, so the preview shows point
                    // pictures with the code labels as alt text.
                    SurveyTestSetup.Give(main, "editItems", "Dots.sld", "Q1");
                    File.Delete(page);
                    SurveyTestSetup.Call(main, "previewItems");
                });

                Assert.Empty(msgs);
                string html = File.ReadAllText(page);
                Assert.Contains("alt='Poor'", html);
                var links = Regex.Matches(html, "src='file://([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
                Assert.Contains(links, l => l.EndsWith("/sliderbar_V1.png"));
                Assert.Contains(links, l => l.EndsWith("/_V1dot1.png"));
                foreach (string l in links)
                    Assert.True(File.Exists(l), l);
                ((Form)SurveyTestSetup.Field(main, "f_prevForm")).Close();
                SurveyTestSetup.Answering(DialogResult.Yes, () => main.Close());
            }
        }

        [Fact]
        public void SavedSettingsLoadBackAsTheyWere()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string p = SurveyTestSetup.CopySample("framedc.htm");
                frmMain main = SurveyTestSetup.OpenMain(p);
                string sbs = Path.Combine(Path.GetDirectoryName(p), "saved.sbs");
                string before = null;
                SurveyTestSetup.Answering(DialogResult.Yes, () =>
                {
                    SurveyTestSetup.Give(main, "addItems", "Dots.sld", "Q1");
                    SurveyTestSetup.Give(main, "addItems", "Grey.sld", "Q3");
                    SurveyTestSetup.Call(main, "cmdProcess_Click", null, EventArgs.Empty);
                    // before holds the label arrays and slider calls exactly as the first Process
                    // wrote them.
                    before = SliderScript(p);
                    // Save: what saveItems writes once its dialog gives the path.
                    new fileUtil(sbs).writeLines(global.survFile.getSaveFileLines());
                    // Removal and closing run in the same Yes-answered block, so the page reopened
                    // below has no sliders.
                    SurveyTestSetup.Call(main, "cmdRemove_Click", null, EventArgs.Empty);
                    main.Close();
                });

                main = SurveyTestSetup.OpenMain(p);
                Assert.False(global.survFile.qList.isAnySlidersSet());
                var msgs = SurveyTestSetup.Answering(DialogResult.Yes, () =>
                {
                    // Load: what loadItems does once its dialog gives the path.
                    string busMsg = null;
                    MessageBoxIcon icon = MessageBoxIcon.Information;
                    // loadSettings returns true on success and hands back the message and its icon
                    // through the refs.
                    Assert.True(global.survFile.loadSettings(new fileUtil().getFileLines(sbs), ref busMsg, ref icon));
                    Assert.Equal("Your settings have been loaded.", busMsg);
                    // The list is redrawn after loading so that Process works from the loaded
                    // sliders.
                    SurveyTestSetup.Call(main, "redrawList");
                    SurveyTestSetup.Call(main, "cmdProcess_Click", null, EventArgs.Empty);
                });

                Assert.Equal(new[] { "Slider Control has been added to the survey." }, msgs);
                Assert.Contains("www[0]=new Array(\"<div", before);
                // Processing the loaded settings writes the same script, character for character,
                // as the first run.
                Assert.Equal(before, SliderScript(p));
                // Q2 had no slider when the settings were saved, so it stays unset after loading.
                Assert.False(global.survFile.qList.getQuestion("Q2").slider.isSet);
                SurveyTestSetup.Answering(DialogResult.Yes, () => main.Close());

                // A blank line after a slider's end leaves the sliders after it to load.
                List<string> saved = File.ReadAllLines(sbs).ToList();
                // The blank goes straight after the first line holding SLIDER_END. If no line held
                // it, FindIndex would give -1 and the blank would go at the top.
                saved.Insert(saved.FindIndex(l => l.Contains("SLIDER_END")) + 1, "");
                File.WriteAllLines(sbs, saved);
                // A fresh copy of the page is opened, so nothing is set before the edited settings
                // are loaded.
                main = SurveyTestSetup.OpenMain(SurveyTestSetup.CopySample("framedc.htm"));
                SurveyTestSetup.Answering(DialogResult.Yes, () =>
                {
                    string busMsg = null;
                    MessageBoxIcon icon = MessageBoxIcon.Information;
                    Assert.True(global.survFile.loadSettings(new fileUtil().getFileLines(sbs), ref busMsg, ref icon));
                    Assert.Equal("Your settings have been loaded.", busMsg);
                    // Q3's slider comes after the blank line and still loads.
                    Assert.True(global.survFile.qList.getQuestion("Q3").slider.isSet);
                    main.Close();
                });
            }
        }

        [Fact]
        public void ZipSurveyTakesItsSliderAndPicturesAndItsFolderGoesOnClose()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string zip = SurveyTestSetup.CopySample("online.zip");
                // The repository copy of online.msf is the text the zip entry must hold again
                // after removal.
                string msfText = File.ReadAllText(Path.Combine(SurveyTestSetup.RepoDir(), "tests", "data", "surveys", "online.msf"));
                frmMain main = SurveyTestSetup.OpenMain(zip);
                msfSurveyFile msf = Assert.IsType<msfSurveyFile>(global.survFile);
                // The zip is unpacked into zipTempDir, and the survey file path points at the msf
                // inside it.
                string tempDir = msf.zipTempDir;
                Assert.Equal(Path.Combine(tempDir, "online.msf"), msf.filePath);
                Assert.Equal(new[] { "Q1", "Q2", "Q3" }, Names(msf.qList));

                SurveyTestSetup.Answering(DialogResult.Yes, () =>
                {
                    SurveyTestSetup.Give(main, "addItems", "Grey.sld", "Q1");
                    SurveyTestSetup.Call(main, "cmdProcess_Click", null, EventArgs.Empty);
                });
                // Processing writes the changed survey, and the pictures it uses, back into the
                // zip itself.
                using (ZipArchive za = ZipFile.OpenRead(zip))
                {
                    string processed = new StreamReader(za.GetEntry("online.msf").Open()).ReadToEnd();
                    Assert.Contains("SLIDER_CODE_START", processed);
                    // The picture list names the pictures the page uses.
                    Assert.Contains("/***SLIDER_BAR_IMAGES:sliderbar_V1.png|sliderbutton_V1.png||***/", processed);
                    Assert.NotNull(za.GetEntry("sliderbar_V1.png"));
                    Assert.NotNull(za.GetEntry("Bar_Grey.gif"));
                }

                SurveyTestSetup.Answering(DialogResult.Yes, () =>
                {
                    SurveyTestSetup.Call(main, "cmdRemove_Click", null, EventArgs.Empty);
                    main.Close();
                });
                // After removal and close, the entry reads exactly as the original, and the
                // unpacked folder has been deleted.
                using (ZipArchive za = ZipFile.OpenRead(zip))
                    Assert.Equal(msfText, new StreamReader(za.GetEntry("online.msf").Open()).ReadToEnd());
                Assert.False(Directory.Exists(tempDir));
            }
        }

        [Fact]
        public void TheSurveyIsReadAgainAfterACloseIsTakenBack()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string p = SurveyTestSetup.CopySample("framedc.htm");
                frmMain main = SurveyTestSetup.OpenMain(p);
                // Answering No to the prompt from Close leaves the window open, as the Visible
                // check confirms.
                SurveyTestSetup.Answering(DialogResult.No, () =>
                {
                    SurveyTestSetup.Give(main, "addItems", "Grey.sld", "Q1");
                    main.Close();
                });
                Assert.True(main.Visible);

                // Changed on disk: the next tick reads it again (and asks first to save the items).
                File.WriteAllText(p, File.ReadAllText(p).Replace(">Poor<", ">Bad<"));
                // The write time is pushed a minute ahead so it is later than the time of the
                // first load.
                File.SetLastWriteTime(p, DateTime.Now.AddMinutes(1));
                var msgs = SurveyTestSetup.Answering(DialogResult.No, () =>
                {
                    // Polls at most 30 times, 100 ms apart (about 3 seconds), running the message
                    // loop so the form's timer can fire. It stops as soon as the first code reads
                    // "Bad".
                    for (int i = 0; i < 30 && global.survFile.qList.getQuestion("Q1").codes[1].ToString() != "Bad"; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(100);
                    }
                });
                Assert.Equal("Bad", global.survFile.qList.getQuestion("Q1").codes[1]);
                // Exactly one prompt appeared, the one asking to save the items, and it was
                // answered No.
                Assert.Single(msgs);
                main.Close();
            }
        }

        [Fact]
        public void AfterACloneTheSourcePreviewsAsBefore()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                frmMain main = SurveyTestSetup.OpenMain(SurveyTestSetup.CopySample("framedc.htm"));
                var msgs = SurveyTestSetup.Answering(DialogResult.No, () =>
                {
                    SurveyTestSetup.Give(main, "addItems", "Dots.sld", "Q1");
                    // This first preview's links are not used; the check is that Q1 still previews
                    // with existing files after it is cloned to Q4.
                    PreviewLinks(main, "Q1");
                    SurveyTestSetup.Give(main, "cloneItems", "Q1", "Q4");
                    foreach (string l in PreviewLinks(main, "Q1"))
                        Assert.True(File.Exists(l), l);
                });
                Assert.Empty(msgs);
                SurveyTestSetup.Answering(DialogResult.Yes, () => main.Close());
            }
        }

        [Fact]
        public void TheClonesPreviewShowsThePicturesProcessPublishes()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string p = SurveyTestSetup.CopySample("framedc.htm");
                frmMain main = SurveyTestSetup.OpenMain(p);
                string wizard = null;
                List<string> links = null;
                SurveyTestSetup.Answering(DialogResult.Yes, () =>
                {
                    SurveyTestSetup.Give(main, "addItems", "Dots.sld", "Q1");
                    SurveyTestSetup.Give(main, "cloneItems", "Q1", "Q4");
                    // The last page written is the wizard's preview of Q4.
                    wizard = File.ReadAllText(Path.Combine(Path.GetTempPath(), "sbar_preview.htm"));
                    links = PreviewLinks(main, "Q4");
                    SurveyTestSetup.Call(main, "cmdProcess_Click", null, EventArgs.Empty);
                });

                foreach (string l in links)
                    Assert.True(File.Exists(l), l);
                // The published label line for the second slider names the point pictures. Their
                // order must match both the wizard preview and the window's preview.
                var published = Dots(File.ReadAllLines(p).First(l => l.StartsWith("www[1]")));
                Assert.Equal(published, Dots(wizard));
                Assert.Equal(published, Dots(string.Join(" ", links)));
                string bar = links.First(l => l.EndsWith("/sliderbar_V4.png"));
                // The bar picture the preview links holds the same bytes as the one Process put
                // beside the page.
                Assert.Equal(File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(p), "sliderbar_V4.png")), File.ReadAllBytes(bar));
                SurveyTestSetup.Answering(DialogResult.Yes, () => main.Close());
            }
        }

        [Fact]
        public void PreviewAfterLoadLinksThePicturesItWrites()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string p = SurveyTestSetup.CopySample("framedc.htm");
                string sbs = Path.Combine(Path.GetDirectoryName(p), "saved.sbs");
                frmMain main = SurveyTestSetup.OpenMain(p);
                SurveyTestSetup.Answering(DialogResult.Yes, () =>
                {
                    SurveyTestSetup.Give(main, "addItems", "Dots.sld", "Q1");
                    new fileUtil(sbs).writeLines(global.survFile.getSaveFileLines());
                    main.Close();
                });

                main = SurveyTestSetup.OpenMain(p);
                List<string> links = null;
                SurveyTestSetup.Answering(DialogResult.Yes, () =>
                {
                    string busMsg = null;
                    MessageBoxIcon icon = MessageBoxIcon.Information;
                    // The result is not checked here; this test looks only at the preview that
                    // follows the load.
                    global.survFile.loadSettings(new fileUtil().getFileLines(sbs), ref busMsg, ref icon);
                    SurveyTestSetup.Call(main, "redrawList");
                    links = PreviewLinks(main, "Q1");
                });
                // The point picture is linked and, as the loop checks, exists even though no
                // preview had run before the load.
                Assert.Contains(links, l => l.EndsWith("/_V1dot1.png"));
                foreach (string l in links)
                    Assert.True(File.Exists(l), l);
                SurveyTestSetup.Answering(DialogResult.Yes, () => main.Close());
            }
        }

        [Fact]
        public void FramelessPagePreviewHoldsTheQuestionsTableAndSelect()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                frmMain main = SurveyTestSetup.OpenMain(SurveyTestSetup.CopySample("frameless.htm"));
                List<string> links = null;
                var msgs = SurveyTestSetup.Answering(DialogResult.No, () =>
                {
                    SurveyTestSetup.Give(main, "addItems", "Grey.sld", "Q1");
                    links = PreviewLinks(main, "Q1");
                });
                Assert.Empty(msgs);
                string html = File.ReadAllText(Path.Combine(Path.GetTempPath(), "sbar_preview.htm"));
                // The frameless preview carries the question's own table and select, with their id
                // attributes.
                Assert.Contains("<table id=\"V1\">", html);
                Assert.Contains("<select name=\"V1\" id=\"V1_1\">", html);
                Assert.Contains(links, l => l.EndsWith("/sliderbar_V1.png"));
                foreach (string l in links)
                    Assert.True(File.Exists(l), l);
                SurveyTestSetup.Answering(DialogResult.Yes, () => main.Close());
            }
        }

        [Fact]
        public void OnAFramelessPageACloneTakesItsSourcesSliderAndEachQuestionPreviewsItsOwn()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string p = SurveyTestSetup.CopySample("frameless.htm");
                frmMain main = SurveyTestSetup.OpenMain(p);
                List<string> q2 = null, q3 = null;
                var msgs = SurveyTestSetup.Answering(DialogResult.Yes, () =>
                {
                    SurveyTestSetup.Give(main, "addItems", "Grey.sld", "Q1");
                    SurveyTestSetup.Give(main, "addItems", "Dots.sld", "Q3");
                    // Q2 takes Q1's Grey slider, not Q3's Dots one.
                    SurveyTestSetup.Give(main, "cloneItems", "Q1", "Q2");
                    q3 = PreviewLinks(main, "Q3");
                    q2 = PreviewLinks(main, "Q2");
                    SurveyTestSetup.Call(main, "cmdProcess_Click", null, EventArgs.Empty);
                });
                Assert.Equal(new[] { "Slider Control has been added to the survey." }, msgs);
                Assert.Contains(q3, l => l.EndsWith("/sliderbar_V3.png"));
                Assert.Contains(q3, l => l.EndsWith("/_V3dot1.png"));
                Assert.Contains(q2, l => l.EndsWith("/sliderbar_V2.png"));
                // Grey has no point pictures, so Q2's preview names none, while Q3's names its
                // own.
                Assert.Empty(Dots(string.Join(" ", q2)));
                foreach (string l in q2.Concat(q3))
                    Assert.True(File.Exists(l), l);
                // The second label array holds the labels as plain text rather than picture
                // markup.
                Assert.Contains("www[1]=new Array(\"No\", \"Yes\");", File.ReadAllText(p));
                SurveyTestSetup.Answering(DialogResult.Yes, () => main.Close());
            }
        }

        /// <summary>The point pictures the text names, in their order.</summary>
        private static string[] Dots(string text)
        {
            // Matches names such as "_V3dot1.png" (_V, digits, "dot", digits, .png) and keeps
            // their order, so two texts can be compared as sequences.
            return Regex.Matches(text, "_V\\d+dot\\d+\\.png").Cast<Match>().Select(m => m.Value).ToArray();
        }

        /// <summary>Preview of a question of the window's list: the pictures its page links.</summary>
        private static List<string> PreviewLinks(frmMain main, string q)
        {
            // The question is found by its name in the window's list. A name not in the list gives
            // index -1, and SetSelected then throws.
            ListBox list = (ListBox)SurveyTestSetup.Field(main, "lstList");
            list.ClearSelected();
            list.SetSelected(list.Items.IndexOf(q), true);
            string page = Path.Combine(Path.GetTempPath(), "sbar_preview.htm");
            // File.Delete does nothing when the page is absent, so an old page cannot be read
            // back.
            File.Delete(page);
            SurveyTestSetup.Call(main, "previewItems");
            ((Form)SurveyTestSetup.Field(main, "f_prevForm")).Close();
            return Regex.Matches(File.ReadAllText(page), "src='file://([^']*)'").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        private static string[] Names(questionList ql)
        {
            // The names are gathered in an ArrayList and converted to string[], so Assert.Equal
            // can compare them with string arrays.
            ArrayList names = new ArrayList();
            foreach (snapVariable q in ql.list)
                names.Add(q.name);
            return (string[])names.ToArray(typeof(string));
        }

        private static surveyLine LineWith(surveyFile sf, string text)
        {
            // Lines with no text are skipped, and the first line whose trimmed text matches is
            // returned.
            foreach (surveyLine l in sf.lines)
                if (l.lstr != null && l.lstr.Trim() == text)
                    return l;
            throw new Exception("no line " + text);
        }

        /// <summary>The label arrays and slider calls that Process writes into the page.</summary>
        private static string SliderScript(string page)
        {
            // Keeps the lines that start with "www[" or "new ck", in page order, joined by \n, so
            // the output of two Process runs can be compared as one string.
            return string.Join("\n", File.ReadAllLines(page).Where(l => l.StartsWith("www[") || l.StartsWith("new ck")));
        }

        /// <summary>
        /// fileUtil.writeLines writes Encoding.Default, which under Mono is UTF-8 with a byte order
        /// mark; the text is compared without it.
        /// </summary>
        private static string WithoutBom(byte[] b)
        {
            // For example, the bytes EF BB BF 3C give start 3 and the text "<". A file shorter
            // than three bytes is read from 0.
            int start = (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) ? 3 : 0;
            return Encoding.ASCII.GetString(b, start, b.Length - start);
        }
    }
}
