/*
 * Tracks whether the remote service can be reached and lets callers wait for it. A timer that
 * fires once a second probes the service through the subclass while it is marked unavailable, and
 * asks the subclass to recover the proxy after each failed probe. The first success marks the
 * service available, stops the timer, releases waiters on the manual-reset event and calls a hook.
 * A proxy fault marks it unavailable again and resets the event. The flag, the event and the timer
 * are guarded by one lock.
 */
using System;
using System.Threading;
using System.Timers;
using System.ServiceModel;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public abstract class ConnectionSetupServiceClientBase<ProxyT>
        : ServiceClientBase<ProxyT>
        where ProxyT : ICommunicationObject
    {
        protected abstract bool IsRemoteServiceAvilable();

        protected abstract void RecoverProxy();

        public bool ServiceAvailable
        {
            get
            {
                lock (serviceAviliableSync)
                {
                    return this.serviceAvialble;
                }
            }

            // Only false is assigned through this setter; becoming available is recorded by the
            // timer tick, which also signals the event.
            private set
            {
                lock (serviceAviliableSync)
                {
                    this.serviceAvialble = value;
                    if (!this.serviceAvialble)
                    {
                        this.serviceAviliableEvent.Reset();
                    }
                }
            }
        }

        private readonly System.Timers.Timer serviceAviliableTimer = new System.Timers.Timer();
        private readonly object serviceAviliableSync = new object();
        private readonly ManualResetEvent serviceAviliableEvent = new ManualResetEvent(false);
        private bool serviceAvialble;

        public ConnectionSetupServiceClientBase()
        {
            this.serviceAviliableTimer.AutoReset = true;
            this.serviceAviliableTimer.Elapsed += ServiceAviliableTimer_Elapsed;
            this.serviceAviliableTimer.Interval = 1000;
        }

        private void ServiceAviliableTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (serviceAviliableSync)
            {
                // Any exception from probing, recovery or the hook is discarded. If the hook
                // threw, availability is already recorded and the timer stays off; otherwise the
                // timer keeps firing.
                try
                {
                    if (!this.serviceAvialble)
                    {
                        if (!IsRemoteServiceAvilable())
                        {
                            RecoverProxy();
                        }
                        else
                        {
                            this.serviceAvialble = true;
                            this.serviceAviliableTimer.Enabled = false;
                            this.serviceAviliableEvent.Set();
                            // The hook runs on the timer thread while the lock is held.
                            OnRemoteServiceAvialble();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        protected virtual void OnRemoteServiceAvialble()
        {
        }

        protected void StartRemoteServiceAvilabiltyCheck()
        {
            lock (serviceAviliableSync)
            {
                this.serviceAviliableTimer.Enabled = true;
            }
        }

        protected void StopRemoteServiceAvilabiltyCheck()
        {
            lock (serviceAviliableSync)
            {
                this.serviceAviliableTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Starts probing and blocks until the service is seen available or the timeout passes; -1
        /// waits forever. It returns true at once if availability was already signalled, and it
        /// also returns true after disposal, which sets the event.
        /// </summary>
        public bool WaitForServiceAvailability(int millisecondsTimeout = -1)
        {
            StartRemoteServiceAvilabiltyCheck();
            return this.serviceAviliableEvent.WaitOne(millisecondsTimeout);
        }

        protected override void OnProxyFaulted(object sender, EventArgs e)
        {
            this.ServiceAvailable = false;

            base.OnProxyFaulted(sender, e);
        }

        public override void Dispose(bool disposing)
        {
            lock (this)
            {
                if (disposing && !Disposed)
                {
                    StopRemoteServiceAvilabiltyCheck();
                    this.serviceAviliableTimer.Close();
                    this.serviceAviliableEvent.Set();
                }

                base.Dispose(disposing);
            }
        }
    }
}
