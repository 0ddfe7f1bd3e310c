using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// This class represents the structure of the GaugeLabel control found in the 
    /// Silverlight UI. After casting AutomationReference instances to this type
    /// you gain access to many specilogized methods.
    /// </summary>
    public class GaugeLabel : ArtOfTest.WebAii.Silverlight.UI.ContentControl
    {
        private ArtOfTest.WebAii.Silverlight.UI.Color labelColor;

        public GaugeLabel() : base()
        { }

        /// <summary>
        /// Gets the label color.
        /// </summary>
        public ArtOfTest.WebAii.Silverlight.UI.Color LabelColor
        {
            get { return this.labelColor; }
        }

        /// <summary>
        /// Gets the selected label color.
        /// </summary>
        public string SelectedLabelColorValue
        {
            // Builds its value from the colour captured when the reference was assigned, not from
            // the current state.
            get { return Helper.GetColorRGBPatternValue(LabelColor); }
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

            // Reads the first TextBlock found in the label; a non-solid foreground leaves the
            // colour null.
            var element = Find.ByType<TextBlock>().Foreground as SolidColorBrush;
            this.labelColor = element == null ? null : element.Color;
        }
    }
}
