/*
 * Implements the WCF scheduling contract that servers and client machines call. It registers
 * machines and projects, schedules, updates and deletes runs, publishes and reads run results, and
 * executes runs on a client. Most operations forward to the shared ScheduleManager.Manager. The
 * later-contract operations at the end read and write RunResultDB rows directly, through
 * DataHandler's current provider and ObjectParser. The single instance takes one call at a time,
 * so a slow operation delays every other caller, including HeartBeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebUITestStudio.Scheduling.Data;
using Telerik.TestStudio.Scheduling.WindowsService.ObjectParsing;
using Run = Telerik.TestStudio.Shared.Communication.Transports.Job;
using ProjectInfo = Telerik.TestStudio.Shared.Communication.Transports.ProjectInfo;
using NotificationSettings = Telerik.TestStudio.Shared.Communication.Transports.NotificationSettings;

namespace Telerik.TestStudio.Scheduling.WindowsService.Services
{
    /// <summary>
    /// Single instance with ConcurrencyMode.Single: WCF serializes the calls, while
    /// ConfigurationService allows parallel ones.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class SchedulingService : ISchedulingService
    {
        /// <summary>
        /// Resolves ScheduleManager.Manager on every access instead of caching it.
        /// </summary>
        internal ScheduleManager Manager
        {
            get { return ScheduleManager.Manager; }
        }

        #region Server Sides
        public bool RegisterMachine(Machine machine, out string error)
        {
            return Manager.RegisterMachine(machine, out error);
        }

        public bool UnregisterMachine(Machine machine, out string error)
        {
            return Manager.UnregisterMachine(machine, out error);
        }

        public bool RegisterProject(ProjectInfo projectInfo, out string error)
        {
            return Manager.RegisterProject(projectInfo, out error);
        }

        public string ScheduleRun(Run run, out string error)
        {

            // Always passes false as ScheduleManager's second argument; the returned string comes
            // straight from Manager.ScheduleRun.
            return Manager.ScheduleRun(run, false, out error);
        }

        public bool UpdateScheduledRun(Run run, out string error)
        {
            return Manager.UpdateScheduledRun(run, out error);
        }

        public bool DeleteRun(Guid id, out string error)
        {
            return Manager.DeleteRun(id, out error);
        }

        public List<Run> GetAllRuns(out string error)
        {
            return Manager.GetAllRuns(out error);

        }

        /// <summary>
        /// This overload identifies the machine by id and returns no error text.
        /// </summary>
        public Guid PublishResults(RunResult results, Guid machineId, Guid projectId)
        {
            return Manager.PublishResult(results, machineId, projectId);
        }

        /// <summary>
        /// This overload takes the whole Machine and returns error text through the out parameter.
        /// </summary>
        public Guid PublishResults(RunResult result, Machine machine, Guid projectId, out string error)
        {
            return Manager.PublishResult(result, machine, projectId, out error);
        }

        #endregion

        #region Client Side

        public bool ExecuteRun(Run run, Guid setMachineId)
        {
            // Client-side entry: setMachineId is passed unchanged to ExecuteRunClient.
            return Manager.ExecuteRunClient(run, setMachineId);
        }

        public MachineStatusInfo GetStatus()
        {
            return Manager.GetStatusClient();
        }

        #endregion

        #region Common

        public List<Machine> GetRegisteredMachines()
        {
            return Manager.GetRegisteredMachines();
        }

        public Run GetRun(Guid id)
        {
            return Manager.GetRun(id);
        }

        public List<RunResult> GetAllRunResult(out string error)
        {
            return Manager.GetAllRunResult(out error);
        }

        public List<RunResult> GetAllRunResult(DateTime startDate, DateTime endDate, Guid projectId, out string error)
        {
            return Manager.GetAllRunResult(startDate, endDate, projectId, out error);
        }

        public RunResult GetRunResult(Guid id)
        {
            return Manager.GetRunResult(id);
        }

        public SmtpSettings GetSmtpSettingsServer()
        {
            // Reads the same store as ConfigurationService.GetSmtpSettings. It returns null when
            // nothing is stored, where that method returns a placeholder.
            return ScheduleManager.GetSMTPSettings();
        }

        public double GetTimerEllapsedValue()
        {
            return ScheduleManager.GetTimerMilliseconds();
        }

      

        #endregion

        public bool HeartBeat()
        {
            return true;
        }

        public bool SaveResultFile(ServiceFileInfo info)
        {

            return ScheduleManager.Manager.SaveRunResultInfoFile(info);
            
        }


        public List<Run> GetAllRuns(DateTime startTime, DateTime endTime, Guid projectId, out string error)
        {
            return ScheduleManager.Manager.GetAllRuns(startTime, endTime, projectId,out error);
        }


        public bool IsMachineServer()
        {
            // Returns the same flag as ConfigurationService.GetIsServerContext.
            return ScheduleManager.GetIsServerContext();
        }


        public List<ServiceFileInfo> GetAllRunResultResources(Guid projectId, Guid runResultId)
        {
          return  ScheduleManager.Manager.GetRunResultFiles(projectId, runResultId);
        }


        public bool DeleteRunResult(Guid id, out string error)
        {
            return ScheduleManager.Manager.DeleteRunResult(id, out error);
        }

        public List<Machine> GetAllMachines(out string error)
        {
            return ScheduleManager.Manager.GetAllMachines(out error);
        }

        public bool RemoteRegisterMachine(string serverUrl, out string error)
        {
            return ScheduleManager.Manager.RegisterMachineRemotely(serverUrl, out error);
        }

        public bool NotifyMachineDBStateChanged(int state, out string error)
        {
            return ScheduleManager.Manager.NotifyMachineDBStateChanged(state,out error);
        }

        public void SendMail(RunResult result, NotificationSettings settings, bool runError, string machineName)
        {
            // ScheduleManager takes settings before result; runError is passed through unchanged.
            ScheduleManager.Manager.SendMail(settings, result, runError, machineName);
        }

        #region Operations of the contract's later version

        // The contract (ISchedulingService) has operations that this service's data model answers only in part:
        // the database keeps one version of each result and no test list ids.

        public void SendMail(NotificationSettings settings, RunResult result, string machineName)
        {
            // This overload has no error flag and always sends with runError false.
            ScheduleManager.Manager.SendMail(settings, result, false, machineName);
        }

        public List<RunResult> GetLatestResultByTestListId(Guid testListId)
        {
            // Always throws, and WCF reports the exception to the caller as a fault.
            throw new NotSupportedException("The scheduling database keeps no test list ids.");
        }

        public bool CheckDBForResult(Guid resultId)
        {
            // The result id goes unchanged to Manager.CheckIfResultExists.
            return ScheduleManager.Manager.CheckIfResultExists(resultId);
        }

        public List<Guid> GetResultsIds(DateTime fromDate, DateTime toDate)
        {
            // Both bounds are inclusive and only StartTime is compared. For example, a result that
            // started exactly at toDate is included, and one that started a tick later is not.
            return DataHandler.GetDataManager.CurrentProvider.GetObjects<RunResultDB>()
                                                             .Where(x => x.StartTime >= fromDate && x.StartTime <= toDate)
                                                             .Select(x => x.ID).ToList();
        }

        public RunResultLight GetRunResultLight(Guid id, out string error)
        {
            error = string.Empty;
            // FirstOrDefault gives null when no row has this id; that case is handled below.
            RunResultDB resultDB = DataHandler.GetDataManager.CurrentProvider.GetObjects<RunResultDB>().Where(x => x.ID == id).FirstOrDefault();
            if (resultDB == null)
            {
                error = "RunResult Not found!";
                return null;
            }

            // The whole result is parsed only to copy a few fields. ExpectedTestCount is the
            // number of test results already stored.
            RunResult result = resultDB.ParseFromDB();
            return new RunResultLight
            {
                Id = result.Id,
                Name = result.Name,
                Passed = result.PassedResult,
                StartTime = result.StartTime,
                EndTime = result.EndTime,
                ExpectedTestCount = result.TestResults.Count,
                ProjectId = resultDB.ProjectId.ToString()
            };
        }

        public RunResult GetLatestVersion(Guid runResultId, out string error)
        {
            // DateTime.MaxValue as the cutoff lets every stored result pass the date check, so
            // this returns the stored result or null.
            return GetSpecificVersion(runResultId, DateTime.MaxValue, out error);
        }

        public RunResult GetSpecificVersion(Guid runResultId, DateTime tillDate, out string error)
        {
            // The one stored version counts from the run's start.
            error = string.Empty;
            // For example, a run that started at time T is found for any tillDate at or after T,
            // and reported missing for an earlier one.
            RunResult result = ScheduleManager.Manager.GetRunResult(runResultId);
            // A missing result and one that started after tillDate give the same error text.
            if (result == null || result.StartTime > tillDate)
            {
                error = "RunResult Not found!";
                return null;
            }
            return result;
        }

        public bool AssignTestResult(Guid runResultId, TestResult testResult, string machineName, out string error)
        {
            // error stays empty on success.
            error = string.Empty;
            RunResultDB resultDB = DataHandler.GetDataManager.CurrentProvider.GetObjects<RunResultDB>().Where(x => x.ID == runResultId).FirstOrDefault();
            if (resultDB == null)
            {
                error = "RunResult Not found!";
                return false;
            }

            // ObjectParser converts the single TestResult into the row's TestResultDBs collection.
            ObjectParser.ParseToDB(new List<TestResult> { testResult }, resultDB.TestResultDBs);
            // A machine is looked up only when none is linked, so an existing link is kept. If no
            // MachineDB has that NetworkName, the link stays null.
            if (resultDB.MachineDB == null)
            {
                resultDB.MachineDB = DataHandler.GetDataManager.CurrentProvider.GetObjects<MachineDB>().Where(x => x.NetworkName == machineName).FirstOrDefault();
            }
            // Persists the row with the new test result. Nothing is saved when the row was not
            // found, because that path returns earlier.
            DataHandler.GetDataManager.CurrentProvider.Save(resultDB);
            return true;
        }

        #endregion
    }
}
