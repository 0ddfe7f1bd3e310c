using System;
using System.IO;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using Autofac;
using Xunit;
using CodeGenerationLanguage = ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A test made of another test's steps (TestExplorerController's create-test-as-step): the host's CreateTest saves
    /// the new test, and the caller goes on to fill that instance with the steps, so the project's tests provider must
    /// hand out that instance when the test is opened by id or by path.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class TestFromStepsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "TestFromSteps_" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator _previous = Orchestrator.Current;
        private readonly StandaloneHost _host = new StandaloneHost();
        private readonly IContainer _container;

        public TestFromStepsTests()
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
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TestMadeFromSteps_OpensAsTheInstanceItsCallerFills()
        {
            // a new project, opened as the host's OpenProject opens it (the load ends in the exception under Mono)
            ILifetimeScope scope = _container.BeginLifetimeScope();
            var manager = scope.Resolve<ProjectDataManager>();
            manager.AppContainer = scope;
            Assert.Throws<NotImplementedException>(() => manager.CreateProject(_folder, string.Empty, string.Empty, CodeGenerationLanguage.NotSet));
            manager.OwnerProject.DataManager = manager;
            Orchestrator.Current.Project = manager.OwnerProject;

            Test created = _host.CreateTest(Path.Combine(_folder, "Extracted"), new Test("Login", "Login.tstest") { TestType = TestType.Web });

            Assert.Same(created, manager.FileSystemProvider.OpenTest(created.UniqueId, false));
            Assert.Same(created, manager.FileSystemProvider.OpenTest("Extracted.tstest", false));
        }
    }
}
