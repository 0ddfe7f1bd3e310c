using System.Windows.Input;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.UI;

namespace Telerik.TestStudio.Web
{
    /// <summary>
    /// The web package's record view: its ribbon tab (also the test explorer's container of the view), the "Record new"
    /// button and the record view's controller (steps, storyboard and data views, the recorder's commands, the coded
    /// steps' editor), which gets the package's commands and the host's project and test events.
    /// </summary>
    internal partial class WebPkg
    {
        private RibbonTabWrapper _ribbonTabWrapper;
        private RecordNewWrapper _recordNewWrapper;
        private RecordViewController _controller;

        protected override void BuildRecordView(IRecordView recordView)
        {
            _ribbonTabWrapper = new RibbonTabWrapper();
            _recordNewWrapper = new RecordNewWrapper(recordView, this);
            _recordRibbonTab = _ribbonTabWrapper.RibbonTab;
            _helpButton = _ribbonTabWrapper.HelpButton;
            _recordNewButton = _recordNewWrapper.RecordNewButton;
            _controller = new RecordViewController(recordView, _ribbonTabWrapper);
            _codeEditor = _controller;
        }

        protected override void OnCommand(ICommand command, object parameter)
        {
            if (_controller != null)
                _controller.HandleCommand(command, parameter);
        }

        protected override void OnCanExecute(ICommand command, ref bool canExecute)
        {
            canExecute = _controller != null && _controller.CanExecute(command);
        }

        protected override void OnProjectClosed(ProjectClosedEventArg e)
        {
            if (_controller != null)
                _controller.ProjectClosed(e);
        }

        protected override void OnTestSelected(TestEventArg e)
        {
            if (_controller != null)
                _controller.TestSelected(e);
        }

        protected override void OnTestClosed(TestEventArg e)
        {
            if (_controller != null)
                _controller.TestClosed(e);
        }

        protected override void OnTestDeleted(DeleteTestEventArg e)
        {
            if (_controller != null)
                _controller.TestDeleted(e);
        }
    }
}
