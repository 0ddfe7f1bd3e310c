/*
 * Manages a duplex subscription proxy that can rebuild itself. The constructor creates the
 * callback handler once, builds the proxy around it and wires the proxy events. With AutoRecovery
 * on, a fault starts the availability timer, whose ticks ping the service and rebuild the proxy
 * after each failed ping; the first ping that succeeds subscribes again. Subscribe and Unsubscribe
 * abort the proxy and rethrow when they fail.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public abstract class SubscriptionServiceClientBase<ProxyT> : SessionServiceClientBase<ProxyT>
        where ProxyT : ICommunicationObject, ISubscriptionService
    {
        private readonly string remoteAddress;
        /// <summary>
        /// Stored as object and reused for every rebuilt proxy, so event subscribers on the handler
        /// survive recovery.
        /// </summary>
        private readonly object callbackHandler;
        private readonly Func<InstanceContext, Binding, EndpointAddress, ProxyT> proxyFactory;
        private readonly object autoRecoverySync = new object();
        private volatile bool autoRecovery;

        public bool AutoRecovery
        {
            get
            {
                lock (autoRecoverySync)
                {
                    return this.autoRecovery;
                }
            }

            set
            {
                lock (autoRecoverySync)
                {
                    this.autoRecovery = value;
                    if (this.autoRecovery)
                    {
                        // Turning recovery on starts the checks at once; if the service is already
                        // marked available, the ticks do nothing.
                        StartRemoteServiceAvilabiltyCheck();
                    }
                    else
                    {
                        StopRemoteServiceAvilabiltyCheck();
                    }
                }
            }
        }

        protected override void OnProxyFaulted(object sender, EventArgs e)
        {
            // This runs before the base marks the service unavailable, so the check sees the state
            // at the moment of the fault. A fault that occurs while the service is already
            // unavailable does not start the timer here.
            if (this.autoRecovery && ServiceAvailable)
            {
                StartRemoteServiceAvilabiltyCheck();
            }

            base.OnProxyFaulted(sender, e);
        }

        public SubscriptionServiceClientBase(
            string remoteAddress,
            Func<object> callbackHandlerFactory,
            Func<InstanceContext, Binding, EndpointAddress, ProxyT> proxyFactory)
        {
            this.remoteAddress = remoteAddress;
            // The handler must exist before CreateProxy, which wraps it in the instance context.
            this.callbackHandler = callbackHandlerFactory();
            this.proxyFactory = proxyFactory;
            CreateProxy();

            SubscribeToProxyEvents();
        }

        private void CreateProxy()
        {
            var context = new InstanceContext(callbackHandler);
            Binding binding = AddressHelper.GetBindingFromAddress(remoteAddress, SecurityMode.Transport);
            this.proxy = proxyFactory(context, binding, new EndpointAddress(remoteAddress));
        }

        protected override void RecoverProxy()
        {
            // Only an opened or faulted proxy is closed, and its events are unwired first so its
            // notifications do not reach the hooks. Close on a faulted proxy normally throws,
            // which falls back to Abort. A proxy in any other state is simply replaced.
            if (proxy != null && (proxy.State == CommunicationState.Opened || proxy.State == CommunicationState.Faulted))
            {
                UnsubscribeFromProxyEvents();
                try
                {
                    proxy.Close();
                }
                catch(SystemException)
                {
                    proxy.Abort();
                }
            }

            CreateProxy();
            SubscribeToProxyEvents();
        }

        protected override bool IsRemoteServiceAvilable()
        {
            // A failed probe reports false, so the availability timer rebuilds the faulted proxy.
            try
            {
                proxy.Ping();
                return true;
            }
            catch (SystemException)
            {
                return false;
            }
        }

        protected override void KeepRemoteServiceAlive()
        {
            proxy.KeepAlive();
        }

        protected T GetCallbackHandler<T>()
        {
            // This throws InvalidCastException if T is not the handler's type.
            return (T)callbackHandler;
        }

        protected override void OnRemoteServiceAvialble()
        {
            // This runs on the timer thread under the availability lock. If Subscribe fails, the
            // tick discards the exception and the service stays marked available.
            if (this.autoRecovery)
            {
                Subscribe();
            }

            base.OnRemoteServiceAvialble();
        }

        public void Subscribe()
        {
            try
            {
                proxy.Subscribe();
            }
            catch (SystemException)
            {
                proxy.Abort();
                throw;
            }
        }

        public void Unsubscribe()
        {
            try
            {
                proxy.Unsubscribe();
            }
            catch (SystemException)
            {
                proxy.Abort();
                throw;
            }
        }

        public override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (disposing && !Disposed)
                {
                    // Turning recovery off stops the checks, and unwiring the events keeps the
                    // base from sending the proxy's close notifications to the hooks.
                    this.AutoRecovery = false;

                    UnsubscribeFromProxyEvents();
                }

                base.Dispose(disposing);
            }
        }
    }
}
