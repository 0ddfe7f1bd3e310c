using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewHeaderCell
    {
        public static readonly RoutedEvent PreviewColumnsReorderingEvent =
            EventManager.RegisterRoutedEvent("PreviewColumnsReordering", RoutingStrategy.Bubble, typeof(EventHandler<CancelRoutedEventArgs>), typeof(GridViewHeaderCell));

        public static readonly RoutedEvent ColumnsReorderingEvent =
            EventManager.RegisterRoutedEvent("ColumnsReordering", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(GridViewHeaderCell));

        public static readonly DependencyProperty FilteringUIVisibilityProperty =
            DependencyProperty.Register("FilteringUIVisibility", typeof(Visibility), typeof(GridViewHeaderCell), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty FieldFilterControlVisibilityProperty =
            DependencyProperty.Register("FieldFilterControlVisibility", typeof(Visibility), typeof(GridViewHeaderCell), new PropertyMetadata(Visibility.Collapsed));

        public Visibility FilteringUIVisibility
        {
            get { return (Visibility)this.GetValue(FilteringUIVisibilityProperty); }
            set { this.SetValue(FilteringUIVisibilityProperty, value); }
        }

        public Visibility FieldFilterControlVisibility
        {
            get { return (Visibility)this.GetValue(FieldFilterControlVisibilityProperty); }
            set { this.SetValue(FieldFilterControlVisibilityProperty, value); }
        }

        public SortingState SortingState
        {
            get { return this.Column != null ? this.Column.SortingState : SortingState.None; }
        }

        /// <summary>
        /// Sorts the grid by the cell's column (adding to the current sort when asked).
        /// </summary>
        internal void RequestSort(bool appendToExisting)
        {
            GridViewDataControl grid = this.ParentDataControl;
            if (grid != null && this.Column != null && this.Column.CanSort())
            {
                grid.Sort(this.Column, appendToExisting);
            }
        }

        internal void Clear(GridViewColumn column)
        {
            this.ClearValue(FilteringUIVisibilityProperty);
            this.ClearValue(FieldFilterControlVisibilityProperty);
        }

        internal string GetBaseControlItemStatus()
        {
            return string.Format("{0}!#{1}!#", this.Column != null ? this.Column.UniqueName : string.Empty, this.SortingState);
        }
    }

    public partial class GridViewGroupPanelCell
    {
        public static readonly RoutedEvent RequestGroupActionEvent =
            EventManager.RegisterRoutedEvent("RequestGroupAction", RoutingStrategy.Bubble, typeof(EventHandler<RequestGroupActionEventArgs>), typeof(GridViewGroupPanelCell));

        /// <summary>
        /// The group descriptor the cell shows (its data context).
        /// </summary>
        internal IGroupDescriptor GroupDescriptor
        {
            get { return this.DataContext as IGroupDescriptor; }
        }

        public ListSortDirection? SortDirection
        {
            get { return this.GroupDescriptor != null ? this.GroupDescriptor.SortDirection : null; }
        }

        /// <summary>
        /// Asks the grid to sort or remove the cell's group.
        /// </summary>
        internal void RaiseRequestGroupAction(GroupingActionRequestType requestType)
        {
            this.RaiseEvent(new RequestGroupActionEventArgs(RequestGroupActionEvent, this, requestType, this.GroupDescriptor));
        }

        internal string GetBaseControlItemStatus()
        {
            return string.Format("{0}!#", this.SortDirection);
        }
    }

    public partial class FilteringControl
    {
        public static readonly DependencyProperty IsActiveProperty =
            DependencyProperty.Register("IsActive", typeof(bool), typeof(FilteringControl), new PropertyMetadata(false));

        public static readonly DependencyProperty DistinctFiltersVisibilityProperty =
            DependencyProperty.Register("DistinctFiltersVisibility", typeof(Visibility), typeof(FilteringControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty FieldFiltersVisibilityProperty =
            DependencyProperty.Register("FieldFiltersVisibility", typeof(Visibility), typeof(FilteringControl), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty FilterButtonVisibilityProperty =
            DependencyProperty.Register("FilterButtonVisibility", typeof(Visibility), typeof(FilteringControl), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Whether the column's filter is applied.
        /// </summary>
        public bool IsActive
        {
            get { return (bool)this.GetValue(IsActiveProperty); }
            set { this.SetValue(IsActiveProperty, value); }
        }

        public Visibility DistinctFiltersVisibility
        {
            get { return (Visibility)this.GetValue(DistinctFiltersVisibilityProperty); }
            set { this.SetValue(DistinctFiltersVisibilityProperty, value); }
        }

        public Visibility FieldFiltersVisibility
        {
            get { return (Visibility)this.GetValue(FieldFiltersVisibilityProperty); }
            set { this.SetValue(FieldFiltersVisibilityProperty, value); }
        }

        public Visibility FilterButtonVisibility
        {
            get { return (Visibility)this.GetValue(FilterButtonVisibilityProperty); }
            set { this.SetValue(FilterButtonVisibilityProperty, value); }
        }

        internal string GetBaseControlItemStatus()
        {
            return string.Format("{0}!#", this.IsActive);
        }
    }

    public partial class FilteringDropDown
    {
        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(FilteringDropDown), new PropertyMetadata(false));

        public static readonly DependencyProperty FunnelFillVisibilityProperty =
            DependencyProperty.Register("FunnelFillVisibility", typeof(Visibility), typeof(FilteringDropDown), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// The column whose filter the drop-down opens.
        /// </summary>
        public GridViewColumn Column { get; set; }

        public bool IsDropDownOpen
        {
            get { return (bool)this.GetValue(IsDropDownOpenProperty); }
            set { this.SetValue(IsDropDownOpenProperty, value); }
        }

        /// <summary>
        /// The filled funnel shows while the column is filtered.
        /// </summary>
        public Visibility FunnelFillVisibility
        {
            get { return (Visibility)this.GetValue(FunnelFillVisibilityProperty); }
            set { this.SetValue(FunnelFillVisibilityProperty, value); }
        }

        internal string GetBaseControlItemStatus()
        {
            return string.Format("{0}!#", this.IsDropDownOpen);
        }
    }

    public partial class FieldFilterControl
    {
        /// <summary>
        /// The column the field filter edits.
        /// </summary>
        public GridViewColumn Column { get; set; }

        internal string GetBaseControlItemStatus()
        {
            return string.Format("{0}!#", this.Column != null ? this.Column.UniqueName : string.Empty);
        }
    }

    public partial class FrozenColumnsSplitter
    {
        /// <summary>
        /// The grid whose frozen columns the splitter divides from the others.
        /// </summary>
        public GridViewDataControl ParentGrid
        {
            get { return this.ParentRow != null ? this.ParentRow.GridViewDataControl : null; }
        }

        public GridViewRowItem ParentRow
        {
            get
            {
                DependencyObject parent = VisualTreeHelper.GetParent(this);
                while (parent != null && !(parent is GridViewRowItem))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }

                return parent as GridViewRowItem;
            }
        }

        public double HorizontalOffset
        {
            get { return this.ParentGrid != null ? this.ParentGrid.HorizontalScrollOffset : 0; }
        }

        internal string GetBaseControlItemStatus()
        {
            return string.Format("{0}!#", this.HorizontalOffset);
        }
    }

    /// <summary>
    /// Shows the display value that a lookup column finds for a cell's value: the item of its
    /// items whose SelectedValuePath member equals the selected value.
    /// </summary>
    public partial class LookupElement : Selector
    {
    }

    internal static class FrameworkElementExtensions
    {
        /// <summary>
        /// The element shows no validation error template (the cell shows errors itself).
        /// </summary>
        public static FrameworkElement RemoveErrorTemplate(this FrameworkElement element)
        {
            if (element != null)
            {
                Validation.SetErrorTemplate(element, null);
            }

            return element;
        }

        public static void SetThemeFromParent(this FrameworkElement element, FrameworkElement parent)
        {
            StyleManager.SetThemeFromParent(element, parent);
        }
    }

    internal partial class ItemDataCellPresenterHeightStorage
    {
        private readonly Dictionary<object, double> heights = new Dictionary<object, double>();

        public void Clear()
        {
            this.heights.Clear();
        }
    }

    internal partial class MeasureData
    {
        /// <summary>
        /// The measure passes a real viewport (not an empty or infinite one).
        /// </summary>
        public bool HasViewport
        {
            get { return !this.Viewport.IsEmpty && !double.IsInfinity(this.Viewport.Width) && !double.IsInfinity(this.Viewport.Height); }
        }
    }

    internal partial class DragDropController
    {
        /// <summary>
        /// The group panel the grid's columns can be dragged to for grouping.
        /// </summary>
        internal GridViewGroupPanel GroupPanel { get; private set; }

        internal void TrackGroupPanel(GridViewGroupPanel groupPanel)
        {
            this.GroupPanel = groupPanel;
        }
    }

    public partial class GridViewSelectColumn
    {
        /// <summary>
        /// The header check box shows whether all, some or none of the items are selected.
        /// </summary>
        internal void ValidateHeaderState()
        {
            var checkBox = this.Header as CheckBox;
            GridViewDataControl grid = this.DataControl;
            if (checkBox == null || grid == null || grid.SelectedItems == null)
            {
                return;
            }

            int selected = grid.SelectedItems.Count;
            checkBox.IsChecked = selected == 0 ? false : selected == grid.Items.Count ? true : (bool?)null;
        }
    }
}

namespace Telerik.Windows.Automation.Peers
{
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// The peer of a cell: a grid item at its row and column.
    /// </summary>
    public class GridViewCellAutomationPeer : FrameworkElementAutomationPeer, IGridItemProvider
    {
        public GridViewCellAutomationPeer(GridViewCell owner)
            : base(owner)
        {
        }

        public int RowIndex { get; set; }

        public int Column { get; set; }

        public int ColumnSpan { get; set; }

        public int RowSpan { get; set; }

        int IGridItemProvider.Row
        {
            get { return this.RowIndex; }
        }

        IRawElementProviderSimple IGridItemProvider.ContainingGrid
        {
            get
            {
                GridViewDataControl grid = this.OwnerCell.ParentDataControl;
                AutomationPeer peer = grid != null ? UIElementAutomationPeer.CreatePeerForElement(grid) : null;
                return peer != null ? this.ProviderFromPeer(peer) : null;
            }
        }

        internal GridViewCell OwnerCell
        {
            get { return (GridViewCell)this.Owner; }
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            return patternInterface == PatternInterface.GridItem ? this : base.GetPattern(patternInterface);
        }

        protected override string GetClassNameCore()
        {
            return "GridViewCell";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }
    }

    public abstract partial class DataItemAutomationPeer
    {
        /// <summary>
        /// The position of the item in the grid's items.
        /// </summary>
        public int ItemIndex
        {
            get
            {
                GridViewDataControl grid = this.OwnerPeer != null ? this.OwnerPeer.Owner as GridViewDataControl : null;
                return grid != null ? grid.Items.IndexOf(this.Item) : this.Index;
            }
        }

        internal void RaiseAutomationIsSelectedChanged(bool isSelected)
        {
            this.RaisePropertyChangedEvent(System.Windows.Automation.SelectionItemPatternIdentifiers.IsSelectedProperty, !isSelected, isSelected);
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public partial class GridViewCell
    {
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new Telerik.Windows.Automation.Peers.GridViewCellAutomationPeer(this);
        }
    }
}
