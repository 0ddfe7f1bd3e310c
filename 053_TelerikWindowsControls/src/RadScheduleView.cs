/*
 * Keeps a collection of view definitions and keeps the active definition and its integer index in
 * step with each other. It plays a transition animation when the view changes and works out
 * display state from the active view: the visible-range text and whether the appointment
 * navigation buttons are shown. The constructor creates the collection, and changes to it
 * re-resolve the active view once the control is initialized. Setting ActiveViewDefinitionIndex
 * resolves a definition by position, and a change of the active definition writes its position
 * back to the index. OnApplyTemplate attaches to the transition control and date picker template
 * parts, and the transition status turns hit testing off while an animation runs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Telerik.Licensing;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.Extensions;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.Controls.TransitionControl;
using Telerik.Windows.Data;
using Telerik.Windows.DragDrop;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a control that lets you visualize appoitments in a variety of view modes. 
    /// The RadScheduleView control can be complemented by RadAppointmentForm to provide editing functionality.
    /// </summary>
    [LicenseProviderAttribute(typeof(TelerikLicenseProvider))]
    [TelerikToolboxCategoryAttribute("Data")]
    public class RadScheduleView : ScheduleViewBase
    {
        /// <summary>
        /// Identifies the <see cref="ViewDefinitions"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ViewDefinitionsProperty;

        /// <summary>
        /// Identifies the <see cref="CurrentVisibleRangeText"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentVisibleRangeTextProperty;

        /// <summary>
        /// Identifies the <see cref="ComputedAppointmentNavigationButtonsVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ComputedAppointmentNavigationButtonsVisibilityProperty;

        /// <summary>
        /// Identifies the <see cref="NavigationHeaderVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty NavigationHeaderVisibilityProperty;

        /// <summary>
        /// Identifies the <see cref="ActiveViewDefinitionIndex"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActiveViewDefinitionIndexProperty;

        /// <summary>
        /// Identifies the <see cref="AppointmentNavigationButtonsVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AppointmentNavigationButtonsVisibilityProperty;

        /// <summary>
        /// Identifies the <see cref="CurrentVisibleRangeText"/> dependency property.
        /// </summary>
        private static readonly DependencyPropertyKey CurrentVisibleRangeTextPropertyKey;
        /// <summary>
        /// The public identifiers are taken from these keys in the static constructor, so outside
        /// code can read these properties but only this class can set them.
        /// </summary>
        private static readonly DependencyPropertyKey ViewDefinitionsPropertyKey;
        private static readonly DependencyPropertyKey ComputedAppointmentNavigationButtonsVisibilityKey;

        /// <summary>
        /// Null when the template has no such part; view switches then happen without any
        /// animation, because every use of this field checks for null first.
        /// </summary>
        private RadTransitionControl transitionControl;

        /// <summary>
        /// The template's date picker. UpdateCultureSpecificSettings looks it up again each time
        /// the template is applied.
        /// </summary>
        private RadDatePicker navigationPicker;

        /// <summary>
        /// Initializes the static properties of the <see cref="RadScheduleView"/> class.
        /// </summary>
        static RadScheduleView()
        {
            // Defaults to Visible, so the header shows unless it is hidden on purpose.
            NavigationHeaderVisibilityProperty = DependencyProperty.Register(
                "NavigationHeaderVisibility",
                typeof(Visibility),
                typeof(RadScheduleView),
                new PropertyMetadata(Visibility.Visible));

            // The default of -1 names no position. UpdateActiveViewDefinition then falls back to
            // the first definition, or to null when the collection is empty.
            ActiveViewDefinitionIndexProperty = DependencyProperty.Register(
                "ActiveViewDefinitionIndex",
                typeof(int),
                typeof(RadScheduleView),
                new FrameworkPropertyMetadata(-1, OnActiveViewDefinitionIndexChanged));

            // Defaults to Never. The change callback recomputes
            // ComputedAppointmentNavigationButtonsVisibility straight away.
            AppointmentNavigationButtonsVisibilityProperty = DependencyProperty.Register(
                "AppointmentNavigationButtonsVisibility",
                typeof(AppointmentNavigationButtonsVisibility),
                typeof(RadScheduleView),
                new FrameworkPropertyMetadata(AppointmentNavigationButtonsVisibility.Never, OnAppointmentNavigationButtonVisibilityChanged));

            // Unlike the other two keys, this one passes ScheduleViewBase as the owner type and
            // null metadata.
            CurrentVisibleRangeTextPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("CurrentVisibleRangeText", typeof(string), typeof(ScheduleViewBase), null);
            ViewDefinitionsPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("ViewDefinitions", typeof(ViewDefinitionCollection), typeof(RadScheduleView), new FrameworkPropertyMetadata(null));
            // Defaults to Collapsed, which matches what the Never default of
            // AppointmentNavigationButtonsVisibility computes to.
            ComputedAppointmentNavigationButtonsVisibilityKey = DependencyPropertyExtensions.RegisterReadOnly(
                "ComputedAppointmentNavigationButtonsVisibility",
                typeof(Visibility),
                typeof(RadScheduleView),
                new FrameworkPropertyMetadata(Visibility.Collapsed));

            // Points implicit style lookup at a style keyed by RadScheduleView instead of one
            // inherited from the base type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadScheduleView), new FrameworkPropertyMetadata(typeof(RadScheduleView)));
            // A read-only property's public identifier only exists after its key is registered, so
            // these assignments must come after the RegisterReadOnly calls above.
            ViewDefinitionsProperty = ViewDefinitionsPropertyKey.DependencyProperty;
            CurrentVisibleRangeTextProperty = CurrentVisibleRangeTextPropertyKey.DependencyProperty;
            ComputedAppointmentNavigationButtonsVisibilityProperty = ComputedAppointmentNavigationButtonsVisibilityKey.DependencyProperty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadScheduleView"/> class.
        /// </summary>
        public RadScheduleView()
        {
            // The license check runs before any state is created.
            TelerikLicense.Verify(this);
          
            // Each instance gets its own collection. The value is set through the key because
            // ViewDefinitions has no public setter, and the subscription below lets later edits
            // re-resolve the active view.
            var viewDefinitions = new ViewDefinitionCollection();
            this.SetValue(ViewDefinitionsPropertyKey, viewDefinitions);

            ((System.Collections.Specialized.INotifyCollectionChanged)viewDefinitions).CollectionChanged += this.OnViewDefinitionsCollectionChanged;
        }

        /// <summary>
        /// Gets a value that indicates whether appointment navigation buttons are visible at the moment.
        /// They are visible when the <see cref="AppointmentNavigationButtonsVisibility"/> is <see cref="AppointmentNavigationButtonsVisibility.Always" /> 
        /// or it is <see cref="AppointmentNavigationButtonsVisibility.Auto" /> 
        /// and there are no appointments in the visible range.
        /// </summary>
        public Visibility ComputedAppointmentNavigationButtonsVisibility
        {
            get
            {
                return (Visibility)this.GetValue(ComputedAppointmentNavigationButtonsVisibilityProperty);
            }

            private set
            {
                // UpdateAppointmentNavigationButtonVisibility is the only writer of this value.
                this.SetValue(ComputedAppointmentNavigationButtonsVisibilityKey, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the appointment navigation buttons should appear only are required 
        /// (when <see cref="ScheduleViewBase.AppointmentsSource"/> contains appointment for others dates  within the view port).
        /// Default value is AppointmentNavigationButtonsVisibility.Never.
        /// </summary>
        public AppointmentNavigationButtonsVisibility AppointmentNavigationButtonsVisibility
        {
            get
            {
                return (AppointmentNavigationButtonsVisibility)this.GetValue(AppointmentNavigationButtonsVisibilityProperty);
            }

            set
            {
                this.SetValue(AppointmentNavigationButtonsVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ViewDefinitionBase" /> by index.
        /// </summary>
        public int ActiveViewDefinitionIndex
        {
            get
            {
                return (int)this.GetValue(ActiveViewDefinitionIndexProperty);
            }

            set
            {
                this.SetValue(ActiveViewDefinitionIndexProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the navigation header.
        /// </summary>
        public Visibility NavigationHeaderVisibility
        {
            get
            {
                return (Visibility)this.GetValue(NavigationHeaderVisibilityProperty);
            }

            set
            {
                this.SetValue(NavigationHeaderVisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets the current visible range text.
        /// </summary>
        public string CurrentVisibleRangeText
        {
            get
            {
                return (string)this.GetValue(CurrentVisibleRangeTextProperty);
            }

            private set
            {
                this.SetValue(CurrentVisibleRangeTextPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets the available views.
        /// </summary>
        public ViewDefinitionCollection ViewDefinitions
        {
            get
            {
                return (ViewDefinitionCollection)this.GetValue(ViewDefinitionsProperty);
            }
        }

        /// <summary>
        /// Called after an internal control template is generated for this instance. 
        /// This gives any implementing classes a chance to perform actions that need to be deferred 
        /// until the typical template parts have been created.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template can be applied more than once. Detaching from the previous part first
            // keeps an old transition control from still calling the status handler.
            if (this.transitionControl != null)
            {
                this.transitionControl.TransitionStatusChanged -= this.OnTransitionControlTransitionStatusChanged;
            }

            // The part name must match the template's part name exactly, or the field stays null
            // and views switch without animation.
            this.transitionControl = this.GetTemplateChild("PART_TranstionControl") as RadTransitionControl;

            if (this.transitionControl != null)
            {
                this.transitionControl.TransitionStatusChanged += this.OnTransitionControlTransitionStatusChanged;
            }

            // Looks up the new template's date picker and refreshes the range text, because the
            // template parts were just replaced.
            this.UpdateCultureSpecificSettings();

            // Refreshes the visual state for the newly applied template.
            this.ChangeVisualState(false);
        }

        /// <summary>
        /// True when the date argument is null or a DateTime and some definition of type T other
        /// than the active one exists. With [DayViewDefinition A, MonthViewDefinition B] and A
        /// active, T = DayViewDefinition gives false, because A is excluded.
        /// </summary>
        internal bool CanSelectView<T>(object date) where T : ViewDefinitionBase
        {
            return (date == null || date is DateTime) && this.ViewDefinitions.Any(v => !object.ReferenceEquals(v, this.ActiveViewDefinition) && v is T);
        }

        internal bool CanSelectDayView(object date) 
        {
            // Same test as CanSelectView, except that it skips any definition that is also a
            // WeekViewDefinition, so only a plain day view counts.
            return (date == null || date is DateTime) && this.ViewDefinitions.Any(v => !object.ReferenceEquals(v, this.ActiveViewDefinition) && v is DayViewDefinition && !(v is WeekViewDefinition));
        }

        internal void SelectView<T>(object dateTime) where T : ViewDefinitionBase
        {
            // Takes the first matching definition that is not already active. If there is none,
            // resultView is null and SetView does nothing.
            T resultView = this.ViewDefinitions.OfType<T>().FirstOrDefault(v => !object.ReferenceEquals(v, this.ActiveViewDefinition));
            this.SetView(resultView, dateTime);
        }

        internal void SelectDayView(object dateTime)
        {
            // Uses the same exclusion as CanSelectDayView, so a WeekViewDefinition is never picked
            // as the day view.
            DayViewDefinition resultView = this.ViewDefinitions.OfType<DayViewDefinition>().FirstOrDefault(v => !(v is WeekViewDefinition) && !object.ReferenceEquals(v, this.ActiveViewDefinition));
            this.SetView(resultView, dateTime);
        }

        internal void SetView(ViewDefinitionBase resultView, object dateTime)
        {
            if (resultView != null)
            {
                // Inside the ChangingViews scope the current date is set before the active view
                // changes. A dateTime argument that is not a DateTime, including null, leaves
                // CurrentDate as it was.
                using (this.ChangingViews.BeginScope())
                {
                    this.InvalidatingOnMouseOver = false;

                    if (dateTime is DateTime)
                    {
                        this.CurrentDate = (DateTime)dateTime;
                    }

                    this.ActiveViewDefinition = resultView;
                }
            }
        }

        internal void UpdateCurrentVisibleRangeText()
        {
            // Formats the text using the control's Culture, or CurrentCulture when Culture is
            // null. With no active view the text becomes empty instead of keeping its old value.
            if (this.ActiveViewDefinitionInternal != null)
            {
                this.CurrentVisibleRangeText = this.ActiveViewDefinitionInternal.FormatVisibleRangeText((this.Culture ?? System.Globalization.CultureInfo.CurrentCulture).DateTimeFormat, this.VisibleRange.Start, this.VisibleRange.End, this.CurrentDate);
            }
            else
            {
                this.CurrentVisibleRangeText = string.Empty;
            }
        }

        internal override void OnInitializedInternal()
        {
            // Runs before the base initialization. If nothing set ActiveViewDefinition, the index
            // (default -1) picks it, which falls back to the first definition. The index is then
            // written back, so a definition assigned directly becomes its position, for example 1
            // for the second entry.
            if (this.ActiveViewDefinition == null)
            {
                this.UpdateActiveViewDefinition();
            }

            this.UpdateActiveViewDefinitionIndex();

            base.OnInitializedInternal();
        }

        internal AutomationPeer SetAutomationPeer()
        {
            // All three template children are looked up before the mode check. They are null if
            // the template has not been applied yet, and only the full peer uses them.
            FrameworkElement scheduleViewHeader = this.GetTemplateChild("ScheduleViewHeader") as FrameworkElement;
            AppointmentsPanel appointmentsPanel = this.GetTemplateChild("PART_ItemsHost") as AppointmentsPanel;
            TimeRulerPanel timeRulerPanel = this.GetTemplateChild("PART_TimeRulerPanel") as TimeRulerPanel;
            // Disabled gives no peer at all, Basic gives the base control's peer, and any other
            // mode gives the schedule view's own peer.
            switch (AutomationManager.AutomationMode)
            {
                case AutomationMode.Disabled:
                    return null;
                case AutomationMode.Basic:
                    return base.OnCreateAutomationPeer();
                default:
                    return new RadScheduleViewAutomationPeer(this, scheduleViewHeader, appointmentsPanel, timeRulerPanel);
            }
        }

        /// <summary>
        /// Updates the visibility of appointment navigation buttons.
        /// </summary>
        protected internal override void UpdateAppointmentNavigationButtonVisibility()
        {
            // With no active view the computed value is left as it was.
            if (this.ActiveViewDefinitionInternal == null)
            {
                return;
            }

            // Auto hides the buttons when HasAppointmentsInRange returns true for the visible
            // range (using the active view's LargeChangeInterval) and shows them otherwise. The
            // three checks are independent, so a value matching none of them leaves the computed
            // value unchanged.
            if (this.AppointmentNavigationButtonsVisibility == AppointmentNavigationButtonsVisibility.Auto)
            {
                this.ComputedAppointmentNavigationButtonsVisibility = this.HasAppointmentsInRange(this.VisibleRange as DateSpan, false, true, this.ActiveViewDefinitionInternal.LargeChangeInterval) ? Visibility.Collapsed : Visibility.Visible;
            }

            if (this.AppointmentNavigationButtonsVisibility == AppointmentNavigationButtonsVisibility.Never)
            {
                this.ComputedAppointmentNavigationButtonsVisibility = Visibility.Collapsed;
            }

            if (this.AppointmentNavigationButtonsVisibility == AppointmentNavigationButtonsVisibility.Always)
            {
                this.ComputedAppointmentNavigationButtonsVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Called when the <see cref="T:Telerik.Windows.Controls.ScheduleViewBase"/> object is initialized.
        /// </summary>
        /// <param name="e">
        /// The event data.
        /// </param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // Sets the StyleManager's default style key to this type after base initialization has
            // run.
            StyleManager.SetDefaultStyleKey(this, typeof(RadScheduleView));
        }

        /// <summary>
        /// Called when the <see cref="ScheduleViewBase.ActiveViewDefinition"/> property is changed.
        /// </summary>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        protected override void OnActiveViewDefinitionChanged(ViewDefinitionBase oldValue, ViewDefinitionBase newValue)
        {
            if (this.transitionControl != null)
            {
                // The animation direction comes from the two positions in the collection. Going
                // from index 2 to index 0 gives LeftToRight, and going from 0 to 2 gives
                // RightToLeft. A null or unlisted old view has index -1, so the first selection
                // always gives RightToLeft.
                FlowDirection direction = this.ViewDefinitions.IndexOf(oldValue) > this.ViewDefinitions.IndexOf(newValue) ? FlowDirection.LeftToRight : FlowDirection.RightToLeft;
                this.transitionControl.SetDirection(direction);

                // The animation is prepared before the base handler changes the view and started
                // after it, so the two calls surround the content change.
                this.transitionControl.PrepareAnimation();
            }

            base.OnActiveViewDefinitionChanged(oldValue, newValue);

            // Writes the new view's position into ActiveViewDefinitionIndex. If the new view is
            // not in the collection, the index becomes -1, and the index callback then resolves to
            // the first definition.
            this.UpdateActiveViewDefinitionIndex();

            if (this.transitionControl != null)
            {
                this.transitionControl.StartAnimation();
            }
        }

        /// <summary>
        /// Performs the visible range update.
        /// </summary>
        protected override void UpdateVisibleRange()
        {
            // The base call must run first so the text is formatted from the newly computed
            // VisibleRange.
            base.UpdateVisibleRange();

            this.UpdateCurrentVisibleRangeText();
        }

        /// <summary>
        /// Creates the automation peer for this control.
        /// </summary>
        /// <returns>The automation peer, or null when automation is disabled.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return this.SetAutomationPeer();
        }

        /// <summary>
        /// Registered only for RadScheduleView, so the cast is expected to succeed. It resolves the
        /// definition at the new index and then reports the old and new indices as the automation
        /// CurrentView change.
        /// </summary>
        private static void OnActiveViewDefinitionIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var scheduleView = d as RadScheduleView;
            scheduleView.UpdateActiveViewDefinition();

            AutomationPeerHalper.RaiseAutomationPropertyChanged(scheduleView, MultipleViewPatternIdentifiers.CurrentViewProperty, (int)e.OldValue, (int)e.NewValue);
        }

        private static void OnAppointmentNavigationButtonVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadScheduleView scheduleView = d as RadScheduleView;
            // Recomputes the visibility whenever the setting changes, using the current visible
            // range.
            scheduleView.UpdateAppointmentNavigationButtonVisibility();
        }

        private void OnViewDefinitionsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            // Before initialization only the automation event is raised; OnInitializedInternal
            // resolves the active view later. Afterwards the active view is resolved first and its
            // index is refreshed next, so removing the active definition moves to the stored index
            // or to the first item.
            if (this.IsInitialized)
            {
                this.UpdateActiveViewDefinition();
                this.UpdateActiveViewDefinitionIndex();
            }

            // The supported-views change is reported as position arrays sized by the changed item
            // counts. Adding two definitions reports [0, 1] as new and null as old.
            AutomationPeerHalper.RaiseAutomationPropertyChanged(
                this,
                MultipleViewPatternIdentifiers.SupportedViewsProperty,
                args.OldItems != null ? Enumerable.Range(0, args.OldItems.Count).ToArray() : null,
                args.NewItems != null ? Enumerable.Range(0, args.NewItems.Count).ToArray() : null);
        }

        private void UpdateCultureSpecificSettings()
        {
            this.navigationPicker = this.GetTemplateChild("PART_NavigationPicker") as RadDatePicker;
            if(this.navigationPicker != null)
            {
                // The picker uses LocalizationManager.DefaultCulture, while the range text uses
                // the control's Culture property.
                this.navigationPicker.Culture = LocalizationManager.DefaultCulture;
            }
            this.UpdateCurrentVisibleRangeText();
        }

        private void UpdateActiveViewDefinition()
        {
            // Resolution order: an index inside the collection picks that item; otherwise a
            // non-empty collection falls back to item 0; otherwise the active view is cleared. For
            // example, index 5 with three definitions picks the first one.
            if (0 <= this.ActiveViewDefinitionIndex && this.ActiveViewDefinitionIndex < this.ViewDefinitions.Count)
            {
                this.ActiveViewDefinition = this.ViewDefinitions[this.ActiveViewDefinitionIndex];
            }
            else if (0 < this.ViewDefinitions.Count)
            {
                this.ActiveViewDefinition = this.ViewDefinitions[0];
            }
            else
            {
                // SetCurrentValue changes the effective value without replacing any binding or
                // local value on ActiveViewDefinition.
                this.SetCurrentValue(ActiveViewDefinitionProperty, null);
            }
        }

        private void UpdateActiveViewDefinitionIndex()
        {
            if (this.ActiveViewDefinition != null)
            {
                // The index follows the active definition. With no active definition, a non-empty
                // collection leaves the index untouched, and only an empty collection resets it to
                // -1.
                this.ActiveViewDefinitionIndex = this.ViewDefinitions.IndexOf(this.ActiveViewDefinition);
            }
            else if (this.ViewDefinitions.Count == 0)
            {
                this.SetCurrentValue(ActiveViewDefinitionIndexProperty, -1);
            }
        }

        private void OnTransitionControlTransitionStatusChanged(object sender, TransitionStatusChangedEventArgs e)
        {
            // Hit testing is off only while a transition has the Started status; any other status
            // turns it back on, so input is ignored only during the animation.
            if (e.Status == TransitionStatus.Started)
            {
                this.transitionControl.IsHitTestVisible = false;
            }
            else
            {
                this.transitionControl.IsHitTestVisible = true;
            }
        }
    }
}
