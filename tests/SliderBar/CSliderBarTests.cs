/*
 * Tests that drive CSliderBar through the calls a survey host makes (styles, variables, the
 * editor, previews and publishing) and check each returned status along with the shared global
 * lists behind them. Every test gets a fresh instance whose constructor empties those lists, so
 * style and variable indexes start again at 0; Dispose empties them again and puts stand-alone
 * mode back. The helpers build the pieces the tests share: a five-point style serialised as the
 * editor saves it, a single-response Q1 with five coded labels, shipped templates read as bytes,
 * and the dynamic script read after a publish into a throwaway folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using SliderBarCore;
using Xunit;

namespace Tests.SliderBarTests
{
    using SliderBar;

    /// <summary>The host's jobs through the COM class; CSliderBar keeps its styles and variables in global.</summary>
    [Collection("SliderBar global state")]
    public class CSliderBarTests : IDisposable
    {
        /// <summary>
        /// The test runner's base folder, where the SliderBar folder with its images, templates and
        /// script is copied beside the tests.
        /// </summary>
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        readonly CSliderBar sb;

        /// <summary>
        /// Poll mode is switched on only while the object is built and is turned off again at once,
        /// so the tests themselves run in the ordinary mode.
        /// </summary>
        public CSliderBarTests()
        {
            // The host's folder is the test runner's, which has no SliderBar folder: init() skips it in poll mode,
            // and the script is read from the one copied beside the tests.
            global.isPollMode = true;
            sb = new CSliderBar();
            global.isPollMode = false;
            global.jFile = new jsFile(Path.Combine(Dir, "SliderBar", "js_functions_sbar.txt"));
            // The script is split into lines before any test publishes, in the same order as
            // SurveyTestSetup.Init.
            global.jFile.setLineList();
            // The style and variable lists are global and outlive a test, so they are emptied
            // here; this is why the first AddStyle in a test returns index 0.
            sb.ResetStyles();
            sb.ResetVariables();
        }

        public void Dispose()
        {
            sb.ResetStyles();
            sb.ResetVariables();
            // Puts stand-alone mode back, since HostedStyleLoadFindsTheCoreWhereItIsBuilt turns it
            // off.
            global.isStandAloneMode = true;
        }

        /// <summary>A style as frmAddModify's Save As writes it: Version, then the slider.</summary>
        static byte[] EditorStyle()
        {
            string std = Path.Combine(Dir, "SliderBar", "images", "H_Bar_Black");
            var style = new sliderItem();
            style.setBarBitmapFromPath(Path.Combine(std, "H_Bar_5_Black.gif"), false);
            style.setButtonBitmapFromPath(Path.Combine(std, "H_Button_Black.gif"));
            // Five point codes, labelled "point 1" to "point 5"; a quantity question with no codes
            // of its own shows these labels in its script.
            for (int p = 1; p <= 5; p++)
                style.pointCodes.Add(new styleCode("point " + p));
            style.showCodeLabels = true;
            style.isSet = true;
            style.isSavingToSettings = true;
            return global.serialiseSlider(global.version, style);
        }

        /// <summary>
        /// Q1 gets five codes whose labels count from 1 while their indexes count from 0, so index
        /// 4 holds "code 5".
        /// </summary>
        int AddCodedVariable(int style)
        {
            int v = sb.AddVariable(SnVarResponse.N_VR_SINGLE, "Q1");
            sb.SetVarCodeCount(v, 5);
            for (int c = 0; c < 5; c++)
                sb.SetVarCodeLabel(v, c, "code " + (c + 1));
            sb.SetVarPage(v, 1);
            sb.SetVarStyle(v, style);
            return v;
        }

        int AddTemplate(string name)
        {
            return sb.AddStyle(File.ReadAllBytes(Path.Combine(Dir, "SliderBar", "templates", name)), eStyleType.QS_DESIGN);
        }

        /// <summary>GetGeneralJavascript after PreparePublish, as a host publishes a dynamic page.</summary>
        string PublishedScript()
        {
            // The folder name ends with a separator, and a new GUID gives each call a folder of
            // its own.
            string folder = Path.Combine(Path.GetTempPath(), "sbar_js_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            sb.PreparePublish(ePubType.pubDynamic, folder, "images", "survey");
            // The folder is deleted before the script is read, so GetGeneralJavascript works from
            // what PreparePublish left in memory, not from the files.
            Directory.Delete(folder, true);
            return sb.GetGeneralJavascript(ePubType.pubDynamic, "survey");
        }

        [Fact]
        public void StylesRoundTripCompareAndDeleteDetachesVariables()
        {
            int s = sb.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            // An empty buffer still gives a style, at index 1, with stops turned on, and it
            // differs from the editor's style.
            int d = sb.AddStyle(new byte[0], eStyleType.QS_DESIGN);
            Assert.Equal(new[] { 0, 1 }, new[] { s, d });
            Assert.True(global.sliders[d].useStops);
            Assert.False(sb.CompareStyles(s, d));

            byte[] buf = null;
            int len = 0;
            // GetStyle serialises style s into buf; loading those bytes into d with SetStyle makes
            // the two styles compare equal.
            Assert.Equal(eGetStatus.gsOK, sb.GetStyle(s, ref buf, ref len));
            Assert.Equal(eGetStatus.gsOK, sb.SetStyle(d, buf));
            Assert.True(sb.CompareStyles(s, d));
            // the same style with a bar picture of another size is another style
            global.sliders[d].barImage = new Bitmap(global.sliders[d].barImage, 7, 7);
            Assert.False(sb.CompareStyles(s, d));

            // a buffer that holds another type than a style is refused before that type is built
            var other = new MemoryStream();
            new BinaryFormatter().Serialize(other, global.version);
            new BinaryFormatter().Serialize(other, new FileInfo("style.sld"));
            Assert.Throws<SerializationException>(() => global.deserialiseSlider(other.ToArray()));

            // When d is deleted, the variable that used it goes back to styleIndex -1, and d can
            // no longer be set as its style.
            int v = AddCodedVariable(d);
            Assert.Equal(eGetStatus.gsOK, sb.DeleteStyle(d));
            Assert.Equal(-1, global.variables[v].styleIndex);
            Assert.Equal(eVarStatus.vsStyleNotFound, sb.SetVarStyle(v, d));
        }

        [Fact]
        public void VariablesTakeCodesAndProperties()
        {
            int s = sb.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            int v = AddCodedVariable(s);
            // Adding a second variable named Q1 gives back the index of the first instead of a new
            // entry.
            Assert.Equal(v, sb.AddVariable(SnVarResponse.N_VR_SINGLE, "Q1"));
            Assert.Equal(5, sb.GetNumCodes(v));
            Assert.Equal("code 5", sb.GetVariableCodeLabel(v, 4));
            Assert.Equal(snapVariable.inputType_enum.select, global.variables[v].inputType);
            // The style has five points, so five codes pass the check and six fail.
            Assert.Equal(eVarStatus.vsOk, sb.validateNumCodes(s, 5));
            Assert.Equal(eVarStatus.vsCodeCountInvalid, sb.validateNumCodes(s, 6));
            Assert.False(sb.IsVarCodesChanged(v));

            Assert.Equal(eVarStatus.vsOk, sb.SetVarCodeCount(v, 2));
            Assert.Equal(2, sb.GetNumCodes(v));

            // A quantity question takes text input; once its response type is made single it takes
            // select input.
            int q = sb.AddVariable(SnVarResponse.N_VR_QUANTITY, "Q2");
            Assert.Equal(snapVariable.inputType_enum.text, global.variables[q].inputType);
            Assert.Equal(eVarStatus.vsOk, sb.SetVarMinMax(q, 0, 100));
            Assert.Equal(100, global.variables[q].max);
            Assert.Equal(eVarStatus.vsOk, sb.SetVarResponseType(q, (int)SnVarResponse.N_VR_SINGLE));
            Assert.Equal(SnVarResponse.N_VR_SINGLE, global.variables[q].responseType);
            Assert.Equal(snapVariable.inputType_enum.select, global.variables[q].inputType);

            Assert.Equal(eVarStatus.vsOk, sb.DeleteVariable(q));
            // After a delete, or after ResetVariables, GetNumCodes returns -1 for that index.
            Assert.Equal(-1, sb.GetNumCodes(q));
            sb.ResetVariables();
            Assert.Equal(-1, sb.GetNumCodes(v));
        }

        [Fact]
        public void EditStyleOpensTheWizardOverTheHostWindow()
        {
            int s = sb.AddStyle(new byte[0], eStyleType.QS_DESIGN);
            using (var host = new Form())
            using (var timer = new Timer { Interval = 500 })
            {
                host.Show();
                Type seen = null;
                // EditStyle shows the wizard modally and does not return until it closes, so this
                // timer finds the visible frmAddModify every 500 ms, records its type and cancels
                // it.
                timer.Tick += (o, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f is frmAddModify && f.Visible)
                        {
                            timer.Stop();
                            seen = f.GetType();
                            f.DialogResult = DialogResult.Cancel;
                            break;
                        }
                };
                timer.Start();
                // A variable index of -1 lets the wizard open, whereas 5, like style 5, is refused
                // before any window appears.
                Assert.Equal(eEditStatus.esUserCancel, sb.EditStyle(host.Handle, s, -1));
                Assert.Equal(typeof(frmAddModify), seen);
                Assert.Equal(eEditStatus.esInvalidStyle, sb.EditStyle(host.Handle, 5, -1));
                Assert.Equal(eEditStatus.esInvalidVar, sb.EditStyle(host.Handle, s, 5));
            }
        }

        [Fact]
        public void PreviewBitmapShowsTheStyle()
        {
            int s = sb.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            int v = AddCodedVariable(s);
            using (var bmp = new Bitmap(new MemoryStream(sb.GetPreviewBitmap(v, s, 200, false))))
                Assert.True(bmp.Width > 1 && bmp.Height > 1);
            // A style index that does not exist still gives a picture, 100 pixels wide.
            using (var dummy = new Bitmap(new MemoryStream(sb.GetPreviewBitmap(v, 7, 200, false))))
                Assert.Equal(100, dummy.Width);
        }

        [Fact]
        public void PublishingWritesImagesAndScript()
        {
            int s = sb.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            AddCodedVariable(s);
            string folder = Path.Combine(Path.GetTempPath(), "sbar_pub_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            try
            {
                // The framed method is refused while the MSF method is accepted.
                Assert.Equal(ePublishStatus.pbInvalidMethod, sb.IsPubMethodValid(ePubType.pubFramed));
                Assert.Equal(ePublishStatus.pbOK, sb.IsPubMethodValid(ePubType.pubMsf));

                Assert.Equal(ePublishStatus.pbOK, sb.PreparePublish(ePubType.pubDynamic, folder, "images", "survey"));
                Assert.True(sb.getNumPubImages() >= 2);
                Assert.True(File.Exists(sb.GetPubImagePath(0)));
                Assert.StartsWith(folder, sb.GetPubImagePath(0));
                // An image index equal to the image count is out of range and gives null.
                Assert.Null(sb.GetPubImagePath(sb.getNumPubImages()));
                string js = sb.GetGeneralJavascript(ePubType.pubDynamic, "survey");
                Assert.Contains("new ck(", js);
                Assert.Contains("ay(\"Q1_1\"", js);
                // The dynamic method has no page script, while the MSF method gives page 1 an
                // initSliders function that reads Q1 and uses image paths that start with the
                // placeholder.
                Assert.Null(sb.GetPageJavaScript(ePubType.pubDynamic, 1));

                Assert.Equal(ePublishStatus.pbOK, sb.PreparePublish(ePubType.pubMsf, folder, "images", "survey"));
                string page = sb.GetPageJavaScript(ePubType.pubMsf, 1);
                Assert.Contains("function initSliders(){", page);
                Assert.Contains("sbar_getVarVal('Q1')", page);
                Assert.Contains(global.msfImagePlaceholder + "images/", page);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void QuantityQuestionGetsAPreviewAndAScript()
        {
            // A quantity question with a 0 to 100 range and no codes, placed on the editor's
            // five-point style.
            int s = sb.AddStyle(EditorStyle(), eStyleType.QS_DESIGN);
            int q = sb.AddVariable(SnVarResponse.N_VR_QUANTITY, "Q2");
            sb.SetVarMinMax(q, 0, 100);
            sb.SetVarPage(q, 1);
            sb.SetVarStyle(q, s);
            string folder = Path.Combine(Path.GetTempPath(), "sbar_qty_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            using (var boxes = new Timer { Interval = 200 })
            {
                // an error box would stop the test: it is closed, and the results below tell of it
                boxes.Tick += (o, e) => { foreach (Form f in Application.OpenForms) if (f.GetType().Name == "MessageBoxForm") { f.Close(); return; } };
                boxes.Start();
                Assert.NotNull(sb.GetPreviewBitmap(q, s, 200, false));
                Assert.Equal(ePublishStatus.pbOK, sb.PreparePublish(ePubType.pubDynamic, folder, "images", "survey"));
                // Having no codes, the question's label list is filled from the style's point
                // labels.
                Assert.Contains("www[0]=new Array(\"point 1\", ", sb.GetGeneralJavascript(ePubType.pubDynamic, "survey"));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void QuantityQuestionsOnOneTemplateWriteTheirOwnRange()
        {
            // Both quantity questions share the Thermometer template, and Q2 alone sets its own 0
            // to 100 range.
            int s = AddTemplate(Path.Combine("Horizontal", "Thermometer.sld"));
            int q2 = sb.AddVariable(SnVarResponse.N_VR_QUANTITY, "Q2");
            sb.SetVarMinMax(q2, 0, 100);
            sb.SetVarStyle(q2, s);
            sb.SetVarStyle(sb.AddVariable(SnVarResponse.N_VR_QUANTITY, "Q4"), s);
            string js = PublishedScript();
            Assert.Contains("new ck(0,100,10,false,false,\"Q2\",0,", js);
            // Q4 has no range of its own: it keeps the template's, not Q2's
            Assert.Contains("new ck(1,10,10,false,false,\"Q4\",1,", js);
        }

        [Fact]
        public void CodesAsManyAsTheTemplatePointsGetTheirLabels()
        {
            // The Grey template's points match Q1's five codes, so all five labels are written in
            // order.
            AddCodedVariable(AddTemplate("Grey.sld"));
            Assert.Contains("www[0]=new Array(\"code 1\", \"code 2\", \"code 3\", \"code 4\", \"code 5\");", PublishedScript());
        }

        [Fact]
        public void HostedStyleLoadFindsTheCoreWhereItIsBuilt()
        {
            // Stand-alone mode is turned off so that the load goes down the hosted path; Dispose
            // turns it back on.
            global.isStandAloneMode = false;
            var ass = global.LoadComponentAssembly(null, new ResolveEventArgs(typeof(sliderItem).Assembly.FullName));
            Assert.Equal("SliderBarCore", ass.GetName().Name);
        }

        [Fact]
        public void BadIndexesGiveTheirStatus()
        {
            // Only style 0 and variable 0 exist here, so indexes such as 9 and -1 are out of
            // range.
            int s = sb.AddStyle(new byte[0], eStyleType.QS_DESIGN);
            int v = sb.AddVariable(SnVarResponse.N_VR_SINGLE, "Q1");
            byte[] buf = null;
            int len = 0;
            Assert.Equal(eGetStatus.gsStyleNotFound, sb.GetStyle(9, ref buf, ref len));
            Assert.Equal(eGetStatus.gsStyleNotFound, sb.SetStyle(9, null));
            Assert.Equal(eGetStatus.gsStyleNotFound, sb.DeleteStyle(-1));
            // A multi-response variable is refused with -1, and turning Q1 into multi response is
            // refused with vsInvalidResponse.
            Assert.Equal(-1, sb.AddVariable(SnVarResponse.N_VR_MULTI, "Q9"));
            Assert.Equal(eVarStatus.vsVarNotFound, sb.DeleteVariable(9));
            Assert.Equal(eVarStatus.vsVarNotFound, sb.SetVarCodeCount(9, 2));
            Assert.Equal(eVarStatus.vsCodeCountInvalid, sb.SetVarCodeCount(v, -1));
            // Q1 has no codes yet, so setting or reading the label at index 0 fails.
            Assert.Equal(eVarStatus.vsCodeNotFound, sb.SetVarCodeLabel(v, 0, "x"));
            Assert.Equal(eVarStatus.vsInvalidResponse, sb.SetVarResponseType(v, (int)SnVarResponse.N_VR_MULTI));
            Assert.Equal(eVarStatus.vsVarNotFound, sb.SetVarPage(9, 1));
            Assert.Equal(eVarStatus.vsVarNotFound, sb.SetVarMinMax(9, 0, 1));
            Assert.Equal(eVarStatus.vsVarNotFound, sb.SetVarStyle(9, s));
            Assert.Equal(eVarStatus.vsStyleNotFound, sb.SetVarStyle(v, 9));
            Assert.Equal(eVarStatus.vsStyleNotFound, sb.validateNumCodes(9, 1));
            Assert.Null(sb.GetVariableCodeLabel(v, 0));
            Assert.Equal(-1, sb.GetNumCodes(9));
            Assert.False(sb.IsVarCodesChanged(9));
        }
    }
}
