using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Event data that names a column.
    /// </summary>
    public class GridViewColumnEventArgs : EventArgs
    {
        public GridViewColumnEventArgs(GridViewColumn column)
        {
            this.Column = column;
        }

        public GridViewColumn Column { get; private set; }
    }

    /// <summary>
    /// Raised when a cell's editor has been created, before the cell enters edit mode.
    /// </summary>
    public class GridViewPreparingCellForEditEventArgs : EventArgs
    {
        public GridViewPreparingCellForEditEventArgs(GridViewColumn column, GridViewRow row, FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            this.Column = column;
            this.Row = row;
            this.EditingElement = editingElement;
            this.EditingEventArgs = editingEventArgs;
        }

        public GridViewColumn Column { get; private set; }

        public GridViewRow Row { get; private set; }

        public FrameworkElement EditingElement { get; private set; }

        public RoutedEventArgs EditingEventArgs { get; private set; }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class BroughtIntoViewEventArgs : EventArgs
    {
        public BroughtIntoViewEventArgs(FrameworkElement element)
        {
            this.Element = element;
        }

        public FrameworkElement Element { get; private set; }
    }

    public class DataErrorEventArgs : RadRoutedEventArgs
    {
        public DataErrorEventArgs(RoutedEvent routedEvent, Exception exception, object source)
            : base(routedEvent, source)
        {
            this.Exception = exception;
        }

        public Exception Exception { get; private set; }

        public bool Handled { get; set; }

        /// <summary>
        /// The row stays in edit mode so the user can correct the value.
        /// </summary>
        public bool KeepRowInEditMode { get; set; }
    }

    public class EditorCreatedEventArgs : EventArgs
    {
        public EditorCreatedEventArgs(FrameworkElement editor)
        {
            this.Editor = editor;
        }

        public FrameworkElement Editor { get; private set; }
    }

    public class FilterOperatorsLoadingEventArgs : EventArgs
    {
        public FilterOperatorsLoadingEventArgs(GridViewColumn column, ICollection<FilterOperator> availableOperators)
        {
            this.Column = column;
            this.AvailableOperators = availableOperators;
        }

        public GridViewColumn Column { get; private set; }

        public ICollection<FilterOperator> AvailableOperators { get; private set; }

        public FilterOperator? DefaultOperator1 { get; set; }

        public FilterOperator? DefaultOperator2 { get; set; }
    }

    /// <summary>
    /// Lets a handler supply the item that a new row edits.
    /// </summary>
    public class GridViewAddingNewEventArgs : CancelEventArgs
    {
        public GridViewAddingNewEventArgs(GridViewDataControl owner)
        {
            this.OwnerGridViewItemsControl = owner;
        }

        public GridViewDataControl OwnerGridViewItemsControl { get; private set; }

        public object NewObject { get; set; }
    }

    public class GridViewAutoGeneratingColumnEventArgs : CancelEventArgs
    {
        public GridViewAutoGeneratingColumnEventArgs(ItemPropertyInfo itemPropertyInfo)
        {
            this.ItemPropertyInfo = itemPropertyInfo;
        }

        public ItemPropertyInfo ItemPropertyInfo { get; private set; }

        public GridViewColumn Column { get; set; }
    }

    public class GridViewBeginningEditRoutedEventArgs : CancelRoutedEventArgs
    {
        public GridViewBeginningEditRoutedEventArgs(GridViewCell cell, GridViewRowItem row, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            this.Cell = cell;
            this.Row = row;
        }

        public GridViewCell Cell { get; private set; }

        public GridViewRowItem Row { get; private set; }
    }

    public class GridViewCellClipboardEventArgs : RadRoutedEventArgs
    {
        public GridViewCellClipboardEventArgs(GridViewCellInfo cell, object value)
        {
            this.Cell = cell;
            this.Value = value;
        }

        public GridViewCellInfo Cell { get; private set; }

        public object Value { get; set; }

        public bool Cancel { get; set; }
    }

    public class GridViewCellEditEndedEventArgs : RadRoutedEventArgs
    {
        public GridViewCellEditEndedEventArgs(RoutedEvent routedEvent, GridViewCell cell, GridViewEditAction editAction)
            : base(routedEvent)
        {
            this.Cell = cell;
            this.EditAction = editAction;
        }

        public GridViewCell Cell { get; private set; }

        public GridViewEditAction EditAction { get; private set; }

        public object OldData { get; set; }

        public object NewData { get; set; }

        public FrameworkElement EditingElement { get; set; }
    }

    public class GridViewCellValidatedEventArgs : RadRoutedEventArgs
    {
        public GridViewCellValidatedEventArgs(RoutedEvent routedEvent, GridViewCellValidationResult validationResult, GridViewCell cell, object editingElement)
            : base(routedEvent)
        {
            this.ValidationResult = validationResult;
            this.Cell = cell;
            this.EditingElement = editingElement;
        }

        /// <summary>
        /// The cell's validation result: its property and, when invalid, its error message.
        /// </summary>
        public GridViewCellValidationResult ValidationResult { get; private set; }

        public GridViewCell Cell { get; private set; }

        public object EditingElement { get; private set; }
    }

    public class GridViewCellValidatingEventArgs : CancelRoutedEventArgs
    {
        public GridViewCellValidatingEventArgs(GridViewCell cell, GridViewRowItem row, RoutedEvent routedEvent, object oldValue, object newValue)
            : base(routedEvent)
        {
            this.Cell = cell;
            this.Row = row;
            this.OldValue = oldValue;
            this.NewValue = newValue;
            this.IsValid = true;
        }

        public GridViewCell Cell { get; private set; }

        public GridViewRowItem Row { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; set; }

        public bool IsValid { get; set; }

        public string ErrorMessage { get; set; }

        public FrameworkElement EditingElement { get; set; }
    }

    public enum ErrorLevel
    {
        Error,
        Warning
    }

    /// <summary>
    /// One validation failure: the property it concerns, its level and its message.
    /// </summary>
    public class GridViewCellValidationResult
    {
        public string PropertyName { get; set; }

        public ErrorLevel ErrorLevel { get; set; }

        public string ErrorMessage { get; set; }
    }

    public class GridViewClipboardEventArgs : RadRoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public class GridViewCurrentCellChangedEventArgs : RadRoutedEventArgs
    {
        public GridViewCurrentCellChangedEventArgs(GridViewCell oldCell, GridViewCell newCell)
        {
            this.OldCell = oldCell;
            this.NewCell = newCell;
        }

        public GridViewCell OldCell { get; private set; }

        public GridViewCell NewCell { get; private set; }
    }

    /// <summary>
    /// The grid is about to read a new source; a handler may cancel or replace it.
    /// </summary>
    public class GridViewDataLoadingEventArgs : CancelEventArgs
    {
        public object ItemsSource { get; set; }
    }

    public class GridViewDeletedEventArgs : RadRoutedEventArgs
    {
        public GridViewDeletedEventArgs(GridViewDataControl dataControl, IEnumerable<object> items)
        {
            this.DataControl = dataControl;
            this.Items = items;
        }

        public GridViewDataControl DataControl { get; private set; }

        public IEnumerable<object> Items { get; private set; }
    }

    public class GridViewDeletingEventArgs : CancelRoutedEventArgs
    {
        public GridViewDeletingEventArgs(GridViewDataControl dataControl, IEnumerable<object> items)
        {
            this.DataControl = dataControl;
            this.Items = items;
        }

        public GridViewDataControl DataControl { get; private set; }

        public IEnumerable<object> Items { get; private set; }
    }

    public class GridViewDistinctValuesLoadingEventArgs : CancelEventArgs
    {
        public GridViewDistinctValuesLoadingEventArgs(GridViewColumn column)
        {
            this.Column = column;
        }

        public GridViewColumn Column { get; private set; }

        public System.Collections.IEnumerable ItemsSource { get; set; }
    }

    public class GridViewFilteredEventArgs : RadRoutedEventArgs
    {
        public GridViewFilteredEventArgs(IEnumerable<IFilterDescriptor> added, IEnumerable<IFilterDescriptor> removed)
        {
            this.Added = added;
            this.Removed = removed;
        }

        public IEnumerable<IFilterDescriptor> Added { get; private set; }

        public IEnumerable<IFilterDescriptor> Removed { get; private set; }
    }

    public class GridViewFilteringEventArgs : CancelRoutedEventArgs
    {
        public GridViewFilteringEventArgs(GridViewColumn column, IEnumerable<IFilterDescriptor> added, IEnumerable<IFilterDescriptor> removed)
        {
            this.Column = column;
            this.Added = added;
            this.Removed = removed;
        }

        public GridViewColumn Column { get; private set; }

        public IEnumerable<IFilterDescriptor> Added { get; private set; }

        public IEnumerable<IFilterDescriptor> Removed { get; private set; }
    }

    public class GridViewGroupedEventArgs : RadRoutedEventArgs
    {
        public GridViewGroupedEventArgs(IGroupDescriptor groupDescriptor, GroupingEventAction action)
        {
            this.GroupDescriptor = groupDescriptor;
            this.Action = action;
        }

        public IGroupDescriptor GroupDescriptor { get; private set; }

        public GroupingEventAction Action { get; private set; }
    }

    public class GridViewGroupingEventArgs : CancelRoutedEventArgs
    {
        public GridViewGroupingEventArgs(IGroupDescriptor groupDescriptor, GroupingEventAction action, int? index)
        {
            this.GroupDescriptor = groupDescriptor;
            this.Action = action;
            this.Index = index;
        }

        public IGroupDescriptor GroupDescriptor { get; private set; }

        public GroupingEventAction Action { get; private set; }

        public int? Index { get; private set; }
    }

    public class GridViewRowDetailsEventArgs : EventArgs
    {
        public GridViewRowDetailsEventArgs(GridViewRow row, FrameworkElement detailsElement)
        {
            this.Row = row;
            this.DetailsElement = detailsElement;
        }

        public GridViewRow Row { get; private set; }

        public FrameworkElement DetailsElement { get; private set; }
    }

    public class GridViewRowEditEndedEventArgs : RadRoutedEventArgs
    {
        public GridViewRowEditEndedEventArgs(GridViewRowItem row, object newData, RoutedEvent routedEvent, IDictionary<string, object> oldValues)
            : base(routedEvent)
        {
            this.Row = row;
            this.NewData = newData;
            this.OldValues = oldValues;
        }

        public GridViewRowItem Row { get; private set; }

        public object NewData { get; private set; }

        public IDictionary<string, object> OldValues { get; private set; }

        public object EditedItem
        {
            get { return this.Row != null ? this.Row.Item : null; }
        }

        public GridViewEditAction EditAction { get; set; }

        public GridViewEditOperationType EditOperationType { get; set; }

        public IList<string> UserDefinedErrors { get; set; }
    }

    public class GridViewRowValidatedEventArgs : RadRoutedEventArgs
    {
        public GridViewRowValidatedEventArgs(RoutedEvent routedEvent, GridViewRowItem row)
            : base(routedEvent)
        {
            this.Row = row;
            this.ValidationResults = new List<GridViewCellValidationResult>();
        }

        public GridViewRowItem Row { get; private set; }

        public IList<GridViewCellValidationResult> ValidationResults { get; private set; }
    }

    public class GridViewRowValidatingEventArgs : CancelRoutedEventArgs
    {
        public GridViewEditOperationType EditOperationType { get; set; }

        public GridViewRowValidatingEventArgs(GridViewRowItem row, IDictionary<string, object> oldValues, RoutedEvent routedEvent)
            : base(routedEvent)
        {
            this.Row = row;
            this.OldValues = oldValues;
            this.IsValid = true;
            this.ValidationResults = new List<GridViewCellValidationResult>();
        }

        public GridViewRowItem Row { get; private set; }

        public IDictionary<string, object> OldValues { get; private set; }

        public bool IsValid { get; set; }

        public IList<GridViewCellValidationResult> ValidationResults { get; private set; }
    }

    public class GridViewSelectedCellsChangedEventArgs : EventArgs
    {
        public GridViewSelectedCellsChangedEventArgs(IList<GridViewCellInfo> addedCells, IList<GridViewCellInfo> removedCells)
        {
            this.AddedCells = addedCells;
            this.RemovedCells = removedCells;
        }

        public IList<GridViewCellInfo> AddedCells { get; private set; }

        public IList<GridViewCellInfo> RemovedCells { get; private set; }
    }

    public class GridViewSelectedCellsChangingEventArgs : CancelEventArgs
    {
        public GridViewSelectedCellsChangingEventArgs(IList<GridViewCellInfo> addedCells, IList<GridViewCellInfo> removedCells, bool isCancelable)
        {
            this.AddedCells = addedCells;
            this.RemovedCells = removedCells;
            this.IsCancelable = isCancelable;
        }

        public IList<GridViewCellInfo> AddedCells { get; private set; }

        public IList<GridViewCellInfo> RemovedCells { get; private set; }

        public bool IsCancelable { get; private set; }
    }

    public class GridViewSortingEventArgs : CancelRoutedEventArgs
    {
        public GridViewSortingEventArgs(GridViewColumn column, SortingState oldSortingState, SortingState newSortingState)
        {
            this.Column = column;
            this.OldSortingState = oldSortingState;
            this.NewSortingState = newSortingState;
        }

        private SortingState newSortingState;

        public GridViewColumn Column { get; private set; }

        public SortingState OldSortingState { get; private set; }

        /// <summary>
        /// The state the column goes to; a handler that sets it is noted, so the column takes it
        /// even when the sorting is cancelled.
        /// </summary>
        public SortingState NewSortingState
        {
            get { return this.newSortingState; }
            set
            {
                this.newSortingState = value;
                this.IsCustomNewSortingStateSet = true;
            }
        }

        public bool IsMultipleColumnSorting { get; set; }

        internal bool IsCustomNewSortingStateSet { get; private set; }

        /// <summary>
        /// A click on a column header sorts it ascending, then descending, then not at all.
        /// </summary>
        internal static GridViewSortingEventArgs FromColumn(GridViewColumn column, bool appendToExisting)
        {
            SortingState next = column.SortingState == SortingState.None ? SortingState.Ascending
                : column.SortingState == SortingState.Ascending ? SortingState.Descending
                : SortingState.None;
            var args = new GridViewSortingEventArgs(column, column.SortingState, next) { IsMultipleColumnSorting = appendToExisting };
            args.IsCustomNewSortingStateSet = false;
            return args;
        }
    }

    public class RequestGroupActionEventArgs : RadRoutedEventArgs
    {
        public RequestGroupActionEventArgs(RoutedEvent routedEvent, object source, GroupingEventAction action)
            : base(routedEvent, source)
        {
            this.Action = action;
        }

        internal RequestGroupActionEventArgs(RoutedEvent routedEvent, object source, GroupingActionRequestType requestType, IGroupDescriptor groupDescriptor)
            : base(routedEvent, source)
        {
            this.RequestType = requestType;
            this.GroupDescriptor = groupDescriptor;
        }

        public GroupingEventAction Action { get; private set; }

        public GroupingActionRequestType RequestType { get; private set; }

        public IGroupDescriptor GroupDescriptor { get; private set; }
    }

    public class RowEventArgs : RadRoutedEventArgs
    {
        public RowEventArgs(RoutedEvent routedEvent, object source, GridViewRowItem row)
            : base(routedEvent, source)
        {
            this.Row = row;
        }

        public GridViewRowItem Row { get; private set; }
    }

    public class RowCancelEventArgs : RowEventArgs
    {
        public RowCancelEventArgs(RoutedEvent routedEvent, object source, GridViewRowItem row)
            : base(routedEvent, source, row)
        {
        }

        public bool Cancel { get; set; }
    }

    public class RowLoadedEventArgs : EventArgs
    {
        public RowLoadedEventArgs(GridViewRowItem row, GridViewDataControl dataControl)
        {
            this.Row = row;
            this.DataControl = dataControl;
        }

        public GridViewRowItem Row { get; private set; }

        public GridViewDataControl DataControl { get; private set; }

        public object DataElement
        {
            get { return this.Row != null ? this.Row.Item : null; }
        }
    }

    public class RowUnloadedEventArgs : EventArgs
    {
        public RowUnloadedEventArgs(GridViewRowItem row, GridViewDataControl dataControl)
        {
            this.Row = row;
            this.DataControl = dataControl;
        }

        public GridViewRowItem Row { get; private set; }

        public GridViewDataControl DataControl { get; private set; }
    }

    public class VisibilityChangedEventArgs : EventArgs
    {
        public VisibilityChangedEventArgs(Visibility newVisibility)
        {
            this.NewVisibility = newVisibility;
        }

        public Visibility NewVisibility { get; private set; }
    }

    public class GridViewElementExportingToDocumentEventArgs : EventArgs
    {
    }

    public class GridViewElementExportedToDocumentEventArgs : EventArgs
    {
    }
}

namespace Telerik.Windows.Controls.GridView.GridView
{
    using System.Collections.Generic;

    /// <summary>
    /// The columns that became frozen, those that stopped being frozen, and all frozen now.
    /// </summary>
    public class FrozenColumnsChangedEventArgs : EventArgs
    {
        public FrozenColumnsChangedEventArgs(IList<GridViewColumn> newFrozenColumns, IList<GridViewColumn> nonFrozenColumns, IList<GridViewColumn> frozenColumns)
        {
            this.NewFrozenColumns = newFrozenColumns;
            this.NonFrozenColumns = nonFrozenColumns;
            this.FrozenColumns = frozenColumns;
        }

        public IList<GridViewColumn> NewFrozenColumns { get; private set; }

        public IList<GridViewColumn> NonFrozenColumns { get; private set; }

        public IList<GridViewColumn> FrozenColumns { get; private set; }
    }
}
