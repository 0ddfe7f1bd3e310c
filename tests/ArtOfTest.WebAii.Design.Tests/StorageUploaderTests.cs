using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Repository;
using Telerik.TestStudio.Shared.Storage.Local;
using Tests.Shared;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The cloud upload of a test list (StorageUploader): the project, the list and the list's tests go to the storage
    /// (here 089's local storage under a temp folder, through the repository data bus) when it holds no copy yet; the
    /// project is stored under its settings' guid.
    /// </summary>
    public class StorageUploaderTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "StorageUploader_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        [Fact]
        public void ProjectIsKnownByItsSettingsGuid()
        {
            Guid guid = Guid.NewGuid();
            var project = new Project(Path.Combine(_folder, "P"));
            Guid own = project.Id;

            project.UserSettings = new UserSettings();
            Assert.Equal(own, project.Id);
            project.UserSettings = new UserSettings { ProjectGuid = guid };
            Assert.Equal(guid, project.Id);
        }

        [Fact]
        public async Task ListUploadsWithItsProjectAndTests()
        {
            Loader.LoadTranslatorGroups(true);
            string project = Path.Combine(_folder, "Project");
            Directory.CreateDirectory(Path.Combine(project, "Data"));
            Directory.CreateDirectory(Path.Combine(project, "TestLists"));
            string example = ChromiumHost.ExampleFolder();
            foreach (string file in new[] { "Settings.aiis", "Greeting.tstest", "WrongGreeting.tstest", Path.Combine("TestLists", "Both.aiilist") })
                File.Copy(Path.Combine(example, file), Path.Combine(project, file));
            string listPath = Path.Combine(project, "TestLists", "Both.aiilist");
            var files = new FileReaderWriterSync();
            var bus = new RepositoryDataBus(new StorageRepositoryTests.LocalRepositoryFactory(Path.Combine(_folder, "store")), files);
            var uploader = new StorageUploader(bus, files);

            await uploader.UploadToCloudAsync(listPath);

            TestList list = TestList.LoadFromFile(listPath);
            Guid[] testIds = list.Tests.Select(t => Guid.Parse(t.Id)).ToArray();
            // the local storage keeps a collection's documents in its folder
            Assert.Single(Directory.GetFiles(Path.Combine(_folder, "store", "projects")));
            Assert.NotNull(await bus.DownloadMinimalTransportById<TestList>(list.Id));
            Assert.NotNull(await bus.DownloadMinimalTransportById<TestBase>(testIds[0]));
            Assert.NotNull(await bus.DownloadMinimalTransportById<TestBase>(testIds[1]));
        }
    }
}
