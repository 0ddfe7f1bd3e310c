using System;
using System.Linq;
using Npgsql;
using Telerik.WebUITestStudio.Scheduling.Data;
using Xunit;

namespace Telerik.WebUITestStudio.Scheduling.Data.Tests
{
    /// <summary>
    /// The jobs the scheduling service gives the data model, each written by one manager and read
    /// back by a new one, as the service does after a restart.
    /// </summary>
    [Collection("scheduling database")]
    public class JobTests
    {
        private readonly SchedulingDatabase database;

        public JobTests(SchedulingDatabase database)
        {
            this.database = database;
        }

        [Fact]
        public void CreateOrUpdateDataBase_CreatesTheDatabaseWithItsTables()
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(this.database.ConnectionString))
            {
                connection.Open();
                using (NpgsqlCommand command = new NpgsqlCommand(
                    "SELECT count(*) FROM information_schema.tables WHERE table_schema = current_schema() AND table_name IN ('MachineDB', 'RunDB', 'RunDB_MachineDBs')", connection))
                {
                    Assert.Equal(3L, command.ExecuteScalar());
                }
            }
        }

        [Fact]
        public void AddedMachine_IsReadBack()
        {
            MachineDB machine = new MachineDB { ID = Guid.NewGuid(), NetworkName = "agent-1", ServiceUri = "http://127.0.0.1:8009/", OperatingSystem = "Linux", DBState = 1 };
            this.database.NewManager().CurrentProvider.Save(machine);

            MachineDB read = this.database.NewManager().CurrentProvider.GetObjects<MachineDB>().Where(x => x.ID == machine.ID).First();

            Assert.NotSame(machine, read);
            Assert.Equal("agent-1", read.NetworkName);
            Assert.Equal("http://127.0.0.1:8009/", read.ServiceUri);
            Assert.Equal("Linux", read.OperatingSystem);
            Assert.Equal((short)1, read.DBState);
        }

        [Fact]
        public void ScheduledRun_IsReadBackWithScheduleNotificationMachineAndProject()
        {
            DataManager manager = this.database.NewManager();
            MachineDB machine = new MachineDB { ID = Guid.NewGuid(), NetworkName = "agent-2" };
            manager.CurrentProvider.Save(machine);
            ProjectInfoDB project = new ProjectInfoDB { ID = Guid.NewGuid(), ProjectLocation = @"C:\Projects\Shop", SchedulingServerUri = "http://127.0.0.1:8009/" };
            manager.CurrentProvider.Save(project);

            // The order the service schedules a run in: the run is marked, joined to its project
            // and written with the project.
            RunDB run = manager.CurrentProvider.CreateRun();
            run.TestListName = "Nightly";
            run.ScheduleDBs.Add(new ScheduleDB
            {
                ID = Guid.NewGuid(),
                IsRecurring = true,
                TimeToRun = new DateTime(2026, 12, 14, 2, 30, 0),
                Interval = 1,
                DaysOfWeekMask = 62,
                FirstDayOfWeek = DayOfWeek.Monday,
                Frequency = 2,
                MaxOccurrences = 0
            });
            NotificationSettingsDB notification = new NotificationSettingsDB { ID = Guid.NewGuid(), NotifyState = 1 };
            notification.EmailDBs.Add(new EmailDB { ID = Guid.NewGuid(), EmailAddress = "qa@example.test" });
            run.NotificationSettingsDBs.Add(notification);
            MachineDB m = manager.CurrentProvider.GetObjects<MachineDB>().Where(x => x.ID == machine.ID).FirstOrDefault();
            run.MachineDBs.Add(m);
            m.RunDB.Add(run);
            run.ProjectInfoDB = project;
            manager.CurrentProvider.MarkForSave(run);
            project.RunDBs.Add(run);
            manager.CurrentProvider.Save(project);

            RunDB read = this.database.NewManager().CurrentProvider.GetObjects<RunDB>().Where(x => x.ID == run.ID).First();

            Assert.Equal("Nightly", read.TestListName);
            ScheduleDB schedule = Assert.Single(read.ScheduleDBs);
            Assert.True(schedule.IsRecurring);
            Assert.Equal(new DateTime(2026, 12, 14, 2, 30, 0), schedule.TimeToRun);
            Assert.Equal((short)62, schedule.DaysOfWeekMask);
            Assert.Equal(DayOfWeek.Monday, schedule.FirstDayOfWeek);
            Assert.Equal(0, schedule.MaxOccurrences);
            Assert.Null(schedule.MonthOfYear);
            Assert.Equal("qa@example.test", Assert.Single(Assert.Single(read.NotificationSettingsDBs).EmailDBs).EmailAddress);
            MachineDB readMachine = Assert.Single(read.MachineDBs);
            Assert.Equal("agent-2", readMachine.NetworkName);
            Assert.Same(read, Assert.Single(readMachine.RunDB));
            Assert.Equal(@"C:\Projects\Shop", read.ProjectInfoDB.ProjectLocation);
            Assert.Same(read, Assert.Single(read.ProjectInfoDB.RunDBs));
        }

        [Fact]
        public void StoredRunResult_IsReadBackWithItsTestsStepsAndMachine()
        {
            DataManager manager = this.database.NewManager();
            MachineDB machine = new MachineDB { ID = Guid.NewGuid(), NetworkName = "agent-3" };
            RunResultDB result = manager.CurrentProvider.CreateRunResult();
            result.TestListName = "Smoke";
            result.StartTime = new DateTime(2026, 12, 13, 18, 0, 0);
            result.EndTime = new DateTime(2026, 12, 13, 18, 5, 0);
            result.ProjectId = Guid.NewGuid();
            result.FileName = "Smoke.aiiresult";
            result.MachineDB = machine;
            result.RunResultDataDBs.Add(new RunResultDataDB { Key = "Browser", Value = "chromium" });
            TestResultDB test = new TestResultDB { TestResultId = Guid.NewGuid(), TestName = "Login", ResultType = 1, TotalNumberOfPassedSteps = 2 };
            test.StepResults.Add(new AutomationStepResultDB { ID = Guid.NewGuid(), StepDescription = "Navigate to the shop", Order = 1 });
            test.StepResults.Add(new LogicalStepResultDB { ID = Guid.NewGuid(), StepDescription = "If logged in", Order = 2, LogicDetails = "Verify" });
            test.NotRunStepDescriptionsDBs.Add(new NotRunStepDescriptionsDB { ID = Guid.NewGuid(), Description = "Log out" });
            result.TestResultDBs.Add(test);
            manager.CurrentProvider.Save(result);

            RunResultDB read = this.database.NewManager().CurrentProvider.GetObjects<RunResultDB>().Where(x => x.ID == result.ID).First();

            Assert.Equal("Smoke", read.TestListName);
            Assert.Equal(new DateTime(2026, 12, 13, 18, 5, 0), read.EndTime);
            Assert.Equal(result.ProjectId, read.ProjectId);
            Assert.Equal("agent-3", read.MachineDB.NetworkName);
            RunResultDataDB data = Assert.Single(read.RunResultDataDBs);
            Assert.Equal("chromium", data.Value);
            Assert.NotEqual(Guid.Empty, data.ID);
            TestResultDB readTest = Assert.Single(read.TestResultDBs);
            Assert.Equal("Login", readTest.TestName);
            Assert.Equal(test.TestResultId, readTest.TestResultId);
            Assert.Equal(new[] { "Navigate to the shop", "If logged in" }, readTest.StepResults.Select(s => s.StepDescription));
            Assert.Equal("Log out", Assert.Single(readTest.NotRunStepDescriptionsDBs).Description);
        }

        [Fact]
        public void MissingRun_IsNotFound()
        {
            IQueryable<RunDB> runs = this.database.NewManager().CurrentProvider.GetObjects<RunDB>();
            Guid missing = Guid.NewGuid();

            Assert.Null(runs.Where(x => x.ID == missing).FirstOrDefault());
            // The service's update of a run reads it with First, which throws for a missing run.
            Assert.Throws<InvalidOperationException>(() => runs.Where(x => x.ID == missing).First());
        }
    }
}
