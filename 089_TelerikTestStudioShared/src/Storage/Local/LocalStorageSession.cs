/*
 * Points a local repository session at the project's Results\Load folder, for example Proj becomes
 * Proj\Results\Load; SessionId is never assigned, so it stays null.
 */
using System.IO;
using Telerik.TestStudio.Interfaces.Storage;

namespace Telerik.TestStudio.Shared.Storage.Local
{
    public class LocalStorageSession : IRepositorySession
    {
        public string RepositoryUri
        {
            get;
            private set;
        }

        public string SessionId
        {
            get;
            private set;
        }

        public LocalStorageSession(string projectPath)
        {
            RepositoryUri = Path.Combine(projectPath, "Results", "Load");
        }
    }
}
