using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.BugTracking;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.ApiTestingExecution;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// What a run hands on besides its steps: the API test runner's output read back into variables and
    /// errors, and a failed test submitted to the bug trackers marked for it.
    /// </summary>
    [Collection("Bug trackers")]
    public class EngineRunHelpersTests
    {
        [Fact]
        public void RunnerOutput_SetsVariablesAndCollectsErrors()
        {
            var reader = new ConsoleResultReader(null);
            var variables = new List<KeyValuePair<string, object>>();
            var errors = new List<string>();
            reader.ReadSetVariableMessage += (s, e) => variables.Add(new KeyValuePair<string, object>(e.VariableName, e.VariableValue));
            reader.ReadErrorMessage += (s, e) => errors.Add(e.Message.ToString());

            reader.Read(new StringReader(string.Join(Environment.NewLine,
                "Running test T1",
                "{\"type\":\"setVariable\",\"name\":\"token\",\"value\":\"abc\"}",
                "{\"type\":\"setVariable\",\"name\":\"count\",\"value\":3}",
                "{\"type\":\"error\",\"message\":\"Status 500\"}")));

            Assert.Equal(new[] { "token", "count" }, variables.Select(v => v.Key));
            Assert.Equal("abc", variables[0].Value);
            Assert.Equal("3", variables[1].Value.ToString());
            Assert.Equal(new[] { "Status 500" }, errors);
        }

        [Theory]
        [InlineData("plain text")]
        [InlineData("{not json}")]
        [InlineData("{\"type\":\"progress\",\"value\":1}")]
        public void RunnerOutput_OtherLinesAreOnlyLogged(string line)
        {
            var reader = new ConsoleResultReader(null);
            int raised = 0;
            reader.ReadSetVariableMessage += (s, e) => raised++;
            reader.ReadErrorMessage += (s, e) => raised++;

            reader.Read(new StringReader(line));

            Assert.Equal(0, raised);
        }

        [Fact]
        public void FailedTest_GoesToTheMarkedConfiguredTrackers_WithMaskedTitleAndDescription()
        {
            BugTrackersFactory factory = BugTrackersFactory.Current;
            factory.Initialize();
            var gamma = factory.LoadedProviders.OfType<GammaTestTracker>().Single();
            gamma.Bugs.Clear();
            factory.ProviderCollection.Single(w => w.Name == "Gamma").ShouldSubmit = true;
            try
            {
                Test test = new Test("Login", "Login.tstest");
                AutomationStep step = new AutomationStep(new NamedStepDescriptor(), "Click Login", test);
                TestResult result = new TestResult(test) { TestName = "Login" };

                var messages = factory.SubmitBugSilent(result, new ExecutionException(null, "Element not found"), step,
                    "{0} failed in {1}", "Error: {0}", false);

                IBug bug = Assert.Single(gamma.Bugs);
                Assert.Equal("Click Login failed in Login", bug.Title);
                Assert.Equal("Error: Element not found", bug.Description);
                Assert.Equal(new[] { "Bug 'G-1' submitted to 'Gamma'." }, messages);
            }
            finally
            {
                factory.ProviderCollection.Single(w => w.Name == "Gamma").ShouldSubmit = false;
            }
        }

        [Fact]
        public void FailedTest_NotConfiguredOrFailingTracker_GivesWhyNoBugWasMade()
        {
            BugTrackersFactory factory = BugTrackersFactory.Current;
            factory.Initialize();
            var gamma = factory.LoadedProviders.OfType<GammaTestTracker>().Single();
            factory.ProviderCollection.Single(w => w.Name == "Gamma").ShouldSubmit = true;
            try
            {
                TestResult result = new TestResult(new Test("Login", "Login.tstest"));
                gamma.Configured = false;
                var notConfigured = factory.SubmitBugSilent(result, null, null, null, null, false);
                gamma.Configured = true;
                gamma.Fail = true;
                var failing = factory.SubmitBugSilent(result, null, null, null, null, false);

                Assert.Equal(new[] { "Bug tracker 'Gamma' is not configured; no bug was submitted." }, notConfigured);
                Assert.Equal(new[] { "Submitting the bug to 'Gamma' failed: tracker offline" }, failing);
            }
            finally
            {
                gamma.Fail = false;
                factory.ProviderCollection.Single(w => w.Name == "Gamma").ShouldSubmit = false;
            }
        }

        private class NamedStepDescriptor : AutomationDescriptor
        {
            public override string FriendlyDescription
            {
                get { return "Click Login"; }
            }
        }
    }

    /// <summary>
    /// A tracker that keeps the bugs submitted to it.
    /// </summary>
    public class GammaTestTracker : TestTrackerBase, IBugTracker
    {
        public readonly List<IBug> Bugs = new List<IBug>();

        public bool Configured = true;

        public bool Fail;

        public override string Name
        {
            get { return "Gamma"; }
        }

        bool IBugTracker.IsConfigured
        {
            get { return Configured; }
        }

        string IBugTracker.SubmitBug(IBug bug)
        {
            if (Fail)
            {
                throw new InvalidOperationException("tracker offline");
            }
            Bugs.Add(bug);
            return "G-" + Bugs.Count;
        }
    }
}
