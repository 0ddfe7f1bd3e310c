/*
 * Prepares the schedule view's visual containers (week headers, group headers and appointment
 * items) and routes layout values through the active view definition, falling back to fixed
 * defaults when none is set. Appointments are filtered at two levels: an appointment filter, then
 * an occurrence filter that also sorts items into either the all-day area or the timed area.
 * GetAppointmentSlotGroupInfos uses both filters to build the sorted slot data for one group.
 * Navigation helpers move CurrentDate by the view's large-change interval or jump to the nearest
 * occurrence outside the visible range. Static dependency-property callbacks forward viewport,
 * pixel-length, selection, tooltip and time-zone changes to instance methods that recompute pixel
 * length, invalidate calculations or regenerate headers.
 */
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Telerik.Windows.Automation.Peers;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ScheduleView.Snapping;
    using Telerik.Windows.Input;
    using Telerik.Windows.Input.Touch;
    using Telerik.Windows.Media;
    using Telerik.Windows.Controls.ScheduleView;
    using System.Windows.Media.Animation;

    public partial class ScheduleViewBase : Control, ISupportInitialize, IReadOnlySettings, IGroupingConfigurationSettings, IDataSourceProvider, IDragDropSettings, IWeakEventListener, IObjectEditor<Telerik.Windows.Controls.ScheduleView.IAppointment>, IObjectEditor<Telerik.Windows.Controls.ScheduleView.Occurrence>, IObjectGenerator<Telerik.Windows.Controls.ScheduleView.IAppointment>, IDialogProvider, IOccurrenceIterationProvider, ISelectionAndCurrency, IScrollingSettings, IScrollingInfo, IServiceProviderHost, IScrollingServiceCore
    {
        /// <summary>
        /// Checks three sources in turn: occurrences of regular appointments, exceptions of
        /// recurring appointments, then the first occurrences of recurrences with no end date. It
        /// returns at the first match. When skipIntersectedWithTheRangeAppointments is true, an
        /// occurrence counts only if it lies fully inside range; otherwise any returned occurrence
        /// counts. With no AppointmentsSource the answer is false.
        /// </summary>
        internal bool HasAppointmentsInRange(IDateSpan range, bool skipIntersectedWithTheRangeAppointments, bool moveForward, DateTimeInterval interval)
        {
            if (this.AppointmentsSource != null)
            {
                // Items in the source that don't implement IAppointment are dropped here and never
                // reach the lookups below.
                var appointments = this.AppointmentsSource.OfType<IAppointment>();
                var regularAppointmentsOccurrences = GetAllOccurencesForRegularAppointments(range, appointments);
                // Example with the skip flag set and a 09:00–10:00 range: an occurrence
                // 08:30–09:30 is rejected because it starts before range.Start, while 09:15–09:45
                // counts.
                if (regularAppointmentsOccurrences.Where(occ => !skipIntersectedWithTheRangeAppointments 
                    || (skipIntersectedWithTheRangeAppointments && occ.Start >= range.Start && occ.End <= range.End)).Any())
                {
                    return true;
                }
                var reccuringExceptions = GetExceptionsForReccurringAppointments(range, appointments);
                if (reccuringExceptions.Where(occ => !skipIntersectedWithTheRangeAppointments
                    || (skipIntersectedWithTheRangeAppointments && occ.Start >= range.Start && occ.End <= range.End)).Any())
                {
                    return true;
                }
                // moveForward and interval are used only by this last lookup, which is reached
                // only when the two earlier sources found nothing.
                var firstPartOfreccuringAppointments = GetFirstPartOfOccurrencesWithNoEndDates(range, appointments, moveForward, interval);
                return firstPartOfreccuringAppointments.Where(occ => !skipIntersectedWithTheRangeAppointments
                    || (skipIntersectedWithTheRangeAppointments && occ.Start >= range.Start && occ.End <= range.End)).Any();
            }
            return false;
        }

        /// <summary>
        /// Week headers carry no GroupItemInfo and no parent, sit at level 0 and are never marked
        /// as today. Their name is built by the active view definition from the culture, the week's
        /// dates and the week number.
        /// </summary>
        internal void PrepareWeekGroupContainer(GroupHeader header, IList<DateTime> dates, int weekNumber)
        {
            header.ScheduleView = this;
            header.Info = null;

            header.DataItemProxy.FormattedName = this.ActiveViewDefinitionInternal.FormatWeekGroupHeaderName(this.cultureSettigns.Culture, dates, weekNumber);
            header.DataItemProxy.Update(dates);
            header.DataItemProxy.UpdateDateProperties(weekNumber, false, false);
            header.DataItemProxy.ParentGroup = null;

            header.Level = 0;
            header.Orientation = this.GetOrientation();

            header.IsToday = false;

            // The content template and style are chosen only after the proxy, level and
            // orientation have been set.
            this.UpdateGroupHeaderContentTemplate(header);
            this.ApplyGroupHeaderStyle(header);
        }

        /// <summary>
        /// Fills a header from its GroupItemInfo: it links the parent header and parent info,
        /// copies the group's level, and lets the active view definition adjust the container. The
        /// header is flagged as today only for date groups.
        /// </summary>
        internal void PrepareGroupContainer(GroupHeader header, GroupItemInfo groupInfo, GroupHeader parent)
        {
            header.ParentGroup = parent;
            header.ScheduleView = this;
            header.Info = groupInfo;

            header.DataItemProxy.FormattedName = this.ActiveViewDefinitionInternal.FormatGroupHeaderName(this.cultureSettigns.Culture, groupInfo.Name);
            header.DataItemProxy.Update(groupInfo.Group);
            header.DataItemProxy.ParentGroup = groupInfo.ParentGroupItemInfo;

            header.Level = groupInfo.Level;
            header.Orientation = this.GetOrientation();

            this.ActiveViewDefinitionInternal.PrepareContainerForItemCore(header, groupInfo);

            // Only a DateTime group name can mark today; resource or other named groups always get
            // false. A name whose Date part equals DateTime.Today sets IsToday regardless of its
            // time of day.
            if (groupInfo.Name is DateTime)
            {
                header.IsToday = ((DateTime)groupInfo.Name).Date == DateTime.Today;
            }
            else
            {
                header.IsToday = false;
            }
            this.UpdateGroupHeaderContentTemplate(header);
            this.ApplyGroupHeaderStyle(header);

            // The collection-changed handler is attached as the last step, after the header is
            // fully prepared.
            header.AddCollectionChangedHandler();
        }

        /// <summary>
        /// Binds an AppointmentItem to one occurrence. It sets the selection, drag, read-only and
        /// all-day flags, moves focus back when needed, and applies the selector style and the
        /// content template. Finally it reports the element to DisplayData.
        /// </summary>
        internal void PrepareAppointment(AppointmentItem appointmentItem, AppointmentsHelper.OccurrenceInfo occurrenceInfo)
        {
            Telerik.Windows.Controls.ScheduleView.Occurrence occurrence = occurrenceInfo.Occurrence;
            IAppointment appointment = occurrence.Appointment;
            appointmentItem.ScheduleView = this;
            appointmentItem.OccurrenceInfo = occurrenceInfo;
            // Selection matches either this occurrence or its master appointment, so a selected
            // recurring appointment marks each of its occurrences prepared here as selected.
            appointmentItem.IsSelected = this.SelectedAppointments.Contains(occurrence) || this.SelectedAppointments.Contains(appointment);
            appointmentItem.IsDragged = false;
            appointmentItem.IsReadOnly = !ReadOnlyHelper.CanEditAppointment(appointmentItem.OccurrenceInfo.Occurrence);
            // An all-day appointment is shown as all-day only while the all-day area is visible;
            // otherwise the flag is false.
            appointmentItem.IsAllDay = this.PositioningHelper.ShowAllDayArea && appointment.IsAllDay();

            var host = GetHost(this);
            // In design mode, or with no host, focus is never moved.
            var isKeyboardFocusWithin = !DesignerProperties.GetIsInDesignMode(this) && host != null && FocusManagerHelper.IsKeyboardFocusWithin(host);
            // Focus moves to this container only when keyboard focus is already inside both the
            // host and the appointments panel and this item shows the current appointment. A
            // freshly prepared container can then keep focus without pulling it from elsewhere.
            if (isKeyboardFocusWithin && this.ContainsFocus && this.CurrentAppointment == appointment && this.appointmentsPanel != null && FocusManagerHelper.IsKeyboardFocusWithin(this.appointmentsPanel))
            {
                // Has Focus
                appointmentItem.Focus();
            }

            if (this.AppointmentStyleSelector != null)
            {
                var style = this.AppointmentStyleSelector.SelectStyle(appointmentItem.Appointment, appointmentItem, this.ActiveViewDefinitionInternal);
                // With no style selector, the item's style is left as it is.
                ScheduleViewBase.EnsureElementStyle(appointmentItem, style);
            }

            // suppose UIElement to be in the visual tree and then update its ContentTemplate
            this.UpdateAppointmentItemContentTemplateOverride(appointmentItem);
            // The derived-class hook runs after the content template has been updated, so
            // overrides see the final template.
            this.PrepareAppointmentItemOverride(appointmentItem, appointment);

            this.DisplayData.DisplayedElement(appointmentItem);
        }

        /// <summary>
        /// Takes a container from GetAppointmentItem and fully prepares it for the occurrence
        /// before handing it out.
        /// </summary>
        internal AppointmentItem GetAppointmentContainer(AppointmentsHelper.OccurrenceInfo occurrenceInfo)
        {
            AppointmentItem itemContainer = this.GetAppointmentItem();
            this.PrepareAppointment(itemContainer, occurrenceInfo);

            return itemContainer;
        }

        internal bool FilterAppointments(object item)
        {
            var appointment = item as IAppointment;
            var appointmentFilter = this.GetAppointmentFilter();
            // Non-IAppointment items are rejected before the filter delegate runs, so the delegate
            // only ever receives appointments.
            return appointment != null && appointmentFilter(appointment);
        }

        /// <summary>
        /// When the all-day area is shown, all-day appointments and appointments lasting a day or
        /// more pass only for the all-day area (isAllDay true); the rest pass only for the timed
        /// area. When the area is hidden, this check passes every occurrence. In both cases the
        /// occurrence filter must also accept the item.
        /// </summary>
        internal bool FilterOccurrences(Telerik.Windows.Controls.ScheduleView.Occurrence item, bool isAllDay)
        {
            var occurrenceFilter = this.GetOccurrenceFilter();
            var showAllDayArea = this.PositioningHelper.ShowAllDayArea;
            // Days is the whole-day part of the duration: a 36-hour appointment gives 1 and counts
            // as all-day, while a 23-hour one gives 0 and stays in the timed area.
            var appointmentIsAllDayOrDurationMoreThanOneDay = item.Appointment.IsAllDayEvent || item.Appointment.Duration().Days >= 1;
            return (!showAllDayArea || (isAllDay && appointmentIsAllDayOrDurationMoreThanOneDay) || (!isAllDay && !appointmentIsAllDayOrDurationMoreThanOneDay)) && occurrenceFilter(item);
        }

        /// <summary>
        /// Runs once per control. It seeds FirstVisibleTime and FirstVisibleGroup from the top-left
        /// point while they are unset. If either already had a value, the physical scroll is
        /// updated afterwards so the view actually shows that position.
        /// </summary>
        internal void InitializeLogicalScroll()
        {
            if (!this.areScrollsInitialized)
            {
                bool requiredPhysicalScroll = false;
                // The flag is set before any work, so a nested call made while the values below
                // change returns at once.
                this.areScrollsInitialized = true;

                // The seeding assignments happen inside the updatingScroll scope;
                // UpdatePhysicalScroll runs only after that scope has ended.
                using (this.updatingScroll.BeginScope())
                {
                    var positioningHelper = this.PositioningHelper;
                    var firstVisiblePoint = new Point();
                    // Zero is treated as unset, so a zero FirstVisibleTime is replaced by the
                    // offset at point (0,0) plus the day start time. For example, an offset of
                    // zero with an 08:00 day start gives 08:00.
                    if (this.FirstVisibleTime == TimeSpan.Zero)
                    {
                        this.FirstVisibleTime = positioningHelper.GetTimeOffset(firstVisiblePoint) + this.GetDayStartTime();
                    }
                    else
                    {
                        requiredPhysicalScroll = true;
                    }

                    if (this.FirstVisibleGroup == null)
                    {
                        this.FirstVisibleGroup = GroupIdentifier.CreateIdentifier(positioningHelper.GetGroupInfo(firstVisiblePoint));
                    }
                    else
                    {
                        requiredPhysicalScroll = true;
                    }
                }

                if (requiredPhysicalScroll)
                {
                    this.UpdatePhysicalScroll();
                }
            }
        }

        /// <summary>
        /// Builds the slot data for one group and one area. It picks the source appointments,
        /// filters them, expands each into occurrences within the group's effective range, drops
        /// empty results, generates slot information, sorts it, and groups it with the parent
        /// resources.
        /// </summary>
        internal List<AppointmentsHelper.AppointmentSlotGroupInfo> GetAppointmentSlotGroupInfos(GroupItemInfo groupItemInfo, bool isAllDayArea)
        {
            Func<Telerik.Windows.Controls.ScheduleView.Occurrence, bool> occurrenceFilter = o => this.FilterOccurrences(o, isAllDayArea);
            // The all-day area and the timed area round appointment spans with different services,
            // so durations below are measured per area.
            var roundService = isAllDayArea ? this.PositioningHelper.AllDayAreaRoundService : this.PositioningHelper.RoundService;

            var dateSpan = this.GetEffectiveRange(groupItemInfo, false);
            var items = this.AppointmentsSource ?? Enumerable.Empty<IAppointment>();
            // For a collection view, its SourceCollection is read, so the view's own filtering and
            // sorting do not apply; filtering is done by FilterAppointments instead.
            var cvs = items as ICollectionView;
            var source = cvs != null ? cvs.SourceCollection : items;
            IEnumerable<IResource> parentResources = Enumerable.Empty<IResource>();
            if (groupItemInfo != null)
            {
                if (isAllDayArea)
                {
                    // For the all-day area, appointments come from the sub-groups one level down.
                    // Distinct keeps an appointment that appears in several sub-groups only once.
                    source = groupItemInfo.Items.OfType<CollectionViewGroup>().SelectMany(g => g.Items.OfType<IAppointment>()).Distinct();
                }
                else
                {
                    source = groupItemInfo.Items;
                }

                // The group's own key and its parent keys are kept only when they are resources.
                // ToArray fixes them once, because the array is reused for every appointment's
                // occurrences and for the final grouping.
                parentResources = AppointmentsHelper.GetParentKeysAndSelf(groupItemInfo, true).OfType<IResource>().ToArray();
            }

            var resultAppointments = source.OfType<IAppointment>().Where(this.FilterAppointments).ToArray();
            // Occurrences whose rounded span has zero or negative length are removed. The index
            // passed to slot generation counts only appointments that still have occurrences after
            // this filtering, not positions in resultAppointments.
            var slotInfo = resultAppointments
                .Select(a => this.GetOccurrences(a, dateSpan, parentResources).Where(occurrenceFilter)
                .Where(o => roundService.GetAppointmentDateSpan(o).Duration().Ticks > 0))
                .Where((System.Collections.Generic.IEnumerable<Telerik.Windows.Controls.ScheduleView.Occurrence> ocs) => ocs.Any())
                .SelectMany((System.Collections.Generic.IEnumerable<Telerik.Windows.Controls.ScheduleView.Occurrence> ocs, int i) => AppointmentsHelper.GenerateAppointmentSlotInformations(ocs, roundService, i));

            // Materialized into a list so it can be sorted in place with the helper's comparer
            // before grouping.
            var slotInfos = slotInfo.ToList();
            slotInfos.Sort(AppointmentsHelper.CompareAppointmentInformations);

            return AppointmentsHelper.InitializeAppointmentSlotGroup(slotInfos, parentResources);
        }

        internal bool GetShowAllDayArea()
        {
            // The all-day area requires both that the cached view definition allows it and that
            // the innermost group description groups by date.
            return this.activeViewDefinitionCached != null && this.activeViewDefinitionCached.GetShowAllDayArea() && this.ActualGroupDescriptions.LastOrDefault() is DateGroupDescription;
        }

        /// <summary>
        /// The result never falls below 1; GetPixelLength uses it as the lower clamp bound, so the
        /// divisor there stays positive.
        /// </summary>
        internal double GetMinTimerulerExtent()
        {
            return Math.Max(1, this.ActiveViewDefinitionInternal != null ? this.ActiveViewDefinitionInternal.GetMinTimeRulerExtent(this.MinTimeRulerExtent) : this.MinTimeRulerExtent);
        }

        /// <summary>
        /// Also floored at 1, so the upper clamp bound in GetPixelLength is never below 1.
        /// </summary>
        internal double GetMaxTimerulerExtent()
        {
            return Math.Max(1, this.ActiveViewDefinitionInternal != null ? this.ActiveViewDefinitionInternal.GetMaxTimeRulerExtent(this.MaxTimeRulerExtent) : this.MaxTimeRulerExtent);
        }

        internal CurrentTimeIndicator CreateCurrentTimeIndicator(CurrentTimeIndicatorLocation location)
        {
            // The location selects the style: the time-ruler area uses CurrentTimeIndicatorStyle,
            // and every other location uses the appointments-area style.
            return new CurrentTimeIndicator
            {
                Style = location == CurrentTimeIndicatorLocation.TimeRulerArea
                            ? this.CurrentTimeIndicatorStyle
                            : this.CurrentTimeIndicatorAppointmentsAreaStyle
            };
        }

        internal bool ShouldDisplayCurrentTimeIndicator()
        {
            // The indicator needs the feature enabled, a view other than month view, and the
            // current moment inside VisibleRange.
            bool result = this.ShowCurrentTimeIndicator && !this.IsInMonthView && this.VisibleRange.Start <= DateTime.Now && this.VisibleRange.End >= DateTime.Now;
            if (result && this.IsInTrimmingTimelineDaysMode)
            {
                // In trimming mode the current time of day must also fall within the cached day
                // bounds. For example, with an 08:00–17:00 day, the indicator is hidden at 18:30
                // even though today is visible.
                result = this.DayStartTimeCache <= DateTime.Now.TimeOfDay && this.DayEndTimeCache >= DateTime.Now.TimeOfDay;
            }

            return result;
        }

        /// <summary>
        /// Updated the visibility of the appointment naviagtion buttons.
        /// </summary>
        protected internal virtual void UpdateAppointmentNavigationButtonVisibility()
        {
        }

        /// <summary>
        /// Without a view definition, the day starts at midnight; GetDayEndTime's default of one
        /// full day makes the default span cover 24 hours.
        /// </summary>
        protected internal virtual TimeSpan GetDayStartTime()
        {
            if (this.ActiveViewDefinitionInternal != null)
            {
                return this.ActiveViewDefinitionInternal.GetDayStartTime();
            }

            return TimeSpan.Zero;
        }

        protected internal virtual TimeSpan GetDayEndTime()
        {
            if (this.ActiveViewDefinitionInternal != null)
            {
                return this.ActiveViewDefinitionInternal.GetDayEndTime();
            }

            return TimeSpan.FromDays(1);
        }

        protected internal virtual IEnumerable<GroupDescription> GetGroupDescriptions()
        {
            // Without a view definition, GroupDescriptionsSource is used as is, or an empty
            // sequence when it is null; otherwise the definition derives its own descriptions from
            // that source.
            return this.ActiveViewDefinitionInternal == null
                ? this.GroupDescriptionsSource ?? Enumerable.Empty<GroupDescription>()
                : this.ActiveViewDefinitionInternal.GetGroupDescriptions(this.GroupDescriptionsSource);
        }

        /// <summary>
        /// Moves the property-change subscription from the old definition to the new one. Time
        /// rulers are reset when month view is left or entered, or when the new definition groups
        /// by time zone. Dependent properties are then refreshed under the name
        /// "ActiveViewDefinition".
        /// </summary>
        protected virtual void OnActiveViewDefinitionChanged(ViewDefinitionBase oldValue, ViewDefinitionBase newValue)
        {
            var resetResourceCache = false;
            if (oldValue != null)
            {
                if (oldValue is MonthViewDefinition)
                {
                    resetResourceCache = true;
                }
                // An empty property name subscribes to, and here removes, change notifications for
                // all properties of the definition.
                PropertyChangedEventManager.RemoveListener(oldValue, this, string.Empty);
            }

            if (newValue != null)
            {
                PropertyChangedEventManager.AddListener(newValue, this, string.Empty);

                // A null result from the definition is treated as no group descriptions.
                IEnumerable<GroupDescription> newValueGroupDescriptions = newValue.GetGroupDescriptions(this.GroupDescriptionsSource) ?? Enumerable.Empty<GroupDescription>();
                if (newValue is MonthViewDefinition || newValueGroupDescriptions.OfType<TimeZoneGroupDescription>().Any())
                {
                    resetResourceCache = true;
                }
            }

            if (resetResourceCache)
            {
                this.ResetAllTimeRulers();
            }
            this.UpdatePropertiesDependantOnViewDefinition("ActiveViewDefinition");
        }

        protected virtual void OnViewDefinitionPropertyChanged(string propertyName)
        {
            this.UpdatePropertiesDependantOnViewDefinition(propertyName);
        }

        protected virtual IDateSpan GetVisibleRange()
        {
            if (this.ActiveViewDefinitionInternal != null)
            {
                DayOfWeek firstDayOfWeek = this.GetFirstDayOfWeek();
                return this.ActiveViewDefinitionInternal.GetVisibleRange(this.CurrentDate, this.cultureSettigns.Culture, new Nullable<DayOfWeek>(firstDayOfWeek));
            }
            else
            {
                // Without a view definition, the range is seven days starting at CurrentDate.
                return new DateSpan(this.CurrentDate, this.CurrentDate.AddDays(7));
            }
        }

        protected virtual Orientation GetOrientation()
        {
            if (this.ActiveViewDefinitionInternal == null)
            {
                return DefaultOrientation;
            }

            return this.ActiveViewDefinitionInternal.GetOrientation();
        }

        /// <summary>
        /// Computes time per pixel. The viewport length along the orientation, minus the headers,
        /// is clamped between the minimum and maximum ruler extents and then divides the total
        /// duration. Example: 24 hours is 864,000,000,000 ticks; over 1200 pixels that gives
        /// 720,000,000 ticks, or 72 seconds per pixel.
        /// </summary>
        protected virtual TimeSpan GetPixelLength()
        {
            var viewportDistance = this.IsHorizontal() ? this.ViewportWidth : this.ViewportHeight;
            var maximumViewportDistance = viewportDistance - this.HeadersLengthInternal;

            double pixelLength = MathUtilities.Clamp(maximumViewportDistance, this.GetMinTimerulerExtent(), this.GetMaxTimerulerExtent());
            // In trimming mode, only the summed trimmed-day duration is spread over the pixels.
            var duration = this.IsInTrimmingTimelineDaysMode ? this.GetAllTrimmedDaysDuration() : this.GetDuration();
            return TimeSpan.FromTicks((long)(duration.Ticks / pixelLength));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            // The default style key is chosen from the theme once base initialization has run.
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(StyleManager.GetTheme(this), typeof(ScheduleViewBase));
        }

        protected virtual void PrepareAppointmentItemOverride(UIElement element, IAppointment appointment)
        {
        }

        protected virtual void ClearAppointmentItemOverride(UIElement element)
        {
        }

        protected virtual void UpdateAppointmentItemContentTemplateOverride(AppointmentItem appointmentItem)
        {
            this.UpdateAppointmentItemContentTemplate(appointmentItem);
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            // Typed text may start an inline appointment; the event is marked handled only when
            // one is created, and the base handler still runs.
            e.Handled = this.CreateInlineAppointment(e.Text);
            base.OnTextInput(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Touch-originated moves are ignored completely, including the base handler, so only
            // mouse movement updates hover slots.
            if (!TouchManager.IsTouchInput(e.StylusDevice, this, e.OriginalSource as UIElement))
            {
                this.UpdateSlotsOnMouseMove(e);
                if (this.MouseOverSlot != null)
                {
                    this.InvalidatingOnMouseOver = true;
                }

                base.OnMouseMove(e);
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (!TouchManager.IsTouchInput(e.StylusDevice, this, e.OriginalSource as UIElement))
            {
                // Only a real mouse leave clears the hovered slot; a touch leave keeps it.
                this.MouseOverSlot = null;
                base.OnMouseLeave(e);
            }
        }

        protected virtual void UpdateVisibleRange()
        {
            // The duration flag is cleared before the range is recomputed, so the duration is
            // worked out again for the new range. The change command runs after VisibleRange is
            // updated.
            this.durationIsInitialized = false;
            this.VisibleRange = this.GetVisibleRange();
            this.ExecuteCommand(this.VisibleRangeChangedCommand, this.VisibleRangeChangedCommandParameter);
        }

        protected virtual void OnAppointmentSelectionChanged(SelectionChangedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        protected virtual void InvalidatePanelsOverride()
        {
        }

        /// <summary>
        /// Steps back by the large-change interval, days first and then months. AddMonths clamps to
        /// the month's end, so going back one month from the 31st lands on the last day of a
        /// shorter month.
        /// </summary>
        protected virtual void DecreaseVisibleDateLarge()
        {
            var activeViewDefinition = this.ActiveViewDefinitionInternal;
            if (activeViewDefinition != null)
            {
                DateTimeInterval interval = activeViewDefinition.LargeChangeInterval;
                this.CurrentDate = this.CurrentDate.AddDays(-interval.Days).AddMonths(-interval.Months);
            }
        }

        protected virtual void IncreaseVisibleDateLarge()
        {
            var activeViewDefinition = this.ActiveViewDefinitionInternal;
            if (activeViewDefinition != null)
            {
                DateTimeInterval interval = activeViewDefinition.LargeChangeInterval;
                this.CurrentDate = this.CurrentDate.AddDays(interval.Days).AddMonths(interval.Months);
            }
        }

        /// <summary>
        /// If there is a next appointment (Occurrence), navigates to it.
        /// </summary>
        protected virtual void GoToNextAppointment()
        {
            if (this.ActiveViewDefinition != null)
            {
                // Searches from the end of the visible range onward. The list is sorted, so its
                // first item is the nearest later occurrence; if there is none, nothing changes.
                DateSpan visibleRange = new DateSpan(this.VisibleRange.End, DateTime.MaxValue);
                List<Occurrence> appointments = GetAllSortedOccurrencesForGivenRange(this.AppointmentsSource, visibleRange, true, true, this.ActiveViewDefinition.LargeChangeInterval);

                if (appointments.Any())
                {
                    Occurrence next = appointments.First();
                    this.NavigateToOccurrence(next);
                }
            }
        }

        /// <summary>
        /// If there is a previous appointment (Occurrence), navigates to it.
        /// </summary>
        protected virtual void GoToPreviousAppointment()
        {
            if (this.ActiveViewDefinition != null)
            {
                // Searches everything before the visible start; the last item of the sorted list
                // is the nearest earlier occurrence.
                DateSpan visibleRange = new DateSpan(DateTime.MinValue, this.VisibleRange.Start);
                List<Occurrence> appointments = GetAllSortedOccurrencesForGivenRange(this.AppointmentsSource, visibleRange, true, false, this.ActiveViewDefinition.LargeChangeInterval);

                if (appointments.Any())
                {
                    Occurrence previous = appointments.Last();
                    this.NavigateToOccurrence(previous);
                }
            }
        }

        protected virtual void OnAppointmentSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            // A new source needs fresh group headers and may change whether the navigation buttons
            // should show.
            this.RegenerateGroupHeaders();
            this.UpdateAppointmentNavigationButtonVisibility();
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // The measure size is stored before base measuring, so the layout code reached from
            // the base call already sees it.
            this.AvailableSize = availableSize;
            return base.MeasureOverride(availableSize);
        }

        private static bool DoesMatch(Telerik.Windows.Controls.ScheduleView.Occurrence occurrence, IOccurrence other)
        {
            // A target that is an appointment matches every occurrence of that appointment; any
            // other target must equal the occurrence itself.
            return (other is IAppointment && occurrence.Appointment.Equals(other)) || occurrence.Equals(other);
        }

        private static double GetFiniteValueOrZero(double value)
        {
            // NaN and both infinities map to 0, so callers always get a finite number.
            if (double.IsInfinity(value) || double.IsNaN(value))
            {
                return 0;
            }

            return value;
        }

        private static bool IsDataObjectProviderValid(object value)
        {
            return value != null;
        }

        private static void OnRetainScrollPositionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScheduleViewBase scheduleView = d as ScheduleViewBase;
            // Turning RetainScrollPosition off discards the stored oldTimeSpan; turning it on
            // keeps the current value.
            if (scheduleView != null && !((bool)e.NewValue))
            {
                scheduleView.oldTimeSpan = null;
            }
        }

        private static void OnEffectivePixelLengthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScheduleViewBase scheduleView = d as ScheduleViewBase;
            TimeSpan newValue = (TimeSpan)e.NewValue;
            // The new pixel length is stored both as ticks and as a TimeSpan, so the two cached
            // values always agree.
            scheduleView.EffectiveTicksPerPixel = newValue.Ticks;
            scheduleView.EffectivePixelLengthInternal = newValue;

            bool shouldRoundAppointmentToMinorTickLength = false;
            if (scheduleView.ActiveViewDefinitionInternal != null)
            {
                shouldRoundAppointmentToMinorTickLength = scheduleView.ActiveViewDefinitionInternal.GetShouldRoundAppointmentToMinorTickLength();
            }

            // When the view definition rounds appointments to the minor tick, intersected
            // appointments among Children are invalidated before the general recalculation.
            if (shouldRoundAppointmentToMinorTickLength && scheduleView.Children != null)
            {
                scheduleView.InvalidateIntersectedAppointments(scheduleView.Children);
            }

            scheduleView.InvalidateCalculations();
        }

        private static void OnSelectedAppointmentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScheduleViewBase scheduleView = d as ScheduleViewBase;
            // The selection helper is updated first; focus then goes to the first displayed
            // container of the new item, and nothing receives focus if none is displayed.
            scheduleView.AppointmentSelectionHelper.UpdateSelectionOnSelectedItemChanged();

            var appointmentContainer = scheduleView.GetDisplayedAppointmentItems(e.NewValue as IOccurrence).FirstOrDefault();
            if (appointmentContainer != null)
            {
                appointmentContainer.Focus();
            }
        }

        private static void OnToolTipTemplatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScheduleViewBase scheduleView = d as ScheduleViewBase;
            scheduleView.UpdateToolTipSettings();
        }

        private static void OnToolTipStylePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ScheduleViewBase scheduleView = d as ScheduleViewBase;
            scheduleView.UpdateToolTipSettings();
        }

        private static void OnExtentHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnExtentWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Called when the view port height has changed and resetting the underlying pixellength becomes necessary.
        /// </summary>
        /// <param name="d">Reference to the <see cref="ScheduleViewBase"/> which property has changed.</param>
        /// <param name="e">Args containing information on the changed property.</param>
        private static void OnViewportHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The pixel length is recomputed for the new height, and the vertical view size change
            // is raised for automation clients.
            ScheduleViewBase scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                scheduleView.UpdatePixelLength();
                AutomationPeerHalper.RaiseAutomationPropertyChanged(scheduleView, ScrollPatternIdentifiers.VerticalViewSizeProperty, e.OldValue, e.NewValue);
            }
        }

        /// <summary>
        /// Called when the view port width has changed and resetting the underlying pixellength becomes necessary.
        /// </summary>
        /// <param name="d">Reference to the <see cref="ScheduleViewBase"/> which property has changed.</param>
        /// <param name="e">Args containing information on the changed property.</param>
        private static void OnViewportWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The horizontal counterpart does the same for the width: it recomputes the pixel
            // length and raises the horizontal view size change.
            ScheduleViewBase scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                scheduleView.UpdatePixelLength();
                AutomationPeerHalper.RaiseAutomationPropertyChanged(scheduleView, ScrollPatternIdentifiers.HorizontalViewSizeProperty, e.OldValue, e.NewValue);
            }
        }

        private static void OnTimeZonesSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Changing the time-zone source rebuilds the group headers, because time zones can
            // take part in grouping.
            ScheduleViewBase scheduleView = d as ScheduleViewBase;
            if (scheduleView != null)
            {
                scheduleView.RegenerateGroupHeaders();
            }
        }
    }
}
