// Stands in for Microsoft.TeamFoundation.Client (the 2008 team server connection). There is no team
// server here: a server object is made for any name, and authenticating with it always fails.
using System;
using System.Net;

namespace Microsoft.TeamFoundation
{
    public class TeamFoundationServiceUnavailableException : Exception
    {
        public TeamFoundationServiceUnavailableException(string message)
            : base(message)
        {
        }
    }

    internal static class NoServer
    {
        internal static Exception Error()
        {
            return new TeamFoundationServiceUnavailableException("No team server can be reached from this machine.");
        }
    }
}

namespace Microsoft.TeamFoundation.Client
{
    public interface ICredentialsProvider
    {
        ICredentials GetCredentials(Uri uri, ICredentials failedCredentials);
    }

    public class UICredentialsProvider : ICredentialsProvider
    {
        public ICredentials GetCredentials(Uri uri, ICredentials failedCredentials)
        {
            return CredentialCache.DefaultCredentials;
        }
    }

    public static class TeamFoundationServerFactory
    {
        public static TeamFoundationServer GetServer(string url, ICredentialsProvider credentialsProvider)
        {
            return new TeamFoundationServer(url, credentialsProvider);
        }
    }

    public class TeamFoundationServer : IDisposable
    {
        private readonly ICredentialsProvider credentialsProvider;

        public TeamFoundationServer(string url, ICredentialsProvider credentialsProvider)
        {
            this.Uri = new Uri(url, UriKind.RelativeOrAbsolute);
            this.credentialsProvider = credentialsProvider;
        }

        public Uri Uri { get; private set; }

        public bool HasAuthenticated { get; private set; }

        public void EnsureAuthenticated()
        {
            throw NoServer.Error();
        }

        public object GetService(Type serviceType)
        {
            if (!this.HasAuthenticated)
            {
                throw NoServer.Error();
            }

            return null;
        }

        public void Dispose()
        {
        }
    }
}
