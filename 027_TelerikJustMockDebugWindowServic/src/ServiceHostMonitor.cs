/*
 * Runs an external service host process and watches it. StartService launches the process with
 * redirected input and no window, then starts a poll that runs once a second. When the poll finds
 * the process has exited, it raises ServiceStopped and, if restart is on and retries remain,
 * starts the process again. StopService asks the process to end through its input and kills it
 * after a grace period. The process, the retry count and the timer are changed only under one
 * lock, and events are raised while that lock is held.
 */
using System;
using System.Diagnostics;
using System.Timers;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public class ServiceHostMonitor : IDisposable
    {
        private const int MaxRetryCountDefault = 5;

        private readonly object servicedHostSync = new object();
        private Process serviceHost;
        private readonly Timer monitorTimer = new Timer();
        private bool enableRestart;
        private int restartRetryCount = MaxRetryCountDefault;

        public ServiceHostMonitor(string serviceHostPath, string serviceHostArguments)
        {
            this.ServiceHostPath = serviceHostPath;
            this.ServiceHostArguments = serviceHostArguments;

            this.monitorTimer.AutoReset = true;
            this.monitorTimer.Elapsed += MonitorTimer_Elapsed;
            this.monitorTimer.Interval = 1000;
        }

        public string ServiceHostPath { get; private set; }

        public string ServiceHostArguments { get; private set; }

        public bool EnableRestart 
        {
            get
            {
                lock (servicedHostSync)
                {
                    // This reports true only while restart is on and retries remain, so it turns
                    // false once the poll has used them up, even though the stored flag stays set.
                    return this.enableRestart && this.restartRetryCount > 0;
                }
            }
            
            set
            {
                lock (servicedHostSync)
                {
                    this.enableRestart = value;
                    if (this.enableRestart)
                    {
                        this.restartRetryCount = MaxRetryCountDefault;
                    }
                }
            }
        }

        public Process ServiceHost {
            get
            {
                lock (servicedHostSync)
                {
                    return this.serviceHost;
                }
            }
        }

        public event EventHandler<ServiceHostStartedEventArgs> ServiceStarted; 

        public event EventHandler<ServiceHostStoppedEventArgs> ServiceStopped;

        public void Dispose()
        {
            // Restart is switched off first so that the stop does not refill the retries.
            this.EnableRestart = false;
            this.StopService();

            monitorTimer.Close();
        }

        public void StartService(int waitStartupMiliseconds = 2000)
        {
            lock (servicedHostSync)
            {
                this.monitorTimer.Enabled = false;

                var startInfo = new ProcessStartInfo();
                startInfo.Arguments = this.ServiceHostArguments;
                startInfo.UseShellExecute = false;
                startInfo.FileName = this.ServiceHostPath;
                // Input is redirected so that StopService can write the interrupt character to it.
                startInfo.RedirectStandardInput = true;
                startInfo.CreateNoWindow = true;

                this.serviceHost = Process.Start(startInfo);

                // This blocks for up to waitStartupMiliseconds. ServiceStarted is raised only if
                // the process is still running then; a process that exits early is left for the
                // poll to report as stopped.
                this.serviceHost.WaitForExit(waitStartupMiliseconds);
                if (!this.serviceHost.HasExited)
                {
                    if (this.ServiceStarted != null)
                    {
                        this.ServiceStarted(this, new ServiceHostStartedEventArgs(this.serviceHost));
                    }
                }

                this.monitorTimer.Enabled = true;
            }
        }

        public void StopService()
        {
            lock (servicedHostSync)
            {
                this.monitorTimer.Enabled = false;

                if (this.serviceHost != null)
                {
                    try
                    {
                        this.serviceHost.StandardInput.Write('\u0003'); //  Ctrl^C
                        // The process gets 3000 ms to exit after the interrupt character before it
                        // is killed; the final wait has no timeout.
                        if (!this.serviceHost.WaitForExit(3000))
                        {
                            this.serviceHost.Kill();
                        }
                        this.serviceHost.WaitForExit();

                        if (this.ServiceStopped != null)
                        {
                            this.ServiceStopped(this, new ServiceHostStoppedEventArgs(this.serviceHost));
                        }
                    }
                    finally
                    {
                        // The process is disposed even if the interrupt, a wait or an event
                        // handler throws.
                        this.serviceHost.Dispose();
                    }
                    this.serviceHost = null;
                }

                if (this.enableRestart)
                {
                    this.restartRetryCount = MaxRetryCountDefault;
                }
            }
        }

        /// <summary>
        /// Example with restart on and retries at 5: the first four exits leave 4, 3, 2 and 1, and
        /// each one calls StartService, which turns the poll back on. The fifth exit leaves 0, so
        /// the poll stays off and EnableRestart reads false. With restart off, the exited host is
        /// kept and the poll stays off.
        /// </summary>
        private void MonitorTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            lock (servicedHostSync)
            {
                if (this.serviceHost != null && this.serviceHost.HasExited)
                {
                    this.monitorTimer.Enabled = false;

                    if (this.enableRestart && this.restartRetryCount > 0)
                    {
                        this.restartRetryCount--;
                    }

                    if (this.ServiceStopped != null)
                    {
                        this.ServiceStopped(this, new ServiceHostStoppedEventArgs(this.serviceHost));
                    }

                    if (this.enableRestart)
                    {
                        if (this.restartRetryCount > 0)
                        {
                            // This runs on the timer thread inside the same lock, which the
                            // monitor re-enters, and uses the default 2000 ms startup wait.
                            this.StartService();
                        }
                        else
                        {
                            this.monitorTimer.Enabled = false;
                        }
                    }
                }
            }
        }
    }
}
