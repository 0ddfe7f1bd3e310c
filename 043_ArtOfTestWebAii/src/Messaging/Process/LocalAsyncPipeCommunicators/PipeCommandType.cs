/*
 * Lists the commands exchanged over local pipes between processes, grouped by role: remote process
 * control, the test executor, the load controller and load agents, the profiler, and the image
 * processor.
 */
namespace ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators
{
    internal enum PipeCommandType
    {
        /// <summary>
        /// Members have no explicit values, so each takes its position counted from zero. Adding a
        /// member anywhere but the end renumbers every later command, so both ends of a pipe must
        /// be built from the same list.
        /// </summary>
        PingRemoteProcess,
        ExitRemoteProcess,

        ExecutorStatus,
        ExecutorHistory,
        ExecutorStartTest,
        ExecutorAbortTest,

        LoadControllerStatus,
        LoadControllerLoadAgentNotifiesStarted,
        LoadControllerLoadAgentNotifiesTerminated,
        LoadControllerLoadAgentNotifiesScenarioGroupEnded,
        LoadControllerLoadAgentNotifiesPluginEvents,
        LoadControllerStartTest,
        LoadControllerAbortTests,
        LoadControllerProfilierNotifiesSampleData,
        LoadAgentStatus,
        LoadAgentRunScenarioGroup,
        LoadAgentAllocateScenarioGroup,
        LoadAgentAbortScenarioGroup,

        ProfilerInitialize,                
        ProfilerGetEnvironmentConfigurationOptions,        
        ProfilerStart,
        ProfilerStartFromController,
        ProfilerBeforeExecuteStep,        
        ProfilerAfterExecuteStep,
        ProfilerStopTestProfiling,
        ProfilerGetServerTimeUtc,
        ProfilerSetServerTimeUtc,
        ProfilerProveSameComputerPresence,
        ProfilerGetCalculatedClientTimeUtc,

        ProfilerGetAndRemoveSampledProfilerData,

        ImageProcessorMatchTemplate,
        ImageProcessorFindAllMatches,
        ImageProcessorCompareImages,
        ImageProcessorCompareImageBytes,
        ImageProcessorFindAllMatchesByte
    }
}
