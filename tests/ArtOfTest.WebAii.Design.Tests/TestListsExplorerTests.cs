using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.LocalExecution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The test lists tab's parts that run without WPF: the tests a dynamic list's filter takes, the host's delete of a
    /// list, the local runner's one run at a time; and a result's step row (drill-down, its step in the test).
    /// </summary>
    public class TestListsExplorerTests
    {
        internal sealed class ListsFolder : FileBasedNodeCollection
        {
            private readonly string path;

            public ListsFolder(string path) : base(null, path)
            {
                this.path = path;
            }

            public override string FilePath
            {
                get { return path; }
            }
        }

        [Theory]
        [InlineData("OwnerName", "ada", new[] { "Login", "Search" })]
        [InlineData("Priority", "2", new[] { "Search" })]
        [InlineData("CustomProperty1", "smoke", new[] { "Login", "Checkout" })]
        [InlineData("FriendlyName", "Missing", new string[0])]
        [InlineData("Nothing", "x", new string[0])]
        public void DynamicList_TakesTheTestsWhosePropertyHasTheValue(string property, string value, string[] expected)
        {
            string root = Path.GetTempPath();
            Func<string, string, int, string, LightTest> test = (name, owner, priority, custom) =>
                new LightTest("key", Path.Combine(root, name + ".tstest"), root) { FriendlyName = name, Owner = owner, Priority = priority, CustomProperty1 = custom };
            var tests = new List<LightTest> { test("Login", "Ada", 1, "Smoke"), test("Search", "ada", 2, "full"), test("Checkout", "Bob", 1, "SMOKE") };
            var filter = new Filter();
            filter.Conditions[property] = value;

            Assert.Equal(expected, TestListNode.GetFilteredList(filter, tests).Select(t => t.FriendlyName));
        }

        [Fact]
        public void HostDeleteTestList_DeletesTheFileAndNodeAndTellsListeners()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tle-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var folder = new ListsFolder(dir);
                var kept = new TestListNode(folder, Path.Combine(dir, "Kept.aiilist"));
                var gone = new TestListNode(folder, Path.Combine(dir, "Gone.aiilist"));
                folder.Children.Add(kept);
                folder.Children.Add(gone);
                File.WriteAllText(kept.FilePath, "{}");
                File.WriteAllText(gone.FilePath, "{}");
                var host = new StandaloneHost();
                var deleted = new List<TestListNode>();
                host.TestListDeleted += (s, e) => deleted.AddRange(e.TestListNodes);

                host.DeleteTestList(gone);

                Assert.False(File.Exists(gone.FilePath));
                Assert.True(File.Exists(kept.FilePath));
                Assert.Equal(new[] { kept }, folder.Children);
                Assert.Equal(new[] { gone }, deleted);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void Runner_RunsOneRunAtATimeAndCompletesAfterItsLists()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tlr-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var folder = new ListsFolder(dir);
                // A list whose file is missing: the command-line runner reports it and the run goes on.
                var missing = new TestListNode(folder, Path.Combine(dir, "Missing.aiilist"));
                var runner = new MainTestListRunner();
                var started = new ManualResetEventSlim();
                var release = new ManualResetEventSlim();
                var completed = new ManualResetEventSlim();
                int starts = 0;

                runner.Run(new List<TestListNode> { missing }, new Project(dir), IntPtr.Zero,
                    () => { Interlocked.Increment(ref starts); started.Set(); release.Wait(); },
                    () => completed.Set());
                Assert.True(started.Wait(TimeSpan.FromSeconds(30)));
                Assert.True(runner.IsRunningTestList);
                runner.Run(new List<TestListNode> { missing }, new Project(dir), IntPtr.Zero, () => Interlocked.Increment(ref starts), null);
                release.Set();

                Assert.True(completed.Wait(TimeSpan.FromSeconds(60)));
                Assert.False(runner.IsRunningTestList);
                Assert.Equal(1, starts);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Theory]
        [InlineData("logical", ResultType.Pass, true)]
        [InlineData("combination", ResultType.Fail, true)]
        [InlineData("testasstep", ResultType.Pass, true)]
        [InlineData("testasstep", ResultType.NotRun, false)]
        [InlineData("step", ResultType.Fail, false)]
        public void StepRow_DrillsDownIntoStepsThatHoldSteps(string kind, ResultType resultType, bool canDrillDown)
        {
            AutomationStepResult result;
            switch (kind)
            {
                case "logical": result = new LogicalStepResult(); break;
                case "combination": result = new CombinationStepsResult(); break;
                case "testasstep": result = new TestAsStepResult(new TestResult(new Test("Inner", "Inner.tstest"))); break;
                default: result = new AutomationStepResult(); break;
            }
            result.ResultType = resultType;
            result.TestStepIndex = 2;

            var row = new StepResultItem(result);

            Assert.Equal(canDrillDown, row.CanDrillDown);
            Assert.Equal(3, row.Order);
            Assert.Equal(kind == "step" ? "Failed: Double-Click here for further information." : kind == "testasstep"
                ? "Test as step: double-click to drill-down to the inner test steps." : "Double-click to drill-down to the inner test steps.",
                row.ToolTipText);
        }

        [Fact]
        public void StepOfAResult_IsTheStepAtItsOrderInTheTestThatRanIt()
        {
            Test test = new Test("Login", "Login.tstest");
            test.Steps.Add(new AutomationStep(new NoteActionDescriptor { Note = "open" }, "Open the page", test));
            test.Steps.Add(new AutomationStep(new NoteActionDescriptor { Note = "type" }, "Type the name", test));

            Assert.Same(test.Steps[1], ExecutionUtils.LocateStepWithinTest(test.UniqueId.ToString(), 2, test));
            Assert.Null(ExecutionUtils.LocateStepWithinTest(test.UniqueId.ToString(), 3, test));
            Assert.Null(ExecutionUtils.LocateStepWithinTest(Guid.NewGuid().ToString(), 1, test));
        }
    }
}
