using System;
using System.Collections.Generic;
using System.IO;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Microsoft.VisualStudio.TestTools.Common;
using Microsoft.VisualStudio.TestTools.Execution;
using Tests.Shared;
using Xunit;

namespace ArtOfTest.WebAiiVSIP.Tests
{
    // A project's test run as the older IDE's run agent runs it: the agent gives the test type's adapter the run's
    // context (its configuration with the test type's run settings and deployment folder), then each test element
    // with the test's context, whose sink takes the results.
    public class WebAiiTestAdapterTests : IDisposable
    {
        private readonly ChromiumHost _host = new ChromiumHost("vsip-adapter");

        public void Dispose()
        {
            _host.Dispose();
        }

        [Fact]
        public void TheAdapterRunsTheTestInTheEngineAndReportsItsOutcomeAfterAnInProgressResult()
        {
            string url = _host.AddPage("home.html", "<html><body>Home</body></html>");
            string folder = Path.Combine(_host.Root, "Project");
            Test test = new Test("Home", "Home.tstest");
            test.Steps.Add(new AutomationStep(new NavigateToActionDescriptor(url), "Navigate", test));
            test.Steps.Add(new AutomationStep(new UrlVerificationDescriptor(url), "Verify the url", test));
            string savePath;
            TestFileHandler.SaveToDisk(test, out savePath, Path.Combine(folder, "Home.tstest"), false);

            // The element as the agent gets it from the IDE: the test type's element holding the test read from its file.
            WebAiiTest element = new WebAiiTest { TestCase = Project.LoadTest(savePath) };
            WebAiiTestRunConfig runConfig = new WebAiiTestRunConfig();
            runConfig.RunSettings.Web.DefaultBrowser = BrowserType.ChromeHeadless;
            runConfig.RunSettings.CreateLogFile = false;
            runConfig.RunSettings.DisableDialogMonitoring = true;
            runConfig.RunSettings.ClientReadyTimeout = 30000;
            runConfig.RunSettings.ExecuteCommandTimeout = 30000;
            TestRunConfiguration configuration = new TestRunConfiguration { RunDeploymentOutDirectory = folder };
            configuration.SetTestTypeSpecificData(WebAiiTest.WebAiiTestType, runConfig);
            Agent agent = new Agent(new TestRunConfig(new TestRun(Guid.NewGuid(), configuration)));

            WebAiiTestAdapter adapter = new WebAiiTestAdapter();
            adapter.Initialize(agent);
            adapter.Run(element, agent);
            adapter.Cleanup();

            Assert.Equal(2, agent.Results.Count);
            Assert.Equal(TestOutcome.InProgress, agent.Results[0].Outcome);
            WebAiiTestResult result = (WebAiiTestResult)agent.Results[1];
            Assert.True(result.Outcome == TestOutcome.Passed, result.ErrorMessage);
            Assert.Equal(2, result.TestResult.StepResults.Count);

            // The result file keeps the engine's result inside the test framework's result element.
            System.Xml.XmlDocument file = new System.Xml.XmlDocument();
            System.Xml.XmlElement stored = file.CreateElement(result.ElementName, result.NamespaceUri);
            file.AppendChild(stored);
            result.Save(stored, new Microsoft.VisualStudio.TestTools.Common.Xml.XmlTestStoreParameters());
            WebAiiTestResult loaded = new WebAiiTestResult();
            loaded.Load(stored, new Microsoft.VisualStudio.TestTools.Common.Xml.XmlTestStoreParameters());
            Assert.Equal(TestOutcome.Passed, loaded.Outcome);
            Assert.Equal(2, loaded.TestResult.StepResults.Count);
        }

        // The run agent's side: the run's context and each test's context with its result sink.
        private sealed class Agent : IRunContext, ITestContext, IResultSink
        {
            public Agent(TestRunConfig runConfig)
            {
                RunConfig = runConfig;
            }

            public TestRunConfig RunConfig { get; }

            public RunContextVariables RunContextVariables { get; } = new RunContextVariables();

            public IResultSink ResultSink
            {
                get { return this; }
            }

            public List<TestResult> Results { get; } = new List<TestResult>();

            public void AddResult(TestResultMessage result)
            {
                Results.Add((TestResult)result);
            }
        }
    }
}
