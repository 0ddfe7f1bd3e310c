/*
 * Event data for a mock-invoked callback, carrying the invocation passed with the callback along
 * with the repository id, the path and the mock.
 */
using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class MockInvokedEventArgs : MockEventArgs
    {
        public MockInvokedEventArgs(int repositoryId, string repositoryPath, Mock mock, Invocation invocation)
            : base(repositoryId, repositoryPath, mock)
        {
            this.Invocation = invocation;
        }

        public Invocation Invocation { get; private set; }
    }
}
