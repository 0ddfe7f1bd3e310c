using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewGroupPanel : ItemsControl
    {
    }

    public partial class GridViewGroupPanelCell : ContentControl
    {
    }

    public partial class GridViewGroupPanelItem : ContentControl
    {
    }

    public partial class FilteringControl : Control
    {
    }

    public partial class FilteringDropDown : Control
    {
    }

    public partial class FieldFilterControl : Control
    {
    }

    public partial class FrozenColumnsSplitter : Thumb
    {
    }

    /// <summary>
    /// Shows the aggregate results of a group or footer.
    /// </summary>
    public partial class AggregateResultsList : ItemsControl
    {
    }

    /// <summary>
    /// Shows the display value that a lookup column finds for a cell's value.
    /// </summary>
    public partial class LookupElement : Control
    {
    }

    /// <summary>
    /// A merged column header and the columns it spans.
    /// </summary>
    internal partial class CommonColumnHeaderInfo
    {
    }

    /// <summary>
    /// Keeps a column definition of a merged header as wide as its column.
    /// </summary>
    internal partial class CommonHeaderWidthBinder
    {
    }

    internal partial class DragDropController
    {
        public DragDropController(GridViewDataControl owner)
        {
            this.Owner = owner;
        }

        public GridViewDataControl Owner { get; private set; }
    }
}
