/*
 * Registers, once per application domain and before any GridViewDataControl is used, the
 * dependency properties and routed events that the rest of the partial class reads and raises
 * through static fields. Each registration binds a name, value type and owner type to a default
 * value and, where one is passed, a changed, coerce or validation callback that runs on every
 * instance when that property changes. Read-only properties are registered through a key, and the
 * public property field is taken from that key right after it. The constructor then overrides
 * keyboard-navigation and default-style metadata, and calls RegisterCommands last, after every
 * field above has been assigned.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls.GridView.Selection;
using Telerik.Windows.Data;
using Telerik.Windows.Input;
using Telerik.Windows.Input.Touch;
using Brushes = Telerik.Windows.Media.Brushes;

namespace Telerik.Windows.Controls.GridView
{
	/// <summary> 
	/// GridViewDataControl represents a data control that provides a flexible way to display 
	/// data in rows and columns.
	/// </summary>
	public partial class GridViewDataControl : BaseItemsControl, IScrollingServiceCore, IScrollingInfo, IDataControl, IWeakEventListener<DataErrorsChangedEventArgs>, IWeakEventListener<PropertyChangedEventArgs>
	{
		/// <summary>
		/// Runs once, before the first instance is created or any static member is touched. Each
		/// name must be registered only once per owner type; registering the same property or event
		/// name twice for GridViewDataControl would throw when this constructor runs, and the type
		/// would then be unusable.
		/// </summary>
		static GridViewDataControl()
		{
			// ClipboardCopyMode goes through DependencyPropertyExtensions.Register because it has
			// a coerce callback, while ClipboardPasteMode on the next line has none. Both modes
			// share OnClipboardModesChanged, so a change to either one reaches the same handler.
			ClipboardCopyModeProperty = DependencyPropertyExtensions.Register("ClipboardCopyMode", typeof(GridViewClipboardCopyMode), typeof(GridViewDataControl), new PropertyMetadata(GridViewClipboardCopyMode.Cells, OnClipboardModesChanged, OnClipboardCopyModeCoerced));
			ClipboardPasteModeProperty = DependencyProperty.Register("ClipboardPasteMode", typeof(GridViewClipboardPasteMode), typeof(GridViewDataControl), new PropertyMetadata(GridViewClipboardPasteMode.Cells, OnClipboardModesChanged));
			// Copying and Pasting carry GridViewClipboardEventArgs, and Copied and Pasted carry
			// plain RadRoutedEventArgs. All four bubble, so a handler on an ancestor element also
			// receives them after the grid's own handlers.
			CopyingEvent = EventManager.RegisterRoutedEvent("Copying", RoutingStrategy.Bubble, typeof(EventHandler<GridViewClipboardEventArgs>), typeof(GridViewDataControl));
			CopiedEvent = EventManager.RegisterRoutedEvent("Copied", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(GridViewDataControl));
			PastingEvent = EventManager.RegisterRoutedEvent("Pasting", RoutingStrategy.Bubble, typeof(EventHandler<GridViewClipboardEventArgs>), typeof(GridViewDataControl));
			PastedEvent = EventManager.RegisterRoutedEvent("Pasted", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(GridViewDataControl));
			// The per-cell clipboard events bubble like the whole-operation events above, so one
			// ancestor handler can see both levels.
			CopyingCellClipboardContentEvent = EventManager.RegisterRoutedEvent("CopyingCellClipboardContent", RoutingStrategy.Bubble, typeof(EventHandler<GridViewCellClipboardEventArgs>), typeof(GridViewDataControl));
			PastingCellClipboardContentEvent = EventManager.RegisterRoutedEvent("PastingCellClipboardContent", RoutingStrategy.Bubble, typeof(EventHandler<GridViewCellClipboardEventArgs>), typeof(GridViewDataControl));

			// The default is null, so an instance has no collection until one is assigned; the
			// coerce callback still runs on each set value, even though no changed callback is
			// given.
			ControlPanelItemsProperty = DependencyPropertyExtensions.Register("ControlPanelItems", typeof(ObservableCollection<IControlPanelItem>), typeof(GridViewDataControl), new PropertyMetadata(null, null, CoerceValue));

			// The single-argument PropertyMetadata form supplies only a changed callback, so the
			// default value is null. HierarchyChildTemplate uses the same callback, so both
			// template properties go through one handler.
			GroupHeaderTemplateProperty = DependencyProperty.Register("GroupHeaderTemplate", typeof(DataTemplate), typeof(GridViewDataControl), new PropertyMetadata(FixMemoryLeakOnDataTemplateChanged));

			// DefaultRowHeight must be a double, because the metadata default has to match the
			// registered type exactly or registration throws.
			RowHeightProperty = DependencyProperty.Register("RowHeight", typeof(double), typeof(GridViewDataControl), new PropertyMetadata(DefaultRowHeight, AppearancePropertyChanged));

			// These two visibility properties have no callback, so a new value is only seen when
			// code or bindings read it.
			RowIndicatorVisibilityProperty = DependencyProperty.Register("RowIndicatorVisibility", typeof(Visibility), typeof(GridViewDataControl), new PropertyMetadata(Visibility.Visible));
			FrozenColumnsSplitterVisibilityProperty = DependencyProperty.Register("FrozenColumnsSplitterVisibility", typeof(Visibility), typeof(GridViewDataControl), new PropertyMetadata(Visibility.Visible));

			// NewRowPosition starts at None, and OnNewRowPositionChanged runs on each change after
			// that.
			NewRowPositionProperty = DependencyProperty.Register("NewRowPosition", typeof(GridViewNewRowPosition), typeof(GridViewDataControl), new PropertyMetadata(GridViewNewRowPosition.None, OnNewRowPositionChanged));
			// Deleting and Deleted bubble, unlike most of the per-action events further down,
			// which are Direct.
			DeletingEvent = EventManager.RegisterRoutedEvent("Deleting", RoutingStrategy.Bubble, typeof(EventHandler<GridViewDeletingEventArgs>), typeof(GridViewDataControl));
			DeletedEvent = EventManager.RegisterRoutedEvent("Deleted", RoutingStrategy.Bubble, typeof(EventHandler<GridViewDeletedEventArgs>), typeof(GridViewDataControl));

			CanUserResizeRowsProperty = DependencyProperty.Register("CanUserResizeRows", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false, AppearancePropertyChanged));

			// The coerce callback runs before the changed callback, so CurrentColumnChanged only
			// sees the value CurrentColumnCoerce returned.
			CurrentColumnProperty = DependencyPropertyExtensions.Register("CurrentColumn", typeof(GridViewColumn), typeof(GridViewDataControl), new PropertyMetadata(null, CurrentColumnChanged, CurrentColumnCoerce));

			PinnedRowsPositionProperty = DependencyProperty.Register("PinnedRowsPosition", typeof(GridViewPinnedRowsPosition), typeof(GridViewDataControl), new PropertyMetadata(GridViewPinnedRowsPosition.None, OnPinnedRowsPositionChanged));

			// The property is a nullable bool defaulting to null, so it has three states; null is
			// a separate value from false and reaches OnShowToolTipOnTrimmedTextChanged as such.
			ShowToolTipOnTrimmedTextProperty = DependencyProperty.Register("ShowToolTipOnTrimmedText", typeof(bool?), typeof(GridViewDataControl), new PropertyMetadata(null, OnShowToolTipOnTrimmedTextChanged));

			ValidatesOnDataErrorsProperty = DependencyProperty.Register("ValidatesOnDataErrors", typeof(GridViewValidationMode), typeof(GridViewDataControl), new PropertyMetadata(GridViewValidationMode.Default));

			ValidationTypeProperty = DependencyProperty.Register("ValidationType", typeof(GridViewValidationType), typeof(GridViewDataControl), new PropertyMetadata(GridViewValidationType.Default));

			// CellLoaded and CellUnloaded are Direct, so they are raised only on the grid itself
			// and never travel to ancestors.
			CellUnloadedEvent = EventManager.RegisterRoutedEvent("CellUnloaded", RoutingStrategy.Direct, typeof(EventHandler<CellEventArgs>), typeof(GridViewDataControl));
			CellLoadedEvent = EventManager.RegisterRoutedEvent("CellLoaded", RoutingStrategy.Direct, typeof(EventHandler<CellEventArgs>), typeof(GridViewDataControl));

			// A fresh object is equal by reference only to itself, so no data item can ever
			// compare equal to this placeholder.
			newItemPlaceholder = new object();

			AutoGenerateColumnsProperty = DependencyProperty.Register("AutoGenerateColumns", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true, OnAutoGenerateColumnsChanged));
			ActionOnLostFocusProperty = DependencyProperty.Register("ActionOnLostFocus", typeof(ActionOnLostFocus), typeof(GridViewDataControl), new PropertyMetadata(ActionOnLostFocus.CommitEdit));
			// BooleanBoxes.FalseBox is passed as the default for a bool property; the default
			// object must still be a bool, or registration would throw.
			IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(BooleanBoxes.FalseBox, OnIsReadOnlyChanged));
			CanUserFreezeColumnsProperty = DependencyProperty.Register("CanUserFreezeColumns", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true, OnCanUserFreezeColumnsPropertyChanged));
			EditTriggersProperty = DependencyProperty.Register("EditTriggers", typeof(GridViewEditTriggers), typeof(GridViewDataControl), new PropertyMetadata(GridViewEditTriggers.Default));

			// GroupCount starts at 0, and OnGroupCountChanged runs on every change from there.
			GroupCountProperty = DependencyProperty.Register("GroupCount", typeof(int), typeof(GridViewDataControl), new PropertyMetadata(0, OnGroupCountChanged));

			CanUserSortColumnsProperty = DependencyProperty.Register("CanUserSortColumns", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));

			// ParentRow is attached, so it can be set on any DependencyObject, not only on grid
			// instances, and it has no change callback.
			ParentRowProperty = DependencyProperty.RegisterAttached("ParentRow", typeof(GridViewRow), typeof(GridViewDataControl), new PropertyMetadata(null));
			ShowGroupFootersProperty = DependencyProperty.Register("ShowGroupFooters", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false, OnShowGroupFootersPropertyChanged));

			CanUserReorderColumnsProperty = DependencyProperty.Register("CanUserReorderColumns", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true, CanUserReorderColumnsChanged));
			ShouldReorderColumnsOnUngroupingProperty = DependencyProperty.Register("ShouldReorderColumnsOnUngrouping", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false));

			CanUserInsertRowsProperty = DependencyProperty.Register("CanUserInsertRows", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));
			CanUserSortGroupsProperty = DependencyProperty.Register("CanUserSortGroups", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));
			// Data loading starts Synchronous, and DataLoadModePropertyChanged runs on each
			// switch.
			DataLoadModeProperty = DependencyProperty.Register("DataLoadMode", typeof(DataLoadMode), typeof(GridViewDataControl), new PropertyMetadata(DataLoadMode.Synchronous, DataLoadModePropertyChanged));

			// LanguagePropertyRelay is an attached XmlLanguage property whose changes call
			// OnLanguagePropertyRelayChanged; IsLocalizationLanguageRespected, registered next,
			// has its own handler.
			GridViewDataControl.LanguagePropertyRelayProperty = DependencyProperty.RegisterAttached("LanguagePropertyRelay", typeof(XmlLanguage), typeof(GridViewDataControl), new PropertyMetadata(null, OnLanguagePropertyRelayChanged));
			IsLocalizationLanguageRespectedProperty = DependencyProperty.Register("IsLocalizationLanguageRespected", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true, OnIsLocalizationLanguageRespectedChanged));

			HierarchyChildTemplateProperty = DependencyProperty.Register("HierarchyChildTemplate", typeof(DataTemplate), typeof(GridViewDataControl), new PropertyMetadata(FixMemoryLeakOnDataTemplateChanged));

			// Header and footer row styles each have a dedicated handler, while the group footer
			// styles just below share AppearancePropertyChanged with many other appearance
			// properties.
			HeaderRowStyleProperty = DependencyProperty.Register("HeaderRowStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(null, OnHeaderRowStyleChanged));
			FooterRowStyleProperty = DependencyProperty.Register("FooterRowStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(null, OnFooterRowStyleChanged));

			GroupFooterRowStyleProperty = DependencyProperty.Register("GroupFooterRowStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(null, AppearancePropertyChanged));
			GroupFooterRowStyleSelectorProperty = DependencyProperty.Register("GroupFooterRowStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), new PropertyMetadata(null, AppearancePropertyChanged));

			// Both merged-cell properties use empty metadata: the default is null and no callback
			// is attached.
			MergedCellsStyleSelectorProperty = DependencyProperty.Register("MergedCellsStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), new PropertyMetadata());
			MergedCellsStyleProperty = DependencyProperty.Register("MergedCellsStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata());

			// RowStyle has its own handler, while RowStyleSelector uses the shared
			// AppearancePropertyChanged.
			RowStyleProperty = DependencyProperty.Register("RowStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(null, OnRowStylePropertyPropertyChanged));
			RowStyleSelectorProperty = DependencyProperty.Register("RowStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), new PropertyMetadata(null, AppearancePropertyChanged));

			AlternateRowStyleSelectorProperty = DependencyProperty.Register("AlternateRowStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), new PropertyMetadata(null, AppearancePropertyChanged));

			NewRowStyleProperty = DependencyProperty.Register("NewRowStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(null, OnNewRowStylePropertyChanged));

			GroupPanelStyleProperty = DependencyProperty.Register("GroupPanelStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(null, OnGroupPanelStyleChanged));

			HierarchyExpandButtonStyleProperty = DependencyProperty.Register("HierarchyExpandButtonStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(null, AppearancePropertyChanged));
			HierarchyExpandButtonStyleSelectorProperty = DependencyProperty.Register("HierarchyExpandButtonStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), new PropertyMetadata(null, AppearancePropertyChanged));

			GroupPanelItemStyleProperty = DependencyProperty.Register("GroupPanelItemStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(null, OnGroupPanelItemStyleChanged));

			// ScrollPositionIndicatorTemplate has no callback, so a new template is only picked up
			// when it is next read.
			ScrollPositionIndicatorTemplateProperty = DependencyProperty.Register("ScrollPositionIndicatorTemplate", typeof(DataTemplate), typeof(GridViewDataControl), new PropertyMetadata(null));

			AlternateRowStyleProperty = DependencyProperty.Register("AlternateRowStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(null, OnAlternateRowStylePropertyPropertyChanged));
			// AlternateRowBackground is a Brush with its own change handler and a null default,
			// separate from AlternateRowStyle above.
			AlternateRowBackgroundProperty = DependencyProperty.Register("AlternateRowBackground", typeof(Brush), typeof(GridViewDataControl), new PropertyMetadata(null, OnAlternateRowBackgroundPropertyChanged));

			GroupRowStyleProperty = DependencyProperty.Register("GroupRowStyle", typeof(Style), typeof(GridViewDataControl), new PropertyMetadata(null, AppearancePropertyChanged));
			GroupRowStyleSelectorProperty = DependencyProperty.Register("GroupRowStyleSelector", typeof(StyleSelector), typeof(GridViewDataControl), new PropertyMetadata(null, AppearancePropertyChanged));

			// BeginningEdit and CurrentCellChanged are Direct, so only handlers attached to the
			// grid itself receive them.
			BeginningEditEvent = EventManager.RegisterRoutedEvent("BeginningEdit", RoutingStrategy.Direct, typeof(EventHandler<GridViewBeginningEditRoutedEventArgs>), typeof(GridViewDataControl));
			CurrentCellChangedEvent = EventManager.RegisterRoutedEvent("CurrentCellChanged", RoutingStrategy.Direct, typeof(EventHandler<GridViewCurrentCellChangedEventArgs>), typeof(GridViewDataControl));

			// The validating and validated events for rows and cells are all Direct; each kind is
			// registered as a pair with its own argument type.
			RowValidatedEvent = EventManager.RegisterRoutedEvent("RowValidated", RoutingStrategy.Direct, typeof(EventHandler<GridViewRowValidatedEventArgs>), typeof(GridViewDataControl));
			CellValidatedEvent = EventManager.RegisterRoutedEvent("CellValidated", RoutingStrategy.Direct, typeof(EventHandler<GridViewCellValidatedEventArgs>), typeof(GridViewDataControl));
			CellValidatingEvent = EventManager.RegisterRoutedEvent("CellValidating", RoutingStrategy.Direct, typeof(EventHandler<GridViewCellValidatingEventArgs>), typeof(GridViewDataControl));
			RowValidatingEvent = EventManager.RegisterRoutedEvent("RowValidating", RoutingStrategy.Direct, typeof(EventHandler<GridViewRowValidatingEventArgs>), typeof(GridViewDataControl));

			CellEditEndedEvent = EventManager.RegisterRoutedEvent("CellEditEnded", RoutingStrategy.Direct, typeof(EventHandler<GridViewCellEditEndedEventArgs>), typeof(GridViewDataControl));
			RowEditEndedEvent = EventManager.RegisterRoutedEvent("RowEditEnded", RoutingStrategy.Direct, typeof(EventHandler<GridViewRowEditEndedEventArgs>), typeof(GridViewDataControl));

			RowActivatedEvent = EventManager.RegisterRoutedEvent("RowActivated", RoutingStrategy.Direct, typeof(EventHandler<RowEventArgs>), typeof(GridViewDataControl));

			// Each expand event is registered as a Changing/Changed pair. The Changing events use
			// cancel argument types (RowCancelEventArgs, GroupRowCancelEventArgs), and all four
			// bubble.
			RowIsExpandedChangedEvent = EventManager.RegisterRoutedEvent("RowIsExpandedChanged", RoutingStrategy.Bubble, typeof(EventHandler<RowEventArgs>), typeof(GridViewDataControl));
			RowIsExpandedChangingEvent = EventManager.RegisterRoutedEvent("RowIsExpandedChanging", RoutingStrategy.Bubble, typeof(EventHandler<RowCancelEventArgs>), typeof(GridViewDataControl));

			GroupRowIsExpandedChangedEvent = EventManager.RegisterRoutedEvent("GroupRowIsExpandedChanged", RoutingStrategy.Bubble, typeof(EventHandler<GroupRowEventArgs>), typeof(GridViewDataControl));
			GroupRowIsExpandedChangingEvent = EventManager.RegisterRoutedEvent("GroupRowIsExpandedChanging", RoutingStrategy.Bubble, typeof(EventHandler<GroupRowCancelEventArgs>), typeof(GridViewDataControl));

			// IsBusy starts false, and IsBusyChanged runs on every change.
			IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false, IsBusyChanged));

			HierarchyChildTemplateSelectorProperty = DependencyProperty.Register("HierarchyChildTemplateSelector", typeof(DataTemplateSelector), typeof(GridViewDataControl), new PropertyMetadata(null, AppearancePropertyChanged));

			AutoExpandGroupsProperty = DependencyProperty.Register("AutoExpandGroups", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false, OnAutoExpandGroupsChanged));

			// CanUserDeleteRows defaults to the boxed true from BooleanBoxes, and
			// OnCanUserDeleteRowsChanged runs on every change.
			CanUserDeleteRowsProperty = DependencyProperty.Register("CanUserDeleteRows", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(BooleanBoxes.TrueBox, OnCanUserDeleteRowsChanged));

			ColumnBackgroundProperty = DependencyProperty.Register("ColumnBackground", typeof(Brush), typeof(GridViewDataControl), new PropertyMetadata(null));

			// ColumnReordering bubbles, while ColumnWidthChanging and ColumnWidthChanged further
			// down are Direct.
			ColumnReorderingEvent = EventManager.RegisterRoutedEvent("ColumnReordering", RoutingStrategy.Bubble, typeof(EventHandler<ColumnReorderingEventArgs>), typeof(GridViewDataControl));

			// The default is written 0.0 and not 0, because an int default for a double property
			// would make registration throw. CellsPanelHorizontalOffset below shares
			// OnNotifyHorizontalOffsetPropertyChanged, so both offsets reach the same handler.
			HorizontalScrollOffsetProperty = DependencyProperty.Register("HorizontalScrollOffset",
						typeof(double),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(0.0, OnNotifyHorizontalOffsetPropertyChanged));

			ColumnWidthChangedEvent = EventManager.RegisterRoutedEvent("ColumnWidthChanged", RoutingStrategy.Direct, typeof(EventHandler<ColumnWidthChangedEventArgs>), typeof(GridViewDataControl));

			ColumnWidthChangingEvent = EventManager.RegisterRoutedEvent("ColumnWidthChanging", RoutingStrategy.Direct, typeof(EventHandler<ColumnWidthChangingEventArgs>), typeof(GridViewDataControl));

			// CanUserResizeColumns and IsFilteringAllowed both use
			// OnNotifyColumnHeaderPropertyChanged, so either change goes through the same
			// column-header path.
			CanUserResizeColumnsProperty = DependencyProperty.Register("CanUserResizeColumns", typeof(bool), typeof(GridViewDataControl), new FrameworkPropertyMetadata(true, OnNotifyColumnHeaderPropertyChanged));

			// The default column width is GridViewLength.SizeToHeader, and no callback is
			// attached.
			ColumnWidthProperty = DependencyProperty.Register("ColumnWidth", typeof(GridViewLength), typeof(GridViewDataControl), new FrameworkPropertyMetadata(GridViewLength.SizeToHeader));

			// MinColumnWidth defaults to 20.0 and MaxColumnWidth to positive infinity, so by
			// default there is a floor and no ceiling. Both pass a validation callback and share
			// OnColumnSizeConstraintChanged, so either bound changing goes through one handler.
			MinColumnWidthProperty = DependencyPropertyExtensions.Register("MinColumnWidth",
						typeof(double),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(20.0, OnColumnSizeConstraintChanged),
						ValidateMinColumnWidth);

			MaxColumnWidthProperty = DependencyPropertyExtensions.Register("MaxColumnWidth",
						typeof(double),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(double.PositiveInfinity, OnColumnSizeConstraintChanged),
						ValidateMaxColumnWidth);

			// EnableLostFocusSelectedState starts true, and OnEnableLostFocusSelectedStateChanged
			// runs on each change.
			EnableLostFocusSelectedStateProperty = DependencyProperty.Register("EnableLostFocusSelectedState", typeof(bool), typeof(GridViewDataControl), new FrameworkPropertyMetadata(true, OnEnableLostFocusSelectedStateChanged));

			// Row and column virtualization each have a change handler, but
			// EnableColumnGroupsVirtualization below has none, so toggling it runs no callback.
			EnableRowVirtualizationProperty = DependencyProperty.Register("EnableRowVirtualization",
						typeof(bool),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(true, OnEnableRowVirtualizationChanged));

			EnableColumnGroupsVirtualizationProperty = DependencyProperty.Register("EnableColumnGroupsVirtualization",
						typeof(bool),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(true));

			EnableColumnVirtualizationProperty = DependencyProperty.Register("EnableColumnVirtualization",
				typeof(bool),
				typeof(GridViewDataControl),
				new FrameworkPropertyMetadata(true, OnEnableColumnVirtualizationChanged));

			// CellsPanelHorizontalOffset is read-only: the key is kept to set it from inside the
			// class, and the public field on the next line is read from the key. So the key must
			// be registered first.
			CellsPanelHorizontalOffsetPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("CellsPanelHorizontalOffset",
						typeof(double),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(0.0, OnNotifyHorizontalOffsetPropertyChanged));

			GridViewDataControl.CellsPanelHorizontalOffsetProperty = CellsPanelHorizontalOffsetPropertyKey.DependencyProperty;

			// FrozenColumnCount starts at 0 and passes ValidateFrozenColumnCount as its validation
			// callback; accepted changes reach OnFrozenColumnCountPropertyChanged.
			FrozenColumnCountProperty = DependencyPropertyExtensions.Register("FrozenColumnCount",
						typeof(int),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(0, OnFrozenColumnCountPropertyChanged),
						ValidateFrozenColumnCount);

			// Same read-only pattern as CellsPanelHorizontalOffset, but with no change callback;
			// the public field is assigned from the key just below.
			NonFrozenColumnsViewportHorizontalOffsetPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("NonFrozenColumnsViewportHorizontalOffset",
						typeof(double),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(0.0));

			GridViewDataControl.NonFrozenColumnsViewportHorizontalOffsetProperty = NonFrozenColumnsViewportHorizontalOffsetPropertyKey.DependencyProperty;

			// Unlike the offsets above, CellsPanelActualWidth is registered as an ordinary
			// writable property with its own change callback.
			CellsPanelActualWidthProperty = DependencyProperty.Register("CellsPanelActualWidth",
				typeof(double),
				typeof(GridViewDataControl),
				new FrameworkPropertyMetadata(0.0, CellsPanelActualWidthChanged));

			// CellStyle and ColumnHeaderStyle use separate notify handlers, each covering columns
			// plus the cell or header level named in the handler.
			CellStyleProperty = DependencyProperty.Register("CellStyle",
						typeof(Style),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(null, OnNotifyColumnAndCellPropertyChanged));

			ColumnHeaderStyleProperty = DependencyProperty.Register("ColumnHeaderStyle",
						typeof(Style),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(null, OnNotifyColumnAndColumnHeaderPropertyChanged));

			// RowHeaderStyle, RowHeaderTemplate and RowHeaderTemplateSelector all use
			// OnNotifyRowAndRowHeaderPropertyChanged, so changing any of the three runs the same
			// handler.
			RowHeaderStyleProperty = DependencyProperty.Register("RowHeaderStyle",
						typeof(Style),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(null, OnNotifyRowAndRowHeaderPropertyChanged));

			RowHeaderTemplateProperty = DependencyProperty.Register("RowHeaderTemplate",
						typeof(DataTemplate),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(null, OnNotifyRowAndRowHeaderPropertyChanged));

			RowHeaderTemplateSelectorProperty = DependencyProperty.Register("RowHeaderTemplateSelector",
						typeof(DataTemplateSelector),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(null, OnNotifyRowAndRowHeaderPropertyChanged));

			// Column headers default to shown and column footers to hidden; each has its own
			// handler.
			ShowColumnHeadersProperty = DependencyProperty.Register("ShowColumnHeaders", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true, OnShowColumnHeadersChanged));
			ShowColumnFootersProperty = DependencyProperty.Register("ShowColumnFooters", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false, OnShowColumnFootersChanged));

			// Scrolling defaults to ScrollUpdateMode.RealTime; IsScrolling below starts false and
			// has its own change handler.
			ScrollModeProperty = DependencyProperty.Register("ScrollMode", typeof(ScrollUpdateMode), typeof(GridViewDataControl),
									new PropertyMetadata(ScrollUpdateMode.RealTime, OnScrollModeChanged));

			IsScrollingProperty = DependencyProperty.Register("IsScrolling", typeof(bool), typeof(GridViewDataControl),
									new PropertyMetadata(false, OnIsScrollingPropertyChanged));

			IsSearchingDeferredProperty = DependencyProperty.Register("IsSearchingDeferred", typeof(bool), typeof(GridViewDataControl),
				new PropertyMetadata(false, OnIsSearchingDeferredChanged));

			// The search panel starts hidden and the group panel starts shown, each with its own
			// handler.
			ShowSearchPanelProperty = DependencyProperty.Register("ShowSearchPanel", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(false, OnShowSearchPanelChanged));
			ShowGroupPanelProperty = DependencyProperty.Register("ShowGroupPanel", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true, OnShowGroupPanelChanged));
			VisibleRowsHeightProperty = DependencyProperty.Register("VisibleRowsHeigth", typeof(double), typeof(GridViewDataControl), new PropertyMetadata(0.0));

			// Brushes here is the Telerik.Windows.Media.Brushes alias from the usings, not
			// System.Windows.Media.Brushes. These four panel brushes default to Transparent, not
			// null, and have no callbacks.
			GroupPanelBackgroundProperty = DependencyProperty.Register("GroupPanelBackground", typeof(Brush), typeof(GridViewDataControl), new PropertyMetadata(Brushes.Transparent));
			GroupPanelForegroundProperty = DependencyProperty.Register("GroupPanelForeground", typeof(Brush), typeof(GridViewDataControl), new PropertyMetadata(Brushes.Transparent));
			SearchPanelBackgroundProperty = DependencyProperty.Register("SearchPanelBackground", typeof(Brush), typeof(GridViewDataControl), new PropertyMetadata(Brushes.Transparent));
			SearchPanelForegroundProperty = DependencyProperty.Register("SearchPanelForeground", typeof(Brush), typeof(GridViewDataControl), new PropertyMetadata(Brushes.Transparent));

			// DataError and SelectionKey bubble; SelectionKey uses the plain RoutedEventHandler
			// delegate.
			DataErrorEvent = EventManager.RegisterRoutedEvent("DataError", RoutingStrategy.Bubble, typeof(EventHandler<DataErrorEventArgs>), typeof(GridViewDataControl));
			SelectionKeyEvent = EventManager.RegisterRoutedEvent("SelectionKey", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(GridViewDataControl));

			// HasHierarchy is read-only with HasHierarchyChanged as its only metadata argument, so
			// its default is false. The public field is taken from the key on the next line.
			HasHierarchyPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("HasHierarchy", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(HasHierarchyChanged));
			HasHierarchyProperty = HasHierarchyPropertyKey.DependencyProperty;

			ReorderColumnsModeProperty = DependencyProperty.Register("ReorderColumnsMode", typeof(ColumnReorderOptions),
						typeof(GridViewDataControl), new PropertyMetadata(ColumnReorderOptions.None));

			// The grid-line properties take their registered names from named constants instead of
			// string literals. Visibility defaults to Both and both brushes to Transparent, each
			// with its own change handler.
			GridLinesVisibilityProperty = DependencyProperty.Register(GridLinesVisibilityPropertyName, typeof(GridLinesVisibility),
						typeof(GridViewDataControl), new PropertyMetadata(GridLinesVisibility.Both, OnGridLinesVisibilityPropertyChanged));

			VerticalGridLinesBrushProperty = DependencyProperty.Register(VerticalGridLinesBrushPropertyName, typeof(Brush),
						typeof(GridViewDataControl), new PropertyMetadata(Brushes.Transparent, OnVerticalGridLinesBrushPropertyChanged));

			HorizontalGridLinesBrushProperty = DependencyProperty.Register(HorizontalGridLinesBrushPropertyName, typeof(Brush),
						typeof(GridViewDataControl), new PropertyMetadata(Brushes.Transparent, OnHorizontalGridLinesBrushPropertyChanged));

			MergedCellsDirectionProperty = DependencyProperty.Register("MergedCellsDirection", typeof(MergedCellsDirection), typeof(GridViewDataControl), new PropertyMetadata(MergedCellsDirection.None, OnMergedCellDirectionChanged));

			ShouldCloseFilteringPopupOnKeyboardFocusChangedProperty = DependencyProperty.Register("ShouldCloseFilteringPopupOnKeyboardFocusChanged", typeof(bool),
						typeof(GridViewDataControl), new PropertyMetadata(false));

			// Filtering is allowed by default and uses Popup mode; Filtering and Filtered are
			// Direct events.
			IsFilteringAllowedProperty = DependencyProperty.Register("IsFilteringAllowed", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true, OnNotifyColumnHeaderPropertyChanged));
			FilteringModeProperty = DependencyProperty.Register("FilteringMode", typeof(FilteringMode), typeof(GridViewDataControl), new PropertyMetadata(FilteringMode.Popup, OnFilteringModePropertyChanged));
			FilteringEvent = EventManager.RegisterRoutedEvent("Filtering", RoutingStrategy.Direct, typeof(EventHandler<GridViewFilteringEventArgs>), typeof(GridViewDataControl));
			FilteredEvent = EventManager.RegisterRoutedEvent("Filtered", RoutingStrategy.Direct, typeof(EventHandler<GridViewFilteredEventArgs>), typeof(GridViewDataControl));

			// Grouping and Grouped are Direct, matching Sorting, Sorted, Filtering and Filtered.
			GroupingEvent = EventManager.RegisterRoutedEvent("Grouping", RoutingStrategy.Direct, typeof(EventHandler<GridViewGroupingEventArgs>), typeof(GridViewDataControl));

			GroupedEvent = EventManager.RegisterRoutedEvent("Grouped", RoutingStrategy.Direct, typeof(EventHandler<GridViewGroupedEventArgs>), typeof(GridViewDataControl));

			// IsPropertyChangedAggregationEnabled defaults to true and has no callback.
			IsPropertyChangedAggregationEnabledProperty = DependencyProperty.Register("IsPropertyChangedAggregationEnabled", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true));

			RowDetailsTemplateSelectorProperty = DependencyProperty.Register("RowDetailsTemplateSelector", typeof(DataTemplateSelector),
						typeof(GridViewDataControl), new PropertyMetadata(null, AppearancePropertyChanged));

			// The row-details template, visibility-mode and frozen properties pass only a
			// callback, so their defaults are null, the enum type's default value and false.
			RowDetailsTemplateProperty = DependencyProperty.Register(RowDetailsTemplatePropertyName, typeof(DataTemplate),
						typeof(GridViewDataControl), new PropertyMetadata(OnRowDetailsTemplatePropertyChanged));

			RowDetailsVisibilityModeProperty = DependencyProperty.Register(RowDetailsVisibilityModePropertyName, typeof(GridViewRowDetailsVisibilityMode),
						typeof(GridViewDataControl), new PropertyMetadata(OnRowDetailsVisibilityModePropertyChanged));

			AreRowDetailsFrozenProperty = DependencyProperty.Register(AreRowDetailsFrozenPropertyName, typeof(bool),
						typeof(GridViewDataControl), new PropertyMetadata(OnAreRowDetailsFrozenPropertyChanged));

			// RowDetailsStyle defaults to null and, like RowDetailsStyleSelector, reports changes
			// through AppearancePropertyChanged.
			RowDetailsStyleProperty = DependencyProperty.Register(RowDetailsStylePropertyName, typeof(Style),
						typeof(GridViewDataControl), new PropertyMetadata(AppearancePropertyChanged));

			RowDetailsStyleSelectorProperty = DependencyProperty.Register(RowDetailsStyleSelectorPropertyName, typeof(StyleSelector),
						typeof(GridViewDataControl), new PropertyMetadata(null, AppearancePropertyChanged));

			// DragElementActionProperty defaults to DragAction.Select and has no callback.
			DragElementActionProperty = DependencyProperty.Register("EnableSelectOnDrag", typeof(Selection.DragAction),
						typeof(GridViewDataControl), new PropertyMetadata(Telerik.Windows.Controls.GridView.Selection.DragAction.Select));

			// SelectionMode is fully qualified to System.Windows.Controls.SelectionMode, and it
			// starts at Single.
			SelectionModeProperty = DependencyProperty.Register("SelectionMode", typeof(System.Windows.Controls.SelectionMode),
						typeof(GridViewDataControl), new PropertyMetadata(System.Windows.Controls.SelectionMode.Single, OnSelectionModeChanged));

			// SelectionUnit starts at FullRow; OnSelectionUnitChanged runs on every change.
			SelectionUnitProperty = DependencyProperty.Register(SelectionUnitPropertyName, typeof(GridViewSelectionUnit),
						typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(GridViewSelectionUnit.FullRow, OnSelectionUnitChanged));

			SortedEvent = EventManager.RegisterRoutedEvent("Sorted", RoutingStrategy.Direct, typeof(EventHandler<GridViewSortedEventArgs>), typeof(GridViewDataControl));
			SortingEvent = EventManager.RegisterRoutedEvent("Sorting", RoutingStrategy.Direct, typeof(EventHandler<GridViewSortingEventArgs>), typeof(GridViewDataControl));
			// ShouldRespectIEditableObject starts true, and OnShouldRespectIEditableObjectChanged
			// runs on each change.
			ShouldRespectIEditableObjectProperty = DependencyProperty.Register("ShouldRespectIEditableObject", typeof(bool), typeof(GridViewDataControl), new PropertyMetadata(true, OnShouldRespectIEditableObjectChanged));

			// With Tab set to Continue, Tab moves through the grid's focusable children and then
			// leaves the grid. With directional navigation set to Contained, arrow keys stay
			// inside the grid and stop at its edges without wrapping.
			KeyboardNavigation.TabNavigationProperty.OverrideMetadata(typeof(GridViewDataControl), new FrameworkPropertyMetadata(KeyboardNavigationMode.Continue));
			KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata(typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(KeyboardNavigationMode.Contained));
			// With Once, Ctrl+Tab gives focus to the grid a single time and then moves past it,
			// instead of visiting each child.
			KeyboardNavigation.ControlTabNavigationProperty.OverrideMetadata(typeof(GridViewDataControl),
						new FrameworkPropertyMetadata(KeyboardNavigationMode.Once));

			// The theme style is looked up by the GridViewDataControl type key; derived types
			// inherit this metadata and so get the same style unless they override DefaultStyleKey
			// themselves.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(GridViewDataControl), new FrameworkPropertyMetadata(typeof(GridViewDataControl)));

			// Called last, so every property and event field above is already assigned when it
			// runs.
			RegisterCommands();
		}
	}
}
