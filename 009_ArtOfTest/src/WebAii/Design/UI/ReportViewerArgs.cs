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
}
