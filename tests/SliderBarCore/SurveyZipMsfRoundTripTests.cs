using System.IO;
using System.IO.Compression;
using SliderBarCore;
using Xunit;

namespace Tests.SliderBarCoreTests
{
    /// <summary>
    /// Process then Remove, byte for byte, on the .htm, .msf and .zip samples. These need the
    /// surveyFile/msfSurveyFile/fileUtil changes that open .msf and .zip surveys and write files
    /// back as they were read.
    /// </summary>
    [Collection("SliderBar global state")]
    public class SurveyZipMsfRoundTripTests
    {
        [Theory]
        [InlineData("framedc.htm")]
        [InlineData("online.msf")]
        public void ProcessThenRemoveGivesBackTheSameBytes(string sample)
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string p = SurveyTestSetup.CopySample(sample);
                byte[] original = File.ReadAllBytes(p);
                string msg;
                surveyFile sf = SurveyTestSetup.Open(p, out msg);
                Assert.True(sf != null, msg);
                sf.qList.getQuestion("Q1").slider = SurveyTestSetup.MakeSlider();
                string busMsg = null;

                Assert.True(sf.addFunction(ref busMsg), busMsg);
                Assert.NotEqual(original, File.ReadAllBytes(p));
                Assert.True(sf.removeFunction(ref busMsg), busMsg);
                Assert.Equal(original, File.ReadAllBytes(p));
            }
        }

        [Fact]
        public void ZipSurveyIsExtractedUpdatedAndItsFolderDeleted()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                string zip = SurveyTestSetup.CopySample("online.zip");
                byte[] msfBytes = File.ReadAllBytes(Path.Combine(SurveyTestSetup.RepoDir(), "tests", "data", "surveys", "online.msf"));
                string msg;
                surveyFile sf = SurveyTestSetup.Open(zip, out msg);

                msfSurveyFile msf = Assert.IsType<msfSurveyFile>(sf);
                string tempDir = msf.zipTempDir;
                Assert.True(Directory.Exists(tempDir));
                Assert.Equal(Path.Combine(tempDir, "online.msf"), msf.filePath);
                Assert.Equal(new[] { "Q1", "Q2", "Q3" }, new[] { ((snapVariable)msf.qList.list[0]).name, ((snapVariable)msf.qList.list[1]).name, ((snapVariable)msf.qList.list[2]).name });

                msf.qList.getQuestion("Q2").slider = SurveyTestSetup.MakeSlider();
                string busMsg = null;
                Assert.True(msf.addFunction(ref busMsg), busMsg);
                Assert.Contains("SLIDER_CODE_START", ReadEntry(zip, "online.msf"));

                Assert.True(msf.removeFunction(ref busMsg), busMsg);
                Assert.Equal(System.Text.Encoding.ASCII.GetString(msfBytes), ReadEntry(zip, "online.msf"));

                msf.checkDeleteSOLzipTemp();
                Assert.False(Directory.Exists(tempDir));
            }
        }

        private static string ReadEntry(string zip, string name)
        {
            using (ZipArchive za = ZipFile.OpenRead(zip))
            using (StreamReader r = new StreamReader(za.GetEntry(name).Open()))
                return r.ReadToEnd();
        }
    }
}
