using System.Reflection;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.TestStudio.Shared.Communication.Transports;
using Xunit;

namespace Telerik.TestStudio.Scheduling.WindowsService.Tests
{
    public class NotifyConditionTests
    {
        /// <summary>
        /// The rule by which a run's notification mail goes out (ScheduleManager.CheckNotifyCondition): always, never,
        /// on a runner error only, or on failed tests only.
        /// </summary>
        [Theory]
        [InlineData(NotifyCondition.OnCompleteOrFailure, true, false, true)]
        [InlineData(NotifyCondition.NeverNotify, false, true, false)]
        [InlineData(NotifyCondition.OnExecutionFailure, false, true, true)]
        [InlineData(NotifyCondition.OnExecutionFailure, false, false, false)]
        [InlineData(NotifyCondition.OnTestFailure, false, false, true)]
        [InlineData(NotifyCondition.OnTestFailure, true, true, false)]
        public void MailGoesOutByTheRunsCondition(NotifyCondition condition, bool passed, bool runnerError, bool mailed)
        {
            MethodInfo check = typeof(ScheduleManager).GetMethod("CheckNotifyCondition", BindingFlags.NonPublic | BindingFlags.Static);
            NotificationSettings settings = new NotificationSettings { Notify = condition, EmailsList = new[] { "qa@example.test" } };
            RunResult result = new RunResult("Smoke") { PassedResult = passed };

            Assert.Equal(mailed, (bool)check.Invoke(null, new object[] { settings, result, runnerError }));
        }
    }
}
