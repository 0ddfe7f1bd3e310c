// RadDiagramRuler is declared in no file of the first commit: written from its interface (IRadDiagramRuler, 017) and the 095 translators
// that cast to it, after the toolbox wrapper beside it.
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Provides access to a/an RadDiagramRuler control in your WPF applications. Automation 
    /// support is provided at all levels including: navigation, events, actions, verifications, and 
    /// design-time designers. <seealso cref="IRadDiagramRuler"/>
    /// </summary>
    public class RadDiagramRuler : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadDiagramRuler
    {
        private static AutomationProperty placementProperty = new AutomationProperty(@"Placement", typeof(ArtOfTest.WebAii.Silverlight.UI.Dock));

        private static AutomationProperty measurementUnitProperty = new AutomationProperty(@"MeasurementUnit", typeof(string));

        /// <summary>
        /// Gets the docking position of the ruler.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Dock Placement
        {
            get
            {
                return (ArtOfTest.WebAii.Silverlight.UI.Dock)this.GetProperty(placementProperty);
            }
        }

        /// <summary>
        /// Gets the measure unit of the ruler.
        /// </summary>
        public string MeasurementUnit
        {
            get
            {
                return (string)this.GetProperty(measurementUnitProperty);
            }
        }
    }
}
