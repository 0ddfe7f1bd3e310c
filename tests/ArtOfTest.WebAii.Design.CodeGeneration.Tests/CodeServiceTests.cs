using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using Xunit;

namespace ArtOfTest.WebAii.Design.CodeGeneration.Tests
{
    /// <summary>
    /// The IDE's code service as its host calls it for a test of the open project: the test's code-behind file is
    /// created from the template, a coded step is written into it and saved, and a step's edited code goes back into
    /// its method.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class CodeServiceTests : IDisposable
    {
        private readonly string projectFolder = Path.Combine(Path.GetTempPath(), "code-" + Guid.NewGuid().ToString("N"));
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly StandaloneHost host = new StandaloneHost();
        private readonly CodeService codeService;
        private readonly Test test;
        private readonly LightTest lightTest;

        public CodeServiceTests()
        {
            Directory.CreateDirectory(projectFolder);
            var project = new Project(host, projectFolder, null, "CSharp") { UserSettings = new UserSettings() };
            project.UserSettings.Namespace = "Suite";
            Orchestrator.Current = new Orchestrator { UIProject = host, Project = project };
            project.RootNode = new ProjectNode(projectFolder, project);
            test = new Test("Login", "Login.tstest") { Project = project };
            Orchestrator.Current.ActiveTest = test;
            lightTest = new LightTest("tests", Path.Combine(projectFolder, "Login.tstest"), projectFolder) { Id = test.UniqueId };

            codeService = new CodeService(host) { CodeEditor = new CodeEditor() };
            host.AssignCodeService(codeService);
        }

        public void Dispose()
        {
            codeService.UnloadProject(Orchestrator.Current.Project);
            Orchestrator.Current = previous;
            Directory.Delete(projectFolder, true);
        }

        private string AddCodedStep(string id, string description, string code)
        {
            // As the host does for a test's first coded step: the code-behind file first, then the step.
            if (lightTest.LightCodeFile == null)
                codeService.CreateCodeBehindFile(lightTest);
            var step = new AutomationStep(null, description, test) { Id = id };
            codeService.AddCodedFunction(lightTest, lightTest.LightCodeFile, step, code, false);
            return Path.Combine(projectFolder, "Login.tstest.cs");
        }

        [Fact]
        public void AddCodedFunction_WritesTheCodedStepIntoTheTestsNewCodeBehindFile()
        {
            string codeBehind = AddCodedStep("Login_TypeUser", "Type the user name", "Find.ById(\"user\").Text = \"me\";");

            Assert.True(lightTest.HasCodeBehind);
            Assert.True(lightTest.LightCodeFile.IsDirty);
            // The host's save of the dirty code file.
            codeService.SaveTestCodeFile(lightTest.LightCodeFile);

            string code = File.ReadAllText(codeBehind);
            Assert.Contains("namespace Suite", code);
            Assert.Contains("public class Login : BaseWebAiiTest", code);
            Assert.Contains("[CodedStep(@\"Type the user name\")]", code);
            Assert.Contains("public void Login_TypeUser()", code);
            Assert.Contains("Find.ById(\"user\").Text = \"me\";", code);

            string parsingError;
            Assert.Equal(new[] { "Login_TypeUser" }, codeService.GetCodedFunctions(lightTest.LightCodeFile, out parsingError));
            Assert.Null(parsingError);
            Assert.Equal("Suite.Login", test.TestClass);
        }

        [Fact]
        public void AddCodedFunction_WritesASubInAVisualBasicProject()
        {
            Orchestrator.Current.Project.VsProjectLanguage = "VisualBasic";
            AddCodedStep("Login_TypeUser", "Type the user name", "Find.ById(\"user\").Text = \"me\"");
            codeService.SaveTestCodeFile(lightTest.LightCodeFile);

            string code = File.ReadAllText(Path.Combine(projectFolder, "Login.tstest.vb"));
            Assert.Contains("Inherits BaseWebAiiTest", code);
            Assert.Contains("<CodedStep(\"Type the user name\")> _", code);
            Assert.Contains("Public Sub Login_TypeUser()", code);
            string parsingError;
            Assert.Equal(new[] { "Login_TypeUser" }, codeService.GetCodedFunctions(lightTest.LightCodeFile, out parsingError));
        }

        [Fact]
        public void AddCodedFunction_GivesASecondStepOfTheSameNameAFreeName()
        {
            AddCodedStep("Check", "Check one", "One();");
            AddCodedStep("Check", "Check two", "Two();");

            string parsingError;
            Assert.Equal(new[] { "Check", "Check1" }, codeService.GetCodedFunctions(lightTest.LightCodeFile, out parsingError));
        }

        [Fact]
        public void UpdateScriptStepContent_PutsTheStepsEditedCodeIntoItsMethod()
        {
            string codeBehind = AddCodedStep("Login_TypeUser", "Type the user name", "Old();");
            lightTest.LightCodeFile.IsDirty = false;
            var coded = new CodedStepDescriptor { Code = "            New();" };
            var edited = new AutomationStep(coded, "Type the user name", test) { Id = "Login_TypeUser" };

            codeService.UpdateScriptStepContent(lightTest.LightCodeFile, edited);
            Assert.True(lightTest.LightCodeFile.IsDirty);
            codeService.SaveTestCodeFile(lightTest.LightCodeFile);

            string code = File.ReadAllText(codeBehind);
            Assert.Contains("New();", code);
            Assert.DoesNotContain("Old();", code);
        }

        [Fact]
        public void GetCodedTestAsSteps_ListsTheTestsTheCodeRunsAsSteps()
        {
            string file = Path.Combine(projectFolder, "Steps.cs");
            File.WriteAllText(file, "ExecuteTest(\"Sub\\\\A.tstest\");\nExecuteTest( @\"Sub\\B.tstest\" );\nExecuteTest(path);\n");

            Assert.Equal(new[] { "Sub\\A.tstest", "Sub\\B.tstest" },
                codeService.GetCodedTestAsSteps(new LightCodeFile("code", file, projectFolder)));
        }

        /// <summary>
        /// The editor of the host's designer, as far as the code service drives it here: it shows the document it is
        /// given and keeps the handler the code service attaches for the editor's lost focus.
        /// </summary>
        internal class CodeEditor : ICodeEditor
        {
            private EventHandler lostFocus;

            public object CodeDoc { get; set; }
            public bool ShowContext { get { return false; } }
            public string DescriptionText { set { } }
            public string RoutineText { set { } }
            public void RaiseLostFocus() { lostFocus?.Invoke(this, EventArgs.Empty); }
            public void InitCodeStepPanel() { }
            public void UpdateStepId(string oldId, string Id) { }
            public void AttachHandler(TestCodeEvent type, EventHandler eventHandler) { if (type == TestCodeEvent.DocumentLostFocus) lostFocus += eventHandler; }
            public void AttachHandler(TestCodeEvent type, KeyboardFocusChangedEventHandler routedEventHandler) { }
            public void AttachHandler(TestCodeEvent type, TextChangedEventHandler textChangedEventHandler) { }
            public void DetachHandler(TestCodeEvent type, EventHandler eventHandler) { if (type == TestCodeEvent.DocumentLostFocus) lostFocus -= eventHandler; }
            public void DetachHandler(TestCodeEvent type, KeyboardFocusChangedEventHandler routedEventHandler) { }
            public void DetachHandler(TestCodeEvent type, TextChangedEventHandler textChangedEventHandler) { }
            public void UnloadStep() { }
            public void Activate() { }
            public void GotoLine(int lineNumber, int caretOffset) { }
            public void TestPropertyChanged(object sender, PropertyChangedEventArgs e) { }
            public void DisplayCompilationErrors(ParsedCodeStepsCollection steps, string allErrors, bool nonStepError) { }
        }
    }

    /// <summary>
    /// The tests that set the static Orchestrator.Current run alone, so no other test sees their host.
    /// </summary>
    [CollectionDefinition("Orchestrator.Current", DisableParallelization = true)]
    public class OrchestratorCollection
    {
    }
}
