// RadDiagramNavigationPane is declared in no file of the first commit: written from its interface (IRadDiagramNavigationPane, 017) and the 095 translators
// that cast to it, after the toolbox wrapper beside it.
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Provides access to a/an RadDiagramNavigationPane control in your WPF applications. Automation 
    /// support is provided at all levels including: navigation, events, actions, verifications, and 
    /// design-time designers. <seealso cref="IRadDiagramNavigationPane"/>
    /// </summary>
    public class RadDiagramNavigationPane : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadDiagramNavigationPane
    {
        private static AutomationProperty isExpandedProperty = new AutomationProperty(@"IsExpanded", typeof(bool));

        /// <summary>
        /// Gets whether the navigation pane is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return (bool)this.GetProperty(isExpandedProperty);
            }
        }
    }
}
