using System;
using System.Collections.Generic;
using System.Linq;

using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Class that represends a TimeRulerPanel control.
    /// </summary>
    public class TimeRulerPanel : Control, ITimeRulerPanel
    {
        /// <summary>
        /// Built once on first read and cleared only by AssignReference.
        /// </summary>
        private IList<ITimeRulerItem> timeRulerItems;


        public TimeRulerPanel()
        {
        }

        /// <summary>
        /// Reassigns any properties that need to be re-evaluated when a Reference has been changed
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
            timeRulerItems = null;
        }

        #region Properties
        /// <summary>
        /// Gets the Orientation of the TimeRullerPanel.
        /// </summary>
        public Orientation Orientation
        {
            get
            {
                // Taller than wide is reported as Horizontal, otherwise Vertical; a square panel
                // counts as Vertical. Reads the screen rectangle twice.
                if (this.GetScreenRectangle().Height > this.GetScreenRectangle().Width)
                {
                    return Orientation.Horizontal;
                }
                return Orientation.Vertical;
            }
        }

        /// <summary>
        /// Gets the TimeRulerItems that are a part of the current Rad Scheduler View.
        /// Note: this property will filter out invisible items.
        /// </summary>
        public IList<ITimeRulerItem> TimeRulerItems
        {
            get
            {
                // Null means not yet built; once built, the same list is returned and later tree
                // changes are ignored.
                if (timeRulerItems == null)
                {
                    timeRulerItems = new List<ITimeRulerItem>();
                    List<ITimeRulerItem> parentTimeRulerItems = new List<ITimeRulerItem>();
                    List<ITimeRulerItem> innerTimeRulerItems = new List<ITimeRulerItem>();
                    IList<TimeRulerItem> items = this.Find.AllByType<TimeRulerItem>();
                    foreach (TimeRulerItem item in items)
                    {
                        if (item.IsVisible)
                        {
                            // Items with text are treated as labelled parents; items with empty
                            // text are the unlabelled ones that get attached to a parent.
                            if (item.Text != string.Empty)
                            {
                                parentTimeRulerItems.Add(item);
                            }
                            else
                            {
                                innerTimeRulerItems.Add(item);
                            }
                        }
                    }
                    for (int i = 0; i < innerTimeRulerItems.Count; i++)
                    {
                        // The first half, including the middle, is matched scanning parents from
                        // the start, the rest scanning from the end, so each item takes the first
                        // or last parent whose rectangle contains it. With 5 inner items, indexes
                        // 0 to 2 scan forward and 3 and 4 backward.
                        if (i <= innerTimeRulerItems.Count / 2)
                        {
                            for (int j = 0; j < parentTimeRulerItems.Count; j++)
                            {
                                if (parentTimeRulerItems[j].Rectangle.Contains(innerTimeRulerItems[i].Rectangle))
                                {
                                    parentTimeRulerItems[j].InnerTimeRulerItems.Add(innerTimeRulerItems[i]);
                                    // Each inner item is added to only one containing parent; an
                                    // item contained by no parent is added to none.
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int j = parentTimeRulerItems.Count - 1; j >= 0; j--)
                            {
                                if (parentTimeRulerItems[j].Rectangle.Contains(innerTimeRulerItems[i].Rectangle))
                                {
                                    parentTimeRulerItems[j].InnerTimeRulerItems.Add(innerTimeRulerItems[i]);
                                    break;
                                }
                            }
                        }
                    }
                    // The result holds only the parents; the inner items are reachable only
                    // through InnerTimeRulerItems.
                    timeRulerItems = parentTimeRulerItems;
                    IList<FrameworkElement> monthViewGroupItems = this.Find.AllByType("TimeRulerMonthViewGroupItem");
                    // Keeps only month-view group items as wide as the first one found. With
                    // widths 100, 100 and 50, only the two of width 100 remain.
                    monthViewGroupItems = monthViewGroupItems.Where(item => item.ActualWidth == (monthViewGroupItems.FirstOrDefault<FrameworkElement>()).ActualWidth).ToList<FrameworkElement>();

                    foreach (var item in monthViewGroupItems)
                    {
                        timeRulerItems.Add(item.CastAs<ITimeRulerItem>());
                        
                    }
                }
                return timeRulerItems;
            }
        }

        /// <summary>
        /// Gets the TimeRulerMonthViewItems that are a part of the current Rad Scheduler View.
        /// </summary>
        public IList<ITimeRulerMonthViewItem> TimeRulerMonthViewItems
        {
            get
            {
                // Built on every read, unlike TimeRulerItems, so it reflects the current tree.
                List<ITimeRulerMonthViewItem> timeRullerMonthViewItems = new List<ITimeRulerMonthViewItem>();
                IList<TimeRulerMonthViewItem> items = this.Find.AllByType<TimeRulerMonthViewItem>();
                foreach (TimeRulerMonthViewItem item in items)
                {
                    timeRullerMonthViewItems.Add(item);
                }
                // When this.Find.AllByType<TimeRulerMonthViewItem>() returnes more than 7 results
                // we filter them only to those that have width equal to that of the first such item.
                if (timeRullerMonthViewItems.Count > 7)
                {
                    timeRullerMonthViewItems = timeRullerMonthViewItems.Where(w => w.ActualWidth == timeRullerMonthViewItems.FirstOrDefault().ActualWidth).ToList();
                }
                return timeRullerMonthViewItems;
            }
        }

        /// <summary>
        /// Returns the first Time Ruler item that matches the text provided.
        /// </summary>
        /// <param name="timeRulerText">Text of the TimeRulerItem.</param>
        /// <param name="isExactMatch">Set to True to match text exactly, otherwise set to False to match what contains the text.</param>
        /// <returns>Returns the first TimeRulerItem corrensponding to the provided String.</returns>
        public ITimeRulerItem GetTimeRulerByText(string timeRulerText, bool isExactMatch)
        {
            ITimeRulerItem timeRulerItem;

            if (isExactMatch)
            {
                // Searches the cached TimeRulerItems, so it can miss items added after the first
                // build. Returns null when nothing matches.
                timeRulerItem = TimeRulerItems.Where(item => item.Text == timeRulerText).FirstOrDefault<ITimeRulerItem>();
            }
            else
            {
                timeRulerItem = TimeRulerItems.Where(item => item.Text.Contains(timeRulerText)).FirstOrDefault<ITimeRulerItem>();
            }

            return timeRulerItem;
        }

        /// <summary>
        /// Gets the CurrentTimeIndicator element of the TimeRulerPanel.
        /// </summary>
        public FrameworkElement CurrentTimeIndicator
        {
            get
            {
                return this.Find.AllByType("CurrentTimeIndicator").FirstOrDefault<FrameworkElement>();
            }
        }
        #endregion
    }
}
