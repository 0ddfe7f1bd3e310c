using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the GaugeMarker control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class GaugeMarker : ArtOfTest.WebAii.Silverlight.UI.ItemsControl
    {
        private ArtOfTest.WebAii.Silverlight.UI.Color color;
        private double markerHeight;
        private double markerWidth;

        public GaugeMarker() : base()
        { }

        /// <summary>
        /// Gets the locagt color.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color Color
        {
            get { return this.color; }
        }

        /// <summary>
        /// Gets the selected locator color.
        /// </summary>
        public string SelectedColorValue
        {
            get { return Helper.GetColorRGBPatternValue(Color); }
        }

        /// <summary>
        /// Gets the marker width.
        /// </summary>
        public double MarkerWidth
        {
            get { return this.markerWidth; }
        }

        /// <summary>
        /// Gets the marker height.
        /// </summary>
        public double MarkerHeight
        {
            get { return this.markerHeight; }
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

            // Colour comes from the marker's own Background brush, which must be solid to give a
            // value.
            var element = this.Background as SolidColorBrush;
            this.color = element == null ? null : element.Color;
            // Rendered size, which stays 0 until the marker has been laid out.
            this.markerHeight = this.ActualHeight;
            this.markerWidth = this.ActualWidth;
        }
    }
}
