/*
 * Abstract base for the data of every repository and mock event, holding the repository id and
 * path, both fixed at construction.
 */
using System;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public abstract class RepositoryEventArgs : EventArgs
    {
        public RepositoryEventArgs(int repositoryId, string repositoryPath)
        {
            this.RepositoryId = repositoryId;
            this.RepositoryPath = repositoryPath;
        }
        public int RepositoryId { get; private set; }
        public string RepositoryPath { get; private set; }
    }
}
