using System;
using System.Collections.Generic;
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
    /// A regular test list that loses all its tests (its tests set to none, as the static list builder's clear does):
    /// the list file is saved without them, so the reloaded list has none. The project is made and given its node as
    /// in NewItemsTests.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class TestListClearTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "TestListClear_" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator _previous = Orchestrator.Current;
        private readonly StandaloneHost _host = new StandaloneHost();
        private readonly IContainer _container;

        public TestListClearTests()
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

        [Fact]
        public void RegularList_ClearedOfItsTests_IsSavedWithoutThem()
        {
            ILifetimeScope scope = _container.BeginLifetimeScope();
            var manager = scope.Resolve<ProjectDataManager>();
            if (manager.AppContainer == null)
                manager.AppContainer = scope;
            Assert.Throws<NotImplementedException>(() => manager.CreateProject(_folder, string.Empty, string.Empty, CodeGenerationLanguage.NotSet));
            Project project = manager.OwnerProject;
            project.DataManager = manager;
            project.RootNode = new ProjectNode(_host, _folder, project);
            Orchestrator.Current.Project = project;

            TestListFolderNode folder = project.RootNode.TestLists;
            string listPath = Path.Combine(folder.FilePath, "Smoke.aiilist");
            var login = new LightTest("key", Path.Combine(_folder, "Login.tstest"), _folder) { Id = Guid.NewGuid() };
            var node = new TestListNode(folder, listPath, new TestList("Smoke"), new List<LightTest> { login });
            Assert.Single(TestList.LoadFromFile(listPath).Tests);

            node.UpdateTests(new List<LightTest>());

            Assert.Empty(node.Tests);
            Assert.Empty(TestList.LoadFromFile(listPath).Tests);
        }
    }
}
