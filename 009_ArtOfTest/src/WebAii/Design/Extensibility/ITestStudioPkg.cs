using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using System.IO;
using Telerik.TestStudio.Interfaces;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;

namespace ArtOfTest.WebAii.Design.Extensibility
{
    /// <summary>
    /// Contract for a test-type package plugged into the designer: icons, recording, commands,
    /// execution and creation of tests of its TestType and TechnologyType.
    /// </summary>
    internal interface ITestStudioPkg
    {
        /// <summary>
        /// Small and large icons for the package in the UI.
        /// </summary>
        BitmapSource SmallIcon { get; }
        BitmapSource LargeIcon { get; }
        string Name { get; }
        string Description { get; }
        /// <summary>
        /// Independant of name
        /// </summary>
        /// <remarks>Example Web or Windows</remarks>
        string PackageName { get; }

        /// <summary>
        /// Order of extension determins position of the tests in the testline1
        /// </summary>
        int Order { get; }

        /// <summary>
        /// Kind of test this package creates.
        /// </summary>
        TestType TestType { get; }

        /// <summary>
        /// Technology the package automates.
        /// </summary>
        TechnologyType TechnologyType { get; }

        /// <summary>
        /// Determines, if the test extension supports the current sku of the IDE
        /// </summary>
        /// <param name="sku">The sku of the IDE</param>
        /// <returns>True if the test extension supports the IDE</returns>
        bool SupportsSKU(DesignSKU sku);

        #region - Recording -
        /// <summary>
        /// When false, the recording members below have no use for this package.
        /// </summary>
        bool SupportsRecord { get; }
        string RecorderEmbeddedWindowTitle { get; }
        RadRibbonTab RecordRibbonBar { get; }
        RadButton RecordNewButton { get; }
        RadRibbonButton HelpButton { get; }

        void RegisterRecordView(IRecordView recordView);
        /// <summary>
        /// Whether RegisterRecordView has already been called.
        /// </summary>
        bool IsRegistered { get; }
        /// <summary>
        /// Whether a record-a-test command is currently running.
        /// </summary>
        bool InRecordATestCommand { get; }
        /// <summary>
        /// Called when the UI leaves the record view registered earlier.
        /// </summary>
        void LeavingRecordView();
        #endregion

        #region - Commands -
        /// <summary>
        /// Commands this package contributes to the UI.
        /// </summary>
        List<ICommand> Commands { get; }

		/// <summary>
		/// Matches routed-command handler signatures so it can be wired to command bindings.
		/// </summary>
		void HandleCommand(object sender, ExecutedRoutedEventArgs e);

		/// <summary>
		/// Sets e.CanExecute for this package's commands.
		/// </summary>
		void CanExecute(object sender, CanExecuteRoutedEventArgs e);
        #endregion

        #region - Commands for individual tests -
        /// <summary>
        /// Executes the PackageCommand when HandleCommand is fired from the UI.
        /// </summary>
        /// <param name="test">The test that the command is being executed against.</param>
        /// <param name="e">The event arguments passed through to the command.</param>
        void HandleCommandByTest(TestBase test, ExecutedRoutedEventArgs e);

		/// <summary>
		/// Determines if the specified package command can execute based on the currently selected test.
		/// </summary>
		/// <param name="test">The test to evaluate the command against.</param>
		/// <param name="e">The event arguments passed by the user interface.</param>
		void CanExecuteByTest(TestBase test, CanExecuteRoutedEventArgs e);
        #endregion

        #region - Initialization and Switch Context -
        /// <summary>
        /// Called when the UI switches tests into or out of the project context.
        /// </summary>
        void SwitchingTestsToProjectContext(bool switchToProject);
        /// <summary>
        /// Gives the package the IDE's SKU at initialization.
        /// </summary>
        void Initialize(DesignSKU sku);
        #endregion

        #region - Execution -
        /// <summary>
        /// This method is called anytime a test is executed. The arguments depend on the extension implementing this method.
        /// </summary>
        /// <param name="args">List of string that contain some arguments to pass to the test when it's being executed.</param>
		void ExecuteTestInContext(params string[] args);
        #endregion

        /// <summary>
        /// Starts the recorder; the meaning of args is up to the package, like
        /// ExecuteTestInContext.
        /// </summary>
        void LaunchRecorder(params string[] args);

        #region - Event handling -
        /// <summary>
        /// Notifications forwarded from the host so the package can react to project and test
        /// changes.
        /// </summary>
        void ProjectClosed(ProjectClosedEventArg e);
        void TestSelected(TestEventArg e);
        void TestClosed(TestEventArg e);
        void TestDeleted(DeleteTestEventArg e);
        #endregion

        #region Window Manager Controls
        /// <summary>
        /// Creates the window manager for recording, bound to the given host project.
        /// </summary>
        IRecorderWindowManager CreateRecorderWindowManager(IUIProject host);
        /// <summary>
        /// Returns object, so callers cast to the manager type fitting the surface type.
        /// </summary>
        object CreateRecordingSurfaceManager(RecordingSurfaceType type, ArtOfTest.WebAii.Design.UI.RecordingSurface.IHtmlRecorderHost host, UserSettings userSettings);
        /// <summary>
        /// The package's editor of coded steps, which the code service shows a test's code in.
        /// </summary>
        ArtOfTest.WebAii.Design.CodeGeneration.ICodeEditor CodeEditor { get; }
        #endregion

        #region Test Creation
        /// <summary>
        /// Creates a new test of the specified type and persists it to disk.
        /// </summary>
        /// <param name="testPath">Path (with test file name) of the new test</param>
        /// <param name="projectPath">Path of the project the test will be added to</param>
        /// <returns>The new test object</returns>
        TestBase CreateTest(string testPath, string projectPath, TestType testType);

        /// <summary>
        /// Verifies the Test is correct in respect to its references.
        /// </summary>
        /// <param name="test">Test that should be verified</param>
        void VerifyTest(TestBase test);

        /// <summary>
        /// Stops any guide the package is running.
        /// </summary>
        void StopGuide();
        #endregion
    }
}
