using System;
using System.Drawing;
using ArtOfTest.Common.Exceptions;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Wpf;
using Xunit;

namespace ArtOfTest.WebAii.Desktop.Tests
{
    /// <summary>
    /// The messages between the framework and a window's in-process agent: native commands
    /// (detach, close, quit) and XAML commands, carried in BrowserCommands over the window's pipe.
    /// </summary>
    public class PipeMessageTests
    {
        [Theory]
        [InlineData("DetachApp", false)]
        [InlineData("QuitApp", true)]
        public void ANativeCommandCrossesThePipeEncodingUnchanged(string typeName, bool closeAfter)
        {
            var type = (WpfCommandType)Enum.Parse(typeof(WpfCommandType), typeName);
            var command = new WpfCommand { CommandType = type, CloseAfterCommand = closeAfter };
            var request = new BrowserCommand(BrowserCommandType.NativeCmd, BrowserInformationType.None, BrowserActionType.None, command.AsString(), null);

            // What the window writes to its pipe and the agent reads back from it.
            BrowserCommand received = PipeCommand.FromBinary<BrowserCommand>(request.ToBinary());
            WpfCommand decoded = WpfCommand.FromString(received.Data);

            Assert.Equal(BrowserCommandType.NativeCmd, received.CommandType);
            Assert.Equal(type, decoded.CommandType);
            Assert.Equal(closeAfter, decoded.CloseAfterCommand);
        }

        /// <summary>
        /// Answers the proxy's commands as an agent would; keeps the last command it got.
        /// </summary>
        private class FakeAgent
        {
            public SilverlightCommand LastCommand;
            public SilverlightResponse Answer = new SilverlightResponse();

            public BrowserCommand Execute(BrowserCommand request)
            {
                Assert.Equal(BrowserCommandType.AutomationAdapter, request.CommandType);
                LastCommand = SilverlightCommand.FromString(request.Data);
                request.Response = Answer.AsString();
                return request;
            }
        }

        private static FrameworkElement OkButton(out WpfWindow window)
        {
            window = XamlFindTests.NewWindow();
            return window.Find.ByExpression(new XamlFindExpression("Name=okButton"));
        }

        [Fact]
        public void APropertyReadAsksTheAgentForThePeerAndTypesTheAnswer()
        {
            WpfWindow window;
            FrameworkElement button = OkButton(out window);
            var agent = new FakeAgent();
            agent.Answer.Status = ResponseStatus.OK;
            agent.Answer.Out = "42.5";
            var proxy = new SilverlightProxy(window, agent.Execute);

            object width = proxy.GetProperty(FrameworkElement.ActualWidthProperty, button);

            Assert.Equal(42.5, width);
            Assert.Equal(SilverlightCommandType.PropGet, agent.LastCommand.Type);
            Assert.Equal("ActualWidth", agent.LastCommand.Property.Name);
            Assert.Equal(button.Reference.Path, agent.LastCommand.Reference.Path);
        }

        [Fact]
        public void TheRectangleComesAsInvariantNumbers()
        {
            WpfWindow window;
            FrameworkElement button = OkButton(out window);
            var agent = new FakeAgent();
            agent.Answer.Out = "10.5;20;100;30";
            var proxy = new SilverlightProxy(window, agent.Execute);

            Assert.Equal(new RectangleF(10.5f, 20, 100, 30), proxy.GetRectangle(button));
            Assert.Equal(SilverlightCommandType.GetRectangle, agent.LastCommand.Type);
        }

        [Theory]
        [InlineData(ResponseStatus.ERROR, typeof(ExecuteSilverlightCommandException))]
        [InlineData(ResponseStatus.ELEMENT_NOT_FOUND, typeof(FindElementException))]
        public void AFailedAnswerIsRaised(ResponseStatus status, Type expected)
        {
            WpfWindow window;
            FrameworkElement button = OkButton(out window);
            var agent = new FakeAgent();
            agent.Answer.Status = status;
            agent.Answer.Error = "gone";
            var proxy = new SilverlightProxy(window, agent.Execute);

            Exception e = Assert.ThrowsAny<Exception>(() => proxy.GetProperty(FrameworkElement.ActualWidthProperty, button));

            Assert.IsType(expected, e);
            Assert.Contains("gone", e.Message);
        }

        [Fact]
        public void AWindowWithoutItsAgentRefusesCommands()
        {
            WpfWindow window;
            FrameworkElement button = OkButton(out window);

            Assert.Throws<ArtOfTest.WebAii.Exceptions.ExecuteCommandException>(() => window.ManagedProxy.GetProperty(FrameworkElement.ActualWidthProperty, button));
        }
    }
}
