/*
 * Yields a single copy of the input Uri whose host is the local machine's fully qualified name,
 * built from the IP global properties. The rest of the Uri is kept.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Telerik.TestStudio.Shared.Communication.UriBuilders.Interfaces;

namespace Telerik.TestStudio.Shared.Communication.UriBuilders
{
  public class FullyQualifiedDomainNameUriBuilder : INetworkableUriBuilder
  {
    /// <summary>
    /// The domain is appended only when it is not blank. Host pc1 in domain lab gives pc1.lab, and
    /// a blank domain gives just pc1.
    /// </summary>
    public static string GetLocalHostFullyQualifiedDomainName()
    {
      var properties = IPGlobalProperties.GetIPGlobalProperties();
      if (!string.IsNullOrWhiteSpace(properties.DomainName))
      {
        return $"{properties.HostName}.{properties.DomainName}";
      }
      else
      {
        return properties.HostName;
      }
    }

    public IEnumerable<Uri> Transform(Uri modelPath)
    {
      var uriBuilder = new UriBuilder(modelPath)
        {
          Host = GetLocalHostFullyQualifiedDomainName()
        };

      yield return uriBuilder.Uri;
    }
  }
}
