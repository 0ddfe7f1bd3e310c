/*
 * Maps a single model Uri to a sequence of Uri values.
 */
namespace Telerik.TestStudio.Shared.Communication.UriBuilders.Interfaces
{
    using System;
    using System.Collections.Generic;

    public interface INetworkableUriBuilder
    {
        IEnumerable<Uri> Transform(Uri modelPath);
    }
}
