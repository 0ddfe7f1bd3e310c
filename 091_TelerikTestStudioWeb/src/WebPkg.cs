using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using Telerik.Windows.Controls;

namespace Telerik.TestStudio.Web
{
    /// <summary>
    /// The IDE's package for web tests. The host loads it from Packages\Telerik.TestStudio.Web.dll (the first type that
    /// implements ITestStudioPkg, made by its parameterless constructor) and keeps it under TestType.Web; the record
    /// view gets its ribbon tab, its "Record new" button and, through RecordViewController, the steps, storyboard and
    /// data views of the web test it shows.
    /// </summary>
    internal partial class WebPkg : ITestStudioPkg, IVSPkg
    {
        // The record view's chrome and controller (WebPkg.RecordView.cs builds them in BuildRecordView).
        private RadRibbonTab _recordRibbonTab;
        private RadRibbonButton _helpButton;
        private RadButton _recordNewButton;
        private ICodeEditor _codeEditor;
        private DesignSKU _sku;

        partial void BuildRecordView(IRecordView recordView);
        partial void OnCommand(ICommand command, object parameter);
        partial void OnCanExecute(ICommand command, ref bool canExecute);
        partial void OnProjectClosed(ProjectClosedEventArg e);
        partial void OnTestSelected(TestEventArg e);
        partial void OnTestClosed(TestEventArg e);
        partial void OnTestDeleted(DeleteTestEventArg e);

        public BitmapSource SmallIcon { get { return null; } }

        public BitmapSource LargeIcon { get { return null; } }

        public string Name { get { return "Web Test"; } }

        public string Description { get { return "Records and runs a test against a web application in a browser (HTML, AJAX and Silverlight)."; } }

        public string PackageName { get { return "Web"; } }

        /// <summary>
        /// The web package comes first among the test types.
        /// </summary>
        public int Order { get { return 0; } }

        public TestType TestType { get { return TestType.Web; } }

        public TechnologyType TechnologyType { get { return TechnologyType.Html; } }

        public bool SupportsSKU(DesignSKU sku)
        {
            return true;
        }

        public bool SupportsRecord { get { return true; } }

        /// <summary>
        /// The title of the recorder's window embedded in the recorded application, by which the host's recorder window
        /// manager finds a connected recorder (RecorderWindowManager.EmbeddedWindowTitle).
        /// </summary>
        public string RecorderEmbeddedWindowTitle { get { return "ArtOfTest.WebAii.Design.RemoteRecorder"; } }

        public RadRibbonTab RecordRibbonBar { get { return _recordRibbonTab; } }

        /// <summary>
        /// The help tab's button of the web recording's help (the record view adds it to the help tab).
        /// </summary>
        public RadRibbonButton HelpButton { get { return _helpButton; } }

        public RadButton RecordNewButton { get { return _recordNewButton; } }

        /// <summary>
        /// Builds the package's chrome on the record view: the ribbon tab (which is also the test explorer's container of
        /// the view), the record view's controller and the "Record new" button.
        /// </summary>
        public void RegisterRecordView(IRecordView recordView)
        {
            BuildRecordView(recordView);
            IsRegistered = true;
        }

        public bool IsRegistered { get; private set; }

        /// <summary>
        /// Set by the "Record new" button while it creates a project and a test and starts the recorder.
        /// </summary>
        public bool InRecordATestCommand { get; set; }

        public void LeavingRecordView()
        {
        }

        /// <summary>
        /// The web recording's ribbon commands (Commands), each made once.
        /// </summary>
        public List<ICommand> Commands
        {
            get
            {
                return Enum.GetValues(typeof(Web.Commands.CommandId)).Cast<Web.Commands.CommandId>()
                    .Select(id => (ICommand)Web.Commands.EnsureCommand(id)).ToList();
            }
        }

        public void HandleCommand(object sender, ExecutedRoutedEventArgs e)
        {
            OnCommand(e.Command, e.Parameter);
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool canExecute = false;
            OnCanExecute(e.Command, ref canExecute);
            e.CanExecute = canExecute;
        }

        /// <summary>
        /// The web package's commands act on the test of the record view, whatever test is passed.
        /// </summary>
        public void HandleCommandByTest(TestBase test, ExecutedRoutedEventArgs e)
        {
            HandleCommand(this, e);
        }

        public void CanExecuteByTest(TestBase test, CanExecuteRoutedEventArgs e)
        {
            CanExecute(this, e);
        }

        public void SwitchingTestsToProjectContext(bool switchToProject)
        {
        }

        public void Initialize(DesignSKU sku)
        {
            _sku = sku;
        }

        /// <summary>
        /// Runs the record view's test, with the debugger unless the first argument says "nodebug".
        /// </summary>
        public void ExecuteTestInContext(params string[] args)
        {
            bool noDebugger = args != null && args.Length > 0 && string.Equals(args[0], "nodebug", StringComparison.OrdinalIgnoreCase);
            OnCommand(noDebugger ? Web.Commands.QuickExecutionExecuteNoDebugger : Web.Commands.QuickExecutionExecute, null);
        }

        /// <summary>
        /// Starts the recorder on the record view's test (a browser, or the Silverlight application).
        /// </summary>
        public void LaunchRecorder(params string[] args)
        {
            OnCommand(Web.Commands.RecordingLaunchRecorder, null);
        }

        public void ProjectClosed(ProjectClosedEventArg e)
        {
            OnProjectClosed(e);
        }

        public void TestSelected(TestEventArg e)
        {
            OnTestSelected(e);
        }

        public void TestClosed(TestEventArg e)
        {
            OnTestClosed(e);
        }

        public void TestDeleted(DeleteTestEventArg e)
        {
            OnTestDeleted(e);
        }

        /// <summary>
        /// The host's web recorder (the browsers it launches or connects to): StandaloneHost.Startup keeps it in the
        /// orchestrator's Recorders under TestType.Web.
        /// </summary>
        public IRecorderWindowManager CreateRecorderWindowManager(IUIProject host)
        {
            return new RecorderWindowManager(host);
        }

        /// <summary>
        /// The web recording surface's manager of a recorder host (the browser's recorder window).
        /// </summary>
        public object CreateRecordingSurfaceManager(RecordingSurfaceType type, IHtmlRecorderHost host, UserSettings userSettings)
        {
            return new WebRecordingSurfaceManager(type, host, userSettings);
        }

        /// <summary>
        /// The record view's controller shows a test's coded steps.
        /// </summary>
        public ICodeEditor CodeEditor { get { return _codeEditor; } }

        /// <summary>
        /// The older IDE's editor of a web test (012's editor control) shows the test in these WinForms tabs: steps,
        /// storyboard and data.
        /// </summary>
        public ITestViewerContainer CreateTestViewerContainer()
        {
            return new TestViewerContainer();
        }

        /// <summary>
        /// The developer tool bar of the older IDE's editor, bound to the editor and the test it edits.
        /// </summary>
        public IDevToolbar CreateDevToolbar(ITestEditorControl testEditorControl, IWebAiiTest webAiiTest)
        {
            IDevToolbar toolbar = new Toolbar();
            toolbar.Register(testEditorControl, webAiiTest);
            return toolbar;
        }

        /// <summary>
        /// A new web test named after its file; the project's tests provider gives it its id and project and writes it.
        /// </summary>
        public TestBase CreateTest(string testPath, string projectPath, TestType testType)
        {
            string relativePath = testPath.StartsWith(projectPath, StringComparison.OrdinalIgnoreCase)
                ? testPath.Substring(projectPath.Length).TrimStart('\\', '/') : testPath;
            Test test = new Test(Path.GetFileNameWithoutExtension(testPath), relativePath);
            test.TestType = testType;
            return test;
        }

        public void VerifyTest(TestBase test)
        {
        }

        public void StopGuide()
        {
        }
    }
}
