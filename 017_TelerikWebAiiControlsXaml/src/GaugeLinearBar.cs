using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the GaugeLinearBar control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class GaugeLinearBar : ArtOfTest.WebAii.Silverlight.UI.ItemsControl
    {
        private ArtOfTest.WebAii.Silverlight.UI.Color linearBarColor;
        private ArtOfTest.WebAii.Silverlight.UI.Color emptyPathColor;
        private ArtOfTest.WebAii.Silverlight.UI.Color linearBarStroke;

        public GaugeLinearBar() : base()
        { }

        /// <summary>
        /// Gets the linear bar color.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color LinearBarColor
        {
            get { return this.linearBarColor; }
        }

        /// <summary>
        /// Gets the selected bar color.
        /// </summary>
        public string SelectedLinearBarColorValue
        {
            get { return Helper.GetColorRGBPatternValue(LinearBarColor); }
        }

        /// <summary>
        /// Gets the empty path color.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color EmptyPathColor
        {
            get { return this.emptyPathColor; }
        }

        /// <summary>
        /// Gets the linear bar stroke.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color LinearBarStroke
        {
            get { return this.linearBarStroke; }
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

            // Both lookups rely on template parts named PART_BarPath and PART_EmptyPath.
            var element = ((ArtOfTest.WebAii.Silverlight.UI.Shape)Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Path>("PART_BarPath"));
            var elementEmptyPath = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Path>("PART_EmptyPath");

            // A fill that is not a solid brush gives a null colour rather than an error.
            var barFill = element.Fill as SolidColorBrush;
            this.linearBarColor = barFill == null ? null : barFill.Color;

            var emptyPathFill = elementEmptyPath.Fill as SolidColorBrush;
            this.emptyPathColor = emptyPathFill == null ? null : emptyPathFill.Color;

            // The stroke comes from the same bar path as the fill, not from the empty path.
            var barStroke = element.Stroke as SolidColorBrush;
            this.linearBarStroke = barStroke == null ? null : barStroke.Color;
        }
    }
}
