using System;
using System.Collections.Generic;
using System.Linq;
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
    /// A merged column header and the columns it spans.
    /// </summary>
    internal partial class CommonColumnHeaderInfo : IColumnElement, IExportableElement
    {
        public CommonColumnHeaderInfo(GridViewColumnGroup group)
        {
            this.Group = group;
            this.RelatedColumns = new List<GridViewColumn>();
            this.HorizontalSpan = 1;
        }

        public GridViewColumnGroup Group { get; private set; }

        public List<GridViewColumn> RelatedColumns { get; private set; }

        /// <summary>
        /// The number of grid columns the header spans, hidden ones included.
        /// </summary>
        public int HorizontalSpan { get; set; }

        public bool IsFrozen { get; set; }

        /// <summary>
        /// The header cell that shows the info.
        /// </summary>
        public GridViewCellBase Cell { get; set; }

        /// <summary>
        /// An export shows the group's header.
        /// </summary>
        public object Content
        {
            get { return this.Group != null ? this.Group.Header : null; }
        }

        /// <summary>
        /// An export spans the visible columns of the header.
        /// </summary>
        public int ExportedElementColumnSpan
        {
            get { return this.RelatedColumns.Count(c => c.IsVisible); }
        }

        public GridViewColumn FirstRelatedColumn
        {
            get { return this.RelatedColumns.OrderBy(c => c.DisplayIndex).FirstOrDefault(); }
        }

        public int DisplayIndex
        {
            get { return this.FirstRelatedColumn != null ? this.FirstRelatedColumn.DisplayIndex : -1; }
        }

        public bool IsVisible
        {
            get { return this.RelatedColumns.Any(c => c.IsVisible); }
        }

        public double ActualWidth
        {
            get { return this.RelatedColumns.Where(c => c.IsVisible && !double.IsNaN(c.ActualWidth)).Sum(c => c.ActualWidth); }
        }

        public GridViewLength Width
        {
            get { return new GridViewLength(this.ActualWidth); }
        }

        public double MinWidth
        {
            get { return this.RelatedColumns.Where(c => c.IsVisible).Sum(c => c.MinWidth); }
        }

        public double MaxWidth
        {
            get { return this.RelatedColumns.Where(c => c.IsVisible).Sum(c => c.MaxWidth); }
        }
    }

    /// <summary>
    /// Keeps a column definition of a merged header as wide as its column.
    /// </summary>
    internal partial class CommonHeaderWidthBinder
    {
        private readonly GridViewDataControl grid;

        public CommonHeaderWidthBinder(ColumnDefinition columnDefinition, GridViewColumn column, GridViewDataControl grid)
        {
            this.ColumnDefinition = columnDefinition;
            this.Column = column;
            this.grid = grid;
            this.UpdateWidth();
        }

        public ColumnDefinition ColumnDefinition { get; set; }

        public GridViewColumn Column { get; private set; }

        /// <summary>
        /// The definition takes the column's shown width (none while it is hidden).
        /// </summary>
        public void UpdateWidth()
        {
            if (this.ColumnDefinition != null && this.Column != null)
            {
                double width = this.Column.IsVisible && !double.IsNaN(this.Column.ActualWidth) ? this.Column.ActualWidth : 0;
                this.ColumnDefinition.Width = new GridLength(width);
            }
        }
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
