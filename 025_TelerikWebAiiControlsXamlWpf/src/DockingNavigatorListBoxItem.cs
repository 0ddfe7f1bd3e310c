/*
 * Item type the navigator list box finds by type in its scroll viewer.
 */
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    public class DockingNavigatorListBoxItem : RadListBoxItem
    {
        #region Constructor

        public DockingNavigatorListBoxItem() { }

        #endregion
    }
}
