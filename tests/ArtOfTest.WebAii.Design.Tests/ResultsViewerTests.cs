using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.Reporting.ViewModel;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.Windows.Controls.ScheduleView;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The results screen's rules that run without WPF: the project's runs read from its results folder become the
    /// calendar's appointments, a scheduled job its recurring appointment, the warning before the selected runs are
    /// deleted, the test list runs report's choice of runs, and a run opened from its file held whole, as the build
    /// server's export asks before it writes the run.
    /// </summary>
    public class ResultsViewerTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "DesignResultsViewer_" + Guid.NewGuid().ToString("N"));

        public ResultsViewerTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        private RunResult SaveRun(string name, DateTime start, bool passed)
        {
            Test test = new Test("Login", "Login.tstest");
            TestResult result = new TestResult(test);
            result.AddStepResult(new AutomationStepResult { TestId = test.UniqueId.ToString(), Order = 1, StepDescription = "Open", ResultType = passed ? ResultType.Pass : ResultType.Fail });
            RunResult run = new RunResult(name) { Id = Guid.NewGuid(), StartTime = start, EndTime = start.AddMinutes(5) };
            run.TestResults.Add(result);
            run.GenerateResultSummary();
            run.SaveToResultFile(_folder, false);
            return run;
        }

        private List<RunResultNode> LoadResultsFolder()
        {
            var project = new Project(_folder) { Id = Guid.NewGuid() };
            var root = new ProjectNode(new StandaloneHost(), _folder, project);
            return root.Results.ReloadResults(DateTime.MinValue, DateTime.MaxValue, null);
        }

        [Fact]
        public void RunsOfTheResultsFolder_BecomeTheCalendarsAppointments()
        {
            RunResult smoke = SaveRun("Smoke", new DateTime(2026, 3, 4, 10, 15, 0, DateTimeKind.Utc), true);
            RunResult nightly = SaveRun("Nightly", new DateTime(2026, 3, 5, 2, 0, 0, DateTimeKind.Utc), false);

            List<FixedIdAppointment> appointments = LoadResultsFolder().Select(FixedIdAppointment.FromResult).OrderBy(a => a.Start).ToList();

            Assert.Equal(new[] { smoke.Id, nightly.Id }, appointments.Select(a => a.Id));
            Assert.Equal(smoke.StartTime.ToLocalTime(), appointments[0].Start);
            Assert.Equal(smoke.EndTime.ToLocalTime(), appointments[0].End);
            DateTime localStart = smoke.StartTime.ToLocalTime();
            Assert.Equal("Smoke " + localStart.ToShortDateString() + " " + localStart.ToShortTimeString(), appointments[0].Subject);
            Assert.Equal(new[] { "Passed, 1 test(s)", "Failed, 1 test(s)" }, appointments.Select(a => a.Body));
            Assert.All(appointments, a => Assert.Null(a.Job));
        }

        [Fact]
        public void DeleteWarning_NamesEachSelectedRun()
        {
            SaveRun("Smoke", new DateTime(2026, 3, 4, 10, 15, 0, DateTimeKind.Utc), true);
            SaveRun("Nightly", new DateTime(2026, 3, 5, 2, 0, 0, DateTimeKind.Utc), false);
            List<RunResultNode> nodes = LoadResultsFolder();

            string message = FixedIdAppointment.BuildDeleteWarningMessage(nodes);

            Assert.StartsWith("Are you sure you want to delete the following 2 result(s)?", message);
            Assert.All(nodes, n => Assert.Contains(n.FriendlyName, message));
            Assert.Equal("No result is selected.", FixedIdAppointment.BuildDeleteWarningMessage(new RunResultNode[0]));
        }

        [Fact]
        public void RunOpenedFromItsFile_IsHeldForTheBuildServerExport()
        {
            SaveRun("Nightly", DateTime.UtcNow, false);
            RunResultNode node = LoadResultsFolder().Single();

            // As the test results pane opens a run of the results folder.
            node.LightRunResult.Initialize(true, null);
            node.LightRunResult.LoadRunResult();

            Assert.True(node.RunResult.IsCached);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ScheduledJob_IsAnAppointmentOfItsTestList_RecurringAsItsSchedule(bool isRecurring)
        {
            var job = new Job
            {
                Id = Guid.NewGuid(),
                TestList = "Smoke",
                Schedule = new Schedule
                {
                    IsRecurring = isRecurring,
                    TimeToRun = new DateTime(2026, 1, 5, 9, 30, 0, DateTimeKind.Utc),
                    Frequency = (int)RecurrenceFrequency.Daily,
                    Interval = 1
                }
            };

            FixedIdAppointment appointment = FixedIdAppointment.FromJob(job);

            Assert.Equal(job.Id, appointment.Id);
            Assert.Same(job, appointment.Job);
            Assert.Equal("Smoke", appointment.Subject);
            Assert.Equal(job.Schedule.TimeToRun.ToLocalTime(), appointment.Start);
            if (isRecurring)
            {
                Assert.Equal(RecurrenceFrequency.Daily, ((RecurrenceRule)appointment.RecurrenceRule).Pattern.Frequency);
            }
            else
            {
                Assert.Null(appointment.RecurrenceRule);
            }
        }

        [Fact]
        public void RunsReport_GroupsRunsByName_AndChecksTheLastRunsOfEach()
        {
            var report = new ReportViewModel();
            var runs = new TestListRunsViewModel(report);
            DateTime day = new DateTime(2026, 2, 1, 8, 0, 0, DateTimeKind.Utc);
            report.ResultItems = new ObservableCollection<LightResultParams>(
                Enumerable.Range(0, 4).Select(i => new LightResultParams { Name = "Smoke", StartTime = day.AddDays(i), TestResultsData = new List<TestResultData> { new TestResultData { TestId = "not-a-test" } } })
                .Concat(new[] { new LightResultParams { Name = "Nightly", StartTime = day, TestResultsData = new List<TestResultData>() } }));

            runs.RunsCount = 2;
            runs.FilterRunsCommand.Execute(RunsFilterType.Last);

            Assert.Equal(new[] { "Smoke", "Nightly" }, runs.RunResults.Select(g => g.Text));
            Assert.Equal(new bool?[] { false, false, true, true }, runs.RunResults[0].Children.Select(r => r.IsChecked));
            Assert.Null(runs.RunResults[0].IsChecked);
            Assert.True(runs.RunResults[1].IsChecked);
            Assert.Null(runs.SelectAllCheckedState);
            Assert.Equal(3, runs.CheckedRunResultsList.Count);
            Assert.Single(runs.RunResults[0].Children[0].TestResultData);
        }
    }
}
