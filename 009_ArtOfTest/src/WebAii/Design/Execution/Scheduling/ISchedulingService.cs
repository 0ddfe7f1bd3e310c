using System;
using System.Collections.Generic;
using System.ServiceModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Telerik.TestStudio.Shared.Communication.Transports;

using Job = Telerik.TestStudio.Shared.Communication.Transports.Job;

namespace Telerik.TestStudio.Scheduling.WindowsService.Services
{
    /// <summary>
    /// The service contract of the scheduling server (WS-HTTP), which the scheduling Windows service implements
    /// (SchedulingService) and SchedulingServiceClient calls: the machines and projects it knows, the scheduled runs,
    /// the run results and their resources, and the notification mail. Overloads go by distinct operation names.
    /// </summary>
    [ServiceContract]
    public interface ISchedulingService
    {
        [OperationContract]
        bool RegisterMachine(Machine machine, out string error);

        [OperationContract]
        bool UnregisterMachine(Machine machine, out string error);

        [OperationContract]
        bool RegisterProject(ProjectInfo projectInfo, out string error);

        [OperationContract]
        string ScheduleRun(Job run, out string error);

        [OperationContract]
        bool UpdateScheduledRun(Job run, out string error);

        [OperationContract]
        bool DeleteRun(Guid id, out string error);

        [OperationContract]
        List<Job> GetAllRuns(out string error);

        [OperationContract(Name = "GetAllRunsInRange")]
        List<Job> GetAllRuns(DateTime startTime, DateTime endTime, Guid projectId, out string error);

        [OperationContract]
        List<RunResult> GetAllRunResult(out string error);

        [OperationContract(Name = "GetAllRunResultInRange")]
        List<RunResult> GetAllRunResult(DateTime startDate, DateTime endDate, Guid projectId, out string error);

        [OperationContract]
        RunResult GetRunResult(Guid id);

        [OperationContract]
        Job GetRun(Guid id);

        [OperationContract]
        Guid PublishResults(RunResult results, Guid machineId, Guid projectId);

        [OperationContract(Name = "PublishResultsOfMachine")]
        Guid PublishResults(RunResult result, Machine machine, Guid projectId, out string error);

        [OperationContract]
        List<Machine> GetRegisteredMachines();

        [OperationContract]
        bool ExecuteRun(Job run, Guid setMachineId);

        [OperationContract]
        MachineStatusInfo GetStatus();

        [OperationContract]
        SmtpSettings GetSmtpSettingsServer();

        [OperationContract]
        bool HeartBeat();

        [OperationContract]
        bool SaveResultFile(ServiceFileInfo info);

        [OperationContract]
        bool IsMachineServer();

        [OperationContract]
        List<ServiceFileInfo> GetAllRunResultResources(Guid projectId, Guid runResultId);

        [OperationContract]
        bool DeleteRunResult(Guid id, out string error);

        [OperationContract]
        List<Machine> GetAllMachines(out string error);

        [OperationContract]
        bool RemoteRegisterMachine(string serverUrl, out string error);

        [OperationContract]
        bool NotifyMachineDBStateChanged(int state, out string error);

        [OperationContract]
        void SendMail(RunResult result, NotificationSettings settings, bool runError, string machineName);

        [OperationContract(Name = "SendNotificationMail")]
        void SendMail(NotificationSettings settings, RunResult result, string machineName);

        [OperationContract]
        double GetTimerEllapsedValue();

        [OperationContract]
        List<RunResult> GetLatestResultByTestListId(Guid testListId);

        [OperationContract]
        bool CheckDBForResult(Guid resultId);

        [OperationContract]
        List<Guid> GetResultsIds(DateTime fromDate, DateTime toDate);

        [OperationContract]
        RunResultLight GetRunResultLight(Guid id, out string error);

        [OperationContract]
        RunResult GetLatestVersion(Guid runResultId, out string error);

        [OperationContract]
        RunResult GetSpecificVersion(Guid runResultId, DateTime tillDate, out string error);

        [OperationContract]
        bool AssignTestResult(Guid runResultId, TestResult testResult, string machineName, out string error);
    }
}
