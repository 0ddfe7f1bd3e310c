using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.TabControl;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A tab control whose tabs are RadTabItems.
    /// </summary>
    public class RadTabControl : RadTabControlBase
    {
    }

    /// <summary>
    /// A tab of a RadTabControl.
    /// </summary>
    public class RadTabItem : TabItem, IRadTabItem
    {
    }
}
