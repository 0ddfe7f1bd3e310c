using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for TimelineItemGroupControl
    /// </summary>
    public class TimelineItemGroupControl: ContentControl
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public TimelineItemGroupControl()
        {
        }

        /// <summary>
        /// Gets the text of the group control
        /// </summary>
        public string GroupText
        {
            // Reports the text of the first TextBlock in the group.
            get { return Find.ByType<TextBlock>().Text ; }
        }

        /// <summary>
        /// Gets the path of the group control
        /// </summary>
        public Path Path
        {
            get
            {
                // Takes the second Path found, so the group must contain at least two Paths or the
                // index throws.
                return Find.AllByType<Path>()[1];
            }
        }

        /// <summary>
        /// Gets the collection of TimeLineItemControl
        /// </summary>
        public IList<TimeLineItemControl> TimeLineItemControlList
        {
            get { return Find.AllByType<TimeLineItemControl>(); }
        }

        /// <summary>
        /// Gets the collection of TimeLineInstantItemControl
        /// </summary>
        public IList<TimeLineInstantItemControl> TimeLineInstantItemControlList
        {
            get { return Find.AllByType<TimeLineInstantItemControl>(); }
        }

        /// <summary>
        /// Gets the total number of items in the group
        /// </summary>
        public int TimelineItemsCount
        {
            get
            {
                // Counts ranged and instant items together; each operand runs its own search.
                return TimeLineItemControlList.Count + TimeLineInstantItemControlList.Count;
            }
        }

        /// <summary>
        /// Gets ToggleButton control
        /// </summary>
        public RadToggleButton ToggleButton
        {
            // Returns the first RadToggleButton found in the group.
            get { return Find.ByType<RadToggleButton>(); }
        }

        /// <summary>
        /// Returns the xaml tag for the element
        /// </summary>
        public override string XamlTag
        {
            get { return "timelineitemgroupcontrol"; }
        }

    }
}
