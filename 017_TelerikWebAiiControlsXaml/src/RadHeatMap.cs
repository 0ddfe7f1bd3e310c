using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Core;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents UI control (RadHeatMap) for pointing the amount of value for given group of items.
    /// </summary>
    /// <inheritdocs />
    public class RadHeatMap : Control
    {
        /// <summary>
        /// Initializes a new instance of the RadHeatMap class.
        /// </summary>
        public RadHeatMap()
        {
        }

        /// <summary>
        /// Gets the HeatMapColumnLabelsControl.
        /// </summary>
        /// <value>The column labels control.</value>
        public HeatMapColumnLabelsControl ColumnLabelsControl
        {
            // Looked up on every access; the result can be null if the template holds no such
            // element, so callers should check before use.
            get { return this.Find.ByType<HeatMapColumnLabelsControl>(); }
        }

        /// <summary>
        /// Gets the HeatMapRowLabelsControl.
        /// </summary>
        /// <value>The row labels control.</value>
        public HeatMapRowLabelsControl RowLabelsControl
        {
            // Searched afresh each time, so it reflects the current tree after the map is
            // re-rendered.
            get { return this.Find.ByType<HeatMapRowLabelsControl>(); }
        }

        /// <summary>
        /// Gets the HeatMapColorGrid.
        /// </summary>
        /// <value>The heat map color grid.</value>
        public HeatMapColorGrid HeatMapColorGrid
        {
            // Returns the first matching descendant only; a map is expected to hold a single color
            // grid.
            get { return this.Find.ByType<HeatMapColorGrid>(); }
        }

        /// <inheritdocs />
        public override string XamlTag
        {
            // Lower-case tag used by the automation framework to match this wrapper to the
            // control.
            get { return "radheatmap"; }
        }

        /// <inheritdocs />
        public override void AssignReference(AutomationReference reference)
        {
            // Nothing is cached on this class, so rebinding to a new element needs only the base
            // call.
            base.AssignReference(reference);
        }
    }
}
