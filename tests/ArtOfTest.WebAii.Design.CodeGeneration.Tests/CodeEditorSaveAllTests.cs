using System;
using System.IO;
using System.Threading.Tasks;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using Autofac;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;
using GenerationLanguage = ArtOfTest.Common.Design.CodeGeneration.CodeGenerationLanguage;

namespace ArtOfTest.WebAii.Design.CodeGeneration.Tests
{
    /// <summary>
    /// An edit typed in the code editor reaches the IDE's Save All: the code service shows a test's code-behind file
    /// in the editor (as CodeServiceTests drives it), the editor loses focus, and the host saves the project's dirty
    /// files. The project is opened through the host's OpenProject with the application's container; its elements
    /// then load in the background on a WPF dispatcher, which Mono's WindowsBase doesn't implement, so the open ends
    /// in NotImplementedException after the light tests have loaded and the rest of it is done here as the host does.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class CodeEditorSaveAllTests : IDisposable
    {
        private readonly string projectFolder = Path.Combine(Path.GetTempPath(), "codesave-" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly StandaloneHost host = new StandaloneHost();
        private readonly Autofac.IContainer container;
        private readonly CodeServiceTests.CodeEditor editor = new CodeServiceTests.CodeEditor { CodeDoc = new Document() };
        private readonly CodeService codeService;

        public CodeEditorSaveAllTests()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new DesignModule(host));
            builder.RegisterType<DirectLightTestsProvider>().As<LightTestsProvider>().InstancePerLifetimeScope();
            container = builder.Build();
            host.AppContainer = container;
            Orchestrator.Current = new Orchestrator { UIProject = host, SKU = DesignSKU.Standalone };
            codeService = new CodeService(host) { CodeEditor = editor };
            host.AssignCodeService(codeService);

            Assert.Throws<NotImplementedException>(() => host.CreateNewProject(projectFolder, GenerationLanguage.CSharp));
            ProjectDataManager manager = host.ScopedContainer.Resolve<ProjectDataManager>();
            manager.OwnerProject.DataManager = manager;
            manager.OwnerProject.RootNode = new ProjectNode(host, projectFolder, manager.OwnerProject);
            Orchestrator.Current.Project = manager.OwnerProject;
        }

        public void Dispose()
        {
            codeService.UnloadProject(Orchestrator.Current.Project);
            host.ScopedContainer.Dispose();
            LightTestExtensions.ScopedContainer = LightTestAsStepExtensions.ScopedContainer = LightElementNodeExtensions.ScopedContainer = null;
            container.Dispose();
            Orchestrator.Current = previous;
            Directory.Delete(projectFolder, true);
        }

        [Fact]
        public async Task EditorsLostFocus_MarksTheEditForSaveAll_WhichWritesTheCodeFile()
        {
            Test test = host.CreateTest(Path.Combine(projectFolder, "Login"), new Test("Login", "Login.tstest") { TestType = TestType.Web });
            Orchestrator.Current.ActiveTest = test;
            LightTest lightTest = test.GetLightTestByTest();
            string codeBehind = codeService.CreateCodeBehindFile(lightTest);
            codeService.ShowTestCodeFile(lightTest.LightCodeFile, null);

            // typed into the whole file the editor shows, then the editor loses focus
            ((Document)editor.CodeDoc).InsertText(DocumentModificationType.Typing, 0, "// typed in the editor" + Environment.NewLine);
            editor.RaiseLostFocus();
            await host.SaveAllFilesAsync(false);

            Assert.StartsWith("// typed in the editor", File.ReadAllText(codeBehind));
        }

        /// <summary>
        /// Runs the light tests provider's UI-thread work in place: the WPF dispatcher it names isn't in Mono's
        /// WindowsBase.
        /// </summary>
        private class DirectLightTestsProvider : LightTestsProvider
        {
            public override void InvokeOnUIThread(Action action, bool wait = true)
            {
                action();
            }
        }
    }
}
