/*
 * Holds two recent-item lists, one for WPF items and one for web items, both starting empty.
 */
using System.Collections.Generic;

namespace ArtOfTest.WebAii.Design.UI
{
    public class RecentItemsStore
    {
        public List<RecentItemViewModel> WPFRecentItems = new List<RecentItemViewModel>();
        public List<RecentItemViewModel> WebRecentItems = new List<RecentItemViewModel>();
        public RecentItemsStore()
        {

        }
    }
}
