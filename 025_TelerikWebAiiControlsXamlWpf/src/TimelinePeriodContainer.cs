using ArtOfTest.WebAii.Silverlight;
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for TimelinePeriodContainer
    /// </summary>
    public class TimelinePeriodContainer : ContentControl
    {
        /// <summary>
        /// Default ctor
        /// </summary>
        public TimelinePeriodContainer()
        {

        }

        /// <summary>
        /// Filled on first read and kept for the life of this wrapper, so later changes to the
        /// timeline are not seen.
        /// </summary>
        private IList<TimelinePeriodControl> cacheItemControlList;
        /// <summary>
        /// Returns the list of actual TimelinePeriodControls from the TimelinePeriodContainer.
        /// </summary>
        public IList<TimelinePeriodControl> ItemControlList
        {
            get
            {
                if (this.cacheItemControlList == null)
                {
                    // Periods are taken as the direct children of the first LabelMeasurementPanel.
                    IList<FrameworkElement> measurementPanels = this.Find.AllByType("LabelMeasurementPanel");
                    if (measurementPanels.Count == 0)
                    {
                        // Without a panel the getter returns null and leaves the cache unset, so
                        // the next read searches again.
                        return null;
                    }

                    IList<FrameworkElement> children = measurementPanels[0].Children;
                    List<TimelinePeriodControl> items = new List<TimelinePeriodControl>();
                    foreach (FrameworkElement child in children)
                    {
                        // Every child is cast, whatever its type.
                        items.Add(child.CastAs<TimelinePeriodControl>());
                    }

                    this.cacheItemControlList = items;
                }

                return this.cacheItemControlList;
            }
        }

        /// <summary>
        /// Get the number of period controls in the container
        /// </summary>
        public double ItemControlsNumber
        {
            get
            {
                // Throws when ItemControlList returns null because no measurement panel exists.
                return this.ItemControlList.Count;
            }
        }

        /// <summary>
        /// Returns the xaml tag for the element
        /// </summary>
        public override string XamlTag
        {
            get { return "timelineperiodcontainer"; }
        }

        /// <summary>
        /// Assigns reference to the TimelinePeriodContainer automation
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }

    }
}
