/*
 * Event data for a mock-updated callback. It holds the same values as the mock-created data,
 * including the matchers passed in the callback.
 */
using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class MockUpdatedEventArgs : MockEventArgs
    {
        public MockUpdatedEventArgs(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
            : base(repositoryId, repositoryPath, mock)
        {
            this.ArgumentMatchers = argumentMatchers;
        }

        public Matcher[] ArgumentMatchers { get; private set; }
    }
}
