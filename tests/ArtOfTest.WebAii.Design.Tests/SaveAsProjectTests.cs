using System;
using System.IO;
using System.Linq;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using Autofac;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The project explorer's Save As (the host's SaveAsProject): the open project's folder is copied to the new folder
    /// and the copy is opened through the data manager of a new project scope (its elements then load in the background
    /// on a WPF dispatcher, which Mono's WindowsBase doesn't implement, so the open ends in NotImplementedException after
    /// the light tests have loaded).
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class SaveAsProjectTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "SaveAs_" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator _previous = Orchestrator.Current;
        private readonly StandaloneHost _host = new StandaloneHost();
        private readonly IContainer _container;

        public SaveAsProjectTests()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DesignModule(_host));
            builder.RegisterType<OlderTestConversionTests.DirectLightTestsProvider>().As<LightTestsProvider>().InstancePerLifetimeScope();
            _container = builder.Build();
            _host.AppContainer = _container;
        }

        public void Dispose()
        {
            LightTestExtensions.ScopedContainer = LightTestAsStepExtensions.ScopedContainer = LightElementNodeExtensions.ScopedContainer = null;
            _container.Dispose();
            Orchestrator.Current = _previous;
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// The copy is a project of its own: it gets another guid than the original (by which the storage and the
        /// scheduling server know a project), and its load gives the copied test a new id of the copy.
        /// </summary>
        [Fact]
        public void SaveAs_GivesTheCopyItsOwnProjectIdAndItsTestsNewIds()
        {
            string original = Path.Combine(_root, "TestProject1");
            Directory.CreateDirectory(original);
            var settings = new UserSettings { ProjectGuid = Guid.NewGuid(), ProjectVersion = VersionConstants.ProjectVersion };
            new FileHandler<UserSettings>().SaveToDisk(Path.Combine(original, UserSettings.SETTINGS_FILENAME), settings);
            var project = new Project(_host, original, null, "CSharp") { UserSettings = settings };
            var test = new Test("Login", "Login.tstest") { TestType = TestType.Web, Project = project };
            string warning;
            Assert.True(TestFileHandler.SaveToDisk(test, out warning, project));
            Orchestrator.Current = new Orchestrator { UIProject = _host, Project = project, SKU = DesignSKU.Standalone };

            string copy = Path.Combine(_root, "TestProject2");
            Assert.Throws<NotImplementedException>(() => _host.SaveAsProject(copy));

            Guid copyId = new FileHandler<UserSettings>().LoadFromDisk(Path.Combine(copy, UserSettings.SETTINGS_FILENAME), true).ProjectGuid;
            LightTest copied = _host.ScopedContainer.Resolve<LightTestsProvider>().CachedTests.Single();
            Assert.NotEqual(settings.ProjectGuid, copyId);
            Assert.Equal(new object[] { copyId, true }, new object[] { copied.ProjectId, copied.Id != test.UniqueId });
        }
    }
}
