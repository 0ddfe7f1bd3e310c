using System.Windows.Input;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;

namespace Telerik.TestStudio.Web
{
    /// <summary>
    /// The web package's record view: its ribbon tab (also the test explorer's container of the view), the record view's
    /// controller (steps, storyboard and data views, the recorder's commands, the coded steps' editor), the "Record new"
    /// button, and the web recording surface's manager of a recorder host.
    /// </summary>
    internal partial class WebPkg
    {
        private RibbonTabWrapper _ribbonTabWrapper;
        private RecordNewWrapper _recordNewWrapper;
        private RecordViewController _controller;

        partial void BuildRecordView(IRecordView recordView)
        {
            _ribbonTabWrapper = new RibbonTabWrapper();
            _controller = new RecordViewController(recordView, _ribbonTabWrapper);
            _recordNewWrapper = new RecordNewWrapper(recordView, this);
            _recordRibbonTab = _ribbonTabWrapper.RibbonTab;
            _helpButton = _ribbonTabWrapper.HelpButton;
            _recordNewButton = _recordNewWrapper.RecordNewButton;
            _codeEditor = _controller;
        }

        partial void OnCommand(ICommand command, object parameter)
        {
            if (_controller != null)
                _controller.HandleCommand(command, parameter);
        }

        partial void OnCanExecute(ICommand command, ref bool canExecute)
        {
            canExecute = _controller != null && _controller.CanExecute(command);
        }

        partial void OnProjectClosed(ProjectClosedEventArg e)
        {
            if (_controller != null)
                _controller.ProjectClosed(e);
        }

        partial void OnTestSelected(TestEventArg e)
        {
            if (_controller != null)
                _controller.TestSelected(e);
        }

        partial void OnTestClosed(TestEventArg e)
        {
            if (_controller != null)
                _controller.TestClosed(e);
        }

        partial void OnTestDeleted(DeleteTestEventArg e)
        {
            if (_controller != null)
                _controller.TestDeleted(e);
        }

        partial void CreateSurfaceManager(RecordingSurfaceType type, IHtmlRecorderHost host, UserSettings userSettings, ref object manager)
        {
            manager = new WebRecordingSurfaceManager(type, host, userSettings);
        }
    }
}
