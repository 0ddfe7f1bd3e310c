using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.UI;

namespace Telerik.TestStudio.Web
{
    /// <summary>
    /// The web package's record view: its ribbon tab (also the test explorer's container of the view) and the "Record new"
    /// button; the record view's controller is in WebPkg.RecordViewController.cs, the web recording surface's manager in
    /// WebPkg.RecordingSurface.cs.
    /// </summary>
    internal partial class WebPkg
    {
        private RibbonTabWrapper _ribbonTabWrapper;
        private RecordNewWrapper _recordNewWrapper;

        partial void BuildRecordView(IRecordView recordView)
        {
            _ribbonTabWrapper = new RibbonTabWrapper();
            _recordNewWrapper = new RecordNewWrapper(recordView, this);
            _recordRibbonTab = _ribbonTabWrapper.RibbonTab;
            _helpButton = _ribbonTabWrapper.HelpButton;
            _recordNewButton = _recordNewWrapper.RecordNewButton;
            BuildController(recordView);
        }

        // The record view's controller (WebPkg.RecordViewController.cs).
        partial void BuildController(IRecordView recordView);
    }
}
