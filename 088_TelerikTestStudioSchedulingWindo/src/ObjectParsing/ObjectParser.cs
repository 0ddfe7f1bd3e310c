/*
 * Converts scheduling data between the Test Studio object model (run results, runs, schedules,
 * machines, notification and SMTP settings) and the database entity types used for persistence, in
 * both directions. ParseToDB walks a run result downward: data collector pairs and test results
 * are appended to the entity's child collections, and each test result recursively brings along
 * its step results, data iterations and not-run descriptions. Step results that wrap another test
 * result (logical and test-as-step results) recurse back into the test-result conversion, so a
 * whole nested tree of entities is built. ParseFromDB reverses this: it rebuilds test results in a
 * first pass and attaches data iteration results in a second pass. Both directions share the
 * static Manager, used to create new entities or load existing ones by ID, and the static
 * OmitUnactiveMachines flag, which filters machines when a run is read back.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Telerik.WebUITestStudio.Scheduling.Data;
using EnumParser = Telerik.TestStudio.Scheduling.WindowsService.ObjectParsing.EnumParser;
using Run = Telerik.TestStudio.Shared.Communication.Transports.Job;
using Schedule = Telerik.TestStudio.Shared.Communication.Transports.Schedule;
using ProjectInfo = Telerik.TestStudio.Shared.Communication.Transports.ProjectInfo;
using NotificationSettings = Telerik.TestStudio.Shared.Communication.Transports.NotificationSettings;
using NotifyCondition = Telerik.TestStudio.Shared.Communication.Transports.NotifyCondition;
using AutomationStepResult = ArtOfTest.WebAii.Design.AutomationStepResult;
using Test = ArtOfTest.WebAii.Design.ProjectModel.Test;
using ExecutionException = ArtOfTest.Common.Design.Exceptions.ExecutionException;

namespace Telerik.TestStudio.Scheduling.WindowsService.ObjectParsing
{
    internal class ObjectParser
    {
        /// <summary>
        /// Fetched once when the type is initialized; its CurrentProvider creates new RunResultDB
        /// and RunDB entities and loads stored RunDB and SmtpSettingsDB rows by ID.
        /// </summary>
        private static DataManager Manager = DataHandler.GetDataManager;

        /// <summary>
        /// Gets or sets a value to reflect whether unactive machines past in a run should be omitted from saving it to the database.
        /// </summary>
        internal static bool OmitUnactiveMachines { get; set; }

        #region ParseToDB

        /// <summary>
        /// Converts a <see cref="RunResult"/> instance from the Test Studio Scheduling object model to a <see cref="RunResultDB"/>
        /// object model instance needed for SQL server persistency.
        /// </summary>
        /// <param name="runResult"></param>
        /// <returns></returns>
        internal static RunResultDB ParseToDB(RunResult runResult)
        {
            RunResultDB dbObject;

            // An empty Id marks a result that has never been saved, so the provider creates a
            // fresh entity; otherwise a new detached RunResultDB carrying only the existing ID is
            // built and filled, rather than loading the stored row.
            if (runResult.Id == Guid.Empty)
            {
                dbObject = Manager.CurrentProvider.CreateRunResult();
            }
            else
            {
                dbObject = new RunResultDB { ID = runResult.Id };
            }           

            dbObject.EndTime = runResult.EndTime;
            
            // Child rows are appended to collections owned by dbObject, so they become part of
            // this run result entity rather than being returned separately.
            ParseToDB(runResult.DataCollectors, dbObject.RunResultDataDBs);            

            dbObject.StartTime = runResult.StartTime;

            dbObject.TestListName = runResult.Name;

            ParseToDB(runResult.TestResults, dbObject.TestResultDBs);

            // When the source file name is null or empty, the entity keeps whatever FileName it
            // already had after creation.
            if (!string.IsNullOrEmpty(runResult.FileName))
            {
                dbObject.FileName = runResult.FileName;
            }

            return dbObject;
        }

        /// <summary>
        /// Each key/value pair becomes one RunResultDataDB row appended to addCollection; a null
        /// dictionary adds nothing and leaves the collection untouched.
        /// </summary>
        private static void ParseToDB(Dictionary<string, string> dataCollectors, IList<RunResultDataDB> addCollection)
        {
            if (dataCollectors == null)
            {
                return;
            }

            // Select is lazy, so the entities are created only as the loop below walks the
            // sequence, one per dictionary entry.
            IEnumerable<RunResultDataDB> dbDatacollectors = dataCollectors.Select(dc => new RunResultDataDB { Key = dc.Key, Value = dc.Value });

            foreach (RunResultDataDB dbs in dbDatacollectors)
            {
                addCollection.Add(dbs);
            }
        }

        /// <summary>
        /// Converts each test result with ParseToDB(TestResult) and appends it in list order; a
        /// null list adds nothing.
        /// </summary>
        internal static void ParseToDB(List<TestResult> testResults, IList<TestResultDB> addCollection)
        {
            if (testResults == null)
            {
                return;
            }

            TestResultDB dbTR;       
            foreach (TestResult ts in testResults)
            {
                dbTR = ParseToDB(ts);

                addCollection.Add(dbTR);
            }
        }

        /// <summary>
        /// Builds one TestResultDB from scalar fields, then fills its three child collections; the
        /// step-result and iteration conversions can call back into this method for nested results,
        /// producing a tree of entities.
        /// </summary>
        private static TestResultDB ParseToDB(TestResult ts)
        {
            // The enums ExeType and Result are stored as short casts, which ParseFromDB turns back
            // with EnumParser. TestId is parsed with the Guid(string) constructor, so it has to be
            // a valid Guid string; a malformed value throws FormatException and null throws
            // ArgumentNullException.
            TestResultDB dbTR = new TestResultDB
            {
                EndTime = ts.EndTime,
                ExecutingTestStepCount = ts.ExecutingTestStepCount,
                ExecutionType = (short)ts.ExeType,
                IsDataDrivenResult = ts.IsDataDrivenResult,
                PerStepMessage = ts.Message,
                ProjectPath = ts.ProjectPath,
                ResultType = (short)ts.Result,
                SeparatorLineCount = ts.SeparatorLineCharCount,
                StartTime = ts.StartTime,
                TestResultId = new Guid(ts.TestId),
                TestName = ts.TestName,
                TestPath = ts.TestPath,
                TotalNumberOfNotRunSteps = ts.TotalNumberOfNotRunSteps,
                TotalNumberOfPassedSteps = ts.TotalPassedSteps
            };

            // Children are converted after the scalar fields are set; each call appends into a
            // collection owned by dbTR.
            ParseToDB(ts.StepResults, dbTR.StepResults);

            ParseToDB(ts.DataIterationResults, dbTR.DataIterationResultDBs);

            ParseToDB(ts.NotRunStepDescriptions, dbTR.NotRunStepDescriptionsDBs);

            return dbTR;
        }

        /// <summary>
        /// Each iteration becomes a DataIterationResultDB that holds both the nested result's ID in
        /// ChildTestResultDB and a fully converted copy of that nested result in TestResultDB1.
        /// </summary>
        private static void ParseToDB(IList<DataIterationResult> dataIterResults, IList<DataIterationResultDB> addCollection)
        {
            if (dataIterResults == null)
            {
                return;
            }

            DataIterationResultDB dbIR;
            foreach (DataIterationResult iterResult in dataIterResults)
            {
                dbIR = new DataIterationResultDB();
                dbIR.Iteration = iterResult.Iteration;
                // iterResult.Result is dereferenced without a check, so every iteration is
                // expected to carry a nested result with a Guid-formatted TestId.
                dbIR.ChildTestResultDB = new Guid(iterResult.Result.TestId);
                dbIR.TestResultDB1 = ParseToDB(iterResult.Result);

                addCollection.Add(dbIR);
            }
        }

        /// <summary>
        /// The runtime type of each step result picks the entity subclass; the fields common to all
        /// step kinds are copied afterwards into whichever entity was chosen.
        /// </summary>
        private static void ParseToDB(IList<AutomationStepResult> autoStepResults, IList<AutomationStepResultDB> addCollection)
        {
            if (autoStepResults == null)
            {
                return;
            }

            AutomationStepResultDB autoStepDB;
            LogicalStepResult logic;
            LogicalStepResultDB logicDB;
            TestAsStepResultDB testAsStepDB;
            TestAsStepResult testAsStepResult;
            foreach (AutomationStepResult aStepResult in autoStepResults)
            {
                autoStepDB = null;
                // Logical step results keep their child and inner test results as nested entities,
                // each converted recursively and each with its ID stored separately, along with
                // the loop flag, loop iteration and logic details.
                if (aStepResult is LogicalStepResult)
                {
                    logic = (LogicalStepResult)aStepResult;

                    logicDB = new LogicalStepResultDB();
                    if (logic.ChildResult != null)
                    {
                        logicDB.ChildTestResultID = new Guid(logic.ChildResult.TestId);

                        logicDB.ChildTestResult = ParseToDB(logic.ChildResult);
                    }

                    if (logic.InnerResult != null)
                    {
                        logicDB.InnerTestResultID = new Guid(logic.InnerResult.TestId);

                        logicDB.InnerTestResult = ParseToDB(logic.InnerResult);
                    }

                    logicDB.IsLoop = logic.IsLoop;

                    logicDB.LogicDetails = logic.LogicDetails;

                    logicDB.LoopIteration = logic.LoopIteration;

                    autoStepDB = logicDB;
                }
                else if (aStepResult is TestAsStepResult && aStepResult.ResultType != ArtOfTest.Common.Design.ResultType.NotRun)
                {
                    testAsStepDB = new TestAsStepResultDB();

                    testAsStepResult = (TestAsStepResult)aStepResult;

                    // The nested test result's ID is kept both as TestResultID and inside the
                    // converted entity assigned on the next statement.
                    testAsStepDB.TestResultID = new Guid(testAsStepResult.TestResult.TestId);

                    testAsStepDB.TestAsStepResult = ParseToDB(testAsStepResult.TestResult);

                    autoStepDB = testAsStepDB;
                }
                else if (aStepResult != null)
                {
                    autoStepDB = new AutomationStepResultDB();
                }

                // A step exception is stored as its full type name plus an XML form from
                // XmlStore.SaveToString; ParseFromDB reads that XML back as an ExecutionException.
                if (aStepResult.Exception != null)
                {
                    autoStepDB.ExecutionExceptionType = aStepResult.Exception.GetType().FullName.ToString();

                    autoStepDB.ExecutionExceptionXML = ArtOfTest.Common.Serialization.XmlStore
                        .SaveToString(aStepResult.Exception);
                }

                // These fields are copied for every step kind, so autoStepDB has to be non-null by
                // this point.
                autoStepDB.LogMessageOnError = aStepResult.LogMessageOnError;

                autoStepDB.Order = aStepResult.Order;

                autoStepDB.ResultType = (short)aStepResult.ResultType;

                autoStepDB.StepDescription = aStepResult.StepDescription;

                // TestStepIndex becomes TestStepNumber, which ParseFromDB sorts on to restore step
                // order.
                autoStepDB.TestStepNumber = aStepResult.TestStepIndex;

                addCollection.Add(autoStepDB);
            }
        }

        /// <summary>
        /// Each description gets a fresh random ID from Guid.NewGuid, so converting the same test
        /// result twice yields distinct rows; a null list adds nothing.
        /// </summary>
        private static void ParseToDB(IList<string> notRunStepDescriptions, IList<NotRunStepDescriptionsDB> addCollection)
        {
            if (notRunStepDescriptions == null)
            {
                return;
            }

            NotRunStepDescriptionsDB noStepDB;
            foreach (string notRun in notRunStepDescriptions)
            {
                noStepDB = new NotRunStepDescriptionsDB
                {
                    Description = notRun,
                    ID = Guid.NewGuid()
                };

                addCollection.Add(noStepDB);
            }
        }

        /// <summary>
        /// Converts a <see cref="Run"/> instance from the Test Studio Scheduling object model to a <see cref="RunDB"/>
        /// object model instance needed for SQL server persistency.
        /// </summary>
        /// <param name="run"></param>
        /// <returns></returns>
        internal static RunDB ParseToDB(Run run, bool isUpdate)
        {
            RunDB dbRun;
            // Every call is written to the service event log together with the update flag.
            TestStudioSchedulingService.ServiceLog.WriteEntry("Run ParseToDB. Is update " + isUpdate, EventLogEntryType.Information);
            // An update loads the stored RunDB with the same ID and modifies it in place; First
            // throws InvalidOperationException when no stored run has that ID, so updates require
            // an existing row.
            if (isUpdate)
            {                
                dbRun = 
                    Manager.CurrentProvider.GetObjects<RunDB>().Where(x => x.ID == run.Id).First();                
            }
            else
            {
                // A new run entity comes from the provider rather than being constructed here.
                dbRun = Manager.CurrentProvider.CreateRun();
            }

            // The ID is assigned in both branches, so a newly created entity takes the transport
            // run's ID.
            dbRun.ID = run.Id;

            dbRun.TestListName = run.TestList;

            // Note: Only one notification setting for a run
            dbRun.NotificationSettingsDBs.Clear();
            // Clearing before adding means an update replaces the stored notification settings
            // with one new entity built from run.Notification instead of accumulating entries; the
            // schedule below is handled the same way.
            dbRun.NotificationSettingsDBs.Add(ParseToDB(run.Notification));

            // Note: Only one schedule for a run
            dbRun.ScheduleDBs.Clear();
            dbRun.ScheduleDBs.Add(ParseToDB(run.Schedule));

            return dbRun;
        }
       
        /// <summary>
        /// Converts a <see cref="ProjectInfo"/> instance from the Test Studio Scheduling object model to a <see cref="ProjectInfoDB"/>
        /// object model instance needed for SQL server persistency.
        /// </summary>
         /// <param name="projectInfo"></param>
        /// <returns></returns>
        internal static ProjectInfoDB ParseToDB(ProjectInfo projectInfo)
        {
            // Field names differ between the two models: ProjectSourceLocation maps to
            // ProjectLocation and ProjectId maps to ID; ParseFromDB(ProjectInfoDB) maps them back.
            var projInfoDB = new ProjectInfoDB
            {
                ProjectLocation = projectInfo.ProjectSourceLocation,
                ID = projectInfo.ProjectId,
                SchedulingServerUri = projectInfo.SchedulingServerUri
            };

            return projInfoDB;
        }

        /// <summary>
        /// Converts a <see cref="Schedule"/> instance from the Test Studio Scheduling object model to a <see cref="ScheduleDB"/>
        /// object model instance needed for SQL server persistency.
        /// </summary>
        /// <param name="sch"></param>
        /// <returns></returns>
        internal static ScheduleDB ParseToDB(Schedule sch)
        {
            // DaysOfWeekMask and Frequency are cast to short for storage; the other schedule
            // fields are copied as they are, and ParseFromDB(ScheduleDB) copies the same eleven
            // fields back.
            ScheduleDB dbSch = new ScheduleDB
            {
                IsRecurring = sch.IsRecurring,
                TimeToRun = sch.TimeToRun,
                DayOfMonth = sch.DayOfMonth,
                DayOrdinal = sch.DayOrdinal,
                DaysOfWeekMask = (short)sch.DaysOfWeekMask,
                FirstDayOfWeek = sch.FirstDayOfWeek,
                Frequency = (short)sch.Frequency,
                Interval = sch.Interval,
                MaxOccurrences = sch.MaxOccurrences,
                MonthOfYear = sch.MonthOfYear,
                RecursUntil = sch.RecursUntil
            };

            return dbSch;
        }

        /// <summary>
        /// Converts an array of <see cref="Machine"/> instances from the Test Studio Scheduling object model to a collection of <see cref="MachineDB"/> object model instances needed for SQL server persistency.
        /// </summary>
        /// <param name="machines"></param>
        /// <param name="addToCollection"></param>
        internal static void ParseToDB(Machine[] machines, IList<MachineDB> addToCollection)
        {
            // The array is enumerated without a null check; each machine is converted and appended
            // in array order.
            foreach (Machine machine in machines)
            {
                addToCollection.Add(ParseToDB(machine));
            }
        }
        /// <summary>
        /// Converts a <see cref="Machine"/> instance from the Test Studio Scheduling object model to a <see cref="MachineDB"/>
        /// object model instance needed for SQL server persistency.
        /// </summary>
        /// <param name="machine"></param>
        /// <returns></returns>
        internal static MachineDB ParseToDB(Machine machine)
        {
            MachineDB dbMachine = new MachineDB();
            dbMachine.NetworkName = machine.NetworkName;

            // The operating system is stored as its ToString() text, and ParseFromDB(MachineDB)
            // assigns that text back directly.
            dbMachine.OperatingSystem = machine.OperatingSystem.ToString();

            dbMachine.ID = machine.Id;

            // This overload takes the target collection first and the source array second, the
            // reverse of the other collection overloads.
            ParseToDB(dbMachine.BrowserInformationDBs, machine.InstalledBrowsers);

            dbMachine.ServiceUri = machine.ServiceUri;

            return dbMachine;
        }

        /// <summary>
        /// Each browser becomes one row with its type cast to short and its version copied; the
        /// source array has to be non-null.
        /// </summary>
        internal static void ParseToDB(IList<BrowserInformationDB> brInfoDB, BrowserInformation[] brwInfo)
        {
            foreach (BrowserInformation bi in brwInfo)
            {
                brInfoDB.Add(new BrowserInformationDB { BrowserType = (short)bi.Type, Version = bi.Version });
            }
        }

        /// <summary>
        /// Converts a <see cref="NotificationSettings"/> instance from the Test Studio Scheduling object model to a <see cref="NotificationSettingsDB"/>
        /// object model instance needed for SQL server persistency.
        /// </summary>
        /// <param name="settings"></param>
        /// <returns></returns>
        internal static NotificationSettingsDB ParseToDB(NotificationSettings settings)
        {
            NotificationSettingsDB not = new NotificationSettingsDB();
            // The notification condition is stored as a short and restored through EnumParser in
            // ParseFromDB(NotificationSettingsDB).
            not.NotifyState = (short)settings.Notify;
            // E-mail addresses are stored only when some notification is wanted. A run saved with
            // NeverNotify reads back with an empty EmailsList, whatever addresses it had before.
            if (settings.Notify != NotifyCondition.NeverNotify)
            {
                // EmailsList is enumerated directly, so it has to be non-null whenever Notify is
                // anything but NeverNotify; each address becomes its own EmailDB row in list
                // order.
                foreach (string email in settings.EmailsList)
                {
                    not.EmailDBs.Add(new EmailDB { EmailAddress = email });
                }
            }

            return not;
        }

        #endregion

        #region ParseFromDB (Not needed if DB model matches Tsh Object Model)

        /// <summary>
        /// Converts a <see cref="RunResultDB"/> instance from the SQL server persistency object model to a <see cref="RunResult"/>
        /// object instance needed for use by Test Studio.
        /// </summary>
        /// <param name="runDB"></param>
        /// <returns></returns>
        internal static RunResult ParseFromDB(RunResultDB runDB)
        {
            // Test results are rebuilt first because the RunResult constructor takes them,
            // together with the name, times and data collector dictionary.
            List<TestResult> testResults = ParseFromDB(runDB.TestResultDBs);
            RunResult rns = new RunResult(runDB.TestListName, runDB.StartTime, runDB.EndTime, ParseFromDB(runDB.RunResultDataDBs), testResults);
            if (!string.IsNullOrEmpty(runDB.FileName))
            {
                rns.FileName = runDB.FileName;
            }

            // A machine is attached only when the stored run result references one; otherwise
            // rns.Machine keeps its default.
            if (runDB.MachineDB != null)
            {
                rns.Machine = ParseFromDB(runDB.MachineDB);
            }

            // The ID is copied last, so the returned object carries the stored entity's ID even
            // though the constructor did not receive it.
            rns.Id = runDB.ID;

            return rns;
        }

        /// <summary>
        /// Rows become dictionary entries through Dictionary.Add, so two rows with the same key
        /// throw ArgumentException; the list is enumerated without a null check.
        /// </summary>
        private static Dictionary<string, string> ParseFromDB(IList<RunResultDataDB> runResultDataDB)
        {
            var rnDataCollects = new Dictionary<string,string>();

            foreach (RunResultDataDB rnDb in runResultDataDB)
            {
                rnDataCollects.Add(rnDb.Key, rnDb.Value);
            }

            return rnDataCollects;
        }

        /// <summary>
        /// Runs in two passes: the first converts every entity into a TestResult, and the second
        /// attaches data iteration results to the data-driven ones, so each target result already
        /// exists when its iterations are added.
        /// </summary>
        private static List<TestResult> ParseFromDB(IList<TestResultDB> testResults)
        {
            var listOfResults = new List<TestResult>();

            Test ts;
            TestResult tsResult;
            ExecutionException exception;
            foreach (TestResultDB tsResultDB in testResults)
            {
                // The Test only carries the stored ID, path and name into the TestResult
                // constructor; the second pass later finds this result again by comparing its
                // TestId with TestResultId.ToString().
                ts = new Test();
                ts.UniqueId = tsResultDB.TestResultId;
                ts.Path = tsResultDB.TestPath;
                ts.Name = tsResultDB.TestName;

                tsResult = new TestResult(ts);

                tsResult.EndTime = tsResultDB.EndTime;

                tsResult.StartTime = tsResultDB.StartTime;

                tsResult.SeparatorLineCharCount = tsResultDB.SeparatorLineCount;

                tsResult.Message = tsResultDB.PerStepMessage;

                // Result and ExeType were stored as shorts and are turned back into their enums by
                // EnumParser.
                tsResult.Result = EnumParser.ParseEnum<ArtOfTest.Common.Design.ResultType>(tsResultDB.ResultType);

                tsResult.TotalNumberOfNotRunSteps = tsResultDB.TotalNumberOfNotRunSteps;

                tsResult.TotalPassedSteps = tsResultDB.TotalNumberOfPassedSteps;

                tsResult.ExecutingTestStepCount = tsResultDB.ExecutingTestStepCount;

                tsResult.ExeType = EnumParser.ParseEnum<ArtOfTest.Common.Design.ExecutionType>(tsResultDB.ExecutionType);

                tsResult.IsDataDrivenResult = tsResultDB.IsDataDrivenResult;

                // Not run steps
                ParseFromDB(tsResultDB.NotRunStepDescriptionsDBs, tsResult.NotRunStepDescriptions);

                // Steps are rebuilt in step-number order; the first failed step that has exception
                // XML becomes the test's FailureException, and a test with no such step keeps its
                // default.
                ParseFromDB(tsResultDB.StepResults, tsResult.StepResults, out exception);

                if (exception != null)
                {
                    tsResult.FailureException = exception;
                }

                listOfResults.Add(tsResult);
            }

            // Handle Data driven logic
            foreach (TestResultDB tsResultDB in testResults)
            {
                if (tsResultDB.IsDataDrivenResult)
                {
                    foreach (DataIterationResultDB dirDB in tsResultDB.DataIterationResultDBs)
                    {
                        // Each iteration's stored nested result is rebuilt by
                        // DataIterClone(TestResultDB) and paired with its iteration number.
                        var dataIter = new DataIterationResult(DataIterClone(dirDB.TestResultDB1), dirDB.Iteration);

                        listOfResults.Where(x => x.TestId == tsResultDB.TestResultId.ToString()).FirstOrDefault().DataIterationResults.Add(dataIter);
                    }
                }
            }

            return listOfResults;
        }

        /// <summary>
        /// Appends each stored description in collection order; a null collection adds nothing.
        /// </summary>
        private static void ParseFromDB(IList<NotRunStepDescriptionsDB> notRunSteps, IList<string> addCollection)
        {
            if (notRunSteps == null)
            {
                return;
            }

            foreach (NotRunStepDescriptionsDB noteStp in notRunSteps)
            {
                addCollection.Add(noteStp.Description);
            }
        }

        /// <summary>
        /// Repeats the first-pass conversion for a single entity, including not-run descriptions,
        /// step results and the failure exception, but without the data iteration pass, so
        /// iterations stored inside an iteration result are not restored.
        /// </summary>
        private static TestResult DataIterClone(TestResultDB result)
        {
            Test ts = new Test();
            ts.UniqueId = result.TestResultId;
            ts.Path = result.TestPath;
            ts.Name = result.TestName;

            TestResult tsResult = new TestResult(ts);

            tsResult.EndTime = result.EndTime;

            tsResult.StartTime = result.StartTime;

            tsResult.SeparatorLineCharCount = result.SeparatorLineCount;

            tsResult.Message = result.PerStepMessage;

            tsResult.Result = EnumParser.ParseEnum<ArtOfTest.Common.Design.ResultType>(result.ResultType);

            tsResult.TotalNumberOfNotRunSteps = result.TotalNumberOfNotRunSteps;

            tsResult.TotalPassedSteps = result.TotalNumberOfPassedSteps;

            tsResult.ExecutingTestStepCount = result.ExecutingTestStepCount;

            tsResult.ExeType = EnumParser.ParseEnum<ArtOfTest.Common.Design.ExecutionType>(result.ExecutionType);

            tsResult.IsDataDrivenResult = result.IsDataDrivenResult;

            // Not run steps
            ParseFromDB(result.NotRunStepDescriptionsDBs, tsResult.NotRunStepDescriptions);

            // Step Results
            ExecutionException exception;
            ParseFromDB(result.StepResults, tsResult.StepResults, out exception);

            if (exception != null)
            {
                tsResult.FailureException = exception;
            }

            return tsResult;
        }

        /// <summary>
        /// Copies the scalar fields of a TestResult into a new instance and sets IsDataDrivenResult
        /// to false; step results, not-run descriptions, the failure exception and data iterations
        /// are not copied.
        /// </summary>
        private static TestResult DataIterClone(TestResult source)
        {
            TestResult clone = new TestResult();
            clone.TestId = source.TestId;
            clone.TestPath = source.TestPath;
            clone.TestName = source.TestName;

            clone.EndTime = source.EndTime;

            clone.StartTime = source.StartTime;

            clone.SeparatorLineCharCount = source.SeparatorLineCharCount;

            clone.Message = source.Message;

            clone.Result = source.Result;

            clone.TotalNumberOfNotRunSteps = source.TotalNumberOfNotRunSteps;

            clone.TotalPassedSteps = source.TotalPassedSteps;

            clone.ExecutingTestStepCount = source.ExecutingTestStepCount;

            clone.ExeType = source.ExeType;

            clone.IsDataDrivenResult = false;

            return clone;
        }

        /// <summary>
        /// Steps are visited in ascending TestStepNumber order, and OrderBy keeps the stored order
        /// for ties. For example, with steps 1 Pass, 2 Fail with XML and 3 Fail with XML, the out
        /// exception comes from step 2.
        /// </summary>
        private static void ParseFromDB(IList<AutomationStepResultDB> stepResultsDB, IList<AutomationStepResult> retList, out ExecutionException  exception)
        {
            bool exAdded = false;

            exception = null;

            AutomationStepResult asr;
            LogicalStepResultDB logicDB;
            LogicalStepResult logic;
            TestAsStepResultDB tasOF;
            TestAsStepResult tas;
            foreach (AutomationStepResultDB stepDB in stepResultsDB.OrderBy(x => x.TestStepNumber))
            {
                asr = null;
                // Child and inner results are rebuilt by passing a one-element list to
                // ParseFromDB(IList<TestResultDB>) and taking element 0, which runs the full
                // two-pass conversion, including nested steps and data iterations.
                if (stepDB is LogicalStepResultDB)
                {
                    logicDB = (LogicalStepResultDB)stepDB;

                    logic = new LogicalStepResult();
                    logic.LoopIteration = logicDB.LoopIteration;
                    logic.LogicDetails = logicDB.LogicDetails;
                    logic.IsLoop = logicDB.IsLoop;

                    if (logicDB.ChildTestResult != null)
                    {
                        logic.ChildResult = ParseFromDB(new List<TestResultDB>() { logicDB.ChildTestResult })[0];
                    }

                    if (logicDB.InnerTestResult != null)
                    {
                        logic.InnerResult = ParseFromDB(new List<TestResultDB>() { logicDB.InnerTestResult })[0];
                    }

                    asr = logic;
                }
                else if (stepDB is TestAsStepResultDB && EnumParser.ParseEnum<ArtOfTest.Common.Design.ResultType>(stepDB.ResultType) != ArtOfTest.Common.Design.ResultType.NotRun)
                {
                    tasOF = (TestAsStepResultDB)stepDB;

                    tas = new TestAsStepResult(ParseFromDB(new List<TestResultDB>(){tasOF.TestAsStepResult})[0]);

                    asr = tas;
                }
                else if (stepDB != null)
                {
                    asr = new AutomationStepResult();
                }

                // Every step entity needs its owning TestResultDB reference set, because that
                // result's ID, name and path are copied onto each step.
                asr.TestId = stepDB.TestResultDB.TestResultId.ToString();

                asr.TestName = stepDB.TestResultDB.TestName;

                asr.TestPath = stepDB.TestResultDB.TestPath;

                asr.TestStepIndex = stepDB.TestStepNumber;

                asr.LogMessageOnError = stepDB.LogMessageOnError;

                asr.Order = stepDB.Order;

                asr.StepDescription = stepDB.StepDescription;

                asr.ResultType = EnumParser.ParseEnum<ArtOfTest.Common.Design.ResultType>(stepDB.ResultType);

                // Each step with non-empty exception XML gets its own deserialized
                // ExecutionException.
                if (!string.IsNullOrEmpty(stepDB.ExecutionExceptionXML))
                {
                    asr.Exception = ArtOfTest.Common.Serialization.XmlStore.ReadFromString<ExecutionException>(stepDB.ExecutionExceptionXML); 
                }

                // exAdded stops later failing steps from overwriting the out exception, which is
                // read from the XML a second time rather than reusing asr.Exception.
                if (asr.ResultType == ArtOfTest.Common.Design.ResultType.Fail && !exAdded && !string.IsNullOrEmpty(stepDB.ExecutionExceptionXML))
                {
                    exAdded = true; exception = ArtOfTest.Common.Serialization.XmlStore.ReadFromString<ExecutionException>(stepDB.ExecutionExceptionXML);
                }

                retList.Add(asr);
            }
        }

        /// <summary>
        /// Converts a <see cref="RunDB"/> instance from the SQL server persistency object model to a <see cref="Run"/>
        /// object instance needed for use by Test Studio.
        /// </summary>
        /// <param name="runDB"></param>
        /// <returns></returns>
        internal static Run ParseFromDB(RunDB runDB)
        {
            // Expects at least one notification setting and one schedule, as ParseToDB(Run, bool)
            // writes exactly one of each; FirstOrDefault picks the first.
            Run run = new Run { Id = runDB.ID };

            run.Notification = ParseFromDB(runDB.NotificationSettingsDBs.FirstOrDefault());

            run.ProjectInfo = ParseFromDB(runDB.ProjectInfoDB);

            run.Schedule = ParseFromDB(runDB.ScheduleDBs.FirstOrDefault());

            run.TestList = runDB.TestListName;

            List<Machine> machines = new List<Machine>();
            // With OmitUnactiveMachines set, machines whose DBState equals Unregistered are
            // skipped; otherwise every machine is included.
            foreach (MachineDB machDB in runDB.MachineDBs)
            {
                if (OmitUnactiveMachines)
                {
                    if (machDB.DBState != (short)MachineState.Unregistered)
                    {
                        machines.Add(ParseFromDB(machDB));
                    }
                } 
                else
                {
                    machines.Add(ParseFromDB(machDB));
                }
            }
            // Only network names reach the run; the full Machine objects built above are used just
            // to read NetworkName.
            run.MachinesToUse = machines.Select(m => m.NetworkName).ToList();

            return run;
        }

        /// <summary>
        /// Converts a <see cref="NotificationSettingsDB"/> instance from the SQL server persistency object model to a <see cref="NotificationSettings"/>
        /// object instance needed for use by Test Studio.
        /// </summary>
        /// <param name="notificationSettings"></param>
        /// <returns></returns>
        internal static NotificationSettings ParseFromDB(NotificationSettingsDB notificationSettings)
        {
            // Notify comes back through EnumParser, and the stored EmailDB rows become an array,
            // which is empty when there are none.
            return new NotificationSettings
            {
                Notify = EnumParser.ParseEnum<NotifyCondition>(notificationSettings.NotifyState),
                EmailsList = notificationSettings.EmailDBs.Select(n => n.EmailAddress).ToArray()
            };
        }

        /// <summary>
        /// Converts a <see cref="ProjectInfoDB"/> instance from the SQL server persistency object model to a <see cref="ProjectInfo"/>
        /// object instance needed for use by Test Studio.
        /// </summary>
        /// <param name="projectInfoDB"></param>
        /// <returns></returns>
        internal static ProjectInfo ParseFromDB(ProjectInfoDB projectInfoDB)
        {
            var projInfo = new ProjectInfo
            {
                ProjectId = projectInfoDB.ID,
                ProjectSourceLocation = projectInfoDB.ProjectLocation,
                SchedulingServerUri = projectInfoDB.SchedulingServerUri
            };

            return projInfo;
        }

        /// <summary>
        /// Converts a <see cref="ScheduleDB"/> instance from the SQL server persistency object model to a <see cref="Schedule"/>
        /// object instance needed for use by Test Studio.
        /// </summary>
        /// <param name="schDB"></param>
        /// <returns></returns>
        internal static Schedule ParseFromDB(ScheduleDB schDB)
        {
            // Copies the same eleven schedule fields that ParseToDB(Schedule) writes.
            Schedule sche = new Schedule
            {
                IsRecurring = schDB.IsRecurring,
                TimeToRun = schDB.TimeToRun,
                DayOfMonth = schDB.DayOfMonth,
                DayOrdinal = schDB.DayOrdinal,
                DaysOfWeekMask = schDB.DaysOfWeekMask,
                FirstDayOfWeek = schDB.FirstDayOfWeek,
                Frequency = schDB.Frequency,
                Interval = schDB.Interval,
                MaxOccurrences = schDB.MaxOccurrences,
                MonthOfYear = schDB.MonthOfYear,
                RecursUntil = schDB.RecursUntil
            };

            return sche;
        }

        /// <summary>
        /// Converts a <see cref="MachineDB"/> instance from the SQL server persistency object model to a <see cref="Machine"/>
        /// object instance needed for use by Test Studio.
        /// </summary>
        /// <param name="machineDB"></param>
        /// <returns></returns>
        internal static Machine ParseFromDB(MachineDB machineDB)
        {
            // DBState is carried over so callers can tell registered machines from unregistered
            // ones, as ParseFromDB(RunDB) does.
            Machine name = new Machine
            {
                Id = machineDB.ID,
                NetworkName = machineDB.NetworkName,
                OperatingSystem = machineDB.OperatingSystem,
                ServiceUri = machineDB.ServiceUri,
                DBState = machineDB.DBState
            };

            List<BrowserInformation> brs = new List<BrowserInformation>();
            foreach (BrowserInformationDB bi in machineDB.BrowserInformationDBs)
            {
                brs.Add(ParseFromDB(bi));
            }

            // Browser rows are converted in collection order and stored as an array.
            name.InstalledBrowsers = brs.ToArray();

            return name;
        }

        private static BrowserInformation ParseFromDB(BrowserInformationDB bi)
        {
            // The stored short is turned back into a BrowserType by EnumParser; the version is
            // copied as is.
            return new BrowserInformation
            {
                Type = EnumParser.ParseEnum<ArtOfTest.WebAii.Core.BrowserType>(bi.BrowserType),
                Version = bi.Version
            };
        }

        /// <summary>
        /// A non-empty ID loads the stored entity so it can be updated in place, and FirstOrDefault
        /// yields null when no row has that ID. An empty ID builds a new entity directly, not
        /// through the provider, and no ID is assigned here.
        /// </summary>
        internal static SmtpSettingsDB ParseToDB(SmtpSettings settings)
        {
            SmtpSettingsDB smptDB;
            if (settings.Id != Guid.Empty)
            {
                smptDB = Manager.CurrentProvider.GetObjects<SmtpSettingsDB>().Where(x => x.ID == settings.Id).FirstOrDefault();
            } 
            else
            {
                smptDB = new SmtpSettingsDB();
            }

            // The same five fields are overwritten whether the entity was loaded or new.
            smptDB.Address = settings.Address;
            smptDB.Port = settings.Port;
            smptDB.Username = settings.Username;
            smptDB.Password = settings.Password;
            smptDB.Subject = settings.Subject;

            return smptDB;
        }

        internal static SmtpSettings ParseFromDB(SmtpSettingsDB settings)
        {
            // Straight field copy that also carries the stored ID, so a later ParseToDB call on
            // the result updates the same row.
            SmtpSettings tsSettings = new SmtpSettings()
            {
                Id = settings.ID,
                Address = settings.Address,
                Port = settings.Port,
                Username = settings.Username,
                Password = settings.Password,
                Subject = settings.Subject
            };
            return tsSettings;
        }
        #endregion
    }
}
