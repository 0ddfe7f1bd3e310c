/*
 * Produces one Uri per IPv4 unicast address on the machine's network interfaces, skipping loopback
 * and tunnel adapters. Each result copies the input with that address as its host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Telerik.TestStudio.Shared.Communication.UriBuilders.Interfaces;

namespace Telerik.TestStudio.Shared.Communication.UriBuilders
{
  public class UnicastUriBuilder : INetworkableUriBuilder
  {
    public IEnumerable<Uri> Transform(Uri modelPath)
    {
      return GetUnicastNicAddresses().Select(ip => new UriBuilder(modelPath) { Host = ip }.Uri);
    }

    private IEnumerable<string> GetUnicastNicAddresses()
    {
      // Interfaces are included whatever their operational status, and every IPv4 unicast address
      // of each one is kept. The query is lazy, so interfaces are read when the result is
      // enumerated.
      return NetworkInterface.GetAllNetworkInterfaces()
                  .Where(ni => ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && ni.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                  .SelectMany(nic => nic.GetIPProperties().UnicastAddresses)
                  .Where(addressInfo => addressInfo.Address.AddressFamily == AddressFamily.InterNetwork)
                  .Select(internetAddressInfo => internetAddressInfo.Address.ToString());
    }
  }
}
