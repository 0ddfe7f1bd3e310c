// RadDiagramNavigationPane is declared in no file of the first commit: written from its interface (IRadDiagramNavigationPane, 017) and the 095 translators
// that cast to it, after the toolbox wrapper beside it.
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A Xaml flavor of the Telerik RadDiagramNavigationPane control. <seealso cref="IRadDiagramNavigationPane"/>
    /// </summary>
    public class RadDiagramNavigationPane : ArtOfTest.WebAii.Silverlight.UI.Control, IRadDiagramNavigationPane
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
