using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using Xunit;

namespace ArtOfTest.Runner.Tests
{
    /// <summary>
    /// The runner's options as its help gives them, where RunnerTests doesn't already run them: root= for a list kept
    /// outside its project, and the build server's result file of a single test (test= with server=).
    /// </summary>
    [Collection(RunnerFixture.Collection)]
    public class RunnerOptionsTests
    {
        private readonly RunnerFixture _fixture;

        public RunnerOptionsTests(RunnerFixture fixture)
        {
            _fixture = fixture;
        }

        // root= names the project of a list that lies outside it (no Settings.aiis above the list).
        [Fact]
        public void ListRunsInTheRootGiven()
        {
            string listFolder = Path.Combine(_fixture.Root, "lists-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(listFolder);
            string listPath = Path.Combine(listFolder, Path.GetFileName(_fixture.ListPath));
            File.Copy(_fixture.ListPath, listPath);
            string outFolder = Path.Combine(_fixture.Root, "out-" + Guid.NewGuid().ToString("N"));
            try
            {
                string output;
                Assert.True(_fixture.Run(out output, "list=" + listPath, "root=" + _fixture.Project, "out=" + outFolder) == (int)ExitCode.HasFails, output);

                string resultFile = Assert.Single(Directory.GetFiles(Path.Combine(outFolder, RunResult.ResultsFolderName)));
                Assert.Equal(2, new FileHandler<RunResult>().LoadFromDisk(resultFile).TestResults.Count);
            }
            finally
            {
                Directory.Delete(listFolder, true);
            }
        }

        // A single test's run is completed before it is published: the build server's file has the run's finish time.
        [Fact]
        public void SingleTestsBuildServerFileHasTheRunsFinish()
        {
            string outFolder = Path.Combine(_fixture.Root, "out-" + Guid.NewGuid().ToString("N"));
            string output;
            _fixture.Run(out output, "test=" + Path.Combine(_fixture.Project, "Greeting.tstest"), "out=" + outFolder,
                "server=tfs.example", "build=B1", "project=P", "platform=x86", "flavor=Debug");

            string trx = Assert.Single(Directory.GetFiles(Path.Combine(outFolder, "Temp"), "*.trx"));
            XElement times = XDocument.Load(trx).Descendants().Single(e => e.Name.LocalName == "Times");
            Assert.True(DateTime.Parse((string)times.Attribute("finish")) >= DateTime.Parse((string)times.Attribute("start")), times.ToString());
        }
    }
}
