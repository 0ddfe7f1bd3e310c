using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public enum SortingState
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>
    /// A column of the grid: its header, width, order, visibility and the cells it makes (a plain column makes them
    /// from its cell template).
    /// </summary>
    public partial class GridViewColumn : FrameworkContentElement, INotifyPropertyChanged, IExportableColumn, IColumnElement
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty FooterProperty =
            DependencyProperty.Register("Footer", typeof(object), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register("Width", typeof(GridViewLength), typeof(GridViewColumn), new PropertyMetadata(GridViewLength.Auto, OnColumnPropertyChanged));

        public static readonly DependencyProperty MinWidthProperty =
            DependencyProperty.Register("MinWidth", typeof(double), typeof(GridViewColumn), new PropertyMetadata(20d, OnColumnPropertyChanged));

        public static readonly DependencyProperty MaxWidthProperty =
            DependencyProperty.Register("MaxWidth", typeof(double), typeof(GridViewColumn), new PropertyMetadata(double.PositiveInfinity, OnColumnPropertyChanged));

        public static readonly DependencyProperty ActualWidthProperty =
            DependencyProperty.Register("ActualWidth", typeof(double), typeof(GridViewColumn), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty DisplayIndexProperty =
            DependencyProperty.Register("DisplayIndex", typeof(int), typeof(GridViewColumn), new PropertyMetadata(-1, OnColumnPropertyChanged));

        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(GridViewColumn), new PropertyMetadata(true, OnColumnPropertyChanged));

        public static readonly DependencyProperty IsFrozenProperty =
            DependencyProperty.Register("IsFrozen", typeof(bool), typeof(GridViewColumn), new PropertyMetadata(false, OnColumnPropertyChanged));

        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(GridViewColumn), new PropertyMetadata(TextAlignment.Left, OnColumnPropertyChanged));

        public static readonly DependencyProperty UniqueNameProperty =
            DependencyProperty.Register("UniqueName", typeof(string), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty CellTemplateProperty =
            DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty CellTemplateSelectorProperty =
            DependencyProperty.Register("CellTemplateSelector", typeof(System.Windows.Controls.DataTemplateSelector), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty CellEditTemplateProperty =
            DependencyProperty.Register("CellEditTemplate", typeof(DataTemplate), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.Register("Background", typeof(System.Windows.Media.Brush), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public event PropertyChangedEventHandler PropertyChanged;

        public object Header
        {
            get { return this.GetValue(HeaderProperty); }
            set { this.SetValue(HeaderProperty, value); }
        }

        public object Footer
        {
            get { return this.GetValue(FooterProperty); }
            set { this.SetValue(FooterProperty, value); }
        }

        public GridViewLength Width
        {
            get { return (GridViewLength)this.GetValue(WidthProperty); }
            set { this.SetValue(WidthProperty, value); }
        }

        public double MinWidth
        {
            get { return (double)this.GetValue(MinWidthProperty); }
            set { this.SetValue(MinWidthProperty, value); }
        }

        public double MaxWidth
        {
            get { return (double)this.GetValue(MaxWidthProperty); }
            set { this.SetValue(MaxWidthProperty, value); }
        }

        /// <summary>
        /// The width the layout gave the column; NaN until it is laid out.
        /// </summary>
        public double ActualWidth
        {
            get { return (double)this.GetValue(ActualWidthProperty); }
            internal set { this.SetValue(ActualWidthProperty, value); }
        }

        public int DisplayIndex
        {
            get { return (int)this.GetValue(DisplayIndexProperty); }
            set { this.SetValue(DisplayIndexProperty, value); }
        }

        public bool IsVisible
        {
            get { return (bool)this.GetValue(IsVisibleProperty); }
            set { this.SetValue(IsVisibleProperty, value); }
        }

        public bool IsFrozen
        {
            get { return (bool)this.GetValue(IsFrozenProperty); }
            internal set { this.SetValue(IsFrozenProperty, value); }
        }

        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)this.GetValue(TextAlignmentProperty); }
            set { this.SetValue(TextAlignmentProperty, value); }
        }

        /// <summary>
        /// The name that finds the column; a bound column without one uses its member path.
        /// </summary>
        public virtual string UniqueName
        {
            get { return (string)this.GetValue(UniqueNameProperty); }
            set { this.SetValue(UniqueNameProperty, value); }
        }

        public DataTemplate CellTemplate
        {
            get { return (DataTemplate)this.GetValue(CellTemplateProperty); }
            set { this.SetValue(CellTemplateProperty, value); }
        }

        public System.Windows.Controls.DataTemplateSelector CellTemplateSelector
        {
            get { return (System.Windows.Controls.DataTemplateSelector)this.GetValue(CellTemplateSelectorProperty); }
            set { this.SetValue(CellTemplateSelectorProperty, value); }
        }

        public DataTemplate CellEditTemplate
        {
            get { return (DataTemplate)this.GetValue(CellEditTemplateProperty); }
            set { this.SetValue(CellEditTemplateProperty, value); }
        }

        public System.Windows.Media.Brush Background
        {
            get { return (System.Windows.Media.Brush)this.GetValue(BackgroundProperty); }
            set { this.SetValue(BackgroundProperty, value); }
        }

        /// <summary>
        /// The format of exported values; a bound column takes it from its binding.
        /// </summary>
        public virtual string DataFormatString
        {
            get { return null; }
        }

        /// <summary>
        /// The grid the column belongs to.
        /// </summary>
        public GridViewDataControl DataControl { get; internal set; }

        /// <summary>
        /// The value a cell of the item shows: for a plain column the item itself; bound columns
        /// read their member.
        /// </summary>
        protected internal virtual object GetCellContent(object item)
        {
            return item;
        }

        object IExportableColumn.GetCellContent(object item)
        {
            return this.GetCellContent(item);
        }

        /// <summary>
        /// The element a cell shows: the cell template applied to the item, or null.
        /// </summary>
        public virtual FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            DataTemplate template = this.CellTemplate;
            if (template == null && this.CellTemplateSelector != null)
            {
                template = this.CellTemplateSelector.SelectTemplate(dataItem, cell);
            }

            FrameworkElement element = null;
            if (template != null)
            {
                this.GenerateElementFromCellTemplate(cell, template, out element);
            }

            return element;
        }

        /// <summary>
        /// The element a cell edits with: the edit template applied to the item, or null.
        /// </summary>
        public virtual FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            FrameworkElement element = null;
            if (this.CellEditTemplate != null)
            {
                this.GenerateElementFromCellTemplate(cell, this.CellEditTemplate, out element);
            }

            return element;
        }

        protected internal virtual object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            return null;
        }

        public virtual void CopyPropertiesFrom(GridViewColumn source)
        {
            this.Header = source.Header;
            this.Footer = source.Footer;
            this.Width = source.Width;
            this.MinWidth = source.MinWidth;
            this.MaxWidth = source.MaxWidth;
            this.IsVisible = source.IsVisible;
            this.TextAlignment = source.TextAlignment;
            this.UniqueName = source.UniqueName;
            this.CellTemplate = source.CellTemplate;
            this.CellTemplateSelector = source.CellTemplateSelector;
            this.CellEditTemplate = source.CellEditTemplate;
            this.Background = source.Background;
        }

        /// <summary>
        /// What a group header of the column shows: the group key.
        /// </summary>
        internal virtual object GetGroupHeader(IGroup group)
        {
            return group != null ? group.Key : null;
        }

        /// <summary>
        /// Turns a value into what the column shows for it (grouping and filtering keys).
        /// </summary>
        internal virtual object PrepareValue(object value)
        {
            return value;
        }

        /// <summary>
        /// A plain column has no member to paste into.
        /// </summary>
        public virtual void OnPastingCellClipboardContent(object item, object value)
        {
        }

        /// <summary>
        /// Orders the distinct values shown in the column's filter.
        /// </summary>
        protected virtual IQueryable SortDistinctValues(IQueryable source)
        {
            return SortByValue(source);
        }

        /// <summary>
        /// Loads the template's content with the cell as its templated parent and the cell's item
        /// as data context.
        /// </summary>
        protected void GenerateElementFromCellTemplate(GridViewCell cell, DataTemplate template, out FrameworkElement element)
        {
            element = template.LoadContent() as FrameworkElement;
        }

        private static void OnColumnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GridViewColumn)d).OnPropertyChanged(e.Property.Name);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// A column bound to a member of the items through DataMemberBinding.
    /// </summary>
    public abstract partial class GridViewBoundColumnBase : GridViewColumn
    {
    }

    /// <summary>
    /// The grid's usual bound column.
    /// </summary>
    public partial class GridViewDataColumn : GridViewBoundColumnBase
    {
    }

    /// <summary>
    /// The grid's own list of its columns, in declaration order, with their display-order offsets.
    /// </summary>
    internal partial class GridViewColumnCollectionInternal : GridViewColumnCollection
    {
        private readonly List<int> displayIndexes = new List<int>();
        private IndexStorage indexStorage;
        private double? averageColumnWidth;

        public GridViewColumnCollectionInternal(GridViewDataControl owner)
        {
            this.Owner = owner;
        }

        public GridViewDataControl Owner { get; private set; }

        /// <summary>
        /// Column index by display index: with [2, 0, 1], the column at 2 is shown first.
        /// </summary>
        public List<int> DisplayIndexes
        {
            get { return this.displayIndexes; }
        }

        public bool DisplayIndexesCreated { get; private set; }

        /// <summary>
        /// Set while star widths wait to be worked out from the viewport.
        /// </summary>
        public bool ColumnWidthsCalculationPending { get; private set; }

        public bool RecreateColumnsBlockListForVirtualizedRows { get; set; }

        public bool RecreateColumnsBlockListForNonVirtualizedRows { get; set; }

        public int FirstVisibleDisplayIndex
        {
            get
            {
                this.EnsureDisplayIndexes();
                return Enumerable.Range(0, this.displayIndexes.Count).Where(i => this[this.displayIndexes[i]].IsVisible).DefaultIfEmpty(-1).First();
            }
        }

        public int LastVisibleDisplayIndex
        {
            get
            {
                this.EnsureDisplayIndexes();
                return Enumerable.Range(0, this.displayIndexes.Count).Where(i => this[this.displayIndexes[i]].IsVisible).DefaultIfEmpty(-1).Last();
            }
        }

        /// <summary>
        /// The widths of the columns in display order (0 for hidden ones), for offsets.
        /// </summary>
        public IndexStorage IndexStorage
        {
            get
            {
                if (this.indexStorage == null)
                {
                    this.EnsureDisplayIndexes();
                    this.indexStorage = new IndexStorage(this.Count, 0);
                    for (int i = 0; i < this.displayIndexes.Count; i++)
                    {
                        GridViewColumn column = this[this.displayIndexes[i]];
                        this.indexStorage.Update(i, column.IsVisible && !double.IsNaN(column.ActualWidth) ? column.ActualWidth : 0);
                    }
                }

                return this.indexStorage;
            }
        }

        /// <summary>
        /// The mean width of the visible columns that have one.
        /// </summary>
        internal double AverageColumnWidth
        {
            get
            {
                if (!this.averageColumnWidth.HasValue)
                {
                    var widths = this.Where(c => c.IsVisible && !double.IsNaN(c.ActualWidth)).Select(c => c.ActualWidth).ToList();
                    this.averageColumnWidth = widths.Count > 0 ? widths.Average() : 0;
                }

                return this.averageColumnWidth.Value;
            }
        }

        /// <summary>
        /// Gives each column without a display index the first free one, in declaration order,
        /// and builds the map from display index to column index.
        /// </summary>
        public void InitializeDisplayIndexes()
        {
            var taken = new HashSet<int>(this.Select(c => c.DisplayIndex).Where(i => i >= 0 && i < this.Count));
            int next = 0;
            foreach (GridViewColumn column in this.Where(c => c.DisplayIndex < 0 || c.DisplayIndex >= this.Count).ToList())
            {
                while (taken.Contains(next))
                {
                    next++;
                }

                column.DisplayIndex = next;
                taken.Add(next);
            }

            this.displayIndexes.Clear();
            this.displayIndexes.AddRange(Enumerable.Range(0, this.Count).OrderBy(i => this[i].DisplayIndex).ThenBy(i => i));
            this.DisplayIndexesCreated = true;
            this.indexStorage = null;
        }

        public void ClearDisplayIndexMap()
        {
            this.displayIndexes.Clear();
            this.DisplayIndexesCreated = false;
            this.indexStorage = null;
        }

        public GridViewColumn ColumnFromDisplayIndex(int displayIndex)
        {
            this.EnsureDisplayIndexes();
            return this[this.displayIndexes[displayIndex]];
        }

        /// <summary>
        /// A display index must name a slot of the columns (-1 leaves it to be assigned).
        /// </summary>
        public void CheckDisplayIndex(GridViewColumn column, int displayIndex)
        {
            if (displayIndex < -1 || displayIndex >= this.Count)
            {
                throw new ArgumentOutOfRangeException("displayIndex", string.Format("The DisplayIndex of column {0} must be between -1 and {1}.", column != null ? column.UniqueName : null, this.Count - 1));
            }
        }

        public void InvalidateAverageColumnWidth()
        {
            this.averageColumnWidth = null;
        }

        /// <summary>
        /// Column widths or visibility changed: offsets are worked out again, and with
        /// <paramref name="invalidateDisplayIndexes"/> the display order too.
        /// </summary>
        public void InvalidateColumn(bool invalidateDisplayIndexes)
        {
            this.indexStorage = null;
            this.averageColumnWidth = null;
            if (invalidateDisplayIndexes && this.DisplayIndexesCreated)
            {
                this.InitializeDisplayIndexes();
            }
        }

        public void InvalidateColumnWidthsCalculation()
        {
            this.ColumnWidthsCalculationPending = true;
            this.indexStorage = null;
        }

        /// <summary>
        /// Star columns share what the other visible columns leave of the available width, in
        /// proportion to their stars and within their minimum and maximum widths.
        /// </summary>
        public void SetColumnWidthsOnAvailableSpaceChange(double deltaWidth, double availableWidth)
        {
            var visible = this.Where(c => c.IsVisible).ToList();
            var stars = visible.Where(c => c.Width.IsStar).ToList();
            double used = visible.Except(stars).Sum(c => double.IsNaN(c.ActualWidth) ? 0 : c.ActualWidth);
            double starTotal = stars.Sum(c => c.Width.Value);
            double left = Math.Max(0, availableWidth - used);
            foreach (GridViewColumn column in stars)
            {
                double width = starTotal > 0 ? left * column.Width.Value / starTotal : 0;
                column.ActualWidth = Math.Max(column.MinWidth, Math.Min(column.MaxWidth, width));
            }

            this.ColumnWidthsCalculationPending = false;
            this.indexStorage = null;
            this.averageColumnWidth = null;
        }

        /// <summary>
        /// A property of the grid that columns take on (such as the column width) changed: the
        /// columns take it again and offsets are worked out anew.
        /// </summary>
        public void NotifyPropertyChanged(DependencyObject d, string propertyName, DependencyPropertyChangedEventArgs e, UpdateTarget target)
        {
            if (d != this.Owner)
            {
                return;
            }

            foreach (GridViewColumn column in this.ToList())
            {
                column.UpdateProperties();
            }

            this.InvalidateColumn(false);
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            this.indexStorage = null;
            if (this.DisplayIndexesCreated)
            {
                this.InitializeDisplayIndexes();
            }

            base.OnCollectionChanged(e);
        }

        private void EnsureDisplayIndexes()
        {
            if (!this.DisplayIndexesCreated || this.displayIndexes.Count != this.Count)
            {
                this.InitializeDisplayIndexes();
            }
        }
    }

    /// <summary>
    /// A cell named by its item and column; it need not be realized.
    /// </summary>
    public partial class GridViewCellInfo
    {
        public GridViewCellInfo(object item, GridViewColumn column)
            : this(item, column, column != null ? column.DataControl : null)
        {
        }

        public GridViewCellInfo(object item, GridViewColumn column, GridViewDataControl dataControl)
        {
            this.Item = item;
            this.Column = column;
            this.DataControl = dataControl;
        }

        public GridViewCellInfo(GridViewCell cell)
            : this(cell.DataContext, cell.Column, cell.ParentDataControl)
        {
        }

        public object Item { get; private set; }

        public GridViewColumn Column { get; private set; }

        internal GridViewDataControl DataControl { get; private set; }

        public override bool Equals(object obj)
        {
            GridViewCellInfo other = obj as GridViewCellInfo;
            return other != null && object.Equals(this.Item, other.Item) && object.Equals(this.Column, other.Column);
        }

        public override int GetHashCode()
        {
            return (this.Item != null ? this.Item.GetHashCode() : 0) ^ (this.Column != null ? this.Column.GetHashCode() : 0);
        }
    }
}

namespace Telerik.Windows.Controls
{
    using System.Linq;
    using System.Linq.Expressions;

    public partial class GridViewColumn
    {
        /// <summary>
        /// Orders the distinct values by themselves, ascending.
        /// </summary>
        private static IQueryable SortByValue(IQueryable source)
        {
            ParameterExpression value = Expression.Parameter(source.ElementType, "value");
            MethodCallExpression orderBy = Expression.Call(
                typeof(Queryable),
                "OrderBy",
                new[] { source.ElementType, source.ElementType },
                source.Expression,
                Expression.Quote(Expression.Lambda(value, value)));
            return source.Provider.CreateQuery(orderBy);
        }
    }
}
