using System;
using System.IO;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using Xunit;

namespace ArtOfTest.Runner.Tests
{
    /// <summary>
    /// The runner's options as its help gives them, where RunnerTests doesn't already run them: root= for a list kept
    /// outside its project.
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
    }
}
