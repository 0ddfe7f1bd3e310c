using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Telerik.TestStudio.Scheduling.WindowsService.Services;
using Telerik.TestStudio.Shared.Communication.Transports;
using Xunit;
using NotifyCondition = Telerik.TestStudio.Shared.Communication.Transports.NotifyCondition;

namespace Telerik.TestStudio.Scheduling.WindowsService.Tests
{
    /// <summary>
    /// The run the server sends to an execution machine (ExecuteRun, as ScheduleManager.ExecuteRunServer calls it):
    /// the machine's service copies the project into its root folder, finds the test list, reads the project's
    /// settings for its binaries and then hands the run to the machine's client program (083), which isn't running
    /// here, so the run ends at the attach. A project without its settings file ends the run in its preparation. Either
    /// way the failed run is published and the machine is ready for the next one.
    /// </summary>
    [Collection("scheduling service")]
    public class ScheduledRunStartsOnTheMachineTests
    {
        private const string PreparationFailed = "The TestList run prepartion failed";
        private const string AttachFailed = "Attaching to Client Failed!";

        private readonly SchedulingServiceProcess service;

        public ScheduledRunStartsOnTheMachineTests(SchedulingServiceProcess service)
        {
            this.service = service;
        }

        [Theory]
        [InlineData(true, AttachFailed)]
        [InlineData(false, PreparationFailed)]
        public void TheMachinePreparesTheRunUpToItsClientProgram(bool withSettings, string ending)
        {
            string error;
            Assert.True(service.Configuration().SetRootFolder(Path.Combine(service.Folder, "work"), out error), error);
            string project = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/RunnerProject"));
            if (!withSettings)
            {
                string copy = Path.Combine(service.Folder, "project-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(copy, "TestLists"));
                File.Copy(Path.Combine(project, "TestLists", "Greeting.aiilist"), Path.Combine(copy, "TestLists", "Greeting.aiilist"));
                project = copy;
            }
            Job run = new Job
            {
                Id = Guid.NewGuid(),
                TestList = "Greeting",
                ProjectInfo = new ProjectInfo { ProjectId = Guid.NewGuid(), ProjectSourceLocation = project, SchedulingServerUri = "http://127.0.0.1:1/" },
                Schedule = new Schedule { TimeToRun = DateTime.Now },
                Notification = new NotificationSettings { Notify = NotifyCondition.NeverNotify },
                MachinesToUse = new List<string> { "agent" }
            };

            int earlier = service.EventLogMessages().Length;
            Assert.True(service.Scheduling().ExecuteRun(run, Guid.NewGuid()));

            string[] log = null;
            MachineStatus status = MachineStatus.ExecutingTests;
            for (DateTime deadline = DateTime.Now.AddSeconds(60); DateTime.Now < deadline; Thread.Sleep(500))
            {
                log = service.EventLogMessages().Skip(earlier).ToArray();
                status = service.Scheduling().GetStatus().Status;
                if (log.Any(m => m.StartsWith(PreparationFailed) || m == AttachFailed) && status == MachineStatus.Ready)
                {
                    break;
                }
            }
            Assert.Single(log, m => m.StartsWith(PreparationFailed) || m == AttachFailed);
            Assert.Contains(log, m => m.StartsWith(ending));
            Assert.Contains(log, m => m.StartsWith("Publish Request to server!"));
            Assert.Equal(MachineStatus.Ready, status);
        }
    }
}
