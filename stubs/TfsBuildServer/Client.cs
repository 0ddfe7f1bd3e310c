// Stands in for Microsoft.TeamFoundation.Client (the team server connection) of the team server
// client: a project collection is a folder on this machine, named by a file: URI.
using System;
using System.IO;
using Microsoft.TeamFoundation.Build.Client;

namespace Microsoft.TeamFoundation.Client
{
    public static class TfsTeamProjectCollectionFactory
    {
        public static TfsTeamProjectCollection GetTeamProjectCollection(Uri uri)
        {
            return new TfsTeamProjectCollection(uri);
        }
    }

    public class TfsTeamProjectCollection
    {
        private readonly string folder;

        public TfsTeamProjectCollection(Uri uri)
        {
            if (!uri.IsFile)
            {
                throw new NotSupportedException("The stand-in build server serves only file: collections, not " + uri);
            }

            this.folder = uri.LocalPath;
            if (!Directory.Exists(this.folder))
            {
                throw new DirectoryNotFoundException("Project collection not found: " + uri);
            }
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IBuildServer) ? new FolderBuildServer(this.folder) : null;
        }
    }
}
