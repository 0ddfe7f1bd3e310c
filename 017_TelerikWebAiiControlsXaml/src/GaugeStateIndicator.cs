using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the GaugeStateIndicator control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class GaugeStateIndicator : ArtOfTest.WebAii.Silverlight.UI.ItemsControl
    {
        private double stateWidth;
        private double stateHeight;

        public GaugeStateIndicator() : base()
        { }

        /// <summary>
        /// Gets the state width.
        /// </summary>
        public double StateWidth
        {
            get { return this.stateWidth; }
        }

        /// <summary>
        /// Gets the state height.
        /// </summary>
        public double StateHeight
        {
            get { return this.stateHeight; }
        }

        /// <summary>
        /// This method is called internally by the framework after it instantiates a 
        /// RadGauge reference. This is where any properties, collections, or sub-objects
        /// are inspected and retrieved.
        /// <remarks>
        /// This method should never be called directly by the user. Only from overriden versions.
        /// </remarks>
        /// </summary>
        /// <param name="reference">
        /// <see cref="AutomationReference"/> instance returned by the Find.ElementByXYZ methods.
        /// </param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);

            // Snapshot of the rendered size; the values are 0 if the indicator was never laid out.
            stateWidth = this.ActualWidth;
            stateHeight = this.ActualHeight;
        }
    }
}
