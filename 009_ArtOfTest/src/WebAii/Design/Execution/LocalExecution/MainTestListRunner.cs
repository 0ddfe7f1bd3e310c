using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Execution.LocalExecution
{
    /// <summary>
    /// Runs the test lists the user runs from the IDE's test lists tab on this machine (declared in no file of the first
    /// commit; written from its caller, the test lists explorer's controller): one run at a time, in the background, each
    /// list through the command-line runner (the execution engine), its result written to the project's Results folder.
    /// </summary>
    public class MainTestListRunner
    {
        private volatile bool isRunningTestList;
        private volatile bool abortRequested;

        public bool IsRunningTestList
        {
            get { return this.isRunningTestList; }
        }

        /// <summary>
        /// Whether the lists run in the command-line runner here, which compiles the project in the caller's thread: so
        /// they do unless the host is connected to a remote scheduling server, whose machines may run them.
        /// </summary>
        public static bool IsCommandLineRun(List<TestListNode> testLists, StandaloneHost host)
        {
            return !(host.Orchestrator.ActiveSettings != null
                && host.Orchestrator.ActiveSettings.IsScheduleServerRemote
                && host.SchedulingManager.IsConnectedToServer);
        }

        /// <summary>
        /// Runs the lists one after the other in the background; runStarted is called before the first, runCompleted
        /// after the last (or after an abort, or a failure, which is traced). A run asked for while one runs is ignored.
        /// The lists' tests run without a window of the IDE as their owner (ownerHandle is not used).
        /// </summary>
        public void Run(List<TestListNode> testLists, Project project, IntPtr ownerHandle, Action runStarted, Action runCompleted)
        {
            if (this.isRunningTestList)
            {
                return;
            }

            this.isRunningTestList = true;
            this.abortRequested = false;
            List<TestListNode> lists = testLists.Where(l => l != null).ToList();
            // The runner's out folder: the run result goes into its Results folder, the project's, which the results view reads.
            string outFolder = project.ProjectFullPath;

            Task.Run(() =>
            {
                try
                {
                    if (runStarted != null)
                    {
                        runStarted();
                    }

                    foreach (TestListNode list in lists)
                    {
                        if (this.abortRequested)
                        {
                            TraceInfo.Execution.WriteLine("The test list run was aborted before '{0}'.", list.FriendlyName);
                            break;
                        }

                        int exitCode = new CommandLineRunner(outFolder, null, project.ProjectFullPath).ExecuteTestList(list.FilePath);
                        TraceInfo.Execution.WriteLine("Test list '{0}' finished with exit code {1}.", list.FriendlyName, exitCode);
                    }
                }
                catch (Exception ex)
                {
                    TraceInfo.Execution.ReportException(ex);
                }
                finally
                {
                    this.isRunningTestList = false;
                    if (runCompleted != null)
                    {
                        runCompleted();
                    }
                }
            });
        }

        /// <summary>
        /// Stops the run before its next list; the list that runs finishes.
        /// </summary>
        public void Abort()
        {
            this.abortRequested = true;
        }
    }
}
