using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using Telerik.TestStudio.Scheduling.WindowsService.Mail;
using Telerik.WebUITestStudio.Scheduling.Data;
using Telerik.Windows.Controls.ScheduleView;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Telerik.TestStudio.Scheduling.WindowsService.ObjectParsing;
using Telerik.TestStudio.Scheduling.WindowsService.Services;
using Run = Telerik.TestStudio.Shared.Communication.Transports.Job;
using ProjectInfo = Telerik.TestStudio.Shared.Communication.Transports.ProjectInfo;
using NotificationSettings = Telerik.TestStudio.Shared.Communication.Transports.NotificationSettings;
using NotifyCondition = Telerik.TestStudio.Shared.Communication.Transports.NotifyCondition;

namespace Telerik.TestStudio.Scheduling.WindowsService
{
    /// <summary>
    /// Provides operations for all schedule related actions on the server and client.
    /// </summary>
    public sealed class ScheduleManager
    {
        #region Event Declarations

        /// <summary>
        /// Occurs when the scheduling timer setting is changed update the Tray Icon and timer on the server in the service.
        /// </summary>
        public static event EventHandler TimerChanged;

        #endregion

        #region Private fields
        /// <summary>
        /// Created lazily on first access to Manager and shared by every caller after that.
        /// </summary>
        private static ScheduleManager internalManager;
        /// <summary>
        /// Every instance writes to the same service event log, so entries from all methods end up
        /// in one place.
        /// </summary>
        private EventLog log = TestStudioSchedulingService.ServiceLog;
        #endregion Private fields

        #region Properties

        /// <summary>
        /// Gets the internal object. Singleton object - internally initialized.
        /// </summary>
        public static ScheduleManager Manager
        {
            get
            {
                // This check is not locked, so two threads touching Manager for the first time can
                // each build an instance. The manager holds no state beyond the log reference, so
                // either instance works.
                if (internalManager == null)
                {
                    internalManager = new ScheduleManager();
                }
                return internalManager;
            }
        }
        #endregion Properties

        /// <summary>
        /// Class constructor.
        /// </summary>
        internal ScheduleManager()
        {
            
        }

        /// <summary>
        /// Setting Chrome check flag to true when the server schedule run is starting.
        /// </summary>
        internal static void OverridChromeFlag()
        {
            InstalledBrowsers.OverrideChromeCheck();
        }

        #region Server methods

        /// <summary>
        /// Checks if the condition based on which the notification e mail is sent is set correctly and checks for e mail to be sent based on the condition
        /// </summary>
        /// <param name="settings">Notification settings</param>
        /// <param name="result">Run Result</param>
        /// <param name="unexpectedRunnerErrorOccurred"></param>
        /// <returns>Returns true or false based on the condition match</returns>
        internal static bool CheckNotifyCondition(NotificationSettings settings, RunResult result, bool unexpectedRunnerErrorOccurred)
        {
            // Despite its name, true means a mail should be sent. The value stays false for NeverNotify
            // and for any condition not listed in the switch.
            bool mailNotReady = false;

            switch (settings.Notify)
            {
                case NotifyCondition.OnCompleteOrFailure:
                    mailNotReady = true;
                    break;
                case NotifyCondition.NeverNotify:
                    mailNotReady = false;
                    break;
                case NotifyCondition.OnExecutionFailure:
                    // OnExecutionFailure follows only the runner-error flag. A run that finished with
                    // failing tests does not trigger it.
                    mailNotReady = unexpectedRunnerErrorOccurred;
                    break;
                case NotifyCondition.OnTestFailure:
                    // OnTestFailure follows only the result's pass flag. The result must be non-null
                    // here, even though the other branches never read it.
                    mailNotReady = !result.PassedResult;
                    break;
            }

            return mailNotReady;
        }
        /// <summary>
        /// Called on each timer tick. It dispatches the runs that fall due in the window just
        /// passed, then removes runs that will never fire again.
        /// </summary>
        public void BeginRunOnTimer()
        {

            // Set for the length of the dispatch and cleared at the end. If something throws
            // before the reset, the flag stays true for later callers.
            Telerik.TestStudio.Scheduling.WindowsService.ObjectParsing.ObjectParser.OmitUnactiveMachines = true;
            string error;

            // The window is (now - timer interval, now). This only works if the timer interval
            // matches the configured TimerElapsedTime, so each due run is picked up by exactly one
            // tick.
            var runs = GetAllRuns(DateTime.Now, out error);

            foreach (var x in runs)
            {
                // Dispatch comes before cleanup, so a one-shot run still executes once before its
                // record is deleted.
                this.ExecuteRunServer(x);

                if (!x.Schedule.IsRecurring)
                {
                    this.DeleteRun(x.Id, out error);
                    continue;
                }

                // A recurring run with an end date is deleted only once that date has passed. A
                // run with an open end is deleted only when the pattern yields no more
                // occurrences.
                if (x.Schedule.RecursUntil != null)
                {
                    if (x.Schedule.RecursUntil.Value <= DateTime.Now)
                    {
                        this.DeleteRun(x.Id, out error);
                    }
                }
                else
                {
                    // The pattern is rebuilt from the stored schedule so that the remaining
                    // occurrences from now onward can be counted.
                    var leftPoint = x.Schedule;
                    RecurrencePattern rec = new RecurrencePattern()
                    {
                        DaysOfMonth = leftPoint.DayOfMonth == null ? null : new[] { leftPoint.DayOfMonth.Value },
                        DayOrdinal = leftPoint.DayOrdinal,
                        DaysOfWeekMask = (RecurrenceDays)leftPoint.DaysOfWeekMask,
                        FirstDayOfWeek = leftPoint.FirstDayOfWeek,
                        Frequency = (RecurrenceFrequency)leftPoint.Frequency,
                        Interval = leftPoint.Interval,
                        MaxOccurrences = leftPoint.MaxOccurrences,
                        MonthOfYear = leftPoint.MonthOfYear,
                        RecursUntil = leftPoint.RecursUntil
                    };

                    // The range ends at DateTime.MaxValue, so ToList can become large or unbounded
                    // for an open-ended pattern with no MaxOccurrences. Only the count matters
                    // here: zero means the run is finished.
                    var occurences = rec.GetOccurrences(leftPoint.TimeToRun, DateTime.Now, DateTime.MaxValue).ToList();

                    var count = occurences.Count;

                    if (count == 0)
                    {
                        this.DeleteRun(x.Id, out error);
                    }
                }



            }
            // An empty result also happens when GetAllRuns failed, because its error is captured
            // in the out string but never checked.
            if (runs.Count == 0)
                this.log.WriteEntry("No entries to execute at: " + DateTime.Now, EventLogEntryType.Information);


            // Restores the default so that other parsing calls include inactive machines again.
            Telerik.TestStudio.Scheduling.WindowsService.ObjectParsing.ObjectParser.OmitUnactiveMachines = false;
        }

        /// <summary>
        /// Saves the run result into the database.
        /// </summary>
        /// <param name="runResult">Run result instance.</param>
        /// <param name="machineId">The machine ID that was the source of this result.</param>
        /// <returns>The Run result ID being saved.</returns>
        public Guid PublishResult(RunResult runResult, Guid machineId, Guid projectId)
        {
            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Starting Publish " + runResult.Name, EventLogEntryType.Information);

                TestStudioSchedulingService.ServiceLog.WriteEntry(string.Format("Publish: MachineId: {0} ProjectId: {1}{2}", machineId, projectId, runResult.Name), EventLogEntryType.Information);

                // An unknown machineId yields a null machine. The result is still saved, just
                // without a machine link.
                MachineDB machine = DataHandler.GetDataManager.CurrentProvider.GetObjects<MachineDB>().Where(x => x.ID == machineId).FirstOrDefault();
                RunResultDB runResultDB = runResult.ParseToDB();
                runResultDB.MachineDB = machine;
                runResultDB.ProjectId = projectId;

                DataHandler.GetDataManager.CurrentProvider.Save(runResultDB);
                TestStudioSchedulingService.ServiceLog.WriteEntry("Publish is successful!", EventLogEntryType.Information);
                return runResultDB.ID;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Run Result Save Fail: " + ex.StackTrace, EventLogEntryType.Error);
                return Guid.Empty;
            }
        }


        /// <summary>
        /// Variant that de-duplicates by result id and resolves the machine by network name instead
        /// of id.
        /// </summary>
        public Guid PublishResult(RunResult runResult, ArtOfTest.WebAii.Design.Execution.Scheduling.Machine machine, Guid projectId, out string error)
        {
            error = string.Empty;

            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Starting QA - PublishResult " + runResult.Name, EventLogEntryType.Information);

                // If a result with this id is already stored, the call returns Guid.Empty with an
                // error and saves nothing. An empty id is never treated as a duplicate.
                if (CheckIfResultExists(runResult.Id))
                {
                    error = "Run Result already exists in the Server DataBase!";
                    return Guid.Empty;
                }

                MachineDB machineDB = DataHandler.GetDataManager.CurrentProvider.GetObjects<MachineDB>().Where(x => x.NetworkName == machine.NetworkName).FirstOrDefault();

                // When the machine is unknown, this registers it and then immediately unregisters
                // it. That creates a hidden machine row the result can point to, without adding
                // the machine to the list of machines that receive runs.
                if (machineDB == null)
                {
                    RegisterMachine(machine, out error);
                    UnregisterMachine(machine, out error);
                    // Both helper calls write to the same error variable, so only the unregister
                    // outcome is left in error. The lookup is repeated so the new row can be
                    // attached.
                    machineDB = DataHandler.GetDataManager.CurrentProvider.GetObjects<MachineDB>().Where(x => x.NetworkName == machine.NetworkName).FirstOrDefault();
                }

                RunResultDB runResultDB = runResult.ParseToDB();
                runResultDB.MachineDB = machineDB;
                runResultDB.ProjectId = projectId;

                DataHandler.GetDataManager.CurrentProvider.Save(runResultDB);
                TestStudioSchedulingService.ServiceLog.WriteEntry("Publish is successful!", EventLogEntryType.Information);

                return runResultDB.ID;
            }
            catch (Exception ex)
            {
                // The stack trace is appended directly after the message without a separator.
                error = ex.Message + ex.StackTrace;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Run Result Save Fail: " + ex.StackTrace, EventLogEntryType.Error);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Gets all run result.
        /// </summary>
        /// <returns>The list of run result instances. In case of error - will return empty list.</returns>
        public List<RunResult> GetAllRunResult(out string error)
        {
            // Returns whatever results were converted before a failure, together with the error
            // text, rather than an empty list.
            error = string.Empty;

            List<RunResult> resultsToReturn = new List<RunResult>();

            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get all RunResult(s) started!", EventLogEntryType.Information);

                var resultsFromDB = DataHandler.GetDataManager.CurrentProvider.GetObjects<RunResultDB>();

                foreach (var item in resultsFromDB)
                {
                    resultsToReturn.Add(item.ParseFromDB());
                }

                TestStudioSchedulingService.ServiceLog.WriteEntry("Get all RunResult(s) successful!", EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get All Run Result Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
            }

            return resultsToReturn;
        }

        /// <summary>
        /// Gets the run result by id.
        /// </summary>
        /// <param name="id">The run result id.</param>
        /// <returns>Returns the run result instance if such is found. In case of error or no such run result - returns null.</returns>
        public RunResult GetRunResult(Guid id)
        {
            try
            {
                var resultDB = DataHandler.GetDataManager.CurrentProvider.GetObjects<RunResultDB>().
                                                                      Where(x => x.ID == id).FirstOrDefault();

                // If no row matches, the call on a null resultDB throws and is handled by the
                // catch. So "not found" and a real failure both come back as null, and both are
                // logged as errors.
                return resultDB.ParseFromDB();

            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get Run Result By Id Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return null;
            }
        }

        /// <summary>
        /// Gets all run result.
        /// </summary>
        /// <param name="startDate">Searching query start date.</param>
        /// <param name="endDate">Searching query end date.</param>
        /// <param name="projectId">The searching query project id.</param>
        /// <returns>The list of located run result instances.</returns>
        public List<RunResult> GetAllRunResult(DateTime startDate, DateTime endDate,
                                               Guid projectId, out string error)
        {
            error = string.Empty;

            List<RunResult> resultsToReturn = new List<RunResult>();

            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get all filtered RunResults!", EventLogEntryType.Information);

                // A result counts only if it both starts and ends inside the window. Runs that
                // straddle either boundary are left out.
                var results = DataHandler.GetDataManager.CurrentProvider.GetObjects<RunResultDB>()
                                                                        .Where(x => x.StartTime >= startDate
                                                                                    && x.EndTime <= endDate
                                                                                    && x.ProjectId == projectId);

                RunResult run;

                foreach (var item in results)
                {
                    // This uses FromDataBase rather than ParseFromDB and sets the id separately,
                    // so the copied result carries its database key.
                    run = item.FromDataBase();
                    run.Id = item.ID;

                    resultsToReturn.Add(run);
                }

                TestStudioSchedulingService.ServiceLog.WriteEntry("Get all filtered RunResults successful!", EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get All Filtered Run Result Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
            }

            return resultsToReturn;
        }

        /// <summary>
        /// Gets all run schedules. Doesn't retrieve the test list tests and machines.
        /// </summary>
        /// <returns>The list of runs.</returns>
        public List<Run> GetAllRuns(out string error)
        {
            error = string.Empty;
            List<Run> runsToReturn = new List<Run>();

            try
            {
                var runList = DataHandler.GetDataManager.CurrentProvider.GetObjects<RunDB>();

                foreach (var run in runList)
                {
                    runsToReturn.Add(run.ParseFromDB());
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get All Runs Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
            }

            return runsToReturn;
        }

        /// <summary>
        /// Gets all run schedules that are set to run on a given date. Doesn't retrieve the test list tests and machines.
        /// </summary>
        /// <returns>The list of runs.</returns>
        public List<Run> GetAllRuns(DateTime timeToRun, out string error)
        {
            error = string.Empty;
            List<Run> runsToReturn = new List<Run>();

            try
            {
                // Convert.ToInt32 rounds the configured double and throws if the value is above
                // int.MaxValue (about 24.8 days). That failure is caught below and produces an
                // empty list.
                int millisec = Convert.ToInt32(GetTimerMilliseconds());

                // Example: with the 5-minute default (300000 ms) and timeToRun at 12:05:00, the
                // window is 12:00:00 to 12:05:00.
                DateTime leftPoint = timeToRun.AddMilliseconds(-millisec);
                DateTime rightPoint = timeToRun;

                var runList = DataHandler.GetDataManager.CurrentProvider.GetObjects<RunDB>();

                foreach (var run in runList)
                {
                    // Assumes every run has at least one schedule and uses only the first. A run
                    // without one makes the whole loop fail and throws away the runs collected so
                    // far.
                    ScheduleDB scheduleDb = run.ScheduleDBs[0];
                    if (!scheduleDb.IsRecurring)
                    {
                        // Both bounds are exclusive, so a one-shot run set exactly on a tick
                        // boundary is matched by neither of the adjacent windows.
                        if (scheduleDb.TimeToRun > leftPoint && scheduleDb.TimeToRun < rightPoint)
                        {
                            runsToReturn.Add(run.ParseFromDB());
                        }
                    }
                    else
                    {
                        // A recurring run is due if its pattern yields any occurrence inside the
                        // window.
                        if (RunHasOccurenceCloseTo(run, leftPoint, rightPoint))
                        {
                            runsToReturn.Add(run.ParseFromDB());
                        }
                    }
                }

                TestStudioSchedulingService.ServiceLog.WriteEntry(string.Format("Found '{0}' runs to execute!", runsToReturn.Count), EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Retrieving all scheduled runs failed with error: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
            }

            return runsToReturn;
        }

        /// <summary>
        /// Gets all run schedules that are set to run on a given date. Doesn't retrieve the test list tests and machines.
        /// </summary>
        /// <returns>The list of runs.</returns>
        public List<Run> GetAllRuns(DateTime startTime, DateTime endTime, Guid projectId, out string error)
        {
            error = string.Empty;

            List<Run> runsToReturn = new List<Run>();

            try
            {
                // Only the schedule start time is compared, so recurring runs that began before
                // startTime are not included.
                var schedules = DataHandler.GetDataManager.CurrentProvider.GetObjects<ScheduleDB>()
                                                                            .Where(x => x.TimeToRun >= startTime 
                                                                                && x.TimeToRun <= endTime 
                                                                                && x.RunDB.ProjectInfoDB.ID == projectId);

                foreach (var item in schedules)
                    runsToReturn.Add(item.RunDB.FromDataBase());
            }
            catch (Exception ex)
            {
                error = ex.Message;
                log.WriteEntry("GetAllRunsFiltered failed:"+ ex.Message +" Stack: "+ ex.StackTrace+" Type: "+ex.GetType(), EventLogEntryType.Error);
            }

            return runsToReturn;
        }

        private static bool RunHasOccurenceCloseTo(RunDB run, DateTime leftPoint, DateTime rightPoint)
        {
            ScheduleDB s = run.ScheduleDBs[0];
            // This builds the pattern without RecursUntil or MaxOccurrences, so an ended series
            // can still match. BeginRunOnTimer removes such runs after they execute.
            RecurrencePattern recurrence = new RecurrencePattern { DaysOfMonth = s.DayOfMonth == null ? null : new[] { s.DayOfMonth.Value }, DaysOfWeekMask = (RecurrenceDays)s.DaysOfWeekMask,
                                       Frequency = (RecurrenceFrequency)s.Frequency, Interval = s.Interval, MonthOfYear = s.MonthOfYear,
                                       DayOrdinal = s.DayOrdinal };

            // Occurrences are generated starting from the schedule's TimeToRun, so a run with a
            // start time in the future produces no occurrence in the window.
            var occurences = recurrence.GetOccurrences(s.TimeToRun, leftPoint, rightPoint);

            if (occurences.Count() > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a run by ID.
        /// </summary>
        /// <param name="id">The ID of the run.</param>
        /// <returns>The run</returns>
        public Run GetRun(Guid id)
        {
            try
            {
                var query = DataHandler.GetDataManager.CurrentProvider.GetObjects<RunDB>().
                                                                       Where(x => x.ID == id).FirstOrDefault();

                // A missing id gives a null query, and the call on it throws. The catch turns that
                // into a logged error and a null return.
                return query.ParseFromDB();
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get Run By Id Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return null;
            }
        }

        /// <summary>
        /// Gets all registered machines.
        /// </summary>
        /// <returns>Retrieves all registered machines as instances in a list.</returns>
        public List<Machine> GetRegisteredMachines()
        {
            List<Machine> returnMachines = new List<Machine>();

            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get Registered Machines started!", EventLogEntryType.Information);

                // Unregistered machines stay in the database but are hidden. This filter keeps
                // them out of the result.
                var machines = DataHandler.GetDataManager.CurrentProvider.GetObjects<MachineDB>()
                                                                 .Where(x => x.DBState != (short)MachineState.Unregistered);

                foreach (var mc in machines)
                {
                    returnMachines.Add(mc.ParseFromDB());
                }

                TestStudioSchedulingService.ServiceLog.WriteEntry("Get Registered Machines successful!", EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get All Registered Machines Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
            }

            return returnMachines;
        }

        /// <summary>
        /// Gets all registered machines.
        /// </summary>
        /// <returns>Retrieves all registered machines as instances in a list.</returns>
        public List<Machine> GetAllMachines(out string error)
        {
            error = string.Empty;

            List<Machine> returnMachines = new List<Machine>();

            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get Registered Machines started!", EventLogEntryType.Information);

                var machines = DataHandler.GetDataManager.CurrentProvider.GetObjects<MachineDB>();

                foreach (var mc in machines)
                {
                    returnMachines.Add(mc.ParseFromDB());
                }

                TestStudioSchedulingService.ServiceLog.WriteEntry("Get Registered Machines successful!", EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get All Registered Machines Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                error = ex.Message;
            }

            return returnMachines;
        }


        /// <summary>
        /// Registers a machine to be able to recieve scheduled runs.
        /// </summary>
        /// <param name="machine">The machine info.</param>
        /// <returns>The error.</returns>
        public bool RegisterMachine(Machine machine, out string error)
        {
            error = string.Empty;

            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry(String.Format("Registering machine '{0}'..", machine.NetworkName), EventLogEntryType.Information);

                // A null data manager means this machine has no server database configured.
                if (DataHandler.GetDataManager == null)
                {
                    error = "Either the Machine is not server or there is no connection to the DataBase!";
                    return false;
                }

                MachineDB mac = DataHandler.GetDataManager.CurrentProvider.GetObjects<MachineDB>()
                                                                 .Where(x => x.NetworkName == machine.NetworkName).FirstOrDefault();
                if (mac != null)
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry(String.Format("Machine is already added - update mode!"), EventLogEntryType.Information);

                    MachineDB machineToSave = machine.ParseToDB();
                    // The browser list is replaced rather than merged, so browsers the client no
                    // longer reports are dropped.
                    mac.BrowserInformationDBs.Clear();
                    foreach (var item in machineToSave.BrowserInformationDBs)
                    {
                        mac.BrowserInformationDBs.Add(item);
                    }

                    mac.DBState = (short)MachineState.Registered;
                    mac.NetworkName = machineToSave.NetworkName;
                    mac.OperatingSystem = machineToSave.OperatingSystem;
                    mac.ServiceUri = machineToSave.ServiceUri;

                    TestStudioSchedulingService.ServiceLog.WriteEntry("Saving into database..", EventLogEntryType.Information);
                    DataHandler.GetDataManager.CurrentProvider.Save(mac);
                }
                else
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Adding new machine to the database..", EventLogEntryType.Information);
                   DataHandler.GetDataManager.CurrentProvider.Save(machine.ParseToDB());

                }
                TestStudioSchedulingService.ServiceLog.WriteEntry("The machine is successfully registered!", EventLogEntryType.Information);
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Register Machine Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Registers a projects (name and location) to be able to save runs on a central database.
        /// </summary>
        /// <param name="project">The project info (Name, Location).</param>
        /// <param name="error">The error if any occured while registering the project.</param>
        /// <returns>True if the project is registered successfully.</returns>
        public bool RegisterProject(ProjectInfo project, out string error)
        {
            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Register project started!", EventLogEntryType.Information);

                error = string.Empty;

                if (DataHandler.GetDataManager == null)
                {
                    error = "The Scheduling Server is not configured! Please run the Configure Scheduling Server application!";
                    return false;
                }

                // Projects are matched by id. Re-registering updates only the location and the
                // server URI.
                ProjectInfoDB proj = DataHandler.GetDataManager.CurrentProvider.GetObjects<ProjectInfoDB>()
                                                               .Where(x => x.ID == project.ProjectId).FirstOrDefault();

                if (proj != null)
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Project is already registered - update!", EventLogEntryType.Information);
                    proj.ProjectLocation = project.ProjectSourceLocation;
                    proj.SchedulingServerUri = project.SchedulingServerUri;

                    DataHandler.GetDataManager.CurrentProvider.Save(proj);
                }
                else
                {
                    DataHandler.GetDataManager.CurrentProvider.Save(project.ParseToDB());
                }

                TestStudioSchedulingService.ServiceLog.WriteEntry("Register project successful!", EventLogEntryType.Information);
                return true;

            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Register Project Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Schedules a run.
        /// </summary>
        /// <param name="run">The run with the relevant data. The machines are taken only by the IDs.</param>
        /// <param name="error">The error if any occured while scheduling a run.</param>
        /// <returns>The ID of the saved run, or an empty string on failure.</returns>
        public string ScheduleRun(Run run, bool isUpdate, out string error)
        {
            error = string.Empty;

            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry(String.Format("Scheduling test list '{0}' to run at '{1}' ...",
                                                                                                          run.TestList, run.Schedule.TimeToRun.ToString()), EventLogEntryType.Information);

                var dbProj = DataHandler.GetDataManager.CurrentProvider.GetObjects<ProjectInfoDB>()
                                                                       .Where(x => x.ID == run.ProjectInfo.ProjectId).FirstOrDefault();

                RunDB runToSave = run.ParseToDB(isUpdate);

                foreach (var item in run.MachinesToUse)
                {
                    MachineDB m = DataHandler.GetDataManager.CurrentProvider.GetObjects<MachineDB>()
                                                             .Where(x => x.NetworkName == item).FirstOrDefault();

                    // The run names its machines by network name, which the scheduling wizard
                    // sends in lower case. So the lookup falls back to a match that ignores case.
                    if (m == null) //retry by network name, ignoring case
                    {
                        m = DataHandler.GetDataManager.CurrentProvider.GetObjects<MachineDB>().ToList()
                                                            .Where(x => string.Equals(x.NetworkName, item, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                    }

                    // If neither lookup finds the machine, m is null and the call below throws.
                    // That aborts the whole schedule, and nothing is saved for it.
                    runToSave.MachineDBs.Add(m);
                    m.RunDB.Add(runToSave);
                }

                if (dbProj == null)
                {
                    dbProj = run.ProjectInfo.ParseToDB();
                    DataHandler.GetDataManager.CurrentProvider.Save(dbProj);
                }

                runToSave.ProjectInfoDB = dbProj;
                // The run is only marked here. It is persisted together with the project in the
                // Save below, so the run and the project link are written in one save.
                DataHandler.GetDataManager.CurrentProvider.MarkForSave(runToSave);

                TestStudioSchedulingService.ServiceLog.WriteEntry("Scheduling run is saved into the database!");
                dbProj.RunDBs.Add(runToSave);

                DataHandler.GetDataManager.CurrentProvider.Save(dbProj);

                TestStudioSchedulingService.ServiceLog.WriteEntry("The project is associated with the run. The test list is scheduled for run successfully!");
                return runToSave.ID.ToString();
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Schedule Run Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return string.Empty;
            }
        }

        /// <summary>
        /// Update run schedule if the run is scheduled.
        /// </summary>
        /// <param name="run">The scheduled run to update with incremented ID.</param>
        /// <param name="error">The error if any occured while updating the scheduled run.</param>
        /// <returns>True if success.</returns>
        public bool UpdateScheduledRun(Run run, out string error)
        {
            error = string.Empty;

            try
            {
                // An update is done as delete then re-create. If the re-create fails, the run is
                // gone while this still returns true, and only error holds the reason.
                if (!this.DeleteRun(run.Id, out error))
                {
                    return false;
                }

                this.ScheduleRun(run, false, out error);
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Updating run failed with an error: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Deletes the run from the database and the scheduler.
        /// </summary>
        /// <param name="id">The run ID.</param>
        /// <param name="error">The error if any occured while deleting the scheduled run.</param>
        /// <returns>True if success.</returns>
        public bool DeleteRun(Guid id, out string error)
        {
            error = string.Empty;
            try
            {
                var runDb = DataHandler.GetDataManager.CurrentProvider.GetObjects<RunDB>().
                                                                       Where(x => x.ID == id).FirstOrDefault();
                if (runDb != null)
                {
                    // The list is copied before the loop so the relationship collections can be
                    // changed during it. Each machine drops its back-reference before the run is
                    // cleared and deleted.
                    List<MachineDB> machinesList = runDb.MachineDBs.ToList<MachineDB>();
                    machinesList.ForEach(
                                    x =>
                                    {
                                        x.RunDB.Remove(runDb);
                                        DataHandler.GetDataManager.CurrentProvider.MarkForSave(x);
                                    });
                    runDb.MachineDBs.Clear();
                    // The detached state is saved before the delete so no machine is left
                    // referring to the removed run.
                    DataHandler.GetDataManager.CurrentProvider.Save(runDb);
                    DataHandler.GetDataManager.CurrentProvider.Delete(runDb);
                    return true;
                }
                else
                {
                    error = "Run Not found!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Deleting run failed with an error: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Deletes the result from the database and the result soft files from the Scheduling Server.
        /// </summary>
        /// <param name="id">The result ID.</param>
        /// <returns>True if success.</returns>
        public bool DeleteRunResult(Guid id, out string error)
        {
            error = string.Empty;
            try
            {
                RunResultDB resultDb = DataHandler.GetDataManager.CurrentProvider.GetObjects<RunResultDB>().
                                                                       Where(x => x.ID == id).FirstOrDefault();

                if (resultDb != null)
                {
                    // The machine link is cleared and saved first, so deleting the result does not
                    // touch the machine row.
                    resultDb.MachineDB = null;
                    DataHandler.GetDataManager.CurrentProvider.Save(resultDb);
                                        
                    // Files are removed before the database row. If the file delete throws, the
                    // row remains and this returns false.
                    DeleteResources(resultDb.ProjectId, resultDb.ID);
                    DataHandler.GetDataManager.CurrentProvider.Delete(resultDb);

                    return true;
                }
                else
                {
                    error = "RunResult Not found!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Deleting Run Result failed with an error: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Deletes the resource files on the Scheduling Server.
        /// </summary>
        /// <param name="projectId">The project Id (to locate the first level subfolder).</param>
        /// <param name="runResultId">The run result Id (to locate the second level subfolder).</param>
        private static void DeleteResources(Guid projectId, Guid runResultId)
        {
            string resultsRootPath = ScheduleManager.GetRunResultsRootPath();

            // The folder layout is <results root>/<projectId>/<resultId>, the same layout
            // SaveRunResultInfoFile builds.
            DirectoryInfo runFolder = new DirectoryInfo(Path.Combine(resultsRootPath, Path.Combine(projectId.ToString(), runResultId.ToString())));

            if (runFolder.Exists)
            {
                // Deleted recursively. A missing folder is not an error.
                runFolder.Delete(true);
            }
        }

        /// <summary>
        /// Sets the global service url.
        /// </summary>
        /// <param name="newUrl">The new URL.</param>
        /// <returns>True if success.</returns>
        public static bool SetServiceUrl(string newUrl)
        {
            try
            {
                var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                var sso = config.SectionGroups["system.serviceModel"].Sections["services"] as ServicesSection;

                // Only the first service's first base address is changed. Any other services or
                // addresses are left as they are.
                foreach (ServiceElement se in sso.Services)
                {
                    BaseAddressElement bae = se.Host.BaseAddresses[0];
                    bae.BaseAddress = newUrl;
                    break;
                }

                // Commit the updated setting.
                config.Save();
                return true;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Set Service URL Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Gets the global service url.
        /// </summary>
        /// <returns>The current service URL.</returns>
        public static string GetServiceUrl()
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                var sso = config.SectionGroups["system.serviceModel"].Sections["services"] as ServicesSection;

                // Returns the first service's first base address. It returns an empty string if no
                // services are configured or if reading fails.
                foreach (ServiceElement se in sso.Services)
                {
                    BaseAddressElement bae = se.Host.BaseAddresses[0];
                    return bae.BaseAddress;
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get Service URL Fail: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return string.Empty;
            }
        }

        /// <summary>
        /// Executes the run on the marked client machines.
        /// </summary>
        /// <param name="run">The run with the relevant parameters.</param>
        public void ExecuteRunServer(Run run)
        {
            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry(String.Format("Sending Run to '{0}' Machines starting..",
                                                                                                run.MachinesToUse.Count()), EventLogEntryType.Information);

                // The run names its machines; their service addresses come from the stored machines.
                string machinesError;
                foreach (Machine clientMachine in GetAllMachines(out machinesError).Where(x => run.MachinesToUse.Contains(x.NetworkName, StringComparer.OrdinalIgnoreCase)))
                {
                    try
                    {
                        // OpenConnectionToClientMachine returns null on failure. The GetStatus
                        // call below then throws, which the per-machine catch logs, and the loop
                        // moves on to the next machine.
                        var client = OpenConnectionToClientMachine(clientMachine);
                        TestStudioSchedulingService.ServiceLog.WriteEntry(string.Format("Connnection to machine '{0}' is established", clientMachine.NetworkName), EventLogEntryType.Information);
                        var statusInfo = client.GetStatus();

                        switch (statusInfo.Status)
                        {
                            case MachineStatus.Ready:
                                TestStudioSchedulingService.ServiceLog.WriteEntry("Machine is ready, executing tests..", EventLogEntryType.Information);
                                client.ExecuteRun(run, clientMachine.Id);
                                break;
                            case MachineStatus.ExecutingTests:
                                TestStudioSchedulingService.ServiceLog.WriteEntry("Machine is busy executing other tests!", EventLogEntryType.Information);
                                // Busy and hung machines skip this run and do not queue it. They
                                // only trigger a notification.
                                this.SendMachineBusyMail(clientMachine, run, false);
                                break;
                            case MachineStatus.Hung:
                                TestStudioSchedulingService.ServiceLog.WriteEntry("Machine - '" + clientMachine.NetworkName + "' is hung!", EventLogEntryType.Information);
                                this.SendMachineBusyMail(clientMachine, run, true);
                                // For a hung machine, a placeholder result is stored as well, so
                                // the run leaves a record even though no tests ran.
                                this.PublishResult(ExecutionEngineRunner.GenerateFakeRunResult("The Machine {0} has hung! No tests were Executed!", new RunResult(run.TestList)), clientMachine.Id, run.ProjectInfo.ProjectId);
                                break;
                            default:
                                break;
                        }

                        // The shared communicator is disposed after each machine, so every machine
                        // gets a fresh connection.
                        Communicator.Dispose();

                        if (client != null)
                        {
                            client = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        TestStudioSchedulingService.ServiceLog.WriteEntry("Error on Machine connect!" + ex.Message + " " + ex.StackTrace, EventLogEntryType.Warning);
                    }
                }

                TestStudioSchedulingService.ServiceLog.WriteEntry("Sending Runs to Machine successful!", EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Sending Run to Machine failed! " + ex.StackTrace + ex.GetType(), EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Helper method - outputs the Scheduling Service interface for invoking its methods.
        /// </summary>
        /// <param name="machine">The client machine to connect to.</param>
        /// <returns>The hosted service interface.</returns>
        private ISchedulingService OpenConnectionToClientMachine(Machine machine)
        {
            try
            {
                string err;
                ISchedulingService iSch;
                bool state = Communicator.InitializeTemp(machine.ServiceUri, out err, out iSch);

                if (!state)
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Open Connection To ClientMachine error:" + err, EventLogEntryType.Error);
                    return null;
                }
                return iSch;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Open Channel to " + machine.ServiceUri + " failed: " + ex.Message, EventLogEntryType.Error);
                return null;
            }
        }

        /// <summary>
        /// Opens a channel to the scheduling service at the given url, or returns null (the error is logged) when
        /// the service does not answer.
        /// </summary>
        internal static ISchedulingService OpenSchedulingChannel(string url)
        {
            string err;
            ISchedulingService iSch;
            if (!Communicator.InitializeTemp(url, out err, out iSch))
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Open Channel to " + url + " failed: " + err, EventLogEntryType.Error);
                return null;
            }
            return iSch;
        }

        /// <summary>
        /// Gets the current machine status on the server.
        /// </summary>
        /// <param name="machine">The machine to check.</param>
        /// <returns>The machine status (ready, busy, hung).</returns>
        public MachineStatusInfo GetCurrentMachineStatusServer(Machine machine)
        {
            var client = this.OpenConnectionToClientMachine(machine);
            // This throws a null reference when the connection could not be opened, because a null
            // client is not checked.
            return client.GetStatus();
        }

        /// <summary>
        /// Gets the entire client machine folder structure containing a project Id named folder with a run result id named folder inside as containing resources for a run result.
        /// </summary>
        /// <param name="projectId">The project id. This works both on server and clients since id's are now managed from the server side via server UI or project files.</param>
        /// <param name="runId">The run result unique id.</param>
        /// <returns>A structure containing project id = folder -> run id = subfolder -> files.</returns>
        public List<ServiceFileInfo> GetRunResultFiles(Guid projectId, Guid runId)
        {
            List<ServiceFileInfo> fileStorage = new List<ServiceFileInfo>();

            // Points at <root>/<projectId>/<runId>, but files are read only from the first
            // subfolder inside it. Files sitting directly in the run folder are not returned.
            DirectoryInfo runFolder = new DirectoryInfo(Path.Combine(ScheduleManager.GetRunResultsRootPath(), projectId + @"\" + runId));

            if (!runFolder.Exists)
            {
                return fileStorage;
            }

            var currentProjSubFolders = runFolder.GetDirectories();

            if (currentProjSubFolders.Count() == 0) //there are no run Id subfolders no need to go any further.
            {
                return fileStorage;
            }

            // GetDirectories makes no ordering promise, so when there are several subfolders,
            // which one counts as "first" is not fixed.
            runFolder = currentProjSubFolders[0];

            FileInfo[] runSubFolders = runFolder.GetFiles();

            ServiceFileInfo tempFileDescriptor;

            foreach (FileInfo file in runSubFolders)
            {
                tempFileDescriptor = new ServiceFileInfo();
                // The whole file is read into memory for transfer, so large result files are held
                // in full.
                tempFileDescriptor.FileBytes = File.ReadAllBytes(file.FullName);
                tempFileDescriptor.FileExtension = file.Extension;
                tempFileDescriptor.FileName = file.Name;
                tempFileDescriptor.ProjectId = projectId;
                tempFileDescriptor.RunResultId = runId;
                tempFileDescriptor.ParentFolder = file.Directory.Name;
                fileStorage.Add(tempFileDescriptor);
            }

            return fileStorage;
        }

        /// <summary>
        /// Gets the test scheduler interval in milliseconds from the server configuration.
        /// </summary>
        /// <returns>The timer status elapsed value in milliseconds.</returns>
        public static double GetTimerMilliseconds()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            double result;
            // A value that is present but cannot be parsed falls back to 300000 ms (5 minutes). A
            // missing key throws instead of falling back.
            if (double.TryParse(config.AppSettings.Settings["TimerElapsedTime"].Value, out result))
            {
                return result;
            }
            else
            {
                return 1000 * 60 * 5;
            }
        }

        /// <summary>
        /// Sets the test scheduler interval in milliseconds on the server configuration.
        /// </summary>
        /// <param name="value">The new interval -- value in milliseconds.</param>
        public static bool SetTimerMilliseconds(double value)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                config.AppSettings.Settings["TimerElapsedTime"].Value = value.ToString();
                config.Save();

                // Listeners are notified asynchronously after the config is saved, so the tray
                // icon and the service timer pick up the new interval.
                OnTimerChanged();

                return true;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Setting TimerElapsedTime Failed: " + ex.Message, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Sets the current machine ID when registered on the server.
        /// </summary>
        /// <param name="id">The new machine Id.</param>
        public static bool SetMachineId(Guid id)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                config.AppSettings.Settings["MachineId"].Value = id.ToString();
                config.Save();
                return true;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Setting Machine Id Failed: " + ex.Message, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Gets the Current Machine ID.
        /// </summary>
        /// <returns>The Machine ID or Guid.Empty in case of error.</returns>
        public static Guid GetMachineId()
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // A missing or malformed id is logged and turned into Guid.Empty, which callers
                // then send as the machine id.
                Guid machId = new Guid(config.AppSettings.Settings["MachineId"].Value);

                return machId;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Getting Machine Id Failed: " + ex.Message, EventLogEntryType.Error);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Sets the SMTP global settings in the database.
        /// </summary>
        /// <param name="smtpSettings">The SMTP settings instance.</param>
        /// <returns>True if the SMTP setting are saved successfully.</returns>
        public static bool SetSMTPSettings(SmtpSettings smtpSettings)
        {
            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Setting SMTP configuration..", EventLogEntryType.Information);
                //Save or Clear old - there is only one SMTP settings item!

                var settings = DataHandler.GetDataManager.CurrentProvider.GetObjects<SmtpSettingsDB>();

                // Only one SMTP settings row should exist, so every existing row is deleted before
                // the new one is saved.
                foreach (var item in settings)
                {
                    DataHandler.GetDataManager.CurrentProvider.Delete(item);
                }

                DataHandler.GetDataManager.CurrentProvider.Save(smtpSettings.ToDataBase());

                TestStudioSchedulingService.ServiceLog.WriteEntry("The SMTP configuration saved to the database!", EventLogEntryType.Information);
                return true;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Connect Smtp Client: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Gets the current SMTP configuration from the database.
        /// </summary>
        /// <returns>The SMTP current configuration or null.</returns>
        public static SmtpSettings GetSMTPSettings()
        {
            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Getting SMTP setting..", EventLogEntryType.Information);

                var current = DataHandler.GetDataManager.CurrentProvider.GetObjects<SmtpSettingsDB>();
                // When current is null, this check is skipped and the next line throws. The catch
                // returns null, which is the same as "not configured".
                if (current != null && current.Count() == 0)
                {
                    return null;
                }

                var toReturn = current.FirstOrDefault().FromDataBase();
                TestStudioSchedulingService.ServiceLog.WriteEntry("SMTP retrieved successfully!", EventLogEntryType.Information);

                return toReturn;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get Smtp Settings Failed: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return null;
            }
        }

        /// <summary>
        /// Sets the root folder for the server where the run results will be saved.
        /// </summary>
        /// <param name="rootFolderPath">The path.</param>
        /// <param name="error">The error if any occurs.</param>
        /// <returns>True if the root folder is set correctly.</returns>
        public static bool SetRootFolder(string rootFolderPath, out string error)
        {
            error = string.Empty;

            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Setting root folder: " + rootFolderPath + "..", EventLogEntryType.Information);

                // Relative paths are refused because the service's working directory does not tell
                // which folder was meant. In that case error stays empty.
                if (Path.IsPathRooted(rootFolderPath) == true)
                {
                    //Check the folder for existance and permissions
                    if (!Directory.Exists(rootFolderPath))
                    {
                        TestStudioSchedulingService.ServiceLog.WriteEntry("The folder doesn't exist, creating new..", EventLogEntryType.Information);
                        Directory.CreateDirectory(rootFolderPath);
                    }
                    else
                    {
                        // Listing the folder is what fails when the service account lacks access.
                        // That sends control to the catch.
                        Directory.GetDirectories(rootFolderPath); //Check for access!
                        TestStudioSchedulingService.ServiceLog.WriteEntry("The folder is accessible.", EventLogEntryType.Information);
                    }

                    //store in Configuration file.
                    SaveRootFolder(rootFolderPath);

                    TestStudioSchedulingService.ServiceLog.WriteEntry("The root folder is saved into the service configuration!", EventLogEntryType.Information);
                    return true;
                }
                else
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Relative project root path detected, cannot determine the exact folder to work with!", EventLogEntryType.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Set Root Folder Failed: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Gets the root folder for the Server.
        /// </summary>
        /// <returns>Thr root folder path.</returns>
        public static string GetRootFolder()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Throws if the RootFolderPath key is missing from the config.
            return config.AppSettings.Settings["RootFolderPath"].Value;
        }

        /// <summary>
        /// Sets to true the key indicating whether this machine has been setup for the first time for scheduling.
        /// </summary>
        public static void SetInitialSetup()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["IsInitialConfig"].Value = true.ToString();
            config.Save();
        }

        /// <summary>
        /// Gets the key indicating whether this machine has been setup for the first time for scheduling.
        /// </summary>
        /// <returns>True if already initially setup.</returns>
        public static bool GetIsInitiallySetup()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The comparison ignores case, so both "True" (from bool.ToString) and "true" count.
            // Any other value means not set up.
            string isInitialSetup = config.AppSettings.Settings["IsInitialConfig"].Value.ToLower();

            if (isInitialSetup == "true")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Server only - Hides / Marks as uregistered a machine.
        /// </summary>
        /// <param name="machine">The machine to unregister.</param>
        /// <param name="error">Error if any occurs.</param>
        /// <returns>True if unregisters successfully.</returns>
        public bool UnregisterMachine(Machine machine, out string error)
        {
            error = string.Empty;

            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry(String.Format("Try unregister machine '{0}'.", machine.NetworkName), EventLogEntryType.Information);

                // The lookup is by id first, then by network name. That way a client whose stored
                // id does not match can still be hidden.
                var result = DataHandler.GetDataManager.CurrentProvider.GetObjects<MachineDB>().
                                                                        Where(x => x.ID == machine.Id).FirstOrDefault();

                if (result == null)
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Cannot find machine by ID. Try by name..", EventLogEntryType.Warning);
                    result = DataHandler.GetDataManager.CurrentProvider.GetObjects<MachineDB>().
                                                                       Where(x => x.NetworkName == machine.NetworkName).FirstOrDefault();
                    if (result != null)
                    {
                        this.HideMachine(result);
                        TestStudioSchedulingService.ServiceLog.WriteEntry("Unregister machine succeeded!", EventLogEntryType.Information);
                        return true;
                    }
                    else
                    {
                        TestStudioSchedulingService.ServiceLog.WriteEntry("Cannot find machine neither by ID, nor by name. Cannot unregister!", EventLogEntryType.Error);
                        return false;
                    }
                }

                this.HideMachine(result);
                TestStudioSchedulingService.ServiceLog.WriteEntry("Unregister machine succeeded!", EventLogEntryType.Information);
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TestStudioSchedulingService.ServiceLog.WriteEntry("Unable to unregister machine. Error: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }
        #endregion Server methods

        #region Client methods

        /// <summary>
        /// Client only - Gets a value indicating whether a connection to the Scheduling Server could be established to test if the URL is valid and alive.
        /// </summary>
        /// <returns>Returns true if connected.</returns>
        public static bool IsClientConnectedToServer()
        {
            try
            {
                // Connected means the server answered the heartbeat of a new channel.
                return OpenSchedulingChannel(ScheduleManager.GetSchedulingServerUrl()) != null;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Is Connected to Server check failed: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// A client method - Gets a value indicating whether the Scheduling Server is already aware of this client machine.
        /// </summary>
        /// <returns>Returns true if connected.</returns>
        public static bool IsCurrentMachineRegistered()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // This reads a config flag that only this machine keeps. It never asks the server.
            string isInitialSetup = config.AppSettings.Settings["IsMachineRegistered"].Value.ToLower();

            if (isInitialSetup == "true")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the registration state of the client when register / unregister.
        /// </summary>
        /// <param name="setRegState">The registered state.</param>
        public static void SetCurrentMachineRegistered(bool setRegState)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["IsMachineRegistered"].Value = setRegState.ToString();
            config.Save();
        }

        /// <summary>
        /// Gets the Scheduling server url from the client machine config.
        /// </summary>
        /// <returns>The server URL.</returns>
        public static string GetSchedulingServerUrl()
        {
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            return configuration.AppSettings.Settings["ScheduleServerUrl"].Value;
        }

        /// <summary>
        /// Sets a new scheduling server URL.
        /// </summary>
        /// <param name="url">The new URL.</param>
        /// <returns>True if success.</returns>
        public static bool SetSchedulingServerUrl(string url)
        {
            try
            {
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                configuration.AppSettings.Settings["ScheduleServerUrl"].Value = url;
                configuration.Save();
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion Client methods

        #region Private methods

        /// <summary>
        /// Hides (invisible in all UI enviroments) the machine instead of deleting.
        /// </summary>
        /// <param name="machine">The machine to hide.</param>
        private void HideMachine(MachineDB machine)
        {
            machine.DBState = (short)MachineState.Unregistered;
            DataHandler.GetDataManager.CurrentProvider.Save(machine);
        }

        /// <summary>
        /// Saves the root folder path in the service configuration file.
        /// </summary>
        /// <param name="path">The path to save.</param>
        private static void SaveRootFolder(string path)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["RootFolderPath"].Value = path;
            config.Save();
        }

        #region IsServerContext

        /// <summary>
        /// Internal MESS (actually a must) - indicates whether the current machine is installed as server or client. WCF throws otherwise.
        /// </summary>
        /// <returns>True if the machine is server.</returns>
        public static bool GetIsServerContext()
        {
            // The machine's role is decided by this config value. Anything other than "true" means
            // client.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            string isInitialSetup = config.AppSettings.Settings["IsServerContext"].Value.ToLower();

            if (isInitialSetup == "true")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Internal MESS (actually a must) - Used when setting from Client to Server Configuration.
        /// </summary>
        /// <param name="isServer">Is server flag..</param>
        /// <returns>True if set correctly.</returns>
        public static bool SetIsServerContext(bool isServer)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                config.AppSettings.Settings["IsServerContext"].Value = isServer.ToString();
                config.Save();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region IsDataBaseCreated

        /// <summary>
        /// Checks if the database is created (usually while configuring the Scheduling Server).
        /// </summary>
        /// <returns>True if created.</returns>
        public static bool IsDataBaseCreated()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // bool.Parse throws on any value other than a true/false string, and on a missing key.
            return bool.Parse(config.AppSettings.Settings["IsDatabaseCreated"].Value);
        }
        #endregion

        #region Client busy when server attempts start run
        /// <summary>
        /// Only server method - shutting down the configuration of the server (clients will be automatically unregistered)
        /// </summary>
        /// <returns>True if success.</returns>
        public static bool ShutDownServer()
        {
            try
            {
                string error;
                // Asks the server to unregister this machine before the server flags are cleared.
                // The outcome of that call does not affect the shutdown.
                ScheduleManager.Manager.UnRegisterMachineClient(out error, MachineInfoResolver.MachineInstance);

                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                config.AppSettings.Settings["IsMachineRegistered"].Value = "false";
                config.AppSettings.Settings["IsDatabaseCreated"].Value = "false";
                config.AppSettings.Settings["IsServerContext"].Value = "false";
                config.Save();
                // The data manager is disposed last, after the config no longer marks this machine
                // as a server.
                DataHandler.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion


        #region Run Results Root Path

        /// <summary>
        /// Manages the run results root path predifined in the .config settings.
        /// </summary>
        /// <param name="path">The results root path.</param>
        /// <returns>True if success.</returns>
        public static bool SetRunResultsRootPath(string path)
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                config.AppSettings.Settings["ResultsFolder"].Value = path;
                config.Save();
                return true;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Set Run Results Root Path failed:" + ex.Message + " Stack: " + ex.StackTrace + " Type: " + ex.GetType(), EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Gets the results root path.
        /// </summary>
        /// <returns>The root path.</returns>
        public static string GetRunResultsRootPath()
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                return config.AppSettings.Settings["ResultsFolder"].Value;
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get Run Results Root Path failed:" + ex.Message + " Stack: " + ex.StackTrace + " Type: " + ex.GetType(), EventLogEntryType.Error);
                return string.Empty;
            }

        }
        #endregion
        #endregion Private methods

        #region SEND MAIL WCF
        /// <summary>
        /// Sends the email to the specified recipients. Can be a batch of recipients.
        /// </summary>
        /// <param name="settings">The notification / mail settings.</param>
        /// <param name="result">The run result.</param>
        /// <param name="machineName">The machine name. Displayed in the notification.</param>
        public void SendMail(NotificationSettings settings, RunResult result, bool runError, string machineName)
        {
            // SendMail is a no-op when the condition does not match or when no SMTP settings are
            // stored.
            bool sendMail = ScheduleManager.CheckNotifyCondition(settings, result, runError);

                if (sendMail)
                {
                    SmtpSettings smtpSettings = ScheduleManager.GetSMTPSettings();
                    if (smtpSettings != null)
                    {
                        MailSender mail = new MailSender(smtpSettings.Address, smtpSettings.Port, smtpSettings.Username, smtpSettings.Password);
                        mail.AddRecipients(settings.EmailsList.ToList());
                        mail.SetResultHTMLBody(result);
                        
                        if (string.IsNullOrEmpty(smtpSettings.Username) == false)
                        {
                            // Sets the sender address from the SMTP username, and only when a
                            // username exists. Otherwise the sender is left to MailSender's
                            // default.
                            mail.SetSender(smtpSettings.Username, smtpSettings.Username);
                        }
                        // The result attachment is skipped when a runner error occurred, since the
                        // result may be incomplete.
                        if(runError == false)
                            mail.SetRunResultAttachment(result);
                        mail.SetSubject(smtpSettings.Subject, result,machineName);
                        mail.SendMail();
                    }
                    else
                    {
                        TestStudioSchedulingService.ServiceLog.WriteEntry("Smtp Settings are null", EventLogEntryType.Information);
                    }
                }
            }
       
        
        #endregion SEND MAIL WCF

        #region IsRunResultAlreadyExists
        /// <summary>
        /// Checks if the run result already exists in the Scheduling Server Database so it is not re-added,which has adverse consequences.
        /// </summary>
        /// <param name="id">The run result id located within the run result instance.</param>
        /// <returns>True if the run result already exists.</returns>
        internal bool CheckIfResultExists(Guid id)
        {
            if (id == Guid.Empty)
            {
                return false;
            }

            var results = DataHandler.GetDataManager.CurrentProvider.GetObjects<RunResultDB>()
                                                                    .Where(x => x.ID == id);

            int count = results.Count();

            if (count > 0)
            {
                return true;
            }

            return false;

        }

        #endregion
        #region CLIENT METHODS

        /// <summary>
        /// Executes the run on a client.
        /// </summary>
        /// <param name="run">The run instance.</param>
        /// <param name="machineId">The client machine Id. Used to help determining who is localizing the run for the current machine.</param>
        /// <returns>Returns true if remoting executed successfully.</returns>
        public bool ExecuteRunClient(Run run, Guid machineId)
        {
            return ExecutionEngineRunner.Engine.StartExecution(run, machineId);

        }

        /// <summary>
        /// Gets the current status on the client.
        /// </summary>
        /// <returns>The current status (ready, busy, hung).</returns>
        public MachineStatusInfo GetStatusClient()
        {
            MachineStatusInfo returnStatus = new MachineStatusInfo();

            // A working runner that answers the ping is Busy. One that does not answer is Hung. No
            // runner activity means Ready.
            if (ExecutionEngineRunner.Engine.IsRunnerWorking)
            {
                if (ExecutionEngineRunner.Engine.PingRunner())
                {
                    returnStatus.Status = MachineStatus.ExecutingTests;
                }
                else
                {
                    returnStatus.Status = MachineStatus.Hung;
                }
            }
            else
            {
                returnStatus.Status = MachineStatus.Ready;
            }

            return returnStatus;
        }

        /// <summary>
        /// Sends a request to the server to register the current machine for scheduled runs.
        /// </summary>
        /// <param name="error">The resulting error. Empty string if no error occurs.</param>
        /// <returns>True if registered successfully.</returns>
        public bool RegisterMachineClient(out string error, Machine machine)
        {
            error = string.Empty;

            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Registering the machine as client..", EventLogEntryType.Information);
                // The id and service URI come from local config, so the server can reach this
                // client and match it by id.
                machine.Id = ScheduleManager.GetMachineId();
                machine.ServiceUri = ScheduleManager.GetServiceUrl();

                TestStudioSchedulingService.ServiceLog.WriteEntry("Machine service URL: " + machine.ServiceUri, EventLogEntryType.Information);
                
                ISchedulingService schedulingService = OpenSchedulingChannel(ScheduleManager.GetSchedulingServerUrl());

                TestStudioSchedulingService.ServiceLog.WriteEntry("Communication channel is opened. Registering..", EventLogEntryType.Information);
                if (schedulingService.RegisterMachine(machine, out error))
                {
                    ScheduleManager.SetCurrentMachineRegistered(true);
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Machine is registered successfully!", EventLogEntryType.Information);
                    return true;
                }
                else
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Registering machine failed with an error: " + error, EventLogEntryType.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Client register machine request failed: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Sends a request to the server to unregister the current machine from scheduled runs.
        /// </summary>
        /// <param name="error">The resulting error. Empty string if no error occurs.</param>
        /// <returns>True if unregistered successfully.</returns>
        public bool UnRegisterMachineClient(out string error, Machine machine)
        {
            error = string.Empty;

            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Unregistering the client machine ..", EventLogEntryType.Information);
                machine.Id = ScheduleManager.GetMachineId();
                machine.ServiceUri = ScheduleManager.GetServiceUrl();

                TestStudioSchedulingService.ServiceLog.WriteEntry("Machine service URL: " + machine.ServiceUri, EventLogEntryType.Information);

                ISchedulingService schedulingService = OpenSchedulingChannel(ScheduleManager.GetSchedulingServerUrl());

                TestStudioSchedulingService.ServiceLog.WriteEntry("Communication channel is opened. UnRegistering..", EventLogEntryType.Information);

                if (schedulingService.UnregisterMachine(machine, out error))
                {
                    ScheduleManager.SetCurrentMachineRegistered(false);
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Machine is unregistered successfully!", EventLogEntryType.Information);
                    return true;
                }
                else
                {
                    // The local flag is cleared even when the server refuses. The machine then
                    // counts as unregistered locally whatever the server state is.
                    ScheduleManager.SetCurrentMachineRegistered(false);
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Registering machine failed with an error: " + error, EventLogEntryType.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Client UnRegister machine request failed: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }
        }
        #endregion
        #region Manual REGISTER
        /// <summary>
        /// Remotely registers the machine on the server.
        /// </summary>
        /// <param name="serverUrl">The server url.</param>
        /// <param name="error">The error if any occurs.</param>
        /// <returns>True if success.</returns>
        public bool RegisterMachineRemotely(string serverUrl, out string error)
        {
            error = string.Empty;
            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Remote Registering the machine as client..", EventLogEntryType.Information);
                var remote = OpenSchedulingChannel(serverUrl);

                TestStudioSchedulingService.ServiceLog.WriteEntry("Communication channel is opened. Registering..", EventLogEntryType.Information);

                var machine = MachineInfoResolver.MachineInstance;
                machine.Id = ScheduleManager.GetMachineId();
                machine.ServiceUri = ScheduleManager.GetServiceUrl();
                if (remote.RegisterMachine(machine, out error))
                {
                    ScheduleManager.SetCurrentMachineRegistered(true);
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Remote Machine is registered successfully!", EventLogEntryType.Information);
                    return true;
                }
                else
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Remote Registering machine failed with an error: " + error, EventLogEntryType.Error);
                    return false;
                }               
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Remote Client register machine request failed: " + ex.Message + " " + ex.StackTrace, EventLogEntryType.Error);
                return false;
            }

        }
        #endregion
        #region NOTIFY DBSTATE
        /// <summary>
        /// Notifies the client machine when the database state of the machine changes (if the machine is unregistered and therefore hidden remotely). Can be used outside the object for future expansibility.
        /// </summary>
        /// <param name="state">The new machine state within.</param>
        /// <param name="error">The error if any occurs.</param>
        /// <returns>True if success.</returns>
        public bool NotifyMachineDBStateChanged(int state, out string error)
        {
            error = string.Empty;

            try
            {
                switch (state)
                {
                    case (int)MachineState.Registered:
                        ScheduleManager.SetCurrentMachineRegistered(true);
                        break;
                    case (int)MachineState.Unregistered:
                        ScheduleManager.SetCurrentMachineRegistered(false);
                        break;
                    default:
                        break;
                }
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }
        #endregion

        #region MAIL PER MACHINE ERROR
        /// <summary>
        /// Sends a notification mail when a client machine that should take the run, is busy or hung.
        /// </summary>
        /// <param name="machine">The machine.</param>
        /// <param name="run">The run.</param>
        /// <param name="isHung">Specifies whether the machine has hung.</param>
        private void SendMachineBusyMail(Machine machine, Run run, bool isHung)
        {
            // Only runs set to notify OnExecutionFailure get this mail. A run set to OnCompleteOrFailure gets no busy or
            // hung notice.
            if (run.Notification.Notify == NotifyCondition.OnExecutionFailure)
            {
                SmtpSettings smtpSettings = ScheduleManager.GetSMTPSettings();
                if (smtpSettings == null)
                {
                    TestStudioSchedulingService.ServiceLog.WriteEntry("Smtp Settings are null", EventLogEntryType.Information);
                    return;
                }

                MailSender mail = new MailSender(smtpSettings.Address, smtpSettings.Port, smtpSettings.Username, smtpSettings.Password);
                mail.AddRecipients(run.Notification.EmailsList.ToList());

                string message;
                if (isHung)
                {
                    message = string.Format("The Machine {0} has hung! No tests were Executed!", machine.NetworkName);
                }
                else
                {
                    message = string.Format("The Machine {0} was still Executing previous tests! No tests were Executed!", machine.NetworkName);
                }

                mail.SetSubject(message);
                mail.SetBody(message);

                if (string.IsNullOrEmpty(smtpSettings.Username) == false)
                {
                    mail.SetSender(smtpSettings.Username, smtpSettings.Username);
                }

                mail.SendMail();
            }
        }
        #endregion

        #region SMTPCLIENT
        /// <summary>
        /// Gets the SMTP global configuration settings for a client to prepare notification when a scheduled run is completed.
        /// </summary>
        /// <param name="serverURL">The server storing the global SMTP settings.</param>
        /// <returns>The configuration settings (address / port / username / password / subject).</returns>
        public SmtpSettings GetSmtpSettingsClient(string serverURL)
        {
            try
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Get Smtp Settings Client started", EventLogEntryType.Information);

                var schedulingServer = OpenSchedulingChannel(serverURL);

                TestStudioSchedulingService.ServiceLog.WriteEntry("Get Smtp Settings Client started.", EventLogEntryType.Information);

                return schedulingServer.GetSmtpSettingsServer();
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Client register machine request failed: " + ex.Message + " Stack: " + ex.StackTrace, EventLogEntryType.Error);
                return null;
            }
        }
        #endregion

        #region SendRunResultFiles

        /// <summary>
        /// Helper method that makes a service file info structure from a given phisical file
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static ArtOfTest.WebAii.Design.Execution.Scheduling.ServiceFileInfo CreateServiceFileInfo(string path)
        {
            var fileInfo = new FileInfo(path);
            var info = new ArtOfTest.WebAii.Design.Execution.Scheduling.ServiceFileInfo()
            {
                FileBytes = File.ReadAllBytes(path),
                FileExtension = fileInfo.Extension,
                FileName = fileInfo.Name,
                ParentFolder = fileInfo.Directory.Name
            };

            return info;
        }

        /// <summary>
        /// Manages the physical saving of the run result files on the Scheduling Server.
        /// </summary>
        /// <param name="info">The client machine file information with relative path to rebuild the userTestFiles subfolders and files.</param>
        /// <returns>True if success.</returns>
        public bool SaveRunResultInfoFile(ArtOfTest.WebAii.Design.Execution.Scheduling.ServiceFileInfo info)
        {
            try
            {
                DirectoryInfo rootFolder = Directory.CreateDirectory(ScheduleManager.GetRunResultsRootPath());
                DirectoryInfo projectFolder = rootFolder.CreateSubdirectory(info.ProjectId.ToString());
                DirectoryInfo runFolder = projectFolder.CreateSubdirectory(info.RunResultId.ToString());

                // ParentFolder and FileName come from the client. Each combined path is resolved
                // and checked to stay inside its folder before anything is created, so ".."
                // segments cannot escape the run folder.
                string userFilesPath = Path.GetFullPath(Path.Combine(runFolder.FullName, info.ParentFolder));
                if (!IsWithinFolder(runFolder.FullName, userFilesPath))
                {
                    return false;
                }

                string filePath = Path.GetFullPath(Path.Combine(userFilesPath, info.FileName));
                if (!IsWithinFolder(userFilesPath, filePath))
                {
                    return false;
                }

                // The subfolder is created only after both checks pass, and before the file write
                // that needs it to exist.
                DirectoryInfo userFilesFolder = runFolder.CreateSubdirectory(info.ParentFolder);

                // Overwrites an existing file with the same name. Any I/O failure returns false
                // without logging.
                File.WriteAllBytes(filePath, info.FileBytes);
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Determines whether a path lies below the given folder.
        /// </summary>
        /// <param name="folder">The containing folder.</param>
        /// <param name="path">The path to check.</param>
        /// <returns>True if the path is located inside the folder.</returns>
        private static bool IsWithinFolder(string folder, string path)
        {
            // A trailing separator is added, so a sibling that shares the prefix (Runs vs Runs2)
            // does not count as inside. The folder itself is also not counted as inside.
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The match ignores case, to follow Windows path rules.
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        #endregion
        #region Events OnXXXXX

        /// <summary>
        /// Raises the TimerChanged event.
        /// </summary>
        protected static void OnTimerChanged()
        {
            if (TimerChanged != null)
            {
                // BeginInvoke runs the handlers on the thread pool and is never awaited. It only
                // works for a delegate with a single subscriber, and handler exceptions are not
                // observed.
                TimerChanged.BeginInvoke(Manager, new EventArgs(), null, null);
            }
        }
        #endregion Events
    }
}
