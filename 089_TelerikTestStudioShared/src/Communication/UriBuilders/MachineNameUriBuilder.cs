/*
 * Yields one Uri whose host is Environment.MachineName, keeping the input's scheme, port and path.
 */
using System;
using System.Collections.Generic;
using Telerik.TestStudio.Shared.Communication.UriBuilders.Interfaces;

namespace Telerik.TestStudio.Shared.Communication.UriBuilders
{
  public class MachineNameUriBuilder : INetworkableUriBuilder
  {
    public IEnumerable<Uri> Transform(Uri modelPath)
    {
      var uriBuilder = new UriBuilder(modelPath) { Host = Environment.MachineName };

      yield return uriBuilder.Uri;
    }
  }
}
