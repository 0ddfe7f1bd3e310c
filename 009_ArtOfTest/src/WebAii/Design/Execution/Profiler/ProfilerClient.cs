/*
 * Coordinates one profiling run across the in-process client profiler components and any remote
 * profiler servers, driven by calls from the execution engine. Initialize must run first: it
 * stamps the run metadata, forces the HTTP proxy on, connects to each server that asks for sample
 * data, and initializes the client components. Start, BeforeExecuteStep, AfterExecuteStep and Stop
 * then send each event to the servers and then to the clients, blocking until every handler
 * finishes. Stop gathers client and server samples into a results file at the path computed in
 * Initialize, and TestCompleted copies that path and the results id onto the test result. All
 * calls share static fields set by Initialize, and each public event method does nothing unless
 * profiling was requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution.Profiler.Storage;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestingFramework.Extensions;
using Telerik.TestStudio.Interfaces;
using Telerik.TestStudio.Interfaces.Profiler;
using Telerik.TestStudio.Services.Common.Exceptions;
using Telerik.TestStudio.Shared.Communication;
using Telerik.TestStudio.Shared.Communication.Exceptions;
using Telerik.TestStudio.Shared.Communication.Interfaces;

namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    /// <summary>
    /// The class that interacts with the profiling communication
    /// layer should be a static class that other components can interact with.
    /// This aids in passing communications to the client components as well
    /// as making sure the profiler client has been enabled.
    /// </summary>
    static class ProfilerClient
    {
        public const string ServerSuffix = "Profiler";

        /// <summary>
        /// Per-server state: the configured metadata, the communication layer created by
        /// Initialize's worker, and the sample snapshot that Stop fetches from that server and
        /// later writes into the results file.
        /// </summary>
        class ServerInfo
        {
            public ProfilerServerMetadata _metadata;
            public IProfilerCommunicationLayer _communicationLayer;
            public Dictionary<string, IProfilerPluginConfigurationSettings> _snapshot;
        }

        /// <summary>
        /// Rebuilt by each Initialize that collects server data; entries whose communication layer
        /// could not be created are removed before any event is sent, and the parallel helpers
        /// iterate this list.
        /// </summary>
        private static readonly List<ServerInfo> s_profilerServiceList = new List<ServerInfo>();

        static public bool ShouldProfile
        {
            get { return _shouldProfile; }
        }


        /// <summary>
        /// The results id generated in Initialize; every server and client call passes it to name
        /// the run, so it is only meaningful after Initialize has run with profiling enabled.
        /// </summary>
        static private Guid CurrentInstanceHandle
        {
            get { return s_createParams.ProfilerConfiguration.Metadata._resultsId; }
        }

        static private ExecutionEngineCreateParams s_createParams = null;
        /// <summary>
        /// One mapper instance is handed to every process-manager and profiler communication layer
        /// created in CreateCommunicationLayerAsync.
        /// </summary>
        static private IStatusCodeToExceptionMapper statusCodeToExceptionMapper =
            new StatusCodeToExceptionMapper(new ServiceExecutionException[]
                {
                    new TestRunFailedException(), 
                    new NoDronesRegisteredException(),
                    new StorageNotReachableException(),
                    new EndPointNotImplementedException(),
                    new SourceControlNotReachableException()
                });
        /// <summary>
        /// Gates all server traffic; set in Initialize and turned off there again when no
        /// configured server asks for sample data.
        /// </summary>
        static private bool s_bCollectServerProfilerData = false;

        static private bool _shouldProfile = false;

        /// <summary>
        /// Initialize the profiler.
        /// This should happen after we have created
        /// the project's plugins and we want to initialize global data for all profiling runs that may happen.
        /// </summary>
        static public void Initialize(bool isProfilingExecution, bool bCollectServerProfilerDataOverride, ExecutionEngineCreateParams cp)
        {
            _shouldProfile = isProfilingExecution;
            // The null check must come before Metadata is read; with && it short-circuits, so a
            // test with no profile configured still initializes when profiling is off.
            s_bCollectServerProfilerData = bCollectServerProfilerDataOverride && cp.ProfilerConfiguration != null && cp.ProfilerConfiguration.Metadata._bCollectProfilerSampleData;
            s_createParams = cp;

            if (_shouldProfile)
            {
                if (cp.ProfilerConfiguration == null)
                {
                    // Fails before any metadata is written or the proxy setting is changed.
                    throw new Exception("Could not execute profiling run because no profile has been configured for this test.");
                }

                // Add some metadata to the configuration set for this run.
                s_createParams.ProfilerConfiguration.Metadata._startTime = DateTime.UtcNow;
                s_createParams.ProfilerConfiguration.Metadata._ownerTestId = cp.Test.UniqueId;
                s_createParams.ProfilerConfiguration.Metadata._browserType = cp.Settings.Web.Browser;
                // A new id per Initialize, so each run's samples on servers and clients are kept
                // apart.
                s_createParams.ProfilerConfiguration.Metadata._resultsId = Guid.NewGuid();
                // Name is the start time as a Windows file time, a space, the test name and
                // ".tsperf", under the test's results directory; for example a file time of
                // 132000000000000000 and test "Login" gives "132000000000000000 Login.tsperf".
                s_createParams.ProfilerConfiguration.Metadata._strFilePath =
                    System.IO.Path.Combine(
                        cp.Test.ProfilerResultsDirectory.TrimToEmpty(), 
                        "{0} {1}{2}".FormatWith(s_createParams.ProfilerConfiguration.Metadata._startTime.ToFileTime(), s_createParams.Test.Name,
                            ".tsperf"));

                // Every profiled run turns the HTTP proxy on, whatever the test's own setting was.
                s_createParams.Settings.Web.UseHttpProxy = true;

                if (s_bCollectServerProfilerData)
                {
                    // Cleared so servers from an earlier Initialize do not carry into this run.
                    s_profilerServiceList.Clear();
                    foreach (var kvp in s_createParams.ProfilerConfiguration.Servers.Where(s => s.Value.CollectProfilerSampleData))
                    {
                        s_profilerServiceList.Add(new ServerInfo { _metadata = kvp.Value });
                    }

                    // If no server wants sample data, the flag drops to false and later events
                    // skip the server calls.
                    s_bCollectServerProfilerData = s_profilerServiceList.Count > 0;

                    if (s_bCollectServerProfilerData)
                    {
                        // One count per server; Wait below returns only after every worker has
                        // signalled, whether it connected or failed.
                        CountdownEvent countdownLatch = new CountdownEvent(s_profilerServiceList.Count);

                        // Create communication layer between client and server components.
                        foreach (var si in s_profilerServiceList)
                        {
                            // The async lambda runs as an async void work item that returns to the
                            // pool at its first await, so the latch, not the work item, is what
                            // tracks completion; the ServerInfo is passed as state rather than
                            // captured.
                            ThreadPool.QueueUserWorkItem(async (obj) =>
                                                         {
                                                             try
                                                             {
                                                                 var localServerInfo = (ServerInfo)obj;

                                                                 var serverPath = localServerInfo._metadata.ServerPath;
                                                                 var processManagerPort = localServerInfo._metadata.ServerPort;
                                                                 
                                                                 // A port of 0 in the metadata falls back to
                                                                 // ProfilerServerMetadata.DefaultServerPort; a null
                                                                 // layer is stored as is, the next call then throws
                                                                 // into the catch below, and the server is dropped by
                                                                 // RemoveAll after the wait.
                                                                 var communicationLayer = await CreateCommunicationLayerAsync(serverPath, processManagerPort == 0 ? ProfilerServerMetadata.DefaultServerPort : processManagerPort);
                                                                 localServerInfo._communicationLayer = communicationLayer;
                                                                 // The run handle and plugin settings are registered
                                                                 // with the server before its clock is synced.
                                                                 await communicationLayer.Initialize(CurrentInstanceHandle, localServerInfo._metadata.ProfilerPluginSettings);
                                                                 TraceInfo.Performance.WriteLine("Profiler service initialized.");
                                                                 await SyncServerTime(communicationLayer);
                                                             }
                                                             catch (Exception ex)
                                                             {
                                                                 TraceInfo.Error.ReportException(ex);
                                                             }
                                                             finally
                                                             {
                                                                 // Signalling in finally keeps the count right even
                                                                 // when connecting or initializing throws.
                                                                 countdownLatch.Signal();
                                                             }
                                                         }, si);
                        }
                        // Blocks Initialize until every server has connected or failed.
                        countdownLatch.Wait();
                    }

                    // Remove the servers where we could not create a communication layer and call it a day.
                    s_profilerServiceList.RemoveAll(s => s._communicationLayer == null);
                }
                // Client components are initialized after the servers; each looks up its
                // configuration by Id, and TryGetValue leaves config null when none is set, so
                // Initialize receives null.
                ParallelClientFor(c =>
                    {
                        IProfilerPluginConfigurationInitialization config;
                        s_createParams.ProfilerConfiguration.ClientPluginConfigurations.TryGetValue(c.Id, out config);

                        TraceInfo.Performance.WriteLine("Initializing IClientProfilerComponent implementer {0}...", c.GetType().FullName);
                        c.Initialize(config);
                    });
                TraceInfo.Performance.WriteLine("Finished initializing IClientProfilerComponent implementers.");
            }
        }

        /// <summary>
        /// Called by the execution engine
        /// to start gathering profiling metrics for the upcoming execution.
        /// </summary>
        /// <param name="executionContext"></param>
        static public void Start(ExecutionContext executionContext)
        {
            if (_shouldProfile)
            {
                try
                {
                    // Clears URL history and run-once data so each profiled run starts cold;
                    // browsers that do not support a cache type throw NotSupportedException, which
                    // is logged and does not stop the run.
                    executionContext.Manager.ActiveBrowser.ClearCache(BrowserCacheType.UrlHistory);
                    executionContext.Manager.ActiveBrowser.ClearCache(BrowserCacheType.RunOnce);
                }
                catch(NotSupportedException nse)
                {
                    TraceInfo.Performance.WriteException(nse);
                }

                if (s_bCollectServerProfilerData)
                {
                    // Servers start before clients; Wait blocks until every server's
                    // StartProfiling task completes, and a fault from any of them surfaces here as
                    // an AggregateException.
                    ParallelServiceForAsync((s) => s._communicationLayer.StartProfiling(CurrentInstanceHandle)).Wait();
                }

                ParallelClientFor(c =>
                    {
                        TraceInfo.Performance.WriteLine("Starting IClientProfilerComponent implementer {0}...", c.GetType().FullName);
                        c.Start(executionContext);
                    });
                TraceInfo.Performance.WriteLine("Finished starting IClientProfilerComponent implementers.");
            }
        }

        /// <summary>
        /// We have started executing a step.
        /// </summary>
        /// <param name="step"></param>
        static public void BeforeExecuteStep(ArtOfTest.Common.Design.ProjectModel.AutomationStepBase step)
        {
            if (_shouldProfile)
            {
                if (s_bCollectServerProfilerData)
                {
                    TraceInfo.Performance.WriteLine("Notifying ProfilerService that a step is about to be executed");
                    // Servers get the step order and the custom-or-normal description; the clients
                    // below also get the step's HashCode.
                    ParallelServiceForAsync((s) => 
                            s._communicationLayer.BeforeExecuteStep(CurrentInstanceHandle, step.Order, step.CustomOrNormalDescription)).Wait();
                }
                ParallelClientFor(c =>
                    {
                        TraceInfo.Performance.WriteLine("Notifying IClientProfilerComponent implementer {0} that a step is about to be executed...", c.GetType().FullName);
                        c.BeforeExecuteStep(CurrentInstanceHandle, step.Order, step.CustomOrNormalDescription, step.HashCode);
                    });
                TraceInfo.Performance.WriteLine("Finished notifying IClientProfilerComponent implementers.");
            }
        }

        /// <summary>
        /// We have just finished executing a step.
        /// </summary>
        /// <param name="step"></param>
        static public void AfterExecuteStep(ArtOfTest.Common.Design.ProjectModel.AutomationStepBase step)
        {
            if (_shouldProfile)
            {
                if (s_bCollectServerProfilerData)
                {
                    TraceInfo.Performance.WriteLine("Notifying ProfilerService that has been executed");
                    // After-step notifications pass step.Description, while BeforeExecuteStep
                    // passes CustomOrNormalDescription.
                    ParallelServiceForAsync((s) =>
                          s._communicationLayer.AfterExecuteStep(CurrentInstanceHandle, step.Order, step.Description)).Wait();
                }
                ParallelClientFor(c =>
                    {
                        TraceInfo.Performance.WriteLine("Notifying IClientProfilerComponent implementer {0} that a step has been executed...", c.GetType().FullName);
                        c.AfterExecuteStep(CurrentInstanceHandle, step.Order, step.Description, step.HashCode);
                    });
                TraceInfo.Performance.WriteLine("Finished notifying IClientProfilerComponent implementers.");
            }
        }

        /// <summary>
        /// The execution has been completed or stopped.
        /// Tell the components to cease profiling.
        /// </summary>
        static public void Stop(ArtOfTest.WebAii.Design.ProjectModel.Test test, TestResult testResult)
        {
            if (_shouldProfile)
            {
                if (s_bCollectServerProfilerData)
                {
                    // Both servers and clients are stopped before any samples are fetched.
                    ParallelServiceForAsync((s) => s._communicationLayer.StopTestProfiling(CurrentInstanceHandle)).Wait();
                }
                ParallelClientFor(c =>
                    {
                        TraceInfo.Performance.WriteLine("Stopping IClientProfilerComponent implementer {0}...", c.GetType().FullName);
                        c.Stop(CurrentInstanceHandle);
                    });
                TraceInfo.Performance.WriteLine("Finished stopping IClientProfilerComponent implementers.");

                // Each client persists its samples keyed by its type; a component that throws
                // yields a (null, null) pair and one that returns null has a null Value, and the
                // Where drops both. ToList runs PersistSamples now, before the server fetch below,
                // since LINQ is otherwise deferred.
                var clientSampleList =
                    ProfilerComponents.ClientProfilerComponents.Select(pc =>
                    {
                        try
                        {
                            return new KeyValuePair<Type, IProfilerPluginConfigurationSettings>(pc.GetType(), pc.PersistSamples(CurrentInstanceHandle));
                        }
                        catch (Exception ex)
                        {
                            TraceInfo.Error.ReportException(ex);
                        }

                        return new KeyValuePair<Type, IProfilerPluginConfigurationSettings>(null, null);
                    }).Where(pc => pc.Value != null).ToList();

                TraceInfo.Performance.WriteLine("All client-side component sample data fetched.");

                if (s_bCollectServerProfilerData)
                {
                    // Each server's samples are fetched, and removed from it, into that server's
                    // _snapshot, which the loop further down reads.
                    ParallelServiceForAsync(async si => 
                    {
                        var rar = await si._communicationLayer.GetAndRemoveSampledProfilerData(CurrentInstanceHandle);
                        si._snapshot = rar;
                    }).Wait();
                    TraceInfo.Performance.WriteLine("All server-side component sample data fetched.");
                }

                var file = new ProfilerResultsFile { MetadataConfigurationSet = s_createParams.ProfilerConfiguration };

                foreach (var value in clientSampleList)
                {
                    // Indexer assignment: if two components share a type, the later one's samples
                    // replace the earlier one's.
                    file.Samples[value.Key] = value.Value;
                }

                if (s_bCollectServerProfilerData)
                {
                    foreach (var si in s_profilerServiceList)
                    {
                        foreach (var value in si._snapshot)
                        {
                            // Server samples are stored under the server's configured name, so
                            // servers with different names stay apart in the file.
                            file.SetPerformanceData(si._metadata.Name, value);
                        }
                    }
                }

                // Saved to the path computed in Initialize, which TestCompleted then reports.
                file.Save(s_createParams.ProfilerConfiguration.Metadata._strFilePath);
            }
        }

        /// <summary>
        /// The Profiler Results File has been saved and we will update the TestResult 
        /// with file information.
        /// </summary>
        static public void TestCompleted(TestResult testResult)
        {
            if (_shouldProfile)
            {
                // Reads the path and id that Initialize stored, so Initialize must have run for
                // this test.
                testResult.ProfilerResultsPath = s_createParams.ProfilerConfiguration.Metadata._strFilePath;
                testResult.ProfilerResultsId = s_createParams.ProfilerConfiguration.Metadata._resultsId;
            }
        }

        static public async Task<IProfilerCommunicationLayer> CreateCommunicationLayerAsync(string serverPath, int processManagerPort)
        {
            if (processManagerPort == 0)
            {
                processManagerPort = 55555;
            }

            var processManagerAddress = new Uri(string.Format("http://{0}:{1}", serverPath, processManagerPort));

            var serializerService = new SerializerService();
            IProcessManagerCommunicationLayer pmCommLayer = new Telerik.TestStudio.Shared.Communication.ProcessManagerCommunicationLayer(processManagerAddress,
                                                                                                                               serializerService, 
                                                                                                                               new HttpClient(),
                                                                                                                               statusCodeToExceptionMapper);

            Uri profilerPath;
            try
            {
                profilerPath = await pmCommLayer.GetProfilerPathAsync();
                if (profilerPath == null)
                {
                    TraceInfo.Performance.WriteLine("Failure to create communication layer to profiler on PM uri: " + processManagerAddress);
                    return null;
                }
            }
            catch (Exception e)
            {
                TraceInfo.Performance.WriteException(e, "Failure to create communication layer to profiler on PM uri: " + processManagerAddress);
                return null;
            } 

            var commLayer = new ProfilerCommunicationLayer(profilerPath, serializerService, new HttpClient(), statusCodeToExceptionMapper);
            if (await commLayer.IsProfilerValid())
            {
                return commLayer;
            }

            TraceInfo.Performance.WriteLine("Unable to communicate with profiler at: " + profilerPath);
            return null;
        }

        /// <summary>
        /// Runs the handler for every client component on the thread pool and blocks until all are
        /// done; the list snapshot keeps indexes stable, and with no components the latch starts at
        /// zero so Wait returns at once.
        /// </summary>
        static private void ParallelClientFor(Action<IClientProfilerComponent> handler)
        {
            var components = ProfilerComponents.ClientProfilerComponents.ToList();
            var countdownLatch = new CountdownEvent(components.Count);
            for (int i = 0; i < components.Count; ++i)
            {
                ThreadPool.QueueUserWorkItem(obj =>
                                                 {
                                                     try
                                                     {
                                                         // The index comes in as state instead of the loop
                                                         // variable, since a lambda capturing the for-loop i
                                                         // would read whatever value it has when the work
                                                         // item runs; a throwing component is reported and
                                                         // does not stop the others.
                                                         handler(components[(int)obj]);
                                                     }
                                                     catch (Exception ex)
                                                     {
                                                         TraceInfo.Error.ReportException(ex);
                                                     }
                                                     finally
                                                     {
                                                         countdownLatch.Signal();
                                                     }
                                                 }, i);
            }

            countdownLatch.Wait();
        }

        /// <summary>
        /// Same pattern as ParallelClientFor over the server list, but it indexes the live
        /// s_profilerServiceList rather than a snapshot.
        /// </summary>
        static private void ParallelServiceFor(Action<ServerInfo> handler)
        {
            var countdownLatch = new CountdownEvent(s_profilerServiceList.Count);
            for (int i = 0; i < s_profilerServiceList.Count; ++i)
            {
                ThreadPool.QueueUserWorkItem(obj =>
                {
                    try
                    {
                        handler(s_profilerServiceList[(int)obj]);
                    }
                    catch (Exception ex)
                    {
                        TraceInfo.Error.ReportException(ex);
                    }
                    finally
                    {
                        countdownLatch.Signal();
                    }
                }, i);
            }

            countdownLatch.Wait();
        }

        /// <summary>
        /// Starts the handler for every server at once and completes when all do; Task.Run and
        /// ConfigureAwait(false) keep the work off the caller's context, so callers can block on it
        /// with Wait. Unlike ParallelServiceFor, exceptions are not caught and fault the returned
        /// task.
        /// </summary>
        static private async Task ParallelServiceForAsync(Func<ServerInfo, Task> handler)
        {
            await Task.Run(async () =>
                           await Task.WhenAll(
                               s_profilerServiceList.Select(ps => handler(ps)))).ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Same shape as ParallelServiceForAsync, over the client components enumerated at call
        /// time.
        /// </summary>
        static private async Task ParallelClientForAsync(Func<IClientProfilerComponent, Task> handler)
        {
            await Task.Run(async () =>
                           await Task.WhenAll(
                               ProfilerComponents.ClientProfilerComponents.Select(pc => handler(pc)))).ConfigureAwait(continueOnCapturedContext: false);
        }
        
        /// <summary>
        /// Only when the server proves to be on another machine does this poll up to three times,
        /// reading the server clock between two client timestamps; a reading inside that window
        /// ends the loop with true. Otherwise the server is set to the window's midpoint and the
        /// next round checks again.
        /// </summary>
        private static async Task<bool> SyncServerTime(IProfilerCommunicationLayer communicationLayer)
        {
            if (!await IsOnSameComputer(communicationLayer))
            {
                TraceInfo.Performance.WriteLine("The client and server processes are assumed to be on separate devices. Will poll to sync time.");
                // Each round is one read and, if out of range, one set.
                for (int i = 0; i < 3; ++i) // 3 = Magic number.
                {
                    // The server reading counts as in sync only if it falls between this timestamp
                    // and the one taken after the response.
                    DateTime clientUTCTicksBeforeServerRequest = DateTime.UtcNow;

                    var serverTimeUtc = await communicationLayer.GetServerTimeUtc();

                    var clientUTCTicksAfterServerRequest = DateTime.UtcNow;

                    TraceInfo.Performance.WriteLine("Client UTC ticks before = {0}, Server UTC ticks = {1}, Client UTC ticks after = {2}.", clientUTCTicksBeforeServerRequest.Ticks, serverTimeUtc.Ticks, clientUTCTicksAfterServerRequest.Ticks);

                    var inRange = serverTimeUtc.InRange(clientUTCTicksBeforeServerRequest, clientUTCTicksAfterServerRequest);
                    if (inRange)
                    {
                        TraceInfo.Performance.WriteLine("The client and server times are within tolerance.");
                        break;
                    }

                    // client ticks after - client ticks before;
                    var ticks = (clientUTCTicksAfterServerRequest - clientUTCTicksBeforeServerRequest).Ticks / 2;
                    // Example: before at 1,000 ticks and after at 1,400 gives 200 half ticks, so
                    // the server is set to the time at 1,200 ticks.
                    var theoreticalServerTimeAtInstantOfRequest = clientUTCTicksBeforeServerRequest + new TimeSpan(ticks);

                    TraceInfo.Warning.WriteLine("The client and server times are out of sync. Forcing server time to \"{0}\" GMT", theoreticalServerTimeAtInstantOfRequest);
                    await
                        communicationLayer.SetServerTimeUtc(CurrentInstanceHandle,
                                                            theoreticalServerTimeAtInstantOfRequest);
                    // On the third round the set has just been sent but is not checked again, and
                    // the method reports failure.
                    if (i == 2)
                    {
                        TraceInfo.Error.WriteLine("The client and server times are hopelessly out of sync. Consider aborting the test run.");
                        return false;
                    }
                }
            }
            else
            {
                TraceInfo.Performance.WriteLine("The client and server processes are assumed to be on the same device, and are therefore using the same system clock. No remote sync will be necessary.");
            }

            return true;
        }

        /// <summary>
        /// Sends a fresh guid and treats the server as local only when its reply, as a string,
        /// equals what RegistryConstants.GetProfilerServerGuid computes locally for that same guid.
        /// An empty reply counts as a separate machine.
        /// </summary>
        private static async Task<bool> IsOnSameComputer(IProfilerCommunicationLayer communicationLayer)
        {
            var clientGuid = Guid.NewGuid();

            var result = await communicationLayer.ProveSameComputerPresence(clientGuid);
            if (result == Guid.Empty)
            {
                TraceInfo.Performance.WriteLine("Could not load server guid.");
                return false;
            }

            return RegistryConstants.GetProfilerServerGuid(clientGuid) == result.ToString();
        }
    }
}
