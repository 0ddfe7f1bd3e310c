using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents an abstraction for the HeatColorGrid.
    /// </summary>
    public class HeatMapColorGrid : Control
    {
        /// <summary>
        /// Used to get the xaml tag for the abstracted class.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Tag used to match this wrapper to elements in the visual tree; it must equal the
                // element's tag in lowercase.
                return "heatmapcolorgrid";
            }
        }

        /// <summary>
        /// Populates the properties in the class.
        /// </summary>

        public override void AssignReference(AutomationReference reference)
        {
            // Only forwards to the base; there is no extra state to populate.
            base.AssignReference(reference);
        }
    }
}
