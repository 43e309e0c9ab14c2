/*
 * Opens the framed sample in frmMain and gives Q1 a Grey slider. It then builds frmAddModify three
 * times under different values of global.action, global.fromMainForm and global.selectedQNames,
 * and compares the lstQus items each time. The test holds SurveyTestSetup.Lock and the shared
 * collection because it writes static global fields. It clears selectedQNames and closes the main
 * window at the end.
 */
using System.Windows.Forms;
using SliderBarCore;
using Xunit;

namespace Tests.SliderBarCoreTests
{
    /// <summary>
    /// What frmMain hands the wizard (global.fromMainForm, global.action, global.selectedQNames)
    /// decides which questions the wizard's Question page lists.
    /// </summary>
    [Collection("SliderBar global state")]
    public class FrmMainJoinTests
    {
        [Fact]
        public void AddingListsTheQuestionsWithoutASliderAndEditingTheSelectedOnes()
        {
            lock (SurveyTestSetup.Lock)
            {
                SurveyTestSetup.Init();
                frmMain main = SurveyTestSetup.OpenMain(SurveyTestSetup.CopySample("framedc.htm"));
                // Q1 now has a slider, so adding lists only the other questions, Q2 to Q4, in page
                // order.
                SurveyTestSetup.Give(main, "addItems", "Grey.sld", "Q1");

                global.action.setIsAdding();
                global.fromMainForm = true;
                using (frmAddModify add = new frmAddModify(true))
                {
                    Assert.Equal(new object[] { "Q2", "Q3", "Q4" }, Items(add));
                }

                global.action.setIsEditing();
                // Only the name added here is listed for editing, even though the other questions
                // have no slider.
                global.selectedQNames.Add("Q1");
                // fromMainForm is set again before each form is built; each frmAddModify reads the
                // globals as they stand when it is made.
                global.fromMainForm = true;
                using (frmAddModify edit = new frmAddModify(true))
                {
                    Assert.Equal(new object[] { "Q1" }, Items(edit));
                }

                // The wizard started on its own lists nothing.
                global.fromMainForm = false;
                using (frmAddModify own = new frmAddModify(true))
                {
                    Assert.Empty(own.lstQus.Items);
                }
                global.selectedQNames.Clear();
                // The close is run through Answering with Yes so the prompt that closing shows is
                // answered.
                SurveyTestSetup.Answering(DialogResult.Yes, () => main.Close());
            }
        }

        /// <summary>
        /// Copies the ListBox items into an array, so Assert.Equal compares them by position and
        /// value.
        /// </summary>
        private static object[] Items(frmAddModify f)
        {
            object[] items = new object[f.lstQus.Items.Count];
            f.lstQus.Items.CopyTo(items, 0);
            return items;
        }
    }
}
