using System;
using System.Collections.Generic;
using System.Threading;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using Telerik.TestStudio.Scheduling.WindowsService.Services;
using Telerik.TestStudio.Shared.Communication.Transports;
using Xunit;
using Machine = ArtOfTest.WebAii.Design.Execution.Scheduling.Machine;
using NotifyCondition = Telerik.TestStudio.Shared.Communication.Transports.NotifyCondition;

namespace Telerik.TestStudio.Scheduling.WindowsService.Tests
{
    /// <summary>
    /// The service's timer (BeginRunOnTimer) sends a one-off run that falls due in its last interval to the run's
    /// machines and then deletes the run, so that it does not fire again.
    /// </summary>
    [Collection("scheduling service")]
    public class FiredOneOffRunIsDeletedTests
    {
        private readonly SchedulingServiceProcess service;

        public FiredOneOffRunIsDeletedTests(SchedulingServiceProcess service)
        {
            this.service = service;
        }

        [Fact]
        public void AOneOffRunThatFiresIsGoneFromTheStore()
        {
            IConfigurationService configuration = service.Configuration();
            ISchedulingService scheduling = service.Scheduling();
            string error;
            double interval = configuration.GetTimerEllapsedValue();
            Assert.True(scheduling.RegisterMachine(new Machine { Id = Guid.NewGuid(), NetworkName = "agent-oneoff", OperatingSystem = "Linux",
                ServiceUri = "http://127.0.0.1:1/TestStudio/SchedulingService", InstalledBrowsers = new BrowserInformation[0] }, out error), error);
            Job run = new Job
            {
                Id = Guid.NewGuid(),
                TestList = "Once",
                ProjectInfo = new ProjectInfo { ProjectId = Guid.NewGuid(), ProjectSourceLocation = "/projects/once", SchedulingServerUri = "http://127.0.0.1:1/" },
                Schedule = new Schedule { TimeToRun = DateTime.Now.AddSeconds(3) },
                Notification = new NotificationSettings { Notify = NotifyCondition.NeverNotify },
                MachinesToUse = new List<string> { "agent-oneoff" }
            };
            Assert.Equal(run.Id.ToString(), scheduling.ScheduleRun(run, out error));

            try
            {
                Assert.True(configuration.SetTimerEllapsedValue(2000));
                for (DateTime deadline = DateTime.Now.AddSeconds(30); DateTime.Now < deadline && scheduling.GetRun(run.Id) != null; Thread.Sleep(500))
                {
                }
                Assert.Contains(service.EventLogMessages(), m => m.StartsWith("Sending Run to '1' Machines starting"));
                Assert.Null(scheduling.GetRun(run.Id));
            }
            finally
            {
                configuration.SetTimerEllapsedValue(interval);
                scheduling.DeleteRun(run.Id, out error);
            }
        }
    }
}
