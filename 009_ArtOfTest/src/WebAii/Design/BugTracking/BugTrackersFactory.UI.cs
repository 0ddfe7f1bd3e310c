using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using Telerik.TestStudio.BaseUI.UI;

namespace ArtOfTest.WebAii.Design.BugTracking
{
    /// <summary>
    /// The bug trackers' part in the designer: a failure the user files from the results or the test explorer.
    /// </summary>
    public partial class BugTrackersFactory
    {
        /// <summary>
        /// Files a failure after asking (declared in no file of the first commit; written from its callers, the results
        /// view and the test explorer): the submit dialog (AddBugControl) with the title and description made from the
        /// masks, the trackers to submit to and the attachments, which submits the bug when the user confirms.
        /// </summary>
        public void SubmitBug(TestResult testResult, ExecutionException exception, AutomationStep step,
            string titleMask, string descriptionMask, bool addAttachment)
        {
            ModalWindow.Show(new AddBugControl(testResult, exception, step, titleMask, descriptionMask, addAttachment));
        }
    }
}
