/*
 * Yields one Uri equal to the input with its host replaced by the local host name from
 * Dns.GetHostName. Scheme, port and path are kept.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Telerik.TestStudio.Shared.Communication.UriBuilders.Interfaces;

namespace Telerik.TestStudio.Shared.Communication.UriBuilders
{
  public class DnsUriBuilder : INetworkableUriBuilder
  {
    public IEnumerable<Uri> Transform(Uri modelPath)
    {
      var uriBuilder = new UriBuilder(modelPath)
        {
          Host = Dns.GetHostName()
        };

      yield return uriBuilder.Uri;
    }
  }
}
