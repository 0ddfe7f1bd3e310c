using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView.Selection
{
    /// <summary>
    /// Runs the row and cell selection of a grid and keeps them in step.
    /// </summary>
    internal partial class CompositeSelectionHandler
    {
        public CompositeSelectionHandler(GridViewDataControl owner)
        {
            this.Owner = owner;
        }

        public GridViewDataControl Owner { get; private set; }
    }

    /// <summary>
    /// Tracks a mouse drag that extends the selection.
    /// </summary>
    internal partial class SelectionDrag
    {
    }

    public enum DragAction
    {
        None,
        Select,
        ExtendedSelect
    }

    internal interface ISelectionDispatcher
    {
    }

    /// <summary>
    /// The indices of the selected items, kept in step with the items.
    /// </summary>
    internal partial class SelectedIndicesHolder
    {
        public SelectedIndicesHolder(GridViewDataControl owner)
        {
            this.Owner = owner;
        }

        public GridViewDataControl Owner { get; private set; }
    }

    internal abstract partial class CellSelectionStateChanger
    {
    }

    /// <summary>
    /// Brings the IsSelected state of the realized rows in step with the selection.
    /// </summary>
    internal abstract partial class RowSelectionStateChanger
    {
        public abstract void UpdateRowSelectionState();
    }

    /// <summary>
    /// The cells a selection change adds and removes.
    /// </summary>
    internal partial class SelectedCellsChange
    {
    }

    /// <summary>
    /// A batch of cell selection changes that takes effect when committed.
    /// </summary>
    internal partial class CellSelectionChange
    {
        public CellSelectionChange(CellSelectionHandler handler)
        {
            this.Handler = handler;
        }

        public CellSelectionHandler Handler { get; private set; }
    }
}

namespace Telerik.Windows.Data.Selection
{
    /// <summary>
    /// The selected items of a data control.
    /// </summary>
    internal partial class InternalSelectionItemsStorage
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The grid's selected cells.
    /// </summary>
    public partial class CellInfoCollection : ObservableCollection<GridViewCellInfo>
    {
        public CellInfoCollection(GridViewDataControl owner)
        {
            this.Owner = owner;
        }

        public GridViewDataControl Owner { get; private set; }
    }

    public partial class NotifyCellInfoCollectionChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A cell to move to: its item index and column.
    /// </summary>
    internal class NavigationCellInfo
    {
        public int ItemIndex { get; set; }

        public GridViewColumn Column { get; set; }
    }

    /// <summary>
    /// A run of equal cells merged into one: first row and column, row and column span, value.
    /// </summary>
    public partial class MergedCellInfo
    {
    }

    public partial class SelectionChangeEventArgs : EventArgs
    {
    }

}
