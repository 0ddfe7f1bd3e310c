/*
 * Passes the given Uri through unchanged as its only candidate address.
 */
using System;
using System.Collections.Generic;
using Telerik.TestStudio.Shared.Communication.UriBuilders.Interfaces;

namespace Telerik.TestStudio.Shared.Communication.UriBuilders
{
  public class DefaultUriBuilder : INetworkableUriBuilder
  {
    public IEnumerable<Uri> Transform(Uri modelPath)
    {
      yield return modelPath;
    }
  }
}
