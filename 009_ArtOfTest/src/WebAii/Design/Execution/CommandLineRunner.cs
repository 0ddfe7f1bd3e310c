/*
 * Runs a single test file or an .aiilist test list from the command line through ExecutionEngine,
 * gathers the outcome into a RunResult, saves it and returns a numeric exit code. Both paths first
 * resolve settings from a parameter file, defaults or the list's own settings. They then prepare
 * the project and its binary folder, compile when the test provider asks for it, and hand one
 * ExecuteTestCommand per test to the engine. The runResult field is the shared state: each run
 * creates it, execution results, event handlers and fake failure results are added to it, and the
 * Complete methods save, publish and then null it. With multi-browser execution the whole run
 * repeats once per configured browser and the exit codes are merged. Because runResult, resultName
 * and the event handlers live in fields, calls on one instance must not overlap.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Diagnostics;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.BugTracking;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using System.Text;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Command-line front end that turns a test path or list path into an exit code; set the
    /// properties (settings, parameter file, output folder, result name, export formats) before
    /// calling ExecuteTest or ExecuteTestList.
    /// </summary>
    public class CommandLineRunner
    {
        /// <summary>
        /// Nullable so the setter can tell "never set" from "set to false"; an unset value reads as
        /// false.
        /// </summary>
        private bool? persistResultForEachStep;
        /// <summary>
        /// When non-empty, results are saved here instead of the project folder, and the saved file
        /// names get the time appended.
        /// </summary>
        private string outFolder;
        /// <summary>
        /// Overrides the saved result file name; multi-browser single-test runs rewrite it for each
        /// browser.
        /// </summary>
        private string resultName;
        /// <summary>
        /// Project root; when empty, the project is taken from the test file's folder or from the
        /// list file's location.
        /// </summary>
        private string rootFolder;
        /// <summary>
        /// The result being assembled by the current run: created at the start of a test or list
        /// run, filled by the engine, the event handlers and the fake-result helpers, and set back
        /// to null by the Complete methods.
        /// </summary>
        private RunResult runResult;
        // The handlers a list run puts on the execution events; they come off when the run ends.
        private Action<TestResult> testResultCreated;
        private Action<AutomationStepResult> stepCompleted;
        /// <summary>
        /// Created lazily by TfsPublish, so callers can fill it in before a run.
        /// </summary>
        private TfsPublishArgs tfsPublishArgs;
        /// <summary>
        /// Settings handed to every ExecuteTestCommand; the run methods fill it from the parameter
        /// file, a new Settings or the list's settings when needed.
        /// </summary>
        private Settings currentSettings;
        /// <summary>
        /// Path of the parameter file read by LoadSettingsFromFile; it may be empty.
        /// </summary>
        private string paramFilePath;

        /// <summary>
        /// Flat copy of a cached test's metadata, with its path made relative to the project,
        /// passed to a dynamic list's Filter.Match.
        /// </summary>
        public class LTest
        {
            public LTest(string name, string owner, string path, int priority, string cp1, string cp2, string cp3)
            {
                Name = name;
                Owner = owner;
                Path = path;
                Priority = priority;
                CustomProperty1 = cp1;
                CustomProperty2 = cp2;
                CustomProperty3 = cp3;
            }

            public string Name { get; set; }
            public string Owner { get; set; }
            public string Path { get; set; }
            public int Priority { get; set; }
            public string CustomProperty1 { get; set; }
            public string CustomProperty2 { get; set; }
            public string CustomProperty3 { get; set; }
        }

        /// <summary>
        /// When set to an existing directory, profiling runs write their profiler results there
        /// instead of the test's own directory; see CheckOverrideProfilerResultsDirectory.
        /// </summary>
        public String PerformanceTestListResultFolder { get; set; }

        public string ParamFilePath
        {
            get { return paramFilePath; }
            set { paramFilePath = value; }
        }

        public Settings CurrentSettings
        {
            get { return currentSettings; }
            set { currentSettings = value; }
        }

        /// <summary>
        /// Controls whether the engine fires execution events during list runs. When on, each
        /// completed step saves the partial result, and test results reach runResult through the
        /// TestResultCreated handler instead of being added by ExecuteTestFromList. It can be
        /// assigned only once per runner; a second assignment throws even with the same value.
        /// </summary>
        public bool PersistResultForEachStep
        {
            get
            {
                if (!persistResultForEachStep.HasValue)
                    return false;

                return persistResultForEachStep.Value;
            }

            set
            {
                if (persistResultForEachStep.HasValue)
                {
                    throw new InvalidOperationException("The 'PersistResultForEachStep' can be set only once!");
                }

                persistResultForEachStep = value;
            }
        }

        /// <summary>
        /// Returns the same instance every time, creating it on first access; PublishRunResult
        /// reads IsScheduled and IsValid from it.
        /// </summary>
        public TfsPublishArgs TfsPublish
        {
            get
            {
                if (tfsPublishArgs == null)
                {
                    tfsPublishArgs = new TfsPublishArgs();
                }
                return tfsPublishArgs;
            }
        }


        public string RootFolder
        {
            get { return rootFolder; }
            set { rootFolder = value; }
        }


        public string ResultName
        {
            get { return resultName; }
            set { resultName = value; }
        }

        /// <summary>
        /// Formats passed to SaveToResultFile; the list starts with Json only, and callers can add
        /// entries though they cannot replace the list itself.
        /// </summary>
        public List<FileFormat> ResultExportFileFormats { get; private set; }

        public string OutFolder
        {
            get { return outFolder; }
            set { outFolder = value; }
        }

        /// <summary>
        /// Loads translator groups and indexes plugin types before anything else, so that tests and
        /// their steps can be loaded later; the other constructor chains here.
        /// </summary>
        public CommandLineRunner()
        {
            ArtOfTest.Common.Design.Loader.LoadTranslatorGroups(true);

            ArtOfTest.Common.Design.Loader.IndexLoadedPluginTypes();

            // by default the results are exported as pure json
			ResultExportFileFormats = new List<FileFormat>();
            ResultExportFileFormats.Add(FileFormat.Json);
        }

        /// <summary>
        /// Overload that sets the output folder, result name and root folder after the default
        /// setup.
        /// </summary>
        public CommandLineRunner(string outFolder, string resultName, string rootFolder)
            : this()
        {
            this.outFolder = outFolder;
            this.resultName = resultName;
            this.rootFolder = rootFolder;
        }

        /// <summary>
        /// Runs one test file and returns an ExitCode value as an int. Load failures return
        /// LoadTest's code, and manual tests are refused. With multi-browser execution the test
        /// runs once per browser, and CalculateReturnCode merges the codes.
        /// </summary>
        public int ExecuteTest(string testFullPath)
        {
            int errorCode;
            Test test = LoadTest(testFullPath, out errorCode);
            if (test == null)
                return errorCode;


            if (test.IsManual)
            {
                LogError("ExecuteTest", String.Format("Unable to execute test: '{0}'! " +
                                                    "The test is manual, please use Telerik.TestStudio.ManualRunner.exe instead.", testFullPath));
                return (int)ExitCode.RunTimeError;
            }

            // A parameter file is read only when no settings were assigned beforehand; if that
            // also fails, a default Settings is used, so CurrentSettings is not null past this
            // point.
            if (CurrentSettings == null && !LoadSettingsFromFile())
            {
                CurrentSettings = new Settings();
            }

            List<int> returnCodes = new List<int>();

            if (!CurrentSettings.Web.UseMultiBrowserExecution)
            {
                returnCodes.Add(SendTestToExecutionEngine(testFullPath, test));
            }
            else
            {
                #region MultiBrowser Execution

                // Example: result name "Nightly" with browsers A and B gives result names
                // "Nightly(A)" and "Nightly(B)". The field keeps the last browser's name after the
                // loop.
                string initialResultName = resultName;
                foreach (BrowserExecutionType b in CurrentSettings.Web.ExecutingBrowsers)
                {
                    // The engine's static default browser is reset before each pass, so each pass
                    // starts from NotSet rather than from whatever the previous pass left in that
                    // static property.
                    ExecutionEngine.DefaultBrowserType = BrowserType.NotSet;
                    CurrentSettings.Web.Browser = b;
                    resultName = string.Format("{0}({1})", initialResultName, CurrentSettings.Web.Browser);
                    returnCodes.Add(SendTestToExecutionEngine(testFullPath, test));
                }

                #endregion
            }
            // With recycling on, the engine's application loader is shut down once, after all
            // browser passes, not between them.
            if (CurrentSettings.Web != null && CurrentSettings.Web.RecycleBrowser)
            {
                ShutDownExecutionEngine();
            }

            return CalculateReturnCode(returnCodes);
        }

        /// <summary>
        /// Prepares the project and runs one test through ExecutionEngine, then saves and publishes
        /// runResult through CompleteRunResultForTest. Setup failures return CompileError,
        /// ExcludedFiles or RunTimeError; otherwise the code comes from CompleteRunResult. An
        /// engine exception still leads to a saved result that holds one failed fake test.
        /// </summary>
        private int SendTestToExecutionEngine(string testFullPath, Test test)
        {
            string name = test.Name;
            if (CurrentSettings.Web.UseMultiBrowserExecution)
                name = string.Format("{0}({1})", test.Name, CurrentSettings.Web.Browser);
            
            // A fresh RunResult for each call; the compile-failure and exception paths below add
            // their fake results to this same object.
            runResult = new RunResult(name);

            TestResult result = null;
            ExecutionReturnValues values;
            Project project;
            string resultsFolder;
            string projectRootPath;
            string binaryFolder;
            DesignTimeExecutionParams execParams = new DesignTimeExecutionParams();

            // Resolve the binary folder to execute the tests in
            if (String.IsNullOrEmpty(rootFolder))
            {
                // test path is the output folder by default
                projectRootPath = Path.GetDirectoryName(testFullPath);
                // An explicit output folder wins over the project folder; for a test at P\T.tstest
                // with no outFolder, the results go to P.
                resultsFolder = String.IsNullOrEmpty(outFolder) ? projectRootPath : outFolder;

                project = new Project(projectRootPath);
                // Without a root folder, the test's own directory must hold the project settings
                // file; otherwise the run stops before anything compiles or executes.
                if (!File.Exists(Path.Combine(projectRootPath, UserSettings.SETTINGS_FILENAME)))
                {
                    LogError("Load project",
                                    String.Format("The settings file is missing in the '{0}'! Please set the root path.", projectRootPath));
                    return (int)ExitCode.RunTimeError;
                }

                project.LoadSettings();
                // In this mode the binaries are taken from the bin subfolder of the test's
                // directory; with a root folder, CommandLineHelper picks the folder instead.
                binaryFolder = Path.Combine(projectRootPath, "bin");
            }
            else
            {
                // the root folder is the binary folder
                projectRootPath = rootFolder;
                resultsFolder = String.IsNullOrEmpty(outFolder) ? rootFolder : outFolder;

                project = new Project(rootFolder);
                project.LoadSettings();
                binaryFolder = CommandLineHelper.GetBinaryFolder(project, rootFolder);
            }

            // The language string is the name of the ProjectLanguage value from the project's user
            // settings.
            project.VsProjectLanguage = project.UserSettings.ProjectLanguage.ToString();

            // The solution path defaults to the parent of the project root, and the project name
            // is the root's folder name; for example, root C:\S\P gives solution path C:\S and
            // name P.
            string solutionFolder = Path.GetDirectoryName(projectRootPath);
            if (string.IsNullOrEmpty(project.SolutionPath)) project.SolutionPath = solutionFolder;

            project.ProjectRelativePath = projectRootPath;
            project.Name = Path.GetFileName(projectRootPath);

            // Exclusion is checked against test.Path as listed in the project's user settings; an
            // excluded test returns before compiling or running.
            if (project.UserSettings.ExcludedFiles.Contains(test.Path))
            {
                LogError("ExecuteTest", String.Format("The test '{0}' was excluded from the project!", test.Path));
                return (int)ExitCode.ExcludedFiles;
            }


            // Profiling loads the test's profiler configuration and copies its sample-data flag
            // into the web settings before the command is built.
            if (CurrentSettings.Web != null && CurrentSettings.Web.IsProfilingExecution)
            {
                execParams.ProfilerConfiguration = test.LoadProfilerConfiguration();
                CurrentSettings.Web.CollectServerProfilingSampleData = execParams.ProfilerConfiguration.Metadata._bCollectProfilerSampleData;
                CheckOverrideProfilerResultsDirectory(test);
            }

            // if the test is coded gui and the default application path is not set in the file
            // it should be set using the custom settings that are loaded
            if (test.UseDefaultWpfAppPath && CurrentSettings.Wpf != null &&
                string.IsNullOrWhiteSpace(CurrentSettings.Wpf.DefaultApplicationPath))
            {
                CurrentSettings.Wpf.DefaultApplicationPath = project.UserSettings.DefaultWPFApplication;
            }

            test.Project = project;

            // provider creation
            LightTestsProvider provider = CommandLineHelper.CreateTestProvider(projectRootPath, project, binaryFolder);

            // Compiles only when the provider reports it is needed. A failed compile records a
            // fake failed test in runResult, saves and publishes it, and returns CompileError
            // whatever code the save produced.
            if (CommandLineHelper.NeedsToCompile(provider))
            {
                if (!Compile(test.Name, project, skipInDevelopment: false))
                {
                    CompleteRunResultForTest(resultsFolder, project);
                    return (int)ExitCode.CompileError;
                }
            }

            // The provider is not used past this point, so it is cleared before the test runs.
            provider.Clear();

            // When bugs are auto-submitted, the engine gets a bug configuration built from the
            // project's user settings.
            if (project.UserSettings.BugAutoSubmit)
            {
                BugConfigurationSet bcs = new BugConfigurationSet(project.UserSettings);
                execParams.BugConfiguration = bcs; 
            }

            // Both Guid arguments are Guid.Empty and the debugger options are defaults;
            // ExecuteTestFromList builds its command with the same argument shape.
            ExecuteTestCommand command = new ExecuteTestCommand(
                                                test, 
                                                CurrentSettings,
                                                execParams,
                                                binaryFolder,
                                                projectRootPath,
                                                ExecutionType.ManualExecution,
                                                Guid.Empty,
                                                Guid.Empty,
                                                IntPtr.Zero, // AUT Id is required only for running tests from Web Designer
                                                new DebuggerOptions(),
                                                wasHtmlFile: false,
                                                vsOptions: null);

            try
            {
                values = ExecutionEngine.ExecuteTest(command);
            }
            catch (Exception ex)
            {
                // The message and stack trace go to the log and into the fake result, so the saved
                // result shows the failure even though no TestResult came back from the engine.
                var message = ex.Message + Environment.NewLine + ex.StackTrace;
                LogError("ExecuteTest", message);
                GenerateFakeRunResult(
                    "ExecutionError",
                    message,
                    name + " execution error!",
                    test.Path + " execution error! Check the log for details.");
                return CompleteRunResultForTest(resultsFolder, project);
            }
            
            result = values.TestResult;
            // Multi-browser runs rename the engine's result so that it carries the same browser
            // suffix as the run name.
            if (CurrentSettings.Web.UseMultiBrowserExecution)
                result.TestName = name;

            runResult.TestResults.Add(result);
            
            return CompleteRunResultForTest(resultsFolder, project);
        }

        /// <summary>
        /// Runs an .aiilist file and returns an ExitCode value as an int; in multi-browser mode the
        /// list runs once per browser, and the codes are merged.
        /// </summary>
        public int ExecuteTestList(string aiiListPath)
        {
            //if the specified file is not correct list path or such a file does not exist => report a critical error
            if (!File.Exists(aiiListPath) || ".aiilist" != Path.GetExtension(aiiListPath))
            {
                // The extension comparison is exact and case-sensitive, so a file named x.AIILIST
                // is rejected just like a missing file.
                LogError("ExecuteTestList", String.Format("Incorrect test list path: '{0}'!", aiiListPath));
                return (int)ExitCode.ListMissing;
            }

            TestList currentList = TestList.LoadFromFile(aiiListPath);

            //Manual tests aren't executable at all => report a critical error
            if (currentList.ListType == TestListType.Manual)
            {
                LogError("ExecuteTestList", String.Format("Unable to execute manual test list: '{0}'! " +
                        "Please use the Telerik.TestStudio.ManualRunner.exe instead.", aiiListPath));
                return (int)ExitCode.RunTimeError;
            }

            // Unlike ExecuteTest, the parameter file is read even when CurrentSettings was already
            // assigned; if that fails, the list's saved settings replace CurrentSettings.
            if (!LoadSettingsFromFile())
            {
                CurrentSettings = currentList.Settings;
            }

            // rootFolder overrides the project root that TestList derives from the list file's
            // location.
            string projectPath = String.IsNullOrEmpty(rootFolder) ? TestList.GetProjectRootPath(aiiListPath) : rootFolder;
            if (!CurrentSettings.Web.UseMultiBrowserExecution)
            {
                return ExecuteListInternal(currentList, projectPath);
            }
            List<int> returnCodes = new List<int>();
            foreach (BrowserExecutionType browser in CurrentSettings.Web.ExecutingBrowsers)
            {
                // Same reset as in ExecuteTest; here resultName is left unchanged, and the browser
                // suffix is added to the list's run name inside ExecuteListInternal.
                ExecutionEngine.DefaultBrowserType = BrowserType.NotSet;
                CurrentSettings.Web.Browser = browser;
                returnCodes.Add(ExecuteListInternal(currentList, projectPath));
            }
            return CalculateReturnCode(returnCodes);
        }

        /// <summary>
        /// Merges the per-browser codes: any HasFails wins, otherwise the first code is returned,
        /// and an empty list counts as HasFails. Example: [AllPassed, CompileError] returns
        /// AllPassed, while [CompileError, HasFails] returns HasFails.
        /// </summary>
        private static int CalculateReturnCode(List<int> returnCodes)
        {
            if (returnCodes.Contains((int)ExitCode.HasFails))
                return (int)ExitCode.HasFails;

            if (returnCodes.Count > 0)
                return returnCodes[0];

            return (int)ExitCode.HasFails;
        }

        /// <summary>
        /// Names, saves and publishes the current runResult. runResult is set to null in finally,
        /// even if saving throws, so the next run starts fresh.
        /// </summary>
        private int CompleteRunResultForTest(string outputPath, Project project)
        {
            if (!String.IsNullOrEmpty(resultName))
                runResult.FileName = resultName;

            try
            {
                int exitCode = CompleteRunResult(outputPath);
                PublishRunResult(outputPath, project);
                return exitCode;
            }
            finally
            {
                runResult = null;
            }
        }

        /// <summary>
        /// Runs one pass over a list against the project at projectPath and returns the code from
        /// CompleteRunResultForTestList, or an early code when the project is missing, can't be
        /// prepared or compiled, or a test can't be loaded. Tests run in order. Once a test stops
        /// the list, the rest get fake results built from their steps without running, and failed
        /// tests are rerun at the end when the list asks for it.
        /// </summary>
        private int ExecuteListInternal(TestList list, string projectPath)
        {   
            // storing the failing test list state
            bool isTestListFailing = false;

            // when executing a test list the web execution context should be shared and the execution should navigate between test navigations
            CurrentSettings.XMultiMgr = true;

            // this is used for correct binary evaluation and other artifacts that needs to be matched between
            // the studio and the ExecutionEngine. the project is prepared the same way it is prepared from the studio
            Project project = null;
            // A missing settings file returns ExcludedFiles, the same code
            // SendTestToExecutionEngine uses for an excluded test.
            if (!File.Exists(Path.Combine(projectPath, UserSettings.SETTINGS_FILENAME)))
            {
                LogError("ExecuteListInternal", "Unable to load the project the " +
                        "test execution depends on! Please make sure the root path argument is correct or " +
                        "pass the path as argument if missing.");

                return (int)ExitCode.ExcludedFiles;
            }

            try
            {
                project = CommandLineHelper.PrepareProject(projectPath);
            }
            catch (Exception ex)
            {
                LogError("ExecuteListInternal",
                    "Error preparing project for command line run: " + ex.Message);

                return (int)ExitCode.RunTimeError;
            }

            string listName = list.TestListName;
            if (CurrentSettings.Web.UseMultiBrowserExecution)
            {
                listName = string.Format("{0}({1})", list.TestListName, CurrentSettings.Web.Browser);
            }
            // Created only after the project is ready, so the early returns above leave runResult
            // untouched.
            runResult = new RunResult(listName);

            // The list Id links the run to its list.
            runResult.TestListId = list.Id;

            // Extensions are notified before the handlers are wired and before compilation, so
            // they also see lists that then fail to compile.
            ExtensionsManager.Current.OnBeforeTestListStarted(list);

            // The machine info is set up front; CompleteRunResult fills it only when it is still
            // missing.
            runResult.Machine = MachineInfoResolver.MachineInstance;

            // suppress events firing when PersistResultForEachStep is false,
            // so the presistance mechanism will not save the results for each step
            ExecutionEventsManager.FireEvents = PersistResultForEachStep;

            // A run that ended early (a test that could not be loaded) left its handlers on.
            ExecutionEventsManager.TestResultCreated -= testResultCreated;
            ExecutionEventsManager.StepCompleted -= stepCompleted;
            // Each created test result joins runResult through this handler, which is why
            // ExecuteTestFromList does not add results itself when per-step persistence is on.
            testResultCreated = tR => runResult.TestResults.Add(tR);
            // After every step, the partial runResult gets its name, an end time and a summary,
            // and is written to the results folder with the same time-appending rule as the final
            // save, so an interrupted run still leaves a file.
            stepCompleted = sR =>
            {
                if (!String.IsNullOrEmpty(resultName))
                    runResult.FileName = resultName;

                string resultsFolder = ResolveProjectOutputFolder(project, projectPath);
                bool appendTime = !String.IsNullOrEmpty(outFolder);
                runResult.EndTime = DateTime.Now.ToUniversalTime();
                runResult.GenerateResultSummary();
                runResult.SaveToResultFile(resultsFolder, appendTime, true, true, ResultExportFileFormats);
            };
            ExecutionEventsManager.TestResultCreated += testResultCreated;
            ExecutionEventsManager.StepCompleted += stepCompleted;

            // The binary folder comes from CommandLineHelper whether projectPath came from
            // rootFolder or from the list file.
            string binaryFolder = CommandLineHelper.GetBinaryFolder(project, projectPath);

            LightTestsProvider provider = CommandLineHelper.CreateTestProvider(projectPath, project, binaryFolder);
            if (CommandLineHelper.NeedsToCompile(provider))
            {
                // Lists compile with skipInDevelopment true, whereas single tests pass false; on
                // failure, the fake compile result is saved through the list completion path.
                if (!Compile(listName, project, skipInDevelopment: true))
                {
                    CompleteRunResultForTestList(project, projectPath, list);
                    return (int)ExitCode.CompileError;
                }
            }

            List<Test> failedTests = new List<Test>();

            // Runs with dynamic list created with filter condition (ignoring manual tests)
            if (list.IsDynamic)
            {
                // Dynamic lists take every cached test that is not manual and is a Web or WPF
                // test, then narrow them by the list's filter unless the filter accepts all.
                List<LightTest> tests = provider.CachedTests.ToList()
                    .Where(x => !x.IsManual && (x.TestType == TestType.Web || x.TestType == TestType.Wpf)).ToList();

                if (!list.Filter.AcceptAll)
                    tests = tests.Where(x =>
                    {
                        // Example: projectPath C:\P and test path C:\P\Sub\A.tstest give
                        // "\Sub\A.tstest", which is trimmed to "Sub\A.tstest" for matching.
                        var xPath = x.Path.Replace(projectPath, "");
                        var test = new LTest(x.Name, x.Owner, xPath.TrimStart(new[] { '\\' }), x.Priority, x.CustomProperty1,
                            x.CustomProperty2, x.CustomProperty3);
                        return list.Filter.Match(test);
                    }).ToList();        

                foreach (LightTest lightTest in tests)
                {
                    int errorCode;
                    var fullPath = Path.Combine(projectPath, lightTest.Path);
                    var test = LoadTest(fullPath, out errorCode);
                    // A test that can't be loaded ends the whole list with LoadTest's code;
                    // results gathered so far are not saved.
                    if (test == null)
                        return errorCode;

                    test.Project = project;
                    // After a stopping failure, each remaining test gets a fake result built from
                    // its steps instead of running.
                    if (isTestListFailing)
                    {
                        runResult.TestResults.Add(GenerateFakeTestResult(test));
                    }
                    else if (!CurrentSettings.ExecuteInDevelopmentTests && project.UserSettings.InDevelopmentFiles.Contains(lightTest.RelativePath))
                    {
                        // In-development tests are recorded as NotRun unless the settings ask to
                        // execute them; the dynamic branch matches the cached test's RelativePath,
                        // and the static branch matches test.Path.
                        runResult.TestResults.Add(GenerateInDevelopmentTestResult(test));
                    }
                    else
                    if (!ExecuteTestFromList(test, CurrentSettings, binaryFolder, projectPath, project.UserSettings))
                    {
                        // A test that stopped the list is queued here for a rerun; the check below
                        // adds any other failed test without duplicates.
                        if (list.Settings.RerunFailedTests)
                            failedTests.Add(test);
                        isTestListFailing = true;
                    }
                    // Reads the most recent result, which may be a fake or NotRun result; only a
                    // Fail queues the test, and Contains keeps the same Test from being queued
                    // twice.
                    if (runResult.TestResults.Last().Result == ResultType.Fail && list.Settings.RerunFailedTests
                        && !failedTests.Contains(test))
                    {
                        failedTests.Add(test);
                    }
                }
            }
            else
            {
                int errorCode;
                // Static lists run the tests saved in the list, in their stored order, with each
                // path resolved against the project root.
                foreach (TestInfo testInfo in list.Tests)
                {
                    Test test = LoadTest(Path.Combine(projectPath, testInfo.Path), out errorCode);
                    if (test == null)
                        return errorCode;

                    if (isTestListFailing)
                    {
                        runResult.TestResults.Add(GenerateFakeTestResult(test));
                    }
                    // If the test is in InDevelopmentTests, do not execute and return result NotRun
                    else if (!CurrentSettings.ExecuteInDevelopmentTests && project.UserSettings.InDevelopmentFiles.Contains(test.Path))
                    {
                        runResult.TestResults.Add(GenerateInDevelopmentTestResult(test));
                    }
                    else
                    {
                        test.Project = project;
                        bool result = ExecuteTestFromList(test, CurrentSettings, binaryFolder, projectPath, project.UserSettings);

                        if (!result)
                        {
                            if (list.Settings.RerunFailedTests)
                                failedTests.Add(test);
                            // From here on, every remaining test in this loop gets a fake result
                            // instead of running.
                            isTestListFailing = true;
                        }
                    }

                    if (runResult.TestResults.Last().Result == ResultType.Fail && list.Settings.RerunFailedTests
                        && !failedTests.Contains(test))
                    {
                        failedTests.Add(test);
                    }
                }
            }

            // mark the run result as a rerun
            if (failedTests.Count > 0)
                runResult.IsRerun = list.Settings.RerunFailedTests;

            // Reruns happen after the whole pass, with isRerun set so each new result is placed
            // after that test's first result; their return values are ignored. runResult.IsRerun
            // is set only when something was queued.
            foreach (Test failedTest in failedTests)
            {
                ExecuteTestFromList(failedTest, CurrentSettings, binaryFolder, projectPath, project.UserSettings, isRerun: true);
            }

            provider.Clear();

            return CompleteRunResultForTestList(project, projectPath, list);
        }

        /// <summary>
        /// Result for a test skipped because it is in development: NotRun with a fixed message and
        /// no step results.
        /// </summary>
        private static TestResult GenerateInDevelopmentTestResult(Test test)
        {
            return new TestResult(test)
            {
                Result = ResultType.NotRun,
                Message = "The test is in development state."
            };
        }

        /// <summary>
        /// Placeholder result for a test skipped after the list was stopped: one step result per
        /// step, numbered from 0 in step order and built by CreateStepResult, with nothing
        /// executed.
        /// </summary>
        private static TestResult GenerateFakeTestResult(Test test)
        {
            TestResult fakeResult = new TestResult(test);
            int i = 0;
            foreach (AutomationStepBase step in test.Steps)
            {
                fakeResult.AddStepResult(CreateStepResult(step, test, false, i));
                i++;
            }
            return fakeResult;
        }

        /// <summary>
        /// Picks the step-result type from the step's descriptor: a test-as-step result for an
        /// execute-test step or when isCodedTestAsStep is set (the only call here passes false), a
        /// logical result for logical descriptors, and a plain result otherwise. The shared fields
        /// are then copied from the step and the test.
        /// </summary>
        private static AutomationStepResult CreateStepResult(AutomationStepBase step, Test test, bool isCodedTestAsStep, int order)
        {
            AutomationStepResult sr = null;
            if (isCodedTestAsStep || step.AutoStep is ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.ExecuteTestActionDescriptor)
            {
                sr = new TestAsStepResult();
                sr.RunTimeStepId = step.RunTimeId;
            }
            else if (step.AutoStep is ArtOfTest.Common.Design.Extensibility.Descriptors.LogicalDescriptor)
            {
                sr = new LogicalStepResult()
                {
                    IsLoop = ((ArtOfTest.Common.Design.Extensibility.Descriptors.LogicalDescriptor)step.AutoStep).IsLoop,
                    // the first loop iteration is executed after the first full pass of the steps
                    // that means the LoopCurrent++ will produce the correct loop iteration
                    // when the ResultMgr is serializing the result this normalizes the indices
                    LoopIteration = ((ArtOfTest.Common.Design.Extensibility.Descriptors.LogicalDescriptor)step.AutoStep).LoopCurrent + 1,
                    RunTimeStepId = step.RunTimeId
                };
            }
            else
            {
                sr = new AutomationStepResult();
                sr.RunTimeStepId = step.RunTimeId;
            }
            sr.TestId = test.UniqueId.ToString();
            sr.TestName = test.Name;
            sr.TestPath = test.Path;
            // Step.Order counts from 1 while TestStepIndex counts from 0, so Order 3 gives index
            // 2; order is the position passed in by the caller.
            sr.TestStepIndex = step.Order - 1;
            sr.HashCode = step.HashCode;
            sr.Order = order;
            sr.LogMessageOnError = step.AutoStep.LogMessageOnFailure;
            sr.StepDescription = step.CustomOrNormalDescription;
            return sr;
        }

        /// <summary>
        /// Finishes a list run. It names, saves and publishes runResult only when it holds at least
        /// one test result; otherwise it returns -1 and writes nothing. It then notifies extensions
        /// with the result, clears runResult, detaches both handlers and, if the list's settings
        /// ask for it, shuts down the engine.
        /// </summary>
        private int CompleteRunResultForTestList(Project project, string projectPath, TestList list)
        {
            int retValue = -1;

            if (!string.IsNullOrEmpty(resultName))
                runResult.FileName = resultName;

            if (runResult.TestResults.Any())
            {
                string resultsFolderPath = ResolveProjectOutputFolder(project, projectPath);
                retValue = CompleteRunResult(resultsFolderPath);
                PublishRunResult(resultsFolderPath, project);
            }

            // Extensions receive the result before the field is cleared; when there were no test
            // results, they still get the unsaved run.
            ExtensionsManager.Current.OnAfterTestListCompleted(runResult);
            runResult = null;
            ExecutionEventsManager.TestResultCreated -= testResultCreated;
            ExecutionEventsManager.StepCompleted -= stepCompleted;

            // Recycling is decided by the list's saved settings, not by CurrentSettings.
            if (list.Settings.Web.RecycleBrowser)
            {
                ShutDownExecutionEngine();
            }
            return retValue;
        }

        /// <summary>
        /// Shuts down the application loader's test proxy and clears the static loader, but only
        /// when both exist; otherwise it does nothing.
        /// </summary>
        private void ShutDownExecutionEngine()
        {
            if ((ExecutionEngine.s_apploader != null ) && (ExecutionEngine.s_apploader.TestProxy != null))
            {
                ExecutionEngine.s_apploader.TestProxy.ShutDown();
                ExecutionEngine.s_apploader = null;
            }
        }

        // Performs the execution of a test from a list based on the settings which are loaded
        private bool ExecuteTestFromList(Test test, Settings settings, string binaryFolder,
                                string projectPath, UserSettings userSettings, bool isRerun = false)
        {
            // Returns false only when the test failed and is marked to stop the list. An engine
            // exception is logged, recorded as a fake failed result and still returns true, so the
            // list goes on.
            Log(String.Format("Executing test: '{0}'", test.Name));

            DesignTimeExecutionParams execParams = new DesignTimeExecutionParams();

            // This is a check for webtest
            if (settings.Web != null && settings.Web.IsProfilingExecution)
            {
                execParams.ProfilerConfiguration = test.LoadProfilerConfiguration();
                settings.Web.CollectServerProfilingSampleData = execParams.ProfilerConfiguration.Metadata._bCollectProfilerSampleData;
                CheckOverrideProfilerResultsDirectory(test);
            }
            
            // if the test is coded gui and the default application path is not set in the file
            // it should be set using the custom settings that are loaded
            if (test.UseDefaultWpfAppPath && settings.Wpf != null &&
                string.IsNullOrWhiteSpace(settings.Wpf.DefaultApplicationPath))
            {
                settings.Wpf.DefaultApplicationPath = userSettings.DefaultWPFApplication;
            }

            // As for single tests, a bug configuration is built from the user settings when
            // auto-submit is on.
            if (userSettings.BugAutoSubmit)
            {
                BugConfigurationSet bcs = new BugConfigurationSet(userSettings);
                execParams.BugConfiguration = bcs;
            }
            ExecuteTestCommand command = new ExecuteTestCommand(
                test,
                settings,
                execParams,
                binaryFolder,
                projectPath,
                ExecutionType.ManualExecution,
                Guid.Empty,
                Guid.Empty,
                IntPtr.Zero, // AUT Id is required only for running tests from Web Designer
                new DebuggerOptions(),
                wasHtmlFile: false,
                vsOptions: null);

            ExecutionReturnValues values = null;
            
            try
            {
                values = ExecutionEngine.ExecuteTest(command);
            }
            catch (Exception ex)
            {
                var eMessage = ex.Message + Environment.NewLine + ex.StackTrace;
                LogError("ExecuteTestFromList", eMessage);
                runResult.TestResults.Add(this.GenerateFakeTestResult(eMessage, test.Name + " execution error!", test.Path + " execution error! Check the log for details."));
                return true;
            }

            TestResult result = values.TestResult;

            result.IsRerun = isRerun;
            // When per-step persistence is on, the TestResultCreated handler is what puts results
            // into runResult, so adding one here as well would list it twice.
            if (!PersistResultForEachStep)
            {
                if (isRerun)
                {
                    // A rerun result goes right after the first result with the same test ID; if
                    // none is found, IndexOf gives -1 and the result is inserted at index 0.
                    var originalTrace = runResult.TestResults.FirstOrDefault(x => x.TestId == test.Id.ToString());
                    runResult.TestResults.Insert(runResult.TestResults.IndexOf(originalTrace) + 1, result);
                }
                else
                {
                    runResult.TestResults.Add(result);
                }
            }

            // The stop message is appended to the result object itself, so it appears in the saved
            // result.
            if (result.Result == ResultType.Fail && test.StopTestListOnFailure)
            {
                result.AppendMessage("Test failure stops the test list execution!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Publishes to the project's scheduling server when "schedule" is true (the server mails
        /// the run as the notification asks), and to TFS when the TFS arguments are valid. Only a
        /// missing argument (KeyNotFoundException) is caught; other errors reach the caller.
        /// </summary>
        private void PublishRunResult(string outputPath, Project project)
        {
            // Scheduled publishing uses the project's schedule server URL; a failure to connect or
            // publish is logged with the error text and does not prevent the publishing below.
            if (TfsPublish.IsScheduled)
            {
                string error;
                string url = project.UserSettings.ScheduleServerUrl;
                Telerik.TestStudio.Scheduling.WindowsService.Services.ISchedulingService schedulingService;
                if (Communicator.InitializeTemp(url, out error, out schedulingService) &&
                    schedulingService.PublishResults(runResult, MachineInfoResolver.MachineInstance, project.UserSettings.ProjectGuid, out error) != Guid.Empty)
                {
                    schedulingService.SendMail(TfsPublish.BuildNotification(), runResult, MachineInfoResolver.MachineName);
                }
                else
                {
                    LogError("PublishRunResult", String.Format("Publish to the scheduling server '{0}' failed! {1}", url, error));
                }
            }

            // Publishing through the TfsPublish arguments happens only when they are valid.
            if (!TfsPublish.IsValid) return;
            try
            {
                PublishManager publishManager = new PublishManager();
                // Create a new directory in the output folder
                var tempDir = Path.Combine(outputPath, "Temp");
                if (!Directory.Exists(tempDir))
                    Directory.CreateDirectory(tempDir);
                // The TRX file goes to a Temp folder under the output path and is named by the
                // result file name up to its first dot; for example, "Nightly.v2" becomes
                // "Nightly".
                var createSuccess = publishManager.CreateTRX(runResult, tempDir + @"\" +
                        runResult.FileName.Split('.')[0]);
                if (createSuccess) publishManager.PublishToServer(TfsPublish.BuildArgs());
            }
            catch (KeyNotFoundException)
            {
                LogError("PublishRunResult", "Publish to TFS args error! Some of the arguments are missing.");
            }
        }

        /// <summary>
        /// Resolves the directory where the results are going to be stored.
        /// </summary>
        /// <param name="project">Project on which the results depend.</param>
        /// <param name="projectPath">Project root path</param>
        /// <returns>Full path to the results output folder</returns>
        private string ResolveProjectOutputFolder(Project project, string projectPath)
        {
            // Order of precedence: an explicit outFolder, then ProjectFullPath when a solution
            // path is set, then the given project path.
            if (!String.IsNullOrEmpty(outFolder))
            {
                return outFolder;
            }

            if (!String.IsNullOrEmpty(project.SolutionPath))
            {
                return project.ProjectFullPath;
            }
            
            return projectPath;
        }

        /// <summary>
        /// Loads a test from disk
        /// </summary>
        /// <param name="testPath">The test to load</param>
        /// <param name="errorCode">Output param, will contain the error code if this method returns null</param>
        /// <returns></returns>
        private Test LoadTest(string testPath, out int errorCode)
        {
            // Zero means no error. Callers here read errorCode only when null comes back, so a
            // load that reports Error but still returns a Test is used as is.
            errorCode = 0;
            
            if (!File.Exists(testPath))
            {
                LogError("LoadTest", String.Format("Unable to find test at '{0}'!", testPath));
                errorCode = (int)ExitCode.MissingTestOrList;
                return null;
            }

            FileOpenResult res;
            Test test = TestFileHandler.LoadFromDisk(testPath, out res) as Test;
            if (res == FileOpenResult.Error)
            {
                LogError("LoadTest",String.Format("Unexpected error loading test from {0}.",testPath));
                errorCode = (int)ExitCode.RunTimeError;
            }
            return test;
        }

        /// <summary>
        /// Finalizes runResult and writes it: stamps a UTC end time and a summary, fills in a
        /// missing machine and Id, marks the result complete, prints the overall result in color,
        /// saves it and maps PassedResult to HasFails or AllPassed. Save failures are logged, not
        /// thrown, so the exit code still reflects the test outcome.
        /// </summary>
        private int CompleteRunResult(string outputPath)
        {
            // Store the test end time
            runResult.EndTime = DateTime.UtcNow;
            runResult.GenerateResultSummary();

            // The time is appended to file names only when an explicit output folder was given.
            bool appendTime = !String.IsNullOrEmpty(outFolder);

            if (runResult.Machine == null)
            {
                runResult.Machine = MachineInfoResolver.MachineInstance;
            }

            if (Guid.Empty == runResult.Id)
            {
                runResult.Id = Guid.NewGuid();
            }

            // mark the run result as complete, in case there are listeners waiting on this
            runResult.IsComplete = true;

            // Write the result summary to the console
            ConsoleColor curFore = Console.ForegroundColor;
            if (runResult.PassedResult)
            {
                Console.ForegroundColor = ConsoleColor.Green;
                Console.WriteLine("Overall Result: Pass");
            }
            else
            {
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("Overall Result: Fail");
            }
            // The console color in use before the summary line is restored whichever result was
            // printed.
            Console.ForegroundColor = curFore;
            
            // Save the file to disk
            try
            {
                // The HTML report is skipped when per-step persistence is on; blank entries in the
                // returned paths are skipped when logging.
                var generatedResultFilePaths = runResult.SaveToResultFile(outputPath, appendTime, saveHtmlFile: !PersistResultForEachStep, 
                                                            saveExecutionSummary: true, exportFormat: ResultExportFileFormats);
                foreach (var resultPath in generatedResultFilePaths.Values)
                {
                    if (string.IsNullOrWhiteSpace(resultPath))
                    {
                        continue;
                    }
                    Log(String.Format("Result saved with path: '{0}'.", resultPath));
                }
            }
            catch (Exception ex)
            {
                LogError("CompleteRunResult", "Error saving result file to disk: " + ex.Message);
            }

            if (!runResult.PassedResult)
            {
                // If any tests fail, return this value
                return (int)ExitCode.HasFails;
            }

            return (int)ExitCode.AllPassed;
        }

        /// <summary>
        /// Compiles the project and returns true only when there are no errors, so warnings alone
        /// pass. On errors, each compiler message goes on its own line into the log and into a fake
        /// failed result named fakeResultName.
        /// </summary>
        private bool Compile(string fakeResultName, Project project, bool skipInDevelopment)
        {
            CompilerResults results = project.Compile(skipInDevelopment);
            if (results.Errors.HasErrors)
            {
                StringBuilder errors = new StringBuilder();
                foreach (var error in results.Errors)
                {
                    errors.AppendLine(error.ToString());
                }

                LogError("ProjectCompile", "Compile failed: " + errors.ToString());
                GenerateFakeRunResultForCompileErrors(fakeResultName, errors.ToString());
                return false;
            }
            else
            {
                Log("Compile Successful:");
            }
            return true;
        }

        private void GenerateFakeRunResultForCompileErrors(string fakeResultName, string errorMessage)
        {
            GenerateFakeRunResult(fakeResultName, errorMessage, "Compilation error!", "Compilation error! Open the log for details.");
        }
        
        /// <summary>
        /// Adds one fake failed test to runResult, first creating the run when none exists, named
        /// by resultName when that is set and otherwise by fakeResultName. It also gives the run a
        /// new Id and appends the error message to the summary, so a run that already had results
        /// keeps them alongside the failure.
        /// </summary>
        private void GenerateFakeRunResult(string fakeResultName, string errorMessage, string testName, string testPath)
        {
            if (runResult == null)
            {
                if (!String.IsNullOrEmpty(resultName))
                    fakeResultName = resultName;
                runResult = new RunResult(fakeResultName);
            }

            TestResult fakeResult = GenerateFakeTestResult(errorMessage, testName, testPath);

            runResult.Id = Guid.NewGuid();
            runResult.EndTime = DateTime.Now.ToUniversalTime();
            runResult.TestResults.Add(fakeResult);
            runResult.GenerateResultSummary();
            runResult.EndTime = DateTime.Now.ToUniversalTime();
            runResult.SetExplicitSummary(runResult.Summary + " " + errorMessage);
        }

        /// <summary>
        /// A failed result not tied to a real test: a random TestId plus the given name and path,
        /// with no step results.
        /// </summary>
        private TestResult GenerateFakeTestResult(string errorMessage, string testName, string testPath)
        {
            return new TestResult()
            {
                Result = ResultType.Fail,
                Message = errorMessage,
                EndTime = DateTime.Now.ToUniversalTime(),
                TestId = Guid.NewGuid().ToString(),
                TestName = testName,
                TestPath = testPath
            };
        }

        /// <summary>
        /// Logs without a function prefix.
        /// </summary>
        private void Log(string message)
        {
            Log(String.Empty, message);
        }

        /// <summary>
        /// The console line carries the function prefix, while the trace output carries only the
        /// message.
        /// </summary>
        private void Log(string function, string message)
        {
            ConsoleWrite(function, message);
            TraceInfo.Uncategorized.WriteLine(message);
        }

        /// <summary>
        /// Both the console and the error trace get "function: message".
        /// </summary>
        private void LogError(string function, string message)
        {
            ConsoleWrite(function, message);
            TraceInfo.Error.WriteLine(function + ": " + message);
        }

        /// <summary>
        /// An empty function name prints the bare message without a prefix.
        /// </summary>
        private void ConsoleWrite(string function, string message)
        {
            if (String.IsNullOrEmpty(function))
            {
                Console.WriteLine(message);
                return;
            }
            Console.WriteLine(function + ": " + message);

        }
        /// <summary>
        /// Redirects a test's profiler output to PerformanceTestListResultFolder. Nothing changes
        /// when the property is empty, and a directory that doesn't exist is only logged.
        /// </summary>
        private void CheckOverrideProfilerResultsDirectory(Test testToOverride)
        {
            if (String.IsNullOrEmpty(PerformanceTestListResultFolder))
                return;

            if (!Directory.Exists(PerformanceTestListResultFolder))
            {
                LogError("ExecuteTest", "Performance Test List result override points to a directory that does not exist!");
                return;

            }
            testToOverride.ProfilerResultsDirectory = PerformanceTestListResultFolder;
        }
        
        /// <summary>
        /// Replaces CurrentSettings from the parameter file when it loads and yields settings, and
        /// returns whether it did. An empty path fails quietly, while a given path that can't be
        /// parsed is logged.
        /// </summary>
        private bool LoadSettingsFromFile()
        {
            ParamsManager mgr = new ParamsManager();
            if (mgr.LoadFromFile(ParamFilePath) && mgr.Settings != null)
            {
                CurrentSettings = mgr.Settings;
                return true;
            }
            if (!String.IsNullOrEmpty(ParamFilePath))
                LogError("LoadSettingsFromFile", "Unable to parse configuration file.");

            return false;
        }
    }

    /// <summary>
    /// Pipe command carrying one RemoteCommands value, fixed at construction and read through
    /// Command; it is marked Serializable so it can be sent as a message.
    /// </summary>
    [Serializable]
    public class RemoteRunnerCommand : ArtOfTest.WebAii.Messaging.Process.PipeCommand
    {
        RemoteCommands _command;

        public RemoteRunnerCommand(RemoteCommands command)
        {
            _command = command;
        }

        public RemoteCommands Command { get { return _command; } }

    }
}
