using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.Repository;
using Autofac;
using Telerik.TestStudio.Shared.Storage.Local;
using Xunit;
using CodeGenerationLanguage = ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// What the IDE creates (a project, a test, a test list) is read back the way the program reads it: the project
    /// is made and opened through the data manager the IDE's host resolves (its elements then load in the background
    /// on a WPF dispatcher, which Mono's WindowsBase doesn't implement, so the load ends in NotImplementedException
    /// after the light tests, folders and data sources have loaded).
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class NewItemsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "NewItems_" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator _previous = Orchestrator.Current;
        private readonly StandaloneHost _host = new StandaloneHost();
        private readonly IContainer _container;

        public NewItemsTests()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DesignModule(_host));
            builder.RegisterType<OlderTestConversionTests.DirectLightTestsProvider>().As<LightTestsProvider>().InstancePerLifetimeScope();
            _container = builder.Build();
            Orchestrator.Current = new Orchestrator { UIProject = _host, SKU = DesignSKU.Standalone };
        }

        public void Dispose()
        {
            _container.Dispose();
            Orchestrator.Current = _previous;
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// The project's data manager in a new project scope, as the host's OpenProject resolves it, creating or
        /// loading the project in the folder; the project gets its node as the host's OpenProject gives it (the load
        /// before that line ends in the exception under Mono) and becomes the open one.
        /// </summary>
        private ProjectDataManager OpenProject(bool isNew)
        {
            ILifetimeScope scope = _container.BeginLifetimeScope();
            var manager = scope.Resolve<ProjectDataManager>();
            if (manager.AppContainer == null)
                manager.AppContainer = scope;
            if (isNew)
                Assert.Throws<NotImplementedException>(() => manager.CreateProject(_folder, string.Empty, string.Empty, CodeGenerationLanguage.NotSet));
            else
                Assert.Throws<NotImplementedException>(() => manager.LoadProject(_folder, string.Empty, string.Empty));
            manager.OwnerProject.DataManager = manager;
            manager.OwnerProject.RootNode = new ProjectNode(_host, _folder, manager.OwnerProject);
            Orchestrator.Current.Project = manager.OwnerProject;
            return manager;
        }

        /// <summary>
        /// A new test list as the list builders make it (a node in the project node's test lists folder) and the test
        /// lists explorer's AddTestList takes it (the node saves its file, the host adds it to the folder): the file is
        /// written in the project's TestLists folder, and the list's upload reads the project's Data folder.
        /// </summary>
        [Fact]
        public async Task NewProject_TakesTestListsAndItsUploadReadsItsDataFolder()
        {
            Project project = OpenProject(true).OwnerProject;

            TestListFolderNode folder = project.RootNode.TestLists;
            var node = new TestListNode(folder, Path.Combine(folder.FilePath, "Smoke.aiilist"), new TestList("Smoke"));
            node.SaveFileAsync();
            _host.AddTestList(node);

            string listPath = Path.Combine(_host.GetSpecialFolder(project, SpecialFolders.TestLists), "Smoke.aiilist");
            Assert.Equal(new object[] { true, node }, new object[] { File.Exists(listPath), Assert.Single(project.RootNode.TestLists.TestListNodes) });

            var files = new FileReaderWriterSync();
            var bus = new RepositoryDataBus(new StorageRepositoryTests.LocalRepositoryFactory(_folder + "-store"), files);
            try
            {
                await new StorageUploader(bus, files).UploadToCloudAsync(listPath);
                Assert.NotNull(await bus.DownloadMinimalTransportById<TestList>(TestList.LoadFromFile(listPath).Id));
            }
            finally
            {
                Directory.Delete(_folder + "-store", true);
            }
        }

        /// <summary>
        /// A test made of another test's steps (TestExplorerController's create-test-as-step): the host saves the new
        /// test and refreshes the project, and the step list then finds the new test's light test by the test's id
        /// (its call step names that id, and the host's AddCodedFunction looks it up so). The project reads a test
        /// whose ProjectId is not the project's as copied from another project and gives it a new id. The caller goes on
        /// to fill the new test's instance with the steps, so the tests provider hands out that instance by id or path.
        /// </summary>
        [Fact]
        public void HostsNewTest_KeepsItsIdInTheRefreshedProject()
        {
            ProjectDataManager manager = OpenProject(true);

            Test created = _host.CreateTest(Path.Combine(_folder, "Extracted"), new Test("Login", "Login.tstest") { TestType = TestType.Web });

            LightTest light = Orchestrator.Current.Project.DataManager.LightProject.LightProjectElements.OfType<LightTest>().Single();
            Assert.Equal(created.UniqueId, light.Id);
            Assert.Same(created, manager.FileSystemProvider.OpenTest(created.UniqueId, false));
            Assert.Same(created, manager.FileSystemProvider.OpenTest("Extracted.tstest", false));
        }

        /// <summary>
        /// The project explorer's new folder and new test (of the web package, which the host loads from Packages):
        /// the reopened project loads the test in its folder under the same id, and the test file reads back.
        /// </summary>
        [Fact]
        public void ExplorersNewFolderAndTest_LoadAgainWithTheReopenedProject()
        {
            // as the host's LoadPackages takes it (whose scan of all the package's types fails once another test's
            // load of WPF types under Mono has failed)
            string package = Path.Combine(Path.GetDirectoryName(typeof(StandaloneHost).Assembly.Location), "Packages", "Telerik.TestStudio.Web.dll");
            Orchestrator.Current.Packages[TestType.Web] = (ArtOfTest.WebAii.Design.Extensibility.ITestStudioPkg)Activator.CreateInstance(
                System.Reflection.Assembly.LoadFile(package).GetType("Telerik.TestStudio.Web.WebPkg", true), true);
            ProjectDataManager manager = OpenProject(true);
            manager.LightProject.CreateFolder("New Folder", false);
            LightTest created = manager.LightProject.CreateTest(TestType.Web, Path.Combine("New Folder", "Login.tstest"));

            // reopened in a new project scope, as the host's OpenProject makes one (closing the first would clear the
            // elements on the dispatcher)
            manager = OpenProject(false);

            LightTest loaded = manager.LightProject.LightProjectElements.OfType<LightTest>().Single();
            Assert.Equal(new object[] { created.Id, TestType.Web, "New Folder" }, new object[] { loaded.Id, loaded.TestType, ((LightFolder)loaded.Parent).FriendlyName });
            // read as the runner and the tests provider read it (opening it here would replace its elements on the dispatcher)
            FileOpenResult result;
            TestBase test = TestFileHandler.LoadFromDisk(loaded.Path, out result);
            Assert.Equal(new object[] { "Login", created.Id }, new object[] { test.Name, test.UniqueId });
        }

        /// <summary>
        /// A test file in a folder that the project doesn't list yet (here made on disk after the load), below a folder
        /// that it lists, taken into the project as the import takes it: the new folder is linked under that folder.
        /// </summary>
        [Fact]
        public void ImportedTest_LinksItsNewFolderUnderItsParent()
        {
            Directory.CreateDirectory(Path.Combine(_folder, "A"));
            ProjectDataManager manager = OpenProject(true);
            string testPath = Path.Combine(_folder, "A", "B", "Greeting.tstest");
            Directory.CreateDirectory(Path.GetDirectoryName(testPath));
            File.Copy(Path.Combine(global::Tests.Shared.ChromiumHost.ExampleFolder(), "Greeting.tstest"), testPath);

            manager.LightProject.ImportTest(new ImportTestArgs(testPath, testPath, false, CodeGenerationLanguage.NotSet));

            LightFolder folder = manager.FileSystemProvider.LightTestBaseProvider.ProjectFolders.Single(f => f.FriendlyName == "B");
            Assert.Equal("A", ((LightFolder)folder.Parent).FriendlyName);
        }

        /// <summary>
        /// A new file data source as the data dialog's end adds it (DataHelper.CreateData: the file copied into the
        /// project's Data folder under its name, then the host's AddFile, which refreshes the project): the project
        /// lists it among its data sources.
        /// </summary>
        [Fact]
        public void NewProject_TakesAFileDataSource()
        {
            ProjectDataManager manager = OpenProject(true);
            string source = _folder + "-users.xml";
            File.WriteAllText(source, "<Users><User><Name>Ada</Name></User></Users>");
            try
            {
                string newFilePath = Path.Combine(_host.GetSpecialFolder(manager.OwnerProject, SpecialFolders.Data), Path.GetFileName(source));
                File.Copy(source, newFilePath, false);
                _host.AddFile(newFilePath);

                Assert.Equal(newFilePath, Assert.Single(manager.FileSystemProvider.DataSourceItems).Path);
            }
            finally
            {
                File.Delete(source);
            }
        }
    }
}
