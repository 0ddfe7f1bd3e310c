using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.WebAii.Design.Repository.TestListResults;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage;
using Telerik.TestStudio.Shared.Storage.Local;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// Where a project's test list runs are kept under its Results folder: a folder a run with its header, and the run's
    /// result files.
    /// </summary>
    public class TestListResultStorageTests : IDisposable
    {
        private readonly string _project = Path.Combine(Path.GetTempPath(), "DesignResultsStorage_" + Guid.NewGuid().ToString("N"));
        private readonly string _testLists;

        public TestListResultStorageTests()
        {
            _testLists = Path.Combine(_project, "Results", "TestList");
        }

        public void Dispose()
        {
            if (Directory.Exists(_project))
            {
                Directory.Delete(_project, true);
            }
        }

        [Fact]
        public async Task TestListRunHeader_IsSavedInItsRunFolder_FoundByIdAndProject_AndDeletedWithTheFolder()
        {
            var files = new FileReaderWriterSync();
            var repository = new LocalStorageRepository<IStorageDocument<TestListResultTransport>, TestListResultTransport>(
                files, new LocalTestListResultPathBuilder(files, _project, Path.Combine("Results", "TestList")));
            Guid projectId = Guid.NewGuid();
            var header = new TestListResultTransport
            {
                Id = Guid.NewGuid(),
                ProjectId = projectId,
                TestListName = "Smoke",
                StartTime = new DateTime(2026, 3, 4, 10, 15, 0, DateTimeKind.Utc),
                IsFinished = true,
                ExpectedTestCount = 3,
                Machines = new[] { "agent1" }.ToList()
            };

            await repository.Add(new StorageDocument<TestListResultTransport> { Data = header });
            string runFolder = Path.Combine(_testLists, header.Id.ToString());
            File.WriteAllText(Path.Combine(runFolder, "Smoke.aiiresult"), "{}");

            Assert.True(File.Exists(Path.Combine(runFolder, header.Id + ".json")));
            var read = await repository.GetById(header.Id.ToString());
            Assert.Equal("Smoke", read.Data.TestListName);
            Assert.Equal(3, read.Data.ExpectedTestCount);
            Assert.Null(read.Data.EndTime);
            Assert.Equal(new[] { "agent1" }, read.Data.Machines);
            Assert.Single(await repository.All(d => d.Data.ProjectId == projectId));
            Assert.Empty(await repository.All(d => d.Data.ProjectId == Guid.NewGuid()));

            await repository.Delete(read);

            Assert.False(Directory.Exists(runFolder));
            Assert.Null(await repository.GetById(header.Id.ToString()));
        }

        [Fact]
        public void RunResultFiles_OfARunFolder_AreItsResultFilesOnly_AndASingleResultIsItsOneFile()
        {
            var files = new FileReaderWriterSync();
            string id = Guid.NewGuid().ToString();
            string runFolder = Path.Combine(_testLists, id);
            Directory.CreateDirectory(runFolder);
            File.WriteAllText(Path.Combine(runFolder, id + ".json"), "{}");
            File.WriteAllText(Path.Combine(runFolder, "b.aiiresult"), "{}");
            File.WriteAllText(Path.Combine(runFolder, "a.aiiresult"), "{}");

            var folder = new LocalRunResultPathBuilder(files, _project, Path.Combine("Results", "TestList"), id);
            var single = new LocalRunResultPathBuilder(files, true, _project, "Results", "Nightly");
            var missing = new LocalRunResultPathBuilder(files, true, _project, "Results", "Never");
            File.WriteAllText(Path.Combine(_project, "Results", "Nightly.aiiresult"), "{}");

            Assert.Equal(new[] { "a.aiiresult", "b.aiiresult" }, folder.GetItemNames().Select(Path.GetFileName));
            Assert.Equal(Path.Combine(runFolder, "c.aiiresult"), folder.GetItemPath("c"));
            Assert.Equal(new[] { Path.Combine(_project, "Results", "Nightly.aiiresult") }, single.GetItemNames());
            Assert.Equal(Path.Combine(_project, "Results", "Nightly.aiiresult"), single.GetItemPath("anything"));
            Assert.Empty(missing.GetItemNames());
        }
    }
}
