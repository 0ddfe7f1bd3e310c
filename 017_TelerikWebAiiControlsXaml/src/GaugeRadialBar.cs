using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the GaugeRadialBar control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class GaugeRadialBar : ArtOfTest.WebAii.Silverlight.UI.ItemsControl
    {
        private ArtOfTest.WebAii.Silverlight.UI.Color radialBarColor;
        private ArtOfTest.WebAii.Silverlight.UI.Color emptyPathColor;
        private ArtOfTest.WebAii.Silverlight.UI.Color radialBarStroke;

        public GaugeRadialBar() : base()
        { }

        /// <summary>
        /// Gets the bar color.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color RadialBarColor
        {
            get { return this.radialBarColor; }
        }

        /// <summary>
        /// Gets the selected bar color.
        /// </summary>
        public string SelectedRadialBarColorValue
        {
            get { return Helper.GetColorRGBPatternValue(RadialBarColor); }
        }

        /// <summary>
        /// Gets the empty path color.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color EmptyPathColor
        {
            get { return this.emptyPathColor; }
        }

        /// <summary>
        /// Gets the bar stroke.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color RadialBarStroke
        {
            get { return this.radialBarStroke; }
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

            // Template parts PART_BarPath and PART_EmptyPath are required here, as in the linear
            // bar.
            var element = ((ArtOfTest.WebAii.Silverlight.UI.Shape)Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Path>("PART_BarPath"));
            var elementEmptyPath = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Path>("PART_EmptyPath");

            // Only a solid fill yields a colour; otherwise RadialBarColor is null.
            var barFill = element.Fill as SolidColorBrush;
            this.radialBarColor = barFill == null ? null : barFill.Color;

            var emptyPathFill = elementEmptyPath.Fill as SolidColorBrush;
            this.emptyPathColor = emptyPathFill == null ? null : emptyPathFill.Color;

            // The stroke comes from the bar path, not from the empty path.
            var barStroke = element.Stroke as SolidColorBrush;
            this.radialBarStroke = barStroke == null ? null : barStroke.Color;
        }
    }
}
