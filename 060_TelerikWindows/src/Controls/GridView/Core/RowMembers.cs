using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The item of a row container (its data context), and whether the row is selected or current.
    /// </summary>
    public abstract partial class RadRowItem
    {
        public static readonly DependencyProperty ItemProperty =
            DependencyProperty.Register("Item", typeof(object), typeof(RadRowItem), new PropertyMetadata(null, (d, e) => ((RadRowItem)d).DataContext = e.NewValue));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RadRowItem), new PropertyMetadata(false, (d, e) => ((RadRowItem)d).OnIsSelectedChanged((bool)e.NewValue)));

        public static readonly DependencyProperty IsCurrentProperty =
            DependencyProperty.Register("IsCurrent", typeof(bool), typeof(RadRowItem), new PropertyMetadata(false, (d, e) => ((RadRowItem)d).OnIsCurrentChanged((bool)e.NewValue)));

        public object Item
        {
            get { return this.GetValue(ItemProperty); }
            set { this.SetValue(ItemProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        public bool IsCurrent
        {
            get { return (bool)this.GetValue(IsCurrentProperty); }
            set { this.SetValue(IsCurrentProperty, value); }
        }

        protected virtual void OnIsSelectedChanged(bool newValue)
        {
        }

        protected virtual void OnIsCurrentChanged(bool newValue)
        {
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The cells a row has prepared, its grid, indent and hierarchy state; the virtualizing
    /// panel prepares, places and reuses it as a container.
    /// </summary>
    public abstract partial class GridViewRowItem : IVirtualizedContainer
    {
        public static readonly DependencyProperty IndentLevelProperty =
            DependencyProperty.Register("IndentLevel", typeof(int), typeof(GridViewRowItem), new PropertyMetadata(0));

        public static readonly DependencyProperty HasHierarchyProperty =
            DependencyProperty.Register("HasHierarchy", typeof(bool), typeof(GridViewRowItem), new PropertyMetadata(false));

        private readonly List<GridViewCellBase> cells = new List<GridViewCellBase>();
        private GridViewDataControl gridViewDataControl;

        /// <summary>
        /// The grid that prepared the row, else the grid the row sits in.
        /// </summary>
        public GridViewDataControl GridViewDataControl
        {
            get
            {
                if (this.gridViewDataControl != null)
                {
                    return this.gridViewDataControl;
                }

                DependencyObject parent = VisualTreeHelper.GetParent(this);
                while (parent != null && !(parent is GridViewDataControl))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }

                return parent as GridViewDataControl;
            }
            internal set { this.gridViewDataControl = value; }
        }

        public int IndentLevel
        {
            get { return (int)this.GetValue(IndentLevelProperty); }
            set { this.SetValue(IndentLevelProperty, value); }
        }

        public bool HasHierarchy
        {
            get { return (bool)this.GetValue(HasHierarchyProperty); }
            set { this.SetValue(HasHierarchyProperty, value); }
        }

        /// <summary>
        /// The cells prepared for the row, in the order they were prepared.
        /// </summary>
        public IList<GridViewCellBase> Cells
        {
            get { return this.cells; }
        }

        /// <summary>
        /// Set when the row's container was cleared for reuse, until it is prepared again.
        /// </summary>
        internal bool IsCleared { get; set; }

        /// <summary>
        /// Set when the row was prepared; the grid raises RowLoaded once and clears it.
        /// </summary>
        internal bool ShouldRaiseLoaded { get; set; }

        /// <summary>
        /// The width the row gives to what is not a column: the indent and the row indicator.
        /// </summary>
        internal double NonColumnElementsWidth { get; private set; }

        /// <summary>
        /// Where the panel places the row.
        /// </summary>
        public Point ArrangeLocation { get; set; }

        bool IVirtualizedContainer.ShouldNotRecycle
        {
            get { return false; }
        }

        bool IVirtualizedContainer.ShouldPrepare { get; set; }

        UIElement IVirtualizedContainer.Container
        {
            get { return this; }
        }

        Type IVirtualizedContainer.ContainerType
        {
            get { return this.GetType(); }
        }

        /// <summary>
        /// A data row is prepared by its grid; other rows (footers) just take the item.
        /// </summary>
        void IVirtualizedContainer.Prepare(object item, GridViewDataControl owner)
        {
            this.GridViewDataControl = owner;
            if (this is GridViewRow)
            {
                owner.PrepareContainerForItemInternal(this, item);
            }
            else
            {
                this.Item = item;
            }
        }

        void IVirtualizedContainer.Clear(GridViewDataControl owner)
        {
            if (this is GridViewRow)
            {
                owner.ClearContainerForItemInternal(this, this.Item);
            }
            else
            {
                this.ClearValue(ItemProperty);
            }
        }

        internal void SetNonColumnElementsWidth()
        {
            GridViewDataControl grid = this.GridViewDataControl;
            this.NonColumnElementsWidth = grid != null ? grid.NonColumnElementsWidth : 0;
        }

        /// <summary>
        /// The column (or, in a merged header row, the header) laid out at the display index.
        /// </summary>
        internal virtual IColumnElement ColumnFromDisplayIndex(int displayIndex)
        {
            GridViewDataControl grid = this.GridViewDataControl;
            return grid != null ? grid.InternalColumns.ColumnFromDisplayIndex(displayIndex) : null;
        }

        /// <summary>
        /// The prepared cell of the column at the display index, if it is realized.
        /// </summary>
        internal GridViewCellBase TryGetCell(int displayIndex)
        {
            IColumnElement column = this.ColumnFromDisplayIndex(displayIndex);
            return column == null ? null : this.cells.FirstOrDefault(c => c.ColumnElement == column || c.Column == column);
        }

        /// <summary>
        /// The panel that holds the row's cells.
        /// </summary>
        internal Panel GetItemsPanel()
        {
            return this.CellsPresenter != null ? this.CellsPresenter.ItemsHost : null;
        }

        internal virtual void PrepareCell(GridViewCellBase cell, IColumnElement column)
        {
            cell.ParentRow = this;
            cell.ColumnElement = column;
            if (!this.cells.Contains(cell))
            {
                this.cells.Add(cell);
            }

            cell.UpdateGridLines();
            cell.UpdateCellValue();
        }

        /// <summary>
        /// Empties the cell before it shows another column or item.
        /// </summary>
        internal virtual void ClearCell(GridViewCellBase cell, IColumnElement column)
        {
            cell.ClearValue(ContentControl.ContentProperty);
            cell.ClearValue(ContentControl.ContentTemplateProperty);
        }

        /// <summary>
        /// Columns were added, removed or moved: cells of columns that left are dropped and the
        /// cells panel lays the row out again.
        /// </summary>
        internal virtual void OnColumnsChanged(IEnumerable columns, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            var remaining = columns.OfType<GridViewColumn>().ToList();
            foreach (var cell in this.cells.Where(c => c.Column != null && !remaining.Contains(c.Column)).ToList())
            {
                this.ClearCell(cell, cell.Column);
                this.cells.Remove(cell);
            }

            this.InvalidateMeasure();
        }

        internal FrameworkElement GetChildByName(string name)
        {
            return this.GetTemplateChild(name) as FrameworkElement;
        }

        /// <summary>
        /// A tap is passed to the cell under it.
        /// </summary>
        internal virtual void OnTapDown(Point position, int tapCount)
        {
            GridViewCellBase cell = this.CellAt(position);
            if (cell != null)
            {
                cell.OnTapDown(position, tapCount);
            }
        }

        internal virtual void OnTapUp(Point position)
        {
            GridViewCellBase cell = this.CellAt(position);
            if (cell != null)
            {
                cell.OnTapUp(position);
            }
        }

        private GridViewCellBase CellAt(Point position)
        {
            return this.cells.FirstOrDefault(c => c.IsVisible && new Rect(c.TranslatePoint(new Point(), this), c.RenderSize).Contains(position));
        }

        /// <summary>
        /// Runs the actions that waited for the next arrange, once each.
        /// </summary>
        internal static void Notify(WeakReferenceList<Action> tokens)
        {
            var actions = tokens.ToList();
            tokens.Clear();
            foreach (Action action in actions)
            {
                action();
            }
        }
    }

    /// <summary>
    /// The row of a data item: editing, validation errors, details and hierarchy.
    /// </summary>
    public partial class GridViewRow
    {
        public static readonly DependencyProperty DetailsVisibilityProperty =
            DependencyProperty.Register("DetailsVisibility", typeof(Visibility?), typeof(GridViewRow), new PropertyMetadata(null, (d, e) => ((GridViewRow)d).UpdateDetailsProvider()));

        public static readonly DependencyProperty ErrorsProperty =
            DependencyProperty.Register("Errors", typeof(IEnumerable), typeof(GridViewRow), new PropertyMetadata(null));

        public static readonly DependencyProperty IsExpandableProperty =
            DependencyProperty.Register("IsExpandable", typeof(bool), typeof(GridViewRow), new PropertyMetadata(false));

        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(bool), typeof(GridViewRow), new PropertyMetadata(false, (d, e) => ((GridViewRow)d).OnIsExpandedChanged()));

        public static readonly DependencyProperty IsPinnedProperty =
            DependencyProperty.Register("IsPinned", typeof(bool), typeof(GridViewRow), new PropertyMetadata(false));

        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register("IsValid", typeof(bool), typeof(GridViewRow), new PropertyMetadata(true));

        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(GridViewRow), new PropertyMetadata(false));

        public static readonly DependencyProperty DisplayVisualCuesProperty =
            DependencyProperty.Register("DisplayVisualCues", typeof(bool), typeof(GridViewRow), new PropertyMetadata(true));

        private IEnumerable dataErrors;
        private IEnumerable userErrors;
        private bool isRowValid = true;
        private bool hasInvalidCells;
        private int suspendCount;

        public Visibility? DetailsVisibility
        {
            get { return (Visibility?)this.GetValue(DetailsVisibilityProperty); }
            set { this.SetValue(DetailsVisibilityProperty, value); }
        }

        /// <summary>
        /// The row's errors: those of its data item, then those the validation handlers gave.
        /// </summary>
        public IEnumerable Errors
        {
            get { return (IEnumerable)this.GetValue(ErrorsProperty); }
            private set { this.SetValue(ErrorsProperty, value); }
        }

        public bool IsExpandable
        {
            get { return (bool)this.GetValue(IsExpandableProperty); }
            set { this.SetValue(IsExpandableProperty, value); }
        }

        public bool IsExpanded
        {
            get { return (bool)this.GetValue(IsExpandedProperty); }
            set { this.SetValue(IsExpandedProperty, value); }
        }

        public bool IsPinned
        {
            get { return (bool)this.GetValue(IsPinnedProperty); }
            set { this.SetValue(IsPinnedProperty, value); }
        }

        public bool IsValid
        {
            get { return (bool)this.GetValue(IsValidProperty); }
            private set { this.SetValue(IsValidProperty, value); }
        }

        public bool IsInEditMode
        {
            get { return (bool)this.GetValue(IsInEditModeProperty); }
            internal set { this.SetValue(IsInEditModeProperty, value); }
        }

        public bool DisplayVisualCues
        {
            get { return (bool)this.GetValue(DisplayVisualCuesProperty); }
            set { this.SetValue(DisplayVisualCuesProperty, value); }
        }

        /// <summary>
        /// Set by the grid when the row takes the last alternation index.
        /// </summary>
        public bool IsAlternating { get; internal set; }

        public ActionOnLostFocus ActionOnLostFocus
        {
            get { return this.GridViewDataControl != null ? this.GridViewDataControl.ActionOnLostFocus : default(ActionOnLostFocus); }
        }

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

        internal IEnumerable DataErrors
        {
            get { return this.dataErrors; }
            set { this.dataErrors = value; this.UpdateErrors(); }
        }

        internal IEnumerable UserErrors
        {
            get { return this.userErrors; }
            set { this.userErrors = value; this.UpdateErrors(); }
        }

        internal bool IsRowValid
        {
            get { return this.isRowValid; }
            set { this.isRowValid = value; this.UpdateIsValid(); }
        }

        internal bool HasInvalidCells
        {
            get { return this.hasInvalidCells; }
            set { this.hasInvalidCells = value; this.UpdateIsValid(); }
        }

        /// <summary>
        /// The tooltip the row had before errors were shown on it.
        /// </summary>
        internal object ToolTipCache { get; set; }

        public DetailsPresenter DetailsPresenter
        {
            get { return this.GetTemplateChild("PART_DetailsPresenter") as DetailsPresenter; }
        }

        internal ContentPresenter HierarchyChildPresenter
        {
            get { return this.GetTemplateChild("PART_HierarchyChildPresenter") as ContentPresenter; }
        }

        /// <summary>
        /// The grids shown in the row's hierarchy child presenter.
        /// </summary>
        internal IList<GridViewDataControl> ChildDataControls
        {
            get
            {
                var presenter = this.HierarchyChildPresenter;
                var result = new List<GridViewDataControl>();
                if (presenter != null)
                {
                    CollectDataControls(presenter, result);
                }
                return result;
            }
        }

        /// <summary>
        /// The row's own template, else the grid's template or its selector's choice for the item.
        /// </summary>
        internal DataTemplate EffectiveDetailsTemplate
        {
            get
            {
                GridViewDataControl grid = this.GridViewDataControl;
                if (grid == null)
                {
                    return null;
                }

                return grid.RowDetailsTemplate ?? (grid.RowDetailsTemplateSelector != null ? grid.RowDetailsTemplateSelector.SelectTemplate(this.Item, this) : null);
            }
        }

        /// <summary>
        /// The row's own details visibility, else the one the grid's mode gives: visible for all
        /// rows, or for the selected ones only.
        /// </summary>
        internal Visibility EffectiveDetailsVisibility
        {
            get
            {
                if (this.DetailsVisibility.HasValue)
                {
                    return this.DetailsVisibility.Value;
                }

                GridViewDataControl grid = this.GridViewDataControl;
                if (grid == null || this.EffectiveDetailsTemplate == null)
                {
                    return Visibility.Collapsed;
                }

                switch (grid.RowDetailsVisibilityMode)
                {
                    case GridViewRowDetailsVisibilityMode.Visible:
                        return Visibility.Visible;
                    case GridViewRowDetailsVisibilityMode.VisibleWhenSelected:
                        return this.IsSelected ? Visibility.Visible : Visibility.Collapsed;
                    default:
                        return Visibility.Collapsed;
                }
            }
        }

        internal static bool AreRowsTheSame(GridViewRowItem first, GridViewRowItem second)
        {
            return first == second || (first != null && second != null && first.Item != null && object.Equals(first.Item, second.Item));
        }

        /// <summary>
        /// Makes the row show the item: its cells are prepared on the next measure.
        /// </summary>
        internal void PrepareRow(object item, GridViewDataControl owner)
        {
            this.GridViewDataControl = owner;
            this.Item = item;
            this.IsCleared = false;
            this.ShouldRaiseLoaded = true;
            this.UpdateGridLines();
            this.UpdateDetailsProvider();
            this.InvalidateMeasure();
        }

        internal void ClearRow(GridViewDataControl owner)
        {
            foreach (var cell in this.Cells.ToList())
            {
                this.ClearCell(cell, cell.Column);
            }

            this.Cells.Clear();
            this.IsCleared = true;
            this.IsInEditMode = false;
            this.DataErrors = null;
            this.UserErrors = null;
            this.isRowValid = true;
            this.hasInvalidCells = false;
            this.UpdateIsValid();
        }

        internal void ClearRowStyle(GridViewDataControl owner)
        {
            if (owner != null && this.Style != null && (this.Style == owner.RowStyle || this.Style == owner.AlternateRowStyle))
            {
                this.ClearValue(StyleProperty);
            }
        }

        internal void ClearIsCurrentProperty(bool clearCells)
        {
            this.ClearValue(IsCurrentProperty);
            if (clearCells)
            {
                foreach (GridViewCell cell in this.Cells.OfType<GridViewCell>())
                {
                    cell.ClearValue(GridViewCell.IsCurrentProperty);
                }
            }
        }

        internal void ClearIsSelectedProperty(bool clearCells)
        {
            this.ClearValue(IsSelectedProperty);
            if (clearCells)
            {
                foreach (GridViewCell cell in this.Cells.OfType<GridViewCell>())
                {
                    cell.ClearValue(GridViewCell.IsSelectedProperty);
                }
            }
        }

        internal void ClearDetailsProvider()
        {
            var presenter = this.DetailsPresenter;
            if (presenter != null)
            {
                presenter.ClearValue(ContentControl.ContentProperty);
            }
        }

        internal void ClearHierarchy()
        {
            var presenter = this.HierarchyChildPresenter;
            if (presenter != null)
            {
                presenter.ClearValue(ContentPresenter.ContentProperty);
            }

            this.SuspendHandlers();
            this.ClearValue(IsExpandedProperty);
            this.ResumeHandlers();
        }

        internal void UpdateDetailsProvider()
        {
            var presenter = this.DetailsPresenter;
            if (presenter != null)
            {
                presenter.ContentTemplate = this.EffectiveDetailsTemplate;
                presenter.Content = this.Item;
                presenter.Visibility = this.EffectiveDetailsVisibility;
            }
        }

        internal void PropagateRowDetailsStyle()
        {
            var presenter = this.DetailsPresenter;
            GridViewDataControl grid = this.GridViewDataControl;
            if (presenter != null && grid != null)
            {
                Style style = grid.RowDetailsStyle ?? (grid.RowDetailsStyleSelector != null ? grid.RowDetailsStyleSelector.SelectStyle(this.Item, presenter) : null);
                if (style != null)
                {
                    presenter.Style = style;
                }
                else
                {
                    presenter.ClearValue(StyleProperty);
                }
            }
        }

        internal void ApplyHierarchyExpandButtonStyle()
        {
            GridViewDataControl grid = this.GridViewDataControl;
            var button = this.GetTemplateChild("PART_HierarchyExpandButton") as FrameworkElement;
            if (grid != null && button != null)
            {
                Style style = grid.HierarchyExpandButtonStyle ?? (grid.HierarchyExpandButtonStyleSelector != null ? grid.HierarchyExpandButtonStyleSelector.SelectStyle(this.Item, button) : null);
                if (style != null)
                {
                    button.Style = style;
                }
            }
        }

        /// <summary>
        /// Shows the grid's hierarchy child template for the item in the child presenter.
        /// </summary>
        internal void PopulateHierarchyContent()
        {
            var presenter = this.HierarchyChildPresenter;
            GridViewDataControl grid = this.GridViewDataControl;
            if (presenter != null && grid != null && this.IsExpanded)
            {
                presenter.ContentTemplate = grid.HierarchyChildTemplate ?? (grid.HierarchyChildTemplateSelector != null ? grid.HierarchyChildTemplateSelector.SelectTemplate(this.Item, presenter) : null);
                presenter.Content = this.Item;
            }
        }

        internal void UpdateGridLines()
        {
            foreach (var cell in this.Cells)
            {
                cell.UpdateGridLines();
            }
        }

        internal void UpdateDisplayOfVisualCues()
        {
            this.DisplayVisualCues = this.GridViewDataControl == null || this.GridViewDataControl.RowIndicatorVisibility == Visibility.Visible;
        }

        internal void UpdateCurrentCell()
        {
            GridViewDataControl grid = this.GridViewDataControl;
            if (grid == null)
            {
                return;
            }

            foreach (GridViewCell cell in this.Cells.OfType<GridViewCell>())
            {
                cell.SyncIsCurrent(grid.CurrentCellInfo != null && GridViewCell.AreCellsTheSame(cell, grid.CurrentCellInfo));
            }
        }

        /// <summary>
        /// The bound values of the row's cells are read again from the item.
        /// </summary>
        internal void ForceDataItemUpdate()
        {
            foreach (var cell in this.Cells)
            {
                cell.UpdateCellValue();
            }
        }

        /// <summary>
        /// Properties of the item changed: the cells bound to them show the new values (all
        /// cells for an empty name).
        /// </summary>
        internal void ProcessDataItemPropertyChanged(GridViewDataControl owner, object sender, string propertyName)
        {
            this.ProcessDataItemPropertyChanged(owner, sender, new[] { propertyName });
        }

        internal void ProcessDataItemPropertyChanged(GridViewDataControl owner, object sender, IEnumerable<string> propertyNames)
        {
            var names = propertyNames != null ? propertyNames.ToList() : new List<string>();
            foreach (GridViewCell cell in this.Cells.OfType<GridViewCell>())
            {
                if (names.Count == 0 || names.Any(string.IsNullOrEmpty) || (cell.DataColumn != null && names.Contains(cell.DataColumn.GetDataMemberName())))
                {
                    cell.UpdateCellValue();
                }
            }
        }

        internal bool TryGetCellFromPropertyName(string propertyName, out GridViewCell cell)
        {
            cell = this.GetCellFromPropertyName(propertyName);
            return cell != null;
        }

        internal GridViewCell GetCellFromPropertyName(string propertyName)
        {
            return this.Cells.OfType<GridViewCell>().FirstOrDefault(c => c.DataColumn != null && c.DataColumn.GetDataMemberName() == propertyName);
        }

        /// <summary>
        /// The first column whose cell is invalid and validates in the mode.
        /// </summary>
        internal GridViewColumn GetFirstInvalidColumn(GridViewValidationMode mode)
        {
            return this.Cells.OfType<GridViewCell>()
                .Where(c => !c.IsValid && c.DataColumn != null && c.DataColumn.GetEffectiveValidationMode().IsGridViewValidationModeSet(mode))
                .OrderBy(c => c.Column.DisplayIndex)
                .Select(c => c.Column)
                .FirstOrDefault();
        }

        internal void ScrollCellIntoView(int columnIndex)
        {
            GridViewCellBase cell = this.TryGetCell(columnIndex);
            if (cell != null)
            {
                cell.BringIntoView();
            }
        }

        internal void MakeFirstEnabledCellCurrent()
        {
            GridViewDataControl grid = this.GridViewDataControl;
            GridViewCell cell = this.Cells.OfType<GridViewCell>().Where(c => c.IsEnabled && c.Column != null && c.Column.IsVisible).OrderBy(c => c.Column.DisplayIndex).FirstOrDefault();
            if (grid != null && cell != null)
            {
                grid.CurrentCellInfo = new GridViewCellInfo(cell);
            }
        }

        /// <summary>
        /// Starts editing the first cell that can edit, else the current one.
        /// </summary>
        public bool BeginEdit()
        {
            GridViewColumn column = this.Cells.OfType<GridViewCell>()
                .Where(c => c.IsCurrent && c.Column != null)
                .Select(c => c.Column)
                .FirstOrDefault() ?? this.Cells.OfType<GridViewCell>().Where(c => c.Column != null && !c.Column.IsReadOnly && c.Column.IsVisible).OrderBy(c => c.Column.DisplayIndex).Select(c => c.Column).FirstOrDefault();
            return this.BeginEditByColumn(column);
        }

        /// <summary>
        /// Commits the edit of the grid's current cell (the row's cell being edited); false when the grid keeps it.
        /// </summary>
        public bool CommitEdit()
        {
            GridViewDataControl grid = this.GridViewDataControl;
            return grid != null && grid.CommitEdit();
        }

        internal bool BeginEditByColumn(GridViewColumn column)
        {
            GridViewDataControl grid = this.GridViewDataControl;
            if (grid == null || column == null)
            {
                return false;
            }

            grid.CurrentCellInfo = new GridViewCellInfo(this.Item, column, grid);
            return grid.BeginEdit();
        }

        /// <summary>
        /// The row leaves edit mode and its cells show their values.
        /// </summary>
        internal void SetOutOfEditMode()
        {
            foreach (GridViewCell cell in this.Cells.OfType<GridViewCell>().Where(c => c.IsInEditMode))
            {
                cell.IsInEditMode = false;
            }

            this.IsInEditMode = false;
        }

        internal void RowEditFinalize()
        {
            this.SetOutOfEditMode();
            this.ForceDataItemUpdate();
        }

        internal void RaiseRowRelatedEditingEvent(RoutedEventArgs args)
        {
            GridViewDataControl grid = this.GridViewDataControl;
            if (grid != null)
            {
                grid.RaiseEvent(args);
            }
            else
            {
                this.RaiseEvent(args);
            }
        }

        /// <summary>
        /// While suspended, the row does not follow changes of its item.
        /// </summary>
        internal void SuspendHandlers()
        {
            this.suspendCount++;
        }

        internal void ResumeHandlers()
        {
            if (this.suspendCount > 0)
            {
                this.suspendCount--;
            }
        }

        private void OnIsExpandedChanged()
        {
            if (this.IsExpanded)
            {
                this.PopulateHierarchyContent();
            }

            // Values restored or cleared for a recycled row (handlers suspended) are no change of the row.
            if (this.suspendCount == 0 && this.GridViewDataControl != null)
            {
                this.GridViewDataControl.RaiseRowIsExpandedChanged(this);
            }
        }

        private bool HasGridLines(GridLinesVisibility lines)
        {
            GridViewDataControl grid = this.GridViewDataControl;
            return grid != null && (grid.GridLinesVisibility == lines || grid.GridLinesVisibility == GridLinesVisibility.Both);
        }

        private void UpdateErrors()
        {
            var errors = new List<object>();
            if (this.dataErrors != null)
            {
                errors.AddRange(this.dataErrors.Cast<object>());
            }
            if (this.userErrors != null)
            {
                errors.AddRange(this.userErrors.Cast<object>());
            }
            this.Errors = errors.Count > 0 ? errors : null;
            this.UpdateIsValid();
        }

        private void UpdateIsValid()
        {
            this.IsValid = this.isRowValid && !this.hasInvalidCells && this.Errors == null;
        }

        private static void CollectDataControls(DependencyObject element, List<GridViewDataControl> result)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                var grid = child as GridViewDataControl;
                if (grid != null)
                {
                    result.Add(grid);
                }
                else
                {
                    CollectDataControls(child, result);
                }
            }
        }
    }
}
