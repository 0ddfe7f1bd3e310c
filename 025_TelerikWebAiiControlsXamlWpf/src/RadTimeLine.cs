using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight RadTimeLine control.
    /// </summary>
    public class RadTimeLine : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the RadTimeLine class.
        /// </summary>
        public RadTimeLine()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a TimelineAnnotationsPanel that can be found inside the RadTimeLine.
        /// </summary>
        public TimelineAnnotationsPanel TimelineAnnotationsPanel
        {
            get
            {
                // Each getter searches fresh and returns the first match of that type.
                return this.Find.ByType<TimelineAnnotationsPanel>();
            }
        }

        /// <summary>
        /// Gets a TimelineScrollBar that can be found inside the RadTimeLine.
        /// </summary>
        public TimelineScrollBar TimelineScrollBar
        {
            get
            {
                return this.Find.ByType<TimelineScrollBar>();
            }
        }

        /// <summary>
        /// Gets a TimelineGroupPeriodContainer that can be found inside the RadTimeLine.
        /// </summary>
        public TimelineGroupPeriodContainer TimelineGroupPeriodContainer
        {
            get
            {
                return this.Find.ByType<TimelineGroupPeriodContainer>();
            }
        }

        /// <summary>
        /// Gets a TimelinePeriodContainer that can be found inside the RadTimeLine.
        /// </summary>
        public TimelinePeriodContainer TimelinePeriodContainer
        {
            get
            {
                return this.Find.ByType<TimelinePeriodContainer>();
            }
        }

        /// <summary>
        /// Gets a TimeLineItemContainer that can be found inside the RadTimeLine.
        /// </summary>
        public TimeLineItemContainer TimeLineItemContainer
        {
            get
            {
                return this.Find.ByType<TimeLineItemContainer>();
            }
        }

        /// <summary>
        /// Gets the SelectionVisibilityIndicators that are currently visible in the current <see cref="RadTimeLine"/>.
        /// </summary>
        public IList<SelectionVisibilityIndicator> SelectionVisibilityIndicators
        {
            get
            {
                // Searched on every read, so only indicators present at that moment are listed.
                return this.Find.AllByType<SelectionVisibilityIndicator>();
            }
        }

        /// <summary>
        /// Gets a VirtualizingTimeBarPanel that can be found inside the RadTimeLine.
        /// </summary>
        public VirtualizingTimeBarPanel VirtualizingTimeBarPanel
        {
            get
            {
                // First VirtualizingTimeBarPanel found; items outside its realized range may not
                // be present in the tree.
                return this.Find.ByType<VirtualizingTimeBarPanel>();
            }
        }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "radtimeline";
            }
        }
        #endregion

        /// <summary>
        /// Assigns reference of the actual element in the web page to the current RadTimeLine.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
