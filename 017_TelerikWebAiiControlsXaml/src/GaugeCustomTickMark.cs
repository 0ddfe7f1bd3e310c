using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the GaugeCustomTickMark control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class GaugeCustomTickMark : ArtOfTest.WebAii.Silverlight.UI.ContentControl
    {
        private ArtOfTest.WebAii.Silverlight.UI.Color tickColor;
        private double tickWidth;
        private double tickHeight;

        public GaugeCustomTickMark() : base()
        { }

        /// <summary>
        /// Gets the tick mark color.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color TickColor
        {
            get { return this.tickColor; }
        }

        /// <summary>
        /// Gets the selected tick color.
        /// </summary>
        public string SelectedTickColorValue
        {
            // Reads the stored colour, so the result may be built from a null colour when the
            // background was not a solid brush.
            get { return Helper.GetColorRGBPatternValue(TickColor); }
        }

        /// <summary>
        /// Gets the tick mark width.
        /// </summary>
        public double TickWidth
        {
            get { return this.tickWidth; }
        }

        /// <summary>
        /// Gets the tick mark height.
        /// </summary>
        public double TickHeight
        {
            get { return this.tickHeight; }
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

            // Only a solid brush yields a colour; a gradient background or no background leaves
            // TickColor null.
            var backgroundBrush = this.Background as SolidColorBrush;
            this.tickColor = backgroundBrush == null ? null : backgroundBrush.Color;
            // Actual rendered size rather than the declared Height and Width, so the values are 0
            // before layout.
            this.tickHeight = this.ActualHeight;
            this.tickWidth = this.ActualWidth;
        }
    }
}
