/*
 * Wraps the WCF ServiceHost for SchedulingService, raises its throttling limits when none are
 * configured, and lets the Windows service open and close it. Any error in construction is logged
 * and leaves host null. After that, Start, Stop and Dispose all do nothing, so a broken host never
 * stops the service from starting.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Telerik.TestStudio.Scheduling.WindowsService.ServiceHosts
{
    public class SchedulingHost : IDisposable
    {
        ServiceHost host;
        public SchedulingHost()
        {
            try
            {
                host = new ServiceHost(typeof(Services.SchedulingService));

                // See: http://msdn.microsoft.com/en-us/library/ms576310.aspx
                ServiceThrottlingBehavior scb = host.Description.Behaviors.Find<ServiceThrottlingBehavior>();
                // Defaults are added only when configuration defined no throttling behavior; a
                // configured one is kept as it is.
                if (scb == null)
                {
                    scb = new ServiceThrottlingBehavior();
                    // Up to 100 concurrent calls and 100 instances.
                    scb.MaxConcurrentCalls = 100;
                    scb.MaxConcurrentInstances = 100;
                    host.Description.Behaviors.Add(scb);
                }
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Service Host Constructor Error: " + ex.Message, EventLogEntryType.Error);
                // null marks the failed state that Start, Stop and Dispose check before touching
                // the host.
                host = null;
            }
        }

        public void Start()
        {
            try
            {
                if (host != null)
                {
                    host.Open();
                }
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Service Host Start Error: " + ex.Message, EventLogEntryType.Error);
            }
        }

        public void Stop()
        {
            if (host != null)
            {
                host.Close();
            }
        }

        public void Dispose()
        {
            if (host != null)
            {
                host.Close();
            }
        }
    }
}
