/*
 * Builds the Results folder node of the project tree, which turns run results into RunResultNode
 * children and keeps a lightweight LightRunResult record for each one it reads. ReloadResults
 * clears the node and then draws results from three sources: top-level .aiiresult files in the
 * folder, local test-list results from the combinator and, when a storage URI is given, cloud
 * results. LoadResultsForTimespan later builds nodes from the LightResults recorded by the last
 * reload without rescanning the disk. Both methods hold the same lock and reset a shared interrupt
 * flag, which InterruptLoadingResults sets to stop a scan already in progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Repository;
using ArtOfTest.WebAii.Design.Repository.TestListResults;
using Autofac;
using Telerik.TestStudio.Shared.Storage.Cloud;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    /// <summary>
    /// Represents Results folder items on explorer tree
    /// </summary>
    public class ResultsFolderNode : FileBasedNodeCollection
    {
        /// <summary>
        /// This name also appears in FolderNode.HIDDEN_FOLDERS.
        /// </summary>
        public static readonly string RESULTSFOLDER_FILENAME = "Results";

        /// <summary>
        /// Held for the whole of ReloadResults and LoadResultsForTimespan, so two loads on one node
        /// never interleave.
        /// </summary>
        private object updatingResultsLock = new object();
        /// <summary>
        /// Set by InterruptLoadingResults and reset when a reload or timespan load starts, so it
        /// only stops a scan loop that is already running on this node.
        /// </summary>
        private bool interruptLoading;
        private readonly ITestListResultCombinator combinator;
        private readonly Func<Uri, CloudStorageCredentials> credsFactory;
        /// <summary>
        /// Built once per process by the static constructor and shared by every instance.
        /// </summary>
        private static readonly IContainer container;

        private static ITestListResultCombinator GetTestListResultCombinator() => container.Resolve<ITestListResultCombinator>();

        private static Func<Uri, CloudStorageCredentials> GetCredentialsFactory() => container.Resolve<Func<Uri, CloudStorageCredentials>>();

        /// <summary>
        /// Registers ResultsModule, and every instance resolves its combinator and credentials
        /// factory from it.
        /// </summary>
        static ResultsFolderNode()
        {
            ContainerBuilder builder = new ContainerBuilder();

            builder.RegisterModule<ResultsModule>();
            
            container = builder.Build();
            
        }

        /// <summary>
        /// Each instance resolves its own combinator and factory, including the temporary folder
        /// nodes created inside the load methods.
        /// </summary>
        public ResultsFolderNode(FileBasedNodeCollection parent, string path)
            : base(parent, path)
        {
            this.combinator = GetTestListResultCombinator();
            this.credsFactory = GetCredentialsFactory();
            this.LightResults = new List<LightRunResult>();
        }


        /// <summary>
        /// Builds a new filtered list from Children on each access, so callers get a snapshot
        /// rather than a live view.
        /// </summary>
        public List<RunResultNode> ResultNodes
        {
            get
            {
                return this.Children.OfType<RunResultNode>().ToList();
            }
        }

        /// <summary>
        /// Utilizatout pentru a menține starea rezultatelor fără a le citi de pe disk.
        /// </summary>
        internal List<LightRunResult> LightResults { get; set; }
        
        /// <summary>
        /// Helper comparer, used to keep results sorted by end time.
        /// </summary>
        internal class RunResultEndTimeComparer : IComparer<RunResultNode>
        {
            /// <summary>
            /// Sorts ascending by end time and needs LightRunResult set on both nodes.
            /// </summary>
            public int Compare(RunResultNode a, RunResultNode b)
            {
                return DateTime.Compare(a.LightRunResult.EndTime, b.LightRunResult.EndTime);
            }
        }
        
        #region Methods

        /// <summary>
        /// Interrupts a process that may be in progress of scanning through RunResults dir and updating the FileBasedNodeCollection
        /// </summary>
        internal void InterruptLoadingResults()
        {
            // Takes no lock, so it can land while a load holds the lock; the loops check it before
            // each result.
            this.interruptLoading = true;
        }
        
        /// <summary>
        /// Refresh the test list results from disk
        /// </summary>
        public void Refresh()
        {
            // A MinValue-to-MaxValue range keeps every local result, and a null URI skips the
            // cloud phase.
            this.ReloadResults(System.DateTime.MinValue, System.DateTime.MaxValue, null);
        }
        
        /// <summary>
        /// Reload Results from a give timespan only.
        /// CALLER is responsible for adding returned result to the project explorer!
        /// </summary>
        /// <param name="startDate">The Start date of timespan</param>
        /// <param name="endDate">The End date of timespan</param>
        internal List<RunResultNode> ReloadResults(DateTime startDate, DateTime endDate, Uri storageServiceuri)
        {
            lock (this.updatingResultsLock) {
                // Resetting here means an interrupt issued before this call has no effect on it.
                this.interruptLoading = false;
                // Do not try to repopulate if folder is gone
                if (!Directory.Exists(this.FilePath))
                {
                    // Returns early, leaving the existing children and LightResults untouched.
                    return new List<RunResultNode>();
                }

                // and de-register all existing nodes
                foreach (RunResultNode node in this.ResultNodes)
                {
                    node.CancelDownload();
                }

                // Empties Children and LightResults before the rescan, so LightResults ends up
                // holding exactly what this pass reads.
                this.ReleaseResults();

                // this check is done to avoid double entries if the run result
                // got in the folder but was already selected for loading
                HashSet<Guid> resultIds = new HashSet<Guid>();

                // Collected separately and added to Children only after every phase finishes.
                var resultNodes = new List<RunResultNode>();

                // Only files directly in the folder are read; subfolders are not searched.
                foreach (string runResultPath in Directory.GetFiles(this.FilePath, "*.aiiresult"))
                {
                    if (this.interruptLoading)
                    {
                        // By this point ReleaseResults has already emptied the node, so an
                        // interrupted reload leaves it with no children.
                        return new List<RunResultNode>();
                    }

                    // avoid readding when that result is already there
                    if ((this.ResultNodes != null) && (this.ResultNodes.FirstOrDefault(node => node.FilePath == runResultPath) != null))
                    {
                        continue;
                    }
                    Host.SetHostStatus("Reading result file " + runResultPath);
                    LightRunResult lightResult = new LightRunResult(runResultPath);
                    // Recorded even when the result falls outside the range, so
                    // LoadResultsForTimespan can reach it later.
                    this.LightResults.Add(lightResult);
                    // The range is inclusive, so a result ending exactly at endDate is kept.
                    if (startDate > lightResult.EndTime || lightResult.EndTime > endDate)
                    {
                        continue;
                    }

                    lightResult.Initialize(false);

                    RunResultNode resultNode = new RunResultNode(this, runResultPath);
                    resultNode.LightRunResult = lightResult;
                    // Recording the id lets the test-list and cloud phases skip the same run.
                    resultIds.Add(lightResult.Id);
                    resultNodes.Add(resultNode);
                }

                Host.SetHostStatus("Done");
                // A placeholder parent for test-list result folders; it is never added to
                // Children.
                var testListFolderNode = new ResultsFolderNode(this, "TestList");
                // Requires the parent to be a ProjectNode; with any other parent the as-cast gives
                // null and this line throws.
                var project = ((this.Parent as ProjectNode).Project);
                // Runs the async load on the thread pool and blocks on Result while the lock is
                // held, so its continuations do not need the calling thread.
                foreach (RunResult runResult in Task.Run(async () => await this.combinator.LoadLocalTestListResultsAsync(project)).Result)
                {
                    // avoid duplicates
                    if (!resultIds.Add(runResult.Id))
                    {
                        // do not invoke this line!
                        TraceInfo.Execution.WriteLine(
                            "This line should never be called; result ID {0} is a duplicate",
                            runResult.Id.ToString());
                        continue;
                    }
                    // Built from the loaded RunResult rather than from a file path.
                    LightRunResult lightResult = new LightRunResult(runResult);
                    this.LightResults.Add(lightResult);
                    if (startDate > lightResult.EndTime || lightResult.EndTime > endDate)
                    {
                        continue;
                    }

                    // Each result gets its own folder node for its directory, placed under the
                    // placeholder TestList node.
                    RunResultNode resultNode = new RunResultNode(new ResultsFolderNode(testListFolderNode, Path.GetDirectoryName(runResult.FileName)), runResult.FileName, runResult,
                        combinator);
                    resultNode.LightRunResult = lightResult;
                    resultNodes.Add(resultNode);
                }

                if (storageServiceuri != null)
                {
                    var creds = this.credsFactory(storageServiceuri);

                    foreach (var runResult in Task.Run(
                        async () => await this.combinator.LoadCloudTestListResultsAsync(creds, project)).Result)
                    {
                        // avoid duplicates
                        if (!(resultIds.Add(runResult.Id) || runResult.IsManual))
                        {
                            continue;
                        }

                        LightRunResult lightResult = new LightRunResult(runResult);

                        lightResult.IsCloudResult = true;

                        this.LightResults.Add(lightResult);

                        // An unfinished run has no real end time, so the range check uses its
                        // start time; a run still in progress that started inside the range is
                        // kept.
                        if (!runResult.IsComplete)
                        {
                            runResult.EndTime = runResult.StartTime;
                        }

                        if (startDate > runResult.EndTime || runResult.EndTime > endDate)
                        {
                            continue;
                        }

                        // Cloud nodes sit directly under this folder and carry the credentials
                        // used to load them.
                        RunResultNode resultNode =
                            new RunResultNode(this, runResult.FileName, runResult, combinator,
                                creds);
                        resultNode.LightRunResult = lightResult;
                        resultNodes.Add(resultNode);
                    }
                }
                // set new child nodes

                foreach (var node in resultNodes)
                {
                    this.Children.Add(node);
                }

                return resultNodes;
            }
        }
        /// <summary>
        /// Reuses the LightResults from the last ReloadResults and adds nodes without clearing
        /// existing ones. Unlike ReloadResults, both bounds are exclusive, so a result ending
        /// exactly at startDate or endDate is not loaded here.
        /// </summary>
        internal List<RunResultNode> LoadResultsForTimespan(DateTime startDate, DateTime endDate, Uri storageServiceuri)
        {
            lock (this.updatingResultsLock)
            {
                this.interruptLoading = false;
                var resultNodes = new List<RunResultNode>();

                List<LightRunResult> lightResultsToLoad = this.LightResults.Where(result => startDate < result.EndTime && result.EndTime < endDate).ToList();
                var testListFolderNode = new ResultsFolderNode(this, "TestList");

                // Stays null when no URI is given and is then passed to the nodes as null.
                CloudStorageCredentials creds = null;
                
                if (storageServiceuri != null)
                {
                    creds = this.credsFactory(storageServiceuri);
                }

                foreach (LightRunResult lightResult in lightResultsToLoad)
                {

                    if (this.interruptLoading)
                    {
                        // Nodes built so far are dropped and none are added to Children.
                        return new List<RunResultNode>();
                    }

                    // avoid readding when that result is already there
                    if ((this.ResultNodes != null) && (this.ResultNodes.FirstOrDefault(node => 
                        node.Matches(lightResult)) != null))
                    {
                        continue;
                    }
                    Host.SetHostStatus("Reading result file " + lightResult.FilePath);
                    lightResult.Initialize(false);
                    // Whether the full run result is in memory after initialization decides which
                    // kind of node is built.
                    if (lightResult.IsRunResultLoaded)
                    {
                        RunResultNode resultNode = new RunResultNode(
                            new ResultsFolderNode(
                                testListFolderNode,
                                Path.GetDirectoryName(lightResult.FilePath)),
                            lightResult.FilePath,
                            lightResult.RunResult,
                            combinator,
                            creds);
                        resultNodes.Add(resultNode);
                    }
                    else
                    {
                        // Without a loaded run result, a plain file-based node is created under
                        // this folder.
                        RunResultNode resultNode = new RunResultNode(this, lightResult.FilePath);
                        resultNode.LightRunResult = lightResult;
                        resultNodes.Add(resultNode);
                    }

                }

                Host.SetHostStatus("Done");
                foreach (var node in resultNodes)
                {
                    this.Children.Add(node);
                }

                return resultNodes;
            }
        }   
        
        /// <summary>
        /// Releases all run result nodes.
        /// Used when we refresh the ProjectModel and
        /// don't want to keep the run result nodes in the
        /// model (not in use!).
        /// </summary>
        internal void ReleaseResults()
        {
            // Clearing LightResults as well leaves LoadResultsForTimespan with nothing to load
            // until the next ReloadResults.
            foreach(RunResultNode node in this.ResultNodes)
            {
                node.Release();
            }

            // Removes every child, not only the RunResultNodes released above.
            this.Children.Clear();
            this.LightResults.Clear();
        }

        #endregion //Methods


    }
}
