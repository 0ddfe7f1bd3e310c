using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Hosts the Silverlight visual tree XML for one Silverlight application. This class is
    /// actually a proxy to the real wrapped XML in Silverlight.
    /// </summary>
    [Obsolete("Please use ArtOfTest.WebAii.Xaml.VisualTreeHost instead")]
    public class VisualTreeHost : ArtOfTest.WebAii.Xaml.VisualTreeHost
    {
        /// <summary>
        /// Parameterless constructor; all state comes from the Xaml base class.
        /// </summary>
        internal VisualTreeHost()
        {
        }
        
        /// <summary>
        /// Passes the owning application and visual tree straight to the Xaml base host.
        /// </summary>
        internal VisualTreeHost(IApplication ownerApp, VisualTree tree)
            :
            base(ownerApp, tree)
        {
        }
    }
}
