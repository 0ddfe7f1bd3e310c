/*
 * Lets clients subscribe to mock repository events. PerSession ties each instance to one session,
 * and that session's id is the key for its subscriber.
 */
using System.ServiceModel;

using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Host
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, UseSynchronizationContext = false)]
    internal class MockRepositorySubscriptionService : SubscriptionManager<IMockRepositoryEvents>, IMockRepositorySubscriptionService
    {
    }
}
