/*
 * Produces one Uri per IPv4 address that DNS resolves for the local host name. Each is a copy of
 * the input with that address as its host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Telerik.TestStudio.Shared.Communication.UriBuilders.Interfaces;

namespace Telerik.TestStudio.Shared.Communication.UriBuilders
{
  public class IpAddressUriBuilder : INetworkableUriBuilder
  {
    public IEnumerable<Uri> Transform(Uri modelPath)
    {
      return GetIpAddressOfMachine().Select(ip => new UriBuilder(modelPath) { Host = ip }.Uri);
    }

    private IEnumerable<string> GetIpAddressOfMachine()
    {
      // This is an iterator used through Select, so the DNS lookup runs only when the result is
      // enumerated. IPv6 entries are skipped.
      var host = Dns.GetHostEntry(Dns.GetHostName());
      foreach (var ip in host.AddressList)
      {
        if (ip.AddressFamily == AddressFamily.InterNetwork)
        {
          yield return ip.ToString();
        }
      }
    }
  }
}
