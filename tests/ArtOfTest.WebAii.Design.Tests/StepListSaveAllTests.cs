using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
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
    /// An edit in the step list reaches the IDE's Save All and the record view's "*": the rows are built from a test of
    /// the open project as the test explorer binds its test (a ListViewModel of the test's steps), a row is edited, and
    /// the host saves the project's dirty files. The project is opened through the host's CreateNewProject with the
    /// application's container; its elements then load on a WPF dispatcher, which Mono's WindowsBase doesn't implement,
    /// so the open ends in NotImplementedException after the light tests have loaded and the rest is done as the host
    /// does. (The test explorer's controller, whose adds, deletes and moves do the same marking, needs a WPF tree list
    /// view and isn't made here.) Edits in the project tree reach Save All too: a test's properties in the tree's details
    /// pane, and the test's "In development" flag (kept in the project's settings), with the project tree's item factory
    /// made as the project view's model makes it when the project starts loading (it marks the project dirty for Save All
    /// when the settings change); so does an element's find expression saved by the find element dialog that the elements
    /// explorer opens (its elements tree, which doesn't load here, is made for the test's element).
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class StepListSaveAllTests : IDisposable
    {
        private readonly string projectFolder = Path.Combine(Path.GetTempPath(), "stepsave-" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly StandaloneHost host = new StandaloneHost();
        private readonly IContainer container;
        private ProjectViewModelsFactory factory;

        public StepListSaveAllTests()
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
            factory?.CleanUp();
            host.ScopedContainer.Dispose();
            LightTestExtensions.ScopedContainer = LightTestAsStepExtensions.ScopedContainer = LightElementNodeExtensions.ScopedContainer = null;
            container.Dispose();
            Orchestrator.Current = previous;
            Directory.Delete(projectFolder, true);
        }

        /// <summary>
        /// A new test of the project, filled with an If step as the host's CreateTest leaves it to its caller and
        /// saved, shown in the step list.
        /// </summary>
        private StepViewModel ShowIfStep(out Test test)
        {
            test = host.CreateTest(Path.Combine(projectFolder, "Order"), new Test("Order", "Order.tstest") { TestType = TestType.Web });
            test.Steps.Add(new AutomationStep(new IfThenElseLogicalDescriptor(new UrlVerificationDescriptor("/paid"), new AutomationStepList(), new AutomationStepList()), "If", test));
            host.SaveAllFilesAsync(false).Wait();
            return new ListViewModel(test.Steps, test).First(r => r.StepViewModelType == StepViewModelType.PrimaryBranch);
        }

        [Fact]
        public async Task LogicalStepsCustomDescription_IsWrittenBySaveAll()
        {
            Test test;
            StepViewModel ifRow = ShowIfStep(out test);

            ifRow.CustomDescription = "when the order is paid";
            await host.SaveAllFilesAsync(false);

            Assert.Contains("when the order is paid", File.ReadAllText(Path.Combine(projectFolder, "Order.tstest")));
        }

        [Fact]
        public async Task TestIsDirty_FromAnEditUntilSaveAll()
        {
            Test test;
            StepViewModel ifRow = ShowIfStep(out test);
            Assert.False(test.IsDirty);

            ifRow.CustomDescription = "when the order is paid";
            bool afterEdit = test.IsDirty;
            await host.SaveAllFilesAsync(false);

            Assert.Equal(new[] { true, false }, new[] { afterEdit, test.IsDirty });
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
        public async Task ElementsExplorerFindExpressionEdit_IsWrittenBySaveAll()
        {
            Test test = host.CreateTest(Path.Combine(projectFolder, "Order"), new Test("Order", "Order.tstest") { TestType = TestType.Web });
            var pay = new ElementDescriptor("Pay", new PageUri(new Uri("http://127.0.0.1/order"), "Order"), null, null,
                new HtmlFindExpressionElement(new HtmlFindExpression("id=pay"), "Pay"), typeof(HtmlButton), string.Empty) { OwnerTest = test };
            test.Steps.Add(new AutomationStep(new ClickActionDescriptor { PrimaryTarget = pay }, "Click", test));
            host.SaveAllFilesAsync(false).Wait();
            // The explorer's row once the edit loaded the test: the project's elements tree holds the step's element.
            var tree = new ElementsTree(Orchestrator.Current.Project);
            tree.Merge(pay.GetBranch());

            // The find element dialog's OK (FindElementView.Save).
            List<ElementDescriptor> updated;
            DiagnosticsHelper.UpdateFindExpressionForElement(tree.Find(pay.GetBranch()), new HtmlFindExpressionElement(new HtmlFindExpression("id=checkout"), "Pay"),
                null, out updated, false, null, null, null, null, true, null);
            await host.SaveAllFilesAsync(false);

            Assert.Contains("id=checkout", File.ReadAllText(Path.Combine(projectFolder, "Order.tstest")));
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

        // A test with code-behind whose tree item hasn't shown its code file yet.
        [Fact]
        public async Task InDevelopmentFlag_OfATestWithCodeBehind_IsWrittenBySaveAll()
        {
            LightTest lightTest = NewSavedTest();
            lightTest.HasCodeBehind = true;
            var item = new ProjectViewLightTestItemModel(lightTest);

            item.InDevelopment = true;
            await host.SaveAllFilesAsync(true);

            Assert.True(lightTest.InDevelopment);
            Assert.Contains("Order.tstest", File.ReadAllText(Path.Combine(projectFolder, UserSettings.SETTINGS_FILENAME)));
        }
    }
}
