/*
 * Receives mock repository notifications over WCF and passes each one to the subscribers
 * registered for IMockRepositoryEvents through RiseEvent. Each method starts delivery on a
 * background task and returns without waiting for it, so the caller never sees a subscriber's
 * error.
 */
using System.ServiceModel;

using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Host
{
    /// <summary>
    /// PerCall gives each request a fresh instance and nothing is kept on it. The subscriber list
    /// lives in the static store of SubscriptionManager&lt;IMockRepositoryEvents&gt;, which
    /// MockRepositorySubscriptionService fills.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class MockRepositoryPublishingService : PublishingServiceBase, IMockRepositoryPublishingService
    {
        public void RepositoryCreated(int repositoryId, string repositoryPath, MethodMock methodInfo)
        {
            RiseEvent<IMockRepositoryEvents>(subscriber => subscriber.OnRepositoryCreated(repositoryId, repositoryPath, methodInfo));
        }

        public void RepositoryRetired(int repositoryId, string repositoryPath)
        {
            RiseEvent<IMockRepositoryEvents>(subscriber => subscriber.OnRepositoryRetired(repositoryId, repositoryPath));
        }

        public void MockCreated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
        {
            RiseEvent<IMockRepositoryEvents>(subscriber => subscriber.OnMockCreated(repositoryId, repositoryPath, mock, argumentMatchers));
        }

        public void MockInvoked(int repositoryId, string repositoryPath, Mock mock, Invocation invocation)
        {
            RiseEvent<IMockRepositoryEvents>(subscriber => subscriber.OnMockInvoked(repositoryId, repositoryPath, mock, invocation));
        }

        public void MockUpdated(int repositoryId, string repositoryPath, Mock mock, Matcher[] argumentMatchers)
        {
            RiseEvent<IMockRepositoryEvents>(subscriber => subscriber.OnMockUpdated(repositoryId, repositoryPath, mock, argumentMatchers));
        }
    }
}
