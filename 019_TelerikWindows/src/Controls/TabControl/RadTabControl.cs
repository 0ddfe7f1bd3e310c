using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A tab control whose tabs are RadTabItems.
    /// </summary>
    public class RadTabControl : TabControl
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadTabItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadTabItem;
        }
    }

    /// <summary>
    /// A tab of a RadTabControl.
    /// </summary>
    public class RadTabItem : TabItem
    {
    }
}
