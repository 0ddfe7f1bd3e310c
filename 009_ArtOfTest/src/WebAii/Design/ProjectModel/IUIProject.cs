using System;
using System.Linq;
using System.CodeDom.Compiler;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Core;
using System.Windows;
using System.Security.Cryptography.X509Certificates;
using System.Security.AccessControl;
using System.Collections.Generic;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Serialization;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Microsoft.Win32;
using Autofac;
using Telerik.TestStudio.Interfaces;
using ArtOfTest.WebAii.Design.Execution.Interfaces;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// Interface used to interact with the designer for host specific
    /// purposes.
    /// </summary>
    /// <remarks>
    /// This interface is implemented by the type that hosts a TestStudioPackage instance.
    /// </remarks>
    public interface IHostInteraction
    {
        // test, step, project, etc context
        /// <summary>
        /// Gets the current context (must be set with SwitchUIContext)
        /// </summary>
        UIWindowsContext ActiveView { get; }

        /// <summary>
        /// Sets the status shown by the host
        /// </summary>
        /// <param name="status">The status text</param>
        /// <param name="showProgressBar">Whether to show the progress bar</param>
        void SetHostStatus(string status, bool showProgressBar);

        /// <summary>
        /// Logs a specific message
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="includeTimestamp">flag to add timestamp</param>
        void LogMessage(string message, bool includeTimestamp);

        /// <summary>
        /// This method should be called set the TestContext inside the user interface
        /// </summary>
        /// <param name="test">The test to set the context to</param>
        void SetTestContext(TestBase test);

        /// <summary>
        /// This method should be called to set the StepContext inside the user interface
        /// </summary>
        /// <param name="step">The step to set the context to</param>
        void SetStepContext(AutomationStep step);

        /// <summary>
        /// Starts the default new record flow.
        /// </summary>
        /// <devdoc>
        /// This is used by the hosting environment to launch the default new test record flow.
        /// This is ideally used with an event handler hooked up to the user interface of the hosting environment that requires the launch.
        /// </devdoc>
        void LaunchRecorder();

        /// <summary>
        /// The main window's handle (container window)
        /// </summary>
        IntPtr MainWindowHandle { get; }

        /// <summary>
        /// The main window container
        /// </summary>
        /// <remarks>
        /// Could be RadDocking's container in Visual Studio or Unity,
        /// or a window itself in ExpressionWeb or Dreaweaver
        /// </remarks>
        System.Windows.Window OwnerWindow { get; }

        /// <summary>
        /// Gets the view for the specified UI context
        /// </summary>
        /// <param name="context">The UI context to return a view for</param>
        ICommandHandler GetContextView(UIWindowsContext context);

        /// <summary>
        /// This method should be used externally to switch between the 
        /// UI windows context (project, test, code, etc.)
        /// </summary>
        /// <param name="context">The new UI Context</param>
        void SwitchUIContext(UIWindowsContext context);

        /// <summary>
        /// drillDown defaults to true, so the result is opened in detail unless asked otherwise.
        /// </summary>
        void SetResultContext(RunResult runResult, bool drillDown = true);

        /// <summary>
        /// Shows the background busy indicator
        /// </summary>
        /// <param name="strMessage">The message</param>
        void ShowModalBusyIndicator(bool bShow, string strMessage);

        /// <summary>
        /// Asks the host to refresh performance history data.
        /// </summary>
        void ReloadPerformanceHistory();
    }

    /// <summary>
    /// This is the interface that should be implemented by
    /// each host for the designer
    /// </summary>
    /// <devdoc>
    /// CanvasPackage makes use of this interface to interact with the host.
    /// This interface should be instantiated by the host and passed to CanvasPackage during AssignIDE.
    /// </devdoc>
    public interface IUIProject
    {
        /// <summary>
        /// Provides host interaction methods
        /// </summary>
        IHostInteraction UIInteraction { get; }

        /// <summary>
        /// Code Service for services like
        /// regeneration and language data.
        /// </summary>
        ICodeService CodeService { get; }

        #region - Internal -
        /// <summary>
        /// This method is called by the host when it needs CanvasPackage to attach to an existing IDE.
        /// </summary>
        /// <param name="hostInteraction">The host's IP monikor</param>
        void AssignHostInteraction(IHostInteraction hostInteraction);

        /// <summary>
        /// This method is called by the host when it needs CanvasPackage to attach to an existing CodeService.
        /// </summary>
        /// <param name="codeService">The code service object</param>
        void AssignCodeService(ICodeService codeService);

        /// <summary>
        /// Displays the UI/prompts for the user to select
        /// the new project's Programming language if not
        /// already wsas selected previously
        /// </summary>
        /// <param name="project">The Project we are asking to select the language</param>
        bool DisplayLanguageSelector(Project project);

        /// <summary>
        /// Shows the test's code file at the given step.
        /// </summary>
        void ShowTestCodeFile(Test test, ArtOfTest.Common.Design.Extensibility.IStepViewModel step);
        /// <summary>
        /// Adds a coded function for the step to the test's code file.
        /// </summary>
        void AddCodedFunction(Test test, AutomationStep step, string functionContent, bool positionCodedStep);

        /// <summary>
        /// Deletes the coded function of the step from the test's code file.
        /// </summary>
        void DeleteCodedFunction(Test test, AutomationStep step);
        void AddProjectReference(Project project, string assemblyFullName);
        void RemoveProjectReference(Project project, string assemblyFullName);
        /// <summary>
        /// parsingError is returned when the code file cannot be parsed.
        /// </summary>
        List<string> GetCodedFunctions(Test test, out string parsingError);
        /// <summary>
        /// Return the build output folder and file name for the given test path.
        /// </summary>
        string GetOutputFolder(string testPath);
        string GetOutputFileName(string testPath);
       
        /// <summary>
        /// Names of the tests in the given project.
        /// </summary>
        List<string> GetTestNames(Project proj);
        /// <summary>
        /// Overload without the progress-bar flag.
        /// </summary>
        void SetHostStatus(string text);
        void SetHostStatus(string text, bool showProgressBar);
        void LogMessage(string message, bool includeTimestamp);
        Project SelectedProject { get; }
        void AddFile(string location);
        /// <summary>
        /// Takes files as object; the accepted shapes are set by the implementation.
        /// </summary>
        bool PromptAndSaveFiles(object files);
		
		/// <summary>
		/// skipInDevelopment is passed to the build; returns the compiler results so errors can be
		/// shown.
		/// </summary>
		CompilerResults BuildProject(Project project, bool skipInDevelopment);

        #region - Event raisers -
        /// <summary>
        /// This event fires anytime a Test is set as the
        /// active test to show content in the active view
        /// </summary>
        event EventHandler<TestEventArg> TestSelected;

        /// <summary>
        /// This event fires anytime a Test is saved
        /// </summary>
        event EventHandler<TestEventArg> TestSaved;

        /// <summary>
        /// This event fires anytime a Test is closed
        /// </summary>
        event EventHandler<TestEventArg> TestClosed;

        /// <summary>
        /// This event fires anytime a Project new is created
        /// </summary>
        event EventHandler<ProjectEventArgs> ProjectCreated;
        /// <summary>
        /// This event fires anytime a Project is opened
        /// </summary>
        event EventHandler<ProjectEventArgs> ProjectOpened;
        /// <summary>
        /// This event fires anytime a Project is renamed
        /// </summary>
        event EventHandler<RenameEventArg> ProjectRenamed;
        /// <summary>
        /// This event fires before a Project
        /// is closed not before executing.
        /// </summary>
        event EventHandler<ProjectClosedEventArg> ProjectClosing;

        /// <summary>
        /// This event fires anytime a Project is closed
        /// </summary>
        event EventHandler<ProjectClosedEventArg> ProjectClosed;

        /// <summary>
        /// This event fires anytime a Project is set as the
        /// active project to show in the project explorer window
        /// </summary>
        event EventHandler<ProjectEventArgs> ProjectSelected;

        /// <summary>
        /// This event fires anytime the project is saved
        /// </summary>
        event EventHandler<ProjectEventArgs> ProjectSaved;
        #endregion
        #endregion

        #region - FROM CanvasPackage -
        /// <summary>
        /// This method should be called to prepare a test for execution.
        /// </summary>
        /// <param name="test">The test that is preparing to be executed. </param>
        bool PrepareToExecuteTest(Test test, bool doDisplayErrors = true);


        /// <summary>
        /// This should be used to retreive reference to a special folder, such as
        /// Data folder, TestLists folder, or RunResults folder. Can pass project
        /// as well to allow retreival of special folders beloning to project other
        /// than the selected project.
        /// </summary>
        /// <param name="project">
        /// Project to get special folder from. Can be null in which case the
        /// selected project will be used.
        /// </param>
        /// <param name="folder">The special folder to get.</param>
        /// <returns></returns>
        string GetSpecialFolder(
            Project project,
            ProjectModel.SpecialFolders folder);

        /// <summary>
        /// Tells the project model that the project at this path has unsaved changes.
        /// </summary>
        void OnProjectDirtied(string projectPath);

        /// <summary>
        /// sourceTest is passed in to build the new test at path from it.
        /// </summary>
        Test CreateTest(string path, Test sourceTest);
        #endregion

        #region MEMBER UIELEMENTS
        /// <summary>
        /// Explorer for elements of the current test, set by the host.
        /// </summary>
        IElementsExplorer ElementsExplorer { get; set; }
        #endregion

        #region --  IoC, Dependency Injection  --
        /// <summary>
        /// Provides an IComponentContext for the given scope
        /// </summary>
        ILifetimeScope ScopedContainer { get; }
        /// <summary>
        /// Returns the Autofac scope belonging to one project by its path.
        /// </summary>
        ILifetimeScope GetProjectScope(string projectPath);
        /// <summary>
        /// Service used to raise errors, prompts and notifications to the host.
        /// </summary>
        ArtOfTest.WebAii.Design.ProjectModel.Providers.IUserInteractionService InteractionService { get; }
        #endregion

        /// <summary>
        /// Pushes a coded step's content to the code file.
        /// </summary>
        void UpdateCodedStepContent(AutomationStep automationStep);
    }

    /// <summary>
    /// Test view exposing data-driven state and its code-behind.
    /// </summary>
    internal interface IWebAiiTest
    {
        /// <summary>
        /// Whether the test binds to the data source named by DataSource.
        /// </summary>
        bool IsDataDriven { get; }
        Test TestCase { get; }
        string DataSource { get; }

        /// <summary>
        /// Creates the code-behind that TestCode then exposes.
        /// </summary>
        void CreateCodeBehind();
        ArtOfTest.WebAii.Design.CodeGeneration.TestCodeBase TestCode { get; }
    }

    /// <summary>
    /// This enum is used to specify different special
    /// folders that can be retrieved through the IPackage
    /// interface.
    /// </summary>
    public enum SpecialFolders
    {
        /// <summary>
        /// Refers to the data sources folder currently
        /// used to store data files (Data)
        /// </summary>
        Data = 0,

        /// <summary>
        /// Refers to the TestLists folder used to store all
        /// TestList Files (TestLists)
        /// </summary>
        TestLists = 1,

        /// <summary>
        /// Refers to the database and/or folder of html/xml files
        /// used to store recent test run results.
        /// </summary>
        /// <remarks>
        /// The innder database needs to have
        /// no references by any applications/processes when
        /// querying this folder since it will return the
        /// path to the actual database file.
        /// </remarks>
        RunResults = 2

    }
}
