namespace Telerik.TestStudio.Interfaces.Profiler
{
    using System;
    using System.Threading.Tasks;
    using Telerik.TestStudio.Interfaces.Communication;
    using System.Collections.Generic;


    /// <summary>
    /// The AQA profiler environment service.
    /// </summary>
    public interface IProfilerCommunicationLayer : IBaseCommunicationLayer
    {
        /// <summary>
        /// Called after a step runs, paired with BeforeExecuteStep for the same testId and
        /// stepNumber.
        /// </summary>
        Task AfterExecuteStep(Guid testId, int stepNumber, string description);

        /// <summary>
        /// Called before a step runs so samples can be attributed to that step.
        /// </summary>
        Task BeforeExecuteStep(Guid testId, int stepNumber, string description);

        /// <summary>
        /// Return the current datetime, adjusted by the difference in times between the client and server as measured during the beginning of the test.
        /// You should use the output of this method when trying to compare timestamps compared to the client
        /// </summary>
        /// <param name="testHandle">The test identifier.</param>
        /// <returns>
        /// The <see cref="DateTime"/>.
        /// </returns>
        Task<DateTime> GetCalculatedClientTimeUtc(Guid testHandle);

        /// <summary>
        /// Fetches option data for one profiler component, keyed by that component's Id.
        /// </summary>
        Task<IEnvironmentalConfigurationOptions> GetEnvironmentConfigurationOptions(Guid profilerComponentId);
        /// <summary>
        /// Reading removes the data, so a second call for the same test cannot return the same
        /// samples again.
        /// </summary>
        Task<Dictionary<string, IProfilerPluginConfigurationSettings>> GetAndRemoveSampledProfilerData(Guid testId);

        /// <summary>
        /// Gets the server time.
        /// </summary>
        Task<DateTime> GetServerTimeUtc();

        /// <summary>
        /// Sets up a test with one configuration per profiler component Id; it is expected before
        /// StartProfiling for that testId.
        /// </summary>
        Task Initialize(Guid testId, Dictionary<Guid, IProfilerPluginConfigurationSettings> profilerConfigurations);
        Task<bool> IsProfilerValid();
        /// <summary>
        /// Echoes a client Guid so the caller can tell whether both ends share one computer.
        /// </summary>
        Task<Guid> ProveSameComputerPresence(Guid clientGuid);
        /// <summary>
        /// Overrides the server time used for a test's client time calculation.
        /// </summary>
        Task SetServerTimeUtc(Guid testId, DateTime newServerTime);
        Task StartProfiling(Guid testId);
        /// <summary>
        /// Starts a test that polls a controller host at the given interval instead of being driven
        /// by step calls.
        /// </summary>
        Task StartProfilingFromController(Guid testId, string controllerHost, TimeSpan pollingInterval);
        /// <summary>
        /// The boolean result reports whether stopping succeeded for that test.
        /// </summary>
        Task<bool> StopTestProfiling(Guid testId);

        /// <summary>
        /// Tell the remote process to shutdown
        /// </summary>
        Task TerminateProfiler();
    }
}
