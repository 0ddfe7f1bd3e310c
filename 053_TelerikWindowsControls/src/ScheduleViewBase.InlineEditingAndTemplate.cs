/*
 * Keeps the schedule view's helpers, template parts and inline editing of appointments in step.
 * The constructor builds the helpers and hooks input, focus and timer events. Inline editing
 * begins in BeginInlineEditing: after BeginEdit succeeds, PopulateAppointmentItemContent replaces
 * the item's content with an element loaded from InlineEditingTemplate, whose bindings are
 * switched to explicit updates. Enter commits and Escape cancels; EndInlineEdit writes the
 * bindings and restores the normal content. The fields inlineEditedAppointmentItem,
 * editingElement, inputBindings and focusEditingControl carry that state between calls.
 * OnApplyTemplate unhooks the old template parts, attaches the new ones and resets display data
 * when the control is templated again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    public partial class ScheduleViewBase : System.Windows.Controls.Control, ISupportInitialize, IReadOnlySettings, IGroupingConfigurationSettings, IDataSourceProvider, IDragDropSettings, IWeakEventListener, IObjectEditor<IAppointment>, IObjectEditor<Occurrence>, IObjectGenerator<IAppointment>, IDialogProvider, IOccurrenceIterationProvider, ISelectionAndCurrency, IScrollingSettings, IScrollingInfo, IServiceProviderHost, IScrollingServiceCore
    {
        private DateTime oldTime = System.DateTime.Now;
        private System.Windows.Controls.ScrollBarVisibility verticalScrollBarVisibilityCache = System.Windows.Controls.ScrollBarVisibility.Auto;
        private System.Windows.Controls.ScrollBarVisibility horizontalScrollBarVisibilityCache = System.Windows.Controls.ScrollBarVisibility.Auto;
        private Dictionary<IAppointment, RecurrenceMode> selectedModesToDrag = new Dictionary<IAppointment, RecurrenceMode>();
        private List<AppointmentItem> appointmentItems = new List<AppointmentItem>();
        private Dictionary<IAppointment, AppointmentsHelper.OccurrenceInfo> special = new Dictionary<IAppointment, AppointmentsHelper.OccurrenceInfo>();
        private List<GroupHeader> children = new List<GroupHeader>();
        /// <summary>
        /// updatingScroll is a NestedScopeFlag while preparingGroups and changingViews are
        /// SingleScopeFlag instances; changingViews is exposed through ChangingViews.
        /// </summary>
        private IScopeFlag preparingGroups = new SingleScopeFlag();
        private IScopeFlag updatingScroll = new NestedScopeFlag();
        private IScopeFlag changingViews = new SingleScopeFlag();

        public ScheduleViewBase()
        {
            // The scrolling service is created before any other helper, taking this control as its
            // host.
            this.scrollingService = new ScrollingService(this);
            // The default zoom is one 15-minute span per pixel: 15 × 60 × 10,000,000 gives
            // 9,000,000,000 ticks per pixel.
            this.EffectiveTicksPerPixel = TimeSpan.FromMinutes(15).Ticks;
            this.Culture = CultureInfo.CurrentCulture;

            this.DisplayData = new DisplayData<AppointmentItem>();
            this.GroupHeaderDisplayData = new DisplayData<GroupHeader>();
            this.TickPanelDisplayData = new DisplayData<TimeRulerPanel>();

            this.timeRulerHelper = new ScheduleViewBase.TimeRulerHelper(this);
            this.SelectedAppointments = new SelectionChanger<IOccurrence>();
            this.SetAppointmentSelectionHelper(new AppointmentSelectionHelper());

            this.PositioningData = new PositioningData(this);
            // PositioningHelper is built over the PositioningData created on the line above, so
            // these two lines must stay in this order.
            this.PositioningHelper = new PositioningHelper(this.PositioningData);

            this.cultureSettigns = new ScheduleViewBase.CultureSettings(this);

            this.MaxIntersectedAppointmentsCount = 1;

            this.DataConnection = new ScheduleViewDataConnection(this);

            this.Loaded += new RoutedEventHandler(this.OnScheduleViewLoaded);
            this.Unloaded += new RoutedEventHandler(this.OnUnloaded);
            // The one-second timer only has its Tick handler attached here; it is not started in
            // the constructor.
            this.timer = new DispatcherTimer();
            this.timer.Interval = TimeSpan.FromSeconds(1);
            this.timer.Tick += new System.EventHandler(this.TimerCallback);
            this.StretchAppointments = true;

            // Passing true for handledEventsToo makes the view receive mouse presses even when a
            // child element has already marked them handled.
            this.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.ScheduleViewMouseLeftButtonDown), true);
            this.AddHandler(UIElement.MouseRightButtonDownEvent, new MouseButtonEventHandler(this.ScheduleViewMouseRightButtonDown), true);
            this.GotFocus += this.ScheduleViewGotFocus;
            this.LostFocus += this.ScheduleViewLostFocus;

            this.highlightedSlots = new ObservableCollection<Slot>();
            this.highlightedSlots.CollectionChanged += this.HighlightedSlotsCollectionChanged;

            // The visible range is cached at construction so later changes can be compared against
            // it before the cached day-time values are computed.
            this.visibleRangeCache = this.VisibleRange;
            this.UpdateCachedDayTimeValues();

            this.slotDragHelper = new DragElementHelper(this)
            {
                DragDeltaCallback = this.OnSlotDragDelta
            };

            this.DragDropHelper = new DragDropHelper(this);
            // Drop events are hooked on the view itself, so drag-and-drop targets the whole
            // control.
            this.DragDropHelper.HookDropEvents(this);

            // The read-only helper starts with the ReadOnlyBehavior value current at construction
            // time.
            this.ReadOnlyHelper = new Telerik.Windows.Controls.Helpers.ReadOnlyHelper(this)
            {
                ReadOnlyBehavior = this.ReadOnlyBehavior
            };

            // Two-way bindings keep the ScrollingSettingsBehavior attached properties and this
            // control's ScrollAreaPadding and ScrollStep equal, whichever side changes first.
            this.SetBinding(ScrollingSettingsBehavior.ScrollAreaPaddingProperty, new Binding("ScrollAreaPadding") { Mode = BindingMode.TwoWay, Source = this });
            this.SetBinding(ScrollingSettingsBehavior.ScrollStepProperty, new Binding("ScrollStep") { Mode = BindingMode.TwoWay, Source = this });

        }

        /// <summary>
        /// Runs when the appointment dialog is confirmed. Its handlers are detached first so one
        /// dialog cannot confirm twice. If the read-only rules forbid saving the edited
        /// appointment, the edit is cancelled instead of committed.
        /// </summary>
        private void OnAppointmentEditConfirmed(object sender, EventArgs e)
        {
            var vm = sender as AppointmentDialogViewModel;
            CleanViewModelHandlers(vm, this.OnAppointmentEditConfirmed, this.OnAppointmentEditCancelled);

            if (!this.ReadOnlyHelper.CanSaveAppointment(this.EditedAppointment))
            {
                this.Cancel();
                return;
            }

            // Commit and the new selection happen inside a single selection-change scope, so
            // selection changes are batched together.
            using (this.AppointmentSelectionHelper.BeginChangeSelection())
            {
                this.Commit();

                var occurrence = vm.Occurrence;
                if (occurrence.IsRecurring())
                {
                    // A recurring master is replaced by its child occurrence or, failing that, the
                    // first occurrence between the dialog occurrence's Start and End. An exception
                    // is rebuilt from its master at the appointment's Start. A null result falls
                    // back to the dialog occurrence.
                    if (occurrence.State == RecurrenceState.Master)
                    {
                        occurrence = vm.Occurrence.ChildOccurrence ??
                            vm.Occurrence.Appointment.GetOccurrences(vm.Occurrence.Start, vm.Occurrence.End).FirstOrDefault();
                    }
                    else if (occurrence.State == RecurrenceState.Exception)
                    {
                        occurrence = Occurrence.CreateException(occurrence.Master, occurrence.Appointment, occurrence.Appointment.Start);
                    }
                }

                this.SelectedAppointment = occurrence ?? vm.Occurrence;
            }
        }

        /// <summary>
        /// Takes the base SchedulerDialogViewModel type, detaches the same pair of handlers as the
        /// confirm path, then cancels the edit.
        /// </summary>
        private void OnAppointmentEditCancelled(object sender, EventArgs e)
        {
            CleanViewModelHandlers(sender as SchedulerDialogViewModel, this.OnAppointmentEditConfirmed, this.OnAppointmentEditCancelled);
            this.Cancel();
        }

        /// <summary>
        /// A recurrence rule is set only when the slot has a pattern. Slot resources are added to
        /// the appointment's existing ones rather than replacing them. Time zone, Start and End are
        /// always overwritten.
        /// </summary>
        private void CopyAppointmentDataFromSlot(IAppointment appointment, Slot slot)
        {
            if (slot.RecurrencePattern != null)
            {
                appointment.RecurrenceRule = appointment.CreateRecurrenceRule(slot.RecurrencePattern);
            }

            if (slot.Resources != null)
            {
                appointment.Resources.AddRange(slot.Resources);
            }

            appointment.TimeZone = slot.TimeZone;
            appointment.Start = slot.Start;
            appointment.End = slot.End;
        }

        /// <summary>
        /// Accepts a Slot as it is, an IDateSpan, or a DateTime. Any other parameter type ends up
        /// as a null slot.
        /// </summary>
        private Slot GetSlot(object parameter)
        {
            return parameter as Slot ?? this.GetSlot(this.GetDateSpan(parameter));
        }

        private IDateSpan GetDateSpan(object parameter)
        {
            return parameter as IDateSpan ?? this.GetDateSpanFromDateTime(parameter);
        }

        /// <summary>
        /// A DateTime is matched against the half-open range [Start, End) of each slot, and the
        /// first match wins. For a 9:00–9:30 slot, 9:00 matches and 9:30 does not. If no slot
        /// matches, First throws InvalidOperationException.
        /// </summary>
        private IDateSpan GetDateSpanFromDateTime(object parameter)
        {
            if (parameter is DateTime)
            {
                var date = (DateTime)parameter;

                return this.GetServiceProvider()
                    .GetServiceOrThrow<ISlotIterationService>()
                    .GetSlots()
                    .First(s => s.Start <= date && s.End > date);
            }

            return null;
        }

        /// <summary>
        /// Wraps the span in a new Slot and returns null for a null span.
        /// </summary>
        private Slot GetSlot(IDateSpan dateSpan)
        {
            if(dateSpan != null)
            {
                return new Slot(dateSpan);
            }

            return null;
        }

        /// <summary>
        /// The slot is built from the occurrence's appointment, not from the occurrence itself, so
        /// it takes the appointment's data.
        /// </summary>
        private Slot GetSlot(IOccurrence occurrence)
        {
            if (occurrence != null)
            {
                return new Slot(occurrence.GetAppointment());
            }

            return null;
        }

        /// <summary>
        /// Changing this template cancels any active inline edit through
        /// OnInlineEditTemplatePropertyChanged.
        /// </summary>
        public System.Windows.DataTemplate InlineEditingTemplate
        {
            get { return (System.Windows.DataTemplate)this.GetValue(ScheduleViewBase.InlineEditingTemplateProperty); }
            set { this.SetValue(ScheduleViewBase.InlineEditingTemplateProperty, value); }
        }

        /// <summary>
        /// Turning this off, or any change to it, cancels any active inline edit through
        /// OnIsInlineEditingEnabledPropertyChanged.
        /// </summary>
        public bool IsInlineEditingEnabled
        {
            get { return (bool)this.GetValue(ScheduleViewBase.IsInlineEditingEnabledProperty); }
            set { this.SetValue(ScheduleViewBase.IsInlineEditingEnabledProperty, value); }
        }

        /// <summary>
        /// True when the view itself has keyboard focus, or when focus is inside the appointments
        /// panel or the time ruler lines panel. A panel that is missing from the template counts as
        /// not focused.
        /// </summary>
        internal bool ContainsFocus
        {
            get
            {
                if (!FocusManagerHelper.IsKeyboardFocused(this))
                {
                    if (this.appointmentsPanel == null || !FocusManagerHelper.IsKeyboardFocusWithin(this.appointmentsPanel))
                    {
                        return this.timeRulerLinesPanel != null && FocusManagerHelper.IsKeyboardFocusWithin(this.timeRulerLinesPanel);
                    }
                }
                return true;
            }
        }

        private bool IsInlineEditing
        {
            get { return this.inlineEditedAppointmentItem != null; }
        }

        /// <summary>
        /// Returns false when inline editing is disabled. Returns true without restarting when the
        /// same item is already being edited. Otherwise the appointment's content is swapped only
        /// after BeginEdit succeeds.
        /// </summary>
        internal bool BeginInlineEditing(AppointmentItem appointmentItem)
        {
            if (!this.IsInlineEditingEnabled)
            {
                return false;
            }

            if (this.inlineEditedAppointmentItem == appointmentItem)
            {
                return true;
            }

            var result = this.BeginEdit(appointmentItem.Appointment);
            if (result)
            {
                this.PopulateAppointmentItemContent(true, appointmentItem);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The editing element and its binding list are created once and then reused until
        /// ClearInlineEditingElement sets them to null.
        /// </summary>
        internal FrameworkElement GenerateEditingElementInternal(AppointmentItem appointmentItem, object dataItem)
        {
            if (this.editingElement == null)
            {
                this.editingElement = this.GenerateEditingElement(appointmentItem, dataItem);
            }

            if (this.inputBindings == null && this.editingElement != null)
            {
                this.inputBindings = this.CreateBindings(this.editingElement, dataItem, true);
                foreach (var bindingInfo in this.inputBindings)
                {
                    // Each binding that does not already use Explicit is cloned with
                    // UpdateSourceTrigger.Explicit and applied again. Typing then leaves the
                    // appointment unchanged until EndInlineEdit calls UpdateSource.
                    if (bindingInfo.BindingExpression != null && bindingInfo.BindingExpression.ParentBinding != null &&
                        bindingInfo.BindingExpression.ParentBinding.UpdateSourceTrigger != UpdateSourceTrigger.Explicit)
                    {
                        Binding originalBinding = System.Windows.Controls.Helpers.ValidationUtil.CloneBinding(bindingInfo.BindingExpression.ParentBinding);
                        if (originalBinding != null)
                        {
                            originalBinding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
                            bindingInfo.Element.SetBinding(bindingInfo.BindingTarget, originalBinding);
                            // SetBinding replaced the old expression, so the stored
                            // BindingExpression is read again; otherwise UpdateSource would act on
                            // the discarded binding.
                            bindingInfo.BindingExpression = bindingInfo.Element.GetBindingExpression(bindingInfo.BindingTarget);
                        }
                    }
                }
            }
            return this.editingElement;
        }

        /// <summary>
        /// Overridable hook that passes the element, data item, twoWay flag and the
        /// ScheduleViewBase type on to ValidationUtil.GetBindingInfo.
        /// </summary>
        internal virtual List<Telerik.Windows.Controls.Helpers.BindingInfo> CreateBindings(FrameworkElement element, object dataItem, bool twoWay)
        {
            return System.Windows.Controls.Helpers.ValidationUtil.GetBindingInfo(element, dataItem, twoWay, false, true, new Type[] { typeof(ScheduleViewBase) });
        }
        /// <summary>
        /// Returns null inside a design tool, when no template is set, or when the template's root
        /// is not a FrameworkElement. A null result makes PopulateAppointmentItemContent drop the
        /// editing state instead of showing an editor.
        /// </summary>
        protected virtual FrameworkElement GenerateEditingElement(AppointmentItem appointmentItem, object dataItem)
        {
            if (DesignerPropertiesHelper.GetIsInDesignTool(this))
            {
                return null;
            }

            if (this.InlineEditingTemplate != null)
            {
                return this.InlineEditingTemplate.LoadContent() as FrameworkElement;
            }

            return null;
        }

        /// <summary>
        /// Cancels the current inline edit and drops the cached editor, so the next edit builds its
        /// element from the new template.
        /// </summary>
        private static void OnInlineEditTemplatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as ScheduleViewBase;
            if (view != null)
            {
                view.CancelInlineEditing();
            }
        }

        private static void OnIsInlineEditingEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as ScheduleViewBase;
            if (view != null)
            {
                view.CancelInlineEditing();
            }
        }

        /// <summary>
        /// Tries three steps in order and stops at the first that succeeds: focus is already inside
        /// the element, the element takes focus itself, or focus moves to the next focusable
        /// element within it.
        /// </summary>
        private static bool TryMoveFocus(FrameworkElement element)
        {
            return
                FocusManagerHelper.IsKeyboardFocusWithin(element) ||
                element.Focus() ||
                element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        /// <summary>
        /// The item is recorded as the edited item and focused before the branch runs, on both the
        /// enter and the leave paths.
        /// </summary>
        private void PopulateAppointmentItemContent(bool edit, AppointmentItem appointmentItem)
        {
            this.inlineEditedAppointmentItem = appointmentItem;
            this.inlineEditedAppointmentItem.Focus();

            if (edit)
            {
                var element = this.GenerateEditingElementInternal(appointmentItem, appointmentItem.Appointment);
                if (element != null)
                {
                    element.Loaded += this.OnEditingElementLoaded;
                    element.KeyDown += this.OnEditingElementKeyDown;

                    // Clearing ContentTemplate and ContentTemplateSelector makes the editor
                    // display directly instead of through the item's appointment template.
                    appointmentItem.Content = element;
                    appointmentItem.ContentTemplate = null;
                    appointmentItem.ContentTemplateSelector = null;
                    // With the item itself out of the tab order and Cycle navigation set, Tab and
                    // Ctrl+Tab stay inside the editor's controls. Dragging is disabled while
                    // editing.
                    appointmentItem.IsTabStop = false;
                    appointmentItem.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.Cycle);
                    appointmentItem.SetValue(KeyboardNavigation.ControlTabNavigationProperty, KeyboardNavigationMode.Cycle);
                    appointmentItem.SetAllowDrag(false);
                    appointmentItem.IsInInlineEditingMode = true;
                }
                else
                {
                    // No editor could be created, so the item is taken out of editing mode and the
                    // cached element and bindings are released.
                    if (this.inlineEditedAppointmentItem != null)
                    {
                        this.inlineEditedAppointmentItem.IsInInlineEditingMode = false;
                        this.inlineEditedAppointmentItem = null;
                    }

                    this.ClearInlineEditingElement();
                }
            }
            else
            {
                // Restores the data proxy as content and reapplies the content template. Local
                // values are cleared rather than reset, so styles supply them again.
                appointmentItem.SetAllowDrag(true);
                appointmentItem.Content = appointmentItem.DataItemProxy;
                this.UpdateAppointmentItemContentTemplate(appointmentItem);
                appointmentItem.ClearValue(ContentControl.ContentTemplateSelectorProperty);
                appointmentItem.ClearValue(System.Windows.Controls.Control.IsTabStopProperty);
                appointmentItem.ClearValue(KeyboardNavigation.TabNavigationProperty);
                appointmentItem.ClearValue(KeyboardNavigation.ControlTabNavigationProperty);
                appointmentItem.IsInInlineEditingMode = false;
                this.ClearInlineEditingElement();
            }
        }

        /// <summary>
        /// Escape cancels the edit. If the editor's RemoveOnEscape flag is set, the appointment
        /// behind its AppointmentItemProxy is captured before Cancel and then removed.
        /// </summary>
        private void OnEditingElementKeyDown(object sender, KeyEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (!e.Handled && e.Key == Key.Escape)
            {
                var removeOnEscape = (bool)element.GetValue(RemoveOnEscapeProperty);
                IOccurrence newAppointment = null;
                var proxy = element.DataContext as AppointmentItemProxy;
                if (removeOnEscape && proxy != null)
                {
                    newAppointment = proxy.Appointment;
                }
                this.Cancel();
                e.Handled = true;

                if (removeOnEscape)
                {
                    // The flag is cleared so the same editor element does not remove an
                    // appointment again on a later Escape.
                    element.ClearValue(RemoveOnEscapeProperty);
                }

                if (newAppointment != null)
                {
                    this.Remove(newAppointment);
                }
            }
            else if (!e.Handled && e.Key == Key.Return && Keyboard.Modifiers == ModifierKeys.None)
            {
                // The key stays unhandled when Commit fails. After a successful commit
                // RemoveOnEscape is cleared, so the committed appointment is not removed by a
                // later Escape.
                bool success = this.Commit();
                if (success)
                {
                    element.ClearValue(RemoveOnEscapeProperty);
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// The Loaded handler detaches itself so it runs once per editor, then focus is prepared
        /// for editing.
        /// </summary>
        private void OnEditingElementLoaded(object sender, RoutedEventArgs e)
        {
            var editingElement = sender as FrameworkElement;
            if (editingElement != null)
            {
                editingElement.Loaded -= this.OnEditingElementLoaded;
            }

            this.PreparingCellForEditPrivate(editingElement);
        }

        private void PreparingCellForEditPrivate(FrameworkElement editingElement)
        {
            // Nothing is done unless the edited item still holds keyboard focus, so an editor that
            // loads after the user has moved away does not take focus back.
            if (this.inlineEditedAppointmentItem == null || !FocusManagerHelper.IsKeyboardFocusWithin(this.inlineEditedAppointmentItem))
            {
                return;
            }

            // Focus moves to the editor when the view contains focus, or when an earlier attempt
            // failed and left focusEditingControl set.
            this.FocusEditingCell(this.ContainsFocus || this.focusEditingControl);
        }

        private bool FocusEditingCell(bool setFocus)
        {
            // The view leaves the tab order while editing; EndInlineEdit sets IsTabStop back to
            // true.
            this.IsTabStop = false;

            if (setFocus)
            {
                var wasFocusMoved = ScheduleViewBase.TryMoveFocus(this.editingElement);
                // A failed focus attempt is remembered so the next preparation tries again.
                this.focusEditingControl = !wasFocusMoved;

                var focusedTextBox = FocusManagerHelper.GetFocusedElement(this) as TextBox;
                if (focusedTextBox != null)
                {
                    // Places the caret after the last character of a focused TextBox instead of at
                    // the start of its text.
                    focusedTextBox.SelectionStart = focusedTextBox.Text.Length;
                }
                return wasFocusMoved;
            }

            this.focusEditingControl = false;
            return false;
        }

        /// <summary>
        /// A one-shot handler that unsubscribes itself and then runs the view's normal lost-focus
        /// handling for the element that lost focus.
        /// </summary>
        private void OnExternalEditingElementLostFocus(object sender, RoutedEventArgs e)
        {
            var element = sender as FrameworkElement;
            if (element != null)
            {
                element.LostFocus -= this.OnExternalEditingElementLostFocus;

                this.ScheduleViewLostFocus(sender, e);
            }
        }

        private void ScheduleViewGotFocus(object sender, RoutedEventArgs e)
        {
            // Records the element that actually received focus, taken from the event's original
            // source rather than the sender.
            this.focusedObject = e.OriginalSource as DependencyObject;
        }

        private void ScheduleViewLostFocus(object sender, RoutedEventArgs e)
        {
            this.focusedObject = null;

            // Editing is ended only when keyboard focus has left the whole view. Moving between
            // controls inside the editor does not end it.
            if (!FocusManagerHelper.IsKeyboardFocusWithin(this) && this.inlineEditedAppointmentItem != null)
            {
                this.EnsureNotEditing();
            }
        }

        /// <summary>
        /// Requires inlineEditedAppointmentItem to be set, and returns false when its content is
        /// not a FrameworkElement. On commit, every binding is updated before the error check, so
        /// all validation errors appear at once. Any error keeps the editor open, puts focus back
        /// in it and returns false.
        /// </summary>
        private bool EndInlineEdit(bool commit, bool keepFocus)
        {
            var inlineEditElement = this.inlineEditedAppointmentItem.Content as FrameworkElement;
            if (inlineEditElement == null)
            {
                return false;
            }

            if (commit)
            {
                bool hasErrors = false;
                foreach (var bindingInfo in this.inputBindings)
                {
                    bindingInfo.BindingExpression.UpdateSource();
                    if (Validation.GetHasError(bindingInfo.Element))
                    {
                        hasErrors = true;
                    }
                }
                if (hasErrors)
                {
                    ScheduleViewBase.TryMoveFocus(inlineEditElement);

                    return false;
                }
            }
            // Puts the normal content back and makes the view a tab stop again.
            this.PopulateAppointmentItemContent(false, this.inlineEditedAppointmentItem);
            this.IsTabStop = true;
            if (keepFocus)
            {
                // If focus was inside the editor it moves to the appointment item. If focus had
                // left the view entirely, the view itself is focused.
                if (FocusManagerHelper.IsKeyboardFocusWithin(inlineEditElement))
                {
                    this.inlineEditedAppointmentItem.Focus();
                }
                else if (!FocusManagerHelper.IsKeyboardFocusWithin(this))
                {
                    this.Focus();
                }
            }

            this.inlineEditedAppointmentItem = null;
            return true;
        }

        /// <summary>
        /// Cancel runs only when an editor and an edited item both exist. The cached editor is
        /// released in every case.
        /// </summary>
        private void CancelInlineEditing()
        {
            if (this.editingElement != null)
            {
                if (this.inlineEditedAppointmentItem != null)
                {
                    this.Cancel();
                }
            }
            this.ClearInlineEditingElement();
        }

        /// <summary>
        /// Detaching the handlers stops a discarded editor from calling back into the view. Setting
        /// inputBindings to null makes the next GenerateEditingElementInternal collect the bindings
        /// again.
        /// </summary>
        private void ClearInlineEditingElement()
        {
            if (this.editingElement != null)
            {
                this.editingElement.ClearValue(ScheduleViewBase.RemoveOnEscapeProperty);
                this.editingElement.Loaded -= this.OnEditingElementLoaded;
                this.editingElement.KeyDown -= this.OnEditingElementKeyDown;
                this.editingElement = null;
            }

            this.inputBindings = null;
        }

        /// <summary>
        /// In horizontal orientation the headers take up width, so they are subtracted here;
        /// otherwise they take up height. For example, a width of 800 with HeadersLength 120 gives
        /// 680 when horizontal.
        /// </summary>
        double IScrollingInfo.ViewportWidth
        {
            get
            {
                if (!this.IsHorizontal())
                {
                    return this.ViewportWidth;
                }
                else
                {
                    return this.ViewportWidth - this.HeadersLength;
                }
            }
        }

        double IScrollingInfo.ViewportHeight
        {
            get
            {
                if (this.IsHorizontal())
                {
                    return this.ViewportHeight;
                }
                else
                {
                    return this.ViewportHeight - this.HeadersLength;
                }
            }
        }
        
        internal bool IsInTrimmingTimelineDaysMode { get; set; }
        
        internal bool InvalidatingOnMouseOver { get; set; }

        internal IScopeFlag ChangingViews
        {
            get
            {
                return this.changingViews;
            }
        }

        /// <summary>
        /// The point goes through the transform returned for this control, and the result is
        /// converted into highlight panel coordinates.
        /// </summary>
        Point IScrollingInfo.TransformFromDropTargetToViewPort(Point positionInDropTarget)
        {
            Point positionInScheduleView = this.PositioningHelper.GetFrameworkElemntTransformToRoot(this).Transform(positionInDropTarget);
            return this.PositioningHelper.TransFromPointToHighlightPanel(positionInScheduleView);
        }
        
        public override void OnApplyTemplate()
        {
            // Read before base.OnApplyTemplate so a repeat templating of the control can be
            // detected later.
            bool hadTemplateAndItemsPanel = this.appointmentsPanel != null;
            base.OnApplyTemplate();

            // For each template part, the old instance is unhooked before the new one is looked
            // up. Any part missing from the template is left null and skipped.
            if (this.verticalScrollBar != null)
            {
                this.verticalScrollBar.Scroll -= this.VerticalScrollChanged;
            }

            this.verticalScrollBar = this.GetTemplateChild("PART_VerticalScrollBar") as ScrollBar;
            if (this.verticalScrollBar != null)
            {
                this.verticalScrollBar.Scroll += this.VerticalScrollChanged;
                // The scroll bars are set to TouchMode.OnlyManipulations.
                Telerik.Windows.Input.Touch.TouchManager.SetTouchMode(this.verticalScrollBar, Telerik.Windows.Input.Touch.TouchMode.OnlyManipulations);
            }
            if (this.horizontalScrollBar != null)
            {
                this.horizontalScrollBar.Scroll -= this.HorizontalScrollChanged;
            }

            this.horizontalScrollBar = this.GetTemplateChild("PART_HorizontalScrollBar") as ScrollBar;
            if (this.horizontalScrollBar != null)
            {
                this.horizontalScrollBar.Scroll += this.HorizontalScrollChanged;
                Telerik.Windows.Input.Touch.TouchManager.SetTouchMode(this.horizontalScrollBar, Telerik.Windows.Input.Touch.TouchMode.OnlyManipulations);
            }

            if (this.timeRulerLinesPanel != null)
            {
                this.timeRulerLinesPanel.ScheduleView = null;
                this.timeRulerLinesPanel.Children.Clear();
            }
            this.timeRulerLinesPanel = this.GetTemplateChild("PART_TimeRulerLinesPanel") as TimeRulerLinesPanel;
            if (this.timeRulerLinesPanel != null)
            {
                this.timeRulerLinesPanel.ScheduleView = this;
            }

            if (this.highlightPanel != null)
            {
                this.highlightPanel.ScheduleView = null;
                this.highlightPanel.Children.Clear();
            }
            this.highlightPanel = this.GetTemplateChild("PART_HighlightPanel") as HighlightPanel;
            if (this.highlightPanel != null)
            {
                this.highlightPanel.ScheduleView = this;
                this.slotDragHelper.RelativeToElement = this.highlightPanel;
            }

            if(this.TimeRulerPanel != null)
            {
                this.TimeRulerPanel.ScheduleView = null;
            }
            this.TimeRulerPanel = this.GetTemplateChild("PART_TimeRulerPanel") as TimeRulerPanel;
            if (this.TimeRulerPanel != null)
            {
                this.TimeRulerPanel.ScheduleView = this;
            }

            // On a repeat templating, group header handlers are removed and every container is
            // cleared and recycled. New DisplayData instances are then created, so containers from
            // the old panel are not reused.
            if (this.appointmentsPanel != null)
            {
                this.Children.ForEach(h => h.RemoveCollectionChangedHandler());
                this.Children.Clear();
                this.appointmentItems.Clear();
                this.appointmentsPanel.ScheduleView = null;
                this.appointmentsPanel.Children.Clear();

                foreach (var item in this.DisplayData.GetDisplayedElements())
                {
                    item.OccurrenceInfo = null;
                }

                this.DisplayData.RecycleAll();
                this.DisplayData = new DisplayData<AppointmentItem>();
                this.GroupHeaderDisplayData.RecycleAll();
                this.GroupHeaderDisplayData = new DisplayData<GroupHeader>();
                this.TickPanelDisplayData.RecycleAll();
                this.TickPanelDisplayData = new DisplayData<TimeRulerPanel>();
            }

            this.appointmentsPanel = this.GetTemplateChild("PART_ItemsHost") as AppointmentsPanel;
            if (this.appointmentsPanel != null)
            {
                this.appointmentsPanel.ScheduleView = this;
            }

            bool cultureChanged = this.SetUpCulture();

            // Group headers are regenerated when a theme is set, the culture changed, or the
            // control already had an appointments panel before this call.
            if (StyleManager.GetTheme(this) != null || cultureChanged || hadTemplateAndItemsPanel)
            {
                this.RegenerateGroupHeaders();
            }
        }

        /// <summary>
        /// With appointments selected, the first selected one that has a displayed item supplies
        /// the rectangle. Otherwise the selected slot's highlight item is used, and a zero width or
        /// height gives Rect.Empty. The result is in this control's coordinates, or Rect.Empty when
        /// nothing is found.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rect GetContextMenuPlacementRectangle()
        {
            System.Collections.Generic.IList<IOccurrence> selectedAppointments = this.SelectedAppointments;
            UIElement firstElement = null;
            if (selectedAppointments.Count > 0)
            {
                foreach (var selectedAppointment in selectedAppointments)
                {
                    firstElement = this.GetDisplayedAppointmentItems(selectedAppointment).FirstOrDefault();
                    if (firstElement != null)
                    {
                        break;
                    }
                }
            }
            else
            {
                var selectedSlot = this.SelectedSlot;
                if (selectedSlot != null)
                {
                    var decorationBlock = this.GetDecorationBlocksForSlot(selectedSlot).FirstOrDefault();
                    if (this.timeRulerLinesPanel != null)
                    {
                        var highlightItem = this.timeRulerLinesPanel.GetHighlightItem(decorationBlock);
                        firstElement = highlightItem;
                        if (highlightItem != null)
                        {
                            var itemLocation = highlightItem.CalculatedRect;
                            if (itemLocation.Width == 0 || itemLocation.Height == 0)
                            {
                                return Rect.Empty;
                            }
                        }
                    }
                }
            }

            if (firstElement != null)
            {
                return firstElement.TransformToVisual(this).TransformBounds(new Rect(default(Point), firstElement.RenderSize));
            }
            return Rect.Empty;
        }

        /// <summary>
        /// The slot and occurrence overloads all pass through to three-argument ScrollIntoView
        /// calls with the slot's or occurrence's resources. The shorter overloads pass false for
        /// scrollToStart.
        /// </summary>
        public void ScrollIntoView(Slot slot, bool scrollToStart)
        {
            this.ScrollIntoView(slot, scrollToStart, slot.Resources);
        }

        public void ScrollIntoView(Slot slot)
        {
            this.ScrollIntoView(slot, false);
        }

        public void ScrollIntoView(IOccurrence occurrence, bool scrollToStart)
        {
            this.ScrollIntoView(occurrence, scrollToStart, occurrence.GetResources().ToArray());
        }

        public void ScrollIntoView(IOccurrence occurrence)
        {
            this.ScrollIntoView(occurrence, false);
        }
    }
}
