/*
 * Wraps a layout-control tab group. It reads Orientation from the live control and exposes the tab
 * items, the content presenter named PART_ContentElement, and the first ItemsPresenter as the tab
 * strip. Each lookup searches the tree again.
 */
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;
using System.Collections.Generic;
using System.Linq;
using Telerik.WebAii.Controls.Xaml.Wpf;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class LayoutControlTabGroup : LayoutControlGroupBase
    {
        private static AutomationProperty orientationProperty =
          new AutomationProperty("Orientation", typeof(Orientation));

        public Orientation Orientation
        {
            get
            {
                return (Orientation)this.GetProperty(orientationProperty);
            }
        }

        /// <summary>
        /// Returns a new List on each call, in the order Find.AllByType yields the tabs;
        /// LayoutControlToolBoxView relies on that order when it indexes into the list.
        /// </summary>
        public List<LayoutControlTabGroupItem> TabItems
        {
            get
            {
                return Find.AllByType<LayoutControlTabGroupItem>().ToList<LayoutControlTabGroupItem>();
            }
        }

        public ContentPresenter ContentPresenter
        {
            get
            {
                return Find.ByName<ContentPresenter>("PART_ContentElement");
            }
        }

        public ItemsPresenter TabStripPanel
        {
            get
            {
                return Find.ByType<ItemsPresenter>();
            }
        }

    }
}
