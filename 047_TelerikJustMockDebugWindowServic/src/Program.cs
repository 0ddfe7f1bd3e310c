/*
 * Hosts the debug window's WCF services in a console process. Main reads the service list given
 * after --services and maps each name to its service type and an address. It opens one ServiceHost
 * per entry, then blocks until Ctrl+C sets breakEvent, and then closes the hosts in order. Any
 * exception during setup, waiting or closing is traced and turned into a nonzero exit code.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Threading;

using Telerik.JustMock.DebugWindow.Service.Host;
using Telerik.JustMock.DebugWindow.Service.Model;

namespace Telerik.JustMock.DebugWindow.Service.Host
{
    static class Program
    {
        /// <summary>
        /// Manual reset, so once Ctrl+C sets it the wait in Main returns and the event stays
        /// signalled.
        /// </summary>
        private static EventWaitHandle breakEvent = new EventWaitHandle(initialState: false, mode: EventResetMode.ManualReset);

        static int Main(string[] args)
        {
            Console.CancelKeyPress += Console_CancelKeyPress;
            try
            {
                List<Tuple<Type, string>> serviceInfoList = null;
                // Only the first --services match counts, because the loop breaks after handling
                // it. Matching ignores case, so --SERVICES also works.
                for (int argIndex = 0; argIndex < args.Length; argIndex++)
                {
                    if (string.Compare(args[argIndex], Options.GetOption(Options.Names.Services), StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        argIndex++;
                        // A trailing --services with no value leaves serviceInfoList null, which
                        // the check below turns into an ArgumentException.
                        if (argIndex >= args.Length)
                        {
                            break;
                        }

                        var services = AddressHelper.ServicesFromString(args[argIndex]);
                        // Each parsed entry becomes a (type, address) pair. An unknown service
                        // name makes GetEndpointType throw KeyNotFoundException, which reaches the
                        // catch below.
                        serviceInfoList = services
                            .Select(service => new Tuple<Type, string>(
                                Service.GetEndpointType(service.Key),
                                AddressHelper.MakeServiceAddress(service.Key, services)
                                ))
                            .ToList();

                        break;
                    }
                }

                if (serviceInfoList == null)
                {
                    throw new ArgumentException("Invalid command line arguments");
                }

                List<ServiceHost> serviceHostList = serviceInfoList.Select(endpoint =>
                    {
                        // Each host gets a single base address. Hosts are opened one at a time,
                        // and a failing Open stops the list and jumps to the catch.
                        var serviceHost = new ServiceHost(endpoint.Item1, new[] { new Uri(endpoint.Item2) });
                        serviceHost.Open();
                        Trace.WriteLine(string.Format("Service {0} is ready, address: {1}", endpoint.Item1, endpoint.Item2));

                        return serviceHost;
                    })
                    .ToList();

                breakEvent.WaitOne();

                serviceHostList.ForEach(serviceHost =>
                    {
                        serviceHost.Close();
                        // Single throws unless the host has exactly one endpoint, and that
                        // exception is also caught below.
                        Trace.WriteLine(string.Format("Service {0} closed", serviceHost.Description.Endpoints.Single()));
                    });
            }
            catch (Exception exception)
            {
                Trace.WriteLine(string.Format("Unexpected exception of type {0} caught, message: {1}", exception.GetType(), exception.Message));
                Trace.WriteLine(exception.StackTrace);

                // An exception with HResult 0 would give exit code 0, which reads as success, so a
                // fixed nonzero code replaces it.
                return exception.HResult == 0 ? unchecked((int)0x80004005) : exception.HResult;
            }

            return 0;
        }

        /// <summary>
        /// Setting Cancel stops the runtime from ending the process on Ctrl+C, so the shutdown path
        /// in Main still runs.
        /// </summary>
        private static void Console_CancelKeyPress(object sender, ConsoleCancelEventArgs e)
        {
            // Main closes the hosts and returns once the event is set.
            e.Cancel = true;
            breakEvent.Set();
        }

        static class Options
        {
            public static class Formats
            {
                public const string DoubleDash = "--{0}";
            }

            public static class Names
            {
                public const string Services = "services";
            }

            /// <summary>
            /// With the default format, GetOption(Names.Services) yields "--services".
            /// </summary>
            public static string GetOption(string name, string format = Formats.DoubleDash)
            {
                return string.Format(format, name);
            }
        }

        static class Service
        {
            /// <summary>
            /// Maps the names accepted on the command line to the service classes hosted for them.
            /// The keys are case-sensitive, unlike the option name.
            /// </summary>
            private static Dictionary<string, Type> wellKnownServices = new Dictionary<string, Type>()
                {
                    { Names.TraceEventsPublishingServiceName, typeof(TraceEventsPublishingService) },
                    { Names.TraceEventsSubscriptionService, typeof(TraceEventsSubscriptionService) },
                    { Names.MockRepositoryPublishingServiceName, typeof(MockRepositoryPublishingService) },
                    { Names.MockRepositorySubscriptionService, typeof(MockRepositorySubscriptionService) },
                };

            public static class Names
            {
                public const string TraceEventsPublishingServiceName = "TraceEventsPublishingService";
                public const string TraceEventsSubscriptionService = "TraceEventsSubscriptionService";

                public const string MockRepositoryPublishingServiceName = "MockRepositoryPublishingService";
                public const string MockRepositorySubscriptionService = "MockRepositorySubscriptionService";
            }

            public static Type GetEndpointType(string serviceName)
            {
                return wellKnownServices[serviceName];
            }
        }
    }
}
