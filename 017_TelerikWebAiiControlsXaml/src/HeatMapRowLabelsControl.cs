using System.Collections.Generic;
using System.Linq;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents the UI control (HeatMapRowLabelsControl) that displays the row labels in a RadHeatMap.
    /// </summary>
    /// <inheritdocs />
    public class HeatMapRowLabelsControl : Control
    {
        /// <summary>
        /// Initializes a new instance of the HeatMapRowLabelsControl class.
        /// </summary>
        public HeatMapRowLabelsControl()
        {
        }

        /// <summary>
        /// Gets a list of all HeatMapLabels.
        /// </summary>
        /// <value>The labels.</value>
        public IList<HeatMapLabel> Labels
        {
            get
            {
                // Each read searches the visual tree again and wraps every TextBlock found, so the
                // list is a fresh snapshot and is empty rather than null when no labels are
                // present.
                return Find.AllByType<TextBlock>().Select(label => new HeatMapLabel(label)).ToList();
            }
        }

        /// <inheritdocs />
        public override string XamlTag
        {
            // Lower-case tag that the automation framework matches against the element type to
            // bind this wrapper.
            get { return "heatmaprowlabelscontrol"; }
        }

        /// <inheritdocs />
        public override void AssignReference(AutomationReference reference)
        {
            // No cached state here, so a new reference needs only the base assignment.
            base.AssignReference(reference);
        }
    }
}
