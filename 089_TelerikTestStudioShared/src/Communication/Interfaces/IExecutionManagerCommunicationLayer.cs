namespace Telerik.TestStudio.Shared.Communication.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Threading.Tasks;

    using Telerik.TestStudio.Interfaces.Communication;
    using Telerik.TestStudio.Shared.Communication.Enums;
    using Telerik.TestStudio.Shared.Communication.Transports;
    using Telerik.TestStudio.Shared.Storage;

    /// <summary>
    /// Calls to the execution manager (scheduling server): test machines, jobs and their runs,
    /// licensing, the storage service it uses and the browsers of its machines.
    /// </summary>
    public interface IExecutionManagerCommunicationLayer : IBaseCommunicationLayer
    {
        Task<IDictionary<string, DroneStatus>> GetAvailableDronesAsync();

        Task<DroneStatus> GetDroneAsync(string machineName);

        Task<IDictionary<string, DroneStatus>> GetAllDronesAsync();

        Task<IDictionary<Guid, TestListExecutionStatus>> GetJobRunsAsync();

        Task<bool> HasJobRunsAsync();

        Task<IDictionary<string, ExpandoObject>> GetPluginsInfo();

        Task<bool> IsEmailSetUp();

        Task<IEnumerable<Job>> GetJobsAsync();

        Task<Job> GetJob(Guid id);

        Task<LicenseInfo> GetLicensingInfo();

        Task<Guid?> QueueJobRun(Job testListJob);

        Task<Guid?> UpdateJobRun(Job testListJob);

        Task<bool> ReportProcessManagerToExecutionManager(ProcessManagerReport machinereport);

        Task<JobCancelResult> AbortAllJobsAsync();

        Task<JobCancelResult> AbortJobAsync(Guid id);

        Task<Uri> GetStorageServiceUriAsync();

        Task<StorageServerStatus> GetStorageServiceStatusAsync();

        Task<ServiceVersion> GetStorageServiceVersionAsync();

        Task<bool> ReportProcessManagerShutdown(string machineName);

        Task<IEnumerable<ProcessInformation>> GetProcessesForMachineAsync(string machineName);

        Task<IDictionary<string, IEnumerable<BrowserInformationTransport>>> GetRefreshedAllMachinesBrowsersStatusAsync();

        Task<IEnumerable<BrowserInformationTransport>> GetRefreshedMachineBrowsersStatusAsync(string machineName);

        Task<IEnumerable<BrowserInformationTransport>> CalibrateMachineBrowsersAsync(string machineName, IEnumerable<BrowserType> browsersToCalibrate);

        Task<IEnumerable<BrowserInformationTransport>> RestoreMachineBrowsersConfigurationAsync(string machineName, IEnumerable<BrowserType> browsersToRestore);

        Task<bool> UpdateMachineDialogMatchAssemblyAsync(string machineName);

        Task<IDictionary<string, bool>> RefreshAllMachinesDialogMatchAssemblyInfoAsync();

        Task<bool> RefreshMachineDialogMatchAssemblyInfoAsync(string machineName);
    }
}
