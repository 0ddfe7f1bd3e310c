/*
 * Abstract event data that adds the affected mock to the repository id and path; the created,
 * invoked and updated mock data derive from it.
 */
using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public abstract class MockEventArgs : RepositoryEventArgs
    {
        public MockEventArgs(int repositoryId, string repositoryPath, Mock mock)
            : base(repositoryId, repositoryPath)
        {
            this.Mock = mock;
        }

        public Mock Mock { get; private set; }
    }
}
