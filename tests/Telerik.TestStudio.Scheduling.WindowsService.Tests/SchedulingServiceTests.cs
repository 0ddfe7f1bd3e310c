using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Scheduling.WindowsService.Services;
using Xunit;
using Machine = ArtOfTest.WebAii.Design.Execution.Scheduling.Machine;
using NotifyCondition = Telerik.TestStudio.Shared.Communication.Transports.NotifyCondition;

namespace Telerik.TestStudio.Scheduling.WindowsService.Tests
{
    [Collection("scheduling service")]
    public class SchedulingServiceTests
    {
        private readonly SchedulingServiceProcess service;

        public SchedulingServiceTests(SchedulingServiceProcess service)
        {
            this.service = service;
        }

        private static Machine NewMachine(string name)
        {
            return new Machine
            {
                Id = Guid.NewGuid(),
                NetworkName = name,
                OperatingSystem = "Linux",
                ServiceUri = "http://127.0.0.1:1/TestStudio/SchedulingService",
                InstalledBrowsers = new BrowserInformation[0]
            };
        }

        private static ProjectInfo NewProject()
        {
            return new ProjectInfo { ProjectId = Guid.NewGuid(), ProjectSourceLocation = "/projects/shop", SchedulingServerUri = "http://127.0.0.1:1/" };
        }

        [Fact]
        public void StartRunsToBothHostsAndTheDatabaseIsCreated()
        {
            string[] log = service.EventLogMessages();
            Assert.Equal(new[] { "Service Started", "Cofiguration Service Host Starting", "Cofiguration Service Host Started", "Schedule Service Host Starting", "Schedule Service Host Started" },
                log.Where(m => m.Contains("Service") && (m.Contains("Start"))).Take(5).ToArray());
            Assert.True(service.Scheduling().HeartBeat());

            IConfigurationService configuration = service.Configuration();
            Assert.True(configuration.IsDataBaseCreated());
            Assert.True(configuration.GetIsServerContext());
            Assert.True(service.Scheduling().IsMachineServer());
        }

        [Fact]
        public void RegisteredMachineIsListedAndAnUnregisteredOneHidden()
        {
            ISchedulingService scheduling = service.Scheduling();
            string error;
            Machine kept = NewMachine("agent-kept");
            Machine hidden = NewMachine("agent-hidden");

            Assert.True(scheduling.RegisterMachine(kept, out error), error);
            Assert.True(scheduling.RegisterMachine(hidden, out error), error);
            Assert.True(scheduling.UnregisterMachine(hidden, out error), error);

            List<string> registered = scheduling.GetRegisteredMachines().Select(m => m.NetworkName).ToList();
            Assert.Contains("agent-kept", registered);
            Assert.DoesNotContain("agent-hidden", registered);
            Assert.Contains("agent-hidden", scheduling.GetAllMachines(out error).Select(m => m.NetworkName));
        }

        [Fact]
        public void ScheduledRunReadsBack()
        {
            ISchedulingService scheduling = service.Scheduling();
            string error;
            Assert.True(scheduling.RegisterMachine(NewMachine("agent-run"), out error), error);
            ProjectInfo project = NewProject();
            Assert.True(scheduling.RegisterProject(project, out error), error);
            DateTime timeToRun = new DateTime(2030, 5, 6, 7, 8, 0);
            Job run = new Job
            {
                Id = Guid.NewGuid(),
                TestList = "Smoke",
                ProjectInfo = project,
                Schedule = new Schedule { TimeToRun = timeToRun, Interval = 1 },
                Notification = new NotificationSettings { Notify = NotifyCondition.OnTestFailure, EmailsList = new[] { "qa@example.test" } },
                // the scheduling wizard sends the names in lower case
                MachinesToUse = new List<string> { "AGENT-RUN".ToLower() }
            };

            string id = scheduling.ScheduleRun(run, out error);

            Assert.Equal(run.Id.ToString(), id);
            Job back = scheduling.GetRun(run.Id);
            Assert.Equal("Smoke", back.TestList);
            Assert.Equal(timeToRun, back.Schedule.TimeToRun);
            Assert.False(back.Schedule.IsRecurring);
            Assert.Equal(project.ProjectId, back.ProjectInfo.ProjectId);
            Assert.Equal("/projects/shop", back.ProjectInfo.ProjectSourceLocation);
            Assert.Equal(NotifyCondition.OnTestFailure, back.Notification.Notify);
            Assert.Equal(new[] { "qa@example.test" }, back.Notification.EmailsList);
            Assert.Equal(new[] { "agent-run" }, back.MachinesToUse);
            Assert.Contains(run.Id, scheduling.GetAllRuns(out error).Select(r => r.Id));
            Assert.Equal(new[] { run.Id }, scheduling.GetAllRuns(timeToRun.AddDays(-1), timeToRun.AddDays(1), project.ProjectId, out error).Select(r => r.Id));
            Assert.Empty(scheduling.GetAllRuns(timeToRun.AddDays(1), timeToRun.AddDays(2), project.ProjectId, out error));
        }

        [Fact]
        public void RunOnAnUnknownMachineIsNotScheduled()
        {
            ISchedulingService scheduling = service.Scheduling();
            string error;
            Job run = new Job
            {
                Id = Guid.NewGuid(),
                TestList = "Nightly",
                ProjectInfo = NewProject(),
                Schedule = new Schedule { TimeToRun = DateTime.Now },
                Notification = new NotificationSettings { Notify = NotifyCondition.NeverNotify },
                MachinesToUse = new List<string> { "no-such-agent" }
            };

            Assert.Equal(string.Empty, scheduling.ScheduleRun(run, out error));
            Assert.NotEmpty(error);
            Assert.Null(scheduling.GetRun(run.Id));
        }

        [Fact]
        public void PublishedResultReadsBack()
        {
            ISchedulingService scheduling = service.Scheduling();
            string error;
            Machine machine = NewMachine("agent-results");
            Assert.True(scheduling.RegisterMachine(machine, out error), error);
            Guid machineId = scheduling.GetRegisteredMachines().Single(m => m.NetworkName == "agent-results").Id;
            Guid projectId = Guid.NewGuid();
            DateTime start = DateTime.Now.AddMinutes(-5);
            RunResult result = new RunResult("Regression") { StartTime = start, EndTime = start.AddMinutes(2) };
            result.TestResults.Add(new TestResult { TestId = Guid.NewGuid().ToString(), TestName = "Checkout", Result = ResultType.Pass });
            result.TestResults.Add(new TestResult { TestId = Guid.NewGuid().ToString(), TestName = "Refund", Result = ResultType.Fail, Message = "Total differs" });

            Guid id = scheduling.PublishResults(result, machineId, projectId);

            Assert.NotEqual(Guid.Empty, id);
            RunResult back = scheduling.GetRunResult(id);
            Assert.Equal("Regression", back.Name);
            Assert.Equal(new[] { "Checkout", "Refund" }, back.TestResults.Select(t => t.TestName).OrderBy(n => n));
            Assert.Equal("Total differs", back.TestResults.Single(t => t.TestName == "Refund").Message.Trim());
            Assert.Equal("agent-results", back.Machine.NetworkName);
            Assert.Contains(id, scheduling.GetAllRunResult(start.AddMinutes(-1), start.AddMinutes(3), projectId, out error).Select(r => r.Id));
            Assert.True(scheduling.CheckDBForResult(id));
        }

        [Fact]
        public void AResultPublishedTwiceIsRefused()
        {
            ISchedulingService scheduling = service.Scheduling();
            string error;
            RunResult result = new RunResult("Twice") { Id = Guid.NewGuid(), EndTime = DateTime.Now };

            Assert.Equal(result.Id, scheduling.PublishResults(result, NewMachine("agent-twice"), Guid.NewGuid(), out error));
            Assert.Equal(Guid.Empty, scheduling.PublishResults(result, NewMachine("agent-twice"), Guid.NewGuid(), out error));
            Assert.Equal("Run Result already exists in the Server DataBase!", error);
        }

        [Fact]
        public void ResultFilesStayInsideTheResultsFolder()
        {
            ISchedulingService scheduling = service.Scheduling();
            string resultsFolder = System.IO.Path.Combine(service.Folder, "results");
            Assert.True(service.Configuration().SetRunResultsFolder(resultsFolder));
            ServiceFileInfo file = new ServiceFileInfo { ProjectId = Guid.NewGuid(), RunResultId = Guid.NewGuid(), ParentFolder = "Checkout_files", FileName = "step1.png", FileExtension = ".png", FileBytes = new byte[] { 1, 2, 3 } };
            ServiceFileInfo escaping = new ServiceFileInfo { ProjectId = file.ProjectId, RunResultId = file.RunResultId, ParentFolder = "../..", FileName = "escaped.png", FileExtension = ".png", FileBytes = new byte[] { 4 } };

            Assert.True(scheduling.SaveResultFile(file));
            Assert.False(scheduling.SaveResultFile(escaping));

            string runFolder = System.IO.Path.Combine(resultsFolder, file.ProjectId.ToString(), file.RunResultId.ToString());
            Assert.Equal(new byte[] { 1, 2, 3 }, System.IO.File.ReadAllBytes(System.IO.Path.Combine(runFolder, "Checkout_files", "step1.png")));
            Assert.False(System.IO.File.Exists(System.IO.Path.Combine(resultsFolder, "escaped.png")));
        }

        [Fact]
        public void SavedResultFilesAreListedForTheirRun()
        {
            ISchedulingService scheduling = service.Scheduling();
            Assert.True(service.Configuration().SetRunResultsFolder(System.IO.Path.Combine(service.Folder, "results")));
            ServiceFileInfo file = new ServiceFileInfo { ProjectId = Guid.NewGuid(), RunResultId = Guid.NewGuid(), ParentFolder = "Refund_files", FileName = "step2.png", FileExtension = ".png", FileBytes = new byte[] { 5, 6 } };
            Assert.True(scheduling.SaveResultFile(file));

            ServiceFileInfo back = Assert.Single(scheduling.GetAllRunResultResources(file.ProjectId, file.RunResultId));

            Assert.Equal("step2.png", back.FileName);
            Assert.Equal("Refund_files", back.ParentFolder);
            Assert.Equal(new byte[] { 5, 6 }, back.FileBytes);
            Assert.Empty(scheduling.GetAllRunResultResources(file.ProjectId, Guid.NewGuid()));
        }

        [Fact]
        public void CallsWithAMissingRunFindNothing()
        {
            ISchedulingService scheduling = service.Scheduling();
            string error;
            Guid missing = Guid.NewGuid();

            Assert.Null(scheduling.GetRun(missing));
            Assert.False(scheduling.DeleteRun(missing, out error));
            Assert.Equal("Run Not found!", error);
            Assert.False(scheduling.UpdateScheduledRun(new Job { Id = missing }, out error));
            Assert.Equal("Run Not found!", error);
            Assert.Null(scheduling.GetRunResult(missing));
            Assert.False(scheduling.DeleteRunResult(missing, out error));
            Assert.Equal("RunResult Not found!", error);
        }
    }
}
