/*
 * Displays one group level of a schedule view and lays out the appointment containers under it, as
 * one node in a tree of headers linked through Children and ParentGroup. Initialize builds the
 * appointment slot groups and the column count. Recalculate then measures the tree bottom-up into
 * CalculatedMinLength, and SetAvailableLength hands the final length back down, scaled by each
 * child's minimum. CalculateAppointmentItemRenderRectangle turns that length into occurrence
 * rectangles. The two GetAppointmentContainers methods realize the containers that fall in the
 * viewport and recycle the rest through the owning ScheduleView. Recycle undoes all of this so a
 * pooled header can be reused for another group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Telerik.Windows.Automation.Peers;
using Telerik.Windows.Controls.ScheduleView;
using Telerik.Windows.Controls.ScheduleView.Snapping;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a visual element within the <see cref="RadScheduleView"/> that displays group level header.
    /// </summary>
    public class GroupHeader : ContentControl
    {
        /// <summary>
        /// Dependency property of type bool representing whether the group is expanded.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(nameof(IsExpanded), typeof(bool), typeof(GroupHeader), new FrameworkPropertyMetadata(false, OnIsExpandedPropertyChanged));

        /// <summary>
        /// Read-only key for IsToday; each change reapplies the visual states so the template can
        /// switch between today and normal-day looks.
        /// </summary>
        private static readonly DependencyPropertyKey IsTodayPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("IsToday", typeof(bool), typeof(GroupHeader), new FrameworkPropertyMetadata(false, OnIsTodayPropertyChanged));

        /// <summary>
        /// Read-only key for Level, which starts at 1 until the owner assigns the header's depth.
        /// </summary>
        private static readonly DependencyPropertyKey LevelPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("Level", typeof(int), typeof(GroupHeader), new FrameworkPropertyMetadata(1));

        /// <summary>
        /// Read-only key for Orientation; a change re-reads margin, border and padding and
        /// remeasures once loaded, because every length here is taken along the orientation's main
        /// axis.
        /// </summary>
        private static readonly DependencyPropertyKey OrientationPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("Orientation", typeof(Orientation), typeof(GroupHeader), new FrameworkPropertyMetadata(ScheduleViewBase.DefaultOrientation, OnOrientationPropertyChanged));

        /// <summary>
        /// Read-only key for ExpandButtonVisibility, collapsed by default; MeasureInternal and
        /// GetAppointmentContainersForMonthView each rewrite it on every pass.
        /// </summary>
        private static readonly DependencyPropertyKey ExpandButtonVisibilityPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("ExpandButtonVisibility", typeof(Visibility), typeof(GroupHeader), new FrameworkPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Readonly dependency property of type int representing the level of the group.
        /// </summary>
        public static readonly DependencyProperty LevelProperty = LevelPropertyKey.DependencyProperty;

        /// <summary>
        /// Using a DependencyProperty as the backing store for Orientation. This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = OrientationPropertyKey.DependencyProperty;

        /// <summary>
        /// Read-only dependency property for determining the visibility of the expand button.
        /// </summary>
        public static readonly DependencyProperty ExpandButtonVisibilityProperty = ExpandButtonVisibilityPropertyKey.DependencyProperty;

        /// <summary>
        /// Read-only dependency property of type bool representing whether this instance is Today.
        /// </summary>
        public static readonly DependencyProperty IsTodayProperty = IsTodayPropertyKey.DependencyProperty;

        /// <summary>
        /// Command dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(GroupHeader), null);

        /// <summary>
        /// CommandParameter dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(GroupHeader), null);

        /// <summary>
        /// Largest column count over the slot groups and never below 1; it stays 1 whenever
        /// overlapping is allowed or there are no groups, and MeasureInternal multiplies it by the
        /// minimum appointment length.
        /// </summary>
        private int maxIntersectedAppointmentsCount;

        /// <summary>
        /// Cached copy of the view's overlapping flag; MeasureInternal compares it with the live
        /// value and rebuilds the columns when the two differ.
        /// </summary>
        private bool allowAppointmentsOverlapping = ScheduleViewBase.DefaultAllowAppointmentOverlapping;

        /// <summary>
        /// Slot groups with their occurrences and column counts; null until first initialized, an
        /// empty list for headers that are neither bottom level nor an all-day slots group.
        /// </summary>
        private List<AppointmentsHelper.AppointmentSlotGroupInfo> groups;

        /// <summary>
        /// Sum of both margins along the main axis, refreshed on each MeasureInternal.
        /// </summary>
        private double margin;

        /// <summary>
        /// Sum of both borders and paddings along the main axis, refreshed on each MeasureInternal.
        /// </summary>
        private double borderAndPadding;

        /// <summary>
        /// Margin plus border and padding; subtracted whenever a length is handed to children or
        /// used to place appointments, so content stays inside the chrome.
        /// </summary>
        private double margins;

        /// <summary>
        /// Length the stacked appointments need: minimum appointment length times the column count
        /// plus margins, or the stacked height measured while expanded.
        /// </summary>
        private double monthViewCalculatedLength;

        /// <summary>
        /// Length assigned by the parent; -1 means none has been assigned yet, in which case
        /// ActualCalculatedLength falls back to CalculatedMinLength.
        /// </summary>
        private double calculatedChildrenLength = -1d;

        /// <summary>
        /// Content length from the last measure pass (children's minimum lengths or the
        /// bottom-level length, plus margins) before the header's own desired size is applied;
        /// SetAvailableLength uses it as the base for proportional sharing.
        /// </summary>
        private double childrenCalculatedLength;

        /// <summary>
        /// Containers realized by the latest GetAppointmentContainers pass; each pass starts a
        /// fresh list.
        /// </summary>
        private List<AppointmentItem> appointmentItems = new List<AppointmentItem>();

        private List<GroupHeader> children = new List<GroupHeader>();

        /// <summary>
        /// Backing field for DataItemProxy, which also serves as the header's Content and
        /// DataContext.
        /// </summary>
        private GroupHeaderProxy dataItemProxy;

        /// <summary>
        /// Set once rectangles are computed for the current length; cleared when the assigned
        /// length changes, on Initialize and on Recycle, so the next container pass recomputes
        /// them.
        /// </summary>
        private bool appointmentItemRectanglesAreValid;

        /// <summary>
        /// Subscription to the group's item changes, kept so it can be disposed when the header is
        /// unhooked or recycled.
        /// </summary>
        private IDisposable groupItemsCollectionChangedHandler;

        static GroupHeader()
        {
            // Points the default style lookup at this type so the theme's GroupHeader style
            // applies rather than the ContentControl one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GroupHeader), new FrameworkPropertyMetadata(typeof(GroupHeader)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GroupHeader" /> class.
        /// </summary>
        public GroupHeader() => this.maxIntersectedAppointmentsCount = 1;

        /// <summary>
        /// Gets the level of the group.
        /// </summary>
        public int Level
        {
            get => (int)this.GetValue(LevelProperty);
            internal set => this.SetValue(LevelPropertyKey, value);
        }

        /// <summary>
        /// Gets or sets whether the value represents Today.
        /// </summary>
        public bool IsToday
        {
            get => (bool)this.GetValue(IsTodayProperty);
            internal set => this.SetValue(IsTodayPropertyKey, value);
        }

        /// <summary>
        /// Gets the items in the group at the different level.
        /// </summary>
        public ReadOnlyObservableCollection<object> Items
        {
            get
            {
                // Without Info there are no items; a new empty read-only collection is returned, a
                // different instance on each call.
                if (this.Info != null)
                {
                    return this.Info.Items;
                }

                return new ReadOnlyObservableCollection<object>(new ObservableCollection<object>());
            }
        }

        /// <summary>
        /// Gets or sets the command which is executed when the expand button is clicked.
        /// </summary>
        public ICommand Command
        {
            get { return (ICommand)this.GetValue(CommandProperty); }
            set { this.SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command parameter.
        /// </summary>
        public object CommandParameter
        {
            get { return this.GetValue(CommandParameterProperty); }
            set { this.SetValue(CommandParameterProperty, value); }
        }
        
        /// <summary>
        /// Gets the orientation of the item.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)this.GetValue(OrientationProperty); }
            internal set { this.SetValue(OrientationPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a item is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get { return (bool)this.GetValue(IsExpandedProperty); }
            set { this.SetValue(IsExpandedProperty, value); }
        }

        /// <summary>
        /// Gets the visibility of the expand button.
        /// </summary>
        public Visibility ExpandButtonVisibility
        {
            get { return (Visibility)this.GetValue(ExpandButtonVisibilityProperty); }
            private set { this.SetValue(ExpandButtonVisibilityPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets the ruler visible length.
        /// </summary>
        /// <value>
        /// The ruler visible length.
        /// </value>
        public double TimeRulerPixelLength { get; internal set; }
        
        /// <summary>
        /// Gets a value indicating whether this instance is the bottom level.
        /// </summary>
        public bool IsBottomLevel => this.Info is not null && this.Info.IsBottomLevel;

        /// <summary>
        /// Gets the key of the corresponding group.
        /// </summary>
        public object GroupKey => this.Info?.Group.Name;

        /// <summary>
        /// Gets the keys of the parent groups and the key of this group.
        /// </summary>
        public IEnumerable<object> ParentKeys => this.Info != null ? AppointmentsHelper.GetParentKeysAndSelf(this.Info, false) : Enumerable.Empty<object>();

        internal GroupHeaderProxy DataItemProxy
        {
            get
            {
                return this.dataItemProxy;
            }

            set
            {
                // One assignment feeds both Content and DataContext, so content templates and
                // bindings in the header's template see the same proxy.
                this.dataItemProxy = value;
                this.Content = value;
                this.DataContext = value;
            }
        }

        /// <summary>
        /// Group description for this header; IsBottomLevel, GroupKey, ParentKeys and the slot
        /// group lookup all read it, and it is null after Recycle.
        /// </summary>
        internal GroupItemInfo Info { get; set; }

        internal IEnumerable<AppointmentItem> AppointmentItems => this.appointmentItems;

        internal List<GroupHeader> Children => this.children;

        /// <summary>
        /// Owning view; the measuring, layout and recycling methods call into it directly, so it
        /// must be assigned before they run and stays null after Recycle.
        /// </summary>
        internal ScheduleViewBase ScheduleView { get; set; }

        /// <summary>
        /// Largest of the desired length and the content length from the last MeasureInternal; a
        /// parent sums these values from its children.
        /// </summary>
        internal double CalculatedMinLength { get; private set; }

        internal double CalculatedChildrenLength
        {
            get
            {
                return this.calculatedChildrenLength;
            }

            private set
            {
                // Only a real change clears the rectangle flag, so reassigning the same length
                // keeps the computed appointment rectangles.
                if (this.calculatedChildrenLength != value)
                {
                    this.calculatedChildrenLength = value;
                    this.appointmentItemRectanglesAreValid = false;
                }
            }
        }

        /// <summary>
        /// Never shorter than the measured minimum: with a minimum of 120 and an assigned 100 it
        /// yields 120, and before any assignment (-1) it yields the minimum.
        /// </summary>
        internal double ActualCalculatedLength => Math.Max(this.CalculatedMinLength, this.CalculatedChildrenLength);

        internal int IntersectedAppointmentsCount => this.maxIntersectedAppointmentsCount;

        /// <summary>
        /// Time ruler panel inside the header; its desired size along the main axis is taken off
        /// the viewport before appointments are tested against it.
        /// </summary>
        internal TimeRulerPanel TickPanel { get; set; }

        internal bool IsRecycled { get; set; }

        /// <summary>
        /// Header's arranged rectangle; a negative Top means it is partly scrolled out, which
        /// GetAppointmentContainers uses to shrink the tick panel allowance.
        /// </summary>
        internal Rect CalculatedRect { get; set; }

        /// <summary>
        /// Parent header, whose columns and containers are also refreshed when this header's items
        /// change.
        /// </summary>
        internal GroupHeader ParentGroup { get; set; }

        /// <inheritdoc />
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // States are applied without transitions so a freshly templated header shows its final
            // look at once.
            this.ChangeVisualState(useTransitions: false);
        }

        /// <summary>
        /// Writes the backing field directly so the rectangle flag is left as is; the next measure
        /// pass rebuilds both lengths.
        /// </summary>
        internal void InvalidateCalculatedSize()
        {
            this.calculatedChildrenLength = -1;
            this.CalculatedMinLength = 0;
        }

        /// <summary>
        /// Expects Info, and ScheduleView for bottom-level or all-day headers, to be set, since the
        /// column step asks the view for slot groups.
        /// </summary>
        internal void Initialize()
        {
            this.appointmentItemRectanglesAreValid = false;
            // Backing field written directly: the flag was cleared on the line above, so the
            // setter's invalidation is not needed.
            this.calculatedChildrenLength = -1;

            if (this.ScheduleView != null)
            {
                // Caching the view's flag here lets MeasureInternal detect a later change and
                // rebuild the columns only then.
                this.allowAppointmentsOverlapping = this.ScheduleView.AppointmentOverlappingActualValue;
            }

            this.InitializeColumnsAndUpdateMaxIntersectedAppointmentsCount();
        }

        /// <summary>
        /// Needs Info to be set; the returned handle is stored so RemoveCollectionChangedHandler
        /// can unsubscribe later.
        /// </summary>
        internal void AddCollectionChangedHandler()
        {
            CollectionViewGroup group = this.Info.Group;
            if (group != null)
            {
                INotifyCollectionChanged items = group.Items;

                this.groupItemsCollectionChangedHandler = items.RegisterCollectionChangedHandler(this.CollectionViewCollectionChanged);
            }
        }

        internal void RemoveCollectionChangedHandler()
        {
            // Disposes this header's subscription and then walks the children, so a single call
            // unhooks the whole subtree.
            this.groupItemsCollectionChangedHandler?.Dispose();

            this.children.ForEach(h =>
            {
                h.RemoveCollectionChangedHandler();
            });
        }

        /// <summary>
        /// Returns true when the header's minimum length changed, telling the caller the layout
        /// must run again.
        /// </summary>
        internal bool Recalculate(double maxBottomLevelDesiredLength) => this.MeasureInternal(maxBottomLevelDesiredLength);

        /// <summary>
        /// Month view layout: stacks each day's occurrences top to bottom, using a per-day table so
        /// multi-day bars push later items down on every day they cross; clips or hides what does
        /// not fit when collapsed, and when expanded records the tallest stack as the minimum
        /// length.
        /// </summary>
        internal List<AppointmentItem> GetAppointmentContainersForMonthView(IDateSpan visibleDateSpan, Rect viewport)
        {
            // Tallest running stack seen while expanded; stays 0 when collapsed, so the minimum
            // length is only rewritten in expanded mode.
            double maxLength = 0;
            // Rectangles are rebuilt lazily, once per change of the assigned length, before any of
            // them is read below.
            if (!this.appointmentItemRectanglesAreValid)
            {
                this.appointmentItemRectanglesAreValid = true;
                this.CalculateAppointmentItemRenderRectangle();
            }

            IRoundService snappingService = this.ScheduleView.PositioningHelper.RoundService;
            bool isHorizontal = this.Orientation == Orientation.Horizontal;

            // Fresh list each call; occurrences that are not re-added here get their containers
            // recycled further down.
            this.appointmentItems = new List<AppointmentItem>();

            Thickness borderThickness = this.BorderThickness;
            Thickness padding = this.Padding;
            // Only the trailing border and padding are taken off: with length 100, bottom border 1
            // and bottom padding 2 the cap is 97, and a viewport 80 high then gives 80.
            double borderThicknessAndPadding = isHorizontal ? borderThickness.Bottom + padding.Bottom : borderThickness.Right + padding.Right;
            double availableLength = Math.Max(0, Math.Min(isHorizontal ? viewport.Height : viewport.Width, this.ActualCalculatedLength - borderThicknessAndPadding));

            bool enableSimplyRecurrence = this.ScheduleView.EnableSimpleReccurrenceRendering;
            bool needExpand = this.ExpandButtonVisibility == Visibility.Visible;

            if (isHorizontal)
            {
                if (this.TickPanel != null)
                {
                    // Moves the viewport into the area below the tick panel and clamps at 0, so
                    // the intersection test below uses the same origin as the appointment
                    // rectangles.
                    viewport.Y = Math.Max(0, viewport.Y - this.TickPanel.DesiredSize.Height);
                    availableLength = Math.Max(0, availableLength - this.TickPanel.DesiredSize.Height);
                }

                // Trims the viewport's main-axis size to the usable length so items past it fail
                // the intersection test.
                viewport.Height = availableLength;
            }
            else
            {
                if (this.TickPanel != null)
                {
                    viewport.X = Math.Max(0, viewport.X - this.TickPanel.DesiredSize.Width);
                    availableLength = Math.Max(0, availableLength - this.TickPanel.DesiredSize.Width);
                }

                viewport.Width = availableLength;
            }

            foreach (AppointmentsHelper.AppointmentSlotGroupInfo group in this.groups)
            {
                var groupSpan = new DateSpan(group.Start.Value, group.End.Value);
                // A group whose span misses the visible range is never laid out; any containers
                // its occurrences hold are recycled.
                bool groupIsOutsideTheViewport = !groupSpan.IntersectsWith(visibleDateSpan);
                int occurrencesCount = group.Occurrences.Count;
                Rect previousAppointmentRect = Rect.Empty;
                double totalHeight = 0;
                // Maps each calendar day to the bottom edge of the last stacked appointment that
                // covers it, so items starting on a later day stack below multi-day bars.
                Dictionary<DateTime, double> lastAppointmentBottomForDateHashTable = new Dictionary<DateTime, double>();
                bool hasLongAppointments = false;
                bool isAppointmentSmallerThanMinAllowedHieght = false;

                // All-day appointments alone switch on the per-day tracking below, even when none
                // spans more than one day.
                if (group.Occurrences.Any(occ => occ.Occurrence.Appointment.IsAllDay()))
                {
                    hasLongAppointments = true;
                }

                AppointmentsHelper.OccurrenceInfo previousOccurrenceInfo = null;

                for (int i = 0; i < occurrencesCount; i++)
                {
                    AppointmentsHelper.OccurrenceInfo occurrenceInfo = group.Occurrences[i];
                    // Start date with the time dropped, used as the key of the per-day table.
                    var occurrenceDate = new DateTime(occurrenceInfo.Occurrence.Start.Year, occurrenceInfo.Occurrence.Start.Month, occurrenceInfo.Occurrence.Start.Day);
                    // With no previously placed occurrence the previous date is the minimum value,
                    // but the checks below also require a previous occurrence before they use it.
                    var previousOccurrenceDate = previousOccurrenceInfo != null ? new DateTime(previousOccurrenceInfo.Occurrence.Start.Year, previousOccurrenceInfo.Occurrence.Start.Month, previousOccurrenceInfo.Occurrence.Start.Day) : DateTime.MinValue;
                    int durationDays = this.GetDurationDays(occurrenceInfo.Occurrence);

                    if (durationDays > 1)
                    {
                        hasLongAppointments = true;
                    }

                    // When collapsed and the header is shorter than one minimum appointment, the
                    // occurrence is marked as not fitting and is skipped below.
                    if (!this.IsExpanded && availableLength < this.ScheduleView.MinAppointmentHeight)
                    {
                        isAppointmentSmallerThanMinAllowedHieght = true;
                    }

                    // On the first occurrence of a new day after a hidden one, the day's recorded
                    // bottom decides: less than a minimum appointment left, or none left at all,
                    // keeps it hidden and shows the expand button; otherwise rendering resumes.
                    if (isAppointmentSmallerThanMinAllowedHieght
                        && previousOccurrenceInfo != null
                        && previousOccurrenceDate < occurrenceDate)
                    {
                        if (lastAppointmentBottomForDateHashTable.ContainsKey(occurrenceDate)
                            && !this.IsExpanded
                            && lastAppointmentBottomForDateHashTable[occurrenceDate] < availableLength
                            && (availableLength - lastAppointmentBottomForDateHashTable[occurrenceDate]) < this.ScheduleView.MinAppointmentHeight)
                        {
                            needExpand = true;
                        }
                        else if (lastAppointmentBottomForDateHashTable.ContainsKey(occurrenceDate) && lastAppointmentBottomForDateHashTable[occurrenceDate] >= availableLength && !this.IsExpanded)
                        {
                            needExpand = true;
                        }
                        else
                        {
                            isAppointmentSmallerThanMinAllowedHieght = false;
                        }
                    }

                    // Hidden occurrences and those in groups outside the visible range skip layout
                    // and only release their containers.
                    if (!groupIsOutsideTheViewport && !isAppointmentSmallerThanMinAllowedHieght)
                    {
                        var occurrenceSpan = snappingService.GetAppointmentDateSpan(occurrenceInfo.Occurrence);
                        double minHeigth = this.ScheduleView.MinAppointmentHeight;

                        // Seeds a zero bottom for every day the occurrence covers, so the per-day
                        // lookups below find a key; a three-day occurrence starting on the 5th
                        // seeds the 5th, 6th and 7th.
                        if (hasLongAppointments)
                        {
                            for (int j = 0; j < durationDays; j++)
                            {
                                DateTime tempDate = occurrenceDate.AddDays(j);
                                if (!lastAppointmentBottomForDateHashTable.ContainsKey(tempDate))
                                {
                                    lastAppointmentBottomForDateHashTable[tempDate] = 0;
                                }
                            }
                        }

                        // Containers are created lazily; creating one can recompute rectangles,
                        // and an occurrence that then has no width is recycled and skipped.
                        if (!occurrenceInfo.HasContainer)
                        {
                            this.InitializeAppointmentContainer(occurrenceInfo);
                            Rect calculatedRect = occurrenceInfo.CalculatedRect;
                            if (calculatedRect.Width <= 0)
                            {
                                if (occurrenceInfo.HasContainer)
                                {
                                    this.RecycleAppointmentItem(occurrenceInfo.Container);
                                }

                                continue;
                            }

                            // Measured with the rectangle's width and unbounded height so the
                            // container's natural height is known before stacking.
                            occurrenceInfo.Container.Measure(new Size(occurrenceInfo.CalculatedRect.Width, double.PositiveInfinity));
                        }

                        Rect occurrenceCalculatedRect = occurrenceInfo.CalculatedRect;
                        if (occurrenceCalculatedRect.Width <= 0)
                        {
                            if (occurrenceInfo.HasContainer)
                            {
                                this.RecycleAppointmentItem(occurrenceInfo.Container);
                            }
                        }
                        else
                        {
                            AppointmentItem currentAppontmentContainer = occurrenceInfo.Container;

                            // An unset (NaN) container height means auto, so the minimum
                            // appointment height is used as its stacked length.
                            double appontmentContainerDesiredLength = double.IsNaN(currentAppontmentContainer.Height) ? this.ScheduleView.MinAppointmentHeight : currentAppontmentContainer.Height;
                            Rect occurrenceNewCalculatedRect = occurrenceInfo.CalculatedRect;
                            var bottom = 0.0;

                            // The first placed occurrence starts at 0; a new day continues from
                            // that day's recorded bottom and restarts the running total there; the
                            // same day sits right below the previous rectangle.
                            if (previousAppointmentRect != Rect.Empty)
                            {
                                if (previousOccurrenceDate < occurrenceDate)
                                {
                                    bottom = lastAppointmentBottomForDateHashTable[occurrenceDate];
                                    totalHeight = bottom;
                                }
                                else
                                {
                                    bottom = previousAppointmentRect.Height + previousAppointmentRect.Y;
                                }
                            }

                            // Records the new bottom on every covered day: placed at 20 with
                            // length 18, each of those days now reads 38.
                            if (hasLongAppointments)
                            {
                                for (int j = 0; j < durationDays; j++)
                                {
                                    DateTime tempDate = occurrenceDate.AddDays(j);
                                    lastAppointmentBottomForDateHashTable[tempDate] = bottom + appontmentContainerDesiredLength;
                                }
                            }

                            // X and width come from the arrange rectangle; only Y and height are
                            // replaced by the stacked values.
                            occurrenceInfo.CalculatedRect = new Rect(occurrenceNewCalculatedRect.X, bottom, occurrenceNewCalculatedRect.Width, appontmentContainerDesiredLength);
                            previousAppointmentRect = occurrenceInfo.CalculatedRect;
                            previousOccurrenceInfo = occurrenceInfo;

                            // When expanded every occurrence is kept; otherwise it must overlap
                            // the visible range and the trimmed, non-empty viewport.
                            bool occurrenceIsInViewport = this.IsExpanded
                                || (occurrenceSpan.IntersectsWith(visibleDateSpan) && viewport.Width > 0 && viewport.Height > 0 && occurrenceInfo.CalculatedRect.IntersectsWith(viewport));
                            // Recurring occurrences under simple recurrence rendering are handed
                            // to the view, and when it reports the occurrence as already
                            // displayed, its retained flag decides whether it stays.
                            bool isSpecialOccurrence = enableSimplyRecurrence && occurrenceIsInViewport && occurrenceInfo.Occurrence.Appointment.IsRecurring();
                            if (isSpecialOccurrence)
                            {
                                bool isDisplayed = this.ScheduleView.IsDisplayed(occurrenceInfo, out bool isRetained);
                                if (isDisplayed)
                                {
                                    occurrenceIsInViewport = isRetained;
                                }
                            }

                            if (occurrenceIsInViewport)
                            {
                                if (isSpecialOccurrence)
                                {
                                    this.ScheduleView.DisplaySpecialOccurrence(occurrenceInfo);
                                }

                                // Running stacked length for the current day, compared against the
                                // usable length.
                                totalHeight += occurrenceInfo.CalculatedRect.Height;
                                // Overflow while collapsed: the item is clipped to the space left
                                // and later items that day are hidden; usable 60 and total 75 with
                                // an item 25 tall leave it 10 tall.
                                if (totalHeight > availableLength && !this.IsExpanded)
                                {
                                    needExpand = true;

                                    occurrenceInfo.CalculatedRect = new Rect(occurrenceInfo.CalculatedRect.X, occurrenceInfo.CalculatedRect.Y, occurrenceInfo.CalculatedRect.Width, Math.Max(0, occurrenceInfo.CalculatedRect.Height - (totalHeight - availableLength)));
                                    isAppointmentSmallerThanMinAllowedHieght = true;
                                }
                                else if (this.IsExpanded)
                                {
                                    // While expanded the tallest stack becomes the new minimum
                                    // length, and the button stays visible so the header can be
                                    // collapsed again.
                                    if (totalHeight > maxLength)
                                    {
                                        maxLength = totalHeight;
                                    }

                                    if (maxLength > availableLength)
                                    {
                                        needExpand = true;
                                    }
                                }
                                else if (totalHeight < availableLength && (availableLength - totalHeight) < minHeigth)
                                {
                                    int check_next_appt_index = i + 1;

                                    if (check_next_appt_index < group.Occurrences.Count)
                                    {
                                        DateTime next_appointment_date = group.Occurrences[check_next_appt_index].Occurrence.Start;

                                        if (next_appointment_date.Day == occurrenceDate.Day)
                                        {
                                            needExpand = true;
                                        }
                                    }

                                    isAppointmentSmallerThanMinAllowedHieght = true;
                                }

                                // Snapshots before and after the add feed the automation events
                                // that report header item changes.
                                var previousContainers = this.appointmentItems.ToArray();
                                this.appointmentItems.Add(occurrenceInfo.Container);

                                var newContainers = this.appointmentItems.ToArray();

                                AutomationPeerHalper.RaiseAutomationPropertyChanged(this, TableItemPatternIdentifiers.RowHeaderItemsProperty, previousContainers, newContainers);

                                AutomationPeerHalper.RaiseAutomationPropertyChanged(this, TableItemPatternIdentifiers.ColumnHeaderItemsProperty, previousContainers, newContainers);
                            }
                            else if (occurrenceInfo.HasContainer)
                            {
                                this.RecycleAppointmentItem(occurrenceInfo.Container);
                            }
                        }
                    }
                    else if (occurrenceInfo.HasContainer)
                    {
                        this.RecycleAppointmentItem(occurrenceInfo.Container);
                    }
                }
            }

            // Expanded with content: the stacked height becomes the minimum length, so the next
            // measure gives this header room for every item.
            if (this.IsExpanded && maxLength != 0)
            {
                double size = maxLength;
                this.CalculatedMinLength = size;
                this.monthViewCalculatedLength = size;
            }

            // The button shows whenever any day overflowed or the expanded content exceeds the
            // usable length.
            if (!needExpand)
            {
                this.ExpandButtonVisibility = Visibility.Collapsed;
            }
            else
            {
                this.ExpandButtonVisibility = Visibility.Visible;
            }

            return this.appointmentItems;
        }

        /// <summary>
        /// Counts calendar days touched: 10:00 one day to 09:00 the next gives 1 + 1 = 2, while a
        /// non-all-day span from midnight to midnight of exactly 48 hours gives 2.
        /// </summary>
        internal int GetDurationDays(Occurrence occurrence)
        {
            int durationDays;
            durationDays = (occurrence.End.Date - occurrence.Start.Date).Days;

            var duration = occurrence.Duration();
            // Only whole-day spans starting at midnight on non-all-day appointments skip the extra
            // day; all-day events always get the end day added, so 48 hours from midnight counts
            // 3.
            if (duration.TotalHours % 24d == 0 && occurrence.Start.TimeOfDay == TimeSpan.FromHours(0) && !occurrence.Appointment.IsAllDayEvent)
            {
                return durationDays;
            }
            else
            {
                return durationDays + 1;
            }
        }

        /// <summary>
        /// Layout for views other than month stacking: keeps occurrences whose span meets the
        /// visible range, and in month view also requires their rectangle to be inside the viewport
        /// and within the header's inner length; all others are recycled.
        /// </summary>
        internal List<AppointmentItem> GetAppointmentContainers(IDateSpan visibleDateSpan, Rect viewport)
        {
            if (!this.appointmentItemRectanglesAreValid)
            {
                this.appointmentItemRectanglesAreValid = true;
                this.CalculateAppointmentItemRenderRectangle();
            }

            IRoundService snappingService = this.ScheduleView.PositioningHelper.RoundService;
            bool isHorizontal = this.Orientation == Orientation.Horizontal;

            bool isInMonthView = this.ScheduleView.IsInMonthView;

            this.appointmentItems = new List<AppointmentItem>();

            // Starts from the viewport's full main-axis size, before the tick panel is taken off.
            double availableLength = Math.Max(0, isHorizontal ? viewport.Height : viewport.Width);
            bool enableSimplyRecurrence = this.ScheduleView.EnableSimpleReccurrenceRendering;

            if (isHorizontal)
            {
                if (this.TickPanel != null)
                {
                    viewport.Y = Math.Max(0, viewport.Y - this.TickPanel.DesiredSize.Height);
                    // When the header is scrolled partly out (negative Top), only the visible part
                    // of the tick panel is taken off: a 30 high panel with Top -10 costs 20, and
                    // with Top -40 costs 0.
                    var tickPanelHeightWithEmptySpace = this.CalculatedRect.Top >= 0 ? this.TickPanel.DesiredSize.Height : Math.Max(0, this.TickPanel.DesiredSize.Height + this.CalculatedRect.Top);
                    availableLength = Math.Max(0, availableLength - tickPanelHeightWithEmptySpace);
                }

                viewport.Height = availableLength;
            }
            else
            {
                if (this.TickPanel != null)
                {
                    viewport.X = Math.Max(0, viewport.X - this.TickPanel.DesiredSize.Width);
                    availableLength = Math.Max(0, availableLength - this.TickPanel.DesiredSize.Width);
                }

                viewport.Width = availableLength;
            }

            foreach (AppointmentsHelper.AppointmentSlotGroupInfo group in this.groups)
            {
                var groupSpan = new DateSpan(group.Start.Value, group.End.Value);
                // Groups outside the visible range release their containers without any
                // per-occurrence test.
                bool groupIsOutsideTheViewport = !groupSpan.IntersectsWith(visibleDateSpan);

                foreach (AppointmentsHelper.OccurrenceInfo occurenceInfo in group.Occurrences)
                {
                    if (groupIsOutsideTheViewport)
                    {
                        if (occurenceInfo.HasContainer)
                        {
                            this.RecycleAppointmentItem(occurenceInfo.Container);
                        }

                        continue;
                    }

                    var occurrenceSpan = snappingService.GetAppointmentDateSpan(occurenceInfo.Occurrence);
                    bool occurrenceIsInViewport;

                    if (isInMonthView)
                    {
                        // Far edge of the rectangle along the main axis; with length 100 and
                        // margins 6 it must not pass 94, so items that would spill past the header
                        // are left out.
                        double appointmentRectRightOrBottom = !isHorizontal ? occurenceInfo.CalculatedRect.X + occurenceInfo.CalculatedRect.Width : occurenceInfo.CalculatedRect.Y + occurenceInfo.CalculatedRect.Height;
                        occurrenceIsInViewport = occurrenceSpan.IntersectsWith(visibleDateSpan)
                            && viewport.Width > 0
                            && viewport.Height > 0
                            && occurenceInfo.CalculatedRect.IntersectsWith(viewport)
                            && appointmentRectRightOrBottom <= this.ActualCalculatedLength - this.margins;
                    }
                    else
                    {
                        // Outside month view only the date span decides; the rectangle test is not
                        // applied.
                        occurrenceIsInViewport = occurrenceSpan.IntersectsWith(visibleDateSpan);
                    }

                    bool isSpecialOccurrence = enableSimplyRecurrence && occurrenceIsInViewport && occurenceInfo.Occurrence.Appointment.IsRecurring();
                    if (isSpecialOccurrence)
                    {
                        bool isDisplayed = this.ScheduleView.IsDisplayed(occurenceInfo, out bool isRetained);
                        if (isDisplayed)
                        {
                            occurrenceIsInViewport = isRetained;
                        }
                    }

                    if (occurrenceIsInViewport)
                    {
                        // A container is created only once an occurrence is known to be shown.
                        if (!occurenceInfo.HasContainer)
                        {
                            this.InitializeAppointmentContainer(occurenceInfo);
                        }

                        if (isSpecialOccurrence)
                        {
                            this.ScheduleView.DisplaySpecialOccurrence(occurenceInfo);
                        }

                        var previousContainers = this.appointmentItems.ToArray();
                        this.appointmentItems.Add(occurenceInfo.Container);

                        var newContainers = this.appointmentItems.ToArray();
                        AutomationPeerHalper.RaiseAutomationPropertyChanged(this, TableItemPatternIdentifiers.RowHeaderItemsProperty, previousContainers, newContainers);

                        AutomationPeerHalper.RaiseAutomationPropertyChanged(this, TableItemPatternIdentifiers.ColumnHeaderItemsProperty, previousContainers, newContainers);
                    }
                    else if (occurenceInfo.HasContainer)
                    {
                        this.RecycleAppointmentItem(occurenceInfo.Container);
                    }
                }
            }

            return this.appointmentItems;
        }

        /// <summary>
        /// Reports removal of all current containers to automation first, then returns them to the
        /// view and empties the list.
        /// </summary>
        internal void RecycleAppointmentItems()
        {
            AutomationPeerHalper.RaiseAutomationPropertyChanged(this, TableItemPatternIdentifiers.ColumnHeaderItemsProperty, this.appointmentItems.ToArray(), null);

            AutomationPeerHalper.RaiseAutomationPropertyChanged(this, TableItemPatternIdentifiers.RowHeaderItemsProperty, this.appointmentItems.ToArray(), null);

            foreach (AppointmentItem item in this.appointmentItems)
            {
                this.RecycleAppointmentItem(item);
            }

            this.appointmentItems.Clear();
        }

        /// <summary>
        /// Gives an empty sequence before the first Initialize, when no slot groups exist yet.
        /// </summary>
        internal IEnumerable<AppointmentsHelper.AppointmentSlotGroupInfo> GetCurrentAppointmentSlotGroupInfos()
        {
            return this.groups ?? Enumerable.Empty< AppointmentsHelper.AppointmentSlotGroupInfo>();
        }

        /// <summary>
        /// Distributes length top-down: this header keeps the full value, and a non-bottom header
        /// splits its inner length among children in proportion to their minimum lengths, recursing
        /// to the leaves.
        /// </summary>
        internal void SetAvailableLength(double availableLength, bool isHorizontal)
        {
            this.CalculatedChildrenLength = availableLength;

            if (!this.IsBottomLevel)
            {
                // The smaller of the measured minimum and the content length, with margins
                // removed, is the base that each child's share is scaled against.
                double min = Math.Min(this.CalculatedMinLength, this.childrenCalculatedLength);
                availableLength -= this.margins;
                min -= this.margins;

                double remainingAvailableLength = availableLength - min;

                // A single child gets the whole inner length without any proportional step.
                if (this.children.Count == 1)
                {
                    this.children[0].SetAvailableLength(availableLength, isHorizontal);
                    return;
                }

                foreach (GroupHeader child in this.children)
                {
                    double newAvailableLength = child.CalculatedMinLength;
                    // Minimum plus proportional extra: inner 200, base 100, children 40 and 60 get
                    // 40 + 0.4 × 100 = 80 and 60 + 0.6 × 100 = 120.
                    newAvailableLength += ((newAvailableLength / min) * remainingAvailableLength);

                    child.SetAvailableLength(newAvailableLength, isHorizontal);
                }
            }
        }

        /// <summary>
        /// Readies the header for reuse; containers and the tick panel are handed back while
        /// ScheduleView is still set, because both go through the view, which is cleared only
        /// afterwards.
        /// </summary>
        internal void Recycle()
        {
            this.ParentGroup = null;

            this.appointmentItemRectanglesAreValid = false;
            this.RemoveCollectionChangedHandler();
            // Clears the proxy's data and flags so a reused header shows nothing from its previous
            // group.
            this.DataItemProxy.Update(null);
            this.DataItemProxy.IsFirstDayOfWeek = false;
            this.DataItemProxy.IsLastDayOfWeek = false;
            this.DataItemProxy.WeekNumber = 0;

            this.RecycleAppointmentItems();
            this.RecycleTickPanel();

            this.ScheduleView = null;
            this.Info = null;
            this.TimeRulerPixelLength = 0;
            this.calculatedChildrenLength = -1;
            this.CalculatedMinLength = 0;
            this.children.Clear();
            // Runs after ScheduleView is cleared, so if the value changes the callback's
            // null-conditional call skips the remeasure.
            this.ClearValue(IsExpandedProperty);
        }

        internal void UpdateOrientation(bool isHorizontal)
        {
            this.Orientation = isHorizontal ? Orientation.Horizontal : Orientation.Vertical;
        }

        /// <summary>
        /// Hands the panel, null or not, back to the view's pool and forgets it; requires
        /// ScheduleView to be set.
        /// </summary>
        internal void RecycleTickPanel()
        {
            this.ScheduleView.RecycleTickPanel(this.TickPanel);
            this.TickPanel = null;
        }

        /// <summary>
        /// Date that groups this header, or null when there is no Info.
        /// </summary>
        internal DateTime? GetGroupbyDate()
        {
            if (this.Info is null)
            {
                return null;
            }

            return this.Info.GetGroupbyDate();
        }

        /// <summary>
        /// Height in horizontal orientation, width in vertical, matching the main axis used
        /// everywhere else.
        /// </summary>
        internal double DesiredLength(bool isHorizontal)
        {
            return isHorizontal ? this.DesiredSize.Height : this.DesiredSize.Width;
        }

        /// <summary>
        /// Computes rectangles for every occurrence: non-bottom headers lay out the all-day area
        /// across their children, while bottom-level headers use their inner length and one column
        /// per overlapping slot.
        /// </summary>
        internal void CalculateAppointmentItemRenderRectangle()
        {
            if (this.groups is null)
            {
                return;
            }

            if (!this.IsBottomLevel)
            {
                foreach (AppointmentsHelper.AppointmentSlotGroupInfo group in this.groups)
                {
                    // All-day rectangles use the all-day round service for splitting and the
                    // children's infos so a bar can span several child columns.
                    var columns = AppointmentsHelper.SplitToColumns(group, this.ScheduleView.PositioningHelper.AllDayAreaRoundService);

                    for (int i = 0; i < columns.Count; i++)
                    {
                        List<AppointmentsHelper.AppointmentSlotInfo> columnInfo = columns[i];

                        foreach (AppointmentsHelper.AppointmentSlotInfo appSlotInfo in columnInfo)
                        {
                            var pRect = this.ScheduleView.GetAllDayArrangeRect(appSlotInfo, i, this.CalculatedMinLength, group.Columns,
                                this.children.Select(gh => gh.Info).ToArray());

                            // Pairs each slot with its occurrence info by occurrence; slots with
                            // no match are not stored.
                            AppointmentsHelper.OccurrenceInfo occurenceInfo = group.Occurrences.FirstOrDefault(o => o.Occurrence == appSlotInfo.Occurrence);
                            if (occurenceInfo != null)
                            {
                                occurenceInfo.CalculatedRect = pRect;
                            }
                        }
                    }
                }

                return;
            }

            // Inner main-axis length: the assigned length, never below the minimum, without
            // margins.
            double mainAxisLength = this.ActualCalculatedLength;
            mainAxisLength -= this.margins;

            DateTime? groupbyDate = this.GetGroupbyDate();
            for (int i = 0; i < this.groups.Count; i++)
            {
                AppointmentsHelper.AppointmentSlotGroupInfo group = this.groups[i];
                var columns = AppointmentsHelper.SplitToColumns(group, this.ScheduleView.PositioningHelper.RoundService);
                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    List<AppointmentsHelper.AppointmentSlotInfo> columnInfo = columns[columnIndex];

                    for (int j = 0; j < columnInfo.Count; j++)
                    {
                        AppointmentsHelper.AppointmentSlotInfo appSlotInfo = columnInfo[j];
                        Rect pRect = this.ScheduleView.GetArrangeRect(appSlotInfo, groupbyDate, columnIndex, mainAxisLength, group.Columns);
                        AppointmentsHelper.OccurrenceInfo occurenceInfo = group.Occurrences.FirstOrDefault(o => o.Occurrence == appSlotInfo.Occurrence);
                        if (occurenceInfo != null)
                        {
                            // While expanded with custom sizes, Y and height from month-view
                            // stacking are kept and only X and width are refreshed, so recomputing
                            // does not undo the stacking.
                            if (this.IsExpanded && this.ScheduleView.AllowCustomAppointmentSize && occurenceInfo.CalculatedRect != Rect.Empty && occurenceInfo.CalculatedRect.Width != 0)
                            {
                                Rect originalRect = occurenceInfo.CalculatedRect;
                                occurenceInfo.CalculatedRect = new Rect(pRect.X, originalRect.Y, pRect.Width, originalRect.Height);
                            }
                            else
                            {
                                occurenceInfo.CalculatedRect = pRect;
                            }
                        }

                        // An already realized container for the same occurrence is pointed at the
                        // updated info so it arranges at the new rectangle.
                        AppointmentItem api = this.appointmentItems.FirstOrDefault(_ => _.OccurrenceInfo.Occurrence == occurenceInfo.Occurrence);
                        if (api != null)
                        {
                            api.OccurrenceInfo = occurenceInfo;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized" /> event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The style key is chosen after base initialization so the theme set on this element
            // picks the default style.
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(StyleManager.GetTheme(this), typeof(GroupHeader));
        }

        /// <summary>
        /// Updates common visual states.
        /// </summary>
        protected virtual void ChangeVisualState(bool useTransitions)
        {
            // Orientation state is set first; the day group below then tries an
            // orientation-specific state before the generic one.
            if (this.Orientation == Orientation.Horizontal)
            {
                this.GoToState(useTransitions, "Horizontal");
            }
            else
            {
                this.GoToState(useTransitions, "Vertical");
            }

            if (this.IsToday)
            {
                if (this.Orientation == Orientation.Horizontal)
                {
                    this.GoToState(useTransitions, "TodayHorizontal", "Today");
                }
                else
                {
                    this.GoToState(useTransitions, "Today");
                }
            }
            else
            {
                if (this.Orientation == Orientation.Horizontal)
                {
                    this.GoToState(useTransitions, "NormalDayHorizontal", "NormalDay");
                }
                else
                {
                    this.GoToState(useTransitions, "NormalDay");
                }
            }
        }

        /// <summary>
        /// Executes the VSM state change considering a list of states that the control supports.
        /// </summary>
        /// <param name="useTransitions">Determines if the control should def to use visual state transitions; when set to false, the control will skip playing transitions on this state change.</param>
        /// <param name="stateNames">An array of states that the control supports. States corresponding to the first item in the array that is supported by the current Visual State Manager instance will be applied.</param>
        protected void GoToState(bool useTransitions, params string[] stateNames)
        {
            // Tries each name in order and stops at the first state the template defines, which
            // makes later names fallbacks.
            if (stateNames != null)
            {
                foreach (string name in stateNames)
                {
                    if (VisualStateManager.GoToState(this, name, useTransitions))
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns><see cref="T:System.Windows.Automation.Peers.AutomationPeer" /> object for a <see cref="Telerik.Windows.Controls.GroupHeader" /> object.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            // Disabled mode exposes no peer, Enabled uses the default peer, and any other mode
            // uses the dedicated header peer.
            return AutomationManager.AutomationMode switch
            {
                AutomationMode.Disabled => null,
                //using the default peer
                AutomationMode.Enabled => base.OnCreateAutomationPeer(),
                _ => new GroupHeaderAutomationPeer(this),
            };
        }

        /// <summary>
        /// Any change of IsToday reapplies the visual states with transitions.
        /// </summary>
        private static void OnIsTodayPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is GroupHeader header)
            {
                header.ChangeVisualState(useTransitions: true);
            }
        }

        private static void OnOrientationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GroupHeader groupHeader = d as GroupHeader;
            // Margin, border and padding are re-read and measure invalidated only once loaded; the
            // visual states are reapplied in either case.
            if (groupHeader != null && groupHeader.IsLoaded)
            {
                groupHeader.InvalidateProperty(FrameworkElement.MarginProperty);
                groupHeader.InvalidateProperty(Control.BorderThicknessProperty);
                groupHeader.InvalidateProperty(Control.PaddingProperty);
                groupHeader.InvalidateMeasure();
            }

            groupHeader.ChangeVisualState(useTransitions: true);
        }

        private static void OnIsExpandedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is GroupHeader header)
            {
                // Expanding or collapsing changes this header's minimum length, so the owning view
                // remeasures all headers.
                header.ScheduleView?.RemeasureGroupHeaders();

                bool expanded = (bool)e.NewValue;
                // The old automation state is the opposite of the new value, so listeners receive
                // a collapsed-to-expanded or expanded-to-collapsed change.
                AutomationPeerHalper.RaiseAutomationPropertyChanged(header, ExpandCollapsePatternIdentifiers.ExpandCollapseStateProperty, expanded ? ExpandCollapseState.Collapsed : ExpandCollapseState.Expanded, expanded ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed);
            }
        }

        /// <summary>
        /// Fetches slot groups from the view for bottom-level headers and for all-day slot headers
        /// (non-bottom, all-day area shown, first child named by a DateTime), then derives the
        /// column count.
        /// </summary>
        private void InitializeColumnsAndUpdateMaxIntersectedAppointmentsCount()
        {
            bool isAppointmentsGroupHeader = this.IsBottomLevel;

            bool isAllDayAreaSlotsGroup = !isAppointmentsGroupHeader
                && this.ScheduleView.PositioningHelper.ShowAllDayArea
                && this.children.Any()
                && this.children.First().Info.Name is DateTime;


            if (isAppointmentsGroupHeader || isAllDayAreaSlotsGroup)
            {
                this.groups = this.ScheduleView.GetAppointmentSlotGroupInfos(this.Info, isAllDayAreaSlotsGroup);
            }
            else
            {
                this.groups = new List<AppointmentsHelper.AppointmentSlotGroupInfo>();
            }

            // Column count for layout: groups with 1, 3 and 2 columns give 3; overlapping allowed
            // or no groups give 1.
            this.maxIntersectedAppointmentsCount = this.allowAppointmentsOverlapping || !this.groups.Any()
                ? 1
                : Math.Max(1, this.groups.Max(gi => gi.Columns));

            if (isAllDayAreaSlotsGroup)
            {
                // An all-day header can only raise the view's shared maximum, never lower it, so
                // the tallest all-day area wins.
                this.ScheduleView.MaxIntersectedAppointmentsCount = Math.Max(this.ScheduleView.MaxIntersectedAppointmentsCount, this.maxIntersectedAppointmentsCount);
            }
        }

        /// <summary>
        /// Minimum height in horizontal orientation, minimum width in vertical, or 0 without a
        /// view.
        /// </summary>
        private double AppointmentLength(bool isHorizontal)
        {
            if (this.ScheduleView is not null)
            {
                return isHorizontal ? this.ScheduleView.MinAppointmentHeight : this.ScheduleView.MinAppointmentWidth;
            }

            return 0;
        }

        /// <summary>
        /// Measures bottom-up: leaves size from columns times minimum appointment length, parents
        /// sum their children's minimum lengths; adds margins and the desired size, then reports
        /// whether the minimum changed.
        /// </summary>
        private bool MeasureInternal(double headerLength)
        {
            bool isHorizontal = this.Orientation == Orientation.Horizontal;

            if (this.ScheduleView is not null)
            {
                // A change of the view's overlapping setting changes the column count, so columns
                // are rebuilt before sizing.
                if (this.allowAppointmentsOverlapping != this.ScheduleView.AppointmentOverlappingActualValue)
                {
                    this.allowAppointmentsOverlapping = this.ScheduleView.AppointmentOverlappingActualValue;
                    this.InitializeColumnsAndUpdateMaxIntersectedAppointmentsCount();
                }
            }

            this.margin = this.GetMargin(isHorizontal);
            this.borderAndPadding = this.GetBorderThicknessAndPadding(isHorizontal);
            this.margins = this.margin + this.borderAndPadding;

            double desiredLength = this.DesiredLength(isHorizontal);

            double h = this.CalculatedMinLength;
            double d = 0;

            this.monthViewCalculatedLength = 0;

            // Expansion counts here only when the view allows custom appointment sizes.
            bool expanded = this.IsExpanded && this.ScheduleView.AllowCustomAppointmentSize;

            if (this.IsBottomLevel)
            {
                double appointmentLength = this.AppointmentLength(isHorizontal);
                // Example: minimum appointment height 20 with 3 columns needs 60 before margins.
                this.monthViewCalculatedLength = appointmentLength * this.maxIntersectedAppointmentsCount;

                if (expanded)
                {
                    DateTime? groupbyDate = this.GetGroupbyDate();
                    IDateSpan visibleDateSpan = this.ScheduleView.GetVisibleTimeSpan(groupbyDate);
                    
                    // Runs the stacking pass with an empty viewport only to get the stacked
                    // height, which replaces the column-based estimate.
                    this.GetAppointmentContainersForMonthView(visibleDateSpan, new Rect());
                }

                // In month view content longer than the offered length shows the expand button;
                // other views never show it here.
                bool needExpand = this.ScheduleView.IsInMonthView && this.monthViewCalculatedLength > headerLength;
                if (needExpand)
                {
                    this.ExpandButtonVisibility = Visibility.Visible;
                }
                else
                {
                    this.ExpandButtonVisibility = Visibility.Collapsed;
                }

                bool setMonthViewCalculatedLength = !needExpand || this.IsExpanded;
                double maxLength = double.IsNaN(this.monthViewCalculatedLength) ? headerLength : Math.Max(headerLength, this.monthViewCalculatedLength);
                // Collapsed overflowing headers keep the offered length and clip; otherwise it
                // grows to the content: offered 50 with 60 needed gives 50 collapsed or 60
                // expanded.
                d = setMonthViewCalculatedLength ? maxLength : headerLength;
            }
            else
            {
                // Children are measured first so their minimum lengths are current before the sum
                // below.
                foreach (GroupHeader header in this.Children)
                {
                    header.Recalculate(headerLength);
                }

                d = this.Children.Sum(child => child.CalculatedMinLength);
            }

            d += this.margins;
            // Margins are added to both, so the content length here and the expanded length
            // compare on the same footing.
            this.monthViewCalculatedLength += this.margins;

            this.childrenCalculatedLength = d;
            // The header's own desired size is a floor: 56 of content with a desired 70 gives 70.
            this.CalculatedMinLength = Math.Max(desiredLength, d);

            // Compares with the minimum saved before this pass so callers can repeat layout only
            // when something moved.
            if (h != this.CalculatedMinLength)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Along the main axis only: top and bottom in horizontal orientation, left and right in
        /// vertical.
        /// </summary>
        private double GetMargin(bool isHorizontal)
        {
            Thickness margin = this.Margin;

            return isHorizontal ? margin.Top + margin.Bottom : margin.Left + margin.Right;
        }

        /// <summary>
        /// Border and padding on both sides along the main axis, added together.
        /// </summary>
        private double GetBorderThicknessAndPadding(bool isHorizontal)
        {
            Thickness borderThickness = this.BorderThickness;
            Thickness padding = this.Padding;

            return isHorizontal ? borderThickness.Top + borderThickness.Bottom + padding.Top + padding.Bottom : borderThickness.Left + borderThickness.Right + padding.Left + padding.Right;
        }

        private void RecycleAppointmentItem(AppointmentItem appointmentItem) => this.ScheduleView.RecycleAppointmentItem(appointmentItem);

        /// <summary>
        /// Gets a container from the view; if no rectangle exists yet, computes rectangles and asks
        /// for a remeasure (unless expanded with custom sizes), then updates the start/end
        /// indicators and decorator markers.
        /// </summary>
        private void InitializeAppointmentContainer(AppointmentsHelper.OccurrenceInfo occurrenceInfo)
        {
            AppointmentItem appointmentContainer = this.ScheduleView.GetAppointmentContainer(occurrenceInfo);

            if (occurrenceInfo.CalculatedRect.IsEmpty)
            {
                this.CalculateAppointmentItemRenderRectangle();
                if (!this.ScheduleView.AllowCustomAppointmentSize || !this.IsExpanded)
                {
                    this.ScheduleView.RemeasureGroupHeaders();
                }
            }

            DateTime? groupbyDate = this.GetGroupbyDate();
            IRoundService roundService = this.ScheduleView.PositioningHelper.RoundService;
            var occurrenceSpan = roundService.GetAppointmentDateSpan(occurrenceInfo.Occurrence);

            if (groupbyDate.HasValue)
            {
                // For date-grouped headers the ruler starts at the group date plus the day start
                // and lasts the view's duration; indicators show where the occurrence runs past
                // it.
                var timeRulerStart = groupbyDate.Value + this.ScheduleView.DayStartTimeCache;
                var duration = this.ScheduleView.GetDuration();
                var timeRulerSpan = new DateSpan(timeRulerStart, timeRulerStart + duration);
                appointmentContainer.UpdateStartEndIndicatorsVisibility(timeRulerSpan);
            }
            else
            {
                IDateSpan visibleTimeSpan = this.ScheduleView.VisibleRange;

                // In timeline day-trimming mode the occurrence's own trimmed span is used instead
                // of the visible range.
                if (this.ScheduleView.IsInTrimmingTimelineDaysMode)
                {
                    IRoundService roundServiceTimelineTrimmingDays = this.ScheduleView.PositioningHelper.TimelineTrimmingDaysService;
                    visibleTimeSpan = roundServiceTimelineTrimmingDays.GetAppointmentDateSpan(occurrenceInfo.Occurrence);
                }

                appointmentContainer.UpdateStartEndIndicatorsVisibility(visibleTimeSpan);
            }

            // Markers use the span rounded by the main round service and the header's orientation.
            appointmentContainer.UpdateDecoratorMarkerProperties(occurrenceSpan, this.Orientation == Orientation.Horizontal);
        }

        /// <summary>
        /// Item changes can alter slot groups for this header and its parent (the all-day level),
        /// so both rebuild columns, the view remeasures, and both drop their containers for the
        /// next pass to recreate.
        /// </summary>
        private void CollectionViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.InitializeColumnsAndUpdateMaxIntersectedAppointmentsCount();

            if (this.ParentGroup != null)
            {
                this.ParentGroup.InitializeColumnsAndUpdateMaxIntersectedAppointmentsCount();
            }

            this.ScheduleView.RemeasureGroupHeaders();

            this.RecycleAppointmentItems();

            if (this.ParentGroup != null)
            {
                this.ParentGroup.RecycleAppointmentItems();
            }
        }
    }
}
