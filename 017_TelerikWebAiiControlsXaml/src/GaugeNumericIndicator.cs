using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the GaugeNumericIndicator control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class GaugeNumericIndicator : ArtOfTest.WebAii.Silverlight.UI.ItemsControl
    {
        private double indicatorWidth;
        private double indicatorHeight;

        public GaugeNumericIndicator() : base()
        { }

        /// <summary>
        /// Gets the indicator width.
        /// </summary>
        public double IndicatorWidth
        {
            get { return this.indicatorWidth; }
        }

        /// <summary>
        /// Gets the indicator height.
        /// </summary>
        public double IndicatorHeight
        {
            get { return this.indicatorHeight; }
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

            // Snapshot of the rendered size taken at AssignReference time; later resizes are not
            // reflected.
            indicatorWidth = this.ActualWidth;
            indicatorHeight = this.ActualHeight;
        }
    }
}
