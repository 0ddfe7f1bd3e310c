/*
 * Talks to a per-machine process manager service over HTTP. It starts controller and agent
 * processes, reads status and tool paths, kills child processes, manages browsers, display and
 * session settings, and updates the dialog-match assembly. Relative routes are kept as constants
 * and passed to the inherited Get, Post, Put and Delete helpers. Each on/off setting uses one
 * route, and the enableFlag query value of true or false picks the state. The toggle posts send an
 * empty string body, since the route and query already carry the request.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Telerik.TestStudio.Shared.Communication.Exceptions;
using Telerik.TestStudio.Shared.Communication.Interfaces;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Interfaces.Serialization;

namespace Telerik.TestStudio.Shared.Communication
{
  public class ProcessManagerCommunicationLayer : BaseCommunicationLayer, IProcessManagerCommunicationLayer
  {
    private const string ControllerPath      = "process/controller";
    private const string AgentPath           = "process/agent";
    private const string ExecutorPath        = "process/executor";
    private const string ProfilerPath        = "process/profiler";
    private const string StatusPath          = "status";
    /// <summary>
    /// This constant ends with a slash so that a process id appended to it forms process/{id}.
    /// </summary>
    private const string KillPath            = "process/";
    private const string BrowsersPath        = "browsers";
    private const string DisplayRequiredPath = "displayrequired";
    private const string SessionReconnectPath = "sessionreconnect";
    private const string DisplayResolutionPath = "displayresolution";
    private const string DialogMatchUpdaterPath = "dialogmatchupdater";

    public ProcessManagerCommunicationLayer(Uri processManagerUri, ISerializerService serializer, HttpClient httpClient, IStatusCodeToExceptionMapper exceptionMapper)
      : base(processManagerUri, serializer, httpClient, exceptionMapper)
    {
    }

    /// <summary>
    /// Posts the parameters string as the request body to the given process route. The empty
    /// default means the process is started with no extra input.
    /// </summary>
    private async Task<ServiceInformation> StartProcessAsync(string typeOfProcess, string parameters = "")
    {

      return await Post<ServiceInformation, string>(typeOfProcess, parameters);
    }

    public async Task<ServiceInformation> StartAgentAsync(Uri controller)
    {
      // The controller Uri is turned into a string and posted as the body of the agent route.
      return await StartProcessAsync(AgentPath, controller.ToString());
    }

    public async Task<ServiceInformation> StartControllerAsync()
    {
      return await StartProcessAsync(ControllerPath);
    }

    public async Task<Uri> GetRemoteRunnerPathAsync()
    {
      // Reads a Uri from the executor route.
      return await Get<Uri>(ExecutorPath);
    }

    public async Task<Uri> GetProfilerPathAsync()
    {
      return await Get<Uri>(ProfilerPath);
    }

    public async Task<ProcessManagerStatus> GetStatusAsync()
    {
      return await Get<ProcessManagerStatus>(StatusPath);
    }

    public async Task<bool> KillChildProcessByShortNameAsync(int processId)
    {
      // The id is appended to KillPath, so 4321 yields a DELETE on process/4321.
      return await Delete<bool>($"{KillPath}{processId}");
    }

    public async Task<IEnumerable<BrowserInformationTransport>> RefreshMachineBrowsersStatusAsync()
    {
      return await Get<IEnumerable<BrowserInformationTransport>>(BrowsersPath);
    }

    public async Task<IEnumerable<BrowserInformationTransport>> CalibrateMachineBrowsersAsync(IEnumerable<Enums.BrowserType> browsersToCalibrate)
    {
      // Calibrating is a POST on BrowsersPath and restoring is a PUT on the same route. Both send
      // the list of browser types and get back the updated browser states.
      return await Post<IEnumerable<BrowserInformationTransport>, IEnumerable<Enums.BrowserType>>(BrowsersPath, browsersToCalibrate);
    }

    public async Task<IEnumerable<BrowserInformationTransport>> RestoreMachineBrowsersConfigurationAsync(IEnumerable<Enums.BrowserType> browsersToCalibrate)
    {
      return await Put<IEnumerable<BrowserInformationTransport>, IEnumerable<Enums.BrowserType>>(BrowsersPath, browsersToCalibrate);
    }

    public async Task<OperationResult> EnableKeepMachineAwakeAsync()
    {
      // Each enable/disable pair shares a route and differs only in the enableFlag query value.
      return await Post<OperationResult, string>($"{DisplayRequiredPath}?enableFlag=true", string.Empty);
    }

    public async Task<OperationResult> DisableKeepMachineAwakeAsync()
    {
      return await Post<OperationResult, string>($"{DisplayRequiredPath}?enableFlag=false", string.Empty);
    }

    public async Task<OperationResult> EnableSessionReconnectAsync()
    {
      return await Post<OperationResult, string>($"{SessionReconnectPath}?enableFlag=true", string.Empty);
    }

    public async Task<OperationResult> DisableSessionReconnectAsync()
    {
      return await Post<OperationResult, string>($"{SessionReconnectPath}?enableFlag=false", string.Empty);
    }

    public async Task<OperationResult> SetDisplayResolutionPreferenceAsync(DisplayResolutionPreference preference)
    {
      // The preference struct is serialized as the body, so the flag and the resolution travel
      // together.
      return await Post<OperationResult, DisplayResolutionPreference>(DisplayResolutionPath, preference);
    }

    public async Task<IEnumerable<DisplayResolution>> GetDisplayResolutionsAsync()
    {
      return await Get<IEnumerable<DisplayResolution>>(DisplayResolutionPath);
    }

    public async Task<bool> UpdateDialogMatchAssemblyAsync()
    {
      // POST with an empty body starts the update, and GET on the same route refreshes its status
      // as a boolean.
      return await Post<bool, string>(DialogMatchUpdaterPath, string.Empty);
    }

    public async Task<bool> RefreshDialogMatchAssemblyInfoAsync()
    {
      return await Get<bool>(DialogMatchUpdaterPath);
    }
  }
}
