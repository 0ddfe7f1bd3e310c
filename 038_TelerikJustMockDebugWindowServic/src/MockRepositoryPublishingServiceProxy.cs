/*
 * Client-side publisher that reports mock repository events (repository created or retired, mock
 * created, updated or invoked) to a remote WCF service at the binding and address given to the
 * constructor. Each method passes its arguments unchanged to the typed channel from ClientBase.
 * ClientBase creates and opens that channel on first access, so no explicit Open is needed before
 * the first call.
 */
namespace Telerik.JustMock.DebugWindow.Service.Proxy
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Telerik.JustMock.DebugWindow.Service.Model;

    public class MockRepositoryPublishingServiceProxy : PublishingServiceProxyBase<IMockRepositoryPublishingService>
    {
        public MockRepositoryPublishingServiceProxy(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        { }

        /// <summary>
        /// Every operation carries both the repository id and path. Communication errors and faults
        /// raised by the channel reach the caller, because nothing here catches them.
        /// </summary>
        public void MockCreated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
        {
            this.Channel.MockCreated(repositoryId, repositoryPath, mock, argumentMatchers);
        }

        public void MockInvoked(int repositoryId, string repositoryPath, Mock mock, Invocation invocation)
        {
            this.Channel.MockInvoked(repositoryId, repositoryPath, mock, invocation);
        }

        public void MockUpdated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
        {
            this.Channel.MockUpdated(repositoryId, repositoryPath, mock, argumentMatchers);
        }

        public void RepositoryCreated(int repositoryId, string repositoryPath, MethodMock methodInfo)
        {
            this.Channel.RepositoryCreated(repositoryId, repositoryPath, methodInfo);
        }

        public void RepositoryRetired(int repositoryId, string repositoryPath)
        {
            this.Channel.RepositoryRetired(repositoryId, repositoryPath);
        }
    }
}
