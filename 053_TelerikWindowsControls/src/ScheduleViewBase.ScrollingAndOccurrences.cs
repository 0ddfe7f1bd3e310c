/*
 * Scrolls the schedule to an appointment or a time of day, builds the service provider that hands
 * this control and its helpers to other components, routes weak events, lists occurrences in view
 * order, and relays appointment selection changes to routed events and UI Automation. The
 * ScrollIntoView overloads all funnel into the three-argument one. In month view it turns the
 * item's date into a whole-day span and passes it to ScrollTimeRuler. ScrollTimeRuler divides the
 * time past the day start by EffectiveTicksPerPixel and writes HorizontalOffset or VerticalOffset
 * according to EffectiveOrientation. The static and instance helpers at the end gather and sort
 * occurrences, convert between time zones, and turn dates into pixel offsets and lengths for
 * layout.
 */
#region NamespaceDeclaration

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Telerik.Windows;
using Telerik.Windows.Controls.ScheduleView;
#endregion

namespace Telerik.Windows.Controls
{
    public partial class ScheduleViewBase : Control, ISupportInitialize, IReadOnlySettings,
        IGroupingConfigurationSettings, IDataSourceProvider, IDragDropSettings, IWeakEventListener, IObjectEditor<IAppointment>, IObjectEditor<Occurrence>, IObjectGenerator<IAppointment>, IDialogProvider, IOccurrenceIterationProvider, ISelectionAndCurrency, IScrollingSettings, IScrollingInfo, IServiceProviderHost, IScrollingServiceCore
    {
        /// <summary>
        /// Scrolls the container in which the appropriate item resides for the given appointment so it is visible.
        /// </summary>
        /// <param name="item">Appointment.</param>
        /// <param name="alignToTopLeft">If true, the item will be aligned to the top left instead of 
        /// scrolling the minimal possible amount of data for the item to become visible.</param>		
		/// <param name="resources">Resources that will be used to determine the grouping</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public void ScrollIntoView(object item, bool alignToTopLeft, IList resources)
        {
            // The item must be an IDateSpan. Any other type throws InvalidCastException here, and
            // a null item throws NullReferenceException when Start is read.
            var itemStart = ((IDateSpan)item).Start;

            // When grouping, the panel first brings the right resource group into view. Execution
            // then continues, so the time axis is scrolled below as well.
            if (this.IsGrouping && this.appointmentsPanel != null)
            {
                this.appointmentsPanel.ScrollIntoView(itemStart, resources, alignToTopLeft);
            }

            if (this.IsInMonthView)
            {
                // Day counts below are measured from this reference date returned by
                // PositioningHelper. The visible range is looked up for that reference date's day.
                DateTime itemToScroll = PositioningHelper.GetTimeToCompareWithIndexTree(itemStart);
                IDateSpan visibleRange = this.GetVisibleTimeSpan(itemToScroll.Date);

                TimeSpan timeSpan;
                // An item on or after the last visible day gets one extra day, so the span reaches
                // past the item's day. Example: reference date the 3rd and item on the 10th gives
                // 7 + 1 = 8 days.
                if (itemStart.Date >= visibleRange.End.Date && !alignToTopLeft)
                {
                    var daysDiff = itemStart.Date - itemToScroll;
                    timeSpan = TimeSpan.FromDays(daysDiff.Days + 1);
                }
                else
                {
                    // Otherwise the span is the plain whole-day difference, e.g. reference date
                    // the 3rd and item on the 5th gives 2 days.
                    timeSpan = TimeSpan.FromDays((itemStart.Date - itemToScroll).Days);
                }

                if (!alignToTopLeft)
                {
                    // An item on or before the first visible day forces top-left alignment, so
                    // scrolling back puts the item at the leading edge instead of the far edge.
                    alignToTopLeft = itemStart.Date <= visibleRange.Start.Date;
                }

                // Month view is handled entirely by ScrollTimeRuler. The return skips the
                // IDateSpan overload used by the other views.
                this.ScrollTimeRuler(timeSpan, alignToTopLeft);
                return;
            }


            // Non-month views. The cast above has already succeeded, so this conversion yields the
            // same date span.
            this.ScrollIntoView(item as IDateSpan, alignToTopLeft);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public void ScrollIntoView(object item)
        {
            // Defaults to minimal scrolling with no resources, so grouping uses the panel's own
            // choice of group.
            this.ScrollIntoView(item, false);
        }

        /// <summary>
        /// Scrolls the container in which the appropriate item resides for the given appointment so it is visible.
        /// </summary>
        /// <param name="item">Appointment.</param>		
        /// <param name="alignToTopLeft">If true, the item will be aligned to the top left instead of 
        /// scrolling the minimal possible amount of data for the item to become visible.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public void ScrollIntoView(object item, bool alignToTopLeft)
        {
            // The null resources value is passed on to appointmentsPanel.ScrollIntoView when
            // grouping.
            this.ScrollIntoView(item, alignToTopLeft, null);
        }

        /// <summary>
        /// Scrolls the current time ruler to the given time.
        /// </summary>		
        /// <param name="time">The time to align to the top left corner of the time ruler.</param>		
        /// <param name="alignToTopLeft">If true, the item will be aligned to the top left.instead of scrolling only with the
        /// minimal possible amount of data for the item to become visible.</param>

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public void ScrollTimeRuler(TimeSpan time, bool alignToTopLeft)
        {
            // Treats the time as a start time, so a time earlier than the day start is moved to
            // the next day.
            this.ScrollTimeRuler(time, alignToTopLeft, true);
        }

        /// <summary>
        /// Scrolls given time amount.
        /// </summary>		
        /// <param name="timeSpan">The time to scroll.</param>
        public void ScrollDuration(TimeSpan timeSpan)
        {
            bool isHorizontal = this.EffectiveOrientation == Orientation.Horizontal;
            // The pixel delta uses integer division, so any remainder below one pixel is dropped.
            // Example: 30 minutes is 18,000,000,000 ticks; at 300,000,000 ticks per pixel that
            // gives 60 pixels. A negative span scrolls backwards.
            long newPosition = timeSpan.Ticks / this.EffectiveTicksPerPixel;

            if (isHorizontal)
            {
                // Added to the current offset, so the scroll is relative to where the view already
                // is.
                this.HorizontalOffset += newPosition;
            }
            else
            {
                this.VerticalOffset += newPosition;
            }
        }

        /// <summary>
        /// Maps a time of day to a pixel distance from the day start along the time axis.
        /// scrollStart says whether the time is the start (true) or the end (false) of what should
        /// be shown.
        /// </summary>
        public void ScrollTimeRuler(TimeSpan time, bool alignToTopLeft, bool scrollStart)
        {
            bool isHorizontal = this.EffectiveOrientation == Orientation.Horizontal;

            // A start time before the day start belongs to the following day. Example: day start
            // 08:00 and time 02:00 becomes 1.02:00, which is 18 hours past the start.
            if (time < this.GetDayStartTime())
            {
                if (scrollStart)
                {
                    time = time.AddDays(1);
                }
            }

            // An end time at or before the day start also moves to the next day. An end exactly at
            // the day start therefore means the far edge of the previous day rather than offset 0.
            if (time <= this.GetDayStartTime() && !scrollStart)
            {
                time = time.AddDays(1);
            }

            // When scroll data is not ready, no offset changes. The adjusted time is kept in
            // oldTimeSpan instead.
            if (isTimeRulerScrollDataValid)
            {
                // Clamped at zero, so a time still before the day start maps to offset 0.
                long ticks = Math.Max(0, (time - this.GetDayStartTime()).Ticks);
                long distance = ticks / this.EffectiveTicksPerPixel;

                double extent = isHorizontal ? this.ExtentWidth : this.ExtentHeight;

                // The visible length along the time axis, excluding the headers.
                double viewportSize = (isHorizontal ? this.ViewportWidth : this.ViewportHeight) - this.HeadersLength;

                // Without alignment, this is the offset that places the time at the far edge of
                // the viewport.
                double requestedExtentPosition = distance - (alignToTopLeft ? 0 : viewportSize);

                double offset = isHorizontal ? this.HorizontalOffset : this.VerticalOffset;
                // If that offset lies before the current view, adding the viewport back yields the
                // time's own distance, so it lands at the leading edge. This correction is skipped
                // when grouped by date.
                if (requestedExtentPosition < offset && !this.IsGroupedByDate && !alignToTopLeft)
                {
                    requestedExtentPosition += viewportSize;
                }

                double newPosition = distance;

                // Example: distance 900 and viewport 400 give 500. At offset 100 the view scrolls
                // to 500, putting the time at the far edge. At offset 1000, 500 is below the
                // offset, so the value becomes 900.
                if (!alignToTopLeft && requestedExtentPosition > 0)
                {
                    newPosition = requestedExtentPosition > extent ? extent : requestedExtentPosition;
                }

                // Keeps the final offset within 0 and the extent.
                newPosition = Math.Max(0, Math.Min(extent, newPosition));

                if (!alignToTopLeft)
                {
                    // Strict bounds: a time already strictly inside the viewport causes no scroll.
                    // A time exactly at the leading edge still scrolls.
                    if (offset < distance && distance < offset + viewportSize)
                    {
                        // no need of scrolling

                        return;
                    }
                }

                if (isHorizontal)
                {
                    this.HorizontalOffset = newPosition;
                }
                else
                {
                    this.VerticalOffset = newPosition;
                }
            }
            else
            {
                this.oldTimeSpan = time;
            }
        }

       /// <summary>
       /// Creates a new provider on each call. Values such as the snap behavior, the slot
       /// generation behavior and the active view definition are captured as they are at that
       /// moment. Most entries register this control under one of its interfaces.
       /// </summary>
       public IServiceProvider GetServiceProvider()
        {
            var provider = new GeneralServiceProvider();
            provider.Register<IObjectEditor<IAppointment>>(this);
            provider.Register<IObjectEditor<Occurrence>>(this);
            provider.Register<IObjectGenerator<IAppointment>>(this);
            provider.Register<IDialogProvider>(this);
            provider.Register<IGroupingConfigurationSettings>(this);
            provider.Register<ICultureSettings>(new CultureSettings(this));
            provider.Register<IOccurrenceIterationProvider>(this);
            // The slot iteration service receives the provider while it is still being filled. The
            // later registrations end up in that same provider object.
            provider.Register<ISlotIterationService>(new SlotIterationService(new SlotIterationServiceSettings(this.PositioningData,
                provider, this.GetCurrentSlotGenerationBehavior())));
            provider.Register<TimerulerIterationService>(new TimerulerIterationService(this.PositioningData));
            provider.Register<GroupIterationService>(new GroupIterationService(this.PositioningData, this.PositioningData));
            provider.Register<Helpers.ReadOnlyHelper>(ReadOnlyHelper);
            provider.Register<ISelectionAndCurrency>(this);
            provider.Register<ISlotConvertor>(this.ActiveViewDefinitionInternal);
            provider.Register<IDataSourceProvider>(this);
            provider.Register<PositioningHelper>(this.PositioningHelper);
            provider.Register<IDragDropSettings>(this);
            provider.Register<IAppointmentSelectionHelper>(AppointmentSelectionHelper);
            provider.Register<ISnapService>(this.GetCurrentSnapBehavior());
            provider.Register<IScrollingSettings>(this);
            provider.Register<IScrollingService>(this.scrollingService);
            provider.Register<IScrollingInfo>(this);
            // A single SelectionSettings instance is shared by both the appointment and the slot
            // selection services.
            var selectionSettings = new SelectionSettings(this);
            provider.Register(new AppointmentSelectionService(selectionSettings));
            provider.Register(new SlotSelectionService(selectionSettings));
            provider.Register(new AppointmentItemsRenderingHelper(this));
            provider.Register<IRangeData>(this.PositioningData);
            return provider;
        }

        #region State management

        void ISupportInitialize.BeginInit()
        {
            // Marks the control as uninitialized while properties are set in a batch.
            this.isInitialized = false;
        }

        void ISupportInitialize.EndInit()
        {
            // The flag is set before OnInitializedInternal runs, so the group headers it
            // regenerates see the control as initialized.
            this.isInitialized = true;

            this.OnInitializedInternal();
        }

        #endregion

        /// <summary>
        /// Dispatches on the manager type and on the sender's identity. It returns true for handled
        /// events and false for anything else.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(CollectionChangedEventManager))
            {
                // A collection-changed event manager is expected to deliver
                // NotifyCollectionChangedEventArgs; this cast relies on that.
                var args = (NotifyCollectionChangedEventArgs)e;

                if (sender == this.ResourceTypesSource)
                {
                    this.OnResourcesTypesCollectionChanged(sender, args);
                    return true;
                }

                if (sender == this.GroupDescriptionsSource)
                {
                    this.OnGroupDescriptionsSourceCollectionChanged(sender, args);
                    return true;
                }

                if (sender == this.SpecialSlotsSource)
                {
                    this.SpecialSlotsCollectionChanged(sender, args);
                    return true;
                }
            }
            else if (managerType == typeof(PropertyChangedEventManager) && sender == this.ActiveViewDefinition)
            {
                this.OnViewDefinitionPropertyChanged((e as PropertyChangedEventArgs).PropertyName);
                return true;
            }
            else if (managerType == typeof(PropertyChangedEventManager) && sender is Slot)
            {
                // A property change on a highlighted slot remeasures the highlight panel, and a
                // change on any other slot remeasures the time ruler lines panel. In both cases
                // true is returned, even when the panel is null.
                if (this.HighlightedSlots != null && this.HighlightedSlots.Contains(sender as Slot))
                {
                    if (this.highlightPanel != null)
                    {
                        this.highlightPanel.InvalidateMeasure();
                    }
                }
                else if (this.timeRulerLinesPanel != null)
                {
                    this.timeRulerLinesPanel.InvalidateMeasure();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only one of the two sequences is non-empty, so the range works in either order. Example
        /// with order A B C D, start D and end B: the first sequence cuts at B, never finds D and
        /// is empty; the second cuts at D and skips to B, giving B C D. Union removes the duplicate
        /// when start equals end.
        /// </summary>
        IEnumerable<Occurrence> IOccurrenceIterationProvider.GetOccurrencesBetween(IOccurrence start, IOccurrence end)
        {
            IOccurrenceIterationProvider provider = this;
            return provider.GetOccurrencesTo(end)
                .SkipWhile(o => !DoesMatch(o, start))
                .Union(provider.GetOccurrencesTo(start).SkipWhile(o => !DoesMatch(o, end)));
        }

        IEnumerable<Occurrence> IOccurrenceIterationProvider.GetOccurrencesFrom(IOccurrence start)
        {
            // An unmatched start skips everything and yields an empty sequence.
            return ((IOccurrenceIterationProvider)this).GetOccurrences().SkipWhile(o => !DoesMatch(o, start));
        }

        IEnumerable<Occurrence> IOccurrenceIterationProvider.GetOccurrencesTo(IOccurrence end)
        {
            // The counterpart of GetOccurrencesFrom: the occurrences in view order up to and
            // including the one that matches end, or all of them when none matches.
            var occurrences = ((IOccurrenceIterationProvider)this).GetOccurrences().ToList();
            // The list is materialized so FindIndex can be used. Take(index + 1) keeps the
            // matching occurrence itself.
            int index = occurrences.FindIndex(o => DoesMatch(o, end));
            return index < 0 ? occurrences : occurrences.Take(index + 1);
        }

        IEnumerable<Occurrence> IOccurrenceIterationProvider.GetOccurrences()
        {
            // Flattens the current slot groups in group order, each group's occurrences in their
            // stored order.
            return GetAllOccurrences(this.GetCurrentAppointmentSlotGroupInfos());
        }

        void ISelectionAndCurrency.UpdateCurrentAppointment(IAppointment value)
        {
            // The data connection is moved to CurrentAppointment as it stands after the state
            // update, not to value directly.
            this.UpdateStateOnCurrentChanged(value);
            this.DataConnection.MoveCurrentTo(this.CurrentAppointment);
        }

        void ISelectionAndCurrency.NotifySelectionChanged(SelectionChangedEventArgs e)
        {
            // Appointment and slot selection are exclusive: once an appointment is selected, the
            // selected slot is cleared.
            if (this.SelectedAppointment != null)
            {
                this.SelectedSlot = null;
            }

            // Containers are updated, removed ones first, before the routed event is raised, so
            // handlers see the new container state.
            this.UnSelectedAppointmentContainers(e.RemovedItems);

            this.SelectedAppointmentContainers(e.AddedItems);

            // The incoming args are reused as the control's own AppointmentSelectionChangedEvent
            // with this control as the source.
            e.Source = this;
            e.RoutedEvent = ScheduleViewBase.AppointmentSelectionChangedEvent;
            this.OnAppointmentSelectionChanged(e);

            // Automation events are raised only when a peer already exists for this control.
            if (UIElementAutomationPeer.FromElement(this) != null)
            {
                if (AutomationPeerHalper.ListenerExists(AutomationEvents.SelectionItemPatternOnElementAddedToSelection) ||
                    AutomationPeerHalper.ListenerExists(AutomationEvents.SelectionItemPatternOnElementRemovedFromSelection))
                {
                    // Item-level selection events are raised for the containers of
                    // SelectedAppointment only.
                    foreach (var item in this.GetDisplayedAppointmentItems(this.SelectedAppointment))
                    {
                        AutomationPeerHalper.RaiseAutomationEvent(item);
                    }
                }

                if (AutomationPeerHalper.ListenerExists(AutomationEvents.PropertyChanged))
                {
                    // The array holds SelectedAppointments with the removed items taken out and
                    // the added ones joined in. Its containers are reported as the new value, and
                    // the containers of SelectedAppointments as the old value.
                    var oldItemsSelections = this.SelectedAppointments.Except(e.RemovedItems.Cast<IOccurrence>()).Union(e.AddedItems.Cast<IOccurrence>()).ToArray();
                    var oldAppointmentItems = this.SelectedAppointments.SelectMany(this.GetDisplayedAppointmentItems);
                    var newAppointmentItems = oldItemsSelections.SelectMany(this.GetDisplayedAppointmentItems);

                    AutomationPeerHalper.RaiseAutomationPropertyChanged(
                        this,
                        SelectionPatternIdentifiers.SelectionProperty,
                        newAppointmentItems.ToArray(),
                        oldAppointmentItems.ToArray()
                        );
                }
            }
        }

        #region Scrolling
        void IScrollingServiceCore.ScrollHorizontal(double offsetX)
        {
            // Both axes simply forward to scrollingService.
            this.scrollingService.ScrollHorizontal(offsetX);
        }

        void IScrollingServiceCore.ScrollVertical(double offsetY)
        {
            this.scrollingService.ScrollVertical(offsetY);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// A null element is ignored.
        /// </summary>
        internal static void EnsureElementStyle(FrameworkElement element, Style newStyle)
        {
            if (element != null)
            {
                element.SetStyleWithType(newStyle);
            }
        }

        /// <summary>
        /// Combines three sources: regular appointments, exceptions of recurring appointments, and
        /// the first part of open-ended recurrences. A null source yields an empty list. The result
        /// is sorted ascending by Start; List.Sort is unstable, so occurrences with equal starts
        /// have no fixed order.
        /// </summary>
        internal static List<Occurrence> GetAllSortedOccurrencesForGivenRange(IEnumerable appointmentSource, IDateSpan range, bool skipIntersectedWithTheRangeAppointments, bool moveForward, DateTimeInterval largeChangeInterval)
        {
            IEnumerable<Occurrence> allOccurrences = Enumerable.Empty<Occurrence>();

            if (appointmentSource != null)
            {
                IEnumerable<IAppointment> apps = appointmentSource.OfType<IAppointment>();

                allOccurrences = allOccurrences.Concat(GetAllOccurencesForRegularAppointments(range, apps));
                allOccurrences = allOccurrences.Concat(GetExceptionsForReccurringAppointments(range, apps));
                allOccurrences = allOccurrences.Concat(GetFirstPartOfOccurrencesWithNoEndDates(range, apps, moveForward, largeChangeInterval));

                if (skipIntersectedWithTheRangeAppointments)
                {
                    // When the flag is set, only occurrences lying fully inside the range are
                    // kept. The ToArray call materializes them once.
                    allOccurrences = allOccurrences.Where(occ => occ.Start >= range.Start && occ.End <= range.End).ToArray();
                }
            }

            List<Occurrence> occurrences = allOccurrences.ToList();
            occurrences.Sort((first, second) => Comparer<DateTime>.Default.Compare(first.Start, second.Start));
            return occurrences;
        }

        /// <summary>
        /// Collects elements of type T under the point across every hit. An ancestor shared by
        /// several hits is added once per hit, so duplicates are possible.
        /// </summary>
        internal static IEnumerable<T> GetElementsInHostCoordinates<T>(UIElement subtree, Point position) where T : UIElement
        {
            if (subtree == null)
            {
                return Enumerable.Empty<T>();
            }

            var elements = new List<T>(50);
            VisualTreeHelper.HitTest(subtree, null, r =>
            {
                var element = r.VisualHit as UIElement;

                var chunk = new List<UIElement>(50);
                // Walks from the hit up through UIElement parents and stops at the first parent
                // that is not a UIElement.
                while (element != null)
                {
                    if (element.Visibility == Visibility.Visible)
                    {
                        chunk.Add(element);
                    }
                    else
                    {
                        // A hidden element discards everything collected below it. Only visible
                        // ancestors above the nearest hidden one survive, and the hidden element
                        // itself is never added.
                        chunk.Clear();
                    }

                    element = VisualTreeHelper.GetParent(element) as UIElement;
                }

                elements.AddRange(chunk.OfType<T>());
                return HitTestResultBehavior.Continue;
            }, new PointHitTestParameters(position));

            return elements;
        }

        internal static IEnumerable<Occurrence> GetAllOccurrences(IEnumerable<AppointmentsHelper.AppointmentSlotGroupInfo> infos)
        {
            // Flattens the groups' occurrence infos down to their occurrences, preserving group
            // order.
            return infos.SelectMany(g => g.Occurrences.Select(oi => oi.Occurrence));
        }

        internal static DateTime ConvertDateTimeToOneTimeZoneFromAnother(DateTime originalDateTime, TimeZoneInfo timeZoneFrom, TimeZoneInfo timeZoneTo)
        {
            if (timeZoneTo != timeZoneFrom)
            {
                // The target offset is read at the instant shifted by the source offset, i.e. the
                // UTC clock reading. Example: from UTC+2 to UTC-5, 12:00 becomes 12:00 - (2h -
                // (-5h)) = 05:00.
                TimeSpan offsetFromDate = timeZoneFrom.GetUtcOffset(originalDateTime);
                TimeSpan offsetToDate = timeZoneTo.GetUtcOffset(originalDateTime - offsetFromDate);

                return originalDateTime - (offsetFromDate - offsetToDate);
            }

            return originalDateTime;
        }

        internal static IDateSpan ConvertDateSpanToOneTimeZoneFromAnother(IDateSpan originalDateSpan, TimeZoneInfo timeZoneFrom, TimeZoneInfo timeZoneTo)
        {
            if (timeZoneTo != timeZoneFrom)
            {
                // Start and end are converted separately, so a daylight-saving change between them
                // can alter the span's duration.
                return new DateSpan(ConvertDateTimeToOneTimeZoneFromAnother(originalDateSpan.Start, timeZoneFrom, timeZoneTo), ConvertDateTimeToOneTimeZoneFromAnother(originalDateSpan.End, timeZoneFrom, timeZoneTo));
            }

            return originalDateSpan;
        }

        internal static long GetOffset(
            DateTime date,
            long pixelLegth)
        {
            // The absolute pixel position of a date counted from tick 0, with integer division.
            return date.Ticks / pixelLegth;
        }

        /// <summary>
        /// The pixel distance between two dates. Each endpoint is rounded separately, and in
        /// trimming mode the non-working hours of each spanned day are removed.
        /// </summary>
        internal long GetOffset(
            DateTime rightDate,
            DateTime leftDate,
            long pixelLegth)
        {
            long timeToSubtract = 0;

            if (this.IsInTrimmingTimelineDaysMode)
            {
                long ticksToSubtractPerDay;
                int days;
                // Example: a day from 08:00 to 18:00 leaves 14 non-working hours per day. From Jan
                // 1 09:00 to Jan 3 10:00 that is 2 days, so 28 hours' worth of pixels are
                // subtracted.
                TimeSpan nonWorkingTicksPerDay = TimeSpan.FromHours(24) - (this.DayEndTimeCache - this.DayStartTimeCache);

                ticksToSubtractPerDay = nonWorkingTicksPerDay.Ticks;
                days = (rightDate.Date - leftDate.Date).Days;

                // Example: a day from 08:00 to 24:00 and a range ending Jan 2 00:00 counts 1 day,
                // which drops to 0. The midnight end then removes no extra hours.
                if (this.DayEndTimeCache == TimeSpan.FromHours(24) && rightDate.TimeOfDay == TimeSpan.FromHours(0))
                {
                    //the last day of the range ends at midnight which is not included in the trimmed timeline ranges
                    //we need to decrease the amount with 1 day.
                    days--;
                }

                timeToSubtract = days * ticksToSubtractPerDay / pixelLegth;
            }

            return GetOffset(rightDate, pixelLegth) - GetOffset(leftDate, pixelLegth) - timeToSubtract;
        }

        internal Point GetAppointmentTopLeft(IDateSpan appointment, DateTime date, double appointmentLength, int newIndex, long effectiveTicksPerPixel, bool isHorizontal)
        {
            var result = new Point();
            // In trimming mode the start is mapped to its visible start first, so a start inside
            // trimmed hours is positioned at a visible time.
            DateTime appStart = this.IsInTrimmingTimelineDaysMode ? this.GetVisibleStart(appointment.Start) : appointment.Start;

            if (!isHorizontal)
            {
                // Along the time axis only appointments starting at or after the given date are
                // offset. Earlier ones stay at 0.
                if (appStart >= date)
                {
                    result.Y = this.GetOffset(appStart, date, effectiveTicksPerPixel);
                }

                double width = appointmentLength;
                // Across the time axis, appointmentLength is the size of one lane, and newIndex
                // selects the lane.
                result.X = width * newIndex;
            }
            else
            {
                if (appStart >= date)
                {
                    result.X = this.GetOffset(appStart, date, effectiveTicksPerPixel);
                }

                double height = appointmentLength;
                result.Y = height * newIndex;
            }

            return result;
        }

        /// <summary>
        /// The panel length minus the gaps before the start and after the end within the group's
        /// window. Example at 10 pixels per hour with a 24-hour group and a 240-pixel panel:
        /// 08:00–12:00 gives 240 - 80 - 120 = 40.
        /// </summary>
        internal double GetAppointmentLength(IDateSpan roudedDateSpan, double appointmentPanelLength, DateTime groupStartDate, long effectiveTicksPerPixel, TimeSpan scheduleViewDuration)
        {
            var startDate = roudedDateSpan.Start;
            var endDate = roudedDateSpan.End;
            var groupEndDate = groupStartDate.Add(scheduleViewDuration);

            double extraSpaceInViewport = 0;
            if (startDate >= groupStartDate)
            {
                extraSpaceInViewport += this.GetOffset(startDate, groupStartDate, effectiveTicksPerPixel);
            }

            if(endDate <= groupEndDate)
            {
                extraSpaceInViewport += this.GetOffset(groupEndDate, endDate, effectiveTicksPerPixel);
            }

            return appointmentPanelLength - extraSpaceInViewport;
        }

        /// <summary>
        /// Runs prepareAction on each block with its group header. If a header is missing,
        /// InvalidatingOnMouseOver is turned off, the loop stops, the blocks are fetched again and
        /// every block is prepared in a second pass. Blocks handled before the stop are prepared
        /// twice, and in the second pass a header may still be null.
        /// </summary>
        internal void SafetyPrepareActionForBlocks(Func<IEnumerable<IDecorationBlock>> getBlocksFunc, Action<IDecorationBlock, GroupHeader> prepareAction)
        {
            bool notReflected = false;
            IEnumerable<IDecorationBlock> blocks = getBlocksFunc();
            foreach (var block in blocks)
            {
                var header = this.GetGroupHeader(block.GroupItemInfo);
                if (header == null)
                {
                    this.InvalidatingOnMouseOver = false;
                    notReflected = true;
                    break;
                }

                prepareAction(block, header);
            }

            if (notReflected)
            {
                blocks = getBlocksFunc();
                foreach (var block in blocks)
                {
                    var header = this.GetGroupHeader(block.GroupItemInfo);
                    prepareAction(block, header);
                }
            }
        }

        internal ITickProvider GetGroupTickLengthProvider()
        {
            // Non-timeline views use a fixed tick provider; timeline views ask their definition
            // for it.
            if (!(this.ActiveViewDefinition is TimelineViewDefinition))
            {
                return new FixedTickProvider(new DateTimeInterval(1, 0));
            }

            return (this.ActiveViewDefinition as TimelineViewDefinition).GetGroupTickLength();
        }

        internal IDateSpan GetEffectiveRange(IDateSpan visibleRange, bool includeWholeDay)
        {
            DateTime start = visibleRange.Start;
            DateTime end = visibleRange.End;

            if (includeWholeDay)
            {
                // Times of day lie within [0, 24h), so their difference is below one day. With
                // includeWholeDay, both ends therefore drop to midnight, e.g. the 10th 09:00–12th
                // 17:00 becomes the 10th 00:00–12th 00:00.
                if ((end.TimeOfDay.Subtract(start.TimeOfDay)) <= TimeSpan.FromDays(1))
                {
                    start = start.Date;
                    end = end.Date;
                }
            }

            return new DateSpan(start, end);
        }

        internal SlotGenerationBehavior GetCurrentSlotGenerationBehavior()
        {
            // With no cached view definition, a default behavior is created on each call.
            if (this.activeViewDefinitionCached == null)
            {
                return new SlotGenerationBehavior();
            }

            return this.activeViewDefinitionCached.SlotGenarationBehavior;
        }

        internal virtual void OnInitializedInternal()
        {
            this.RegenerateGroupHeaders();
        }

        internal DayOfWeek GetFirstDayOfWeek()
        {
            DayOfWeek? dayOfWeek = (this.ActiveViewDefinitionInternal == null) ? null : this.ActiveViewDefinitionInternal.FirstDayOfWeek;
            DayOfWeek calendarFirstDayOfWeek = (this.Culture ?? CultureInfo.InvariantCulture).DateTimeFormat.FirstDayOfWeek;

            // Precedence: the view definition's value, then the control's FirstDayOfWeek, then the
            // culture's calendar, with the invariant culture used when Culture is null.
            return dayOfWeek ?? this.FirstDayOfWeek ?? calendarFirstDayOfWeek;
        }

        internal bool IsDisplayed(AppointmentsHelper.OccurrenceInfo occurrenceInfo, out bool sameInstance)
        {
            bool result = false;
            AppointmentsHelper.OccurrenceInfo otherOccurrenceInfo;

            // special is keyed by appointment, so only one occurrence per appointment is recorded.
            if (this.special.TryGetValue(occurrenceInfo.Occurrence.Appointment, out otherOccurrenceInfo))
            {
                result = true;
            }

            // False when no entry exists, because the lookup leaves otherOccurrenceInfo null.
            sameInstance = occurrenceInfo == otherOccurrenceInfo;

            // When a different occurrence of the same appointment has a container and the new one
            // starts earlier, that container is recycled and false is returned. The earlier
            // occurrence can then be displayed in its place.
            if (!sameInstance && otherOccurrenceInfo != null && otherOccurrenceInfo.HasContainer && occurrenceInfo.Occurrence.Start < otherOccurrenceInfo.Occurrence.Start)
            {
                this.RecycleAppointmentItem(otherOccurrenceInfo.Container);
                result = false;
            }

            return result;
        }

        internal void TryFocusAndSelectSlot(Point position)
        {
            // Focus() is attempted only when IsTabStop is set and the control does not already
            // contain focus.
            bool needToFocus = this.IsTabStop && (this.ContainsFocus || this.Focus());
            bool isInEditMode = (this.inlineEditedAppointmentItem != null);

            if (needToFocus || isInEditMode)
            {
                // Inline editing permits selection even when focusing failed, but the position
                // must still pass the selection check on the time ruler lines panel.
                if (this.IsSelectionAllowed(false, this.timeRulerLinesPanel, position))
                {
                    this.SelectArea(position);
                }
            }
        }

        internal void DisplaySpecialOccurrence(AppointmentsHelper.OccurrenceInfo occurrenceInfo)
        {
            bool sameInstance;
            if (!this.IsDisplayed(occurrenceInfo, out sameInstance))
            {
                // Recorded only when the occurrence is not already displayed for its appointment.
                this.special.Add(occurrenceInfo.Occurrence.Appointment, occurrenceInfo);
            }
        }
        #endregion
    }
}
