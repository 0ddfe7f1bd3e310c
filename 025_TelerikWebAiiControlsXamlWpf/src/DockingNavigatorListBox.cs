/*
 * Builds the navigator list box's item list on first read by finding the PART_ScrollViewer
 * element, collecting its visible DockingNavigatorListBoxItem elements as IRadListBoxItem, and
 * caching the list so later reads return the same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class DockingNavigatorListBox : RadListBox
    {
        #region Private fields

        /// <summary>
        /// Stays null until Items is first read; nothing here clears it, so items shown or hidden
        /// afterwards are not picked up.
        /// </summary>
        private List<IRadListBoxItem> items;

        #endregion

        #region Constructor

        public DockingNavigatorListBox() { }

        #endregion

        #region Properties

        /// <summary>
        /// Returns a list of the Items in this DockingNavigatorListBox object instance.
        /// </summary>
        public new List<IRadListBoxItem> Items
        {
            get
            {
                if (items == null)
                {
                    FrameworkElement scrollViewerPanel = Find.ByName<ArtOfTest.WebAii.Controls.Xaml.Wpf.ScrollViewer>("PART_ScrollViewer");
                    if (scrollViewerPanel == null)
                    {
                        throw new InvalidOperationException("Unable to find the ScrollViewer holding the list box items.");
                    }

                    items = new List<IRadListBoxItem>();

                    // Hidden items are skipped; if none are visible, an empty list is cached
                    // rather than null.
                    foreach (FrameworkElement item in scrollViewerPanel.Find.AllByType<DockingNavigatorListBoxItem>().Where(i => i.IsVisible))
                    {
                        items.Add(item.CastAs<IRadListBoxItem>());
                    }
                }
                return items;
            }
        }

        #endregion
    }
}
