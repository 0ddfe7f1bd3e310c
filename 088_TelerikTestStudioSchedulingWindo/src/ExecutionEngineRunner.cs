/*
 * Runs a scheduled test list on the client machine. StartExecution passes the run to a background
 * thread in StartRun, which copies the project source into a new work folder, loads the project
 * and test list, and attaches a RunnerController to the running scheduling client process.
 * StartRun then feeds tests to the controller one at a time, using the isRunnerBusy flag: each Run
 * call sets it, the controller's TestCompleted, Exited and ExecutionError handlers clear it, and
 * Wait polls it. Failure paths build a result holding one failed test, mail it, and in most cases
 * publish it to the scheduling server and call Dispose. Dispose clears the shared singleton, so
 * the next Engine access creates a new instance.
 */
namespace Telerik.TestStudio.Scheduling.WindowsService
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Diagnostics;
    using System.Collections;
    using System.IO;

    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Execution.Scheduling;
    
    using ArtOfTest.WebAii.Design.ProjectModel;
    using ArtOfTest.WebAii.Core;

    using Telerik.TestStudio.Scheduling.WindowsService.Services;
    using Telerik.TestStudio.Scheduling.WindowsService.Mail;
    using Run = Telerik.TestStudio.Shared.Communication.Transports.Job;
    using ExecutionType = ArtOfTest.Common.Design.ExecutionType;
    using NotificationSettings = Telerik.TestStudio.Shared.Communication.Transports.NotificationSettings;

    /// <summary>
    /// Class is responsible for performing runs on a client machine.
    /// </summary>
    internal sealed class ExecutionEngineRunner : IDisposable
    {
        /// <summary>
        /// Backing field for Engine. Dispose sets it to null, so once a run has ended a later
        /// Engine access creates a new instance with fresh fields.
        /// </summary>
        static ExecutionEngineRunner runner;
        /// <summary>
        /// Set by StartRun before the first test is submitted. rc_TestCompleted compares it with
        /// the completed count, and rc_Exited resets it to zero.
        /// </summary>
        int testsToRunCount;
        /// <summary>
        /// Incremented once per TestCompleted event. When it equals testsToRunCount, the controller
        /// is asked to raise run completion.
        /// </summary>
        int testsRunCompletedCount;
        /// <summary>
        /// Taken from the controller before it attaches. Dispose kills this process when it is set.
        /// </summary>
        Process runnerProcess;
        /// <summary>
        /// Passed to the server together with the results in PublishToServer.
        /// </summary>
        Guid id; //Client Machine ID
        /// <summary>
        /// Null before a run, after a failed attach or compile, and after Dispose. PingRunner
        /// reports false whenever it is null.
        /// </summary>
        RunnerController rc;
        /// <summary>
        /// Collects each completed test result. GenerateFakeRunResult creates it when a failure
        /// happens before StartRun has created it.
        /// </summary>
        RunResult runResult;
        Run run;
        /// <summary>
        /// Set by every failure path. It makes rc_Exited skip publishing, which the failure path
        /// has already done, and it makes SendMail leave out the result attachment.
        /// </summary>
        bool unexpectedRunnerErrorOccurred;
        /// <summary>
        /// Keeps at most one test in flight: set before each rc.Run, cleared by the controller's
        /// event handlers.
        /// </summary>
        bool isRunnerBusy;
        /// <summary>
        /// The run's work folder. rc_Exited saves the result file into it.
        /// </summary>
        string currentProjectPath;

        /// <summary>
        /// Gets the value showing whether the engine is performing a run.
        /// </summary>
        internal bool IsRunnerWorking { get; private set; }
        
        /// <summary>
        /// Creates(Singleton) a new instance of <see cref="ExecutionEngineRunner"/>
        /// </summary>
        internal static ExecutionEngineRunner Engine
        {
            get
            {
                // Created lazily on first access. Because Dispose nulls the field, access after a
                // finished run gives a new instance.
                if (runner == null)
                {
                    runner = new ExecutionEngineRunner();
                }
                return runner;
            }
        }
        
        /// <summary>
        /// Run state is not set here; StartExecution and StartRun fill it in for each run.
        /// </summary>
        internal ExecutionEngineRunner()
        {
            
        }

        /// <summary>
        /// Starts the given run on a separate thread.
        /// </summary>
        /// <param name="run">The run to execute.</param>
        /// <param name="machineId">Id of the client machine.</param>
        /// <returns>True if the run thread was started.</returns>
        internal bool StartExecution(Run run, Guid machineId)
        {
            // Returns true as soon as the thread has started, not when the run succeeds. The run's
            // outcome is reported later through the controller's event handlers.
            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Starting Execution!", EventLogEntryType.Information);
                // Set before the thread starts, so callers see the engine as busy at once.
                IsRunnerWorking = true;
                id = machineId;
                // ParameterizedThreadStart passes the run as an object, and StartRun casts it
                // back.
                var runThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(StartRun));
                runThread.Start(run);
                return true;
            }
            catch(Exception exc)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Start Execution Error. Message: " + exc.Message + " StackTrace: " + exc.StackTrace, EventLogEntryType.Error);
                IsRunnerWorking = false;
                return false;
            }
        }
        /// <summary>
        /// Gets the value showing whether the the client machine applications is alive.
        /// </summary>
        internal bool PingRunner()
        {
            // False when no controller exists, for example before the attach step or after
            // Dispose.
            return rc != null && rc.IsRunnerResponding;
        }

        /// <summary>
        /// Background-thread body. It prepares the work folder and project, attaches the controller
        /// and submits tests. The outcome is then collected by the event handlers, or reported
        /// right here on failure.
        /// </summary>
        private void StartRun(object runArg)
        {
            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Start Loading Translator Groups", EventLogEntryType.Information);
                // This runs before the run field is read. If it throws, the catch below finds no
                // run and reports nothing.
                ArtOfTest.Common.Design.Loader.LoadTranslatorGroups(true);
                TestStudioSchedulingService.ServiceLog.WriteEntry("Load Translator Groups completed", EventLogEntryType.Information);

                run = (Run)runArg;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Start creating work folder!", EventLogEntryType.Information);
                string error;
                // Returns an empty string on failure, with error holding the message to report.
                string workingFolder = CreateRunFolder(run, out error);
                if (string.IsNullOrEmpty(workingFolder))
                {
                    IsRunnerWorking = false;
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Work folder is EMPTY! Execution cannot continue!", EventLogEntryType.Error);
                    unexpectedRunnerErrorOccurred = true;
                    GenerateFakeRunResult(error);
                    SendMail(runResult, run.Notification);
                    PublishToServer(); //Publish a corresponding message to the server
                    Dispose();
                    return;
                }
                this.currentProjectPath = workingFolder;
                // For a work folder "C:\Root\Smoke - 1" and test list "Smoke", this is
                // "C:\Root\Smoke - 1\TestLists\Smoke.aiilist".
                string aiilistPath = workingFolder + "\\TestLists\\" + run.TestList + ".aiilist";
                if (!File.Exists(aiilistPath))
                {
                    IsRunnerWorking = false;
                    TestStudioSchedulingService.ServiceLog.WriteEntry("The TestList cannot be found! Execution cannot continue!", EventLogEntryType.Error);
                    unexpectedRunnerErrorOccurred = true;
                    GenerateFakeRunResult(string.Format("The TestList: '{0}' was not found in the work folder!", run.TestList));
                    SendMail(runResult, run.Notification);
                    Dispose();
                    return;
                }
                TestStudioSchedulingService.ServiceLog.WriteEntry("Start loading Project!", EventLogEntryType.Information);
                // The project is built from the copied folder, and SolutionPath is pointed at that
                // copy. Project.Load is deferred until after the attach step succeeds.
                Project project = new Project(workingFolder);
                project.LoadSettings();
                var test_list = TestList.LoadFromFile(aiilistPath);
                project.SolutionPath = workingFolder;
                
                TestStudioSchedulingService.ServiceLog.WriteEntry("Load binary Folder", EventLogEntryType.Information);
                //Get binary folder
                var binFolder = GetBinaryFolder(project, workingFolder);
                // The test list's settings are passed to every rc.Run call below.
                ArtOfTest.WebAii.Core.Settings set = test_list.Settings;

                // Created before any later failure path runs, so those paths append their failure
                // entry to this result.
                runResult = new RunResult(run.TestList);
                TestStudioSchedulingService.ServiceLog.WriteEntry("Create Run Controller", EventLogEntryType.Information);
                rc = new RunnerController();
                // These handlers carry the run from here on: TestCompleted counts results and
                // frees the runner, ExecutionError ends the run as failed, and Exited finalizes
                // and publishes it.
                rc.TestCompleted += new EventHandler<TestCompletedEventArgs>(rc_TestCompleted);
                rc.Exited += new EventHandler(rc_Exited);
                rc.ExecutionError += new EventHandler<ExecutionErrorEventArgs>(rc_ExecutionError);
                // Cleared here because a stale true value would make rc_Exited skip publishing the
                // real results.
                unexpectedRunnerErrorOccurred = false;
                runnerProcess = rc.RunnerProc;
                // Null when no process of that name is running. Attach receives the value as it
                // is.
                Process client = Process.GetProcessesByName("Telerik.TestStudio.Scheduling.Client").FirstOrDefault();
                if (!rc.Attach(client, "Telerik.TestStudio.Scheduling.Client.{0}"))
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Attaching to Client Failed!", EventLogEntryType.Error);
                    unexpectedRunnerErrorOccurred = true;
                    GenerateFakeRunResult("The service could not establish connection to the ClientMachine application! Make sure the application is running."); //Friendly message for user which explains what's wrong
                    SendMail(runResult, run.Notification);
                    PublishToServer(); //Publish a corresponding message to the server

                    // Cleared before Dispose so that Dispose does not call Disconnect on a
                    // controller that never attached.
                    rc = null;
                    IsRunnerWorking = false;
                    Dispose();
                    return;
                }
                TestStudioSchedulingService.ServiceLog.WriteEntry("Attaching to Client Successful!", EventLogEntryType.Information);
                var options = new DebuggerOptions();

                TestStudioSchedulingService.ServiceLog.WriteEntry("Raise on Before TestList Started!", EventLogEntryType.Information);
                // Extensions are notified before the project is loaded and before any test runs.
                ExtensionsManager.Current.OnBeforeTestListStarted(test_list);
                TestStudioSchedulingService.ServiceLog.WriteEntry("Project.Load Started!", EventLogEntryType.Information);
                project.Load();
                TestStudioSchedulingService.ServiceLog.WriteEntry("Project.Load Successful!", EventLogEntryType.Information);
                // A dynamic list selects tests from the loaded project through its filter. A
                // static list names test files that are loaded one by one.
                if (test_list.IsDynamic)
                {
                    TestCollection testCollection = project.RootNode.GetTests();
                    List<Test> testsToRun;

                    if (test_list.Filter.AcceptAll)
                    {
                        testsToRun = testCollection.ToList();
                    }
                    else
                    {
                        testsToRun = testCollection.GetObjectList(test_list.Filter);
                    }

                    // Compile before run
                    int testsThatCompileCount = testsToRun.Where(x => x.NeedToCompile()).Count();
                    // Compiles at most once, and only if any selected test needs it. On failure,
                    // Compile has already reported and disposed, so the thread just stops.
                    if (testsThatCompileCount > 0)
                    {
                        if (!Compile(project))
                        {
                            return; 
                        }
                    }
                    
                    // Run tests
                    this.testsToRunCount = testsToRun.Count;
                    // Example: with 3 tests, the first is submitted at once, and each later one
                    // waits for the previous completion. After the third TestCompleted event the
                    // count reaches 3 and run completion is raised.
                    foreach (Test itemFromTest in testsToRun)
                    {
                        itemFromTest.ProjectName = run.TestList;
                        // Both branches submit the same way. The second first blocks in Wait until
                        // a handler clears the flag.
                        if (!isRunnerBusy)
                        {
                            isRunnerBusy = true;
                            rc.Run(itemFromTest, set, binFolder, workingFolder, ExecutionType.QuickExecution, Guid.Empty, Guid.Empty, IntPtr.Zero, options);
                        }
                        else
                        {
                            Wait();
                            isRunnerBusy = true;
                            rc.Run(itemFromTest, set, binFolder, workingFolder, ExecutionType.QuickExecution, Guid.Empty, Guid.Empty, IntPtr.Zero, options);
                        }
                    }
                }
                else
                {
                    // Compiles the project at most once, when the first test that needs compiling
                    // is reached. Tests ahead of that one have already been submitted.
                    bool compileDone = false;
                    this.testsToRunCount = test_list.Tests.Count;
                    foreach (TestInfo item in test_list.Tests)
                    {
                        // Test paths in the list are relative, so they are resolved against the
                        // copied work folder.
                        string testPath = Path.Combine(workingFolder, item.Path);
                        Test t = Project.LoadTest(testPath);
                        t.Project = project;
                        t.ProjectName = run.TestList;

                        if (t.NeedToCompile() && !compileDone)
                        {
                            compileDone = true;
                            if (!Compile(project))
                            {
                                return; 
                            }
                        }
                        if (!isRunnerBusy)
                        {
                            isRunnerBusy = true;
                            rc.Run(t, set, binFolder, workingFolder, ExecutionType.QuickExecution, Guid.Empty, Guid.Empty, IntPtr.Zero, options);
                        }
                        else
                        {
                            Wait();
                            isRunnerBusy = true;
                            rc.Run(t, set, binFolder, workingFolder, ExecutionType.QuickExecution, Guid.Empty, Guid.Empty, IntPtr.Zero, options);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The run ends as the other failure paths end it: a failed result is mailed and
                // published, and the runner is free again. Without the run (the exception came
                // before it was read) there is nothing to report.
                TestStudioSchedulingService.ServiceLog.WriteEntry("The TestList run prepartion failed and execution cannot continue! Error message: " + exc.Message + " StackTrace: " + exc.StackTrace, EventLogEntryType.Error);
                IsRunnerWorking = false;
                if (run != null)
                {
                    unexpectedRunnerErrorOccurred = true;
                    GenerateFakeRunResult("The TestList run preparation failed! " + exc.Message);
                    SendMail(runResult, run.Notification);
                    PublishToServer(); //Publish a corresponding message to the server
                    Dispose();
                }
            }
        }
        /// <summary>
        /// Compiles the TestList run if it is dynamic.
        /// </summary>
        /// <param name="project">Project file to be compiled.</param>
        /// <returns>Compilation process result.</returns>
        private bool Compile(Project project)
        {
            TestStudioSchedulingService.ServiceLog.WriteEntry("Project Compile Started!", EventLogEntryType.Information);
            // On errors, each compiler error is written on its own line into a failed result,
            // which is mailed and published before the engine disposes.
            System.CodeDom.Compiler.CompilerResults compilerResult = project.Compile();
            if (compilerResult.Errors.HasErrors)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Project Compile failed!", EventLogEntryType.Error);
                unexpectedRunnerErrorOccurred = true;
                var errors = new StringBuilder();
                foreach (var error in compilerResult.Errors)
                {
                    errors.AppendLine(error.ToString());
                }
                GenerateFakeRunResult(string.Format("The Project '{0}' failed to compile!", project.UserSettings.AssemblyName) + " Errors: " + errors.ToString());
                SendMail(runResult, run.Notification);
                PublishToServer(); //Publish a corresponding message to the server
                // Cleared so that Dispose skips Disconnect, although Dispose still kills the
                // runner process.
                rc = null;
                IsRunnerWorking = false;
                Dispose();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Blocks the execution thread until current run is complete.
        /// </summary>
        private void Wait()
        {
            // Polls every 200 ms and returns only after a handler clears the flag. A test that
            // finishes is noticed within about 200 ms.
            while (isRunnerBusy)
            {
                System.Threading.Thread.Sleep(200);
            }
        }
        /// <summary>
        /// Generates an obstructed run result that will be used when runner failed to invoke the client machine application.
        /// </summary>
        private void GenerateFakeRunResult(string errorMessage)
        {
            // The result is missing when the failure comes before StartRun has created it, for
            // example when the work folder could not be made. This branch reads run.TestList, so
            // run must be set.
            if (this.runResult == null)
            {
                this.runResult = new RunResult(run.TestList);
            }
            GenerateFakeRunResult(errorMessage, this.runResult);
        }
        /// <summary>
        /// Appends one failing entry named "Execution error!" with a new test id, gives the result
        /// a new Id, and regenerates the summary. The explicit summary is set to the generated
        /// summary, a space, then the message. The same object that was passed in is returned.
        /// </summary>
        internal static RunResult GenerateFakeRunResult(string errorMessage, RunResult runResult)
        {
            var tr = new TestResult();
            tr.Result = ArtOfTest.Common.Design.ResultType.Fail;
            tr.Message = errorMessage;
            tr.EndTime = DateTime.Now;
            tr.TestId = Guid.NewGuid().ToString();
            tr.TestName = "Execution error!";
            runResult.Id = Guid.NewGuid();
            runResult.EndTime = DateTime.Now;
            runResult.TestResults.Add(tr);
            runResult.GenerateResultSummary();
            runResult.EndTime = DateTime.Now;
            runResult.SetExplicitSummary(runResult.Summary + " " + errorMessage);
            return runResult;
        }
        /// <summary>
        /// Sends the result to emails specified.
        /// </summary>
        /// <param name="result">An instance of Run Results class.</param>
        /// <param name="settings">Notification settings.</param>
        private void SendMail(RunResult result, NotificationSettings settings)
        {
            // Whether to mail depends on the notification settings, the current result and whether
            // the run failed unexpectedly.
            bool err = ScheduleManager.CheckNotifyCondition(settings, runResult, unexpectedRunnerErrorOccurred);
            if (err)
            {
                // SMTP settings come from the run's scheduling server. When none are returned, the
                // mail is skipped and only a log entry is written.
                var smtp = ScheduleManager.Manager.GetSmtpSettingsClient(this.run.ProjectInfo.SchedulingServerUri);
                if (smtp != null)
                {
                    var mailer = new MailSender(smtp.Address, smtp.Port, smtp.Username, smtp.Password);
                    mailer.AddRecipients(settings.EmailsList.ToList());
                    mailer.SetResultHTMLBody(result);
                    // A sender is set only when a user name is configured; otherwise the mailer
                    // keeps its default sender.
                    if (!string.IsNullOrEmpty(smtp.Username))
                    {
                        mailer.SetSender(smtp.Username, smtp.Username);
                    }
                    // Only a real run result is attached. A synthetic failure result is sent in
                    // the body alone.
                    if (!unexpectedRunnerErrorOccurred)
                    {
                        mailer.SetRunResultAttachment(runResult);
                    }
                    // The run names its machines; the subject carries this machine's name as the
                    // run lists it, or no machine when the run does not list it.
                    mailer.SetSubject(smtp.Subject, runResult, this.run.MachinesToUse.Where(x => string.Equals(x, MachineInfoResolver.MachineInstance.NetworkName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault());
                    mailer.SendMail();
                }
                else
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Smtp Settings are null", EventLogEntryType.Information);
                }
            }
        }
        /// <summary>
        /// Occurs when an unexpected error has occurred on the client side.
        /// </summary>
        /// <param name="sender"><see cref="RunnerController"/></param>
        /// <param name="e"><see cref="ExecutionErrorEventArgs"/></param>
        private void rc_ExecutionError(object sender, ExecutionErrorEventArgs e)
        {
            // Frees the busy flag so a Wait loop in StartRun can return. The run is then reported
            // as failed and the engine disposes.
            isRunnerBusy = false;
            unexpectedRunnerErrorOccurred = true;
            GenerateFakeRunResult("The test run failed due to Execution Error; " + e.Error);
            SendMail(runResult, run.Notification);
            PublishToServer(); //Publish a corresponding message to the server
            Dispose();
        }
        /// <summary>
        /// Client machine is no longer responding. Sends results to server.
        /// </summary>
        /// <param name="sender"><see cref="RunnerController"/></param>
        /// <param name="e"></param>
        private void rc_Exited(object sender, EventArgs e)
        {
            try
            {
                // An early return still goes through finally, so counters reset and Dispose runs
                // even when the failure path has already reported.
                isRunnerBusy = false;
                if (unexpectedRunnerErrorOccurred)
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Publish unexpectedRunnerErrorOccurred", EventLogEntryType.Warning);
                    return;
                }

                runResult.EndTime = DateTime.Now;
                runResult.GenerateResultSummary();
                // SaveToResultFile returns file paths keyed by format. The JSON file's path
                // locates the attachments folder for SaveFiles.
                string fileName = runResult.SaveToResultFile(currentProjectPath, false)[ArtOfTest.Common.Design.FileFormat.Json];
                ExtensionsManager.Current.OnAfterTestListCompleted(this.runResult);
                // The returned id, or Guid.Empty if publishing failed, tags every uploaded
                // attachment.
                Guid returnValue = PublishToServer();
                //Publish FAILED tests attachments
                if (runResult.TestResults.Where(x => x.Result == ArtOfTest.Common.Design.ResultType.Fail).Count() > 0)
                {
                    SaveFiles(fileName, returnValue);
                }

                // Set after publishing, so it affects only the mail. It is filled in only when the
                // run lists this machine's network name, compared case-insensitively.
                runResult.Machine = run.MachinesToUse.Contains(MachineInfoResolver.MachineInstance.NetworkName, StringComparer.OrdinalIgnoreCase) ? MachineInfoResolver.MachineInstance : null;
                SendMail(runResult, this.run.Notification);
            }
            catch (Exception exc)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("ExecutionEngineRunner Exit Error:" + exc.Message + " Stack:" + exc.StackTrace, EventLogEntryType.Error);
            }
            finally
            {
                // Runs whether the handler returned early, succeeded or threw, leaving the engine
                // idle and disposed.
                testsRunCompletedCount = 0;
                testsToRunCount = 0;
                IsRunnerWorking = false;
                this.run = null;
                TestStudioSchedulingService.ServiceLog.WriteEntry("ExecutionEngineRunner Dispose reached", EventLogEntryType.Information);
                Dispose();
            }
        }
        /// <summary>
        /// Occurs when a test has been completed during a run.
        /// </summary>
        /// <param name="sender"><see cref="RunnerController"/></param>
        /// <param name="e"><see cref="TestCompletedEventArgs"/></param>
        private void rc_TestCompleted(object sender, TestCompletedEventArgs e)
        {
            // Clears the busy flag so the submitting loop can send the next test, then records
            // this result.
            isRunnerBusy = false;
            testsRunCompletedCount++;
            this.runResult.TestResults.Add(e.Result.TestResult);
            // An exact equality check. For example, with testsToRunCount 2, completion is raised
            // on the second event.
            if (testsToRunCount == testsRunCompletedCount)
            {
                rc.RaiseRunCompleted();
            }
        }
        /// <summary>
        /// Returns a path to Bin folder.
        /// </summary>
        private string GetBinaryFolder(Project project, string projectPath)
        {
            // A configured output folder takes precedence. An empty or null value falls back to
            // "<project>\bin".
            var res = project.UserSettings.OutputFolder;
            var bin = Path.Combine(projectPath, "bin");
            if (!string.IsNullOrEmpty(res))
            {
                return res;
            }
            return bin;
        }
        /// <summary>
        /// Resolves server OperationContract and attempts to publish the result.
        /// </summary>
        private Guid PublishToServer()
        {
            // Failures are logged and not rethrown, so callers receive Guid.Empty when the channel
            // or the call fails.
            Guid returnValue = Guid.Empty;
            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Publish Request to server! Server address: " + run.ProjectInfo.SchedulingServerUri, EventLogEntryType.Information);
                TestStudioSchedulingService.ServiceLog.WriteEntry("Publish: MachineId: " + this.id + " ProjectId: " + this.run.ProjectInfo.ProjectId, EventLogEntryType.Information);
                var service = ScheduleManager.OpenSchedulingChannel(this.run.ProjectInfo.SchedulingServerUri);
                returnValue = service.PublishResults(runResult, this.id, this.run.ProjectInfo.ProjectId);
            }
            catch (Exception exc)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Publish Request to server failed: Error message: " + exc.Message + " StackTrace: " + exc.StackTrace, EventLogEntryType.Error);
            }
            return returnValue;
        }
        /// <summary>
        /// Copies a .aiilist project to a working folder created for the specific run.
        /// </summary>
        /// <param name="run">Instance of a <see cref="Run"/> which will be executed.</param>
        private string CreateRunFolder(Run run, out string error)
        {
            error = string.Empty;
            try
            {
                var path =  run.ProjectInfo.ProjectSourceLocation;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Project location: " + path, EventLogEntryType.Information);
                // The run folder is created under the scheduling root folder, which is created
                // first if it is missing.
                var rootPath = ScheduleManager.GetRootFolder();

                TestStudioSchedulingService.ServiceLog.WriteEntry("Root location: " + rootPath, EventLogEntryType.Information);

                if (!Directory.Exists(rootPath))
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Attemting to create Root work folder", EventLogEntryType.Information);
                    Directory.CreateDirectory(rootPath);
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Successfully created Root work folder", EventLogEntryType.Information);
                }
                // For example "Smoke - " followed by the current Windows file time, so repeated
                // runs of the same list get separate folders.
                var runFolderName = run.TestList + " - " + DateTime.Now.ToFileTime().ToString().ToString();
                var rf = Directory.CreateDirectory(Path.Combine(rootPath, runFolderName));
                TestStudioSchedulingService.ServiceLog.WriteEntry("Work folder create started!", EventLogEntryType.Information);
                DirectoryInfo source = new DirectoryInfo(path);
                TestStudioSchedulingService.ServiceLog.WriteEntry("Copy Files Recursively started!", EventLogEntryType.Information);
                CopyFilesRecursively(source, rf);
                TestStudioSchedulingService.ServiceLog.WriteEntry("Copy Files Recursively completed. Work folder name: " + rf.FullName, EventLogEntryType.Information);
                return rf.FullName;
            }
            catch (UnauthorizedAccessException exc)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Cannot create work folder due to unauthorized access! Error message: " + exc.Message + " StackTrace: " + exc.StackTrace, EventLogEntryType.Error);
                error = "Please make sure the user “Everyone” has rights to access this share location. If this violates your organizations security policy, please check out this link for an alternative solution: http://www.vendor.example/automated-testing-tools/support/kb/scheduling/resolving-some-common-scheduling-issues.aspx#C4";
                return string.Empty;
            }
            catch (Exception exc)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Cannot create work folder! Error message: " + exc.Message + " StackTrace: " + exc.StackTrace, EventLogEntryType.Error);
                error = exc.Message;
                return string.Empty;
            }
        }
        /// <summary>
        /// Copies a run project files to the specified target directory.
        /// </summary>
        /// <param name="source">A project folder.</param>
        /// <param name="target">Target work folder.</param>
        public static void CopyFilesRecursively(DirectoryInfo source, DirectoryInfo target)
        {
            // Folders named backup or results are skipped at every depth, compared in lower case.
            foreach (DirectoryInfo dir in source.GetDirectories().Where(x => x.Name.ToLower() != "backup" && x.Name.ToLower() != "results"))
            {
                CopyFilesRecursively(dir, target.CreateSubdirectory(dir.Name));
            }
            foreach (FileInfo file in source.GetFiles())
            {
                // CopyTo does not overwrite, but the target tree is created fresh for each run, so
                // no file is there yet.
                file.CopyTo(Path.Combine(target.FullName, file.Name));
            }
        }
        /// <summary>
        /// Saves test executions files to a folder created for a current run.
        /// </summary>
        /// <param name="mainRunFile">Results file path.</param>
        /// <param name="resultID">Results Id.</param>
        private void SaveFiles(string mainRunFile, Guid resultID)
        {
            // Example: "C:\W\R\abc.json" gives the folder "C:\W\R\abc_files". Replace removes
            // every occurrence of the extension text in the name, not only the last one.
            FileInfo mainRunFileInfo = new FileInfo(mainRunFile);
            string resultsFilesFolder = mainRunFileInfo.Name.Replace(mainRunFileInfo.Extension, string.Empty) + "_files";
            string resultsFilesFolderPath = Path.Combine(mainRunFileInfo.DirectoryName, resultsFilesFolder);
            DirectoryInfo resultsFilesDirectoryInfo = new DirectoryInfo(resultsFilesFolderPath);
            // Each file is uploaded separately, tagged with the project id and the published
            // result id.
            var service = ScheduleManager.OpenSchedulingChannel(this.run.ProjectInfo.SchedulingServerUri);
            if (service != null)
            {
                foreach (FileInfo fi in resultsFilesDirectoryInfo.GetFiles())
                {
                    var sf = ScheduleManager.CreateServiceFileInfo(fi.FullName);
                    sf.ProjectId = this.run.ProjectInfo.ProjectId;
                    sf.RunResultId = resultID;
                    service.SaveResultFile(sf);
                }
            }
        }
        /// <summary>
        /// Releases used resources and kills run process.
        /// </summary>
        public void Dispose()
        {
            // Kills the runner process, disconnects the controller, clears all run state and the
            // static instance so Engine builds a new one, then forces a garbage collection.
            if (runnerProcess != null)
                runnerProcess.Kill();

            if (this.rc != null)
                this.rc.Disconnect();
            runner = null;
            runnerProcess = null;
            rc = null;
            runResult = null;
            run = null;
            GC.Collect();
        }
    }
}
