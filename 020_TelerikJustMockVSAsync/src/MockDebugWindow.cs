/*
 * Hosts the debug window UI in a Visual Studio tool window. The pane shows the content of a
 * MockDebugWindowImpl created with it and exposes that instance through Impl. A wait overlay
 * covers it from construction on.
 */
namespace Telerik.JustMock.VS.Async 
{
    using System.Runtime.InteropServices;
    using DebugWindow;
    using Microsoft.VisualStudio.Shell;

    /// <summary>
    /// MockDebugWindowCommand also writes this Guid into the frame's persistence slot.
    /// </summary>
    [Guid("1464bd7b-0a78-4199-951d-f78768b21fda")]
    public class MockDebugWindow : ToolWindowPane, IMockDebugWindowContainer
    {
        private readonly IMockDebugWindow mockDebugWindow = new MockDebugWindowImpl();
        public IMockDebugWindow Impl => mockDebugWindow;

        public MockDebugWindow() : base(null)
        {
            this.Caption = "JustMock Debug Window";

            this.Content = mockDebugWindow.Content;
            this.ShowWaitPane(true, "Connecting to service, please wait...", true);
        }
    }
}
