/*
 * Checks the text rules the survey parsers rest on: option labels from a select element, the
 * arguments of RangeCheck calls, min and max from an msf validation field, comma splitting in msf
 * lines, question names in web lines, and accepted survey extensions. The shared collection keeps
 * xUnit from running these tests in parallel with others in it. Only the extension test touches
 * global state, so it takes the setup lock first.
 */
using System.Collections;
using System.Collections.Specialized;
using SliderBarCore;
using Xunit;

namespace Tests.SliderBarCoreTests
{
    /// <summary>The text rules the survey parsers rest on.</summary>
    [Collection("SliderBar global state")]
    public class SurveyParsingRuleTests
    {
        [Fact]
        public void OptionLabelsAreKeyedByValueAndTheEmptyOptionIsSkipped()
        {
            stringUtils su = new stringUtils();
            SortedList codes = su.getSelectOptionLabels("V1=\"<select name=\\\"V1\\\"><option value=\\\"\\\"></option><option value=\\\"1\\\">Poor</option><option value=\\\"2\\\">Good</option></select>\";");

            // Three options go in, but the one with an empty value is skipped, leaving 2 keyed by
            // their integer values.
            Assert.Equal(2, codes.Count);
            Assert.Equal("Poor", codes[1]);
            Assert.Equal("Good", codes[2]);
        }

        [Fact]
        public void RangeCheckCallsAreSplitIntoTheirArguments()
        {
            ArrayList calls = new stringUtils().getFunctionCalls("\tif (!RangeCheck(\"V2\",\"Q2\",0,10,1)) return false;", "RangeCheck");

            // Exactly one call is found, and its arguments come back as a StringCollection.
            StringCollection args = (StringCollection)Assert.Single(calls);
            Assert.Equal(5, args.Count);
            // String arguments keep their quotes.
            Assert.Equal("\"Q2\"", args[1]);
            Assert.Equal("0", args[2]);
            Assert.Equal("10", args[3]);
        }

        [Fact]
        public void MsfValidationFieldGivesMinAndMax()
        {
            double min = -1, max = -1;

            Assert.True(new msfValidationField("F700F70A20F800").getMinMaxExpression(ref min, ref max));
            Assert.Equal(0, min);
            Assert.Equal(10, max);
            // The second string lacks the first's leading part, and no min or max is found.
            Assert.False(new msfValidationField("F70A20F800").getMinMaxExpression(ref min, ref max));
        }

        [Fact]
        public void MsfFieldsKeepCommasInsideQuotes()
        {
            msfSurveyLine line = new msfSurveyLine("V1=C,1,1,,,,,,,,,\"Q1\",\"<b>a, b</b>\"");
            line.setFields(false);

            // The comma inside the quoted content does not split it, so there are 13 fields, not
            // 14.
            Assert.Equal(13, line.fields.Count);
            Assert.Equal("C", line.getField_type());
            Assert.Equal("Q1", line.getField_questionName());
            Assert.Equal("<b>a, b</b>", line.getField_content(true));
        }

        [Fact]
        public void WebQuestionNameIsTheLastNameComment()
        {
            webFramedLine line = new webFramedLine();
            line.lstr = "\tV3=\"<input type=\\\"text\\\" name=\\\"V3\\\">\";//name=\"Q3\"";

            // The name is taken from the trailing name comment, not from the input's V3 name.
            Assert.Equal("Q3", line.getQname());
        }

        [Fact]
        public void OnlySurveyExtensionsAreAccepted()
        {
            lock (SurveyTestSetup.Lock)
            {
                // Global state is set under the lock so no other test changes it during the
                // checks.
                SurveyTestSetup.Init();
                surveyFile sf = new surveyFile();

                Assert.True(sf.isValidFileName("/data/survc.htm"));
                Assert.True(sf.isValidFileName("/data/online.msf"));
                Assert.True(sf.isValidFileName("/data/online.zip"));
                Assert.False(sf.isValidFileName("/data/saved.sbs"));
                // The match is case-sensitive: the upper-case name is refused.
                Assert.False(sf.isValidFileName("/data/SURVC.HTM"));
            }
        }
    }
}
