/*
 * Displays a report model in a ContentControl, raises DrillDown for a picked item, exports as PNG
 * or HTML, and removes one result or all results.
 */
using ArtOfTest.WebAii.Design.ProjectModel;
using System.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public interface IReportViewer
    {
        void Initialize(ReportViewModel model);
        ContentControl View { get; }
        event ReportViewerDrillDownHandler DrillDown;
        void ExportAsPng();
        void ExportAsHtml();
        void RemoveResult(LightRunResult result);
        void RemoveAllResults();
    }
}
