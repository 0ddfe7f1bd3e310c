using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// When Tab stops on a column's cells.
    /// </summary>
    [Flags]
    public enum GridViewTabStop
    {
        None = 0,
        StopInViewMode = 1,
        StopInEditMode = 2,
        Default = StopInViewMode | StopInEditMode
    }

    /// <summary>
    /// Flag tests of the grid's combined enums.
    /// </summary>
    internal static class GridViewFlagExtensions
    {
        public static bool IsGridViewTabStopSet(this GridViewTabStop value, GridViewTabStop flag)
        {
            return (value & flag) == flag;
        }

        public static bool IsGridViewValidationModeSet(this GridViewValidationMode value, GridViewValidationMode flag)
        {
            return (value & flag) == flag;
        }

        public static bool IsGridViewValidationTypeSet(this GridViewValidationType value, GridViewValidationType flag)
        {
            return (value & flag) == flag;
        }

        public static bool IsGridViewEditTriggerSet(this GridViewEditTriggers value, GridViewEditTriggers flag)
        {
            return (value & flag) == flag;
        }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The columns of a grid, in declaration order.
    /// </summary>
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        /// <summary>
        /// The column of the unique name, or null.
        /// </summary>
        public GridViewColumn this[string uniqueName]
        {
            get
            {
                foreach (GridViewColumn column in this)
                {
                    if (column.UniqueName == uniqueName)
                    {
                        return column;
                    }
                }
                return null;
            }
        }
    }

    public partial class GridViewColumn
    {
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(GridViewColumn), new PropertyMetadata(false, OnColumnPropertyChanged));

        public static readonly DependencyProperty IsSortableProperty =
            DependencyProperty.Register("IsSortable", typeof(bool), typeof(GridViewColumn), new PropertyMetadata(true, OnColumnPropertyChanged));

        public static readonly DependencyProperty IsResizableProperty =
            DependencyProperty.Register("IsResizable", typeof(bool), typeof(GridViewColumn), new PropertyMetadata(true, OnColumnPropertyChanged));

        public static readonly DependencyProperty IsCustomSortingEnabledProperty =
            DependencyProperty.Register("IsCustomSortingEnabled", typeof(bool), typeof(GridViewColumn), new PropertyMetadata(false, OnColumnPropertyChanged));

        public static readonly DependencyProperty ShowColumnWhenGroupedProperty =
            DependencyProperty.Register("ShowColumnWhenGrouped", typeof(bool), typeof(GridViewColumn), new PropertyMetadata(true, OnColumnPropertyChanged));

        public static readonly DependencyProperty ShowToolTipOnTrimmedTextProperty =
            DependencyProperty.Register("ShowToolTipOnTrimmedText", typeof(bool?), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty SortMemberPathProperty =
            DependencyProperty.Register("SortMemberPath", typeof(string), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty GroupMemberPathProperty =
            DependencyProperty.Register("GroupMemberPath", typeof(string), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty GroupHeaderFormatStringProperty =
            DependencyProperty.Register("GroupHeaderFormatString", typeof(string), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty GroupHeaderTemplateProperty =
            DependencyProperty.Register("GroupHeaderTemplate", typeof(DataTemplate), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty GroupHeaderTemplateSelectorProperty =
            DependencyProperty.Register("GroupHeaderTemplateSelector", typeof(DataTemplateSelector), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty ToolTipTemplateProperty =
            DependencyProperty.Register("ToolTipTemplate", typeof(DataTemplate), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        public static readonly DependencyProperty SortingStateProperty =
            DependencyProperty.Register("SortingState", typeof(SortingState), typeof(GridViewColumn), new PropertyMetadata(SortingState.None, OnColumnPropertyChanged));

        public static readonly DependencyProperty SortingIndexProperty =
            DependencyProperty.Register("SortingIndex", typeof(int), typeof(GridViewColumn), new PropertyMetadata(-1, OnColumnPropertyChanged));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(GridViewColumn), new PropertyMetadata(false, OnColumnPropertyChanged));

        public static readonly DependencyProperty TabStopModeProperty =
            DependencyProperty.Register("TabStopMode", typeof(GridViewTabStop), typeof(GridViewColumn), new PropertyMetadata(GridViewTabStop.Default, OnColumnPropertyChanged));

        public static readonly DependencyProperty ColumnGroupNameProperty =
            DependencyProperty.Register("ColumnGroupName", typeof(string), typeof(GridViewColumn), new PropertyMetadata(null, OnColumnPropertyChanged));

        private AggregateFunctionCollection aggregateFunctions;
        private List<CommonColumnHeaderInfo> commonHeaderInfos;

        public bool IsReadOnly
        {
            get { return (bool)this.GetValue(IsReadOnlyProperty); }
            set { this.SetValue(IsReadOnlyProperty, value); }
        }

        public bool IsSortable
        {
            get { return (bool)this.GetValue(IsSortableProperty); }
            set { this.SetValue(IsSortableProperty, value); }
        }

        public bool IsResizable
        {
            get { return (bool)this.GetValue(IsResizableProperty); }
            set { this.SetValue(IsResizableProperty, value); }
        }

        public bool IsCustomSortingEnabled
        {
            get { return (bool)this.GetValue(IsCustomSortingEnabledProperty); }
            set { this.SetValue(IsCustomSortingEnabledProperty, value); }
        }

        public bool ShowColumnWhenGrouped
        {
            get { return (bool)this.GetValue(ShowColumnWhenGroupedProperty); }
            set { this.SetValue(ShowColumnWhenGroupedProperty, value); }
        }

        /// <summary>
        /// Null leaves the choice to the grid.
        /// </summary>
        public bool? ShowToolTipOnTrimmedText
        {
            get { return (bool?)this.GetValue(ShowToolTipOnTrimmedTextProperty); }
            set { this.SetValue(ShowToolTipOnTrimmedTextProperty, value); }
        }

        public string SortMemberPath
        {
            get { return (string)this.GetValue(SortMemberPathProperty); }
            set { this.SetValue(SortMemberPathProperty, value); }
        }

        public string GroupMemberPath
        {
            get { return (string)this.GetValue(GroupMemberPathProperty); }
            set { this.SetValue(GroupMemberPathProperty, value); }
        }

        public string GroupHeaderFormatString
        {
            get { return (string)this.GetValue(GroupHeaderFormatStringProperty); }
            set { this.SetValue(GroupHeaderFormatStringProperty, value); }
        }

        public DataTemplate GroupHeaderTemplate
        {
            get { return (DataTemplate)this.GetValue(GroupHeaderTemplateProperty); }
            set { this.SetValue(GroupHeaderTemplateProperty, value); }
        }

        public DataTemplateSelector GroupHeaderTemplateSelector
        {
            get { return (DataTemplateSelector)this.GetValue(GroupHeaderTemplateSelectorProperty); }
            set { this.SetValue(GroupHeaderTemplateSelectorProperty, value); }
        }

        public DataTemplate ToolTipTemplate
        {
            get { return (DataTemplate)this.GetValue(ToolTipTemplateProperty); }
            set { this.SetValue(ToolTipTemplateProperty, value); }
        }

        public SortingState SortingState
        {
            get { return (SortingState)this.GetValue(SortingStateProperty); }
            set { this.SetValue(SortingStateProperty, value); }
        }

        /// <summary>
        /// The position of the column's sort among the grid's sorts; -1 when it doesn't sort.
        /// </summary>
        public int SortingIndex
        {
            get { return (int)this.GetValue(SortingIndexProperty); }
            set { this.SetValue(SortingIndexProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        public GridViewTabStop TabStopMode
        {
            get { return (GridViewTabStop)this.GetValue(TabStopModeProperty); }
            set { this.SetValue(TabStopModeProperty, value); }
        }

        /// <summary>
        /// The name of the merged header group the column sits under.
        /// </summary>
        public string ColumnGroupName
        {
            get { return (string)this.GetValue(ColumnGroupNameProperty); }
            set { this.SetValue(ColumnGroupNameProperty, value); }
        }

        /// <summary>
        /// The merged header group found for ColumnGroupName.
        /// </summary>
        internal GridViewColumnGroup ColumnGroup { get; set; }

        /// <summary>
        /// The merged headers above the column, one per header level.
        /// </summary>
        internal List<CommonColumnHeaderInfo> CommonHeaderInfos
        {
            get
            {
                if (this.commonHeaderInfos == null)
                {
                    this.commonHeaderInfos = new List<CommonColumnHeaderInfo>();
                }

                return this.commonHeaderInfos;
            }
        }

        /// <summary>
        /// True for columns the grid made from the items' properties.
        /// </summary>
        public bool IsAutoGenerated { get; internal set; }

        /// <summary>
        /// Set while the cell selection changes many cells of the column at once.
        /// </summary>
        internal bool ColumnSelectionIsSuspended { get; set; }

        public AggregateFunctionCollection AggregateFunctions
        {
            get
            {
                if (this.aggregateFunctions == null)
                {
                    this.aggregateFunctions = new AggregateFunctionCollection();
                }

                return this.aggregateFunctions;
            }
        }

        /// <summary>
        /// The member the column sorts by: SortMemberPath, else the unique name.
        /// </summary>
        public virtual string EffectiveSortMemberPath
        {
            get { return !string.IsNullOrEmpty(this.SortMemberPath) ? this.SortMemberPath : this.UniqueName; }
        }

        /// <summary>
        /// The member the column groups by: GroupMemberPath, else the sort member.
        /// </summary>
        public virtual string EffectiveGroupMemberPath
        {
            get { return !string.IsNullOrEmpty(this.GroupMemberPath) ? this.GroupMemberPath : this.EffectiveSortMemberPath; }
        }

        /// <summary>
        /// The format of the column's group headers; "{0}" shows the key as it is.
        /// </summary>
        public virtual string EffectiveGroupHeaderFormatString
        {
            get { return !string.IsNullOrEmpty(this.GroupHeaderFormatString) ? this.GroupHeaderFormatString : "{0}"; }
        }

        /// <summary>
        /// A plain column edits only through its edit template, when neither it nor its grid is
        /// read-only.
        /// </summary>
        public virtual bool CanEdit(object item)
        {
            return !this.IsReadOnly && this.CellEditTemplate != null && (this.DataControl == null || !this.DataControl.IsReadOnly);
        }

        /// <summary>
        /// The column sorts when it is sortable and has a member to sort by.
        /// </summary>
        public virtual bool CanSort()
        {
            return this.IsSortable && !string.IsNullOrEmpty(this.EffectiveSortMemberPath);
        }

        /// <summary>
        /// True when the property has no value of its own on the element.
        /// </summary>
        internal static bool HasDefaultValue(DependencyProperty property, DependencyObject element)
        {
            return element.ReadLocalValue(property) == DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// A column without a width of its own takes the grid's column width; the shown width is
        /// kept between MinWidth and MaxWidth.
        /// </summary>
        internal void UpdateProperties()
        {
            if (this.DataControl != null && HasDefaultValue(WidthProperty, this))
            {
                this.Width = this.DataControl.ColumnWidth;
            }

            if (!double.IsNaN(this.ActualWidth))
            {
                this.ActualWidth = Math.Max(this.MinWidth, Math.Min(this.MaxWidth, this.ActualWidth));
            }
        }

        /// <summary>
        /// A column sized to its header or cells keeps the widest width measured so far.
        /// </summary>
        internal void UpdateDesiredWidthOnAutoColumns(bool isHeader, double desiredWidth)
        {
            GridViewLength width = this.Width;
            bool sizesToThis = width.IsAuto || (isHeader && width.IsSizeToHeader) || (!isHeader && width.IsSizeToCells);
            if (!sizesToThis)
            {
                return;
            }

            double desired = double.IsNaN(width.DesiredValue) ? desiredWidth : Math.Max(width.DesiredValue, desiredWidth);
            desired = Math.Max(this.MinWidth, Math.Min(this.MaxWidth, desired));
            if (desired != width.DesiredValue)
            {
                this.Width = new GridViewLength(width.Value, width.UnitType, desired, desired);
            }
        }

        /// <summary>
        /// Re-reads what the column takes from the items (a bound column's member type).
        /// </summary>
        internal virtual void RefreshDataRelatedProperties()
        {
        }

        /// <summary>
        /// A plain column's cell elements take nothing from the column's properties.
        /// </summary>
        internal virtual void RefreshCellElement(FrameworkElement element, DependencyProperty property)
        {
        }

        /// <summary>
        /// The results of the column's aggregate functions over the group.
        /// </summary>
        internal IEnumerable<AggregateResult> GetAggregateResults(QueryableCollectionViewGroup group)
        {
            if (group == null || this.aggregateFunctions == null)
            {
                return Enumerable.Empty<AggregateResult>();
            }

            return this.aggregateFunctions.Select(function => function.Calculate(group.Items)).ToList();
        }

        /// <summary>
        /// The distinct values of the column's cells, ordered, at most maximumValueCount of them
        /// (null for all); with filter set, only the items the grid's filters let through.
        /// </summary>
        protected internal virtual IEnumerable GetDistinctValuesCore(IQueryable source, bool filter, int? maximumValueCount)
        {
            if (filter && this.DataControl != null)
            {
                source = source.Where(this.DataControl.FilterDescriptors);
            }

            IQueryable values = this.SortDistinctValues(source);
            IEnumerable<object> distinct = values.Cast<object>().Select(item => this.GetCellContent(item)).Distinct();
            return maximumValueCount.HasValue ? distinct.Take(maximumValueCount.Value).ToList() : distinct.ToList();
        }
    }
}
