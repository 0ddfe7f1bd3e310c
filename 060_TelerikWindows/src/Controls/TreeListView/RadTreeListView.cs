using System;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A grid whose rows form a tree: each item's children come from the child table definition.
    /// </summary>
    public partial class RadTreeListView : GridViewDataControl
    {
    }
}

namespace Telerik.Windows.Controls.TreeListView
{
    /// <summary>
    /// A row of the tree list.
    /// </summary>
    public partial class TreeListViewRow : GridViewRow
    {
    }
}
