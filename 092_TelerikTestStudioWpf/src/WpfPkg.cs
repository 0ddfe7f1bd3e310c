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

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// The IDE's package for WPF tests. The host (and the WPF remote recorder) loads it from
    /// Packages\Telerik.TestStudio.Wpf.dll (the first type that implements ITestStudioPkg, made by its parameterless
    /// constructor) and keeps it under TestType.Wpf; the record view gets its ribbon tab, and a recorder connected to a
    /// WPF application gets the WPF recording surface's manager.
    /// </summary>
    internal partial class WpfPkg : ITestStudioPkg
    {
        // The record view's chrome (WpfPkg.RecordView.cs builds it in BuildRecordView).
        private RadRibbonTab _recordRibbonTab;
        private RadRibbonButton _helpButton;
        private RadButton _recordNewButton;
        private ICodeEditor _codeEditor;
        private DesignSKU _sku;

        partial void BuildRecordView(IRecordView recordView);
        partial void OnProjectClosed(ProjectClosedEventArg e);
        partial void OnTestSelected(TestEventArg e);
        partial void CreateSurfaceManager(RecordingSurfaceType type, IHtmlRecorderHost host, UserSettings userSettings, ref object manager);

        public BitmapSource SmallIcon { get { return null; } }

        public BitmapSource LargeIcon { get { return null; } }

        public string Name { get { return "WPF Test"; } }

        public string Description { get { return "Records and runs a test against a WPF desktop application."; } }

        public string PackageName { get { return "Wpf"; } }

        /// <summary>
        /// The WPF package comes after the web package among the test types.
        /// </summary>
        public int Order { get { return 1; } }

        public TestType TestType { get { return TestType.Wpf; } }

        public TechnologyType TechnologyType { get { return TechnologyType.Wpf; } }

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
        /// The help tab's button of the WPF recording's help (the record view adds it to the help tab).
        /// </summary>
        public RadRibbonButton HelpButton { get { return _helpButton; } }

        public RadButton RecordNewButton { get { return _recordNewButton; } }

        /// <summary>
        /// Builds the package's chrome on the record view: the ribbon tab (which is also the test explorer's container of
        /// the view).
        /// </summary>
        public void RegisterRecordView(IRecordView recordView)
        {
            BuildRecordView(recordView);
            IsRegistered = true;
        }

        public bool IsRegistered { get; private set; }

        /// <summary>
        /// The WPF package has no "Record new" command: it is never in one.
        /// </summary>
        public bool InRecordATestCommand { get; set; }

        public void LeavingRecordView()
        {
        }

        /// <summary>
        /// The WPF recording's ribbon commands (Commands), each made once.
        /// </summary>
        public List<ICommand> Commands
        {
            get
            {
                return Enum.GetValues(typeof(Wpf.Commands.CommandId)).Cast<Wpf.Commands.CommandId>()
                    .Select(id => (ICommand)Wpf.Commands.EnsureCommand(id)).ToList();
            }
        }

        /// <summary>
        /// The WPF package handles none of the commands (no controller of its own acts on them): none can execute.
        /// </summary>
        public void HandleCommand(object sender, ExecutedRoutedEventArgs e)
        {
        }

        public void CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
        }

        /// <summary>
        /// As HandleCommand and CanExecute, whatever test is passed.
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
        /// The WPF package has no controller that runs a test or starts a recorder on the host's request.
        /// </summary>
        public void ExecuteTestInContext(params string[] args)
        {
        }

        public void LaunchRecorder(params string[] args)
        {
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
        }

        public void TestDeleted(DeleteTestEventArg e)
        {
        }

        /// <summary>
        /// The host's WPF recorder (the applications it launches or connects to), kept by the orchestrator under
        /// TestType.Wpf.
        /// </summary>
        public IRecorderWindowManager CreateRecorderWindowManager(IUIProject host)
        {
            IRecorderWindowManager manager;
            Orchestrator.Current.Recorders.TryGetValue(TestType.Wpf, out manager);
            return manager;
        }

        /// <summary>
        /// The WPF recording surface's manager of a recorder host (the recorder connected to a WPF application).
        /// </summary>
        public object CreateRecordingSurfaceManager(RecordingSurfaceType type, IHtmlRecorderHost host, UserSettings userSettings)
        {
            object manager = null;
            CreateSurfaceManager(type, host, userSettings, ref manager);
            return manager;
        }

        /// <summary>
        /// The editor of a test's coded steps (set by the record view's side).
        /// </summary>
        public ICodeEditor CodeEditor { get { return _codeEditor; } }

        /// <summary>
        /// A new WPF test named after its file; the project's tests provider gives it its id and project and writes it.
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
