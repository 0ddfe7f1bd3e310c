using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Reporting;
using ArtOfTest.WebAii.Design.UI;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The IDE's host (StandaloneHost, the project explorer's IUIProject) over an open project: the tests it creates (a
    /// test made of another's steps) and where a new project goes. Opening a project loads it through WPF, which doesn't
    /// run here.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class StandaloneHostTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "host-" + Guid.NewGuid().ToString("N"));
        private readonly string projectFolder;
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly StandaloneHost host = new StandaloneHost();

        public StandaloneHostTests()
        {
            projectFolder = Path.Combine(root, "TestProject1");
            Directory.CreateDirectory(projectFolder);
            var project = new Project(host, projectFolder, null, "CSharp") { UserSettings = new UserSettings() };
            Orchestrator.Current = new Orchestrator { UIProject = host, Project = project };
        }

        public void Dispose()
        {
            Orchestrator.Current = previous;
            Directory.Delete(root, true);
        }

        [Fact]
        public void CreateTest_SavesANewTestOfTheSourcesTypeInTheProject()
        {
            var source = new Test("Login", "Login.tstest") { TestType = TestType.Wpf };

            Test created = host.CreateTest(Path.Combine(projectFolder, "Steps", "Extracted"), source);

            Assert.NotNull(created);
            Assert.Equal("Extracted", created.Name);
            Assert.Equal(TestType.Wpf, created.TestType);
            Assert.True(File.Exists(Path.Combine(projectFolder, "Steps", "Extracted.tstest")));
        }

        [Fact]
        public void GetDefaultNewProjectName_TakesTheFirstFreeNumberBesideTheOpenProject()
        {
            Directory.CreateDirectory(Path.Combine(root, "TestProject2"));

            Assert.Equal(Path.Combine(root, "TestProject3"), host.GetDefaultNewProjectName());
        }

        [Fact]
        public void PrepareForExit_ClosesTheOpenProject_AndShutDownLetsGoOfTheOrchestrator()
        {
            Assert.True(host.PrepareForExit());
            Assert.Null(Orchestrator.Current.Project);

            host.ShutDown();
            Assert.Null(Orchestrator.Current);
        }

        [Fact]
        public void LoadPackages_SkipsAMissingFolderAndAssembliesWithoutAPackage()
        {
            string packages = Path.Combine(root, "Packages");
            host.LoadPackages(packages);

            Directory.CreateDirectory(packages);
            File.WriteAllText(Path.Combine(packages, "Broken.dll"), "not an assembly");
            File.Copy(typeof(Assert).Assembly.Location, Path.Combine(packages, "NoPackage.dll"));
            host.LoadPackages(packages);

            Assert.Empty(Orchestrator.Current.Packages);
        }

        /// <summary>
        /// The start loads the web package from Packages (the build copies it there) and keeps the recorder window it
        /// creates. The Record button of the package's developer tool bar (the older IDE's editor) threw while no
        /// recorder was registered; now it asks that recorder for a new recording browser, whose launch of Internet
        /// Explorer the framework's manager refuses here, and the tool bar shows that error.
        /// </summary>
        [Fact]
        public void Startup_RegistersTheWebPackagesRecorder_WhichTheDevToolbarsRecordButtonLaunches()
        {
            Started(() =>
            {
                IDevToolbar toolbar = ((IVSPkg)Orchestrator.Current.Packages[TestType.Web]).CreateDevToolbar(null, new WebTest());
                toolbar.VsToolStrip.Items.OfType<ToolStripSplitButton>().Single(b => b.Name == "recordBtn").PerformButtonClick();

                // The recorder launches on its own thread, which shows the error box; Mono's box keeps its text in
                // msgbox_text.
                Form box = null;
                for (int i = 0; i < 300 && box == null; i++)
                {
                    System.Threading.Thread.Sleep(100);
                    box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                }
                Assert.NotNull(box);
                string message = (string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box);
                box.Invoke(new Action(box.Close));

                Assert.StartsWith("Failed to launch the browser. Error: System.NotSupportedException: A InternetExplorer browser can't be launched", message);
                ((IDisposable)toolbar).Dispose();
            });
        }

        /// <summary>
        /// The step list's "Convert to code" (TestExplorerController.ConvertStepsToCodeInternal) asks, through the
        /// orchestrator, for a step's code (GenerateStepCode) and then expects the step's row Coded. The started host
        /// generates the step's code and gives it to its code service as a coded function of the step's test (creating
        /// the test's code-behind first), to put in the step's row. Before Startup followed the request nothing did.
        /// </summary>
        [Fact]
        public void Startup_FollowsConvertToCode_TheCodeServiceGetsTheStepsCodeAsACodedFunctionOfItsTest()
        {
            Project project = Orchestrator.Current.Project;
            project.DataManager = new ArtOfTest.WebAii.Design.ProjectModel.Providers.ProjectDataManager();
            var test = new Test("Login", "Login.tstest") { Project = project };
            var lightTest = new LightTest("tests", Path.Combine(projectFolder, "Login.tstest"), projectFolder) { Id = test.UniqueId };
            project.DataManager.LightProject.LightProjectElements.Add(lightTest);
            var step = new AutomationStep(new ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors.CommentActionDescriptor("open the login page"), "open", test) { Id = "Login_Open" };
            test.Steps.Add(step);
            var codeService = new CodeServiceCalls();
            host.AssignCodeService((ArtOfTest.WebAii.Design.CodeGeneration.ICodeService)codeService.GetTransparentProxy());
            Started(() =>
            {
                Orchestrator.Current.OnAutomationStepCodeEvent(new ArtOfTest.WebAii.Design.EventArguments.AutomationStepCodeEventArg(
                    new StepViewModel(null, step, null), test, ArtOfTest.WebAii.Design.EventArguments.AutomationStepCodeEventType.GenerateStepCode));

                Assert.Equal(new[] { "CreateCodeBehindFile", "AddCodedFunction" }, codeService.Calls.Select(c => c.MethodName));
                Assert.Same(lightTest, codeService.Calls[0].Args[0]);
                object[] added = codeService.Calls[1].Args;
                Assert.Same(lightTest, added[0]);
                Assert.Same(step, added[2]);
                Assert.Contains("this.Log.WriteLine(\"open the login page\");", (string)added[3]);
                Assert.Equal(true, added[4]);
            });
        }

        /// <summary>
        /// The provider's question before it overwrites a write-protected file (BaseProvider.RemoveReadOnlyAttribute)
        /// goes through the host's interaction service; nothing answered it, so the prompt kept its first option, Yes,
        /// and the file was overwritten. The started host asks it in a message box, and the No chosen there comes back
        /// into the prompt the provider reads.
        /// </summary>
        [Fact]
        public void Startup_AnswersTheServicesPrompts_TheButtonChosenComesBackIntoThePrompt()
        {
            var prompt = new Prompt { Message = "File 'Login.tstest' is write-protected. \n\r Do you want to override it?" };

            string asked = WithStartedHost(DialogResult.No, () => host.InteractionService.TriggerPromptRequest(prompt), "PromptRequest", new PromptReportingArgs(prompt));

            Assert.Equal(prompt.Message, asked);
            Assert.Equal(InteractionOptions.No, prompt.Option);
        }

        /// <summary>
        /// The errors the project explorer and the host report (here the host's own "Unable to open the project") reach
        /// the user in a message box.
        /// </summary>
        [Fact]
        public void Startup_ShowsTheServicesErrors()
        {
            var error = new Error { Message = "Unable to open the project in 'TestProject1'." };

            string shown = WithStartedHost(DialogResult.OK, () => host.InteractionService.TriggerErrorRequest(error), "ErrorRequest", new ErrorReportingArgs(error));

            Assert.Equal(error.Message, shown);
        }

        /// <summary>
        /// Starts the host as the IDE does, raises through its interaction service and answers the message box that
        /// follows; returns the box's text (Mono's box keeps it in msgbox_text), null when none showed. The service calls
        /// its subscribers through Application.Current's dispatcher (Dispatcher.Invoke(Action)), which Mono lacks: where
        /// that fails, the subscribers are called as the service calls them, one after another until one sets Handled.
        /// </summary>
        private string WithStartedHost(DialogResult answer, Action raise, string eventName, object args)
        {
            string text = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null)
                    return;
                timer.Stop();
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.DialogResult = answer;
            };
            Started(() =>
            {
                using (timer)
                {
                    timer.Start();
                    try
                    {
                        raise();
                    }
                    catch (TypeLoadException)
                    {
                        var subscribers = (Delegate)typeof(GenericUserInteractionService).GetField(eventName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(host.InteractionService);
                        foreach (Delegate handler in subscribers.GetInvocationList())
                            if (!(bool)args.GetType().GetProperty("Handled").GetValue(args))
                                handler.Method.Invoke(handler.Target, new[] { args });
                    }
                }
            });
            return text;
        }

        /// <summary>
        /// Starts the host as the IDE does (which writes the intro files to the temp folder), runs the test's part and
        /// then shuts the host down, disposes the web recorder's manager and deletes the intro files it wrote.
        /// </summary>
        private void Started(Action run)
        {
            string[] introFiles = { Path.Combine(Path.GetTempPath(), "Intro.html"), Path.Combine(Path.GetTempPath(), "Intro.png") };
            bool hadIntro = File.Exists(introFiles[0]);
            host.Startup();
            var recorder = (IWebRecorderWindowManager)Orchestrator.Current.Recorders[TestType.Web];
            try
            {
                run();
            }
            finally
            {
                host.ShutDown();
                recorder.Manager.Dispose();
                if (!hadIntro)
                    Array.ForEach(introFiles, File.Delete);
            }
        }

        /// <summary>
        /// The host's code service (the IDE's is WPF bound: it drives the designer's step list), as a proxy that keeps the
        /// calls it is given.
        /// </summary>
        private class CodeServiceCalls : System.Runtime.Remoting.Proxies.RealProxy
        {
            public readonly System.Collections.Generic.List<System.Runtime.Remoting.Messaging.IMethodCallMessage> Calls =
                new System.Collections.Generic.List<System.Runtime.Remoting.Messaging.IMethodCallMessage>();
            public CodeServiceCalls() : base(typeof(ArtOfTest.WebAii.Design.CodeGeneration.ICodeService)) { }
            public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
            {
                var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
                Calls.Add(call);
                return new System.Runtime.Remoting.Messaging.ReturnMessage(null, null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// The test the older IDE's editor gives the tool bar: a plain web test.
        /// </summary>
        private class WebTest : IWebAiiTest
        {
            public bool IsDataDriven => false;
            public Test TestCase { get; } = new Test("Login", "Login.tstest");
            public string DataSource => null;
            public void CreateCodeBehind() { }
            public ArtOfTest.WebAii.Design.CodeGeneration.TestCodeBase TestCode => null;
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
