/*
 * Event data for a mock-created callback: the repository id, the path and the mock from the base,
 * plus the argument matchers passed with it.
 */
using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class MockCreatedEventArgs : MockEventArgs
    {
        public MockCreatedEventArgs(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
            : base(repositoryId, repositoryPath, mock)
        {
            this.ArgumentMatchers = argumentMatchers;
        }

        public Matcher[] ArgumentMatchers { get; private set; }
    }
}
