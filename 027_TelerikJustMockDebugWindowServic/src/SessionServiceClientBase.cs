/*
 * Adds a keep-alive to the connection-tracking client. A repeating 60-second timer starts when the
 * proxy opens and stops when it faults, and it calls the subclass keep-alive only while the
 * service is marked available.
 */
using System;
using System.Timers;
using System.ServiceModel;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public abstract class SessionServiceClientBase<ProxyT>
        : ConnectionSetupServiceClientBase<ProxyT>
        where ProxyT : ICommunicationObject
    {
        protected abstract void KeepRemoteServiceAlive();

        private readonly Timer keepAliveTimer = new Timer();

        public SessionServiceClientBase()
        {
            this.keepAliveTimer.AutoReset = true;
            this.keepAliveTimer.Elapsed += KeepAliveTimer_Elapsed;
            this.keepAliveTimer.Interval = 60000;
        }

        private void KeepAliveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Ticks are skipped while the service is unavailable, and any exception from the
                // keep-alive is discarded so the timer keeps running.
                if (ServiceAvailable)
                {
                    KeepRemoteServiceAlive();
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnProxyOpened(object sender, EventArgs e)
        {
            this.keepAliveTimer.Enabled = true;

            base.OnProxyOpened(sender, e);
        }

        protected override void OnProxyFaulted(object sender, EventArgs e)
        {
            // The timer stops before the base marks the service unavailable.
            this.keepAliveTimer.Enabled = false;

            base.OnProxyFaulted(sender, e);
        }

        public override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (disposing && !Disposed)
                {
                    // The timer is shut down before the base layers stop the availability checks
                    // and close the proxy.
                    this.keepAliveTimer.Enabled = false;
                    this.keepAliveTimer.Close();
                }

                base.Dispose(disposing);
            }
        }
    }
}
