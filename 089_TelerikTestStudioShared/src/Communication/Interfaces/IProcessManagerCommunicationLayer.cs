/*
 * Declares an asynchronous request contract layered on IBaseCommunicationLayer, in which every
 * member returns a Task so callers await results rather than block. Answers come back as URIs,
 * ServiceInformation, a status value, browser transport sequences, display resolutions,
 * OperationResult or bool, depending on the request.
 */
namespace Telerik.TestStudio.Shared.Communication.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Telerik.TestStudio.Interfaces.Communication;
    using Telerik.TestStudio.Shared.Communication.Enums;
    using Telerik.TestStudio.Shared.Communication.Transports;

    public interface IProcessManagerCommunicationLayer : IBaseCommunicationLayer
    {
        Task<Uri> GetProfilerPathAsync();

        Task<Uri> GetRemoteRunnerPathAsync();

        /// <summary>
        /// This is the only start call that takes an address; StartControllerAsync takes none.
        /// </summary>
        Task<ServiceInformation> StartAgentAsync(Uri controller);

        Task<ServiceInformation> StartControllerAsync();

        Task<ProcessManagerStatus> GetStatusAsync();

        Task<bool> KillChildProcessByShortNameAsync(int processId);

        Task<IEnumerable<BrowserInformationTransport>> RefreshMachineBrowsersStatusAsync();

        /// <summary>
        /// Takes the browser types to act on and, like the refresh and restore calls, answers with
        /// browser transport records.
        /// </summary>
        Task<IEnumerable<BrowserInformationTransport>> CalibrateMachineBrowsersAsync(IEnumerable<BrowserType> browsersToCalibrate);

        Task<IEnumerable<BrowserInformationTransport>> RestoreMachineBrowsersConfigurationAsync(IEnumerable<BrowserType> browsersToCalibrate);

        /// <summary>
        /// Settings come as Enable/Disable pairs, and each one answers with an OperationResult
        /// rather than a bool.
        /// </summary>
        Task<OperationResult> EnableKeepMachineAwakeAsync();

        Task<OperationResult> DisableKeepMachineAwakeAsync();

        Task<OperationResult> EnableSessionReconnectAsync();

        Task<OperationResult> DisableSessionReconnectAsync();

        Task<OperationResult> SetDisplayResolutionPreferenceAsync(DisplayResolutionPreference preference);

        Task<IEnumerable<DisplayResolution>> GetDisplayResolutionsAsync();

        Task<bool> UpdateDialogMatchAssemblyAsync();

        Task<bool> RefreshDialogMatchAssemblyInfoAsync();
    }
}
