using System;
using System.Collections;
using System.Windows.Data;
#if !SILVERLIGHT && !WINDOWS_PHONE
using System.Windows.Markup;
#endif
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Threading;

namespace Telerik.Windows.Controls.GridView
{
    [StyleTypedProperty(Property = "HeaderRowStyle", StyleTargetType = typeof(GridViewHeaderRow))]
    [StyleTypedProperty(Property = "HierarchyExpandButtonStyle", StyleTargetType = typeof(GridViewToggleButton))]
    [StyleTypedProperty(Property = "GroupPanelItemStyle", StyleTargetType = typeof(GridViewGroupPanelItem))]
    [StyleTypedProperty(Property = "GroupPanelStyle", StyleTargetType = typeof(GridViewGroupPanel))]
    [TemplateVisualState(Name = "Idle", GroupName = "GridViewActivity")]
    [StyleTypedProperty(Property = "RowStyle", StyleTargetType = typeof(GridViewRow))]
    [StyleTypedProperty(Property = "AlternateRowStyle", StyleTargetType = typeof(GridViewRow))]
    [StyleTypedProperty(Property = "GroupRowStyle", StyleTargetType = typeof(GridViewGroupRow))]
    [StyleTypedProperty(Property = "RowDetailsStyle", StyleTargetType = typeof(DetailsPresenter))]
    [StyleTypedProperty(Property = "GroupFooterRowStyle", StyleTargetType = typeof(GridViewGroupFooterRow))]
    [TemplateVisualState(Name = "Busy", GroupName = "GridViewActivity")]
    public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, Telerik.Windows.Data.IWeakEventListener<DataErrorsChangedEventArgs>, Telerik.Windows.Data.IWeakEventListener<PropertyChangedEventArgs>
    {
        internal const double DefaultRowHeight = 25d;
        internal const double MeasureLimit = 30000d;
        private const int PropertyChangedUpdateInterval = 25000;
        private const int MaxNumberOfScrollIntoViewAttempts = 42;
        private const string ItemsScrollViewerPartName = "PART_ItemsScrollViewer";

        #region Clipboard Fields
        private IClipboardProvider clipboardProvider;
        private List<ICommand> pendingCommands;
        #endregion

        #region Clipboard Dependency Properties

        public static readonly DependencyProperty ClipboardCopyModeProperty;

        public static readonly DependencyProperty ClipboardPasteModeProperty;

        /// <summary>
        /// Defines a Routed for the <see cref="Copying"/>.
        /// </summary>
        public static readonly RoutedEvent CopyingEvent;

        /// <summary>
        /// Defines a Routed for the <see cref="Copied"/>.
        /// </summary>
        public static readonly RoutedEvent CopiedEvent;

        /// <summary>
        /// Defines a Routed for the <see cref="Pasting"/>.
        /// </summary>
        public static readonly RoutedEvent PastingEvent;

        /// <summary>
        /// Defines a Routed for the <see cref="Pasted"/>.
        /// </summary>
        public static readonly RoutedEvent PastedEvent;

        /// <summary>
        /// Defines a Routed for the <see cref="CopyingCellClipboardContent"/>.
        /// </summary>
        public static readonly RoutedEvent CopyingCellClipboardContentEvent;

        /// <summary>
        /// Defines a Routed event raised before cell content is pasted from the clipboard.
        /// </summary>
        public static readonly RoutedEvent PastingCellClipboardContentEvent;
        #endregion

        #region Clipboard Properties

        public GridViewClipboardCopyMode ClipboardCopyMode
        {
            get { return (GridViewClipboardCopyMode)this.GetValue(GridViewDataControl.ClipboardCopyModeProperty); }
            set { this.SetValue(GridViewDataControl.ClipboardCopyModeProperty, value); }
        }

        public GridViewClipboardPasteMode ClipboardPasteMode
        {
            get { return (GridViewClipboardPasteMode)this.GetValue(GridViewDataControl.ClipboardPasteModeProperty); }
            set { this.SetValue(GridViewDataControl.ClipboardPasteModeProperty, value); }
        }
        
        private static object OnClipboardCopyModeCoerced(DependencyObject d, object baseValue)
        {
            GridViewClipboardCopyMode mode = (GridViewClipboardCopyMode)baseValue;

            if (mode.HasFlag(GridViewClipboardCopyMode.SkipEmptyRows) || mode.HasFlag(GridViewClipboardCopyMode.SkipEmptyColumns))
            {
                mode |= GridViewClipboardCopyMode.Cells;
            }

            return mode;
        }

        private static void OnClipboardModesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as GridViewDataControl).SuggestCommandRequery();
        }
        #endregion

        #region Clipboard Events

        /// <summary>
        /// Occurs before copying content from the <see cref="GridViewDataControl"/> to the clipboard.
        /// </summary>
        public event EventHandler<GridViewClipboardEventArgs> Copying
        {
            add
            {
                this.AddHandler(GridViewDataControl.CopyingEvent, value);
            }
            remove
            {
                this.RemoveHandler(GridViewDataControl.CopyingEvent, value);
            }
        }

        /// <summary>
        /// Occurs after copying content from the <see cref="GridViewDataControl"/> to the clipboard.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> Copied
        {
            add
            {
                this.AddHandler(GridViewDataControl.CopiedEvent, value);
            }
            remove
            {
                this.RemoveHandler(GridViewDataControl.CopiedEvent, value);
            }
        }

        /// <summary>
        /// Occurs before pasting content from the clipboard to the <see cref="GridViewDataControl"/>.
        /// </summary>
        public event EventHandler<GridViewClipboardEventArgs> Pasting
        {
            add
            {
                this.AddHandler(GridViewDataControl.PastingEvent, value);
            }
            remove
            {
                this.RemoveHandler(GridViewDataControl.PastingEvent, value);
            }
        }

        /// <summary>
        /// Occurs after pasting content from the clipboard to the <see cref="GridViewDataControl"/>.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> Pasted
        {
            add
            {
                this.AddHandler(GridViewDataControl.PastedEvent, value);
            }
            remove
            {
                this.RemoveHandler(GridViewDataControl.PastedEvent, value);
            }
        }
        #endregion

        #region CopyingCellClipboardContent

        /// <summary>
        /// Occurs before the cell content is copied to the clipboard.
        /// </summary>
        public event EventHandler<GridViewCellClipboardEventArgs> CopyingCellClipboardContent
        {
            add
            {
                this.AddHandler(CopyingCellClipboardContentEvent, value);
            }
            remove
            {
                this.RemoveHandler(CopyingCellClipboardContentEvent, value);
            }
        }

        /// <summary>
        /// Occurs when the <see cref="CopyingCellClipboardContent"/> event occurs.
        /// </summary>
        /// <param name="args">A <see cref="GridViewCellClipboardEventArgs"/> that contains the event data.</param>
        internal virtual void OnCopyingCellClipboardContent(GridViewCellClipboardEventArgs args)
        {
            args.RoutedEvent = CopyingCellClipboardContentEvent;
            this.RaiseEvent(args);
        }
        #endregion

        #region Cells Dependency Properties

        public static readonly DependencyProperty ControlPanelItemsProperty;

        private List<GridViewColumn> oldFrozenColumns;
        private DispatcherTimer openTimer;
        private DispatcherTimer closeTimer;
        private ToolTip cellToolTip;
        private string previousTooltipData;

        public static readonly DependencyProperty GroupHeaderTemplateProperty;

        #region Row

        public static readonly DependencyProperty RowHeightProperty;

        public static readonly DependencyProperty RowIndicatorVisibilityProperty;

        public static readonly DependencyProperty FrozenColumnsSplitterVisibilityProperty;

        public static readonly DependencyProperty NewRowPositionProperty;

        /// <summary>
        /// Defines a Routed for the <see cref="Deleting"/>.
        /// </summary>
        public static readonly RoutedEvent DeletingEvent;

        /// <summary>
        /// Defines a Routed for the <see cref="Deleted"/>.
        /// </summary>
        public static readonly RoutedEvent DeletedEvent;

        public static readonly DependencyProperty CanUserResizeRowsProperty;

        public static readonly DependencyProperty CurrentColumnProperty;

        private EventHandler<VisibilityChangedEventArgs> currentColumnVisibilityChanged;

        public static readonly DependencyProperty PinnedRowsPositionProperty;

        public static readonly DependencyProperty ShowToolTipOnTrimmedTextProperty;
        #endregion

        #region Add

        private EventHandler<GridViewAddingNewEventArgs> addingNewEvent;

        public static readonly DependencyProperty ValidatesOnDataErrorsProperty;

        public static readonly DependencyProperty ValidationTypeProperty;
        #endregion

        #region AutogeneratePropertyDescriptors

        private EventHandler<RowLoadedEventArgs> rowLoadedEvent;
        private EventHandler<RowUnloadedEventArgs> rowUnloadedEvent;

        public static readonly RoutedEvent CellUnloadedEvent;

        public static readonly RoutedEvent CellLoadedEvent;


        private static object newItemPlaceholder = CollectionView.NewItemPlaceholder;
        #endregion

        #region AutoGenerateColums

        public static readonly DependencyProperty AutoGenerateColumnsProperty;
        #endregion

        #region Cell Editing

        public static readonly DependencyProperty ActionOnLostFocusProperty;

        public static readonly DependencyProperty IsReadOnlyProperty;

        private Binding isReadOnlyBinding;
        bool childTablesCollectionChangedAttached = false;
        #endregion

        #region CanUserFreezeColumnsProperty

        public static readonly DependencyProperty CanUserFreezeColumnsProperty;
        #endregion

        #region EditTriggersProperty

        public static readonly DependencyProperty EditTriggersProperty;
        #endregion
        #endregion

        #region Cells Fields
        private double nonColumnElementsWidth;
        private double expanderIndent;
        private GridViewCell currentCellContainer;
        private GridViewCellInfo currentCellInfo;
        #endregion

        #region Constants
        /// <summary>
        /// Defines a DependencyProperty for the <see cref="GroupCount"/> property.
        /// </summary>
        public static readonly DependencyProperty GroupCountProperty;
        
        public static readonly DependencyProperty CanUserSortColumnsProperty;

        public static readonly DependencyProperty ParentRowProperty;
        
        public static readonly DependencyProperty ShowGroupFootersProperty;

        public static readonly DependencyProperty CanUserReorderColumnsProperty;
        public static readonly DependencyProperty ShouldReorderColumnsOnUngroupingProperty;
        public static readonly DependencyProperty CanUserInsertRowsProperty;
        public static readonly DependencyProperty CanUserSortGroupsProperty;  
        public static readonly DependencyProperty DataLoadModeProperty;

        private static readonly DependencyProperty LanguagePropertyRelayProperty;

        public static readonly DependencyProperty IsLocalizationLanguageRespectedProperty;

        public static readonly DependencyProperty HierarchyChildTemplateProperty;

        public static readonly DependencyProperty HeaderRowStyleProperty;
        public static readonly DependencyProperty FooterRowStyleProperty;
        public static readonly DependencyProperty GroupFooterRowStyleProperty;
        public static readonly DependencyProperty GroupFooterRowStyleSelectorProperty;
        
        public static readonly DependencyProperty MergedCellsStyleSelectorProperty;
        public static readonly DependencyProperty MergedCellsStyleProperty;

        public static readonly DependencyProperty RowStyleProperty;
        public static readonly DependencyProperty RowStyleSelectorProperty;
        public static readonly DependencyProperty AlternateRowStyleSelectorProperty;
        public static readonly DependencyProperty NewRowStyleProperty;
        public static readonly DependencyProperty GroupPanelStyleProperty;
        public static readonly DependencyProperty HierarchyExpandButtonStyleProperty;
        public static readonly DependencyProperty HierarchyExpandButtonStyleSelectorProperty;
        public static readonly DependencyProperty GroupPanelItemStyleProperty;
       
        public static readonly DependencyProperty ScrollPositionIndicatorTemplateProperty;

        public static readonly DependencyProperty AlternateRowStyleProperty;

        public static readonly DependencyProperty AlternateRowBackgroundProperty;
        public static readonly DependencyProperty GroupRowStyleProperty;
        public static readonly DependencyProperty GroupRowStyleSelectorProperty;

        #endregion

        #region Events

        private EventHandler<GridViewDataLoadingEventArgs> dataLoadingEvent;

        private EventHandler<EventArgs> closingDetailsEditor;

        private EventHandler<RowResizingEventArgs> rowResizingEvent;
        private EventHandler<RowResizedEventArgs> rowResizedEvent;
        
        /// <summary>
        /// Fired before the data is exported.
        /// </summary>
        private EventHandler<GridViewElementExportingEventArgs> exporting;

        /// <summary>
        /// Fired when the data has been exported.
        /// </summary>
        private EventHandler<GridViewElementExportedEventArgs> exported;

        /// <summary>
        /// Fired before the data is exported.
        /// </summary>
        private EventHandler<GridViewElementExportingToDocumentEventArgs> exportingToDocument;

        /// <summary>
        /// Fired when the data has been exported.
        /// </summary>
        private EventHandler<GridViewElementExportedToDocumentEventArgs> exportedToDocument;
        
        /// <summary>
        /// Occurs after the workbook is exported to a specific format and right before the workbook disposes of its cell styles data. Use this event to perform additional modifications to the styles of a specific format.
        /// </summary>
        private EventHandler<ExcelMLStylesEventArgs> excelMLStyles;
        #endregion

        public void ExportAsync(System.IO.Stream stream, Telerik.Windows.Controls.GridViewExportOptions options, bool shouldDisposeStream)
        {
            this.ExportAsync(stream, null, options, shouldDisposeStream);
        }

        public void ExportAsync(System.IO.Stream stream, System.Action exportFinishedCallback, Telerik.Windows.Controls.GridViewExportOptions options, bool shouldDisposeStream)
        {
            Telerik.Windows.Controls.GridViewExportWriter writer = this.InitializeWriter(stream, options);

            try
            {
                writer.RenderAsync(shouldDisposeStream, exportFinishedCallback);
            }
            catch (ObjectDisposedException)
            {
                writer.Flush();
                if (shouldDisposeStream)
                {
                    writer.BaseStream.Dispose();
                }
            }
        }

        public void Export(System.IO.Stream stream, Telerik.Windows.Controls.GridViewExportOptions options)
        {
            Telerik.Windows.Controls.GridViewExportWriter writer = this.InitializeWriter(stream, options);

            writer.Render();
        }

        private Telerik.Windows.Controls.GridViewExportWriter InitializeWriter(System.IO.Stream stream, Telerik.Windows.Controls.GridViewExportOptions options)
        {
            if (stream == null || (stream != null && !stream.CanWrite))
            {
                throw new ArgumentException("Please provide writable stream for export!");
            }

            if (options == null)
            {
                throw new ArgumentException("Please provide options for export!");
            }

            Telerik.Windows.Controls.GridViewExportWriter writer = null;

            switch (options.Format)
            {
                case Telerik.Windows.Controls.ExportFormat.Html:
                    writer = new Telerik.Windows.Controls.GridViewHtmlExportWriter(stream, options.Encoding ?? new System.Text.UTF8Encoding())
                    {
                        Source = this,
                        Options = options
                    };
                    break;
                case Telerik.Windows.Controls.ExportFormat.Csv:
                    writer = new Telerik.Windows.Controls.GridViewCsvExportWriter(stream, options.Encoding ?? new System.Text.UTF8Encoding())
                    {
                        Source = this,
                        Options = options,
                    };
                    break;
                case Telerik.Windows.Controls.ExportFormat.ExcelML:
                    writer = new Telerik.Windows.Controls.GridViewExcelMLExportWriter(stream, options.Encoding ?? new System.Text.UTF8Encoding())
                    {
                        Source = this,
                        Options = options,
                    };
                    break;
                default:
                    writer = new Telerik.Windows.Controls.GridViewPlainTextExportWriter(stream, options.Encoding ?? new System.Text.UTF8Encoding())
                    {
                        Source = this,
                        Options = options
                    };
                    break;
            }

            return writer;
        }

        #region CanUserDeleteRowsProperty

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="CanUserDeleteRows"/> property.
        /// </summary>
        public static readonly DependencyProperty CanUserDeleteRowsProperty;
        #endregion

        #region ColumnBackgroundProperty

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="ColumnBackground"/> property.
        /// </summary>
        public static readonly DependencyProperty ColumnBackgroundProperty;
        #endregion

        #region Fields

        private bool containsPinRowColumn;
        private int scrollIntoViewAttempts;
        private bool shouldBind = false;

        #endregion

        private WeakReference newDataSource;

       

        #region Events

        private EventHandler<GridViewAutoGeneratingColumnEventArgs> autoGeneratingColumnEventArgs;
        #endregion

        #region Fields
        private IKeyboardCommandProvider keyboardCommandProvider;
        private List<System.Windows.Controls.Control> focusableControls;
        private bool focusIsInRowDetail;
        #endregion

        #region Dependency Properties 

        public static readonly RoutedEvent ColumnReorderingEvent;
        #endregion
        #region Events

        private EventHandler<GridViewColumnEventArgs> columnReorderingEvent;
        #endregion

        private bool insertNewItemIsInProgress = false;

        #region Fields
        private bool dataAddedSuccessfully = false;
        #endregion

        #region Fields

        private GridViewScrollViewer internalScrollHost;
        private ScrollContentPresenter internalScrollContentPresenter;

        #endregion

        #region Depenency Properties

        internal static readonly DependencyProperty HorizontalScrollOffsetProperty;
        #endregion

        #region Dependency Properties

        public static readonly RoutedEvent ColumnWidthChangedEvent;

        public static readonly RoutedEvent ColumnWidthChangingEvent;

        public static readonly DependencyProperty CanUserResizeColumnsProperty;
        
        public static readonly DependencyProperty ColumnWidthProperty;

        public static readonly DependencyProperty MinColumnWidthProperty;
        public static readonly DependencyProperty MaxColumnWidthProperty;
        #endregion
        #region Events
        
        private EventHandler<GridViewColumnEventArgs> columnWidthChangingEvent;

        #endregion
        #region Dependency Properties

        public static readonly DependencyProperty EnableLostFocusSelectedStateProperty;

        public static readonly DependencyProperty EnableRowVirtualizationProperty;

        public static readonly DependencyProperty EnableColumnGroupsVirtualizationProperty;
        public static readonly DependencyProperty EnableColumnVirtualizationProperty;

        private static readonly DependencyPropertyKey CellsPanelHorizontalOffsetPropertyKey;
        public static readonly DependencyProperty CellsPanelHorizontalOffsetProperty;

        public static readonly DependencyProperty FrozenColumnCountProperty;

        private EventHandler<Telerik.Windows.Controls.GridView.GridView.FrozenColumnsChangedEventArgs> frozenItemsChangedEvent;

        private static readonly DependencyPropertyKey NonFrozenColumnsViewportHorizontalOffsetPropertyKey;
        public static readonly DependencyProperty NonFrozenColumnsViewportHorizontalOffsetProperty;

        internal static readonly DependencyProperty CellsPanelActualWidthProperty;

        internal static readonly DependencyProperty CellStyleProperty;
        internal static readonly DependencyProperty ColumnHeaderStyleProperty;
        internal static readonly DependencyProperty RowHeaderStyleProperty;
        internal static readonly DependencyProperty RowHeaderTemplateProperty;
        internal static readonly DependencyProperty RowHeaderTemplateSelectorProperty;
        #endregion

        #region Fields
        private double originalViewportWidth;
        private double finalViewportWidth;
        bool viewportWidthChangeNotificationPending;
#endregion
        #region Dependency Properties

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="ShowColumnHeaders"/> property.
        /// </summary>
        public static readonly DependencyProperty ShowColumnHeadersProperty;

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="ShowColumnFooters"/> property.
        /// </summary>
        public static readonly DependencyProperty ShowColumnFootersProperty;

        public static readonly DependencyProperty ScrollModeProperty;

        public static readonly DependencyProperty IsScrollingProperty;

        public static readonly DependencyProperty IsSearchingDeferredProperty;

        public static readonly DependencyProperty ShowSearchPanelProperty;
        public static readonly DependencyProperty ShowGroupPanelProperty;
        public static readonly DependencyProperty VisibleRowsHeightProperty;

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="GroupPanelBackground"/> property.
        /// </summary>
        public static readonly DependencyProperty GroupPanelBackgroundProperty;

        public static readonly DependencyProperty GroupPanelForegroundProperty;

        public static readonly DependencyProperty SearchPanelBackgroundProperty;

        public static readonly DependencyProperty SearchPanelForegroundProperty;
        #endregion

        #region Events

        public static readonly RoutedEvent DataErrorEvent;

        public static readonly RoutedEvent SelectionKeyEvent;
        #endregion
        #region Dependency Properties

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="HasHierarchy"/> property.
        /// </summary>
        public static readonly DependencyProperty HasHierarchyProperty;

        private static readonly DependencyPropertyKey HasHierarchyPropertyKey;
        #endregion

        private System.Windows.FrameworkElement frozenColumnsPreview;
        private DragDropController dragDropController;

        #region Fields
        private MergedCellInfo currentMergedCellInfo;

        private GridViewMergedCell currentMergedCell;
        private IEnumerable<GridViewMergedCell> mergedCells;
        #endregion

        private GridViewSearchPanel searchPanel;
        private Dictionary<object, Telerik.Windows.Data.WeakEvent.WeakEventToken<PropertyChangedEventArgs>> inpcSubscriptions;
        private Dictionary<object, Telerik.Windows.Data.WeakEvent.WeakEventToken<DataErrorsChangedEventArgs>> indeiSubscriptions;
        private IDictionary<object, IEnumerable<IDisposable>> propertyDescriptorValueChangedSubscriptions;

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="ReorderColumnsMode"/> property.
        /// </summary>
        public static readonly DependencyProperty ReorderColumnsModeProperty;

        public static readonly DependencyProperty GridLinesVisibilityProperty;

        public static readonly DependencyProperty VerticalGridLinesBrushProperty;

        public static readonly DependencyProperty HorizontalGridLinesBrushProperty;

        internal const string GridLinesVisibilityPropertyName = "GridLinesVisibility";
        internal const string VerticalGridLinesBrushPropertyName = "VerticalGridLinesBrush";
        internal const string HorizontalGridLinesBrushPropertyName = "HorizontalGridLinesBrush";

        private System.Globalization.CultureInfo cultureInfo;

        private bool isInitialized;
        internal const int DefaultDistinctValueCount = 1000;

        #region Dependency Properties

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="MergedCellsDirection"/> property.
        /// </summary>
        public static readonly DependencyProperty MergedCellsDirectionProperty;

        public static readonly DependencyProperty ShouldCloseFilteringPopupOnKeyboardFocusChangedProperty;
        #endregion

        private Dictionary<GridViewColumn, int> selectedCellCountForColumn;

        #region Events

        
        private EventHandler<EditorCreatedEventArgs> editorCreatedEvent;

        #endregion
        #region Dependency Properties

        public static readonly DependencyProperty IsFilteringAllowedProperty;
        public static readonly DependencyProperty FilteringModeProperty;
        #endregion
        #region Events

        /// <summary>
        /// Defines a Routed for the <see cref="Filtering"/>.
        /// </summary>
        public static readonly RoutedEvent FilteringEvent;

        /// <summary>
        /// Defines a Routed for the <see cref="Filtered"/>.
        /// </summary>
        public static readonly RoutedEvent FilteredEvent;

        private EventHandler<FilterOperatorsLoadingEventArgs> filterOperatorsLoadingEvent;

        private EventHandler<GridViewDistinctValuesLoadingEventArgs> distinctValuesLoadingEvent;
        #endregion

        #region Nested Classes


        private LayoutStrategyBase layoutStrategy;
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Defines a Routed for the <see cref="Grouping"/>.
        /// </summary>
        public static readonly RoutedEvent GroupingEvent;

        /// <summary>
        /// Defines a Routed for the <see cref="Grouped"/>.
        /// </summary>
        public static readonly RoutedEvent GroupedEvent;
        #endregion

        private GridViewGroupPanel groupPanel;

        #region Fields
        private Dictionary<GridViewColumn, bool> columnOriginalIsVisibleState;
        #endregion

        #region Fields
        private System.Timers.Timer propertyChangedCheckerTimer;
        private Dictionary<object, List<Telerik.Windows.Controls.GridView.GridView.PropertyChangedInfo>> objectsPropertiesChanged;
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="IsPropertyChangedAggregationEnabled"/> property.
        /// </summary>
        public static readonly DependencyProperty IsPropertyChangedAggregationEnabledProperty;
        #endregion
        #region RowDetails

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="RowDetailsTemplateSelector "/> property.
        /// </summary>
        public static readonly DependencyProperty RowDetailsTemplateSelectorProperty;

        private readonly DetailsProvider rowDetailsProvider;

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="RowDetailsTemplate "/> property.
        /// </summary>
        public static readonly DependencyProperty RowDetailsTemplateProperty;

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="RowDetailsVisibilityMode"/> property.
        /// </summary>
        public static readonly DependencyProperty RowDetailsVisibilityModeProperty;

        internal const string RowDetailsTemplatePropertyName = "RowDetailsTemplate";
        internal const string RowDetailsVisibilityModePropertyName = "RowDetailsVisibilityMode";

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="AreRowDetailsFrozen"/> property.
        /// </summary>
        public static readonly DependencyProperty AreRowDetailsFrozenProperty;

        internal const string AreRowDetailsFrozenPropertyName = "AreRowDetailsFrozen";

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="RowDetailsStyle"/> property.
        /// </summary>
        public static readonly DependencyProperty RowDetailsStyleProperty;

        internal const string RowDetailsStylePropertyName = "RowDetailsStyle";

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="RowDetailsStyleSelector"/> property.
        /// </summary>
        public static readonly DependencyProperty RowDetailsStyleSelectorProperty;

        internal const string RowDetailsStyleSelectorPropertyName = "RowDetailsStyleSelector";
        
        private EventHandler<GridViewRowDetailsEventArgs> rowDetailsLoadingEvent;

        private EventHandler<GridViewRowDetailsEventArgs> rowDetailsUnloadingEvent;
        private EventHandler<RowDetailsVisibilityChangingEventArgs> rowDetailsVisibilityChanging;
        private EventHandler<GridViewRowDetailsEventArgs> rowDetailsVisibilityChanged;
        #endregion

        private bool handleSelectionOnMouseUp;

        #region SelectionUnit

        internal const string SelectionUnitPropertyName = "SelectionUnit";

        #endregion

        #region Dependency properties

        public static readonly DependencyProperty DragElementActionProperty;

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="SelectionMode"/> property.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty;

        private EventHandler<GridViewSelectedCellsChangedEventArgs> selectedCellsChangedEvent;

        private EventHandler<GridViewSelectedCellsChangingEventArgs> selectedCellsChangingEvent;

        public static readonly DependencyProperty SelectionUnitProperty;
        #endregion

        #region Fields

        private Selection.SelectedIndicesHolder selectedIndicesHolder;
        private bool shouldDisableSwipeAndTap;
        private bool disableExpandingGroupAfterSwipe;


        #endregion
        #region Dependency Properties

        /// <summary>
        /// Defines a Routed for the <see cref="Sorted"/>.
        /// </summary>
        public static readonly RoutedEvent SortedEvent;
        #endregion

        #region Definitions

        /// <summary>
        /// Defines a Routed for the <see cref="Sorting"/>.
        /// </summary>
        public static readonly RoutedEvent SortingEvent;
        #endregion

        #region Fields 

        private bool showColumnSortIndexes;
        #endregion

        #region Fields

        private GridViewRow rowInEditMode;
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="ShouldRespectIEditableObject"/> property.
        /// </summary>
        public static readonly DependencyProperty ShouldRespectIEditableObjectProperty;
        #endregion


        #region Fields

        private bool contentIsValid;
        private bool containsFocus;

        #endregion

        #region Events

        
        private EventHandler<Telerik.Windows.Controls.GridViewPreparingCellForEditEventArgs> beginningEdit;
        
        private EventHandler<Telerik.Windows.Controls.GridViewPreparingCellForEditEventArgs> cellEditEnd;
        #endregion

        private RoutedEventArgs editingEventArgs;
        private Dictionary<string, object> currentlyEditedRowOldValues;

        #region Events

        /// <summary>
        /// Defines a Routed event for the BeginningEdit.
        /// </summary>
        public static readonly RoutedEvent BeginningEditEvent;

        /// <summary>
        /// Defines a Routed event for the CurrentCellChanged.
        /// </summary>
        public static readonly RoutedEvent CurrentCellChangedEvent;

        /// <summary>
        /// Defines a Routed event for the RowValidated.
        /// </summary>
        public static readonly RoutedEvent RowValidatedEvent;

        /// <summary>
        /// Defines a Routed event for the CellValidated.
        /// </summary>
        public static readonly RoutedEvent CellValidatedEvent;

        /// <summary>
        /// Defines a Routed event for the CellValidating.
        /// </summary>
        public static readonly RoutedEvent CellValidatingEvent;

        /// <summary>
        /// Defines a Routed event for the RowValidating.
        /// </summary>
        public static readonly RoutedEvent RowValidatingEvent;

        /// <summary>
        /// Defines a Routed event for the CellEditEnd.
        /// </summary>
        public static readonly RoutedEvent CellEditEndedEvent;

        /// <summary>
        /// Defines a Routed event for the RowEditEnded.
        /// </summary>
        public static readonly RoutedEvent RowEditEndedEvent;
        #endregion

        #region Definitions

        /// <summary>
        /// Defines a Routed event for the RowActivated.
        /// </summary>
        public static readonly RoutedEvent RowActivatedEvent;

        /// <summary>
        /// Defines a Routed for the <see cref="RowDetailsVisibilityChanged"/>.
        /// </summary>
        public static readonly RoutedEvent RowIsExpandedChangedEvent;

        /// <summary>
        /// Defines a Routed for the <see cref="RowDetailsVisibilityChanging"/>.
        /// </summary>
        public static readonly RoutedEvent RowIsExpandedChangingEvent;

        /// <summary>
        /// Defines a Routed for the <see cref="GroupRowDetailsVisibilityChanged"/>.
        /// </summary>
        public static readonly RoutedEvent GroupRowIsExpandedChangedEvent;

        /// <summary>
        /// Defines a Routed for the <see cref="GroupRowDetailsVisibilityChanging"/>.
        /// </summary>
        public static readonly RoutedEvent GroupRowIsExpandedChangingEvent;
        #endregion

        private ScrollPositionIndicator scrollIndicator;

        #region Dependency Properties

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="IsBusy"/> property.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty;

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="HierarchyChildTemplateSelector"/> property.
        /// </summary>
        public static readonly DependencyProperty HierarchyChildTemplateSelectorProperty;

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="AutoExpandGroups"/> property.
        /// </summary>
        public static readonly DependencyProperty AutoExpandGroupsProperty;

        #endregion
    }
}
