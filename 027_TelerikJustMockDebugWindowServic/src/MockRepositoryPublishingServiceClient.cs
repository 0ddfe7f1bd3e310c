/*
 * Sends repository and mock notifications to the remote service through a proxy built from the
 * address, with one proxy call per method and the arguments passed through unchanged. Every method
 * follows one failure rule: a SystemException, which covers WCF communication and timeout errors,
 * aborts the proxy and is rethrown to the caller.
 */
using System;
using System.ServiceModel;
using Telerik.JustMock.DebugWindow.Service.Model;
using Telerik.JustMock.DebugWindow.Service.Proxy;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class MockRepositoryPublishingServiceClient
        : PublishingServiceClientBase<MockRepositoryPublishingServiceProxy>
    {
        /// <summary>
        /// The factory receives the binding and endpoint address that the base derives from
        /// remoteAddress.
        /// </summary>
        public MockRepositoryPublishingServiceClient(string remoteAddress)
            : base(
                    remoteAddress,
                    (binding, endpointAddress) => new MockRepositoryPublishingServiceProxy(binding, endpointAddress))
        { }

        public void MockCreated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
        {
            try
            {
                // Abort drops the channel at once instead of closing it gracefully. Nothing in
                // this class builds a new proxy, and an aborted proxy cannot be used again, so
                // later calls through this client fail as well.
                this.proxy.MockCreated(repositoryId, repositoryPath, mock, argumentMatchers);
            }
            catch (SystemException)
            {
                this.proxy.Abort();
                throw;
            }
        }

        public void MockInvoked(int repositoryId, string repositoryPath, Mock mock, Invocation invocation)
        {
            try
            {
                this.proxy.MockInvoked(repositoryId, repositoryPath, mock, invocation);
            }
            catch (SystemException)
            {
                this.proxy.Abort();
                throw;
            }
        }

        public void MockUpdated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
        {
            try
            {
                this.proxy.MockUpdated(repositoryId, repositoryPath, mock, argumentMatchers);
            }
            catch (SystemException)
            {
                this.proxy.Abort();
                throw;
            }
        }

        /// <summary>
        /// This follows the same abort-and-rethrow rule. Exceptions that do not derive from
        /// SystemException pass through without aborting the proxy.
        /// </summary>
        public void RepositoryCreated(int repositoryId, string repositoryPath, MethodMock methodInfo)
        {
            try
            {
                this.proxy.RepositoryCreated(repositoryId, repositoryPath, methodInfo);
            }
            catch (SystemException)
            {
                this.proxy.Abort();
                throw;
            }
        }

        public void RepositoryRetired(int repositoryId, string repositoryPath)
        {
            try
            {
                this.proxy.RepositoryRetired(repositoryId, repositoryPath);
            }
            catch (SystemException)
            {
                this.proxy.Abort();
                throw;
            }
        }
    }
}
