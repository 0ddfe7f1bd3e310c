/*
 * Represents one saved test-list run result as a node in the project tree. It holds a
 * LightRunResult summary and, when a full result is given, a RunResult. Renaming goes through
 * SaveFile to rewrite the result file. DeleteFile removes the data either through the combinator
 * or through host file deletion, then unlinks the node from its results folders and raises a
 * deleted event. The async members look up or build a TestListResultTransport keyed by
 * DispatchGroupId, load per-test results from local storage, or download through the combinator.
 * Lookups and downloads share one cancellation token source, which CancelDownload swaps out. Most
 * members dereference _lightResult, so a node built from only parent and path needs LightRunResult
 * assigned before they are used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Properties;
using ArtOfTest.WebAii.Design.Repository.TestListResults;
using System.Threading;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Shared.Storage.Local;
using Telerik.TestStudio.Shared.Communication.Transports;
using System.Threading.Tasks;
using Telerik.TestStudio.Shared.Storage.Cloud;
using Telerik.TestStudio.Interfaces.Serialization;

namespace ArtOfTest.WebAii.Design.ProjectModel
{
    using Resources = ArtOfTest.WebAii.Design.Properties.Resources;

    public class RunResultNode : FileBasedNode
    {
        /// <summary>
        /// These static image arrays are shared by all nodes, and every constructor call overwrites
        /// them from the resources.
        /// </summary>
        internal static byte[] TestPassImageBytes;
        internal static byte[] TestFailImageBytes;
        internal static byte[] TestNotRunImageBytes;
        internal static byte[] StepPassImageBytes;
        internal static byte[] StepFailImageBytes;
        internal static byte[] StepNotRunImageBytes;

        private LightRunResult _lightResult;
        private RunResult _result;

        /// <summary>
        /// When this is true, FriendlyName shows the base file-based name instead of the result
        /// name plus start time. It is set by the LightRunResult setter or after a successful
        /// rename, and it is never cleared.
        /// </summary>
        private bool useBaseName;
        /// <summary>
        /// This is true only while the FriendlyName setter runs SaveFile, which passes its negation
        /// to SaveToResultFile.
        /// </summary>
        private bool saveOnRename;
        private readonly ITestListResultCombinator _combinator;
        private readonly CloudStorageCredentials _creds;
        /// <summary>
        /// One token source serves the storage lookup and the combinator download; CancelDownload
        /// replaces it.
        /// </summary>
        private CancellationTokenSource _cancelTokenSource = new CancellationTokenSource();

        internal RunResultNode(FileBasedNodeCollection parent, string path)
            : base(parent, path)
        {
            TestPassImageBytes = Utils.BitmapToBinary(Resources.testPassed_16);
            TestFailImageBytes = Utils.BitmapToBinary(Resources.testFailed_16);
            TestNotRunImageBytes = Utils.BitmapToBinary(Resources.testNotRun_16);


            StepPassImageBytes = Utils.BitmapToBinary(Resources.Pass);
            StepFailImageBytes = Utils.BitmapToBinary(Resources.Fail);
            StepNotRunImageBytes = Utils.BitmapToBinary(Resources.notRun_16);
        }
        /// <summary>
        /// The given result is kept both directly and wrapped in a new LightRunResult.
        /// </summary>
        internal RunResultNode(FileBasedNodeCollection parent, string path, RunResult result)
            : this(parent, path)
        {
            _result = result;
            _lightResult = new LightRunResult(result);
        }

        /// <summary>
        /// The combinator switches DeleteFile and DownloadResultAsync to combinator calls; creds
        /// may be null.
        /// </summary>
        internal RunResultNode(FileBasedNodeCollection parent, string path, RunResult result, ITestListResultCombinator combinator, CloudStorageCredentials creds = null)
            : this(parent, path, result)
        {
            _combinator = combinator;
            _creds = creds;
        }

        internal RunResult RunResult
        {
            get
            {
                // The light result's copy wins over _result. The two can diverge, because
                // UpdateRunResultFromCache and DownloadResultAsync replace only the light result's
                // copy.
                if (_lightResult != null)
                    return _lightResult.RunResult;
                return _result;
            }
            set
            {
                // The setter writes both places so the getter and GetCombinedMachineAssignmentList
                // see the same value.
                if (_lightResult != null)
                    _lightResult.RunResult = value;

                _result = value;
            }
        }

        internal LightRunResult LightRunResult
        {
            get { return _lightResult; }
            set
            {
                _lightResult = value;
                // For example, a Filename named "Smoke" plus an extension, with a light result
                // named "Smoke", sets useBaseName. Assigning null throws here.
                if (_lightResult.Name.Equals(Path.GetFileNameWithoutExtension(Filename)))
                    useBaseName = true;
            }
        }
        /// <summary>
        /// Update RunResult to be cached one
        /// </summary>
        /// <param name="cachedResult"></param>
        public void UpdateRunResultFromCache(RunResult cachedResult)
        {
            // A cached copy replaces the current one only if the current one is not cached yet, so
            // an existing cached result is kept.
            if (cachedResult.IsCached && !_lightResult.RunResult.IsCached)
            {
                _lightResult.RunResult = cachedResult;
            }
        }


        public override string FriendlyName
        {
            get
            {
                if (useBaseName)
                    return base.FriendlyName;

                // The result is the light result name, then the local short date and local short
                // time of the start, separated by spaces.
                DateTime startTime = _lightResult.StartTime.ToLocalTime();
                return _lightResult.Name + ' ' + startTime.ToShortDateString() + ' ' + startTime.ToShortTimeString();
            }
            set
            {
                // The new value is compared with the computed display name, so setting the current
                // text does nothing.
                if (FriendlyName != value)
                {
                    base.FriendlyName = value;
                    // Reading the base name back detects whether the base setter accepted the
                    // rename. Only then are the result's Name and FileName changed and the file
                    // saved.
                    if (base.FriendlyName == value)
                    {
                        _lightResult.RunResult.Name = value;
                        _lightResult.RunResult.FileName = value;
                        saveOnRename = true;
                        // The finally block resets the flag even if saving throws, so later
                        // SaveFile calls pass the normal third argument.
                        try
                        {
                            SaveFile();
                        }
                        finally
                        {
                            saveOnRename = false;
                        }
                        useBaseName = true;
                    }
                }
            }
        }

        public override ProjectNode ContainingProject
        {
            // Parent must be a ResultsFolderNode, or the cast throws.
            get { return ((ResultsFolderNode)Parent).ContainingProject; }
        }

        public bool SaveFile()
        {
            // Since we are dirtying a file under source control, let's check it out here
            Project project = ContainingProject.Project;
            try
            {
                Host.EditControlledNode(this, true, false); // Checkout the file if needed. Also update writable flags is needed and attempt to save any open designer immediatly
                // The result is written as JSON under the project's full path. The third argument
                // is false only during a rename.
                _lightResult.RunResult.SaveToResultFile(project.ProjectFullPath, false, !saveOnRename, true, ArtOfTest.Common.Design.FileFormat.Json);

                return true;
            }
            catch
            {
                // Any failure, including in the checkout, is logged and reported as false instead
                // of thrown.
                Host.LogMessage(string.Format("Error saving project '{0}' run result '{1}'.", project.Name, FilePath), true);
                return false;
            }
        }

        public bool DeleteFile(out string error)
        {
            // The pass state is read before any deletion, while the light result is still intact.
            bool isFailedRunResult = !_lightResult.IsPassed;
            var success = true;
            error = string.Empty;
            // The combinator path is used only when a combinator exists and the result has a
            // ResultsPath. Wait blocks the caller until the async deletion ends, and it does not
            // change success or error.
            if (_combinator != null && !string.IsNullOrWhiteSpace(_lightResult.RunResult.ResultsPath))
            {
                Task.Run(async () =>
                {
                    await _combinator.DeleteResult(_lightResult.RunResult, ContainingProject.Project, _creds);
                }).Wait();
            }
            else
            {
                Host.DeleteControlledFile(Repository, FilePath, true);
                // Extra resources are deleted only for failed results, and only their outcome can
                // set success to false.
                if (isFailedRunResult)
                    success = RunResult.DeleteResources(FilePath, out error);
            }
            // The node is removed from the project's root results folder first.
            var resultFolder = Orchestrator.Current.Project.RootNode.Results;
            if (resultFolder != null)
            {
                resultFolder.Children.Remove(this);
                resultFolder.LightResults.Remove(LightRunResult);
            }
            // If the node sits in a different results folder, it is also removed from that parent.
            if (Parent != resultFolder)
            {
                resultFolder = Parent as ResultsFolderNode;
                resultFolder.Children.Remove(this);
                resultFolder.LightResults.Remove(LightRunResult);
            }
            // The deleted event is raised whether or not resource deletion succeeded.
            Host.FireRunResultDeleted(new ArtOfTest.WebAii.Design.EventArguments.LightRunResultEventArgs(LightRunResult));
            return success;
        }

        public async Task<TestListResultTransport> GetTestListResultAsync()
        {
            // With a dispatch id, the stored list result under the project's Results\TestList
            // folder is looked up first. If none is found, one is built from the run result with
            // the same id.
            if (_lightResult.RunResult.DispatchGroupId != Guid.Empty)
            {
                var pathBuilder = new LocalTestListResultPathBuilder(new FileReaderWriterSync(), new[] { ContainingProject.FilePath, "Results\\TestList" });

                var testListRepositoryLocal = new LocalStorageRepository<IStorageDocument<TestListResultTransport>, TestListResultTransport>(new FileReaderWriterSync(), pathBuilder);
                var listResult = await testListRepositoryLocal.GetSingle(d => d.Data.Id == _lightResult.RunResult.DispatchGroupId, _cancelTokenSource.Token);
                if (listResult != null)
                    return listResult.Data;

                return new TestListResultTransport
                {
                    Id = _lightResult.RunResult.DispatchGroupId,
                    EndTime = _lightResult.RunResult.EndTime,
                    StartTime = _lightResult.RunResult.StartTime,
                    TestListName = _lightResult.RunResult.Name,
                    IsFinished = true,
                    ExpectedTestCount = _lightResult.RunResult.TestResults.Count,
                    TestListId = _lightResult.RunResult.TestListId,
                    ProjectId = ContainingProject.Project.Id,
                    IsManual = _lightResult.RunResult.IsManual,
                    IsPassed = _lightResult.RunResult.PassedResult,
                    IsRerun = _lightResult.RunResult.IsRerun,
                    HasWarnings = _lightResult.RunResult.HasWarnings
                };
            }

            // With no dispatch id, a transport with a new Guid is built from the run result.
            var newResult = new TestListResultTransport
            {
                Id = Guid.NewGuid(),
                EndTime = _lightResult.RunResult.EndTime,
                StartTime = _lightResult.RunResult.StartTime,
                TestListName = _lightResult.RunResult.Name,
                IsFinished = true,
                ExpectedTestCount = _lightResult.RunResult.TestResults.Count,
                TestListId = _lightResult.RunResult.TestListId,
                ProjectId = ContainingProject.Project.Id,
                IsManual = _lightResult.RunResult.IsManual,
                IsPassed = _lightResult.RunResult.PassedResult,
                IsRerun = _lightResult.RunResult.IsRerun,
                HasWarnings = _lightResult.RunResult.HasWarnings
            };
            // The new id is written back onto the run result, so later calls take the lookup
            // branch.
            _lightResult.RunResult.DispatchGroupId = newResult.Id;
            return newResult;
        }

        public async Task<IQueryable<IStorageDocument<RunResult>>> GetIndividualRunResultsAsync()
        {
            // old results path test-list/{dispatchId}/{subfiles}
            LocalRunResultPathBuilder pathBuilder = null;
            // A folder named after the dispatch id under Results\TestList marks the older layout.
            // Otherwise the results are read through the Results folder and the result's FileName.
            if (Directory.Exists(Path.Combine(ContainingProject.FilePath, "Results\\TestList",
                _lightResult.RunResult.DispatchGroupId.ToString())))
            {
                pathBuilder = new LocalRunResultPathBuilder(new FileReaderWriterSync(), new[]
                {ContainingProject.FilePath, "Results\\TestList", _lightResult.RunResult.DispatchGroupId.ToString()});
            }
            else
            {
                pathBuilder = new LocalRunResultPathBuilder(new FileReaderWriterSync(), true, ContainingProject.FilePath, "Results", _lightResult.RunResult.FileName);
            }

            var runResultStorageLocal = new LocalStorageRepository<IStorageDocument<RunResult>, RunResult>(new FileReaderWriterSync(), pathBuilder,
                () => new SerializerService());
            var queryableRunResults = await runResultStorageLocal.All();
            foreach (var runResult in queryableRunResults)
            {
                // Every loaded result's ResultsPath is pointed at the parent folder before the
                // query is returned.
                runResult.Data.ResultsPath = Parent.FilePath;
            }
            return queryableRunResults;
        }

        public void CancelDownload()
        {
            // One token source serves all downloads and lookups of this node. Once cancelled, it
            // is replaced by a fresh one for later calls.
            var cancelled = _cancelTokenSource;
            // The field is swapped before Cancel, so anything reading it afterwards gets a token
            // that is not cancelled.
            _cancelTokenSource = new CancellationTokenSource();
            cancelled.Cancel();
        }

        public async Task<RunResult> DownloadResultAsync(bool getAttachments, bool assignToRunResultNode = true)
        {
            RunResult runResult = null;
            // Without a combinator nothing is downloaded, and null is returned.
            if (_combinator != null)
            {
                runResult = await _combinator.LoadSingleResult(_creds, ContainingProject.Project, _lightResult.RunResult.DispatchGroupId,
                    _lightResult.RunResult.IsCloudResult, _cancelTokenSource.Token, getAttachments);
                if (runResult != null)
                {
                    // Marking the result cached keeps UpdateRunResultFromCache from replacing it
                    // later.
                    runResult.IsCached = true;
                    //we may need to download computer/desktop location test runstep data from cloud and assign it to the RunResult that will be
                    //run by TTFClient, otherwise not needed
                    if (assignToRunResultNode)
                        _lightResult.RunResult = runResult;
                }
            }
            return runResult;
        }

        #region Assignments
        internal string GetCombinedMachineAssignmentList()
        {
            // This reads _result, not the light result's copy, and returns an empty string when no
            // full result was given.
            if (_result != null)
                return _result.GetCombinedMachineAssignmentList();

            return string.Empty;
        }

        #endregion

        internal void Release()
        {
            // Only a directly held full result is released.
            if (_result != null)
                _result.Release();
        }
        internal bool Matches(LightRunResult lightResult)
        {
            // A light result with a file path is matched by path; otherwise it is matched by Id.
            if (!string.IsNullOrEmpty(lightResult.FilePath))
            {
                return FilePath == lightResult.FilePath;
            }
            else
            {
                return lightResult.Id == LightRunResult.Id;
            }
        }
    }
}
