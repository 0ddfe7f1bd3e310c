/*
 * Holds two COM interface identifiers as static readonly Guid values.
 */
using System;

namespace ArtOfTest.InternetExplorer
{
    internal abstract class ExplorerGUIDs
    {
        public static readonly Guid IID_IWebBrowserApp = new Guid("{0002DF05-0000-0000-C000-000000000046}");
        public static readonly Guid IID_IUnknown = new Guid("{00000000-0000-0000-C000-000000000046}");
    }
}
