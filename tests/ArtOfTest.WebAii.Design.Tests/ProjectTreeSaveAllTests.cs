using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using ArtOfTest.WebAii.Design.UI;
using Autofac;
using Xunit;
using GenerationLanguage = ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// Edits a user makes in the project tree reach the IDE's Save All: a test's properties in the tree's details pane,
    /// and the test's "In development" flag (kept in the project's settings). The project is opened as in
    /// StepListSaveAllTests, with the project tree's item factory made as the project view's model makes it when the
    /// project starts loading (it marks the project dirty for Save All when the settings change).
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class ProjectTreeSaveAllTests : IDisposable
    {
        private readonly string projectFolder = Path.Combine(Path.GetTempPath(), "treesave-" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly StandaloneHost host = new StandaloneHost();
        private readonly IContainer container;
        private ProjectViewModelsFactory factory;

        public ProjectTreeSaveAllTests()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DesignModule(host));
            builder.RegisterType<OlderTestConversionTests.DirectLightTestsProvider>().As<LightTestsProvider>().InstancePerLifetimeScope();
            container = builder.Build();
            host.AppContainer = container;
            Orchestrator.Current = new Orchestrator { UIProject = host, SKU = DesignSKU.Standalone };
            // The project view's model makes its items' factory as the project starts loading.
            host.BeforeLightProjectLoad += () => factory = new ProjectViewModelsFactory(host.ScopedContainer.Resolve<ProjectDataManager>(), new ProjectViewModel());

            Assert.Throws<NotImplementedException>(() => host.CreateNewProject(projectFolder, GenerationLanguage.CSharp));
            ProjectDataManager manager = host.ScopedContainer.Resolve<ProjectDataManager>();
            manager.OwnerProject.DataManager = manager;
            manager.OwnerProject.RootNode = new ProjectNode(host, projectFolder, manager.OwnerProject);
            Orchestrator.Current.Project = manager.OwnerProject;
        }

        public void Dispose()
        {
            factory.CleanUp();
            host.ScopedContainer.Dispose();
            LightTestExtensions.ScopedContainer = LightTestAsStepExtensions.ScopedContainer = LightElementNodeExtensions.ScopedContainer = null;
            container.Dispose();
            Orchestrator.Current = previous;
            Directory.Delete(projectFolder, true);
        }

        private LightTest NewSavedTest()
        {
            Test test = host.CreateTest(Path.Combine(projectFolder, "Order"), new Test("Order", "Order.tstest") { TestType = TestType.Web });
            host.SaveAllFilesAsync(false).Wait();
            return test.GetLightTestByTest();
        }

        [Fact]
        public async Task DetailsPaneOwner_IsWrittenBySaveAll()
        {
            var pane = new TestDetailsTestModel();
            pane.Update(NewSavedTest());

            pane.Owner = "maria";
            await host.SaveAllFilesAsync(false);

            Assert.Contains("maria", File.ReadAllText(Path.Combine(projectFolder, "Order.tstest")));
        }
    
        [Fact]
        public async Task InDevelopmentFlag_IsWrittenBySaveAll()
        {
            LightTest lightTest = NewSavedTest();
            var item = new ProjectViewLightTestItemModel(lightTest);

            item.InDevelopment = true;
            await host.SaveAllFilesAsync(true);

            Assert.Contains("Order.tstest", File.ReadAllText(Path.Combine(projectFolder, UserSettings.SETTINGS_FILENAME)));
        }
    }
}
