namespace Telerik.Windows.Controls.GridView
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Media;
    using Telerik.Windows.Data;

    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
    {
        /// <summary>
        /// Raised when row expanded or collapsed.
        /// </summary>
        public event EventHandler<RowEventArgs> RowIsExpandedChanged
        {
            add
            {
                // Backed by a routed event, so handlers live in the element's routed handler store
                // rather than in a delegate field.
                this.AddHandler(GridViewDataControl.RowIsExpandedChangedEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.RowIsExpandedChangedEvent, value);
            }
        }

        /// <summary>
        /// Each raise builds new event args with this grid as the source and the affected row, so
        /// handlers can tell which row changed.
        /// </summary>
        internal void RaiseRowIsExpandedChanged(GridViewRow row)
        {
            var e = new RowEventArgs(GridViewDataControl.RowIsExpandedChangedEvent, this, row);
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Raised when a row is being expanded or collapsed.
        /// </summary>
        public event EventHandler<RowCancelEventArgs> RowIsExpandedChanging
        {
            add
            {
                this.AddHandler(GridViewDataControl.RowIsExpandedChangingEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.RowIsExpandedChangingEvent, value);
            }
        }

        /// <summary>
        /// Returns true when any handler set Cancel, meaning the expand or collapse should not go
        /// ahead. Returns false when no handler is attached or none cancelled.
        /// </summary>
        internal bool RaiseRowIsExpandedChanging(GridViewRow row)
        {
            RowCancelEventArgs args = new RowCancelEventArgs(GridViewDataControl.RowIsExpandedChangingEvent, this, row);
            this.RaiseEvent(args);

            return args.Cancel;
        }

        /// <summary>
        /// Raised when group row is expanded or collapsed.
        /// </summary>
        public event EventHandler<GroupRowEventArgs> GroupRowIsExpandedChanged
        {
            add
            {
                this.AddHandler(GridViewDataControl.GroupRowIsExpandedChangedEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.GroupRowIsExpandedChangedEvent, value);
            }
        }

        internal void RaiseGroupRowIsExpandedChanged(IGroupRow row)
        {
            GroupRowEventArgs e = new GroupRowEventArgs(GridViewDataControl.GroupRowIsExpandedChangedEvent, this, row);
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Raised when a group row is being expanded or collapsed.
        /// </summary>
        public event EventHandler<GroupRowCancelEventArgs> GroupRowIsExpandedChanging
        {
            add
            {
                this.AddHandler(GridViewDataControl.GroupRowIsExpandedChangingEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.GroupRowIsExpandedChangingEvent, value);
            }
        }

        /// <summary>
        /// Same contract as RaiseRowIsExpandedChanging, for group rows: true means a handler
        /// cancelled the change.
        /// </summary>
        internal bool RaiseGroupRowIsExpandedChanging(IGroupRow row)
        {
            GroupRowCancelEventArgs args = new GroupRowCancelEventArgs(GridViewDataControl.GroupRowIsExpandedChangingEvent, this, row);
            this.RaiseEvent(args);

            return args.Cancel;
        }


        /// <summary>
        /// Gets the group descriptors collection.
        /// </summary>
        /// <value>The group descriptors.</value>
        public GroupDescriptorCollection GroupDescriptors
        {
            get
            {
                // Null when Items is not set, so callers must check before adding descriptors.
                if (this.Items != null)
                {
                    return this.Items.GroupDescriptors;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the sort descriptors collection.
        /// </summary>
        /// <value>The sort descriptors.</value>
        public SortDescriptorCollection SortDescriptors
        {
            get
            {
                // Null when Items is not set, as with GroupDescriptors.
                if (this.Items != null)
                {
                    return this.Items.SortDescriptors;
                }

                return null;
            }
        }

        /// <summary>
        /// Suspends any layout calculations until <see cref="IDisposable.Dispose"/> gets called.
        /// </summary>
        public IDisposable DeferRefresh()
        {
            // Returns null when there is no collection view yet, so callers cannot count on
            // getting a disposable. A using block over a null resource skips Dispose, so wrapping
            // the result in using works either way.
            if (this.Items.CollectionView != null)
            {
                return this.Items.DeferRefresh();
            }

            return null;
        }

        internal void OnDataLoaded(EventArgs e)
        {
            // Raised only when at least one handler is attached, with the grid as sender. The
            // other On methods below follow the same rule for their events.
            if (this.DataLoaded != null)
            {
                this.DataLoaded(this, e);
            }
        }

        internal void OnRowResizing(RowResizingEventArgs e)
        {
            if (this.RowResizing != null)
            {
                this.RowResizing(this, e);
            }
        }

        internal void OnRowResized(RowResizedEventArgs e)
        {
            if (this.RowResized != null)
            {
                this.RowResized(this, e);
            }
        }

        internal void OnDataLoading(GridViewDataLoadingEventArgs e)
        {
            // The handler is read once into a local, so the checks and the call below all use the
            // same delegate.
            EventHandler<GridViewDataLoadingEventArgs> handler = this.DataLoading;
            // When this grid has no DataLoading handler of its own but its parent row's grid has
            // one, the parent's handler is used. A handler attached to the outer grid therefore
            // also sees data loading in nested child grids.
            if (this.ParentRow != null && this.ParentRow.GridViewDataControl != null && handler == null && this.ParentRow.GridViewDataControl.DataLoading != null)
            {
                // The parent's handler is stored into this grid's own event field, so later calls
                // skip the lookup. Delegates are immutable, so this is a snapshot. Handlers added
                // to or removed from the parent afterwards do not reach this grid, and a handler
                // already copied keeps running here.
                handler = this.DataLoading = this.ParentRow.GridViewDataControl.DataLoading;
            }

            if (handler != null)
            {
                handler(this, e);
            }
        }

        internal void OnElementExporting(GridViewElementExportingEventArgs e)
        {
            if (this.ElementExporting != null)
            {
                this.ElementExporting(this, e);
            }
        }

        internal void OnElementExported(GridViewElementExportedEventArgs e)
        {
            if (this.ElementExported != null)
            {
                this.ElementExported(this, e);
            }
        }

        internal void OnElementExportingToDocument(GridViewElementExportingToDocumentEventArgs e)
        {
            if (this.ElementExportingToDocument != null)
            {
                this.ElementExportingToDocument(this, e);
            }
        }

        internal void OnElementExportedToDocument(GridViewElementExportedToDocumentEventArgs e)
        {
            if (this.ElementExportedToDocument != null)
            {
                this.ElementExportedToDocument(this, e);
            }
        }

        internal void OnInitializingExcelMLStyles(ExcelMLStylesEventArgs e)
        {
            if (this.InitializingExcelMLStyles != null)
            {
                this.InitializingExcelMLStyles(this, e);
            }
        }

        /// <summary>
        /// Occurs when the <see cref="RadGridView"/> has loaded data and every column has been generated.
        /// </summary>
        public event EventHandler<EventArgs> DataLoaded;

        /// <summary>
        /// Occurs when one or more rows has been resized.
        /// </summary>
        public event EventHandler<RowResizingEventArgs> RowResizing;

        /// <summary>
        /// Occurs after one or more rows has been resized
        /// </summary>
        public event EventHandler<RowResizedEventArgs> RowResized;

        /// <summary>
        /// Occurs when the data is getting loaded.
        /// </summary>
        public event EventHandler<GridViewDataLoadingEventArgs> DataLoading;

        /// <summary>
        /// Occurs when an element is exporting.
        /// </summary>
        public event EventHandler<GridViewElementExportingEventArgs> ElementExporting;

        /// <summary>
        /// Occurs when an element is exported.
        /// </summary>
        public event EventHandler<GridViewElementExportedEventArgs> ElementExported;

        /// <summary>
        /// Occurs when an element is exporting to a document.
        /// </summary>
        public event EventHandler<GridViewElementExportingToDocumentEventArgs> ElementExportingToDocument;

        /// <summary>
        /// Occurs when an element is exported to a document.
        /// </summary>
        public event EventHandler<GridViewElementExportedToDocumentEventArgs> ElementExportedToDocument;

        /// <summary>
        /// Represents the method that will handle the <see cref="InitializingExcelMLStyles"/> event.
        /// </summary>
        public event EventHandler<ExcelMLStylesEventArgs> InitializingExcelMLStyles;

        /// <summary>
        /// Occurs when starting to edit a <see cref="GridViewCell"/> on a <see cref="GridViewRow"/> in a <see cref="GridViewDataControl"/>.
        /// </summary>
        public event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit
        {
            add
            {
                this.AddHandler(GridViewDataControl.BeginningEditEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.BeginningEditEvent, value);
            }
        }

        /// <summary>
        /// Occurs when current cell changed.
        /// </summary>
        public event EventHandler<GridViewCurrentCellChangedEventArgs> CurrentCellChanged
        {
            add
            {
                this.AddHandler(GridViewDataControl.CurrentCellChangedEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.CurrentCellChangedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when a row is checked for validation errors
        /// </summary>
        public event EventHandler<GridViewRowValidatedEventArgs> RowValidated
        {
            add
            {
                this.AddHandler(GridViewDataControl.RowValidatedEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.RowValidatedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when a data cell is checked for validation errors,
        /// notice that cell validation is triggered by <see cref="GridViewRow.CellValidating"/>
        /// and not by setting a new value to a specific cell's binding property
        /// </summary>
        public event EventHandler<GridViewCellValidatedEventArgs> CellValidated
        {
            add
            {
                this.AddHandler(GridViewDataControl.CellValidatedEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.CellValidatedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when a cell is checked for validation errors
        /// </summary>
        public event EventHandler<GridViewCellValidatingEventArgs> CellValidating
        {
            add
            {
                this.AddHandler(GridViewDataControl.CellValidatingEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.CellValidatingEvent, value);
            }
        }

        /// <summary>
        /// Occurs when a row is checked for validation errors
        /// </summary>
        public event EventHandler<GridViewRowValidatingEventArgs> RowValidating
        {
            add
            {
                this.AddHandler(GridViewDataControl.RowValidatingEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.RowValidatingEvent, value);
            }
        }

        /// <summary>
        /// Occurs when cell editing has completed.
        /// </summary>
        public event EventHandler<GridViewCellEditEndedEventArgs> CellEditEnded
        {
            add
            {
                this.AddHandler(GridViewDataControl.CellEditEndedEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.CellEditEndedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when user edited the row.
        /// </summary>
        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded
        {
            add
            {
                this.AddHandler(GridViewDataControl.RowEditEndedEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.RowEditEndedEvent, value);
            }
        }

        /// <summary>
        /// Occurs when a row is activated in the RadGridView.
        /// </summary>
        public event EventHandler<RowEventArgs> RowActivated
        {
            add
            {
                this.AddHandler(GridViewDataControl.RowActivatedEvent, value);
            }

            remove
            {
                this.RemoveHandler(GridViewDataControl.RowActivatedEvent, value);
            }
        }

        /// <summary>
        /// Gets or sets identifier that sets the way the data is loaded.
        /// </summary>
        public DataLoadMode DataLoadMode
        {
            get
            {
                return (DataLoadMode)this.GetValue(DataLoadModeProperty);
            }

            set
            {
                this.SetValue(DataLoadModeProperty, value);
            }
        }

        /// <summary>
        /// Gets the ScrollPositionIndicator used in the data control. This propety has value only at runtime.
        /// </summary>
        internal ScrollPositionIndicator ScrollIndicator
        {
            get
            {
                // The scroll indicator is looked up in the control template on first use and then
                // cached. Before the template is applied, or if the template has no part by that
                // name or the part is of another type, the result is null. In that case the lookup
                // is repeated on every access until it succeeds.
                if (this.scrollIndicator == null)
                {
                    this.scrollIndicator = this.GetTemplateChild("PART_ScrollPositionIndicator") as ScrollPositionIndicator;
                }

                return this.scrollIndicator;
            }
        }

        internal void UpdateScrollIndicator(bool isScrolling, int itemIndex)
        {
            // Delegates to the current layout strategy, which decides how isScrolling and
            // itemIndex are shown.
            this.LayoutStrategy.UpdateScrollIndicator(isScrolling, itemIndex);
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="GroupPanelStyle"/>.
        /// </summary>
        public Style GroupPanelStyle
        {
            get
            {
                return (Style)this.GetValue(GroupPanelStyleProperty);
            }

            set
            {
                this.SetValue(GroupPanelStyleProperty, value);
            }
        }

        static void OnGroupPanelStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl.FixMemoryLeakOnDataTemplateChanged(d, e);
            GridViewDataControl dataControl = (GridViewDataControl)d;
            // The group panel comes from the template, so it may not exist yet. In that case the
            // new style is only kept in the property and nothing is pushed to a panel here.
            if (dataControl.GroupPanel != null)
            {
                dataControl.GroupPanel.Style = dataControl.GroupPanelStyle;
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="GroupPanelItemStyle"/>.
        /// </summary>
        public Style GroupPanelItemStyle
        {
            get
            {
                return (Style)this.GetValue(GroupPanelItemStyleProperty);
            }

            set
            {
                this.SetValue(GroupPanelItemStyleProperty, value);
            }
        }

        static void OnGroupPanelItemStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl.FixMemoryLeakOnDataTemplateChanged(d, e);
            GridViewDataControl dataControl = (GridViewDataControl)d;
            // Same rule as the group panel style: the item container style is pushed only when the
            // panel already exists.
            if (dataControl.GroupPanel != null)
            {
                dataControl.GroupPanel.ItemContainerStyle = dataControl.GroupPanelItemStyle;
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="ScrollPositionIndicatorTemplate"/>.
        /// </summary>
        public DataTemplate ScrollPositionIndicatorTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(ScrollPositionIndicatorTemplateProperty);
            }

            set
            {
                this.SetValue(ScrollPositionIndicatorTemplateProperty, value);
            }
        }

        internal static void OnAlternateRowStylePropertyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl.FixMemoryLeakOnDataTemplateChanged(d, e);
            // The alternate row style goes through the same template-change step as the other
            // styles before the visible rows are refreshed.
            AppearancePropertyChanged(d, e);
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="AlternateRowStyle"/> dependency property.
        /// </summary>
        public Style AlternateRowStyle
        {
            get
            {
                return (Style)this.GetValue(GridViewDataControl.AlternateRowStyleProperty);
            }

            set
            {
                this.SetValue(GridViewDataControl.AlternateRowStyleProperty, value);
            }
        }

        static void OnAlternateRowBackgroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The safe cast makes this a no-op for any other owner type. Rows already realized are
            // refreshed, so the new alternate background shows at once.
            GridViewDataControl dataControl = d as GridViewDataControl;
            if (dataControl != null)
            {
                dataControl.RefreshVisualizedRows();
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="AlternateRowBackground"/> dependency property.
        /// </summary>
        public Brush AlternateRowBackground
        {
            get
            {
                return (Brush)this.GetValue(GridViewDataControl.AlternateRowBackgroundProperty);
            }

            set
            {
                this.SetValue(GridViewDataControl.AlternateRowBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="GroupRowStyle"/> property.
        /// </summary>
        public Style GroupRowStyle
        {
            get
            {
                return (Style)this.GetValue(GridViewDataControl.GroupRowStyleProperty);
            }

            set
            {
                this.SetValue(GridViewDataControl.GroupRowStyleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="GroupRowStyleSelector"/> property.
        /// </summary>
        public StyleSelector GroupRowStyleSelector
        {
            get
            {
                return (StyleSelector)this.GetValue(GridViewDataControl.GroupRowStyleSelectorProperty);
            }

            set
            {
                this.SetValue(GridViewDataControl.GroupRowStyleSelectorProperty, value);
            }
        }

        internal static void AppearancePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Shared callback for appearance properties. It refreshes the rows currently realized
            // and ignores owners that are not a GridViewDataControl.
            GridViewDataControl dataControl = d as GridViewDataControl;
            if (dataControl != null)
            {
                dataControl.RefreshVisualizedRows();
            }
        }

        static void OnCanUserDeleteRowsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Hard cast: this callback throws InvalidCastException if it is registered for a
            // property on a type that is not a GridViewDataControl.
            GridViewDataControl dataControl = (GridViewDataControl)d;
            // Asks for commands to be re-queried, so any command whose CanExecute reads this
            // permission updates its enabled state.
            dataControl.SuggestCommandRequery();
        }

        /// <summary>
        /// Gets or sets whether control is busy. If set to true a visual effect will be displayed.
        /// When this property is true, the data control will ignore logic that requires synchronization 
        /// and will execute as soon as possible.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return (bool)this.GetValue(IsBusyProperty);
            }

            set
            {
                this.SetValue(IsBusyProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="HierarchyChildTemplate"/> dependency property.
        /// </summary>
        public DataTemplate HierarchyChildTemplate
        {
            get
            {
                return (DataTemplate)this.GetValue(HierarchyChildTemplateProperty);
            }

            set
            {
                this.SetValue(HierarchyChildTemplateProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="HierarchyChildTemplateSelector"/> dependency property.
        /// </summary>
        public DataTemplateSelector HierarchyChildTemplateSelector
        {
            get
            {
                return (DataTemplateSelector)this.GetValue(HierarchyChildTemplateSelectorProperty);
            }

            set
            {
                this.SetValue(HierarchyChildTemplateSelectorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="CanUserReorderColumns"/> dependency property.
        /// </summary>
        public bool CanUserReorderColumns
        {
            get
            {
                return (bool)this.GetValue(CanUserReorderColumnsProperty);
            }

            set
            {
                this.SetValue(CanUserReorderColumnsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="ShouldReorderColumnsOnUngroupingProperty"/> dependency property.
        /// </summary>
        public bool ShouldReorderColumnsOnUngrouping
        {
            get
            {
                return (bool)this.GetValue(ShouldReorderColumnsOnUngroupingProperty);
            }

            set
            {
                this.SetValue(ShouldReorderColumnsOnUngroupingProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="CanUserFreezeColumns"/> dependency property.
        /// </summary>
        public bool CanUserFreezeColumns
        {
            get
            {
                return (bool)this.GetValue(CanUserFreezeColumnsProperty);
            }

            set
            {
                this.SetValue(CanUserFreezeColumnsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="CanUserSortColumns"/> dependency property.
        /// </summary>
        public bool CanUserSortColumns
        {
            get
            {
                return (bool)this.GetValue(CanUserSortColumnsProperty);
            }

            set
            {
                this.SetValue(CanUserSortColumnsProperty, value);
            }
        }

        static void OnAutoExpandGroupsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            GridViewDataControl dataControl = obj as GridViewDataControl;
            // Changing AutoExpandGroups discards every realized container, so rows are built again
            // under the new setting. Before a virtualizing panel is available there are no
            // containers to discard, and nothing is done.
            if (dataControl != null && dataControl.VirtualizingPanel != null)
            {
                dataControl.VirtualizingPanel.DestroyContainers();
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="AutoExpandGroups"/> dependency property.
        /// </summary>
        public bool AutoExpandGroups
        {
            get
            {
                return (bool)this.GetValue(AutoExpandGroupsProperty);
            }

            set
            {
                this.SetValue(AutoExpandGroupsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="CanUserResizeColumns"/> dependency property.
        /// </summary>
        public bool CanUserResizeColumns
        {
            get
            {
                return (bool)this.GetValue(CanUserResizeColumnsProperty);
            }

            set
            {
                this.SetValue(CanUserResizeColumnsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="CanUserInsertRows"/> dependency property.
        /// </summary>
        public bool CanUserInsertRows
        {
            get
            {
                return (bool)this.GetValue(CanUserInsertRowsProperty);
            }

            set
            {
                this.SetValue(CanUserInsertRowsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether user can delete rows.
        /// </summary>
        public bool CanUserDeleteRows
        {
            get
            {
                return (bool)this.GetValue(CanUserDeleteRowsProperty);
            }

            set
            {
                this.SetValue(CanUserDeleteRowsProperty, value);
            }
        }

        static void IsBusyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            GridViewDataControl dataControl = sender as GridViewDataControl;
            // NewValue is unboxed directly, so this callback assumes a bool property. The control
            // is passed on as is, even when the cast above gave null.
            if ((bool)e.NewValue == true)
            {
                // The names Busy and Idle must match visual states in the control template for the
                // busy effect to show and clear.
                GridVisualStates.GoToState(dataControl, true, new string[] { "Busy" });
            }
            else
            {
                GridVisualStates.GoToState(dataControl, true, new string[] { "Idle" });
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="ColumnBackground"/> dependency property.
        /// </summary>
        public Brush ColumnBackground
        {
            get
            {
                return (Brush)this.GetValue(ColumnBackgroundProperty);
            }

            set
            {
                this.SetValue(ColumnBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="ShowColumnFooters"/> dependency property.
        /// </summary>
        public bool ShowColumnFooters
        {
            get
            {
                return (bool)this.GetValue(ShowColumnFootersProperty);
            }

            set
            {
                this.SetValue(ShowColumnFootersProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="ShowGroupFooters"/> dependency property.
        /// </summary>
        public bool ShowGroupFooters
        {
            get
            {
                return (bool)this.GetValue(ShowGroupFootersProperty);
            }

            set
            {
                this.SetValue(ShowGroupFootersProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="ShowColumnHeaders"/> dependency property.
        /// </summary>
        public bool ShowColumnHeaders
        {
            get
            {
                return (bool)this.GetValue(ShowColumnHeadersProperty);
            }

            set
            {
                this.SetValue(ShowColumnHeadersProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="ShowGroupPanel"/>.
        /// </summary>
        public bool ShowGroupPanel
        {
            get
            {
                return (bool)this.GetValue(ShowGroupPanelProperty);
            }

            set
            {
                this.SetValue(ShowGroupPanelProperty, value);
            }
        }

        /// <summary>
        /// The user may group exactly when the group panel is shown. Derived grids can override
        /// this to separate the two.
        /// </summary>
        internal virtual bool CanUserGroup
        {
            get
            {
                return this.ShowGroupPanel;
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="ShowSearchPanel"/>.
        /// </summary>
        public bool ShowSearchPanel
        {
            get
            {
                return (bool)this.GetValue(ShowSearchPanelProperty);
            }

            set
            {
                this.SetValue(ShowSearchPanelProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the value of the <see cref="IsSearchingDeferred"/> dependency property.
        /// </summary>
        public bool IsSearchingDeferred
        {
            get
            {
                return (bool)this.GetValue(IsSearchingDeferredProperty);
            }

            set
            {
                this.SetValue(IsSearchingDeferredProperty, value);
            }
        }
    }
}
