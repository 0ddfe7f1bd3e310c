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
    /// here, so the run ends at the attach.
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

        [Fact]
        public void TheMachinePreparesTheRunUpToItsClientProgram()
        {
            string error;
            Assert.True(service.Configuration().SetRootFolder(Path.Combine(service.Folder, "work"), out error), error);
            string project = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../examples/RunnerProject"));
            Job run = new Job
            {
                Id = Guid.NewGuid(),
                TestList = "Greeting",
                ProjectInfo = new ProjectInfo { ProjectId = Guid.NewGuid(), ProjectSourceLocation = project, SchedulingServerUri = "http://127.0.0.1:1/" },
                Schedule = new Schedule { TimeToRun = DateTime.Now },
                Notification = new NotificationSettings { Notify = NotifyCondition.NeverNotify },
                MachinesToUse = new List<string> { "agent" }
            };

            Assert.True(service.Scheduling().ExecuteRun(run, Guid.NewGuid()));

            string[] log = null;
            for (DateTime deadline = DateTime.Now.AddSeconds(60); DateTime.Now < deadline; Thread.Sleep(500))
            {
                log = service.EventLogMessages();
                if (log.Any(m => m.StartsWith(PreparationFailed) || m == AttachFailed))
                {
                    break;
                }
            }
            Assert.DoesNotContain(log, m => m.StartsWith(PreparationFailed));
            Assert.Contains(AttachFailed, log);
        }
    }
}
