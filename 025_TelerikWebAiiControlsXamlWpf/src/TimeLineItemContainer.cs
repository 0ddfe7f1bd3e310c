using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;          

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for TimeLineItemContainer
    /// </summary>
    public class TimeLineItemContainer : ContentControl
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public TimeLineItemContainer()
        {

        }

        /// <summary>
        /// Gets the collection of TimeLineItemControl
        /// </summary>
        public IList<TimeLineItemControl> TimeLineItemControlList
        {
            // Each list getter runs a fresh search on every call, so the result reflects the
            // visual tree at that moment and is never cached.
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
        /// Gets the collection of CustomTimeLineControl
        /// </summary>
        public IList<CustomTimeLineControl> CustomTimeLineControlList
        {
            get { return Find.AllByType<CustomTimeLineControl>(); }
        }

        /// <summary>
        /// Gets TimeLineItemControl, which is the first one
        /// </summary>
        public TimeLineItemControl TimeLineItemControl
        {
            // These single-item getters return the first match found in the search.
            get { return Find.ByType<TimeLineItemControl>(); }
        }


        /// <summary>
        /// Gets TimeLineInstantItemControl, which is the first one
        /// </summary>
        public TimeLineInstantItemControl TimeLineInstantItemControl
        {
            get { return Find.ByType<TimeLineInstantItemControl>(); }
        }

        /// <summary>
        /// Gets CustomTimeLineControl, which is the first one
        /// </summary>
        public CustomTimeLineControl CustomTimeLineControl
        {
            get { return Find.ByType<CustomTimeLineControl>(); }
        }


        /// <summary>
        /// Get TimeLineItemControls number
        /// </summary>
        public double TimeLineItemControlsNumber
        {
            // The count is returned as a double even though it comes from an integer list count.
            get
            {
                // Runs a full search each time it is read.
                return this.TimeLineItemControlList.Count;
            }
        }

        /// <summary>
        /// Gets the collection of TimelineItemGroupControl.
        /// </summary>
        public IList<TimelineItemGroupControl> TimelineItemGroupControlList
        {
            get { return Find.AllByType<TimelineItemGroupControl>(); }
        }

        /// <summary>
        /// Returns the xaml tag for the element
        /// </summary>
        public override string XamlTag
        {
            get { return "timelineitemcontainer"; }
        }

        /// <summary>
        /// Assigns reference to the TimeLineItemContainer automation
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            // Adds nothing to the base call; it is kept as an override point.
            base.AssignReference(reference);
        }

    }
}
