/*
 * Wraps a WCF ServiceHost for ConfigurationService so the Windows service can open it on start and
 * close it on stop. Open failures are written to the service event log and are not thrown.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;

namespace Telerik.TestStudio.Scheduling.WindowsService.ServiceHosts
{
    class ConfigurationHost : IDisposable
    {
        ServiceHost host;
        
        public ConfigurationHost()
        {
            host = new ServiceHost(typeof(Services.ConfigurationService));

        }

        public void Start()
        {
            try
            {
                host.Open();
            }
            catch (Exception ex)
            {
                // The error is swallowed, so OnStart goes on and still starts the scheduling host.
                TestStudioSchedulingService.ServiceLog.WriteEntry("Configuration Host Start Error: " + ex.Message, EventLogEntryType.Error);
            }
        }

        public void Stop()
        {
            
            host.Close();
        }

        public void Dispose()
        {
            host.Close();
        }
    }
}
