/*
 * Runs the hosts manager as a single-instance process that publishes HostsManager over a named
 * pipe and exits once every registered listener has gone. It takes a machine-wide mutex, builds
 * and opens the service, and then holds a second mutex while blocking until AllClientsClosed
 * signals the exit event.
 */
using System;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using ArtOfTest.Common;
using ArtOfTest.Core.Common;
using BaseDependencyLoader = ArtOfTest.Core.Common.BaseDependencyLoader;
using Telerik.TestingFramework.Hosts.Common;


namespace Telerik.TestingFramework.Hosts.Manager
{
    class Program
    {
        private const string APP_MUTEXT_NAME = @"Global\Telerik.TestingFramework.Hosts.Manager.App.Mutex";

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (e.ExceptionObject is Exception)
            {
                TraceInfo.Error.ReportException(e.ExceptionObject as Exception, "Unhandled exception!");
            }
        }

        static void Main(string[] args)
        {
            using (Mutex mutex = new Mutex(true, APP_MUTEXT_NAME))
            {
                // Creating the mutex with initial ownership does not grant ownership when another
                // process already holds it. A zero-timeout wait that fails therefore means another
                // instance is running, and this one quits at once.
                bool canEnterMutex = mutex.WaitOne(0);
                if (!canEnterMutex)
                {
                    return;
                }

                // Only exceptions that are Exception objects are logged, and the handler does not
                // stop the process from terminating.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);            

                BaseDependencyLoader.RegisterResolver();

                AutoResetEvent exitEvent = new AutoResetEvent(false);

                var host = new HostsManager();
                // The event fires only when a listener is removed and none remain. The process
                // therefore keeps running until at least one listener has registered and then all
                // have left.
                host.AllClientsClosed += delegate { exitEvent.Set(); };         

                var myService = new ServiceHost(host);
                // Message sizes, reader quotas and timeouts are raised to their maximums so large
                // byte arrays passed to the file host are not rejected and long-idle channels are
                // not timed out.
                var myBinding = new NetNamedPipeBinding
                {
                    MaxReceivedMessageSize = Int32.MaxValue,
                    ReceiveTimeout = TimeSpan.MaxValue,
                    SendTimeout = TimeSpan.MaxValue,
                    ReaderQuotas = new XmlDictionaryReaderQuotas {
                        MaxArrayLength = Int32.MaxValue,
                        MaxStringContentLength = Int32.MaxValue,
                        MaxNameTableCharCount = Int32.MaxValue
                    }
                };
                
                
                // All three contracts share one pipe address, and WCF tells their endpoints apart
                // by contract.
                myService.AddServiceEndpoint(typeof(IWebSocketHost), myBinding, HostsConstants.HostManagerAddress);
                myService.AddServiceEndpoint(typeof(IWebFilesHost), myBinding, HostsConstants.HostManagerAddress);
                myService.AddServiceEndpoint(typeof(IBrowserLauncher), myBinding, HostsConstants.HostManagerAddress);

                myService.Open();
                // This mutex is created only after the service is open and is released when the
                // wait ends, so its presence marks the endpoints as reachable.
                using (new Mutex(true, HostsConstants.HostIsUpMutexName))
                {
                    exitEvent.WaitOne();
                    myService.Close();
                }
            }
        }
    }
}
