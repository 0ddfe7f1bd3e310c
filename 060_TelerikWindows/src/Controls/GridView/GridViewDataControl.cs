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

        public static readonly DependencyProperty ClipboardCopyModeProperty = DependencyProperty.Register(
            "ClipboardCopyMode",
            typeof(GridViewClipboardCopyMode),
            typeof(GridViewDataControl),
            new PropertyMetadata(GridViewClipboardCopyMode.Cells | GridViewClipboardCopyMode.Header, GridViewDataControl.OnClipboardModesChanged, GridViewDataControl.OnClipboardCopyModeCoerced)
            );

        public static readonly DependencyProperty ClipboardPasteModeProperty = DependencyProperty.Register(
           "ClipboardPasteMode",
           typeof(GridViewClipboardPasteMode),
           typeof(GridViewDataControl),
           new PropertyMetadata(GridViewClipboardPasteMode.Cells, GridViewDataControl.OnClipboardModesChanged)
           );

        /// <summary>
        /// Defines a Routed for the <see cref="Copying"/>.
        /// </summary>
        public static readonly RoutedEvent CopyingEvent = EventManager.RegisterRoutedEvent("Copying", RoutingStrategy.Bubble, typeof(EventHandler<GridViewClipboardEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed for the <see cref="Copied"/>.
        /// </summary>
        public static readonly RoutedEvent CopiedEvent = EventManager.RegisterRoutedEvent("Copied", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed for the <see cref="Pasting"/>.
        /// </summary>
        public static readonly RoutedEvent PastingEvent = EventManager.RegisterRoutedEvent("Pasting", RoutingStrategy.Bubble, typeof(EventHandler<GridViewClipboardEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed for the <see cref="Pasted"/>.
        /// </summary>
        public static readonly RoutedEvent PastedEvent = EventManager.RegisterRoutedEvent("Pasted", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed for the <see cref="CopyingCellClipboardContent"/>.
        /// </summary>
        public static readonly RoutedEvent CopyingCellClipboardContentEvent = EventManager.RegisterRoutedEvent("CopyingCellClipboardContent", RoutingStrategy.Bubble, typeof(EventHandler<GridViewCellClipboardEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed event raised before cell content is pasted from the clipboard.
        /// </summary>
        public static readonly RoutedEvent PastingCellClipboardContentEvent = EventManager.RegisterRoutedEvent("PastingCellClipboardContent", RoutingStrategy.Bubble, typeof(EventHandler<GridViewCellClipboardEventArgs>), typeof(GridViewDataControl));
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

        public static readonly DependencyProperty ControlPanelItemsProperty = DependencyProperty.Register(
            "ControlPanelItems",
            typeof(IEnumerable),
            typeof(GridViewDataControl),
            new PropertyMetadata(OnControlPanelItemsChanged));

        private List<GridViewColumn> oldFrozenColumns;
        private DispatcherTimer openTimer;
        private DispatcherTimer closeTimer;
        private ToolTip cellToolTip;
        private string previousTooltipData;

        public static readonly DependencyProperty GroupHeaderTemplateProperty = DependencyProperty.Register(
            "GroupHeaderTemplate",
            typeof(DataTemplate),
            typeof(GridViewDataControl),
            new PropertyMetadata(null));

        #region Row

        public static readonly DependencyProperty RowHeightProperty = DependencyProperty.Register(
            "RowHeight",
            typeof(double?),
            typeof(GridViewDataControl),
            new PropertyMetadata(new double?(), (x, y) => (x as GridViewDataControl).OnRowHeightPropertyChanged((double?)y.NewValue)));

        public static readonly DependencyProperty RowIndicatorVisibilityProperty = DependencyProperty.Register(
            "RowIndicatorVisibility",
            typeof(Visibility),
            typeof(GridViewDataControl),
            new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty FrozenColumnsSplitterVisibilityProperty = DependencyProperty.Register(
            "FrozenColumnsSplitterVisibility",
            typeof(Visibility),
            typeof(GridViewDataControl),
            new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty NewRowPositionProperty = DependencyProperty.Register(
            "NewRowPosition",
            typeof(GridViewNewRowPosition),
            typeof(GridViewDataControl),
            new PropertyMetadata(GridViewNewRowPosition.None, (x, y) => (x as GridViewDataControl).OnNewRowPositionChanged((GridViewNewRowPosition)y.OldValue, (GridViewNewRowPosition)y.NewValue)));

        /// <summary>
        /// Defines a Routed for the <see cref="Deleting"/>.
        /// </summary>
        public static readonly RoutedEvent DeletingEvent = EventManager.RegisterRoutedEvent("Deleting", RoutingStrategy.Direct, typeof(EventHandler<GridViewRowChangingEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed for the <see cref="Deleted"/>.
        /// </summary>
        public static readonly RoutedEvent DeletedEvent = EventManager.RegisterRoutedEvent("Deleted", RoutingStrategy.Direct, typeof(EventHandler<GridViewRowChangedEventArgs>), typeof(GridViewDataControl));

        public static readonly DependencyProperty CanUserResizeRowsProperty = DependencyProperty.Register(
            "CanUserResizeRows",
            typeof(bool),
            typeof(GridViewDataControl),
            new PropertyMetadata(true));

        public static readonly DependencyProperty CurrentColumnProperty =
            DependencyProperty.Register("CurrentColumn", typeof(GridViewColumn), typeof(GridViewDataControl),
                new FrameworkPropertyMetadata((d, e) =>
                {
                    (d as GridViewDataControl).CurrentColumnChanged(e.OldValue as GridViewColumn, (GridViewColumn)e.NewValue);
                }));

        private EventHandler<VisibilityChangedEventArgs> currentColumnVisibilityChanged;

        public static readonly DependencyProperty PinnedRowsPositionProperty = DependencyProperty.Register(
            "PinnedRowsPosition",
            typeof(PinnedRowsPosition),
            typeof(GridViewDataControl),
            new PropertyMetadata(PinnedRowsPosition.Floating));

        public static readonly DependencyProperty ShowToolTipOnTrimmedTextProperty = DependencyProperty.Register(
            "ShowToolTipOnTrimmedText",
            typeof(bool),
            typeof(GridViewDataControl),
            new PropertyMetadata(false));
        #endregion

        #region Add

        private EventHandler<GridViewAddingNewEventArgs> addingNewEvent;

        public static readonly DependencyProperty ValidatesOnDataErrorsProperty = DependencyProperty.Register(
            "ValidatesOnDataErrors",
            typeof(GridViewValidatesOnDataErrors),
            typeof(GridViewDataControl),
            null);

        public static readonly DependencyProperty ValidationTypeProperty = DependencyProperty.Register(
            "ValidationType",
            typeof(GridViewValidationType),
            typeof(GridViewDataControl),
            new PropertyMetadata(GridViewValidationType.All, (d, e) =>
            {
                GridViewDataControl gridView = d as GridViewDataControl;
                gridView.OnValidationTypePropertyChanged((GridViewValidationType)e.OldValue, (GridViewValidationType)e.NewValue);
            }));
        #endregion

        #region AutogeneratePropertyDescriptors

        private EventHandler<RowLoadedEventArgs> rowLoadedEvent;
        private EventHandler<RowUnloadedEventArgs> rowUnloadedEvent;

        public static readonly RoutedEvent CellUnloadedEvent = EventManager.RegisterRoutedEvent("CellUnloaded", RoutingStrategy.Direct, typeof(EventHandler<GridViewCellEventArgs>), typeof(GridViewDataControl));

        public static readonly RoutedEvent CellLoadedEvent = EventManager.RegisterRoutedEvent("CellLoaded", RoutingStrategy.Direct, typeof(EventHandler<GridViewCellEventArgs>), typeof(GridViewDataControl));


        private static object newItemPlaceholder = CollectionView.NewItemPlaceholder;
        #endregion

        #region AutoGenerateColums

        public static readonly DependencyProperty AutoGenerateColumnsProperty = DependencyProperty.Register(
            "AutoGenerateColumns",
            typeof(bool),
            typeof(GridViewDataControl),
            new PropertyMetadata(true)
            );
        #endregion

        #region Cell Editing

        public static readonly DependencyProperty ActionOnLostFocusProperty = DependencyProperty.Register(
            "ActionOnLostFocus",
            typeof(GridViewActionOnLostFocus),
            typeof(GridViewDataControl),
            new PropertyMetadata(GridViewActionOnLostFocus.Commit));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly",
            typeof(bool),
            typeof(GridViewDataControl),
            new PropertyMetadata(OnIsReadOnlyChanged));

        private Binding isReadOnlyBinding;
        bool childTablesCollectionChangedAttached = false;
        #endregion

        #region CanUserFreezeColumnsProperty

        public static readonly DependencyProperty CanUserFreezeColumnsProperty = DependencyProperty.Register(
           "CanUserFreezeColumns",
           typeof(bool),
           typeof(GridViewDataControl),
           new PropertyMetadata(true));
        #endregion

        #region EditTriggersProperty

        public static readonly DependencyProperty EditTriggersProperty = DependencyProperty.Register(
           "EditTriggers",
           typeof(GridViewEditTriggers),
           typeof(GridViewDataControl),
           new PropertyMetadata(GridViewEditTriggers.CellClick));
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
        public static readonly DependencyProperty GroupCountProperty = DependencyProperty.Register("GroupCount", typeof(int), typeof(GridViewDataControl), null);
        
        public static readonly DependencyProperty CanUserSortColumnsProperty = DependencyProperty.Register("CanUserSortColumns", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnCanUserSortColumnsChanged));

        public static readonly DependencyProperty ParentRowProperty =
            DependencyProperty.RegisterAttached("ParentRow", typeof(GridViewRow), typeof(GridViewDataControl), null);
        
        public static readonly DependencyProperty ShowGroupFootersProperty =
            DependencyProperty.Register("ShowGroupFooters", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnShowGroupFootersChanged));

        public static readonly DependencyProperty CanUserReorderColumnsProperty = DependencyProperty.Register("CanUserReorderColumns", typeof(bool), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty ShouldReorderColumnsOnUngroupingProperty = DependencyProperty.Register("ShouldReorderColumnsOnUngrouping", typeof(bool), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty CanUserInsertRowsProperty = DependencyProperty.Register("CanUserInsertRows", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnCanUserInsertRowsChanged));
        public static readonly DependencyProperty CanUserSortGroupsProperty = DependencyProperty.Register("CanUserSortGroups", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnCanUserSortGroupsChanged));  
        public static readonly DependencyProperty DataLoadModeProperty = DependencyProperty.Register("DataLoadMode", typeof(GridViewDataLoadMode), typeof(GridViewDataControl), null);

        private static readonly DependencyProperty LanguagePropertyRelayProperty =
            DependencyProperty.Register("LanguagePropertyRelay", typeof(XmlLanguage), typeof(GridViewDataControl),
                                         new PropertyMetadata(null, OnLanguagePropertyRelayChanged));

        public static readonly DependencyProperty IsLocalizationLanguageRespectedProperty =
            DependencyProperty.Register("IsLocalizationLanguageRespected", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));

        public static readonly DependencyProperty HierarchyChildTemplateProperty = DependencyProperty.Register("HierarchyChildTemplate", typeof(DataTemplate), typeof(GridViewDataControl), new PropertyMetadata(OnHierarchyChildTemplateChanged));

        public static readonly DependencyProperty HeaderRowStyleProperty = DependencyProperty.Register("HeaderRowStyle", typeof(Style), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty FooterRowStyleProperty = DependencyProperty.Register("FooterRowStyle", typeof(Style), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty GroupFooterRowStyleProperty = DependencyProperty.Register("GroupFooterRowStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(null, OnGroupFooterRowStyleChanged));
        public static readonly DependencyProperty GroupFooterRowStyleSelectorProperty = DependencyProperty.Register("GroupFooterRowStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), null);
        
        public static readonly DependencyProperty MergedCellsStyleSelectorProperty = DependencyProperty.Register("MergedCellsStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty MergedCellsStyleProperty = DependencyProperty.Register("MergedCellsStyle", typeof(Style), typeof(GridViewDataControl), null);

        public static readonly DependencyProperty RowStyleProperty = DependencyProperty.Register("RowStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(OnRowStyleChanged));
        public static readonly DependencyProperty RowStyleSelectorProperty = DependencyProperty.Register("RowStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty AlternateRowStyleSelectorProperty = DependencyProperty.Register("AlternateRowStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty NewRowStyleProperty = DependencyProperty.Register("NewRowStyle", typeof(Style), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty GroupPanelStyleProperty = DependencyProperty.Register("GroupPanelStyle", typeof(Style), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty HierarchyExpandButtonStyleProperty = DependencyProperty.Register("HierarchyExpandButtonStyle", typeof(Style), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty HierarchyExpandButtonStyleSelectorProperty = DependencyProperty.Register("HierarchyExpandButtonStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty GroupPanelItemStyleProperty = DependencyProperty.Register("GroupPanelItemStyle", typeof(Style), typeof(GridViewDataControl), null);
       
        public static readonly DependencyProperty ScrollPositionIndicatorTemplateProperty = DependencyProperty.Register("ScrollPositionIndicatorTemplate", typeof(DataTemplate), typeof(GridViewDataControl), new PropertyMetadata(OnScrollPostionIndicatorTemplateChanged));

        public static readonly DependencyProperty AlternateRowStyleProperty = DependencyProperty.Register(
            "AlternateRowStyle",
            typeof(Style),
            typeof(GridViewDataControl),
            null);

        public static readonly DependencyProperty AlternateRowBackgroundProperty = DependencyProperty.Register("AlternateRowBackground", typeof(Brush), typeof(GridViewDataControl), new PropertyMetadata(new SolidColorBrush(Color.FromArgb(0x1E, 0x70, 0x70, 0x70))));
        public static readonly DependencyProperty GroupRowStyleProperty = DependencyProperty.Register("GroupRowStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(OnGroupRowStyleChanged));
        public static readonly DependencyProperty GroupRowStyleSelectorProperty = DependencyProperty.Register("GroupRowStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), null);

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
        public static readonly DependencyProperty CanUserDeleteRowsProperty = DependencyProperty.Register("CanUserDeleteRows", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnCanUserDeleteRowsChanged));
        #endregion

        #region ColumnBackgroundProperty

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="ColumnBackground"/> property.
        /// </summary>
        public static readonly DependencyProperty ColumnBackgroundProperty = DependencyProperty.Register("ColumnBackground", typeof(Brush), typeof(GridViewDataControl), new PropertyMetadata(OnColumnBackgroundChanged));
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

        public static readonly RoutedEvent ColumnReorderingEvent = EventManager.RegisterRoutedEvent("ColumnReordering", RoutingStrategy.Direct, typeof(EventHandler<GridViewColumnEventArgs>), typeof(GridViewDataControl));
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

        internal static readonly DependencyProperty HorizontalScrollOffsetProperty = DependencyProperty.Register("HorizontalScrollOffset", typeof(double), typeof(GridViewDataControl), new PropertyMetadata(OnHorizontalScrollOffsetChanged));
        #endregion

        #region Dependency Properties

        public static readonly RoutedEvent ColumnWidthChangedEvent = EventManager.RegisterRoutedEvent("ColumnWidthChanged", RoutingStrategy.Bubble, typeof(EventHandler<GridViewColumnEventArgs>), typeof(GridViewDataControl));

        public static readonly RoutedEvent ColumnWidthChangingEvent = EventManager.RegisterRoutedEvent("ColumnWidthChanging", RoutingStrategy.Bubble, typeof(EventHandler), typeof(GridViewDataControl));

        public static readonly DependencyProperty CanUserResizeColumnsProperty = DependencyProperty.Register("CanUserResizeColumns", typeof(bool), typeof(GridViewDataControl), null);
        
        public static readonly DependencyProperty ColumnWidthProperty = DependencyProperty.Register("ColumnWidth", typeof(GridViewLength), typeof(GridViewDataControl), new PropertyMetadata(new GridViewLength(0, DataControlsGridViewLengthUnitType.Star)));

        public static readonly DependencyProperty MinColumnWidthProperty = DependencyProperty.Register("MinColumnWidth", typeof(double), typeof(GridViewDataControl), new PropertyMetadata(OnColumnWidthPropertyChanged));
        public static readonly DependencyProperty MaxColumnWidthProperty = DependencyProperty.Register("MaxColumnWidth", typeof(double), typeof(GridViewDataControl), new PropertyMetadata(OnColumnWidthPropertyChanged));
        #endregion
        #region Events
        
        private EventHandler<GridViewColumnEventArgs> columnWidthChangingEvent;

        #endregion
        #region Dependency Properties

        public static readonly DependencyProperty EnableLostFocusSelectedStateProperty = DependencyProperty.Register("EnableLostFocusSelectedState", typeof(bool), typeof(GridViewDataControl), null);

        public static readonly DependencyProperty EnableRowVirtualizationProperty =
            DependencyProperty.Register("EnableRowVirtualization", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));

        public static readonly DependencyProperty EnableColumnGroupsVirtualizationProperty = DependencyProperty.Register("EnableColumnGroupsVirtualization", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));
        public static readonly DependencyProperty EnableColumnVirtualizationProperty = DependencyProperty.Register("EnableColumnVirtualization", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));

        private static readonly DependencyPropertyKey CellsPanelHorizontalOffsetPropertyKey = DependencyProperty.RegisterReadOnly("CellsPanelHorizontalOffset", typeof(double), typeof(GridViewDataControl), new PropertyMetadata(new PropertyChangedCallback(OnCellsPanelHorizontalOffsetChanged)));
        public static readonly DependencyProperty CellsPanelHorizontalOffsetProperty = GridViewDataControl.CellsPanelHorizontalOffsetPropertyKey.DependencyProperty;

        public static readonly DependencyProperty FrozenColumnCountProperty = DependencyProperty.Register("FrozenColumnCount", typeof(int), typeof(GridViewDataControl), new PropertyMetadata(0, OnFrozenColumnCountPropertyChanged));

        private EventHandler<Telerik.Windows.Controls.GridView.GridView.FrozenColumnsChangedEventArgs> frozenItemsChangedEvent;

        private static readonly DependencyPropertyKey NonFrozenColumnsViewportHorizontalOffsetPropertyKey = DependencyProperty.RegisterReadOnly("NonFrozenColumnsViewportHorizontalOffset", typeof(double), typeof(GridViewDataControl), new PropertyMetadata(new PropertyChangedCallback(OnNonFrozenColumnsViewportHorizontalOffsetChanged)));
        public static readonly DependencyProperty NonFrozenColumnsViewportHorizontalOffsetProperty = GridViewDataControl.NonFrozenColumnsViewportHorizontalOffsetPropertyKey.DependencyProperty;

        internal static readonly DependencyProperty CellsPanelActualWidthProperty = DependencyProperty.Register("CellsPanelActualWidth", typeof(double), typeof(GridViewDataControl), new PropertyMetadata(OnCellsPanelActualWidthChanged));

        internal static readonly DependencyProperty CellStyleProperty = DependencyProperty.Register("CellStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(OnCellStyleChanged));
        internal static readonly DependencyProperty ColumnHeaderStyleProperty = DependencyProperty.Register("ColumnHeaderStyle", typeof(Style), typeof(GridViewDataControl), null);
        internal static readonly DependencyProperty RowHeaderStyleProperty = DependencyProperty.Register("RowHeaderStyle", typeof(Style), typeof(GridViewDataControl), null);
        internal static readonly DependencyProperty RowHeaderTemplateProperty = DependencyProperty.Register("RowHeaderTemplate", typeof(DataTemplate), typeof(GridViewDataControl), null);
        internal static readonly DependencyProperty RowHeaderTemplateSelectorProperty = DependencyProperty.Register("RowHeaderTemplateSelector", typeof(DataTemplateSelector), typeof(GridViewDataControl), null);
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
        public static readonly DependencyProperty ShowColumnHeadersProperty = DependencyProperty.Register("ShowColumnHeaders", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnShowColumnHeadersChanged));

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="ShowColumnFooters"/> property.
        /// </summary>
        public static readonly DependencyProperty ShowColumnFootersProperty = DependencyProperty.Register("ShowColumnFooters", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnShowColumnFootersChanged));

        public static readonly DependencyProperty ScrollModeProperty = DependencyProperty.Register("ScrollMode", typeof(GridViewScrollMode), typeof(GridViewDataControl), null);

        public static readonly DependencyProperty IsScrollingProperty = DependencyProperty.Register("IsScrolling", typeof(bool?), typeof(GridViewDataControl), null);

        public static readonly DependencyProperty IsSearchingDeferredProperty = DependencyProperty.Register("IsSearchingDeferred", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));

        public static readonly DependencyProperty ShowSearchPanelProperty = DependencyProperty.Register("ShowSearchPanel", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnShowSearchPanelChanged));
        public static readonly DependencyProperty ShowGroupPanelProperty = DependencyProperty.Register("ShowGroupPanel", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnShowGroupPanelChanged));
        public static readonly DependencyProperty VisibleRowsHeightProperty = DependencyProperty.Register("VisibleRowsHeight", typeof(double), typeof(GridViewDataControl), null);

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="GroupPanelBackground"/> property.
        /// </summary>
        public static readonly DependencyProperty GroupPanelBackgroundProperty =
            DependencyProperty.Register("GroupPanelBackground", typeof(Brush), typeof(GridViewDataControl), null);

        public static readonly DependencyProperty GroupPanelForegroundProperty =
            DependencyProperty.Register("GroupPanelForeground", typeof(Brush), typeof(GridViewDataControl), null);

        public static readonly DependencyProperty SearchPanelBackgroundProperty =
            DependencyProperty.Register("SearchPanelBackground", typeof(Brush), typeof(GridViewDataControl), null);

        public static readonly DependencyProperty SearchPanelForegroundProperty =
            DependencyProperty.Register("SearchPanelForeground", typeof(Brush), typeof(GridViewDataControl), null);
        #endregion

        #region Events

        public static readonly RoutedEvent DataErrorEvent =
            EventManager.RegisterRoutedEvent("DataError", RoutingStrategy.Direct, typeof(EventHandler<GridViewDataErrorEventArgs>), typeof(GridViewDataControl));

        public static readonly RoutedEvent SelectionKeyEvent = EventManager.RegisterRoutedEvent("SelectionKey", RoutingStrategy.Bubble,
            typeof(EventHandler<GridViewSelectionEventArgs>), typeof(GridViewDataControl));
        #endregion
        #region Dependency Properties

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="HasHierarchy"/> property.
        /// </summary>
        public static readonly DependencyProperty HasHierarchyProperty = DependencyProperty.Register("HasHierarchy", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(new PropertyChangedCallback(OnHasHierarchyChanged)));

        private static readonly DependencyPropertyKey HasHierarchyPropertyKey = DependencyProperty.RegisterAttachedReadOnly("HasHierarchyPropertyKey", typeof(bool), typeof(GridViewDataControl),
            new PropertyMetadata());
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
        public static readonly DependencyProperty ReorderColumnsModeProperty = DependencyProperty.Register(
            "ReorderColumnsMode",
            typeof(GridViewColumnReorderMode),
            typeof(GridViewDataControl),
            null);

        public static readonly DependencyProperty GridLinesVisibilityProperty =
    DependencyProperty.Register(
        GridViewDataControl.GridLinesVisibilityPropertyName,
        typeof(GridLinesVisibility),
        typeof(GridViewDataControl),
        new PropertyMetadata(GridLinesVisibility.None));

        public static readonly DependencyProperty VerticalGridLinesBrushProperty = DependencyProperty.Register(
        GridViewDataControl.VerticalGridLinesBrushPropertyName,
        typeof(Brush),
        typeof(GridViewDataControl),
        null);

        public static readonly DependencyProperty HorizontalGridLinesBrushProperty =
            DependencyProperty.Register(
            GridViewDataControl.HorizontalGridLinesBrushPropertyName,
            typeof(Brush),
            typeof(GridViewDataControl),
            null);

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
        public static readonly DependencyProperty MergedCellsDirectionProperty = DependencyProperty.Register(
            "MergedCellsDirection",
            typeof(Orientation),
            typeof(GridViewDataControl),
            new PropertyMetadata(
                Orientation.Vertical,
                delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
                {
                    GridViewDataControl gridView = sender as GridViewDataControl;
                    gridView.OnMergedCellsDirectionChanged((Orientation)e.OldValue, (Orientation)e.NewValue);
                }));

        public static readonly DependencyProperty ShouldCloseFilteringPopupOnKeyboardFocusChangedProperty = DependencyProperty.Register("ShouldCloseFilteringPopupOnKeyboardFocusChanged", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));
        #endregion

        private Dictionary<GridViewColumn, int> selectedCellCountForColumn;

        #region Events

        
        private EventHandler<EditorCreatedEventArgs> editorCreatedEvent;

        #endregion
        #region Dependency Properties

        public static readonly DependencyProperty IsFilteringAllowedProperty = DependencyProperty.Register("IsFilteringAllowed", typeof(bool), typeof(GridViewDataControl), null);
        public static readonly DependencyProperty FilteringModeProperty = DependencyProperty.Register("FilteringMode", typeof(GridViewFilteringMode), typeof(GridViewDataControl), new PropertyMetadata(GridViewFilteringMode.Popup));
        #endregion
        #region Events

        /// <summary>
        /// Defines a Routed for the <see cref="Filtering"/>.
        /// </summary>
        public static readonly RoutedEvent FilteringEvent = EventManager.RegisterRoutedEvent("Filtering", RoutingStrategy.Bubble, typeof(EventHandler<GridViewFilteringEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed for the <see cref="Filtered"/>.
        /// </summary>
        public static readonly RoutedEvent FilteredEvent = EventManager.RegisterRoutedEvent("Filtered", RoutingStrategy.Bubble, typeof(EventHandler<GridViewFilteredEventArgs>), typeof(GridViewDataControl));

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
        public static readonly RoutedEvent GroupingEvent = EventManager.RegisterRoutedEvent("Grouping", RoutingStrategy.Direct, typeof(EventHandler<GridViewGroupingEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed for the <see cref="Grouped"/>.
        /// </summary>
        public static readonly RoutedEvent GroupedEvent = EventManager.RegisterRoutedEvent("Grouped", RoutingStrategy.Direct, typeof(EventHandler<GridViewGroupedEventArgs>), typeof(GridViewDataControl));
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
        public static readonly DependencyProperty IsPropertyChangedAggregationEnabledProperty = DependencyProperty.Register("IsPropertyChangedAggregationEnabled", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnIsPropertyChangedAggregationEnabledChanged));
        #endregion
        #region RowDetails

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="RowDetailsTemplateSelector "/> property.
        /// </summary>
        public static readonly DependencyProperty RowDetailsTemplateSelectorProperty =
            DependencyProperty.Register(
            "RowDetailsTemplateSelector",
            typeof(DataTemplateSelector),
            typeof(GridViewDataControl),
            new PropertyMetadata(OnRowDetailsTemplateSelectorChanged));

        private readonly DetailsProvider rowDetailsProvider;

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="RowDetailsTemplate "/> property.
        /// </summary>
        public static readonly DependencyProperty RowDetailsTemplateProperty =
            DependencyProperty.Register(
                RowDetailsTemplatePropertyName,
                typeof(DataTemplate),
                typeof(GridViewDataControl),
                new PropertyMetadata(OnRowDetailsTemplateChanged));

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="RowDetailsVisibilityMode"/> property.
        /// </summary>
        public static readonly DependencyProperty RowDetailsVisibilityModeProperty =
            DependencyProperty.Register(
            RowDetailsVisibilityModePropertyName,
            typeof(DetailsVisibilityMode),
            typeof(GridViewDataControl),
            new PropertyMetadata(OnRowDetailsVisibilityModeChanged));

        internal const string RowDetailsTemplatePropertyName = "RowDetailsTemplate";
        internal const string RowDetailsVisibilityModePropertyName = "RowDetailsVisibilityMode";

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="AreRowDetailsFrozen"/> property.
        /// </summary>
        public static readonly DependencyProperty AreRowDetailsFrozenProperty =
            DependencyProperty.Register(
            AreRowDetailsFrozenPropertyName,
            typeof(bool),
            typeof(GridViewDataControl),
            new PropertyMetadata(null));

        internal const string AreRowDetailsFrozenPropertyName = "AreRowDetailsFrozen";

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="RowDetailsStyle"/> property.
        /// </summary>
        public static readonly DependencyProperty RowDetailsStyleProperty =
            DependencyProperty.Register(
            RowDetailsStylePropertyName,
            typeof(Style),
            typeof(GridViewDataControl),
            null);

        internal const string RowDetailsStylePropertyName = "RowDetailsStyle";

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="RowDetailsStyleSelector"/> property.
        /// </summary>
        public static readonly DependencyProperty RowDetailsStyleSelectorProperty =
            DependencyProperty.Register(
            RowDetailsStyleSelectorPropertyName,
            typeof(StyleSelector),
            typeof(GridViewDataControl),
            new PropertyMetadata(OnRowDetailsStyleSelectorChanged));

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

        public static readonly DependencyProperty DragElementActionProperty =
            DependencyProperty.Register("DragElementAction", typeof(DragElementAction), typeof(GridViewDataControl), new PropertyMetadata(DragElementAction.Ignore));

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="SelectionMode"/> property.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register("SelectionMode", typeof(GridViewSelectionMode), typeof(GridViewDataControl), null);

        private EventHandler<GridViewSelectedCellsChangedEventArgs> selectedCellsChangedEvent;

        private EventHandler<GridViewSelectedCellsChangingEventArgs> selectedCellsChangingEvent;

        public static readonly DependencyProperty SelectionUnitProperty = DependencyProperty.Register("SelectionUnit", typeof(GridViewSelectionUnit), typeof(GridViewDataControl), null);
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
        public static readonly RoutedEvent SortedEvent = EventManager.RegisterRoutedEvent("Sorted", RoutingStrategy.Direct, typeof(EventHandler<GridViewSortedEventArgs>), typeof(GridViewDataControl));
        #endregion

        #region Definitions

        /// <summary>
        /// Defines a Routed for the <see cref="Sorting"/>.
        /// </summary>
        public static readonly RoutedEvent SortingEvent = EventManager.RegisterRoutedEvent("Sorting", RoutingStrategy.Direct, typeof(EventHandler<GridViewSortingEventArgs>), typeof(GridViewDataControl));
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
        public static readonly DependencyProperty ShouldRespectIEditableObjectProperty = DependencyProperty.Register("ShouldRespectIEditableObject", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnShouldRespectIEditableObjectChanged));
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
        public static readonly RoutedEvent BeginningEditEvent = EventManager.RegisterRoutedEvent("BeginningEdit", RoutingStrategy.Bubble, typeof(EventHandler<GridViewPreparingCellForEditEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed event for the CurrentCellChanged.
        /// </summary>
        public static readonly RoutedEvent CurrentCellChangedEvent = EventManager.RegisterRoutedEvent("CurrentCellChanged", RoutingStrategy.Bubble, typeof(EventHandler<GridViewCurrentCellChangedEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed event for the RowValidated.
        /// </summary>
        public static readonly RoutedEvent RowValidatedEvent = EventManager.RegisterRoutedEvent("RowValidated", RoutingStrategy.Direct, typeof(EventHandler<GridViewRowValidatedEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed event for the CellValidated.
        /// </summary>
        public static readonly RoutedEvent CellValidatedEvent = EventManager.RegisterRoutedEvent("CellValidated", RoutingStrategy.Direct, typeof(EventHandler<GridViewCellValidatedEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed event for the CellValidating.
        /// </summary>
        public static readonly RoutedEvent CellValidatingEvent = EventManager.RegisterRoutedEvent("CellValidating", RoutingStrategy.Direct, typeof(EventHandler<GridViewCellValidatingEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed event for the RowValidating.
        /// </summary>
        public static readonly RoutedEvent RowValidatingEvent = EventManager.RegisterRoutedEvent("RowValidating", RoutingStrategy.Direct, typeof(EventHandler<GridViewRowValidatingEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed event for the CellEditEnd.
        /// </summary>
        public static readonly RoutedEvent CellEditEndedEvent = EventManager.RegisterRoutedEvent("CellEditEnded", RoutingStrategy.Bubble, typeof(EventHandler<GridViewCellEditEndedEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed event for the RowEditEnded.
        /// </summary>
        public static readonly RoutedEvent RowEditEndedEvent = EventManager.RegisterRoutedEvent("RowEditEnded", RoutingStrategy.Bubble, typeof(EventHandler<GridViewRowEditEndedEventArgs>), typeof(GridViewDataControl));
        #endregion

        #region Definitions

        /// <summary>
        /// Defines a Routed event for the RowActivated.
        /// </summary>
        public static readonly RoutedEvent RowActivatedEvent = EventManager.RegisterRoutedEvent("RowActivated", RoutingStrategy.Direct, typeof(EventHandler<GridViewRowEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed for the <see cref="RowDetailsVisibilityChanged"/>.
        /// </summary>
        public static readonly RoutedEvent RowIsExpandedChangedEvent = EventManager.RegisterRoutedEvent(
            "RowIsExpandedChanged",
            RoutingStrategy.Bubble, typeof(EventHandler<GridViewRowDetailsEventArgs>),
            typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed for the <see cref="RowDetailsVisibilityChanging"/>.
        /// </summary>
        public static readonly RoutedEvent RowIsExpandedChangingEvent = EventManager.RegisterRoutedEvent(
            "RowIsExpandedChanging",
            RoutingStrategy.Bubble, typeof(EventHandler<Telerik.Windows.Controls.RowDetailsVisibilityChangingEventArgs>),
            typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed for the <see cref="GroupRowDetailsVisibilityChanged"/>.
        /// </summary>
        public static readonly RoutedEvent GroupRowIsExpandedChangedEvent =
            EventManager.RegisterRoutedEvent("GroupRowIsExpandedChanged", RoutingStrategy.Bubble,
            typeof(EventHandler<GridViewGroupRowDetailsEventArgs>), typeof(GridViewDataControl));

        /// <summary>
        /// Defines a Routed for the <see cref="GroupRowDetailsVisibilityChanging"/>.
        /// </summary>
        public static readonly RoutedEvent GroupRowIsExpandedChangingEvent =
            EventManager.RegisterRoutedEvent("GroupRowIsExpandedChanging", RoutingStrategy.Bubble,
            typeof(EventHandler<GroupRowDetailsVisibilityChangingEventArgs>), typeof(GridViewDataControl));
        #endregion

        private ScrollPositionIndicator scrollIndicator;

        #region Dependency Properties

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="IsBusy"/> property.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnIsBusyChanged));

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="HierarchyChildTemplateSelector"/> property.
        /// </summary>
        public static readonly DependencyProperty HierarchyChildTemplateSelectorProperty = DependencyProperty.Register("HierarchyChildTemplateSelector", typeof(DataTemplateSelector), typeof(GridViewDataControl), null);

        /// <summary>
        /// Defines a DependencyProperty for the <see cref="AutoExpandGroups"/> property.
        /// </summary>
        public static readonly DependencyProperty AutoExpandGroupsProperty = DependencyProperty.Register("AutoExpandGroups", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(OnAutoExpandGroupsChanged));

        #endregion
    }
}
