using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Raised when the user drills into a report item.
    /// </summary>
    public delegate void ReportViewerDrillDownHandler(object sender, ReportViewerArgs args);
    /// <summary>
    /// Raised when the user picks a result in a report.
    /// </summary>
    public delegate void ReportViewerResultSelected(object sender, ReportViewerArgs args);

    /// <summary>
    /// The run a report's item stands for (declared in no file of the first commit; written from its callers: the
    /// results view opens it, the reports view drills into it).
    /// </summary>
    public class ReportViewerArgs : System.EventArgs
    {
        public ReportViewerArgs(RunResult result)
        {
            Result = result;
        }

        /// <summary>
        /// The run picked in the report.
        /// </summary>
        public RunResult Result { get; private set; }
    }
}
