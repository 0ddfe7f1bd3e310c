namespace Telerik.JustMock.DebugWindow.Service.Model
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// Turns the services string that the IDE keeps ("Name:port;Name:port", one port per service)
    /// into service addresses and the binding that serves them.
    /// </summary>
    public static class AddressHelper
    {
        private const string AddressFormat = "net.tcp://127.0.0.1:{0}/{1}";

        /// <summary>
        /// Parses "TraceEventsPublishingService:10000;TraceEventsSubscriptionService:10001" into
        /// name and port. Empty entries are skipped; an entry without a port, a port that is not a
        /// number or a repeated name throws.
        /// </summary>
        public static Dictionary<string, int> ServicesFromString(string servicesString)
        {
            var services = new Dictionary<string, int>();
            foreach (var entry in servicesString.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = entry.Split(':');
                if (parts.Length != 2)
                {
                    throw new FormatException(string.Format("Invalid service entry: {0}", entry));
                }

                services.Add(parts[0].Trim(), int.Parse(parts[1].Trim(), NumberStyles.None, CultureInfo.InvariantCulture));
            }

            return services;
        }

        /// <summary>
        /// A name missing from services throws KeyNotFoundException.
        /// </summary>
        public static string MakeServiceAddress(string serviceName, IDictionary<string, int> services)
        {
            return string.Format(CultureInfo.InvariantCulture, AddressFormat, services[serviceName], serviceName);
        }

        /// <summary>
        /// Picks the binding by the address scheme.
        /// </summary>
        public static Binding GetBindingFromAddress(string address, SecurityMode securityMode)
        {
            var uri = new Uri(address);
            if (uri.Scheme == Uri.UriSchemeNetTcp)
            {
                return new NetTcpBinding(securityMode);
            }

            throw new NotSupportedException(string.Format("Unsupported address scheme: {0}", uri.Scheme));
        }
    }
}
