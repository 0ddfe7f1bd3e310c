/*
 * Displays one occurrence of a schedule appointment as a templated content control and routes
 * mouse and keyboard input on it to the owning schedule view. Assigning OccurrenceInfo links the
 * occurrence to this item, copies its data into the proxy that serves as Content and DataContext,
 * and seeds ActualRange. Layout code then clips ActualRange to the visible range and sets the
 * indicator and duration-marker properties. Mouse button handlers pass the occurrence and
 * ActualRange to ScheduleView.UpdateSelectionOnMouseButton, and F2 asks ScheduleView to begin
 * inline editing. Read-only dependency properties, written through internal setters, feed
 * ChangeVisualState, which maps them onto template visual states. ScheduleView and DataItemProxy
 * must be assigned before Appointment, OccurrenceInfo or the layout helpers are used.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.Input.Touch;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// This class represents an item that is placed inside the ScheduleView. This type is used internally.
    /// </summary>
    [TemplatePart(Name = ResizeStartElementName, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = ResizeEndElementName, Type = typeof(FrameworkElement))]
    public class AppointmentItem : ContentControl
    {
        /// <summary>
        /// Identifies the <see cref="AppointmentItem.ResizeCursor"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ResizeCursorProperty = DependencyProperty.Register("ResizeCursor", typeof(Cursor), typeof(AppointmentItem), new PropertyMetadata(Cursors.SizeWE));
        /// <summary>
        /// Identifies the <see cref="AppointmentItem.IsMouseOver"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsMouseOverProperty;
        /// <summary>
        /// Each read-only property pairs a private key with a public identifier field. The key lets
        /// only this assembly's setters write the value, and the change callback re-runs
        /// ChangeVisualState. Static field initializers run before the static constructor body, so
        /// every key already exists when the constructor copies its DependencyProperty.
        /// </summary>
        private static readonly DependencyPropertyKey IsMouseOverPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsMouseOver", typeof(bool), typeof(AppointmentItem), new FrameworkPropertyMetadata(false, OnIsMouseOverPropertyChanged));
        /// <summary>
        /// Identifies the <see cref="AppointmentItem.DurationMarkerMargin"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty DurationMarkerMarginProperty;
        /// <summary>
        /// Passing null metadata keeps the type default, a zero Thickness, which is also what
        /// ClearValue restores in UpdateDecoratorMarkerProperties.
        /// </summary>
        private static readonly DependencyPropertyKey DurationMarkerMarginPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("DurationMarkerMargin", typeof(Thickness), typeof(AppointmentItem), null);
        /// <summary>
        /// Identifies the <see cref="AppointmentItem.DurationMarkerVisibility"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty DurationMarkerVisibilityProperty;
        private static readonly DependencyPropertyKey DurationMarkerVisibilityPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("DurationMarkerVisibility", typeof(Visibility), typeof(AppointmentItem), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// Identifies the <see cref="AppointmentItem.IsSelected"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty;
        private static readonly DependencyPropertyKey IsSelectedPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsSelected", typeof(bool), typeof(AppointmentItem), new FrameworkPropertyMetadata(false, OnIsSelectedPropertyChanged));
        /// <summary>
        /// Identifies the <see cref="AppointmentItem.IsDragged"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsDraggedProperty;
        private static readonly DependencyPropertyKey IsDraggedPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsDragged", typeof(bool), typeof(AppointmentItem), new FrameworkPropertyMetadata(false, OnIsDraggedPropertyChanged));
        /// <summary>
        /// Identifies the <see cref="AppointmentItem.IsReadOnly"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty;
        private static readonly DependencyPropertyKey IsReadOnlyPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsReadOnly", typeof(bool), typeof(AppointmentItem), new FrameworkPropertyMetadata(false, OnIsReadOnlyPropertyChanged));
        /// <summary>
        /// Identifies the <see cref="AppointmentItem.IsAllDay"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsAllDayProperty;
        /// <summary>
        /// Has no change callback, so it never alters the visual state. It chooses the all-day
        /// round service in UpdateStartEndIndicatorsVisibility and turns off the small-appointment
        /// marker.
        /// </summary>
        private static readonly DependencyPropertyKey IsAllDayPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsAllDay", typeof(bool), typeof(AppointmentItem), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// Identifies the <see cref="AppointmentItem.StartIndicatorVisibility"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty StartIndicatorVisibilityProperty;
        private static readonly DependencyPropertyKey StartIndicatorVisibilityPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("StartIndicatorVisibility", typeof(Visibility), typeof(AppointmentItem), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// Identifies the <see cref="AppointmentItem.EndIndicatorVisibility"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty EndIndicatorVisibilityProperty;
        private static readonly DependencyPropertyKey EndIndicatorVisibilityPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("EndIndicatorVisibility", typeof(Visibility), typeof(AppointmentItem), new PropertyMetadata(Visibility.Collapsed));
        /// <summary>
        /// Identifies the <see cref="AppointmentItem.IsInInlineEditingMode"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsInInlineEditingModeProperty;
        private static readonly DependencyPropertyKey IsInInlineEditingModePropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsInInlineEditingMode", typeof(bool), typeof(AppointmentItem), new PropertyMetadata(false, OnIsInInlineEditingModeChanged));
        /// <summary>
        /// Template part names looked up in OnApplyTemplate; a template may omit either grip,
        /// leaving the matching field null.
        /// </summary>
        internal const string ResizeEndElementName = "PART_EndResizeGrip";
        internal const string ResizeStartElementName = "PART_StartResizeGrip";
        /// <summary>
        /// Backing field for DataItemProxy; the setter also makes the proxy the Content and
        /// DataContext.
        /// </summary>
        private AppointmentItemProxy dataItemProxy;
        /// <summary>
        /// Current occurrence; while assigned, its Container points back at this item, and the
        /// OccurrenceInfo setter keeps that back-link in step.
        /// </summary>
        private AppointmentsHelper.OccurrenceInfo occurrenceInfo;
        /// <summary>
        /// Resize grips from the current template; null when the template lacks them, and every use
        /// checks for that.
        /// </summary>
        private FrameworkElement resizeEndElement;
        private FrameworkElement resizeStartElement;

        /// <summary>
        /// Publishes the public identifier fields from their keys and overrides DefaultStyleKey so
        /// that the theme style keyed by AppointmentItem is used.
        /// </summary>
        static AppointmentItem()
        {
            IsMouseOverProperty = IsMouseOverPropertyKey.DependencyProperty;
            DurationMarkerMarginProperty = DurationMarkerMarginPropertyKey.DependencyProperty;
            DurationMarkerVisibilityProperty = DurationMarkerVisibilityPropertyKey.DependencyProperty;
            IsSelectedProperty = IsSelectedPropertyKey.DependencyProperty;
            IsDraggedProperty = IsDraggedPropertyKey.DependencyProperty;
            IsReadOnlyProperty = IsReadOnlyPropertyKey.DependencyProperty;
            IsAllDayProperty = IsAllDayPropertyKey.DependencyProperty;
            StartIndicatorVisibilityProperty = StartIndicatorVisibilityPropertyKey.DependencyProperty;
            EndIndicatorVisibilityProperty = EndIndicatorVisibilityPropertyKey.DependencyProperty;
            IsInInlineEditingModeProperty = IsInInlineEditingModePropertyKey.DependencyProperty;

            DefaultStyleKeyProperty.OverrideMetadata(typeof(AppointmentItem), new FrameworkPropertyMetadata(typeof(AppointmentItem)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppointmentItem"/> class.
        /// </summary>
        public AppointmentItem()
        {
            // Enter, leave and move all drive IsMouseOver, which in turn changes the visual state.
            this.MouseEnter += this.AppointmentItem_MouseEnter;
            this.MouseLeave += this.AppointmentItem_MouseLeave;
            this.MouseMove += this.AppointmentItem_OnMouseMove;

            // Passing true for handledEventsToo makes these handlers run even after an element
            // inside the template has marked the button event handled.
            this.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.AppointmentItemMouseLeftButtonUp), true);
            this.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.AppointmentItemMouseLeftButtonDown), true);
            this.AddHandler(MouseRightButtonUpEvent, new MouseButtonEventHandler(this.AppointmentItemMouseRightButtonUp), true);
            this.AddHandler(MouseRightButtonDownEvent, new MouseButtonEventHandler(this.AppointmentItemMouseRightButtonDown), true);

            // Only F2 is acted on; see AppointmentItemKeyDown.
            this.KeyDown += this.AppointmentItemKeyDown;
        }

        /// <summary>
        /// Gets the value indicating whether the mouse pointer is over the <see cref="AppointmentItem"/>.
        /// </summary>
        public bool IsMouseOver
        {
            // Declared separately from UIElement.IsMouseOver, so code typed as AppointmentItem
            // reads this dependency property, which the mouse handlers of this class set.
            get
            {
                return (bool)this.GetValue(IsMouseOverProperty);
            }
            internal set
            {
                this.SetValue(IsMouseOverPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the margin of the visual marker for the duration of the <see cref="AppointmentItem"/>.
        /// </summary>
        public Thickness DurationMarkerMargin
        {
            get
            {
                return (Thickness)this.GetValue(DurationMarkerMarginProperty);
            }
            internal set
            {
                this.SetValue(DurationMarkerMarginPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the visibility of the visual marker for the duration of the <see cref="AppointmentItem"/> - 
        /// used to display short appointments when <see cref="ScheduleViewBase.EnableSmallAppointmentRendering"/> is set to true.
        /// </summary>
        public Visibility DurationMarkerVisibility
        {
            get
            {
                return (Visibility)this.GetValue(DurationMarkerVisibilityProperty);
            }
            internal set
            {
                this.SetValue(DurationMarkerVisibilityPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the visibility of the start arrow of the <see cref="AppointmentItem"/>. The arrow is displayed visible when the Start of the Appointment is outside the visible interval.
        /// </summary>
        public Visibility StartIndicatorVisibility
        {
            get
            {
                return (Visibility)this.GetValue(StartIndicatorVisibilityProperty);
            }
            internal set
            {
                this.SetValue(StartIndicatorVisibilityPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the visibility of the end arrow of the <see cref="AppointmentItem"/>. The arrow is displayed visible when the End of the Appointment is outside the visible interval.
        /// </summary>
        public Visibility EndIndicatorVisibility
        {
            get
            {
                return (Visibility)this.GetValue(EndIndicatorVisibilityProperty);
            }
            internal set
            {
                this.SetValue(EndIndicatorVisibilityPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the value that specifies whether the appointment is in inline editing mode. This allows the AppointmentTemplate to show TextBox instead of TextBlock for the appointment Subject for example.
        /// </summary>
        public bool IsInInlineEditingMode
        {
            get
            {
                return (bool)this.GetValue(IsInInlineEditingModeProperty);
            }
            internal set
            {
                this.SetValue(IsInInlineEditingModePropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the value indicating whether the current <see cref="AppointmentItem"/> is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)this.GetValue(IsSelectedProperty);
            }
            internal set
            {
                this.SetValue(IsSelectedPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the value indicating whether the current <see cref="AppointmentItem"/> is being dragged.
        /// </summary>
        public bool IsDragged
        {
            get
            {
                return (bool)this.GetValue(IsDraggedProperty);
            }
            internal set
            {
                this.SetValue(IsDraggedPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the value indicating whether the current <see cref="AppointmentItem"/> is readonly.
        /// </summary>
        /// <value>The value which indicates whether the <see cref="AppointmentItem"/> is readonly.</value>
        public bool IsReadOnly
        {
            get
            {
                return (bool)this.GetValue(IsReadOnlyProperty);
            }
            internal set
            {
                this.SetValue(IsReadOnlyPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the value indicating whether this occurrence represents all day appointment.
        /// </summary>
        public bool IsAllDay
        {
            get
            {
                return (bool)this.GetValue(IsAllDayProperty);
            }
            internal set
            {
                this.SetValue(IsAllDayPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets the resize mouse cursor.
        /// </summary>
        public Cursor ResizeCursor
        {
            get
            {
                return (Cursor)this.GetValue(ResizeCursorProperty);
            }
            set
            {
                this.SetValue(ResizeCursorProperty, value);
            }
        }

        /// <summary>
        /// Gets appointment.
        /// </summary>
        public IAppointment Appointment
        {
            // Throws if DataItemProxy has not been assigned yet.
            get { return this.DataItemProxy.Appointment; }
        }

        internal AppointmentsHelper.OccurrenceInfo OccurrenceInfo
        {
            get
            {
                return this.occurrenceInfo;
            }

            set
            {
                // Reassigning the same instance does nothing, so the proxy is not copied again and
                // the back-link is not broken and rebuilt.
                if (this.occurrenceInfo != value)
                {
                    // Detach the old occurrence first so it no longer reports this item as its
                    // container once the item shows another occurrence.
                    if (this.occurrenceInfo != null)
                    {
                        this.occurrenceInfo.Container = null;
                    }

                    this.occurrenceInfo = value;

                    // Assigning null only detaches; the proxy contents and ActualRange keep their
                    // previous values.
                    if (this.occurrenceInfo != null)
                    {
                        this.DataItemProxy.CopyFrom(this.occurrenceInfo);
                        this.occurrenceInfo.Container = this;
                        // Starts as the full, unrounded occurrence span;
                        // UpdateStartEndIndicatorsVisibility later replaces its ends with rounded
                        // and clipped values.
                        this.ActualRange = new DateSpan(this.occurrenceInfo.Occurrence.Start, this.occurrenceInfo.Occurrence.End);
                    }
                }
            }
        }

        internal int Index { get; set; }

        internal bool IsRecycled { get; set; }

        /// <summary>
        /// Rect.Empty when no occurrence is attached, otherwise the rectangle stored on the
        /// occurrence info.
        /// </summary>
        internal Rect CalculatedRect
        {
            get
            {
                if (this.occurrenceInfo == null)
                {
                    return Rect.Empty;
                }

                return this.occurrenceInfo.CalculatedRect;
            }
        }

        internal AppointmentItemProxy DataItemProxy
        {
            get
            {
                return this.dataItemProxy;
            }

            set
            {
                // Content and DataContext both become the proxy, so template bindings and
                // displayed content resolve against it rather than against the raw appointment.
                this.dataItemProxy = value;
                this.Content = value;
                this.DataContext = value;
            }
        }

        /// <summary>
        /// DateSpan must be a reference type, because UpdateStartEndIndicatorsVisibility assigns
        /// its Start and End through this auto property. Those changes alter the same object that
        /// the OccurrenceInfo setter created and that the mouse handlers pass on.
        /// </summary>
        internal DateSpan ActualRange { get; set; }

        internal ScheduleViewBase ScheduleView { get; set; }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Grips from a previous template are made non-draggable before being replaced. The new
            // grips keep their own AllowDrag value until SetAllowDrag runs again.
            base.OnApplyTemplate();

            if (this.resizeStartElement != null)
            {
                Telerik.Windows.DragDrop.DragDropManager.SetAllowDrag(this.resizeStartElement, false);
            }

            if (this.resizeEndElement != null)
            {
                Telerik.Windows.DragDrop.DragDropManager.SetAllowDrag(this.resizeEndElement, false);
            }

            this.resizeStartElement = this.GetTemplateChild(ResizeStartElementName) as FrameworkElement;
            this.resizeEndElement = this.GetTemplateChild(ResizeEndElementName) as FrameworkElement;

            // Applies the current state without animation, because property callbacks that fired
            // before the template existed had no states to go to.
            this.ChangeVisualState(false);
        }

        /// <summary>
        /// Needs ScheduleView and occurrenceInfo to be set. Example: rounded occurrence 08:00–12:00
        /// and visible range 09:00–17:00 give a visible start arrow, ActualRange 09:00–12:00 and a
        /// collapsed end arrow. A start exactly equal to the visible start does not count as cut
        /// off.
        /// </summary>
        internal void UpdateStartEndIndicatorsVisibility(IDateSpan visibleRange)
        {
            // With simple recurrence rendering on, recurring appointments never show the arrows,
            // but their ActualRange is still clipped below.
            bool isRecurrentAppointment = this.ScheduleView.EnableSimpleReccurrenceRendering && this.Appointment.IsRecurring();

            var positioningHelper = this.ScheduleView.PositioningHelper;
            // All-day items are rounded with the all-day area's service, so their comparison uses
            // that area's granularity.
            var roundService = this.IsAllDay ? positioningHelper.AllDayAreaRoundService : positioningHelper.RoundService;

            var occurrenceDateSpan = roundService.GetAppointmentDateSpan(this.occurrenceInfo.Occurrence);

            if (occurrenceDateSpan.Start < visibleRange.Start)
            {
                this.StartIndicatorVisibility = isRecurrentAppointment ? Visibility.Collapsed : Visibility.Visible;
                this.ActualRange.Start = visibleRange.Start;
            }
            else
            {
                this.StartIndicatorVisibility = Visibility.Collapsed;
                this.ActualRange.Start = occurrenceDateSpan.Start;
            }

            if (occurrenceDateSpan.End > visibleRange.End)
            {
                this.EndIndicatorVisibility = isRecurrentAppointment ? Visibility.Collapsed : Visibility.Visible;
                this.ActualRange.End = visibleRange.End;
            }
            else
            {
                this.EndIndicatorVisibility = Visibility.Collapsed;
                this.ActualRange.End = occurrenceDateSpan.End;
            }
        }

        /// <summary>
        /// Applies the flag to the item and to whichever grips the current template supplied.
        /// </summary>
        internal void SetAllowDrag(bool allowDrag)
        {
            Telerik.Windows.DragDrop.DragDropManager.SetAllowDrag(this, allowDrag);

            if (this.resizeStartElement != null)
            {
                Telerik.Windows.DragDrop.DragDropManager.SetAllowDrag(this.resizeStartElement, allowDrag);
            }

            if (this.resizeEndElement != null)
            {
                Telerik.Windows.DragDrop.DragDropManager.SetAllowDrag(this.resizeEndElement, allowDrag);
            }
        }

        /// <summary>
        /// Asks for selection only when the item is not selected yet, so calling it repeatedly
        /// triggers no further selection updates. Unlike the left-button path, it passes false as
        /// the third argument and supplies a sixth one.
        /// </summary>
        internal void EnsureSelected()
        {
            if (!this.IsSelected && this.ScheduleView != null && this.occurrenceInfo != null)
            {
                this.ScheduleView.UpdateSelectionOnMouseButton(this.occurrenceInfo.Occurrence, this.ActualRange, false, true, true, true);
            }
        }

        /// <summary>
        /// Shows a marker only when small-appointment rendering is on, the item is not all-day and
        /// rounding made the span longer. Marker size is the extra ticks divided by
        /// EffectivePixelLengthTicks. Example: a 10-minute occurrence rounded to 30 minutes gives
        /// 20 minutes, or 12,000,000,000 ticks; at 600,000,000 ticks per pixel that is a 20-pixel
        /// right margin horizontally or bottom margin vertically.
        /// </summary>
        internal void UpdateDecoratorMarkerProperties(IDateSpan roundedOccurrence, bool isHorizontal)
        {
            if (this.ScheduleView.EnableSmallAppointmentRendering && !this.IsAllDay && roundedOccurrence != null)
            {
                var originalOccurrenceDuration = this.OccurrenceInfo.Occurrence.Duration();
                var roundedOccurrenceDuration = roundedOccurrence.Duration();

                if (originalOccurrenceDuration < roundedOccurrenceDuration)
                {
                    Thickness result;
                    var durationMarkerSize = (roundedOccurrenceDuration - originalOccurrenceDuration).Ticks / this.ScheduleView.PositioningData.EffectivePixelLengthTicks;

                    if (isHorizontal)
                    {
                        result = new Thickness(0, 0, durationMarkerSize, 0);
                    }
                    else
                    {
                        result = new Thickness(0, 0, 0, durationMarkerSize);
                    }

                    this.DurationMarkerMargin = result;
                    this.DurationMarkerVisibility = Visibility.Visible;

                    return;
                }
            }
            // Any other case falls through to here and restores the defaults, a zero margin and
            // Collapsed, so a marker from an earlier occurrence does not remain.
            this.ClearValue(DurationMarkerMarginPropertyKey);
            this.ClearValue(DurationMarkerVisibilityPropertyKey);
        }

        /// <summary>
        /// Returns whether the click counts as handled: true after updating the selection, and also
        /// true when no occurrence is attached. It returns false only when an occurrence exists but
        /// ScheduleView is null.
        /// </summary>
        internal bool OnLeftButtonDown()
        {
            if (this.ScheduleView != null && this.occurrenceInfo != null)
            {
                this.ScheduleView.UpdateSelectionOnMouseButton(this.occurrenceInfo.Occurrence, this.ActualRange, true, true);

                // Focus moves only when keyboard focus is not already inside the item, so an
                // element within it, such as an inline editor, keeps its focus.
                if (!FocusManagerHelper.IsKeyboardFocusWithin(this))
                {
                    this.Focus();
                }

                return true;
            }

            return this.occurrenceInfo == null;
        }

        /// <summary>
        /// The result of the selection update decides whether the event is marked handled; it is
        /// false when ScheduleView or the occurrence is missing.
        /// </summary>
        internal bool OnLeftButtonUp()
        {
            return this.ScheduleView != null && this.occurrenceInfo != null &&
                this.ScheduleView.UpdateSelectionOnMouseButton(this.occurrenceInfo.Occurrence, this.ActualRange, true, false);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">Arguments of the event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Also registers the default style key with the library's StyleManager once
            // initialization has finished.
            StyleManager.SetDefaultStyleKey(this, typeof(AppointmentItem));
        }

        /// <summary>
        /// Method called whenever <see cref="AppointmentItem"/>'s properties change it's visual state.
        /// </summary>
        /// <param name="useTransitions">Signals whether to use transitions when running the visual states.</param>
        protected virtual void ChangeVisualState(bool useTransitions)
        {
            // The first group uses a fixed priority: Disabled, then ReadOnly, InlineEditing,
            // MouseOver, Normal. For example, a read-only item under the mouse shows ReadOnly. The
            // selection group is set independently. IsDragged changes also call this method, but
            // no state chosen here depends on it.
            if (!this.IsEnabled)
            {
                this.GoToState(useTransitions, "Disabled");
            }
            else if (this.IsReadOnly)
            {
                this.GoToState(useTransitions, "ReadOnly");
            }
            else if (this.IsInInlineEditingMode)
            {
                this.GoToState(useTransitions, "InlineEditing");
            }
            else if (this.IsMouseOver)
            {
                this.GoToState(useTransitions, "MouseOver");
            }
            else
            {
                this.GoToState(useTransitions, "Normal");
            }

            if (this.IsSelected)
            {
                GoToState(useTransitions, "Selected");
            }
            else
            {
                GoToState(useTransitions, "Unselected");
            }
        }

        /// <summary>
        /// Change to the correct visual state for the <see cref="AppointmentItem"/>.
        /// </summary>
        /// <param name="useTransitions"> True to use transitions when updating the visual state, false to apply the state immediately.</param>
        /// <param name="stateNames"> Ordered list of state names from most specific to most basic.</param>
        protected void GoToState(bool useTransitions, params string[] stateNames)
        {
            // Tries the names in order and stops at the first one VisualStateManager reports as
            // applied, so a template missing a state simply keeps its current one. A null or empty
            // array does nothing.
            if (stateNames != null)
            {
                foreach (var stateName in stateNames)
                {
                    if (VisualStateManager.GoToState(this, stateName, useTransitions))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates AutomationPeer <see cref="O:System.Windows.Automation.Peers.AutomationPeer" /> implementation for this control.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            AutomationPeer result = null;
            // The library's AutomationManager decides which peer is created: none, the standard
            // control peer, or the appointment-specific peer for Custom, Full and any other value.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;

                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();

                case AutomationMode.Custom:
                case AutomationMode.Full:
                default:
                    result = new AppointmentItemAutomationPeer(this);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Called when selection state is changed.
        /// </summary>
        protected virtual void OnIsSelectedChanged()
        {
            // Runs only from the IsSelected change callback, so the old value is always the
            // negation of the current one.
            AutomationPeerHalper.RaiseAutomationEvent(
                this,
                AutomationEvents.SelectionItemPatternOnElementSelected);
            AutomationPeerHalper.RaiseAutomationPropertyChanged(
                this,
                SelectionItemPatternIdentifiers.IsSelectedProperty,
                !this.IsSelected,
                this.IsSelected);
        }

        private static void OnIsMouseOverPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateVisualState(d as AppointmentItem);
        }

        /// <summary>
        /// The visual state is updated before automation clients are told about the change.
        /// </summary>
        private static void OnIsSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateVisualState(d as AppointmentItem);
            var appItem = d as AppointmentItem;
            if (appItem != null)
            {
                appItem.OnIsSelectedChanged();
            }
        }

        private static void OnIsDraggedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateVisualState(d as AppointmentItem);
        }

        private static void OnIsReadOnlyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateVisualState(d as AppointmentItem);
        }

        private static void OnIsInInlineEditingModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UpdateVisualState(d as AppointmentItem);
        }

        /// <summary>
        /// The change callbacks receive a plain DependencyObject, so the cast result may be null
        /// and is checked here.
        /// </summary>
        private static void UpdateVisualState(AppointmentItem appItem)
        {
            if (appItem != null)
            {
                appItem.ChangeVisualState(true);
            }
        }

        private void AppointmentItemKeyDown(object sender, KeyEventArgs e)
        {
            // F2 already handled elsewhere, or pressed on a read-only item, is ignored. Handled
            // mirrors BeginInlineEditing's result, so an F2 that did not start editing keeps
            // travelling along the route.
            if (!e.Handled && e.Key == Key.F2)
            {
                if (this.ScheduleView != null && !this.IsReadOnly)
                {
                    e.Handled = this.ScheduleView.BeginInlineEditing(this);
                }
            }
        }

        private void AppointmentItemMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Mouse events that TouchManager identifies as coming from touch are ignored by this
            // handler and by the other mouse handlers below.
            if (!TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                e.Handled = this.OnLeftButtonUp();
            }
        }

        private void AppointmentItemMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                // A double-click while IsMouseOver is false is marked handled without touching the
                // selection. Otherwise the short-circuit runs OnLeftButtonDown, so a double-click
                // with the pointer over the item selects like a single click.
                var handleDoubleClick = e.ClickCount == 2 && !this.IsMouseOver;
                e.Handled = handleDoubleClick || this.OnLeftButtonDown();
            }
        }

        private void AppointmentItemMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                if (this.ScheduleView != null && this.occurrenceInfo != null)
                {
                    // The selection is updated, but the event is left unhandled so that handlers
                    // further along the route still receive it.
                    this.ScheduleView.UpdateSelectionOnMouseButton(this.occurrenceInfo.Occurrence, this.ActualRange, false, true);

                    e.Handled = false;
                }
            }
        }

        private void AppointmentItemMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                if (this.ScheduleView != null && this.occurrenceInfo != null)
                {
                    this.ScheduleView.UpdateSelectionOnMouseButton(this.occurrenceInfo.Occurrence, this.ActualRange, false, false);

                    // Unlike the button-up case, the press is marked handled once a selection
                    // update has been requested.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Setting the flag fires OnIsMouseOverPropertyChanged, which moves the template into
        /// MouseOver unless a higher-priority state applies.
        /// </summary>
        private void AppointmentItem_MouseEnter(object sender, MouseEventArgs e)
        {
            this.IsMouseOver = true;
        }

        /// <summary>
        /// Clearing the flag returns the first state group to Normal unless a higher-priority state
        /// applies.
        /// </summary>
        private void AppointmentItem_MouseLeave(object sender, MouseEventArgs e)
        {
            this.IsMouseOver = false;
        }

        private void AppointmentItem_OnMouseMove(object sender, MouseEventArgs e)
        {
            // Non-touch movement sets the flag again on every move, so the hover state holds while
            // the mouse moves over the item whatever the order of enter and leave events.
            if (!TouchManager.IsTouchInput(e.StylusDevice, sender as UIElement, e.OriginalSource as UIElement))
            {
                this.IsMouseOver = true;
            }
        }
    }
}
