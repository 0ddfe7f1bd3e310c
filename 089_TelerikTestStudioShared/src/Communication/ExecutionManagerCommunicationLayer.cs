/*
 * Wraps the execution manager's HTTP routes as typed async calls. Each method builds a relative
 * route, sometimes with a machine name or job id appended, and hands it to the inherited Get,
 * Post, Put or Delete helper. That helper works with the Uri, serializer, HttpClient and
 * status-code mapper that the constructor passes to the base class. Most methods return the
 * deserialized result as it is. GetAvailableDronesAsync and IsEmailSetUp reshape it, and each of
 * them issues its own request, so they reflect the service state at the moment of the call.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Telerik.TestStudio.Shared.Communication.Interfaces;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Shared.Storage;

namespace Telerik.TestStudio.Shared.Communication
{
  public class ExecutionManagerCommunicationLayer : BaseCommunicationLayer, IExecutionManagerCommunicationLayer
  {
    public ExecutionManagerCommunicationLayer(Uri executionManagerUri,
      ISerializerService serializer,
      HttpClient httpClient,
      IStatusCodeToExceptionMapper exceptionMapper)
      : base(executionManagerUri, serializer, httpClient, exceptionMapper)
    {
    }

    /// <summary>
    /// Fetches the same machinereport data as GetAllDronesAsync and then drops every entry whose
    /// State is not Alive. It returns null when the service returns null. Example: {A: Alive, B:
    /// any other state} comes back as {A}.
    /// </summary>
    public async Task<IDictionary<string, DroneStatus>> GetAvailableDronesAsync()
    {
      var machines = await Get<IDictionary<string, DroneStatus>>("machinereport");
      // Keys are collected first and removed in a second loop, because removing from the
      // dictionary inside the first foreach would invalidate its enumerator.
      var toRemove = new List<string>();
      if (machines == null)
      {
        return null;
      }
      foreach (var machine in machines)
      {
        // Each value is dereferenced directly, so every DroneStatus in the report must be
        // non-null.
        if (machine.Value.State != MachineState.Alive)
        {
          toRemove.Add(machine.Key);
        }
      }
      foreach (var key in toRemove)
      {
        // The dictionary returned by Get is changed in place and then returned, so the
        // deserialized instance must be mutable.
        machines.Remove(key);
      }
      return machines;
    }

    /// <summary>
    /// machineName is concatenated unescaped, so it becomes the last path segment exactly as given.
    /// </summary>
    public async Task<DroneStatus> GetDroneAsync(string machineName)
    {
      return await Get<DroneStatus>("machinereport/" + machineName);
    }

    public async Task<IDictionary<string, DroneStatus>> GetAllDronesAsync()
    {
      return await Get<IDictionary<string, DroneStatus>>("machinereport");
    }

    public async Task<IDictionary<Guid, TestListExecutionStatus>> GetJobRunsAsync()
    {
      return await Get<IDictionary<Guid, TestListExecutionStatus>>("jobruns");
    }

    /// <summary>
    /// Reads a single boolean from the HasActiveActions route instead of fetching the full jobruns
    /// dictionary.
    /// </summary>
    public async Task<bool> HasJobRunsAsync()
    {
      return await Get<bool>("HasActiveActions");
    }

    public async Task<IDictionary<string, ExpandoObject>> GetPluginsInfo()
    {
      return await Get<IDictionary<string, ExpandoObject>>("plugins");
    }

    /// <summary>
    /// Returns true when at least one plugin object has a CanSendEmail member that is true. A null
    /// plugin map, null entries and entries without that member all count as not set up.
    /// </summary>
    public async Task<bool> IsEmailSetUp()
    {
      var plugins = await this.GetPluginsInfo();
      if (plugins == null)
      {
        return false;
      }
      // ExpandoObject implements IDictionary<string, object>, so ContainsKey checks for the member
      // without the runtime binder error that reading a missing dynamic member would raise.
      return plugins.Values.Where(plugin => plugin != null && (plugin as IDictionary<string, object>).ContainsKey("CanSendEmail"))
        .Any(plugin => ((dynamic)plugin).CanSendEmail);
    }

    public async Task<IEnumerable<Job>> GetJobsAsync()
    {
      return await Get<IEnumerable<Job>>("jobs");
    }

    public async Task<Job> GetJob(Guid id)
    {
      return await Get<Job>("jobs/" + id);
    }

    public async Task<LicenseInfo> GetLicensingInfo()
    {
      return await Get<LicenseInfo>("licensinginfo");
    }

    public async Task<Guid?> QueueJobRun(Job testListJob)
    {
      return await Post<Guid?, Job>("jobs", testListJob);
    }

    /// <summary>
    /// The job's own Id forms the route, so the same Job object both identifies the run and carries
    /// the new data.
    /// </summary>
    public async Task<Guid?> UpdateJobRun(Job testListJob)
    {
      return await Put<Guid?, Job>("jobs/" + testListJob.Id, testListJob);
    }

    /// <summary>
    /// The route is keyed by MachineDetail.MachineName, so the report must have MachineDetail set.
    /// ReportProcessManagerShutdown later deletes that same route.
    /// </summary>
    public async Task<bool> ReportProcessManagerToExecutionManager(ProcessManagerReport machinereport)
    {
      return await Put("machinereport/" + machinereport.MachineDetail.MachineName, machinereport);
    }

    /// <summary>
    /// DELETE on the jobs collection cancels everything, while AbortJobAsync targets jobs/{id}.
    /// </summary>
    public async Task<JobCancelResult> AbortAllJobsAsync()
    {
      return await Delete<JobCancelResult>("jobs");
    }

    public async Task<JobCancelResult> AbortJobAsync(Guid id)
    {
      return await Delete<JobCancelResult>("jobs/" + id.ToString());
    }

    public async Task<Uri> GetStorageServiceUriAsync()
    {
      return await Get<Uri>("storageservice/");
    }

    public async Task<StorageServerStatus> GetStorageServiceStatusAsync()
    {
      return await Get<StorageServerStatus>("storageservice/status");
    }

    public async Task<ServiceVersion> GetStorageServiceVersionAsync()
    {
      return await Get<ServiceVersion>("storageservice/version");
    }

    public async Task<bool> ReportProcessManagerShutdown(string machineName)
    {
      return await Delete<bool>("machinereport/" + machineName);
    }

    public async Task<IEnumerable<ProcessInformation>> GetProcessesForMachineAsync(string machineName)
    {
      return await Get<IEnumerable<ProcessInformation>>("processes/" + machineName);
    }

    public async Task<IDictionary<string, IEnumerable<BrowserInformationTransport>>> GetRefreshedAllMachinesBrowsersStatusAsync()
    {
      return await Get<IDictionary<string, IEnumerable<BrowserInformationTransport>>>("browsersconfig/");
    }

    public async Task<IEnumerable<BrowserInformationTransport>> GetRefreshedMachineBrowsersStatusAsync(string machineName)
    {
      return await Get<IEnumerable<BrowserInformationTransport>>($"browsersconfig/{machineName}");
    }

    /// <summary>
    /// POST and PUT on the same browsersconfig/{machineName} route tell calibrating apart from
    /// restoring.
    /// </summary>
    public async Task<IEnumerable<BrowserInformationTransport>> CalibrateMachineBrowsersAsync(string machineName, IEnumerable<Communication.Enums.BrowserType> browsersToCalibrate)
    {
      return await Post<IEnumerable<BrowserInformationTransport>, IEnumerable<Communication.Enums.BrowserType>>($"browsersconfig/{machineName}", browsersToCalibrate);
    }

    public async Task<IEnumerable<BrowserInformationTransport>> RestoreMachineBrowsersConfigurationAsync(string machineName
      , IEnumerable<Communication.Enums.BrowserType> browsersToRestore)
    {
      return await Put<IEnumerable<BrowserInformationTransport>, IEnumerable<Communication.Enums.BrowserType>>($"browsersconfig/{machineName}", browsersToRestore);
    }

    /// <summary>
    /// Sends an empty string as the body because the machine name in the route is the only input.
    /// </summary>
    public async Task<bool> UpdateMachineDialogMatchAssemblyAsync(string machineName)
    {
      return await Post<bool, string>("dialogmatchmachineupdater/" + machineName, string.Empty);
    }
    
    /// <summary>
    /// GET on the bare route returns a per-machine map of booleans, and
    /// RefreshMachineDialogMatchAssemblyInfoAsync asks for a single machine.
    /// </summary>
    public async Task<IDictionary<string ,bool>> RefreshAllMachinesDialogMatchAssemblyInfoAsync()
    {
      return await Get<IDictionary<string, bool>>("dialogmatchmachineupdater/");
    }

    public async Task<bool> RefreshMachineDialogMatchAssemblyInfoAsync(string machineName)
    {
      return await Get<bool>("dialogmatchmachineupdater/" + machineName);
    }
  }
}
