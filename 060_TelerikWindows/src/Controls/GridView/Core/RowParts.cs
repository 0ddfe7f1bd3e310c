using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// What the header, footer and new rows share: the cells presenter of their template, their
    /// style from the grid, the indent that lines them up with rows under an expander, and the
    /// horizontal scroll of their cells.
    /// </summary>
    public abstract partial class GridViewRowItem
    {
        /// <summary>
        /// The size the row asked for in its last measure, kept for the panel's extent.
        /// </summary>
        internal Size DesiredSizeInternal { get; set; }

        public DataCellsPresenter CellsPresenter
        {
            get { return this.GetTemplateChild("PART_DataCellsPresenter") as DataCellsPresenter; }
        }

        /// <summary>
        /// Header and footer rows take the grid's style for their kind; the new row its own.
        /// </summary>
        internal void ApplyStyle()
        {
            GridViewDataControl grid = this.GridViewDataControl;
            if (grid == null)
            {
                return;
            }

            Style style = this is GridViewHeaderRow ? grid.HeaderRowStyle
                : this is GridViewFooterRow ? grid.FooterRowStyle
                : this is GridViewNewRow ? grid.NewRowStyle
                : null;
            if (style != null)
            {
                this.Style = style;
            }
            else
            {
                this.ClearValue(StyleProperty);
            }
        }

        /// <summary>
        /// Moves the cells right by the indent of the rows under a hierarchy expander.
        /// </summary>
        internal void AlignToExpanderRows(double indent)
        {
            var presenter = this.CellsPresenter;
            if (presenter != null)
            {
                presenter.Margin = new Thickness(indent, presenter.Margin.Top, presenter.Margin.Right, presenter.Margin.Bottom);
            }
        }

        /// <summary>
        /// The cells panel lays its cells out for the grid's horizontal scroll offset.
        /// </summary>
        internal void SetHorizontalScrollOffset(double horizontalOffset)
        {
            var presenter = this.CellsPresenter;
            if (presenter != null && presenter.GridViewCellsPanel != null)
            {
                presenter.GridViewCellsPanel.InvalidateMeasure();
                presenter.GridViewCellsPanel.InvalidateArrange();
            }
        }

        internal bool IsSelectable()
        {
            return this.IsEnabled && this.Visibility == Visibility.Visible && !(this is GridViewNewRow);
        }

        internal virtual string GetBaseControlItemStatus()
        {
            return string.Format("{0}!#{1}!#", this.IsSelected, this.IsCurrent);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            Size size = base.MeasureOverride(availableSize);
            this.DesiredSizeInternal = size;
            return size;
        }
    }

    public partial class GridViewHeaderRow
    {
        public CommonHeaderPresenter CommonHeaderPresenter
        {
            get { return this.GetTemplateChild("PART_CommonHeaderPresenter") as CommonHeaderPresenter; }
        }

        /// <summary>
        /// The merged (column group) headers above the header cells are made again.
        /// </summary>
        internal void RefreshMergedHeaders()
        {
            if (this.CommonHeaderPresenter != null)
            {
                this.CommonHeaderPresenter.RefreshCommonHeaders();
            }
        }
    }

    public partial class GridViewFooterRow
    {
        public Brush HorizontalGridLinesBrush
        {
            get { return this.GridViewDataControl != null ? this.GridViewDataControl.HorizontalGridLinesBrush : null; }
        }

        public Brush VerticalGridLinesBrush
        {
            get { return this.GridViewDataControl != null ? this.GridViewDataControl.VerticalGridLinesBrush : null; }
        }

        public double HorizontalGridLinesWidth
        {
            get { return this.HasGridLines(GridLinesVisibility.Horizontal) ? 1 : 0; }
        }

        public double VerticalGridLinesWidth
        {
            get { return this.HasGridLines(GridLinesVisibility.Vertical) ? 1 : 0; }
        }

        public double HorizontalOffset
        {
            get { return this.GridViewDataControl != null ? this.GridViewDataControl.HorizontalScrollOffset : 0; }
        }

        private bool HasGridLines(GridLinesVisibility lines)
        {
            GridViewDataControl grid = this.GridViewDataControl;
            return grid != null && (grid.GridLinesVisibility == lines || grid.GridLinesVisibility == GridLinesVisibility.Both);
        }
    }

    public partial class GridViewNewRow
    {
        /// <summary>
        /// The new item is dropped and the row leaves edit mode.
        /// </summary>
        public void CancelEdit()
        {
            GridViewDataControl grid = this.GridViewDataControl;
            if (grid != null && grid.Items.IsAddingNew)
            {
                grid.Items.CancelNew();
            }

            this.SetOutOfEditMode();
        }
    }

    public partial class GridViewGroupFooterRow
    {
        /// <summary>
        /// The group whose footer the row shows.
        /// </summary>
        public IGroup Group
        {
            get
            {
                var rowItem = this.Item as GroupRowItem;
                return rowItem != null ? rowItem.Group : this.Item as IGroup;
            }
        }
    }

    /// <summary>
    /// A row of merged (column group) headers at one level.
    /// </summary>
    public partial class GridViewColumnGroupRow
    {
        internal GridViewColumnGroupRow(ColumnGroupRowItem level)
        {
            this.Level = level;
        }

        internal ColumnGroupRowItem Level { get; private set; }

        /// <summary>
        /// The merged header that starts at the display index.
        /// </summary>
        internal override IColumnElement ColumnFromDisplayIndex(int displayIndex)
        {
            return this.Level.CommonColumnHeaderInfos.OrderBy(c => c.DisplayIndex).ElementAtOrDefault(displayIndex);
        }

        /// <summary>
        /// Column widths changed: the headers measure again.
        /// </summary>
        internal void NotifyColumnWidthChanged()
        {
            if (this.CellsPresenter != null && this.CellsPresenter.GridViewCellsPanel != null)
            {
                this.CellsPresenter.GridViewCellsPanel.InvalidateMeasure();
            }

            this.InvalidateMeasure();
        }
    }

    /// <summary>
    /// Presents the cells of a row (or of a group header's aggregates) through its cells panel.
    /// </summary>
    public partial class DataCellsPresenter : ItemsControl
    {
        /// <summary>
        /// The cells panel, which registers itself here.
        /// </summary>
        internal Panel ItemsHost { get; set; }

        internal GridViewCellsPanel GridViewCellsPanel
        {
            get { return this.ItemsHost as GridViewCellsPanel; }
        }

        /// <summary>
        /// The row the presenter belongs to.
        /// </summary>
        internal GridViewRowItem RadRowItem
        {
            get { return this.TemplatedParent as GridViewRowItem ?? this.FindAncestor<GridViewRowItem>(); }
        }

        private GroupHeaderRow groupRow;

        /// <summary>
        /// The group header row the presenter shows aggregates in, if any.
        /// </summary>
        internal GroupHeaderRow GroupRow
        {
            get { return this.groupRow ?? this.TemplatedParent as GroupHeaderRow ?? this.FindAncestor<GroupHeaderRow>(); }
            set { this.groupRow = value; }
        }

        /// <summary>
        /// The item of the presenter's row.
        /// </summary>
        internal object Item
        {
            get { return this.RadRowItem != null ? this.RadRowItem.Item : this.DataContext; }
        }

        private T FindAncestor<T>() where T : DependencyObject
        {
            DependencyObject parent = VisualTreeHelper.GetParent(this);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent as T;
        }
    }

    /// <summary>
    /// Shows, while scrolling with the thumb, the item or group the scroll has reached.
    /// </summary>
    public partial class ScrollPositionIndicator
    {
        internal void UpdateDataItem(object dataItem)
        {
            this.Content = dataItem;
        }

        internal void UpdateGroupItem(IGroup group)
        {
            this.Content = group;
        }
    }

    public partial class GridViewMergedCell
    {
        public static readonly DependencyProperty IsCurrentProperty =
            DependencyProperty.Register("IsCurrent", typeof(bool), typeof(GridViewMergedCell), new PropertyMetadata(false));

        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(GridViewMergedCell), new PropertyMetadata(false));

        public bool IsCurrent
        {
            get { return (bool)this.GetValue(IsCurrentProperty); }
            set { this.SetValue(IsCurrentProperty, value); }
        }

        public bool IsInEditMode
        {
            get { return (bool)this.GetValue(IsInEditModeProperty); }
            set { this.SetValue(IsInEditModeProperty, value); }
        }
    }

    public partial class GridViewFooterCell
    {
        internal string GetBaseControlItemStatus()
        {
            return string.Format("{0}!#", this.Column != null ? this.Column.UniqueName : string.Empty);
        }
    }

    public partial class GridViewGroupFooterCell
    {
        internal string GetBaseControlItemStatus()
        {
            return string.Format("{0}!#", this.Column != null ? this.Column.UniqueName : string.Empty);
        }
    }

    internal static class StyleKeyExtensions
    {
        public static void SetDefaultStyleKey(this FrameworkElement element, Type type)
        {
            StyleManager.SetDefaultStyleKey(element, type);
        }
    }
}
