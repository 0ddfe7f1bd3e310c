using System;
using System.Collections.Generic;

namespace Telerik.TestStudio.Interfaces.Profiler
{
	/// <summary>
	/// Describes the profiler client communication layer.
	/// </summary>
	/// <remarks>
	/// Also describes the interface for the Test Studio design experience.
	/// </remarks>
	public interface IProfilerClientCommunicationLayer : IDisposable
	{
		/// <summary>
		/// Pings this instance.  To verify it is alive.
		/// </summary>
		/// <returns>The type of client.</returns>
		string Ping();

		/// <summary>
		/// Initializes the specified test identifier.
		/// </summary>
		/// <param name="testId">The test identifier.</param>
		/// <param name="profilerConfigurations">The profiler configurations and settings that will be used for profiling during the test.</param>
		void Initialize(Guid testId, Dictionary<Guid, IProfilerPluginConfigurationSettings> profilerConfigurations);

		/// <summary>
		/// Proves same computer presence.  Required before a client will be used.
		/// </summary>
		/// <param name="clientGuid">The client unique identifier.</param>
		Guid ProveSameComputerPresence(Guid clientGuid);

		/// <summary>
		/// Gets the clients calculated time.
		/// </summary>
		/// <param name="testId">The test identifier.</param>
		DateTime GetCalculatedClientTimeUtc(Guid testId);

		/// <summary>
		/// Gets the servers time.
		/// </summary>
		DateTime GetServerTimeUtc();

		/// <summary>
		/// Sets the servers time.
		/// </summary>
		/// <param name="testId">The test identifier.</param>
		/// <param name="newServerTime">The new server time.</param>
		void SetServerTimeUtc(Guid testId, DateTime newServerTime);

		/// <summary>
		/// Stops the profiler.
		/// </summary>
		/// <param name="testId">The test identifier.</param>
		bool StopTestProfiling(Guid testId);

		/// <summary>
		/// Gets the profiler data.
		/// </summary>
		/// <param name="testId">The test identifier.</param>
		Dictionary<string, IProfilerPluginConfigurationSettings> GetSampledProfilerData(Guid testId);

		/// <summary>
		/// Steps completed.
		/// </summary>
		/// <param name="testId">The test identifier.</param>
		/// <param name="stepNumber">The step number that was completed.</param>
		/// <param name="description">The description.</param>
		void AfterExecuteStep(Guid testId, int stepNumber, string description);

		/// <summary>
		/// Steps begins.
		/// </summary>
		/// <param name="testId">The test identifier.</param>
		/// <param name="stepNumber">The step number that is starting.</param>
		/// <param name="description">The description.</param>
		void BeforeExecuteStep(Guid testId, int stepNumber, string description);

		/// <summary>
		/// Begins collecting profiler data.
		/// <param name="testId">The test identifier.</param>
		/// </summary>
		void StartProfiling(Guid testId);

		/// <summary>
		/// Begins collecting profiler data AND sends the collected data back to the Controller.
		/// </summary>
		/// <param name="testId">The test identifier.</param>
		/// <param name="controllerHost">The controller host.</param>
		/// <param name="pollingInterval">The polling interval.</param>
		void StartProfilingFromController(Guid testId, string controllerHost, TimeSpan pollingInterval);
		
		/// <summary>
		/// Terminates the profiler process.  Final call.
		/// </summary>
		void TerminateProfiler();

		/// <summary>
		/// Constructs and returns the environmental configuration options from the profiler plugin assemblies.
		/// </summary>
		/// <returns>
		/// External configuration options.
		/// </returns>
		IEnvironmentalConfigurationOptions GetEnvironmentConfigurationOptions(Guid profilerComponentId);

		/// <summary>
		/// Is the profiler valid.
		/// </summary>
		/// <returns>True or False.</returns>
		bool IsProfilerValid();
	}
}
