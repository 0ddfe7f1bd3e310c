using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using System.Collections.Generic;
using System.Linq;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Represents an abstraction for the column labels control.
    /// </summary>
    public class HeatMapColumnLabelsControl : Control
    {
        /// <summary>
        /// Gets a list of labels in the ColumnLabelsControl.
        /// </summary>
        public IList<HeatMapLabel> Labels
        {
            get 
            {
                // Every TextBlock under the control becomes a label, in find order, and a new list
                // of new wrappers is built on each read.
                return this.Find.AllByType<TextBlock>().Select(label => new HeatMapLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Used to get the xaml tag for the abstracted class.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                // Lowercase tag the finder matches this wrapper against.
                return "heatmapcolumnlabelscontrol";
            }
        }

        /// <summary>
        /// Populates the properties in the class.
        /// </summary>

        public override void AssignReference(AutomationReference reference)
        {
            // Only forwards to the base; labels are read fresh on each Labels access.
            base.AssignReference(reference);
        }
    }
}
