/*
 * Lets clients subscribe to trace messages. Each session registers its callback channel in the
 * shared ITraceEvents store.
 */
using System.ServiceModel;

using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Host
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, UseSynchronizationContext = false)]
    internal class TraceEventsSubscriptionService : SubscriptionManager<ITraceEvents>, ITraceEventsSubscriptionService
    {
    }
}
