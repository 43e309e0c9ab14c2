using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SliderBarCore;
using Xunit;

namespace Tests.SliderBarCoreTests
{
    /// <summary>
    /// The published-survey classes on the sample surveys in tests/data/surveys: framedc.htm (a
    /// framed web page, "c.htm" kind) and online.msf (an online survey file).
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
                string msg;
                surveyFile sf = SurveyTestSetup.Open(SurveyTestSetup.CopySample("framedc.htm"), out msg);

                Assert.Null(msg);
                webSurveyFile web = Assert.IsType<webSurveyFile>(sf);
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
                Assert.Equal(3, q1.getNumCodes());
                Assert.Equal("Poor", q1.codes[1]);
                Assert.Equal("Good", q1.codes[3]);

                // The range of the quantity question comes from its RangeCheck call.
                snapVariable q2 = web.qList.getQuestion("Q2");
                Assert.True(q2.isQuantityResponse());
                Assert.Equal(0, q2.min);
                Assert.Equal(10, q2.max);
                Assert.Equal(11, q2.slider.numPoints);

                Assert.True(LineWith(web, "<!-- Snap 9 -->").atProgramTagInsertPoint);
                Assert.True(LineWith(web, "function startsurvey()").atFunctionsInsertPoint);
                Assert.True(LineWith(web, "showpage(1);").atIniSlidersCallPoint);
                Assert.True(LineWith(web, "return objects;").atEventHandlersInsertPoint);
            }
        }

        [Fact]
        public void OnlineSurveyFileGivesItsQuestionsAndRanges()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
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

                Assert.True(((msfSurveyLine)LineWith(msf, "SURVEYPLUS_END")).atProgramTagInsertPoint);
                Assert.True(((msfSurveyLine)LineWith(msf, "JAVA_END")).atFunctionsInsertPoint);
            }
        }

        [Fact]
        public void PageThatIsNotASurveyIsRefused()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string path = Path.Combine(Path.GetDirectoryName(SurveyTestSetup.CopySample("framedc.htm")), "plain.htm");
                File.WriteAllText(path, "<html><body>hello</body></html>\n");
                string msg;

                Assert.Null(SurveyTestSetup.Open(path, out msg));
                Assert.Equal("Slider Control can only be used on a Snap 9 survey.", msg);
                Assert.False(new surveyFile().isValidFileName("settings.sbs"));
            }
        }

        [Fact]
        public void ProcessThenRemoveGivesBackTheFramedPage()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string p = SurveyTestSetup.CopySample("framedc.htm");
                byte[] original = File.ReadAllBytes(p);
                string msg;
                surveyFile sf = SurveyTestSetup.Open(p, out msg);
                sf.qList.getQuestion("Q1").slider = SurveyTestSetup.MakeSlider();
                sf.qList.getQuestion("Q2").slider = SurveyTestSetup.MakeSlider();
                string busMsg = null;

                Assert.True(sf.addFunction(ref busMsg), busMsg);
                Assert.True(sf.usesSliderBar);
                string processed = File.ReadAllText(p);
                Assert.Contains("<!-- Slider Control added on", processed);
                Assert.Contains("function initSliders()", processed);
                Assert.Contains("new ck(", processed);
                Assert.Contains("id='bar_1'", processed);
                Assert.Contains("id='bar_2'", processed);
                Assert.Contains("<!--SLIDERCOMMENT<select name=\\\"V1\\\">", processed);
                Assert.True(sf.copyImages(true));
                Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(p), "Bar_Grey.gif")));

                Assert.True(sf.removeFunction(ref busMsg), busMsg);
                Assert.False(sf.usesSliderBar);
                Assert.Equal(Encoding.ASCII.GetString(original), WithoutBom(File.ReadAllBytes(p)));

                // A processed page opened again is known to use the slider, so Remove is offered.
                Assert.True(sf.addFunction(ref busMsg), busMsg);
                Assert.True(SurveyTestSetup.Open(p, out msg).usesSliderBar);
            }
        }

        [Fact]
        public void SavedSettingsLoadBackIntoTheSurvey()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string p = SurveyTestSetup.CopySample("framedc.htm");
                string msg;
                surveyFile sf = SurveyTestSetup.Open(p, out msg);
                sliderItem s1 = SurveyTestSetup.MakeSlider();
                s1.barWidth = 150;
                sf.qList.getQuestion("Q1").slider = s1;
                sf.qList.getQuestion("Q2").slider = SurveyTestSetup.MakeSlider();
                string sbs = Path.Combine(Path.GetDirectoryName(p), "saved.sbs");
                new fileUtil(sbs).writeLines(sf.getSaveFileLines());

                surveyFile again = SurveyTestSetup.Open(p, out msg);
                Assert.False(again.qList.isAnySlidersSet());
                StringCollection lines = new fileUtil().getFileLines(sbs);
                string busMsg = null;
                MessageBoxIcon icon = MessageBoxIcon.Information;

                Assert.True(again.loadSettings(lines, ref busMsg, ref icon));
                Assert.Equal("Your settings have been loaded.", busMsg);
                sliderItem l1 = again.qList.getQuestion("Q1").slider;
                Assert.True(l1.isSet);
                Assert.Equal(150, l1.barWidth);
                Assert.EndsWith("Bar_Grey.gif", l1.barImagePath);
                Assert.True(again.qList.getQuestion("Q2").slider.isSet);
                Assert.False(again.qList.getQuestion("Q3").slider.isSet);
                // The single-response range is the question's own, 1 to its number of codes.
                Assert.Equal(3, l1.maxValue);
            }
        }

        [Fact]
        public void PreviewOfASelectedQuestionIsAPageWithItsSlider()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string p = SurveyTestSetup.CopySample("framedc.htm");
                string msg;
                surveyFile sf = SurveyTestSetup.Open(p, out msg);
                sf.qList.getQuestion("Q1").slider = SurveyTestSetup.MakeSlider();

                // As frmMain: the selection fills the preview data, then the preview loads a name.
                global.fromMainForm = true;
                surveyLine line = sf.getLine("Q1");
                webSurveyLine wsl = new webSurveyLine();
                wsl.lstr = line.getLineHTML(false);
                wsl.lineIndex = line.lineIndex;
                wsl.qu = line.qu.getCopy();
                global.prevFile.qLines.Add(wsl);
                global.prevFile.qList.list.Add(wsl.qu);
                global.prevFile.setActiveQuestion("Q1");
                string html = global.prevFile.getHTML(false);
                global.fromMainForm = false;

                string page = Path.Combine(Path.GetDirectoryName(p), "preview.htm");
                File.WriteAllText(page, html);
                string read = File.ReadAllText(page);
                Assert.StartsWith("<html>", read);
                Assert.Contains("id='bar_1'", read);
                Assert.Contains("initSliders()", read);
                Assert.Contains("document.write(htmlStr);", read);
            }
        }

        private static string[] Names(questionList ql)
        {
            ArrayList names = new ArrayList();
            foreach (snapVariable q in ql.list)
                names.Add(q.name);
            return (string[])names.ToArray(typeof(string));
        }

        private static surveyLine LineWith(surveyFile sf, string text)
        {
            foreach (surveyLine l in sf.lines)
                if (l.lstr != null && l.lstr.Trim() == text)
                    return l;
            throw new Exception("no line " + text);
        }

        /// <summary>
        /// fileUtil.writeLines writes Encoding.Default, which under Mono is UTF-8 with a byte order
        /// mark; the text is compared without it.
        /// </summary>
        private static string WithoutBom(byte[] b)
        {
            int start = (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) ? 3 : 0;
            return Encoding.ASCII.GetString(b, start, b.Length - start);
        }
    }
}
