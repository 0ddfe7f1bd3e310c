using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LegendItemControl : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl
    {
        public LegendItemControl()
        { 
        }

         /// <summary>
        /// Gets a list of all the legend item's labels.
        /// </summary>
        public IList<LegendLabel> LegendLabels
        {
            get
            {
                // Builds a fresh list on every read, wrapping each descendant TextBlock in the
                // order the search returns them.
                return Find.AllByType<TextBlock>().Select(label => new LegendLabel(label)).ToList();
            }
        }

        /// <summary>
        /// Gets a list of all the legend item's paths.
        /// </summary>
        public IList<LegendPathItem> LegendPathItems
        {
            get
            {
                // Builds a fresh list on every read, with one wrapper per descendant Path.
                return Find.AllByType<Path>().Select(path => new LegendPathItem(path)).ToList();
            }
        }

        /// <summary>
        /// Gets the outer border color of the legend item.
        /// </summary>
        public ArtOfTest.WebAii.Controls.Xaml.Wpf.Color OuterBorderColor
        {
            get
            {
                // Reads the Background of the PART_OuterBorder border, not a border brush.
                var backgroundColor = Find.ByName<Border>("PART_OuterBorder").Background as SolidColorBrush;

                if (backgroundColor != null)
                {
                    // Returns null when the background is not a solid colour brush, for example a
                    // gradient.
                    return backgroundColor.Color;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the number of labels in this control.
        /// </summary>
        public int LegendLabelsCount
        {
            get
            {
                // Repeats the descendant search each time, so the count reflects the current tree.
                return LegendLabels.Count;
            }
        }

        public override string XamlTag
        {
            get
            {
                // The tag RadLegend relies on when it searches for its items by type.
                return "legenditemcontrol";
            }
        }

        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
