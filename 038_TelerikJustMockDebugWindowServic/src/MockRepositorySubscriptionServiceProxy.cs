/*
 * Duplex client that subscribes to mock repository events, which arrive on the callback object
 * held by the supplied InstanceContext.
 */
namespace Telerik.JustMock.DebugWindow.Service.Proxy
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Telerik.JustMock.DebugWindow.Service.Model;

    /// <summary>
    /// With UseSynchronizationContext false, callbacks run on WCF worker threads, so handlers that
    /// touch UI must marshal the work themselves.
    /// </summary>
    [CallbackBehavior(UseSynchronizationContext = false)]
    public class MockRepositorySubscriptionServiceProxy : SubscriptionServiceProxyBase<IMockRepositorySubscriptionService>
    {
        public MockRepositorySubscriptionServiceProxy(InstanceContext inputInstance, Binding binding, EndpointAddress remoteAddress)
            : base(inputInstance, binding, remoteAddress)
        { }
    }
}
