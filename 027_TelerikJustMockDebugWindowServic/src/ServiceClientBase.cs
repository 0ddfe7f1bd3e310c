/*
 * Root of the client hierarchy. It holds the WCF proxy that subclasses assign, routes the proxy's
 * state events to overridable hooks once SubscribeToProxyEvents is called, and closes the proxy on
 * disposal. Subclass Dispose overrides do their own cleanup first and then call this one, which
 * sets Disposed, so the cleanup in each layer runs only on the first disposal.
 */
using System;
using System.ServiceModel;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public abstract class ServiceClientBase<ProxyT> : IDisposable where ProxyT : ICommunicationObject
    {
        protected ProxyT proxy;

        public bool Disposed { get; private set; }

        protected void SubscribeToProxyEvents()
        {
            // Both wiring methods do nothing while no proxy has been assigned.
            if (this.proxy != null)
            {
                this.proxy.Opening += OnProxyOpening;
                this.proxy.Opened += OnProxyOpened;
                this.proxy.Closing += OnProxyClosing;
                this.proxy.Closed += OnProxyClosed;
                this.proxy.Faulted += OnProxyFaulted;
            }
        }

        protected void UnsubscribeFromProxyEvents()
        {
            if (this.proxy != null)
            {
                this.proxy.Opening -= OnProxyOpening;
                this.proxy.Opened -= OnProxyOpened;
                this.proxy.Closing -= OnProxyClosing;
                this.proxy.Closed -= OnProxyClosed;
                this.proxy.Faulted -= OnProxyFaulted;
            }
        }

        protected virtual void OnProxyOpening(object sender, EventArgs e)
        {
        }

        protected virtual void OnProxyOpened(object sender, EventArgs e)
        {
        }

        protected virtual void OnProxyClosing(object sender, EventArgs e)
        {
        }

        protected virtual void OnProxyClosed(object sender, EventArgs e)
        {
        }

        protected virtual void OnProxyFaulted(object sender, EventArgs e)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        public virtual void Dispose(bool disposing)
        {
            // Subclass overrides lock the instance too, and the monitor is re-entrant, so all
            // layers of cleanup run as one step.
            lock (this)
            {
                if (disposing && !Disposed)
                {
                    this.Disposed = true;

                    GC.SuppressFinalize(this);
                    try
                    {
                        // Close shuts the channel down gracefully; if it fails, as it does on a
                        // faulted proxy, Abort tears it down instead.
                        proxy.Close();
                    }
                    catch (SystemException)
                    {
                        proxy.Abort();
                    }
                }
            }
        }

        /// <summary>
        /// Finalization passes false, which the body ignores, so only an explicit Dispose closes
        /// the proxy.
        /// </summary>
        ~ServiceClientBase()
        {
            this.Dispose(false);
        }
    }
}
