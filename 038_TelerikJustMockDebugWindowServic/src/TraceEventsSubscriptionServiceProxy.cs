/*
 * Duplex subscription proxy for trace events. Published trace messages arrive on the callback
 * object held by the supplied InstanceContext.
 */
namespace Telerik.JustMock.DebugWindow.Service.Proxy
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Telerik.JustMock.DebugWindow.Service.Model;

    /// <summary>
    /// Callbacks are dispatched on WCF worker threads, not through the creating thread's
    /// synchronization context.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false)]
    public class TraceEventsSubscriptionServiceProxy : SubscriptionServiceProxyBase<ITraceEventsSubscriptionService>
    {
        public TraceEventsSubscriptionServiceProxy(InstanceContext inputInstance, Binding binding, EndpointAddress remoteAddress)
            : base(inputInstance, binding, remoteAddress)
        { }
    }
}
