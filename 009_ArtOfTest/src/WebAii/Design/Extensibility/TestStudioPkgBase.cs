// TestStudioPkgBase is declared in no file of the first commit: what 091's WebPkg and 092's WpfPkg (both written from
// their callers) share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// What the IDE's web and WPF packages (Telerik.TestStudio.Web's WebPkg, Telerik.TestStudio.Wpf's WpfPkg) do alike:
    /// the record view's chrome that BuildRecordView makes, the commands and the host's project and test events handed
    /// to the record view's controller through the On* members, and new tests named after their files.
    /// </summary>
    internal abstract class TestStudioPkgBase : ITestStudioPkg
    {
        // The record view's chrome and controller (the package's BuildRecordView builds them).
        protected RadRibbonTab _recordRibbonTab;
        protected RadRibbonButton _helpButton;
        protected RadButton _recordNewButton;
        protected ICodeEditor _codeEditor;

        protected abstract void BuildRecordView(IRecordView recordView);
        protected abstract void OnCommand(ICommand command, object parameter);
        protected abstract void OnCanExecute(ICommand command, ref bool canExecute);
        protected abstract void OnProjectClosed(ProjectClosedEventArg e);
        protected abstract void OnTestSelected(TestEventArg e);
        protected abstract void OnTestClosed(TestEventArg e);
        protected abstract void OnTestDeleted(DeleteTestEventArg e);

        public BitmapSource SmallIcon { get { return null; } }

        public BitmapSource LargeIcon { get { return null; } }

        public abstract string Name { get; }

        public abstract string Description { get; }

        public abstract string PackageName { get; }

        public abstract int Order { get; }

        public abstract TestType TestType { get; }

        public abstract TechnologyType TechnologyType { get; }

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
        /// The help tab's button of the package's recording help (the record view adds it to the help tab).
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

        public abstract List<ICommand> Commands { get; }

        public virtual void HandleCommand(object sender, ExecutedRoutedEventArgs e)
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
        /// The package's commands act on the test of the record view, whatever test is passed.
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
        }

        public abstract void ExecuteTestInContext(params string[] args);

        public abstract void LaunchRecorder(params string[] args);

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

        public abstract IRecorderWindowManager CreateRecorderWindowManager(IUIProject host);

        public abstract object CreateRecordingSurfaceManager(RecordingSurfaceType type, IHtmlRecorderHost host, UserSettings userSettings);

        /// <summary>
        /// The record view's controller shows a test's coded steps.
        /// </summary>
        public ICodeEditor CodeEditor { get { return _codeEditor; } }

        /// <summary>
        /// A new test named after its file; the project's tests provider gives it its id and project and writes it.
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
