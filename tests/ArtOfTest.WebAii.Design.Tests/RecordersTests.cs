using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.IntrinsicTranslators;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The host's recorders (Orchestrator.Recorders): the recorder window of each kind of test, the one that records a
    /// technology's elements, and the connected recorders' callbacks that the recorders' controller reaches.
    /// </summary>
    [Collection("Orchestrator.Current")]
    public class RecordersTests : IDisposable
    {
        private readonly Orchestrator previous = Orchestrator.Current;
        private readonly Orchestrator orchestrator = new Orchestrator();

        public RecordersTests()
        {
            Orchestrator.Current = orchestrator;
        }

        public void Dispose()
        {
            Orchestrator.Current = previous;
        }

        /// <summary>
        /// An interface double: logs each call by member name and answers from its table (default for the rest).
        /// </summary>
        internal class Double<T> : RealProxy
        {
            public readonly List<string> Calls = new List<string>();
            private readonly Dictionary<string, object> answers;

            public Double(Dictionary<string, object> answers = null) : base(typeof(T))
            {
                this.answers = answers ?? new Dictionary<string, object>();
            }

            public T Object { get { return (T)GetTransparentProxy(); } }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Calls.Add(call.MethodName + "(" + string.Join(",", call.Args) + ")");
                object answer;
                answers.TryGetValue(call.MethodName, out answer);
                return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
            }
        }

        private static IAutomationHost Host(string id, TechnologyType technology)
        {
            return new Double<IAutomationHost>(new Dictionary<string, object>
            {
                { "get_UniqueId", id }, { "get_TechnologyType", technology }
            }).Object;
        }

        private static IRecorderWindowManager Recorder(IAutomationHost activeHost)
        {
            return new Double<IRecorderWindowManager>(new Dictionary<string, object>
            {
                { "GetActiveRecorderOrNull", activeHost }
            }).Object;
        }

        [Fact]
        public void Controller_ShowsAndPausesTheRecorderOfEachHost()
        {
            IAutomationHost browser = Host("browser-1", TechnologyType.Html);
            IAutomationHost application = Host("app-2", TechnologyType.Wpf);
            orchestrator.Recorder = Recorder(browser);
            orchestrator.Recorders[TestType.Wpf] = Recorder(application);
            var browserCallbacks = new Double<IHtmlRecorderHostEventCallbacks>();
            var applicationCallbacks = new Double<IHtmlRecorderHostEventCallbacks>();
            orchestrator.RecorderCallers["browser-1"] = browserCallbacks.Object;
            orchestrator.RecorderCallers["app-2"] = applicationCallbacks.Object;

            RecordersController.ShowRecorderWindow(application);
            RecordersController.PauseRecording(browser);
            RecordersController.PauseRecording(Host("closed-3", TechnologyType.Html));

            Assert.Equal(new[] { "ShowRecorderWindow(Recording)" }, applicationCallbacks.Calls);
            Assert.Equal(new[] { "ToggleRecording(False)" }, browserCallbacks.Calls);
        }

        [Theory]
        [InlineData(TechnologyType.Html, TestType.Web)]
        [InlineData(TechnologyType.Web, TestType.Web)]
        [InlineData(TechnologyType.Silverlight, TestType.Web)]
        [InlineData(TechnologyType.Wpf, TestType.Wpf)]
        public void RecorderOfATechnology_IsThatOfTheKindOfTestThatRecordsIt(TechnologyType technology, TestType testType)
        {
            orchestrator.Recorders[TestType.Web] = Recorder(null);
            orchestrator.Recorders[TestType.Wpf] = Recorder(null);

            Assert.Same(orchestrator.Recorders[testType], orchestrator.GetRecorderWindowManagerFromTechnology(technology));
        }

        [Fact]
        public void LocateInDom_AsksTheRecorderConnectedToAHostOfTheElementsTechnology()
        {
            orchestrator.Recorder = Recorder(Host("browser-1", TechnologyType.Html));
            var browserCallbacks = new Double<IHtmlRecorderHostEventCallbacks>();
            orchestrator.RecorderCallers["browser-1"] = browserCallbacks.Object;
            ElementDescriptor element = HtmlElement();

            orchestrator.LocateInDom(element);
            orchestrator.Recorders[TestType.Web] = Recorder(null);
            orchestrator.LocateInDom(element);

            Assert.Equal(new[] { "LocateInDom(" + element + ",True)" }, browserCallbacks.Calls);
        }

        private static ElementDescriptor HtmlElement()
        {
            var expressions = new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Html, new HtmlFindExpression("id=user")) };
            var find = new FindExpressionElement(expressions, "user", TechnologyType.Html, ProjectModelNodeKind.ElementNode);
            return new ElementDescriptor("user", new ArtOfTest.WebAii.Design.ProjectModel.PageUri(new Uri("http://127.0.0.1/login"), "Login"), null, null, find, typeof(HtmlInputText), string.Empty);
        }

        /// <summary>
        /// The IDE's start opens the recorder host on the recorders' pipe (under Mono the named-pipe listener opens but
        /// takes no calls, so the test calls the host as WCF would, with its own callbacks): a recorder of the browser the
        /// web recorder window is connected to registers and records a step, which the open test gains, and LocateInDom
        /// then reaches that recorder. The IDE's end closes the host.
        /// </summary>
        [Fact]
        public void Startup_OpensTheRecorderHost_WhereARecorderRegistersAndRecordsIntoTheOpenTest()
        {
            var test = new Test("Login", "Login.tstest");
            orchestrator.ActiveTest = test;
            orchestrator.Recorder = Recorder(Host("browser-1", TechnologyType.Html));
            var callbacks = new Double<IHtmlRecorderHostEventCallbacks>();
            ElementDescriptor element = HtmlElement();
            var host = new StandaloneHost();
            host.Startup();
            try
            {
                ServiceHost service = host.RecorderServiceHost;
                Assert.Equal(CommunicationState.Opened, service.State);
                Assert.Equal(Constants.RecorderPipeAddress + "/" + Process.GetCurrentProcess().Id, service.Description.Endpoints.Single().Address.Uri.ToString());
                var recorderHost = (RecorderHost)service.SingletonInstance;

                recorderHost.RegisterInstance(TestType.Web, callbacks.Object);
                recorderHost.RecordDescriptorsInProject(new AutomationDescriptor[] { new CommentActionDescriptor("open the login page") }, false, new Rectangle[0]);
                orchestrator.LocateInDom(element);

                Assert.Equal("open the login page", ((CommentActionDescriptor)test.Steps.Single().AutoStep).Comment);
                Assert.Equal(new[] { "LocateInDom(" + element + ",True)" }, callbacks.Calls);
            }
            finally
            {
                host.ShutDown();
            }
            Assert.Null(host.RecorderServiceHost);
        }

        /// <summary>
        /// A step recorded with requiresConfirmation (the WPF recorder's press, which may yet become a drag) waits: an
        /// abort drops it, a confirm adds it once.
        /// </summary>
        [Fact]
        public void RecorderHost_AddsAStepThatAsksForConfirmation_OnlyOnceConfirmed()
        {
            var test = new Test("Login", "Login.tstest");
            orchestrator.ActiveTest = test;
            var recorderHost = new RecorderHost(null);

            recorderHost.RecordDescriptorsInProject(new AutomationDescriptor[] { new CommentActionDescriptor("press") }, true, new Rectangle[0]);
            recorderHost.AbortPendingRecord();
            recorderHost.ConfirmPendingRecord();
            recorderHost.RecordDescriptorsInProject(new AutomationDescriptor[] { new CommentActionDescriptor("click") }, true, new Rectangle[0]);
            Assert.Empty(test.Steps);
            recorderHost.ConfirmPendingRecord();
            recorderHost.ConfirmPendingRecord();

            Assert.Equal("click", ((CommentActionDescriptor)test.Steps.Single().AutoStep).Comment);
        }

        /// <summary>
        /// The recorder host follows the open project's settings: a translator group turned off on the settings'
        /// translator page reaches the connected recorder (which switches its own group of that name), and so does a
        /// settings change (the settings window's OK copies its edited copy in). Once another project is open, only its
        /// settings' changes reach the recorder.
        /// </summary>
        [Fact]
        public void RecorderHost_PassesTheOpenProjectsSettingsChangesToTheConnectedRecorder()
        {
            var settings = new UserSettings();
            orchestrator.Project = new Project(null, "TestProject1", null, "CSharp") { UserSettings = settings };
            orchestrator.Recorder = Recorder(Host("browser-1", TechnologyType.Html));
            var callbacks = new Double<IHtmlRecorderHostEventCallbacks>();
            new RecorderHost(null).RegisterInstance(TestType.Web, callbacks.Object);
            var group = new HtmlTranslatorGroup();

            new TranslatorGroupItemViewModel(settings, group).Enabled = false;
            Assert.Equal(new[] { "TranslatorGroupEnabledChanged(" + group.Name + ")" }, callbacks.Calls);

            var edited = (UserSettings)settings.Clone();
            edited.RecorderBaseUrl = "http://127.0.0.1/";
            settings.CopyFrom(edited);
            Assert.Equal(new[] { "UserSettingsChanged(" + settings + ")" }, callbacks.Calls.Skip(1).Distinct());

            var next = new UserSettings();
            orchestrator.Project = new Project(null, "TestProject2", null, "CSharp") { UserSettings = next };
            callbacks.Calls.Clear();
            settings.RecorderBaseUrl = null;
            Assert.Empty(callbacks.Calls);
            next.RecorderBaseUrl = "http://127.0.0.1/";
            Assert.Equal(new[] { "UserSettingsChanged(" + next + ")" }, callbacks.Calls);
        }

        // The element explorer's selection highlights the element through the recorder connected to a host of its
        // technology, unless highlighting is off for that technology.
        [Fact]
        public void HighlightElementOnSurface_AsksTheConnectedRecorder_WhileItsTechnologysHighlightingIsOn()
        {
            orchestrator.Recorder = Recorder(Host("browser-1", TechnologyType.Html));
            var browserCallbacks = new Double<IHtmlRecorderHostEventCallbacks>();
            orchestrator.RecorderCallers["browser-1"] = browserCallbacks.Object;
            ElementDescriptor element = HtmlElement();

            orchestrator.EnableHighlighting(element.TechnologyType, false);
            orchestrator.HighlightElementOnSurface(element);
            orchestrator.EnableHighlighting(element.TechnologyType, true);
            orchestrator.HighlightElementOnSurface(element);

            Assert.Equal(new[] { "HighlightOnSurface(" + element + ")" }, browserCallbacks.Calls);
        }

        [Fact]
        public void WebRecorder_IsTheWebEntry_AndAMissingRecorderIsNull()
        {
            IRecorderWindowManager web = Recorder(null);
            orchestrator.Recorder = web;

            Assert.Same(web, orchestrator.Recorders[TestType.Web]);
            Assert.Null(orchestrator.GetRecorderWindowManagerFromTechnology(TechnologyType.Wpf));
            orchestrator.ShowRecoderWindow(TechnologyType.Html, RecorderMode.Recording);

            orchestrator.Recorder = null;
            Assert.False(orchestrator.Recorders.ContainsKey(TestType.Web));
        }
    }
}
