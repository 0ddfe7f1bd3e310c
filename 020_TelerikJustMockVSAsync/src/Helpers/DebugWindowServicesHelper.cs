/*
 * Picks a contiguous block of ports, one per name in ServiceNames.Defaults, for the debug window
 * services and formats it as "name:port;name:port;…". The static constructor reads the allowed
 * range from HKCU Software\Telerik\JustMock, falling back to PortRangeDefault, and rejects a range
 * too narrow for one block. GetNextServicesString holds a named mutex while it gathers the ports
 * already listed in the registry's service strings and scans for a free block. It then hands the
 * block to MakeServicesString.
 */
namespace Telerik.JustMock.VS.Async.Helpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using Microsoft.Win32;

    internal static class DebugWindowServicesHelper
    {
        /// <summary>
        /// A named mutex, created unowned, that any process opening the same name shares; it
        /// serializes the port scan.
        /// </summary>
        private static readonly Mutex debugWindowServicesMutex;

        internal static readonly Lazy<int> PortRangeStart;
        internal static readonly Lazy<int> PortRangeEnd;

        static DebugWindowServicesHelper()
        {
            debugWindowServicesMutex = new Mutex(false, "Telerik.JustMock.DebugWindowServicesMutex");

            // Both Lazy values are thread-safe and read the registry once. The value is cast
            // straight to int, so a stored value that is not a DWORD throws.
            PortRangeStart = new Lazy<int>(() =>
            {
                int start = PortRangeDefault.Start;

                using (var hklm = Registry.CurrentUser.OpenSubKey("Software\\Telerik\\JustMock"))
                {
                    if (hklm != null)
                    {
                        start = (int)hklm.GetValue("DebugWindowPortRangeStart", start);
                    }
                }

                return start;
            }, true);

            PortRangeEnd = new Lazy<int>(() =>
            {
                int end = PortRangeDefault.End;

                using (var hklm = Registry.CurrentUser.OpenSubKey("Software\\Telerik\\JustMock"))
                {
                    if (hklm != null)
                    {
                        end = (int)hklm.GetValue("DebugWindowPortRangeEnd", end);
                    }
                }

                return end;
            }, true);

            // Reading .Value here forces both registry reads during type initialization. The range
            // is inclusive, so start 10000 and end 10003 (3 < 4) is rejected, while end 10004
            // passes. A throw here fails every later use of the class with
            // TypeInitializationException.
            if (PortRangeEnd.Value - PortRangeStart.Value < ServiceNames.Defaults.Count())
            {
                throw new InvalidOperationException("Wrong port range configuration occured");
            }
        }

        public static string GetNextServicesString()
        {
            bool mutexOwned = false;

            try
            {
                // The parameterless WaitOne blocks until this thread owns the mutex.
                mutexOwned = debugWindowServicesMutex.WaitOne();

                if (mutexOwned)
                {
                    // First, get a list of all the service ports currently in the registry and parse them from it
                    var usedPorts = AddIn.VSIntegration.RegistryHelper.AllDebugWindowServicesStrings.Select(serviceString => Telerik.JustMock.DebugWindow.Service.Model.AddressHelper.ServicesFromString(serviceString)).SelectMany(services => services.Values).ToList();

                    // Candidate blocks start at PortRangeStart and step by the block size: 10000,
                    // 10004, 10008, and so on.
                    int portStart = PortRangeStart.Value;
                    while (portStart <= PortRangeEnd.Value)
                    {
                        // Then, check if each port between the current free port and the last configured one is not being used
                        bool free = true;
                        // For example, if 10005 is already used, the block 10004–10007 fails at
                        // 10005 and the next candidate is 10008, not 10006.
                        for (int port = portStart; port < portStart + ServiceNames.Defaults.Count(); port++)
                        {
                            if (usedPorts.Contains(port))
                            {
                                // If this port is not free, try the next free port choice - after the current one of the 4 used
                                portStart += ServiceNames.Defaults.Count();

                                // Then, re-check if all the ports under the new free port suggestion are free
                                free = false;
                                break;
                            }
                        }

                        if (free)
                        {
                            // Well, looks like we've found a bulk of 4 free ports
                            break;
                        }
                    }

                    // The loop leaves portStart past the end only when every candidate start was
                    // taken. The finally block still releases the mutex after this throw.
                    if (portStart > PortRangeEnd.Value)
                    {
                        throw new IndexOutOfRangeException("Port range not available");
                    }

                    // Make the service string and return it
                    return MakeServicesString(ServiceNames.Defaults, portStart);
                }
            }
            finally
            {
                // ReleaseMutex throws when the calling thread does not own the mutex, so the flag
                // guards the release.
                if (mutexOwned)
                {
                    debugWindowServicesMutex.ReleaseMutex();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The position in services sets each port's offset. With Defaults and portStart 10004 it
        /// gives
        /// "TraceEventsPublishingService:10004;TraceEventsSubscriptionService:10005;MockRepositoryPublishingService:10006;MockRepositorySubscriptionService:10007",
        /// with ';' only between entries.
        /// </summary>
        private static string MakeServicesString(IEnumerable<string> services, int portStart)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < services.Count(); i++)
            {
                sb.Append(string.Format("{0}:{1}", services.ElementAt(i), portStart + i));

                if (i < services.Count() - 1)
                {
                    sb.Append(";");
                }
            }

            return sb.ToString();
        }

        internal static class ServiceNames
        {
            public const string TraceEventsPublishingService = "TraceEventsPublishingService";
            public const string TraceEventsSubscriptionService = "TraceEventsSubscriptionService";

            public const string MockRepositoryPublishingService = "MockRepositoryPublishingService";
            public const string MockRepositorySubscriptionService = "MockRepositorySubscriptionService";

            /// <summary>
            /// The order here fixes which port each service gets, and the count fixes the block
            /// size that both the range check and the scan use.
            /// </summary>
            public static readonly string[] Defaults = new[]
            {
                TraceEventsPublishingService,
                TraceEventsSubscriptionService,
                MockRepositoryPublishingService,
                MockRepositorySubscriptionService
            };
        }

        internal static class PortRangeDefault
        {
            public const int Start = 10000;
            public const int End = 10100;
        }
    }
}
