using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.ProjectModel.Elements;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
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
        private class Double<T> : RealProxy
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
            var expressions = new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Html, new HtmlFindExpression("id=user")) };
            var find = new FindExpressionElement(expressions, "user", TechnologyType.Html, ProjectModelNodeKind.ElementNode);
            var element = new ElementDescriptor("user", new ArtOfTest.WebAii.Design.ProjectModel.PageUri(new Uri("http://127.0.0.1/login"), "Login"), null, null, find, typeof(HtmlInputText), string.Empty);

            orchestrator.LocateInDom(element);
            orchestrator.Recorders[TestType.Web] = Recorder(null);
            orchestrator.LocateInDom(element);

            Assert.Equal(new[] { "LocateInDom(" + element + ",True)" }, browserCallbacks.Calls);
        }

        // The element explorer's selection highlights the element through the recorder connected to a host of its
        // technology, unless highlighting is off for that technology.
        [Fact]
        public void HighlightElementOnSurface_AsksTheConnectedRecorder_WhileItsTechnologysHighlightingIsOn()
        {
            orchestrator.Recorder = Recorder(Host("browser-1", TechnologyType.Html));
            var browserCallbacks = new Double<IHtmlRecorderHostEventCallbacks>();
            orchestrator.RecorderCallers["browser-1"] = browserCallbacks.Object;
            var expressions = new[] { new KeyValuePair<TechnologyType, IFindExpression>(TechnologyType.Html, new HtmlFindExpression("id=user")) };
            var find = new FindExpressionElement(expressions, "user", TechnologyType.Html, ProjectModelNodeKind.ElementNode);
            var element = new ElementDescriptor("user", new ArtOfTest.WebAii.Design.ProjectModel.PageUri(new Uri("http://127.0.0.1/login"), "Login"), null, null, find, typeof(HtmlInputText), string.Empty);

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
