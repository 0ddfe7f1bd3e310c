/*
 * Declares two synchronous calls keyed by a source control server address: a project fetch into a
 * target path, and a connectivity check.
 */
namespace Telerik.TestStudio.Shared.Communication.Interfaces
{
    public interface ISourceControlMediator
    {
        void GetProject(
            string targetPath,
            string projectIdentifier,
            string sourceControlServerAddress,
            string sourceControlRemotePath);

        bool CanConnect(string sourceControlServerAddress);
    }
}
