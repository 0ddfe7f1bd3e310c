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
