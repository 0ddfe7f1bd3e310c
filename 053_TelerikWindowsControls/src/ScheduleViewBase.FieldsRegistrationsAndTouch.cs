/*
 * Registers the routed events and dependency properties of the schedule view, switches its
 * orientation visual state, and turns touch gestures into taps, scrolling and zooming.
 * InitializeTouch attaches every gesture handler through TouchManager, and CleanupTouch removes
 * the same delegates. A tap is tested against buttons, then appointment items, then slots. A swipe
 * and its inertia pass a clamped absolute offset to the scrolling service. A pinch stores an
 * anchor point when it starts and applies a single semantic zoom around that point when it
 * finishes, so the start handler must run before the finish handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.DragDrop;
using Telerik.Windows.DragDrop.Behaviors;
using Telerik.Windows.Input.Touch;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
	[TemplateVisualState(Name = "Horizontal", GroupName = "OrientationStates")]
	[TemplateVisualState(Name = "Vertical", GroupName = "OrientationStates")]
	public partial class ScheduleViewBase : Control, ISupportInitialize, IReadOnlySettings, IGroupingConfigurationSettings, IDataSourceProvider, IDragDropSettings,
		IWeakEventListener, IObjectEditor<IAppointment>, IObjectEditor<Occurrence>, IObjectGenerator<IAppointment>, IDialogProvider, IOccurrenceIterationProvider, ISelectionAndCurrency, IScrollingSettings, IScrollingInfo, IServiceProviderHost, IScrollingServiceCore
	{
		/// <summary>
		/// Per-instance state shared by the partial declarations of this class. In this part, only
		/// initialPoint (the pinch anchor) and scrollingService (the swipe target) are read or
		/// written, both by the touch handlers below.
		/// </summary>
		private bool focusEditingControl;
		private const double TimeLineZoomExtent = 50;
		private List<Helpers.BindingInfo> inputBindings;
		private FrameworkElement editingElement;
		private DependencyObject focusedObject;
		private AppointmentItem inlineEditedAppointmentItem;
		private Slot selectionAnchor;
		private TimeRulerLinesPanel timeRulerLinesPanel;
		private HighlightPanel highlightPanel;
		private AppointmentsPanel appointmentsPanel;
		private TimeRulerHelper timeRulerHelper;
		private bool enableSimpleReccurrenceRendering;
		private ObservableCollection<Slot> highlightedSlots;
		/// <summary>
		/// Anchor for semantic zoom. OnPinchStarted stores the value it computes from both touch
		/// points, taken relative to this control, and OnPinchFinished passes it to SemanticZoomIn
		/// or SemanticZoomOut. A finished pinch reads whatever the most recent start left here.
		/// </summary>
		private Point initialPoint;
		private ViewDefinitionBase activeViewDefinitionCached;
		private double cachedZoomFactor;
		private bool durationIsInitialized;
		private TimeSpan duration;
		private List<AppointmentsHelper.AppointmentSlotGroupInfo> groups;
		private bool isInitialized;
		private bool areScrollsInitialized;
		private bool stretchAppointments;
		private ScrollBar verticalScrollBar;
		private ScrollBar horizontalScrollBar;
		private IDateSpan visibleRangeCache;
		private TimeSpan dayEndTimeCache;
		private TimeSpan dayStartTimeCache;
		private ICultureSettings cultureSettigns;
		private DragElementHelper slotDragHelper;
		private TimeSpan? oldTimeSpan;
		private Slot lastClickedReadOnlySlot;
		private bool enableSmallAppointmentRendering;
		private System.Windows.Threading.DispatcherTimer timer;
		/// <summary>
		/// Receives the absolute offsets that ScrollVertical and ScrollHorisontal compute after
		/// clamping. Those methods call it without a null check, so it must be assigned before any
		/// swipe reaches them.
		/// </summary>
		private ScrollingService scrollingService;
		private bool isTimeRulerScrollDataValid;

		#region Events

		/// <summary>
		/// With RoutingStrategy.Bubble, each event travels up the element tree from the element it
		/// is raised on, so an ancestor can handle it for every schedule view inside it.
		/// Created/Creating, Deleted/Deleting and Edited/Editing come in pairs, while Saving has no
		/// partner in this list.
		/// </summary>
		public static readonly RoutedEvent AppointmentCreatedEvent = EventManager.RegisterRoutedEvent("AppointmentCreated", RoutingStrategy.Bubble, typeof(EventHandler<AppointmentCreatedEventArgs>), typeof(ScheduleViewBase));
		public static readonly RoutedEvent AppointmentCreatingEvent = EventManager.RegisterRoutedEvent("AppointmentCreating", RoutingStrategy.Bubble, typeof(EventHandler<AppointmentCreatingEventArgs>), typeof(ScheduleViewBase));
		public static readonly RoutedEvent AppointmentDeletedEvent = EventManager.RegisterRoutedEvent("AppointmentDeleted", RoutingStrategy.Bubble, typeof(EventHandler<AppointmentDeletedEventArgs>), typeof(ScheduleViewBase));
		public static readonly RoutedEvent AppointmentDeletingEvent = EventManager.RegisterRoutedEvent("AppointmentDeleting", RoutingStrategy.Bubble, typeof(EventHandler<AppointmentDeletingEventArgs>), typeof(ScheduleViewBase));
		public static readonly RoutedEvent AppointmentEditedEvent = EventManager.RegisterRoutedEvent("AppointmentEdited", RoutingStrategy.Bubble, typeof(EventHandler<AppointmentEditedEventArgs>), typeof(ScheduleViewBase));
		public static readonly RoutedEvent AppointmentEditingEvent = EventManager.RegisterRoutedEvent("AppointmentEditing", RoutingStrategy.Bubble, typeof(EventHandler<AppointmentEditingEventArgs>), typeof(RadScheduleView));
		public static readonly RoutedEvent AppointmentSavingEvent = EventManager.RegisterRoutedEvent("AppointmentSaving", RoutingStrategy.Bubble, typeof(EventHandler<AppointmentSavingEventArgs>), typeof(ScheduleViewBase));
		public static readonly RoutedEvent ShowDialogEvent = EventManager.RegisterRoutedEvent("ShowDialog", RoutingStrategy.Bubble, typeof(EventHandler<ShowDialogEventArgs>), typeof(ScheduleViewBase));
		/// <summary>
		/// DialogClosing carries CancelRoutedEventArgs, so any handler along the route can set
		/// Cancel. How a cancel is honoured depends on the code that raises the event.
		/// </summary>
		public static readonly RoutedEvent DialogClosingEvent = EventManager.RegisterRoutedEvent("DialogClosing", RoutingStrategy.Bubble, typeof(EventHandler<CancelRoutedEventArgs>), typeof(ScheduleViewBase));

		#endregion

		#region Dependency Properties

		/// <summary>
		/// Default value for the EffectiveOrientation read-only property. The metadata in
		/// EffectiveOrientationPropertyKey's initializer reads it during type initialization. No
		/// initializer is given here, so it holds whatever the type's static setup has assigned by
		/// then, and Orientation.Horizontal (the enum's zero value) if nothing has.
		/// </summary>
		internal static readonly Orientation DefaultOrientation;

		/// <summary>
		/// The key is protected, so this class and derived classes can write HeadersLength with
		/// SetValue(HeadersLengthPropertyKey, value), and everyone else can only read it through
		/// HeadersLengthProperty. With null metadata the default is 0.0 and no callback runs.
		/// </summary>
		protected static readonly DependencyPropertyKey HeadersLengthPropertyKey = DependencyProperty.RegisterReadOnly("HeadersLength", typeof(double), typeof(ScheduleViewBase), null);

		/// <summary>
		/// Only code inside ScheduleViewBase can write a value through a private read-only key like
		/// this one. The matching public XxxProperty fields further down expose
		/// key.DependencyProperty for reading and binding. Calling SetValue with those public
		/// identifiers throws, because they belong to read-only registrations.
		/// </summary>
		private static readonly DependencyPropertyKey CurrentAppointmentPropertyKey = DependencyProperty.RegisterReadOnly("CurrentAppointment", typeof(object), typeof(ScheduleViewBase), null);

		/// <summary>
		/// OnMouseOverSlotChanged runs each time the holder of the key sets a different Slot. WPF
		/// skips the callback when the new value equals the old one, so setting the same slot again
		/// does nothing.
		/// </summary>
		private static readonly DependencyPropertyKey MouseOverSlotPropertyKey = DependencyProperty.RegisterReadOnly("MouseOverSlot", typeof(Slot), typeof(ScheduleViewBase), new PropertyMetadata(OnMouseOverSlotChanged));

		/// <summary>
		/// Every orientation change goes to OnChangedUpdateVisualState. That callback moves the
		/// control to the Horizontal or Vertical state with transitions, based on the value just
		/// stored.
		/// </summary>
		private static readonly DependencyPropertyKey EffectiveOrientationPropertyKey = DependencyProperty.RegisterReadOnly("EffectiveOrientation", typeof(Orientation), typeof(ScheduleViewBase), new PropertyMetadata(DefaultOrientation, OnChangedUpdateVisualState));

		/// <summary>
		/// The DateSpan default is a single instance created once with this metadata, so every
		/// ScheduleViewBase that has not set VisibleRange shares that same object. Changes go to
		/// OnVisibleRangePropertyChanged.
		/// </summary>
		private static readonly DependencyPropertyKey VisibleRangePropertyKey = DependencyProperty.RegisterReadOnly("VisibleRange", typeof(IDateSpan), typeof(ScheduleViewBase), new PropertyMetadata(new DateSpan(), OnVisibleRangePropertyChanged));

		/// <summary>
		/// With no metadata the default is TimeSpan.Zero, and no callback runs when the value
		/// changes.
		/// </summary>
		private static readonly DependencyPropertyKey VisibleRangeDurationPropertyKey = DependencyProperty.RegisterReadOnly("VisibleRangeDuration", typeof(TimeSpan), typeof(ScheduleViewBase), null);

		/// <summary>
		/// Has a change callback but no explicit default, so it starts at TimeSpan.Zero and the
		/// first set to a non-zero span fires OnEffectivePixelLengthPropertyChanged.
		/// </summary>
		private static readonly DependencyPropertyKey EffectivePixelLengthPropertyKey = DependencyProperty.RegisterReadOnly("EffectivePixelLength", typeof(TimeSpan), typeof(ScheduleViewBase), new PropertyMetadata(OnEffectivePixelLengthPropertyChanged));

		/// <summary>
		/// Registered with Register rather than RegisterReadOnly, so the property itself is
		/// writable. The identifier is private, so only this class can reach it through GetValue
		/// and SetValue. It starts false.
		/// </summary>
		private static readonly DependencyProperty RemoveOnEscapeProperty = DependencyProperty.Register("RemoveOnEscape", typeof(bool), typeof(ScheduleViewBase), null);

		/// <summary>
		/// Read-only computed visibility, written only through this private key and exposed by
		/// ComputedHorizontalScrollBarVisibilityProperty. Without metadata it starts at
		/// Visibility.Visible, the enum's zero value.
		/// </summary>
		private static readonly DependencyPropertyKey ComputedHorizontalScrollBarVisibilityPropertyKey = DependencyProperty.RegisterReadOnly("ComputedHorizontalScrollBarVisibility", typeof(Visibility), typeof(ScheduleViewBase), null);

		private static readonly DependencyPropertyKey ComputedVerticalScrollBarVisibilityPropertyKey = DependencyProperty.RegisterReadOnly("ComputedVerticalScrollBarVisibility", typeof(Visibility), typeof(ScheduleViewBase), null);

		/// <summary>
		/// Defaults to true, and each toggle calls OnRetainScrollPositionPropertyChanged.
		/// </summary>
		public static readonly DependencyProperty RetainScrollPositionProperty = DependencyProperty.Register("RetainScrollPosition", typeof(bool), typeof(ScheduleViewBase), new PropertyMetadata(true, OnRetainScrollPositionPropertyChanged));

		/// <summary>
		/// AddOwner reuses the property registered on ScrollingSettingsBase, so one identifier
		/// serves both types, while this metadata gives ScheduleViewBase its own callback. The
		/// lambda casts the sender, unboxes both values to bool and forwards the old and new flags
		/// to the instance method.
		/// </summary>
		public static readonly DependencyProperty IsDeferredScrollingEnabledProperty =
			ScrollingSettingsBase.IsDeferredScrollingEnabledProperty.AddOwner(
				typeof(ScheduleViewBase),
				new PropertyMetadata((d, e) => ((ScheduleViewBase)d).OnIsDeferredScrollingEnabledChanged((bool)e.OldValue, (bool)e.NewValue)));

		/// <summary>
		/// Public identifiers taken from the private keys. XAML and bindings can read and watch
		/// these values, but only code holding the key can change them.
		/// </summary>
		public static readonly DependencyProperty EffectiveOrientationProperty = EffectiveOrientationPropertyKey.DependencyProperty;

		public static readonly DependencyProperty EffectivePixelLengthProperty = EffectivePixelLengthPropertyKey.DependencyProperty;

		public static readonly DependencyProperty VisibleRangeProperty = VisibleRangePropertyKey.DependencyProperty;

		/// <summary>
		/// Shares TimeZoneProperties.TimeZoneProperty through AddOwner. For this type the default
		/// is TimeZoneInfo.Local, read when the metadata is built, and OnTimeZonePropertyChanged
		/// handles changes.
		/// </summary>
		public static readonly DependencyProperty TimeZoneProperty = TimeZoneProperties.TimeZoneProperty.AddOwner(typeof(ScheduleViewBase), new PropertyMetadata(TimeZoneInfo.Local, OnTimeZonePropertyChanged));

	    /// <summary>
		/// A dependency property for the SelectedAppointment.
		/// </summary>
	    public static readonly DependencyProperty SelectedAppointmentProperty = DependencyProperty.Register("SelectedAppointment", typeof(Appointment), typeof(ScheduleViewBase), new PropertyMetadata(null, OnSelectedAppointmentPropertyChanged));

		/// <summary>
		/// Private and writable. Changes go to OnAllowAppointmentOverlappingChanged, and with no
		/// explicit default the value starts false.
		/// </summary>
		private static readonly DependencyProperty AllowAppointmentOverlappingProperty = DependencyProperty.Register("AllowAppointmentOverlapping", typeof(bool), typeof(RadScheduleView), new PropertyMetadata(OnAllowAppointmentOverlappingChanged));

		/// <summary>
		/// Read-only length of the time ruler, written through this private key and exposed by
		/// TimeRulerLengthProperty. It reads 0.0 until set.
		/// </summary>
		private static readonly DependencyPropertyKey TimeRulerLengthPropertyKey = DependencyProperty.RegisterReadOnly("TimeRulerLength", typeof(double), typeof(ScheduleViewBase), null);

		/// <summary>
		/// Identifies the ActiveViewDefinition dependency property.
		/// </summary>
		public static readonly DependencyProperty ActiveViewDefinitionProperty = DependencyProperty.Register("ActiveViewDefinition", typeof(ViewDefinitionBase), typeof(ScheduleViewBase), new PropertyMetadata(OnActiveViewDefinitionChanged));

		/// <summary>
		/// A template property with no change callback, so a new template only takes effect where
		/// code reads the property again.
		/// </summary>
		public static readonly DependencyProperty ResizeArrowCueItemTemplateProperty = DependencyProperty.Register("ResizeArrowCueItemTemplate", typeof(DataTemplate), typeof(ScheduleViewBase), null);

		public static readonly DependencyProperty SnapAppointmentsProperty = DependencyProperty.Register("SnapAppointments", typeof(bool), typeof(ScheduleViewBase), new PropertyMetadata(true));

		/// <summary>
		/// HorizontalSmallChange, HorizontalLargeChange, VerticalSmallChange and
		/// VerticalLargeChange have no change callback, so a new step is only picked up the next
		/// time one of them is read.
		/// </summary>
		public static readonly DependencyProperty HorizontalSmallChangeProperty = DependencyProperty.Register("HorizontalSmallChange", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(20.0d));

		public static readonly DependencyProperty HorizontalLargeChangeProperty = DependencyProperty.Register("HorizontalLargeChange", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(200d));

		public static readonly DependencyProperty VerticalSmallChangeProperty = DependencyProperty.Register("VerticalSmallChange", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(2.5));

		public static readonly DependencyProperty VerticalLargeChangeProperty = DependencyProperty.Register("VerticalLargeChange", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(250.0));

		public static readonly DependencyProperty ComputedHorizontalScrollBarVisibilityProperty = ComputedHorizontalScrollBarVisibilityPropertyKey.DependencyProperty;

		public static readonly DependencyProperty ComputedVerticalScrollBarVisibilityProperty = ComputedVerticalScrollBarVisibilityPropertyKey.DependencyProperty;

		public static readonly DependencyProperty ToolTipTemplateProperty = DependencyProperty.Register("ToolTipTemplate", typeof(DataTemplate), typeof(ScheduleViewBase), new PropertyMetadata(OnToolTipTemplatePropertyChanged));

		public static readonly DependencyProperty ToolTipStyleProperty = DependencyProperty.Register("ToolTipStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnToolTipStylePropertyChanged));

		/// <summary>
		/// ExtentHeight and ExtentWidth are the upper bounds that ScrollVertical and
		/// ScrollHorisontal clamp to. Both start at 0.0, so until they are set, Math.Min(0, x)
		/// followed by Math.Max(0, ...) turns every swipe offset into 0.
		/// </summary>
		public static readonly DependencyProperty ExtentHeightProperty = DependencyProperty.Register("ExtentHeight", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(OnExtentHeightPropertyChanged));

		public static readonly DependencyProperty ExtentWidthProperty = DependencyProperty.Register("ExtentWidth", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(OnExtentWidthPropertyChanged));

		/// <summary>
		/// All four highlight style properties share OnSlotHighlightStyleChanged, so that one
		/// handler has to use the property in its event args if it needs to tell them apart.
		/// </summary>
		public static readonly DependencyProperty ResizeHighlightStyleProperty = DependencyProperty.Register("ResizeHighlightStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnSlotHighlightStyleChanged));

		public static readonly DependencyProperty DragDropHighlightStyleProperty = DependencyProperty.Register("DragDropHighlightStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnSlotHighlightStyleChanged));

		public static readonly DependencyProperty MouseOverHighlightStyleProperty = DependencyProperty.Register("MouseOverHighlightStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnSlotHighlightStyleChanged));

		public static readonly DependencyProperty SelectionHighlightStyleProperty = DependencyProperty.Register("SelectionHighlightStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnSlotHighlightStyleChanged));

		/// <summary>
		/// The two current-time indicator styles have no callback, so a restyle is only seen where
		/// the style is read again.
		/// </summary>
		public static readonly DependencyProperty CurrentTimeIndicatorStyleProperty = DependencyProperty.Register("CurrentTimeIndicatorStyle", typeof(Style), typeof(ScheduleViewBase), null);

		public static readonly DependencyProperty CurrentTimeIndicatorAppointmentsAreaStyleProperty = DependencyProperty.Register("CurrentTimeIndicatorAppointmentsAreaStyle", typeof(Style), typeof(ScheduleViewBase), null);

		/// <summary>
		/// Defaults to the Alt key. ModifierKeys is a flags enum, so a combination such as Control
		/// | Shift is also a valid value.
		/// </summary>
		public static readonly DependencyProperty RecurringSelectionModifierProperty = DependencyProperty.Register("RecurringSelectionModifier", typeof(ModifierKeys), typeof(ScheduleViewBase), new PropertyMetadata(ModifierKeys.Alt));	

		/// <summary>
		/// HorizontalOffset is the current position that ScrollHorisontal adds a swipe delta to
		/// before clamping. OnHorizontalOffsetPropertyChanged runs when the value changes.
		/// </summary>
		public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.Register("HorizontalOffset", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(OnHorizontalOffsetPropertyChanged));

	    /// <summary>
	    /// VerticalOffset is the current position that ScrollVertical adds a swipe delta to before
	    /// clamping. It starts at 0.0.
	    /// </summary>
	    public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.Register("VerticalOffset", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(OnVerticalOffsetPropertyChanged));

		/// <summary>
		/// FirstVisibleGroup and FirstVisibleTime share OnLogicalScrollPositionPropertyChanged.
		/// FirstVisibleGroup starts null and FirstVisibleTime starts at TimeSpan.Zero.
		/// </summary>
		public static readonly DependencyProperty FirstVisibleGroupProperty = DependencyProperty.Register("FirstVisibleGroup", typeof(IGroupIdentifier), typeof(ScheduleViewBase), new PropertyMetadata(OnLogicalScrollPositionPropertyChanged));

		public static readonly DependencyProperty FirstVisibleTimeProperty = DependencyProperty.Register("FirstVisibleTime", typeof(TimeSpan), typeof(ScheduleViewBase), new PropertyMetadata(OnLogicalScrollPositionPropertyChanged));

		public static readonly DependencyProperty ViewportHeightProperty = DependencyProperty.Register("ViewportHeight", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(OnViewportHeightPropertyChanged));

	    public static readonly DependencyProperty ViewportWidthProperty = DependencyProperty.Register("ViewportWidth", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(OnViewportWidthPropertyChanged));

		/// <summary>
		/// Each of these source properties accepts any IEnumerable, starts null and has its own
		/// change callback, so setting one source does not notify the others.
		/// </summary>
		public static readonly DependencyProperty ResourceTypesSourceProperty = DependencyProperty.Register("ResourceTypesSource", typeof(IEnumerable), typeof(ScheduleViewBase), new PropertyMetadata(OnResourceTypesSourcePropertyChanged));

		public static readonly DependencyProperty TimeZonesSourceProperty = DependencyProperty.Register("TimeZonesSource", typeof(IEnumerable), typeof(ScheduleViewBase), new PropertyMetadata(OnTimeZonesSourcePropertyChanged));

		public static readonly DependencyProperty SpecialSlotsSourceProperty = DependencyProperty.Register("SpecialSlotsSource", typeof(IEnumerable), typeof(ScheduleViewBase), new PropertyMetadata(OnSpecialSlotsSourcePropertyChanged));

		public static readonly DependencyProperty GroupDescriptionsSourceProperty = DependencyProperty.Register("GroupDescriptionsSource", typeof(IEnumerable), typeof(ScheduleViewBase), new PropertyMetadata(OnGroupDescriptionsSourceChanged));

		/// <summary>
		/// A bubbling routed event declared among the properties. It carries
		/// SelectionChangedEventArgs, so handlers receive added and removed items as that type
		/// defines them.
		/// </summary>
		public static readonly RoutedEvent AppointmentSelectionChangedEvent = EventManager.RegisterRoutedEvent("AppointmentSelectionChanged", RoutingStrategy.Bubble, typeof(EventHandler<SelectionChangedEventArgs>), typeof(ScheduleViewBase));

		/// <summary>
		/// Of the drag visual templates and style declared here, only DragVisualCueTemplate has a
		/// change callback. The others take effect only where they are read again.
		/// </summary>
		public static readonly DependencyProperty DragVisualCueTemplateProperty = DependencyProperty.Register("DragVisualCueTemplate", typeof(DataTemplate), typeof(ScheduleViewBase), new PropertyMetadata(OnDragVisualCueTemplateChanged));

		public static readonly DependencyProperty DragVisualTemplateProperty = DependencyProperty.Register("DragVisualTemplate", typeof(DataTemplate), typeof(ScheduleViewBase), null);

		public static readonly DependencyProperty DragVisualStyleProperty = DependencyProperty.Register("DragVisualStyle", typeof(Style), typeof(ScheduleViewBase), null);

		public static readonly DependencyProperty DragVisualCueItemTemplateProperty = DependencyProperty.Register("DragVisualCueItemTemplate", typeof(DataTemplate), typeof(ScheduleViewBase), null);

		/// <summary>
		/// Both drag flags default to true and have no change callback.
		/// </summary>
		public static readonly DependencyProperty UseDefaultCursorsOnDragProperty = DependencyProperty.Register("UseDefaultCursorsOnDrag", typeof(bool), typeof(ScheduleViewBase), new PropertyMetadata(true));

		public static readonly DependencyProperty UseSnapshotDragCueProperty = DependencyProperty.Register("UseSnapshotDragCue", typeof(bool), typeof(ScheduleViewBase), new PropertyMetadata(true));

		public static readonly DependencyProperty TimeRulerLengthProperty = TimeRulerLengthPropertyKey.DependencyProperty;

		public static readonly DependencyProperty HeadersLengthProperty = HeadersLengthPropertyKey.DependencyProperty;

		/// <summary>
		/// Changes go to OnLargeScaleModeChanged. WPF only calls it when the value actually
		/// changes, so setting false while already false does nothing.
		/// </summary>
		public static readonly DependencyProperty LargeScaleModeProperty = DependencyProperty.Register("LargeScaleMode", typeof(bool), typeof(ScheduleViewBase), new PropertyMetadata(false, OnLargeScaleModeChanged));

		/// <summary>
		/// MinAppointmentHeight, MinAppointmentWidth, MinTimeRulerExtent and MaxTimeRulerExtent
		/// each have a change callback but no explicit default, so each starts at 0.0.
		/// </summary>
		public static readonly DependencyProperty MinAppointmentHeightProperty = DependencyProperty.Register("MinAppointmentHeight", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(OnMinAppointmentHeightPropertyChanged));

		public static readonly DependencyProperty MinAppointmentWidthProperty = DependencyProperty.Register("MinAppointmentWidth", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(OnMinAppointmentWidthPropertyChanged));

		public static readonly DependencyProperty MinTimeRulerExtentProperty = DependencyProperty.Register("MinTimeRulerExtent", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(OnMinTimeRulerExtentChanged));

		public static readonly DependencyProperty MaxTimeRulerExtentProperty = DependencyProperty.Register("MaxTimeRulerExtent", typeof(double), typeof(ScheduleViewBase), new PropertyMetadata(OnMaxTimeRulerExtentChanged));

		/// <summary>
		/// SelectedSlot can be written from outside and fires OnSelectedSlotChanged. MouseOverSlot,
		/// by contrast, can only be set by this class through its key.
		/// </summary>
		public static readonly DependencyProperty SelectedSlotProperty = DependencyProperty.Register("SelectedSlot", typeof(Slot), typeof(ScheduleViewBase), new PropertyMetadata(OnSelectedSlotChanged));

		public static readonly DependencyProperty MouseOverSlotProperty = MouseOverSlotPropertyKey.DependencyProperty;

		/// <summary>
		/// Identifies the <see cref="CurrentDateProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty CurrentDateProperty = DependencyProperty.Register("CurrentDate", typeof(DateTime), typeof(ScheduleViewBase), new PropertyMetadata(DateTime.Today, OnCurrentDatePropertyChanged));

		/// <summary>
		/// Identifies the <see cref="FirstDayOfWeek"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty FirstDayOfWeekProperty = DependencyProperty.Register("FirstDayOfWeek", typeof(DayOfWeek?), typeof(ScheduleViewBase), new PropertyMetadata(null, OnFirstDayOfWeekChanged));

		/// <summary>
		/// Identifies the <see cref="AppointmentsSourceProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AppointmentsSourceProperty = DependencyProperty.Register("AppointmentsSource", typeof(IEnumerable), typeof(ScheduleViewBase), new PropertyMetadata(OnAppointmentsSourceChanged));

		/// <summary>
		/// Identifies the <see cref="AppointmentStyleSelectorProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AppointmentStyleSelectorProperty = DependencyProperty.Register("AppointmentStyleSelector", typeof(StyleSelector), typeof(ScheduleViewBase), new PropertyMetadata(OnAppointmentStyleSelectorPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="AppointmentItemContentTemplateProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AppointmentItemContentTemplateProperty = DependencyProperty.Register("AppointmentContentTemplate", typeof(DataTemplate), typeof(ScheduleViewBase), new PropertyMetadata(OnAppointmentItemContentTemplatePropertyChanged));

		/// <summary>
		/// Identifies the <see cref="AppointmentItemContentTemplateSelectorProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty AppointmentItemContentTemplateSelectorProperty = DependencyProperty.Register("AppointmentContentTemplateSelector", typeof(DataTemplateSelector), typeof(ScheduleViewBase), new PropertyMetadata(OnAppointmentItemContentTemplateSelectorPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="GroupHeaderContentTemplateProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupHeaderContentTemplateProperty = DependencyProperty.Register("GroupHeaderContentTemplate", typeof(DataTemplate), typeof(ScheduleViewBase), new PropertyMetadata(OnGroupHeaderContentTemplatePropertyChanged));

		/// <summary>
		/// Identifies the <see cref="GroupHeaderContentTemplateSelectorProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupHeaderContentTemplateSelectorProperty = DependencyProperty.Register("GroupHeaderContentTemplateSelector", typeof(DataTemplateSelector), typeof(ScheduleViewBase), new PropertyMetadata(OnGroupHeaderContentTemplateSelectorPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="TimeRulerItemTemplateProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TimeRulerItemTemplateProperty = DependencyProperty.Register("TimeRulerItemTemplate", typeof(DataTemplate), typeof(ScheduleViewBase), new PropertyMetadata(OnTimeRulerItemTemplatePropertyChanged));

		/// <summary>
		/// Identifies the <see cref="TimeRulerItemTemplateSelectorProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TimeRulerItemTemplateSelectorProperty = DependencyProperty.Register("TimeRulerItemTemplateSelector", typeof(DataTemplateSelector), typeof(ScheduleViewBase), new PropertyMetadata(OnTimeRulerItemTemplateSelectorPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="TimeRulerItemStyleSelectorProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TimeRulerItemStyleSelectorProperty = DependencyProperty.Register("TimeRulerItemStyleSelector", typeof(StyleSelector), typeof(ScheduleViewBase), new PropertyMetadata(OnTimeRulerItemStyleSelectorPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="GroupHeaderStyleSelectorProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupHeaderStyleSelectorProperty = DependencyProperty.Register("GroupHeaderStyleSelector", typeof(StyleSelector), typeof(ScheduleViewBase), new PropertyMetadata(OnGroupHeaderStyleSelectorPropertyChanged));

		/// <summary>
		/// Identifies the <see cref="SpecialSlotStyleSelectorProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SpecialSlotStyleSelectorProperty = DependencyProperty.Register("SpecialSlotStyleSelector", typeof(StyleSelector), typeof(ScheduleViewBase), new PropertyMetadata(OnSpecialSlotStyleSelectorPropertyChanged));

		/// <summary>
		/// A dependency property for the CurrentAppointment.
		/// </summary>
		public static readonly DependencyProperty CurrentAppointmentProperty = CurrentAppointmentPropertyKey.DependencyProperty;

		/// <summary>
		/// The default factory is created once with this metadata and shared by every
		/// ScheduleViewBase that does not set its own. OnSchedulerDialogHostFactoryChanged runs
		/// when an instance replaces it.
		/// </summary>
		public static readonly DependencyProperty SchedulerDialogHostFactoryProperty = DependencyProperty.Register("SchedulerDialogHostFactory", typeof(IScheduleViewDialogHostFactory), typeof(ScheduleViewBase), new PropertyMetadata(new ScheduleViewDialogHostFactory(), OnSchedulerDialogHostFactoryChanged));

		/// <summary>
		/// Each dialog style property starts null and has its own change callback, so replacing one
		/// style notifies only the handler for that dialog.
		/// </summary>
		public static readonly DependencyProperty SchedulerDialogHostStyleProperty = DependencyProperty.Register("SchedulerDialogHostStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnSchedulerDialogHostStyleChanged));

		public static readonly DependencyProperty EditAppointmentDialogStyleProperty = DependencyProperty.Register("EditAppointmentDialogStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnEditAppointmentDialogStyleChanged));

		public static readonly DependencyProperty DeleteAppointmentConfirmDialogStyleProperty = DependencyProperty.Register("DeleteAppointmentConfirmDialogStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnDeleteAppointmentConfirmDialogStyleChanged));

		public static readonly DependencyProperty RecurrenceChoiceDialogStyleProperty = DependencyProperty.Register("RecurrenceChoiceDialogStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnRecurrenceChoiceDialogStyleChanged));

		public static readonly DependencyProperty RecurrenceChoiceDeleteDialogStyleProperty = DependencyProperty.Register("RecurrenceChoiceDeleteDialogStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnRecurrenceChoiceDeleteDialogStyleChanged));

		public static readonly DependencyProperty RecurrenceChoiceResizeDialogStyleProperty = DependencyProperty.Register("RecurrenceChoiceResizeDialogStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnRecurrenceChoiceResizeDialogStyleChanged));



		public static readonly DependencyProperty RecurrenceChoiceDragDropDialogStyleProperty = DependencyProperty.Register("RecurrenceChoiceDragDropDialogStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnRecurrenceChoiceDragDropDialogStyleChanged));

		/// <summary>
		/// The categories and time markers sources accept any IEnumerable, start null and report
		/// changes through their own callbacks.
		/// </summary>
		public static readonly DependencyProperty CategoriesSourceProperty = DependencyProperty.Register("CategoriesSource", typeof(IEnumerable), typeof(ScheduleViewBase), new PropertyMetadata(OnCategoriesSourceChanged));

		public static readonly DependencyProperty TimeMarkersSourceProperty = DependencyProperty.Register("TimeMarkersSource", typeof(IEnumerable), typeof(ScheduleViewBase), new PropertyMetadata(OnTimeMarkersSourceChanged));

		/// <summary>
		/// Identifies the <see cref="EditRecurrenceDialogStyleProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty EditRecurrenceDialogStyleProperty = DependencyProperty.Register("EditRecurrenceDialogStyle", typeof(Style), typeof(ScheduleViewBase), new PropertyMetadata(OnEditRecurrenceDialogStyleChanged));

		/// <summary>
		/// Explicit null default. OnDragDropBehaviorChanged runs on each change, including a reset
		/// back to null.
		/// </summary>
		public static readonly DependencyProperty DragDropBehaviorProperty = DependencyProperty.Register("DragDropBehavior", typeof(ScheduleViewDragDropBehavior), typeof(ScheduleViewBase), new PropertyMetadata(null, OnDragDropBehaviorChanged));

		/// <summary>
		/// The provider and behavior properties below have no explicit default, and each reports
		/// replacement through its own callback.
		/// </summary>
		public static readonly DependencyProperty DataObjectProviderProperty = DependencyProperty.Register("DataObjectProvider", typeof(IDataObjectProvider), typeof(ScheduleViewBase), new PropertyMetadata(OnDataObjectProviderChanged));

		public static readonly DependencyProperty AppointmentSelectionBehaviorProperty = DependencyProperty.Register("AppointmentSelectionBehavior", typeof(AppointmentSelectionBehavior), typeof(ScheduleViewBase), new PropertyMetadata(OnAppointmentSelectionBehaviorChanged));

		public static readonly DependencyProperty SlotSelectionBehaviorProperty = DependencyProperty.Register("SlotSelectionBehavior", typeof(SlotSelectionBehavior), typeof(ScheduleViewBase), new PropertyMetadata(OnSlotSelectionBehaviorChanged));

		public static readonly DependencyProperty SnapBehaviorProperty = DependencyProperty.Register("SnapBehavior", typeof(SnapBehavior), typeof(ScheduleViewBase), new PropertyMetadata(OnSnapBehaviorChanged));

		public static readonly DependencyProperty ReadOnlyBehaviorProperty = DependencyProperty.Register("ReadOnlyBehavior", typeof(IReadOnlyBehavior), typeof(ScheduleViewBase), new PropertyMetadata(OnReadOnlyBehaviorChanged));

		/// <summary>
		/// Defaults to true. Changes go through OnShowCurrentTimePropertyChanged.
		/// </summary>
		public static readonly DependencyProperty ShowCurrentTimeProperty = DependencyProperty.Register("ShowCurrentTime", typeof(bool), typeof(ScheduleViewBase), new PropertyMetadata(true, OnShowCurrentTimePropertyChanged));

		/// <summary>
		/// By default, the indicator is drawn in the time ruler area.
		/// </summary>
		public static readonly DependencyProperty CurrentTimeIndicatorLocationProperty = DependencyProperty.Register("CurrentTimeIndicatorLocation", typeof(CurrentTimeIndicatorLocation), typeof(ScheduleViewBase), new PropertyMetadata(CurrentTimeIndicatorLocation.TimeRulerArea, OnCurrentTimeIndicatorLocationPropertyChanged));

		/// <summary>
		/// Changes go to OnNavigationBehaviorChanged, so the control can respond to a new behavior
		/// instance as soon as it is set.
		/// </summary>
		public static readonly DependencyProperty NavigationBehaviorProperty = DependencyProperty.Register("NavigationBehavior", typeof(NavigationBehavior), typeof(ScheduleViewBase), new PropertyMetadata(OnNavigationBehaviorChanged));

		/// <summary>
		/// A command and its parameter, both null by default and neither with a change callback.
		/// </summary>
		public static readonly DependencyProperty VisibleRangeChangedCommandProperty = DependencyProperty.Register("VisibleRangeChangedCommand", typeof(ICommand), typeof(ScheduleViewBase), new PropertyMetadata(null));

		public static readonly DependencyProperty VisibleRangeChangedCommandParameterProperty = DependencyProperty.Register("VisibleRangeChangedCommandParameter", typeof(object), typeof(ScheduleViewBase), new PropertyMetadata(null));

		/// <summary>
		/// Both scroll bar visibility properties are shared with ScrollingSettingsBase through
		/// AddOwner and default to ScrollBarVisibility.Auto for this type, each with its own
		/// callback.
		/// </summary>
		public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = ScrollingSettingsBase.VerticalScrollBarVisibilityProperty.AddOwner(
			typeof(ScheduleViewBase),
			new PropertyMetadata(ScrollBarVisibility.Auto, OnVerticalScrollBarVisibilityPropertyChanged));

		public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = ScrollingSettingsBase.HorizontalScrollBarVisibilityProperty.AddOwner(
			typeof(ScheduleViewBase),
			new PropertyMetadata(ScrollBarVisibility.Auto, OnHorizontalScrollBarVisibilityPropertyChanged));

		/// <summary>
		/// The lambda casts the sender and unboxes the old and new values to double, following the
		/// value type fixed by the ScrollingSettingsBase registration, then forwards them to
		/// OnScrollStepChanged.
		/// </summary>
		public static readonly DependencyProperty ScrollStepProperty = ScrollingSettingsBase.ScrollStepProperty.AddOwner(
			typeof(ScheduleViewBase),
			new PropertyMetadata((d, e) => ((ScheduleViewBase)d).OnScrollStepChanged((double)e.OldValue, (double)e.NewValue)));

		/// <summary>
		/// Defaults to MarginHelper.Empty for this type. The lambda unboxes both Thickness values
		/// and forwards them to OnScrollAreaPaddingChanged.
		/// </summary>
		public static readonly DependencyProperty ScrollAreaPaddingProperty = ScrollingSettingsBase.ScrollAreaPaddingProperty.AddOwner(
			typeof(ScheduleViewBase),
			new PropertyMetadata(MarginHelper.Empty, (d, e) => ((ScheduleViewBase)d).OnScrollAreaPaddingChanged((Thickness)e.OldValue, (Thickness)e.NewValue)));

		/// <summary>
		/// Identifies the ShowAppointmentDeleteButton dependency property.
		/// </summary>
		public static readonly DependencyProperty ShowAppointmentDeleteButtonProperty = DependencyProperty.Register("ShowAppointmentDeleteButton", typeof(bool), typeof(ScheduleViewBase), new PropertyMetadata(true));

		/// <summary>
		/// The edited appointment and edited occurrence are read-only. They can only be set through
		/// these private keys, start null and raise no callback.
		/// </summary>
		private static readonly DependencyPropertyKey EditedAppointmentPropertyKey = DependencyProperty.RegisterReadOnly("EditedAppointment", typeof(IAppointment), typeof(ScheduleViewBase), null);

		private static readonly DependencyPropertyKey EditedOccurrencePropertyKey = DependencyProperty.RegisterReadOnly("EditedOccurrence", typeof(Occurrence), typeof(ScheduleViewBase), null);

		public static readonly DependencyProperty EditedAppointmentProperty = EditedAppointmentPropertyKey.DependencyProperty;

		public static readonly DependencyProperty EditedOccurrenceProperty = EditedOccurrencePropertyKey.DependencyProperty;

		/// <summary>
		/// The inline editing template and flag each have a change callback, and
		/// IsInlineEditingEnabled starts false.
		/// </summary>
		public static readonly DependencyProperty InlineEditingTemplateProperty = DependencyProperty.Register("InlineEditingTemplate", typeof(DataTemplate), typeof(ScheduleViewBase), new PropertyMetadata(OnInlineEditTemplatePropertyChanged));

		public static readonly DependencyProperty IsInlineEditingEnabledProperty = DependencyProperty.Register("IsInlineEditingEnabled", typeof(bool), typeof(ScheduleViewBase), new PropertyMetadata(OnIsInlineEditingEnabledPropertyChanged));

		/// <summary>
		/// With no metadata it starts at default(RecurrenceMode), and changes raise no callback.
		/// </summary>
		public static readonly DependencyProperty RecurrenceChoiceDialogDefaultRecurrenceModeProperty = DependencyProperty.Register("RecurrenceChoiceDialogDefaultRecurrenceMode", typeof(RecurrenceMode), typeof(ScheduleViewBase), null);
		#endregion
		
		#region Dependency property implementations

		/// <summary>
		/// Static callback shared by property metadata. It ignores senders that are not a
		/// ScheduleViewBase and otherwise asks the instance to refresh its visual state with
		/// transitions. The instance reads EffectiveOrientation, which already holds the new value
		/// when the callback runs, so the event args are not needed.
		/// </summary>
		protected static void OnChangedUpdateVisualState(object sender, DependencyPropertyChangedEventArgs args)
		{
			var scheduleViewBase = sender as ScheduleViewBase;
			if (scheduleViewBase != null)
			{
				scheduleViewBase.ChangeVisualState(true);
			}
		}

		/// <summary>
		/// Any orientation other than Horizontal selects the Vertical state. The method is virtual,
		/// so derived views can change which states are chosen.
		/// </summary>
		protected virtual void ChangeVisualState(bool useTransitions)
		{
			if (this.EffectiveOrientation == Orientation.Horizontal)
			{
				this.GoToState(useTransitions, "Horizontal");
			}
			else
			{
				this.GoToState(useTransitions, "Vertical");
			}
		}

		/// <summary>
		/// Tries each name in order and stops at the first one VisualStateManager.GoToState
		/// accepts, so callers can list fallbacks. A name the template does not define returns
		/// false and the next name is tried. For example, GoToState(true, "A", "Vertical") with no
		/// state A moves to Vertical. A null array, or a list in which no name is accepted, leaves
		/// the current state unchanged.
		/// </summary>
		protected void GoToState(bool useTransitions, params string[] stateNames)
		{
			if (stateNames != null)
			{
				foreach (string stateName in stateNames)
				{
					if (VisualStateManager.GoToState(this, stateName, useTransitions))
					{
						break;
					}
				}
			}
		}

		#endregion

		#region Touch Management

		/// <summary>
		/// Registers every gesture handler on this control through TouchManager. Inertia start and
		/// finish reuse the plain swipe start and finish handlers, so both phases are marked
		/// handled the same way. The slot drag handlers go on the time ruler lines panel instead,
		/// and only if that panel exists when this runs; if it appears later, this call does not
		/// add them.
		/// </summary>
		private void InitializeTouch()
		{
			TouchManager.AddTapEventHandler(this, OnTap);
			TouchManager.AddSwipeStartedEventHandler(this, OnSwipeStarted);
			TouchManager.AddSwipeEventHandler(this, OnSwipe);
			TouchManager.AddSwipeFinishedEventHandler(this, OnSwipeFinished);

			TouchManager.AddSwipeInertiaStartedEventHandler(this, OnSwipeStarted);
			TouchManager.AddSwipeInertiaEventHandler(this, OnSwipeInertia);
			TouchManager.AddSwipeInertiaFinishedEventHandler(this, OnSwipeFinished);

			TouchManager.AddPinchStartedEventHandler(this, OnPinchStarted);
			TouchManager.AddPinchEventHandler(this, OnPinch);
			TouchManager.AddPinchFinishedEventHandler(this, OnPinchFinished);

			if (this.ScheduleViewTimeRulerLinesPanel != null)
			{
				this.InitializeSlotSelectionDragEvents();
			}
		}

		/// <summary>
		/// Mirrors InitializeTouch by removing the same delegates it added. The drag handlers are
		/// removed from whatever panel ScheduleViewTimeRulerLinesPanel returns at this moment, so
		/// it must still be the panel they were added to.
		/// </summary>
		private void CleanupTouch()
		{
			TouchManager.RemoveTapEventHandler(this, OnTap);
			TouchManager.RemoveSwipeStartedEventHandler(this, OnSwipeStarted);
			TouchManager.RemoveSwipeEventHandler(this, OnSwipe);
			TouchManager.RemoveSwipeFinishedEventHandler(this, OnSwipeFinished);
			TouchManager.RemoveSwipeInertiaStartedEventHandler(this, OnSwipeStarted);
			TouchManager.RemoveSwipeInertiaEventHandler(this, OnSwipeInertia);
			TouchManager.RemoveSwipeInertiaFinishedEventHandler(this, OnSwipeFinished);
			TouchManager.RemovePinchStartedEventHandler(this, OnPinchStarted);
			TouchManager.RemovePinchEventHandler(this, OnPinch);
			TouchManager.RemovePinchFinishedEventHandler(this, OnPinchFinished);
			if (this.ScheduleViewTimeRulerLinesPanel != null)
			{
				this.CleanupSlotSelectionDragEvents();
			}
		}

		/// <summary>
		/// Attaches the three drag handlers to the time ruler lines panel. The caller must have
		/// checked that the panel is not null.
		/// </summary>
		private void InitializeSlotSelectionDragEvents()
		{
			TouchManager.AddDragStartedEventHandler(this.ScheduleViewTimeRulerLinesPanel, OnDragStarted);
			TouchManager.AddDragEventHandler(this.ScheduleViewTimeRulerLinesPanel, OnDrag);
			TouchManager.AddDragFinishedEventHandler(this.ScheduleViewTimeRulerLinesPanel, OnDragFinished);
		}

		/// <summary>
		/// Removes the handlers that InitializeSlotSelectionDragEvents added, with the same
		/// non-null panel precondition.
		/// </summary>
		private void CleanupSlotSelectionDragEvents()
		{
			TouchManager.RemoveDragStartedEventHandler(this.ScheduleViewTimeRulerLinesPanel, OnDragStarted);
			TouchManager.RemoveDragEventHandler(this.ScheduleViewTimeRulerLinesPanel, OnDrag);
			TouchManager.RemoveDragFinishedEventHandler(this.ScheduleViewTimeRulerLinesPanel, OnDragFinished);
		}

		/// <summary>
		/// Hit-tests the tap point in priority order. Nothing happens unless the point lies over a
		/// RadTransitionControl. Otherwise a RadButton under it is clicked; if there is none, an
		/// AppointmentItem under it gets the press; only when both decline is the slot under it
		/// highlighted. The short-circuiting &amp;&amp; keeps this order, so a button lying on an
		/// appointment wins over the appointment. The tap is marked handled in every case,
		/// including taps outside the panel.
		/// </summary>
		private void OnTap(object sender, TapEventArgs args)
		{
			Point position = args.GetTouchPoint(this).Position;
			if (this.IsOverPanel(position) && !this.TryToClickButton(position) && !this.TryToSelectAppointmentItem(position))
			{
				this.TryHighlightSlot(position);
			}

			args.Handled = true;
		}

		private bool TryToSelectAppointmentItem(Point position)
		{
			Point transformedPosition = this.TransformToVisual(this).Transform(position);
			// Takes the first AppointmentItem the hit test yields, and reports success only if its
			// OnLeftButtonDown returns true. A false result lets OnTap fall through to slot
			// highlighting.
			AppointmentItem appointmentItem = this.GetElementsInHostCoordinates<AppointmentItem>(transformedPosition).FirstOrDefault();

			return appointmentItem != null && appointmentItem.OnLeftButtonDown();
		}

		/// <summary>
		/// Converts the point into the highlight panel's coordinates before passing it to
		/// TryFocusAndSelectSlot. It returns true whenever the panel exists, whether or not a slot
		/// was actually selected, and false without a panel; OnTap ignores the result.
		/// </summary>
		private bool TryHighlightSlot(Point position)
		{
			if (this.ScheduleViewHighlightPanel != null)
			{
				Point transformedPosition = this.TransformToVisual(this.ScheduleViewHighlightPanel).Transform(position);
				this.TryFocusAndSelectSlot(transformedPosition);
				return true;
			}

			return false;
		}

		/// <summary>
		/// A point counts as over the panel when the hit test finds at least one
		/// RadTransitionControl under it.
		/// </summary>
		private bool IsOverPanel(Point position)
		{
			return this.GetElementsInHostCoordinates<RadTransitionControl>(position).Any();
		}

		/// <summary>
		/// Clicks the first RadButton under the point by calling OnClickInternal directly instead
		/// of waiting for mouse input, and returns true so that OnTap stops there.
		/// </summary>
		private bool TryToClickButton(Point position)
		{
			RadButton button = this.GetElementsInHostCoordinates<RadButton>(position).FirstOrDefault();
			if (button != null)
			{
				button.OnClickInternal();
				return true;
			}

			return false;
		}

		/// <summary>
		/// Takes a delta, not a position. It adds the delta to VerticalOffset, clamps the sum to
		/// [0, ExtentHeight] and passes the resulting absolute offset to the scrolling service.
		/// With VerticalOffset 100 and delta -30 the result is 70. With VerticalOffset 10 and delta
		/// -30 the sum is -20, clamped to 0. With ExtentHeight 500, VerticalOffset 490 and delta 40
		/// the sum is 530, clamped to 500. Because Min runs before Max, a negative extent yields 0.
		/// </summary>
		private void ScrollVertical(double offset)
		{
			offset = Math.Min(this.ExtentHeight, offset + this.VerticalOffset);
			offset = Math.Max(0, offset);

			this.scrollingService.ScrollVertical(offset);
		}

		/// <summary>
		/// Uses the same clamping as ScrollVertical on the horizontal axis, bounded by ExtentWidth.
		/// For example, HorizontalOffset 50 plus delta 20 with ExtentWidth 60 gives 70, clamped to
		/// 60.
		/// </summary>
		private void ScrollHorisontal(double offset)
		{
			offset = Math.Min(this.ExtentWidth, offset + this.HorizontalOffset);
			offset = Math.Max(0, offset);

			this.scrollingService.ScrollHorizontal(offset);
		}

		/// <summary>
		/// Marks swipe starts handled, including inertia starts that reuse this handler, so the
		/// event does not route further.
		/// </summary>
		private void OnSwipeStarted(object sender, RoutedEventArgs args)
		{
			args.Handled = true;
		}

		/// <summary>
		/// Both changes are negated before scrolling: a VerticalChange of 30 becomes a delta of
		/// -30, which lowers VerticalOffset by 30 before clamping. While DragDropManager reports a
		/// drag in progress the view does not scroll, so a drag does not also pan the content. The
		/// event is marked handled either way.
		/// </summary>
		private void OnSwipe(object sender, SwipeEventArgs args)
		{
			if (!DragDropManager.IsDragInProgress)
			{
				this.ScrollHorisontal(-args.HorizontalChange);
				this.ScrollVertical(-args.VerticalChange);
			}

			args.Handled = true;
		}

		/// <summary>
		/// Handles the end of both plain swipes and inertia phases and does nothing except mark the
		/// event handled.
		/// </summary>
		private void OnSwipeFinished(object sender, RoutedEventArgs args)
		{
			args.Handled = true;
		}

		private void OnSwipePicker(object sender, SwipeEventArgs args)
		{
			args.Handled = true;
		}

		/// <summary>
		/// Keeps scrolling from inertia deltas, with the same negation, drag-in-progress check and
		/// clamping as OnSwipe, so content keeps moving in the direction of the swipe.
		/// </summary>
		private void OnSwipeInertia(object sender, SwipeInertiaEventArgs args)
		{
			if (!DragDropManager.IsDragInProgress)
			{
				this.ScrollHorisontal(-args.HorizontalChange);
				this.ScrollVertical(-args.VerticalChange);
			}

			args.Handled = true;
		}

		/// <summary>
		/// Records the zoom anchor from the two touch points, both taken relative to this control.
		/// No zoom is applied here; it waits for OnPinchFinished.
		/// </summary>
		private void OnPinchStarted(object sender, PinchEventArgs args)
		{
			var point1 = args.GetTouchPoint1(this);
			var point2 = args.GetTouchPoint2(this);

			this.initialPoint = this.CalculateMiddlePoint(point1, point2);

			args.Handled = true;
		}

		/// <summary>
		/// Zooms once per pinch, when it ends, around the point stored at pinch start. Without a
		/// highlight panel it returns early and leaves the event unhandled, so it can keep routing.
		/// </summary>
		private void OnPinchFinished(object sender, PinchEventArgs args)
		{
			if (this.ScheduleViewHighlightPanel == null)
			{
				return;
			}

			// A Factor above 1 zooms in, and anything else, including exactly 1, zooms out. For
			// example, 1.4 zooms in, while 0.7 and 1.0 both zoom out.
			if (args.Factor > 1)
			{
				this.SemanticZoomIn(this.initialPoint);
			}
			else
			{
				this.SemanticZoomOut(this.initialPoint);
			}

			args.Handled = true;
		}

		#endregion
	}
}
