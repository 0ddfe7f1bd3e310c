/*
 * Typed WCF client for the scheduling service, covering machines, projects, scheduled runs, run
 * results and their files, mail notifications and status. Every member passes its arguments
 * unchanged to the ClientBase channel and returns what the service replies, so each call is a
 * blocking remote call whose communication errors are thrown to the caller.
 * Communicator.InitializeTemp builds one over an HTTP binding, opens it and calls HeartBeat before
 * handing it out, and the caller then owns it. Many operations report problems through an out
 * error string alongside the return value.
 */
using System;
using System.Collections.Generic;
using Telerik.TestStudio.Scheduling.WindowsService.Services;
using System.ServiceModel.Channels;
using System.ServiceModel;

using T = Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    public sealed class SchedulingServiceClient : ClientBase<ISchedulingService>, ISchedulingService
    {
        /// <summary>
        /// Binding and address are fixed at construction; InitializeTemp passes the WSHttpBinding
        /// built by CreateBinding.
        /// </summary>
        public SchedulingServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public bool RegisterMachine(Machine machine, out string error)
        {
            return this.Channel.RegisterMachine(machine, out error);
        }

        public bool UnregisterMachine(Machine machine, out string error)
        {
            return this.Channel.UnregisterMachine(machine, out error);
        }

        public bool RegisterProject(Telerik.TestStudio.Shared.Communication.Transports.ProjectInfo projectInfo, out string error)
        {
            return this.Channel.RegisterProject(projectInfo, out error);
        }

        /// <summary>
        /// T::Job here and the plain Job used further down both resolve to the same transport Job
        /// type, through the alias and the imported namespace.
        /// </summary>
        public string ScheduleRun(T::Job run, out string error)
        {
            return this.Channel.ScheduleRun(run, out error);
        }

        public bool UpdateScheduledRun(T::Job run, out string error)
        {
            return this.Channel.UpdateScheduledRun(run, out error);
        }

        public bool DeleteRun(System.Guid id, out string error)
        {
            return this.Channel.DeleteRun(id, out error);
        }

        /// <summary>
        /// This overload sends no filter; the GetAllRuns overload further down passes a time range
        /// and a project id to the service.
        /// </summary>
        public List<T::Job> GetAllRuns(out string error)
        {
            return this.Channel.GetAllRuns(out error);
        }

        public List<RunResult> GetAllRunResult(out string error)
        {
            return this.Channel.GetAllRunResult(out error);
        }

        /// <summary>
        /// Same operation as the overload above, with a date range and project id passed through
        /// for the service to filter on.
        /// </summary>
        public List<RunResult> GetAllRunResult(DateTime startDate, DateTime endDate, Guid projectId, out string error)
        {
            return this.Channel.GetAllRunResult(startDate, endDate, projectId, out error);
        }

        public RunResult GetRunResult(Guid id)
        {
            return this.Channel.GetRunResult(id);
        }

        public Job GetRun(Guid id)
        {
            return this.Channel.GetRun(id);
        }

        /// <summary>
        /// This overload identifies the machine by id and returns only the Guid; the later overload
        /// passes a whole Machine and also returns an out error.
        /// </summary>
        public Guid PublishResults(RunResult results, Guid machineId, Guid projectId)
        {
            return this.Channel.PublishResults(results, machineId, projectId);
        }

        public List<Machine> GetRegisteredMachines()
        {
            return this.Channel.GetRegisteredMachines();
        }

        public bool ExecuteRun(Job run, Guid setMachineId)
        {
            return this.Channel.ExecuteRun(run, setMachineId);
        }

        public MachineStatusInfo GetStatus()
        {
            return this.Channel.GetStatus();
        }

        public SmtpSettings GetSmtpSettingsServer()
        {
            return this.Channel.GetSmtpSettingsServer();
        }

        /// <summary>
        /// InitializeTemp calls this right after Open, so a proxy is handed out only once the
        /// service has answered.
        /// </summary>
        public bool HeartBeat()
        {
            return this.Channel.HeartBeat();
        }

        public bool SaveResultFile(ServiceFileInfo info)
        {
            return this.Channel.SaveResultFile(info);
        }

        public List<Job> GetAllRuns(DateTime startTime, DateTime endTime, System.Guid projectId, out string error)
        {
            return this.Channel.GetAllRuns(startTime, endTime, projectId, out error);
        }

        public bool IsMachineServer()
        {
            return this.Channel.IsMachineServer();
        }

        public List<ServiceFileInfo> GetAllRunResultResources(System.Guid projectId, System.Guid runResultId)
        {
            return this.Channel.GetAllRunResultResources(projectId, runResultId);
        }

        public Guid PublishResults(RunResult result, Machine machine, System.Guid projectId, out string error)
        {
            return this.Channel.PublishResults(result, machine, projectId, out error);
        }

        public bool DeleteRunResult(Guid id, out string error)
        {
            return this.Channel.DeleteRunResult(id, out error);
        }

        public List<Machine> GetAllMachines(out string error)
        {
            return this.Channel.GetAllMachines(out error);
        }

        public bool RemoteRegisterMachine(string serverUrl, out string error)
        {
            return this.Channel.RemoteRegisterMachine(serverUrl, out error);
        }

        public bool NotifyMachineDBStateChanged(int state, out string error)
        {
            return this.Channel.NotifyMachineDBStateChanged(state, out error);
        }

        /// <summary>
        /// SendMail has two overloads with different argument order; this one also passes a
        /// runError flag.
        /// </summary>
        public void SendMail(RunResult result, Telerik.TestStudio.Shared.Communication.Transports.NotificationSettings settings, bool runError, string machineName)
        {
            this.Channel.SendMail(result, settings, runError, machineName);
        }

        public double GetTimerEllapsedValue()
        {
            return this.Channel.GetTimerEllapsedValue();
        }

        public List<RunResult> GetLatestResultByTestListId(Guid testListId)
        {
            return this.Channel.GetLatestResultByTestListId(testListId);
        }

        public bool CheckDBForResult(Guid resultId)
        {
            return this.Channel.CheckDBForResult(resultId);
        }

        public List<Guid> GetResultsIds(DateTime fromDate, DateTime toDate)
        {
            return this.Channel.GetResultsIds(fromDate, toDate);
        }

        public RunResultLight GetRunResultLight(Guid id, out string error)
        {
            return this.Channel.GetRunResultLight(id, out error);
        }

        public RunResult GetLatestVersion(Guid runResultId, out string error)
        {
            return this.Channel.GetLatestVersion(runResultId, out error);
        }
        /// <summary>
        /// Same run result id as GetLatestVersion, plus a tillDate cut-off that is passed to the
        /// service unchanged.
        /// </summary>
        public RunResult GetSpecificVersion(Guid runResultId, DateTime tillDate, out string error)
        {
            return this.Channel.GetSpecificVersion(runResultId, tillDate, out error);
        }

        public bool AssignTestResult(Guid runResultId, TestResult testResult, string machineName, out string error)
        {
            return this.Channel.AssignTestResult(runResultId, testResult, machineName, out error);
        }

        public void SendMail(NotificationSettings settings, RunResult result, string machineName)
        {
            Channel.SendMail(settings, result, machineName);
        }
    }
}
