using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A row container of an items control of the suite: its item, selection and current state.
    /// </summary>
    public abstract partial class RadRowItem : Control
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// A row of the grid that holds cells laid out by the columns.
    /// </summary>
    public abstract partial class GridViewRowItem : RadRowItem
    {
        /// <summary>
        /// Makes a cell of the row.
        /// </summary>
        protected internal abstract GridViewCellBase CreateItem();

        /// <summary>
        /// Moves the row to the visual states of its current state.
        /// </summary>
        internal virtual void ChangeVisualState(bool useTransitions)
        {
        }

        /// <summary>
        /// Passes a property change of the grid on to the row's cells when the target asks for it.
        /// </summary>
        internal virtual void NotifyPropertyChanged(DependencyObject d, string propertyName, DependencyPropertyChangedEventArgs e, UpdateTarget target)
        {
        }
    }

    /// <summary>
    /// The row of a data item.
    /// </summary>
    public partial class GridViewRow : GridViewRowItem
    {
        static GridViewRow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewRow), new FrameworkPropertyMetadata(typeof(GridViewRow)));
        }

        protected internal override GridViewCellBase CreateItem()
        {
            return new GridViewCell();
        }
    }

    /// <summary>
    /// The row that edits a new item.
    /// </summary>
    public partial class GridViewNewRow : GridViewRow
    {
    }

    public partial class GridViewHeaderRow : GridViewRowItem
    {
        static GridViewHeaderRow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewHeaderRow), new FrameworkPropertyMetadata(typeof(GridViewHeaderRow)));
        }

        protected internal override GridViewCellBase CreateItem()
        {
            return new GridViewHeaderCell();
        }
    }

    public partial class GridViewFooterRow : GridViewRowItem
    {
        protected internal override GridViewCellBase CreateItem()
        {
            return new GridViewFooterCell();
        }
    }

    public partial class GridViewGroupFooterRow : GridViewRowItem
    {
        protected internal override GridViewCellBase CreateItem()
        {
            return new GridViewGroupFooterCell();
        }
    }

    public partial class GridViewColumnGroupRow : GridViewRowItem
    {
        protected internal override GridViewCellBase CreateItem()
        {
            return new CommonColumnHeader();
        }
    }

    /// <summary>
    /// The row of a group in the nested group render mode: an items control of the group's
    /// items (its subgroups or data items).
    /// </summary>
    public partial class GridViewGroupRow : BaseItemsControl, IGroupRow
    {
    }

    /// <summary>
    /// The cell of a data item in a column.
    /// </summary>
    public partial class GridViewCell : GridViewCellBase
    {
    }

    public partial class GridViewHeaderCell : GridViewCellBase
    {
        static GridViewHeaderCell()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewHeaderCell), new FrameworkPropertyMetadata(typeof(GridViewHeaderCell)));
        }
    }

    public partial class GridViewFooterCell : GridViewFooterCellBase
    {
    }

    public partial class GridViewGroupFooterCell : GridViewFooterCellBase
    {
    }

    /// <summary>
    /// A cell that stands for several equal neighbouring cells merged into one.
    /// </summary>
    public partial class GridViewMergedCell : GridViewCellBase
    {
        public GridViewMergedCell(MergedCellInfo cellInfo)
        {
            this.CellInfo = cellInfo;
        }

        public MergedCellInfo CellInfo { get; internal set; }

        /// <summary>
        /// A click on the merged cell makes it current or starts its edit, as the grid's edit triggers say.
        /// </summary>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (this.ParentDataControl != null)
            {
                GridViewDataControl.OnMergedCellMouseDown(this);
            }
        }
    }
}
