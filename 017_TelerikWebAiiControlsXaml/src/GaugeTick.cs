using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the GaugeTick control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class GaugeTick : ArtOfTest.WebAii.Silverlight.UI.ContentControl
    {
        private ArtOfTest.WebAii.Silverlight.UI.Color tickColor;
        private double tickWidth;
        private double tickHeight;

        public GaugeTick() : base()
        { }

        /// <summary>
        /// Gets the tick color.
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

            // Uses the first Rectangle found inside the tick; only a solid fill gives a colour.
            var element = Find.ByType<ArtOfTest.WebAii.Silverlight.UI.Rectangle>().Fill as SolidColorBrush;
            this.tickColor = element == null ? null : element.Color;
            // Declared Height and Width, unlike the custom tick mark, which reads the rendered
            // size; these may be NaN when the size is not set explicitly.
            this.tickHeight = this.Height;
            this.tickWidth = this.Width;
        }
    }
}
