/*
 * Shared duplex base for subscription proxies. It implements keep-alive, ping, subscribe and
 * unsubscribe by forwarding each call to the channel. The caller's InstanceContext holds the
 * callback object that receives published events.
 */
namespace Telerik.JustMock.DebugWindow.Service.Proxy
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Telerik.JustMock.DebugWindow.Service.Model;

    public abstract class SubscriptionServiceProxyBase<T> : DuplexClientBase<T>, ISubscriptionService
        where T : class, ISubscriptionService
    {
        public SubscriptionServiceProxyBase(InstanceContext inputInstance, Binding binding, EndpointAddress remoteAddress)
            : base(inputInstance, binding, remoteAddress)
        { }

        /// <summary>
        /// The cast selects the operation declared on that interface, and it throws if the channel
        /// does not implement the interface.
        /// </summary>
        public void KeepAlive()
        {
            ((ISessionService)this.Channel).KeepAlive();
        }

        public void Ping()
        {
            ((IConnectionSetupService)this.Channel).Ping();
        }

        public void Subscribe()
        {
            ((ISubscriptionService)this.Channel).Subscribe();
        }

        public void Unsubscribe()
        {
            ((ISubscriptionService)this.Channel).Unsubscribe();
        }
    }
}
