using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the GaugeLinearRange control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class GaugeLinearRange : ArtOfTest.WebAii.Silverlight.UI.ContentControl
    {
        private ArtOfTest.WebAii.Silverlight.UI.Color color;

        public GaugeLinearRange() : base()
        { }

        /// <summary>
        /// Gets the range color.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color Color
        {
            get { return this.color; }
        }

        /// <summary>
        /// Gets the selected range color.
        /// </summary>
        public string SelectedColorValue
        {
            // Built from the colour captured at AssignReference time.
            get { return Helper.GetColorRGBPatternValue(Color); }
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

            // Relies on a template part named PART_RangePath; only a solid fill gives a colour,
            // otherwise Color is null.
            var element = Find.ByName<ArtOfTest.WebAii.Silverlight.UI.Path>("PART_RangePath").Fill as SolidColorBrush;
            this.color = element == null ? null : element.Color;
        }
    }
}
