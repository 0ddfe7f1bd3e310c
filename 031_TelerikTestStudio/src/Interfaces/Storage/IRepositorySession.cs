/*
 * Session exposing a repository URI and a session identifier.
 */
namespace Telerik.TestStudio.Interfaces.Storage
{
    public interface IRepositorySession
    {
        string RepositoryUri { get; }
        string SessionId { get; }
    }
}
