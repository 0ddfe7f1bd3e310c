using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml;

using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Provides access to a/an RadDiagramToolboxItem control in your WPF applications. Automation 
    /// support is provided at all levels including: navigation, events, actions, verifications, and 
    /// design-time designers. <seealso cref="IRadDiagramToolboxItem"/>
    /// </summary>
    public class RadDiagramToolboxItem : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadDiagramToolboxItem
    {
    }
}
