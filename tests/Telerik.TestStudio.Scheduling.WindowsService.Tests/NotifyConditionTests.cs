using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Text;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.TestStudio.Scheduling.WindowsService.Mail;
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

        /// <summary>
        /// The result mail's HTML body (MailSender.SetResultHTMLBody) has a row for each test: its name, passed/total
        /// steps and result.
        /// </summary>
        [Fact]
        public void ResultMailHasARowForEachTest()
        {
            BodyCapture sender = new BodyCapture();
            List<TestResult> tests = new List<TestResult> { new TestResult { TestName = "Login" } };

            sender.SetResultHTMLBody(new RunResult("Smoke", DateTime.Now, DateTime.Now, new Dictionary<string, string>(), tests));

            string body = new StreamReader(sender.View.ContentStream, Encoding.GetEncoding(sender.View.ContentType.CharSet)).ReadToEnd();
            Assert.Contains("<td>Login</td>", body);
        }

        private class BodyCapture : MailSender
        {
            public BodyCapture() : base("127.0.0.1", 25, null, null) { }

            public AlternateView View { get; private set; }

            public override void SetAlernativeView(AlternateView view)
            {
                View = view;
                base.SetAlernativeView(view);
            }
        }
    }
}
