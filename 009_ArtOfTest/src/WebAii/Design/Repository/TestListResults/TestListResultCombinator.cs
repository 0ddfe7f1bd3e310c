/*
 * Builds RunResult objects from stored test list results, using a local or a cloud data bus chosen
 * for each call. List loads turn every test list result document into a metadata-only RunResult.
 * Single loads also download the run results and performance results for the document's id, attach
 * each performance result to the test results whose profiler path matches, merge the run results
 * in start-time order, add load-test results from a plugin adapter and then build the summary. The
 * adapter is found once, from an already loaded assembly or from the Plugins folder, and kept in a
 * field for later calls. Deletion uses the same local/cloud choice, based on the result's
 * IsCloudResult flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Telerik.TestingFramework.Extensions;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.ProjectModel;
using Autofac.Features.Indexed;
using Telerik.TestStudio.Interfaces.Profiler;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage;
using Telerik.TestStudio.Shared.Storage.Cloud;

namespace ArtOfTest.WebAii.Design.Repository.TestListResults
{
    /// <summary>
    /// Handles the logic of combining TestListResult instances and RunResult instances which are part of the same dispatch group in order to build legacy result structure.
    /// </summary>
    public class TestListResultCombinator : ITestListResultCombinator
    {
        /// <summary>
        /// Both factories turn a project path and optional credentials into a data bus; which one
        /// is used decides where results are read from or deleted.
        /// </summary>
        private readonly Func<TestListResultDataBusParams, ITestListResultDataBus> _localDataBusFactory;
        private readonly Func<TestListResultDataBusParams, ITestListResultDataBus> _cloudDataBusFactory;
        private readonly IFileReaderWriterSync _fileReaderWriter;
        /// <summary>
        /// Filled lazily by GetLoadResultsAsync and reused afterwards; it stays null until a lookup
        /// succeeds.
        /// </summary>
        private ITestListResultLoaderAdapter _loadResultsAdapter;


        public TestListResultCombinator(IIndex<StorageType, Func<TestListResultDataBusParams, ITestListResultDataBus>> dataBusFactoryFinder, IFileReaderWriterSync fileReaderWriter)
        {
            // Both factories are looked up once here from the keyed index, by storage type.
            _localDataBusFactory = dataBusFactoryFinder[StorageType.Local];
            _cloudDataBusFactory = dataBusFactoryFinder[StorageType.Cloud];
            _fileReaderWriter = fileReaderWriter;
        }

        public async Task DeleteResult(RunResult runResult, Project project, CloudStorageCredentials creds)
        {
            var job = new TestListResultDataBusParams
            {
                ProjectPath = project.ProjectFullPath,
                Credentials = creds
            };

            ITestListResultDataBus dataBus;

            // ResultsPath was set by GetResultMetadata: the storage document id for cloud results
            // and the result Id as a string for local ones, so it matches the bus chosen here.
            if (runResult.IsCloudResult)
            {
                dataBus = _cloudDataBusFactory.Invoke(job);
            }
            else
            {
                dataBus = _localDataBusFactory.Invoke(job);
            }

            await dataBus.DeleteTestListResult(runResult.ResultsPath);
        }


        public async Task<IEnumerable<RunResult>> LoadResultsForSingleJobRun(Telerik.TestStudio.Shared.Communication.Transports.Job job, IEnumerable<Guid> testListResultTransportIds, CancellationToken token)
        {
            var dataBusSettings = new TestListResultDataBusParams
            {
                ProjectPath = job.ProjectInfo.ProjectSourceLocation,
                Credentials = job.Credentials
            };

            ITestListResultDataBus dataBus;
            // Cloud and Persistent path types both read through the cloud bus; every other path
            // type uses the local bus.
            if (job.PathType.In(PathType.Cloud, PathType.Persistent))
            {
                dataBus = _cloudDataBusFactory.Invoke(dataBusSettings);
            }
            else
            {
                dataBus = _localDataBusFactory.Invoke(dataBusSettings);
            }

            var results = new List<RunResult>();

            // An id with no document, or one whose combined result comes back null, is skipped, so
            // the returned list can be shorter than the id list.
            foreach (var testListResultTransportId in testListResultTransportIds)
            {
                var document = await dataBus.DownloadTestListResultAsync(testListResultTransportId, token);

                if (document == null)
                {
                    continue;
                }

                // All three attachment flags are on here, whereas LoadSingleResult sets all three
                // from its getAttachments argument.
                var attachmentSettings = new AttachmentDownloadSettings(true, true, true);

                var result = await GetCombinedResultAsync(dataBus, dataBusSettings, document, attachmentSettings, token);

                if (result != null)
                {
                    results.Add(result);
                }
            }

            return results;
        }


        /// <summary>
        /// Loads the all the test list results using the local data bus.
        /// </summary>
        public async Task<IEnumerable<RunResult>> LoadLocalTestListResultsAsync(Project project)
        {
            // Local loads set no credentials; only the project path is used.
            var job = new TestListResultDataBusParams
            {
                ProjectPath = project.ProjectFullPath
            };

            var dataBus = _localDataBusFactory.Invoke(job);

            return await DownloadResultsAsync(dataBus, job, project.Id);
        }


        /// <summary>
        /// Loads the all the test list results using the cloud data bus.
        /// </summary>
        public async Task<IEnumerable<RunResult>> LoadCloudTestListResultsAsync(CloudStorageCredentials creds,
            Project project, Expression<Func<IStorageDocument<TestListResultTransport>, bool>> query = null)
        {
            var job = new TestListResultDataBusParams
            {
                ProjectPath = project.ProjectFullPath,
                Credentials = creds
            };

            var dataBus = _cloudDataBusFactory.Invoke(job);

            return await DownloadResultsAsync(dataBus, job, project.Id, query);
        }


        /// <summary>
        /// Loads the single result using a specific databus
        /// </summary>
        public async Task<RunResult> LoadSingleResult(CloudStorageCredentials creds, Project project, Guid dispatchGroupId, bool isCloudResult, CancellationToken token, bool getAttachments)
        {
            var job = new TestListResultDataBusParams
            {
                Credentials = creds,
                ProjectPath = project.ProjectFullPath
            };

            ITestListResultDataBus dataBus;

            if (isCloudResult)
            {
                dataBus = _cloudDataBusFactory.Invoke(job);
            }
            else
            {
                dataBus = _localDataBusFactory.Invoke(job);
            }

            // The dispatch group id is used as the test list result id; GetResultMetadata sets
            // DispatchGroupId equal to Id, so the two are the same value.
            var document = await dataBus.DownloadTestListResultAsync(dispatchGroupId, token);

            if (document == null)
            {
                TraceInfo.Execution.WriteLine("Unable to load cloud result for group " + dispatchGroupId);

                return null;
            }

            var attachmentSettings = new AttachmentDownloadSettings(getAttachments, getAttachments, getAttachments);

            var combinedResult = await GetCombinedResultAsync(dataBus, job, document, attachmentSettings, token);

            // A null combined result is still returned to the caller after the trace line.
            if (combinedResult == null)
            {
                TraceInfo.Execution.WriteLine("Unable to download results for dispatch group {0}", dispatchGroupId);
            }

            return combinedResult;
        }

        /// <summary>
        /// Downloads the results using the specific databus.
        /// </summary>
        private async Task<IEnumerable<RunResult>> DownloadResultsAsync(ITestListResultDataBus dataBus, TestListResultDataBusParams job, Guid projectId, Expression<Func<IStorageDocument<TestListResultTransport>, bool>> query = null)
        {
            var retList = new List<RunResult>();

            // All documents for the project are downloaded; the optional query then narrows them,
            // and a null query keeps every document.
            var allTestListResults = await dataBus.DownloadTestListResultsForProjectAsync(projectId);

            if (query != null)
            {
                allTestListResults = allTestListResults.Where(query);
            }

            foreach (var testListResultDocument in allTestListResults)
            {
                // Only the transport document's own fields are copied, so TestResults stays empty
                // in list results.
                var resultMetadata = GetResultMetadata(testListResultDocument, dataBus.StorageType);
                retList.Add(resultMetadata);
            }

            return retList;
        }

        private async Task<RunResult> GetCombinedResultAsync(ITestListResultDataBus dataBus, TestListResultDataBusParams job, IStorageDocument<TestListResultTransport> testListResultDocument, IAttachmentDownloadSettings attachmentSettings, CancellationToken token)
        {
            var testListResult = testListResultDocument.Data;

            // If either the run result download or the performance download returns null, the
            // whole combination stops and returns null.
            var runResultDocuments = await dataBus.DownloadRunResultsAsync(testListResult.Id, token, attachmentSettings);

            if (runResultDocuments == null)
            {
                return null;
            }

            var perfResultDocuments = await dataBus.DownloadPerfResultAsync(testListResult.Id, token);

            if (perfResultDocuments == null)
            {
                return null;
            }

            var perfResults = perfResultDocuments.Select(d => d.Data).ToList();
            MatchPerfResultsWithRunResults(runResultDocuments, perfResults);

            // Documents with null Data sort last through DateTime.MaxValue; starts t2, null, t1
            // become t1, t2, null, and GetMergedResult then skips the null one.
            var orderedRunResults = runResultDocuments.OrderBy((d) => d.Data != null ? d.Data.StartTime : DateTime.MaxValue);
            var combinedResult = GetMergedResult(testListResultDocument, orderedRunResults, dataBus.StorageType);

            var loadResults = await GetLoadResultsAsync(dataBus.StorageType, job, testListResult.Id);
            // Load-test results go after the ordered run results.
            combinedResult.TestResults.AddRange(loadResults);

            // The summary is built after load results are added, so its counts include them.
            combinedResult.GenerateResultSummary();
            return combinedResult;
        }

        private void MatchPerfResultsWithRunResults(IQueryable<IStorageDocument<RunResult>> runResultDocuments, List<ResultsFileXmlRoot> perfResults)
        {
            // With no performance results, the test results' PerfResult values are left as they
            // are.
            if (perfResults.Count == 0)
            {
                return;
            }

            foreach (var runResultDocument in runResultDocuments)
            {
                if (runResultDocument.Data == null)
                {
                    continue;
                }

                foreach (var testResult in runResultDocument.Data.TestResults)
                {
                    // Each test result's PerfResult is replaced by the first performance result
                    // that matches, or by null if none matches.
                    testResult.PerfResult = perfResults.FirstOrDefault(perfResult =>
                    {
                        IResultFileStoredConfiguration value;
                        // The configuration key is the metadata type's full name with each dot
                        // replaced by "%2E"; a missing key, or a value of another type, counts as
                        // no match.
                        if (perfResult.Configurations
                            .TryGetValue(typeof(ProfilerResultsMetadata).FullName.Replace(".", "%2E"), out value))
                        {
                            var metadata = value as ProfilerResultsMetadata;
                            if (metadata != null)
                            {
                                return MatchPerfTestResult(testResult, metadata._strFilePath);
                            }                            
                        }
                        return false;
                    });
                }
            }
        }

        /// <summary>
        /// Matches when the test result's profiler path equals the file path, ignoring case, or
        /// when any data iteration's nested result matches, searched recursively to any depth.
        /// </summary>
        private bool MatchPerfTestResult(TestResult testResult, string perfFilePath)
        {
            if (String.Equals(testResult.ProfilerResultsPath, perfFilePath, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (testResult.DataIterationResults == null)
            {
                return false;
            }

            foreach (var dataIterationResult in testResult.DataIterationResults)
            {
                if(MatchPerfTestResult(dataIterationResult.Result, perfFilePath))
                {
                    return true;
                }
            }
            return false;
        }

        private RunResult GetResultMetadata(IStorageDocument<TestListResultTransport> testListResultDocument, StorageType storageType)
        {
            var testListResult = testListResultDocument.Data;

            var combinedResult = new RunResult(testListResult.TestListName);
            combinedResult.TestListId = testListResult.TestListId;
            combinedResult.StartTime = testListResult.StartTime;
            combinedResult.Id = testListResult.Id;
            // The transport id is stored both as Id and as DispatchGroupId.
            combinedResult.DispatchGroupId = testListResult.Id;
            combinedResult.IsManual = testListResult.IsManual;
            combinedResult.PassedResult = testListResult.IsPassed;
            combinedResult.Messages = testListResult.Messages;
            combinedResult.MachinesAssigned = testListResult.Machines;
            combinedResult.IsRerun = testListResult.IsRerun;
            combinedResult.HasWarnings = testListResult.HasWarnings;

            // A combined machine name is set only when the machine list is non-empty; otherwise
            // Machine keeps its default.
            if (testListResult.Machines != null && testListResult.Machines.Any())
            {
                combinedResult.Machine = new Machine {NetworkName = combinedResult.GetCombinedMachineAssignmentList()};
            }

            combinedResult.FileName = testListResult.Filename;

            // IsComplete is only set for finished results, and EndTime only when the result is
            // finished and has an end time.
            if (testListResult.IsFinished)
            {
                combinedResult.IsComplete = testListResult.IsFinished;

                if (testListResult.EndTime.HasValue)
                {
                    combinedResult.EndTime = testListResult.EndTime.Value;
                }
            }

            combinedResult.IsCloudResult = storageType == StorageType.Cloud;
            // Cloud results store the storage document id as their path and local results store
            // their Id, which DeleteResult later passes back to the bus.
            combinedResult.ResultsPath = combinedResult.IsCloudResult ? testListResultDocument.Id : combinedResult.Id.ToString();

            return combinedResult;
        }

        private RunResult GetMergedResult(IStorageDocument<TestListResultTransport> testListResultDocument, IQueryable<IStorageDocument<RunResult>> runResultDocuments, StorageType storageType)
        {
            var result = GetResultMetadata(testListResultDocument, storageType);

            foreach (var runResultDocument in runResultDocuments)
            {
                var testRun = runResultDocument.Data;

                if (testRun != null)
                {
                    result.TestResults.AddRange(testRun.TestResults);

                    // Any manual run marks the whole result manual, and the Machine of the last
                    // manual run in order replaces the combined machine name.
                    if (testRun.IsManual)
                    {
                        result.IsManual = true;
                        result.Machine = testRun.Machine;
                    }		        
                }
            }

            return result;
        }


        private async Task<IEnumerable<TestResult>> GetLoadResultsAsync(StorageType storageType, TestListResultDataBusParams job, Guid dispatchGroupId)
        {
            // If the lookup fails, the field stays null, an empty list is returned, and the next
            // call tries the lookup again.
            if (_loadResultsAdapter == null)
            {
                _loadResultsAdapter = GetTestListResultsPackageAdapter("Telerik.TestStudio.Load.dll");

                if (_loadResultsAdapter == null)
                {
                    return new List<TestResult>();
                }
            }
            
            return await _loadResultsAdapter.DownloadAndTransformResultsAsync(storageType, job, dispatchGroupId);
        }


        /// <summary>
        /// The package is first searched for among loaded assemblies by manifest module name,
        /// ignoring case; only when it is absent is it loaded from the Plugins folder under the bin
        /// path.
        /// </summary>
        private ITestListResultLoaderAdapter GetTestListResultsPackageAdapter(string package)
        {
            // Get a list of the currently loaded assemblies.
            var loadedAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            // Is it loaded?
            var assembly = loadedAssemblies.FirstOrDefault(assembly1 => string.Compare(assembly1.ManifestModule.Name, package, true) == 0);
            if (assembly == null)
            {
                var packagesPath = _fileReaderWriter.PathCombine(RegistryConstants.BinPath, "Plugins");

                if (!_fileReaderWriter.DirectoryExists(packagesPath))
                {
                    TraceInfo.Error.WriteLine("Unable to locate the Packages directory ({0}). No Packages will be loaded.".FormatWith(packagesPath));
                    return null;
                }

                var packagePath = _fileReaderWriter.PathCombine(packagesPath, package);
                try
                {
                    // Load the assembly from the given package.
                    assembly = Assembly.LoadFile(packagePath);
                }
                catch (Exception ex)
                {
                    // After a load failure the assembly stays null, so the type search below ends
                    // in its catch block and the method returns null.
                    TraceInfo.Error.ReportException(ex,
                        "Failed to load package \"{0}\".",
                        packagePath);
                }
            }

            // Find the first type that implements the given interface.
            try
            {
                // The first type that implements the adapter interface is created with its
                // parameterless constructor; if no type matches, First throws, the error is logged
                // and null is returned.
                return Activator.CreateInstance(
                    assembly.GetTypes()
                        .First(
                            t =>
                                t.GetInterface(
                                    typeof (ITestListResultLoaderAdapter).ToString()) != null)) as
                    ITestListResultLoaderAdapter;
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex,
                    "Failed instantiate type of ITestListResultLoaderAdapter");
            }

            return null;
        }   
    }
}
