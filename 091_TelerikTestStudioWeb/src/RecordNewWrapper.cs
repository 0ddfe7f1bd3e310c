/*
 * Supplies a button, loaded from a XAML control template, that creates a new C# project and a new
 * web test in it, then starts the recorder on that test. The constructor keeps the host and
 * package and wires up the click. The click handler runs the whole sequence with the package's
 * InRecordATestCommand flag set to true.
 */
using System;
using ArtOfTest.WebAii.Design.Execution;
using System.Windows;
using Telerik.Windows.Controls;
using System.Windows.Controls;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using System.IO;

namespace Telerik.TestStudio.Web
{
    class RecordNewWrapper
    {
        RadButton _recordNewButton;
        StandaloneHost _host;
        WebPkg _webPkg;

        public RecordNewWrapper(IRecordView recordView, WebPkg webPkg)
        {
            // The as-cast gives null when the view's host is not a StandaloneHost, and the click
            // handler uses _host without a check.
            _host = recordView.Host as StandaloneHost;
            _webPkg = webPkg;
            ResourceDictionary commandResources = new ResourceDictionary();
            commandResources.Source = new Uri("pack://application:,,,/Telerik.TestStudio.Web;component/QA/XamlControlTemplates.xaml");
            // The "RecordNew" resource must be a ControlTemplate whose content is a RadButton;
            // LoadContent builds a new button from it.
            _recordNewButton = (commandResources["RecordNew"] as ControlTemplate).LoadContent() as RadButton;
            _recordNewButton.Click += new RoutedEventHandler(_recordNewButton_Click);

        }
        public RadButton RecordNewButton
        {
            get
            {
                return _recordNewButton;
            }
        }

        private void _recordNewButton_Click(object sender, RoutedEventArgs e)
        {
            _webPkg.InRecordATestCommand = true;
            // The project must exist before SelectedProject is read for the test path. The test
            // context is set and the selection event fired before the recorder launches.
            string newProjectPath = _host.GetDefaultNewProjectName();
            _host.CreateNewProject(newProjectPath, CodeGenerationLanguage.CSharp);
            _host.SetHostStatus("Project Created at : " + newProjectPath);

            // For example, root path C:\P and generated name T give C:\P\T.tstest.
            string newtestName = Path.Combine(_host.SelectedProject.RootNode.FilePath, TestTypeSelector.GetNewTestName(_host.SelectedProject.RootNode, _webPkg)) + ".tstest";

            // The project's data manager writes the new test's file and gives the test it loaded from it.
            LightTest newLightTest = _host.SelectedProject.DataManager.LightProject.CreateTest(TestType.Web, newtestName);
            Test newTest = (Test)_host.SelectedProject.DataManager.ProjectModule.GetTest(newLightTest.Id);

            _host.UIInteraction.SetTestContext(newTest);
            _host.FireTestSelected(new ArtOfTest.WebAii.Design.EventArguments.TestEventArg(newTest));
            _host.UIInteraction.LaunchRecorder();
            _webPkg.InRecordATestCommand = false;
        }
    }
}
