using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Telerik.TestStudio.Interfaces.Profiler;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Shared.Communication.Interfaces;

namespace Telerik.TestStudio.Shared.Communication
{
  /// <summary>
  /// The client of a profiler service (at the address its process manager gives): the test runner tells it of the
  /// profiled test and its steps and takes the samples it collected. Each call is one request under "profiler/";
  /// the test is named by its id in the path.
  /// </summary>
  public class ProfilerCommunicationLayer : BaseCommunicationLayer, IProfilerCommunicationLayer
  {
    private const string ProfilerPath = "profiler/";

    public ProfilerCommunicationLayer(Uri profilerUri, ISerializerService serializer, HttpClient httpClient, IStatusCodeToExceptionMapper exceptionMapper)
      : base(profilerUri, serializer, httpClient, exceptionMapper)
    {
    }

    public async Task AfterExecuteStep(Guid testId, int stepNumber, string description)
    {
      await Post($"{ProfilerPath}{testId}/after/{stepNumber}", description);
    }

    public async Task BeforeExecuteStep(Guid testId, int stepNumber, string description)
    {
      await Post($"{ProfilerPath}{testId}/before/{stepNumber}", description);
    }

    public async Task<DateTime> GetCalculatedClientTimeUtc(Guid testHandle)
    {
      return await Get<DateTime>($"{ProfilerPath}{testHandle}/clienttime");
    }

    public async Task<IEnvironmentalConfigurationOptions> GetEnvironmentConfigurationOptions(Guid profilerComponentId)
    {
      return await Get<IEnvironmentalConfigurationOptions>($"{ProfilerPath}options/{profilerComponentId}");
    }

    public async Task<Dictionary<string, IProfilerPluginConfigurationSettings>> GetAndRemoveSampledProfilerData(Guid testId)
    {
      return await Delete<Dictionary<string, IProfilerPluginConfigurationSettings>>($"{ProfilerPath}{testId}/samples");
    }

    public async Task<DateTime> GetServerTimeUtc()
    {
      return await Get<DateTime>($"{ProfilerPath}servertime");
    }

    public async Task Initialize(Guid testId, Dictionary<Guid, IProfilerPluginConfigurationSettings> profilerConfigurations)
    {
      await Post($"{ProfilerPath}{testId}", profilerConfigurations);
    }

    public async Task<bool> IsProfilerValid()
    {
      return await Get<bool>($"{ProfilerPath}valid");
    }

    public async Task<Guid> ProveSameComputerPresence(Guid clientGuid)
    {
      return await Get<Guid>($"{ProfilerPath}presence/{clientGuid}");
    }

    public async Task SetServerTimeUtc(Guid testId, DateTime newServerTime)
    {
      await Put($"{ProfilerPath}{testId}/servertime", newServerTime);
    }

    public async Task StartProfiling(Guid testId)
    {
      await Post($"{ProfilerPath}{testId}/start");
    }

    public async Task StartProfilingFromController(Guid testId, string controllerHost, TimeSpan pollingInterval)
    {
      await Post($"{ProfilerPath}{testId}/start/{controllerHost}", pollingInterval);
    }

    public async Task<bool> StopTestProfiling(Guid testId)
    {
      return await Post<bool, Guid>($"{ProfilerPath}{testId}/stop", testId);
    }

    public async Task TerminateProfiler()
    {
      await Delete(ProfilerPath);
    }
  }
}
