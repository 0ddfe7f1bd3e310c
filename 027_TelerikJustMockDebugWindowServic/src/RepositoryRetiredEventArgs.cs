/*
 * Event data for a repository-retired callback, carrying only the repository id and path.
 */
namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class RepositoryRetiredEventArgs : RepositoryEventArgs
    {
        public RepositoryRetiredEventArgs(int repositoryId, string repositoryPath)
            : base(repositoryId, repositoryPath)
        { }
    }
}
