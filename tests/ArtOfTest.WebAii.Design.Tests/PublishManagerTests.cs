using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A run written as the test result file that publishing to a build server sends (the sending itself, through MSTest,
    /// needs Visual Studio on Windows).
    /// </summary>
    public class PublishManagerTests
    {
        [Fact]
        public void RunIsWrittenAsTestResultFile()
        {
            RunResult run = new RunResult("Nightly");
            run.TestResults.Add(new TestResult { TestId = Guid.NewGuid().ToString(), TestName = "Login", TestPath = "Login.tstest", Result = ResultType.Fail });
            run.TestResults.Add(new TestResult { TestId = Guid.NewGuid().ToString(), TestName = "Search", TestPath = "Search.tstest" });
            run.EndTime = run.StartTime.AddSeconds(3);
            run.GenerateResultSummary();
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                Assert.True(new PublishManager().CreateTRX(run, Path.Combine(folder, "Nightly")));

                XDocument trx = XDocument.Load(Path.Combine(folder, "Nightly.trx"));
                XNamespace ns = "http://microsoft.com/schemas/VisualStudio/TeamTest/2006";
                Assert.Equal("RunResult", trx.Descendants(ns + "Deployment").Single().Attribute("runDeploymentRoot").Value);
                Assert.Equal("Failed", trx.Descendants(ns + "ResultSummary").Single().Attribute("outcome").Value);
                XElement counters = trx.Descendants(ns + "Counters").Single();
                Assert.Equal(new[] { "2", "1", "1" }, new[] { "total", "failed", "notExecuted" }.Select(a => counters.Attribute(a).Value));
                Assert.Equal(new[] { "Failed", "NotExecuted" }, trx.Descendants(ns + "GenericTestResult").Select(r => r.Attribute("outcome").Value));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void MissingSavedResultIsNotWritten()
        {
            Assert.False(new PublishManager().CreateTRX(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".aiiresult"), "x"));
        }
    }
}
