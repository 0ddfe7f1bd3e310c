using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.UI;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// The WPF package's record view: its ribbon tab, also the test explorer's container of the view (the WPF
    /// recording surface's manager is in WpfPkg.RecordingSurface.cs).
    /// </summary>
    internal partial class WpfPkg
    {
        private RibbonTabWrapper _ribbonTabWrapper;

        partial void BuildRecordView(IRecordView recordView)
        {
            _ribbonTabWrapper = new RibbonTabWrapper();
            _recordRibbonTab = _ribbonTabWrapper.RibbonTab;
            _helpButton = _ribbonTabWrapper.HelpButton;
        }

        partial void OnProjectClosed(ProjectClosedEventArg e)
        {
            if (_ribbonTabWrapper != null)
                _ribbonTabWrapper.ProjectClosed(e);
        }

        partial void OnTestSelected(TestEventArg e)
        {
            if (_ribbonTabWrapper != null)
                _ribbonTabWrapper.TestSelected(e);
        }
    }
}
