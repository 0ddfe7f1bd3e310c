using System.IO;
using System.Windows;
using System.Windows.Input;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using Telerik.Windows.Controls;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// The WPF package's record view: its ribbon tab (the container of the view's test explorer), the view's controller
    /// (RecordViewController), which gets the package's commands and the host's project and test events, and the "Record
    /// new" button.
    /// </summary>
    internal partial class WpfPkg
    {
        private RibbonTabWrapper _ribbonTabWrapper;
        private RecordViewController _controller;
        private IRecordView _recordView;

        protected override void BuildRecordView(IRecordView recordView)
        {
            _recordView = recordView;
            _ribbonTabWrapper = new RibbonTabWrapper();
            _recordRibbonTab = _ribbonTabWrapper.RibbonTab;
            _helpButton = _ribbonTabWrapper.HelpButton;
            _controller = new RecordViewController(recordView, _ribbonTabWrapper);
            _codeEditor = _controller;
            _recordNewButton = new RadButton { Content = "Record a new WPF test" };
            _recordNewButton.Click += new RoutedEventHandler(RecordNewButton_Click);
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

        /// <summary>
        /// "Record new" (the welcome view's quick record): a new C# project with a new WPF test, made the test in context,
        /// then the recorder (which first asks for the test's application).
        /// </summary>
        private void RecordNewButton_Click(object sender, RoutedEventArgs e)
        {
            StandaloneHost host = (StandaloneHost)_recordView.Host;
            InRecordATestCommand = true;
            string newProjectPath = host.GetDefaultNewProjectName();
            host.CreateNewProject(newProjectPath, CodeGenerationLanguage.CSharp);
            host.SetHostStatus("Project Created at : " + newProjectPath);

            string newTestName = Path.Combine(host.SelectedProject.RootNode.FilePath, TestTypeSelector.GetNewTestName(host.SelectedProject.RootNode, this)) + ".tstest";
            LightTest newLightTest = host.SelectedProject.DataManager.LightProject.CreateTest(TestType.Wpf, newTestName);
            Test newTest = (Test)host.SelectedProject.DataManager.ProjectModule.GetTest(newLightTest.Id);

            host.UIInteraction.SetTestContext(newTest);
            host.FireTestSelected(new TestEventArg(newTest));
            host.UIInteraction.LaunchRecorder();
            InRecordATestCommand = false;
        }
    }
}
