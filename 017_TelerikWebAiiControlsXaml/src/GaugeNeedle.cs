using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the GaugeNeedle control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class GaugeNeedle : ArtOfTest.WebAii.Silverlight.UI.ItemsControl
    {
        private double needleWidth;
        private double needleHeight;
        private ArtOfTest.WebAii.Silverlight.UI.Color color;

        public GaugeNeedle() : base()
        { }

        /// <summary>
        /// Gets the needle color.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color Color
        {
            get { return this.color; }
        }

        /// <summary>
        /// Gets the selected needle color.
        /// </summary>
        public string SelectedColorValue
        {
            get { return Helper.GetColorRGBPatternValue(Color); }
        }

        /// <summary>
        /// Gets the needle width.
        /// </summary>
        public double NeedleWidth
        {
            get { return this.needleWidth; }
        }

        /// <summary>
        /// Gets the needle height.
        /// </summary>
        public double NeedleHeight
        {
            get { return this.needleHeight; }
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

            // Colour comes from the needle's Background brush; a non-solid brush gives null.
            var element = this.Background as SolidColorBrush;
            this.color = element == null ? null : element.Color;
            // Rendered size, captured once here and not updated afterwards.
            this.needleWidth = this.ActualWidth;
            this.needleHeight = this.ActualHeight;
        }
    }
}
