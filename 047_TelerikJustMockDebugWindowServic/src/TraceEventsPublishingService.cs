/*
 * Forwards each trace message to the ITraceEvents subscribers through RiseEvent, on a background
 * task the caller does not wait for. A new instance serves each call.
 */
using System.ServiceModel;

using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Host
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, UseSynchronizationContext = false, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class TraceEventsPublishingService : PublishingServiceBase, ITraceEventsPublishingService
    {
        public void TraceMessage(string messageText)
        {
            RiseEvent<ITraceEvents>(subscriber => subscriber.OnTraceMessage(messageText));
        }
    }
}
