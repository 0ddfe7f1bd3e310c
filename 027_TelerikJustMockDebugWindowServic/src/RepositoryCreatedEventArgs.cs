/*
 * Event data for a repository-created callback: the repository id and path plus the MethodMock
 * sent with it, exposed as MethodInfo.
 */
using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class RepositoryCreatedEventArgs : RepositoryEventArgs
    {
        public RepositoryCreatedEventArgs(int repositoryId, string repositoryPath, MethodMock methodInfo)
            : base(repositoryId, repositoryPath)
        {
            this.MethodInfo = methodInfo;
        }

        public MethodMock MethodInfo { get; private set; }
    }
}
