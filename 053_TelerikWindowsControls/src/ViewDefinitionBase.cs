using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Primitives;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Serves as a base class for all view strategies of RadScheduleView.
    /// </summary>
    public abstract class ViewDefinitionBase : Freezable, INotifyPropertyChanged, ISlotConvertor
    {
        /// <summary>
        /// Identifies the <see cref="CalendarWeekRule"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CalendarWeekRuleProperty = DependencyProperty.Register(
            "CalendarWeekRule", typeof(CalendarWeekRule), typeof(ViewDefinitionBase), new PropertyMetadata(CalendarWeekRule.FirstDay, OnCalendarWeekRulePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="StretchGroupHeaders"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StretchGroupHeadersProperty = DependencyProperty.Register(
            "StretchGroupHeaders", typeof(bool), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(false, OnStretchGroupHeadersPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="Title"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="LargeChangeInterval"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LargeChangeIntervalProperty =
            DependencyProperty.Register("LargeChangeInterval", typeof(DateTimeInterval), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(DateTimeInterval.Zero));

        /// <summary>
        /// Identifies the <see cref="SmallChangeInterval"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SmallChangeIntervalProperty =
            DependencyProperty.Register("SmallChangeInterval", typeof(DateTimeInterval), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(DateTimeInterval.Zero));

        /// <summary>
        /// Identifies the <see cref="DayEndTime"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DayEndTimeProperty =
            DependencyProperty.Register("DayEndTime", typeof(TimeSpan), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(TimeSpan.FromHours(24.0D), OnDayEndTimeChanged));

        /// <summary>
        /// Identifies the <see cref="DayStartTime"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DayStartTimeProperty =
            DependencyProperty.Register("DayStartTime", typeof(TimeSpan), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(TimeSpan.Zero, OnDayStartTimeChanged));

        /// <summary>
        /// Identifies the <see cref="VisibleDays"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VisibleDaysProperty =
            DependencyPropertyExtensions.Register("VisibleDays", typeof(int), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(1, OnVisibleDaysChanged), new ValidateValueCallback(IsValidVisbleDays));

        /// <summary>
        /// Identifies the <see cref="FirstDayOfWeek"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FirstDayOfWeekProperty =
            DependencyProperty.Register("FirstDayOfWeek", typeof(DayOfWeek?), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(null, OnFirstDayOfWeekChanged));

        /// <summary>
        /// Identifies the <see cref="MinTimeRulerExtent"/> dependency property
        /// </summary>
        public static readonly DependencyProperty MinTimeRulerExtentProperty = DependencyProperty.Register(
            "MinTimeRulerExtent", typeof(double), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(double.NaN, OnMinTimeRulerExtentChanged));

        /// <summary>
        /// Identifies the <see cref="MaxTimeRulerExtent"/> dependency property
        /// </summary>
        public static readonly DependencyProperty MaxTimeRulerExtentProperty = DependencyProperty.Register(
            "MaxTimeRulerExtent", typeof(double), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(double.NaN, OnMaxTimeRulerExtentChanged));

        /// <summary>
        /// Identifies the <see cref="SubGroupsFilter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SubGroupsFilterProperty = DependencyProperty.Register("SubGroupsFilter",
          typeof(Func<IGroupInfo, bool>),
          typeof(ViewDefinitionBase),
          new PropertyMetadata(OnHierarchicalGroupFilterChanged));

        /// <summary>
        /// Identifies the <see cref="GroupFilter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty GroupFilterProperty = DependencyProperty.Register("GroupFilter",
          typeof(Func<object, bool>),
          typeof(ViewDefinitionBase),
          new FrameworkPropertyMetadata(OnGroupFilterChanged));

        /// <summary>
        /// Identifies the <see cref="AppointmentFilter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AppointmentFilterProperty = DependencyProperty.Register("AppointmentFilter",
            typeof(Predicate<IAppointment>),
            typeof(ViewDefinitionBase),
            new FrameworkPropertyMetadata(null, OnAppointmentFilterPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="OccurrenceFilter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OccurrenceFilterProperty = DependencyProperty.Register("OccurrenceFilter",
            typeof(Predicate<IOccurrence>),
            typeof(ViewDefinitionBase),
            new FrameworkPropertyMetadata(null, OnOccurrenceFilterPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="TimerulerMajorTickStringFormat"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TimerulerMajorTickStringFormatProperty = DependencyProperty.Register(
            "TimerulerMajorTickStringFormat", typeof(string), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata("{0:h:mm tt}", OnTimerulerMajorTickStringFormatPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="SlotGenarationBehavior"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SlotGenarationBehaviorProperty =
            DependencyProperty.Register("SlotGenarationBehavior", typeof(SlotGenerationBehavior), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(new SlotGenerationBehavior()));


        /// <summary>
        /// Identifies the <see cref="SnapBehavior"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SnapBehaviorProperty = DependencyProperty.Register(
            "SnapBehavior", typeof(SnapBehavior), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Internal only. The default Gregorian calendar instance is set in the metadata, so every
        /// view that does not set its own calendar shares that one object.
        /// </summary>
        private static readonly DependencyProperty CalendarProperty =
            DependencyProperty.Register("Calendar", typeof(System.Globalization.Calendar), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(new GregorianCalendar(), OnCalendarPropertyChanged));

        /// <summary>
        /// Public access goes through the ShowTimeRuler wrapper. The timeruler is shown by default.
        /// </summary>
        private static readonly DependencyProperty ShowTimeRulerProperty =
            DependencyProperty.Register("ShowTimeRuler", typeof(bool), typeof(ViewDefinitionBase), new FrameworkPropertyMetadata(true, OnShowTimeRulerPropertyChanged));

        private PropertyChangedEventHandler propertyChanged;



        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Handlers are added and removed through AtomicHelper instead of a plain field-like
            // event.
            add { AtomicHelper.AddEventHandler(ref this.propertyChanged, value); }
            remove { AtomicHelper.RemoveEventHandler(ref this.propertyChanged, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating which set of rules is used when calculating weeks.
        /// </summary>
        public CalendarWeekRule CalendarWeekRule
        {
            get
            {
                return ((CalendarWeekRule)(this.GetValue(CalendarWeekRuleProperty)));
            }
            set
            {
                this.SetValue(CalendarWeekRuleProperty, value);
            }
        }

        /// <summary>
        /// Enables or disables arrange horizontal stretch of the group headers.
        ///
        /// stretchGroupHeders argument specifies whether the group header should be stretched to occupy
        /// the rest of the visible area region.
        /// </summary>
        public bool StretchGroupHeaders
        {
            get
            {
                return (bool)GetValue(StretchGroupHeadersProperty);
            }
            set
            {
                SetValue(StretchGroupHeadersProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value representing the title of the view.
        /// </summary>
        public string Title
        {
            get { return (string)this.GetValue(TitleProperty); }
            set { this.SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value representing the the large <see cref="DateTimeInterval"/> used by the view.
        /// </summary>
        public DateTimeInterval LargeChangeInterval
        {
            get { return (DateTimeInterval)this.GetValue(LargeChangeIntervalProperty); }
            set { this.SetValue(LargeChangeIntervalProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value representing the small <see cref="DateTimeInterval"/> used by the view.
        /// </summary>
        public DateTimeInterval SmallChangeInterval
        {
            get { return (DateTimeInterval)this.GetValue(SmallChangeIntervalProperty); }
            set { this.SetValue(SmallChangeIntervalProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value representing the first day of the week for calendars.
        /// </summary>
        public DayOfWeek? FirstDayOfWeek
        {
            get { return (DayOfWeek?)this.GetValue(FirstDayOfWeekProperty); }
            set { this.SetValue(FirstDayOfWeekProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value representing the number of days that are visible at a time.
        /// </summary>
        public int VisibleDays
        {
            get { return (int)this.GetValue(VisibleDaysProperty); }
            set { this.SetValue(VisibleDaysProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value representing the day end time. If not set equals to 12 AM.
        /// </summary>
        public TimeSpan DayEndTime
        {
            get { return (TimeSpan)this.GetValue(DayEndTimeProperty); }
            set { this.SetValue(DayEndTimeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value representing the day start time. If not set equals to 12 AM.
        /// </summary>
        public TimeSpan DayStartTime
        {
            get { return (TimeSpan)this.GetValue(DayStartTimeProperty); }
            set { this.SetValue(DayStartTimeProperty, value); }
        }

        /// <summary>
        /// A <see cref="System.Double"/> that indicates the minimum <see cref="P:System.Windows.FrameworkElement.ActualHeight"/> that should be used by the <see cref="TimeRulerGroup"/> element in the view.
        /// This property has a default value of NaN which enables the control to calculate the value. 
        /// </summary>
        public double MinTimeRulerExtent
        {
            get { return (double)GetValue(MinTimeRulerExtentProperty); }
            set { SetValue(MinTimeRulerExtentProperty, value); }
        }

        /// <summary>
        /// A <see cref="System.Double"/> that indicates the maximal <see cref="P:System.Windows.FrameworkElement.ActualHeight"/> that should be used by the <see cref="TimeRulerGroup"/> element in the view.
        /// This property has a default value of NaN which enables the control to calculate the value. 
        /// </summary>
        public double MaxTimeRulerExtent
        {
            get { return (double)GetValue(MaxTimeRulerExtentProperty); }
            set { SetValue(MaxTimeRulerExtentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the subgroups filter.
        /// </summary>
        /// <value>The subgroups filter.</value>
        public Func<IGroupInfo, bool> SubGroupsFilter
        {
            get
            {
                return (Func<IGroupInfo, bool>)this.GetValue(SubGroupsFilterProperty);
            }
            set
            {
                this.SetValue(SubGroupsFilterProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the group filter.
        /// </summary>
        /// <value>The group filter.</value>
        public Func<object, bool> GroupFilter
        {
            get
            {
                return (Func<object, bool>)this.GetValue(GroupFilterProperty);
            }
            set
            {
                this.SetValue(GroupFilterProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the appointment filter.
        /// </summary>
        /// <value>The appointment filter.</value>
        public Predicate<IAppointment> AppointmentFilter
        {
            get
            {
                return (Predicate<IAppointment>)this.GetValue(AppointmentFilterProperty);
            }
            set
            {
                this.SetValue(AppointmentFilterProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the occurrence filter.
        /// </summary>
        /// <value>The occurrence filter.</value>
        public Predicate<IOccurrence> OccurrenceFilter
        {
            get
            {
                return (Predicate<IOccurrence>)this.GetValue(OccurrenceFilterProperty);
            }
            set
            {
                this.SetValue(OccurrenceFilterProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the string format that the major ticks in the timeruler should use.
        /// </summary>
        /// <value>The timeruler major tick string format.</value>
        public string TimerulerMajorTickStringFormat
        {
            get
            {
                return (string)this.GetValue(TimerulerMajorTickStringFormatProperty);
            }
            set
            {
                this.SetValue(TimerulerMajorTickStringFormatProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the behavior of the slot generation.
        /// </summary>
        /// <value>The behavior of the slot genaration.</value>
        public SlotGenerationBehavior SlotGenarationBehavior
        {
            get
            {
                return (SlotGenerationBehavior)this.GetValue(SlotGenarationBehaviorProperty);
            }
            set
            {
                this.SetValue(SlotGenarationBehaviorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the snap behavior.
        /// </summary>
        /// <value>The snap behavior.</value>
        public SnapBehavior SnapBehavior
        {
            get
            {
                return (SnapBehavior)this.GetValue(SnapBehaviorProperty);
            }
            set
            {
                this.SetValue(SnapBehaviorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the timeruler should be shown or collapsed.
        /// </summary>
        /// <value>The show time ruler state.</value>
        public bool ShowTimeRuler
        {
            get
            {
                return (bool)this.GetValue(ShowTimeRulerProperty);
            }
            set
            {
                this.SetValue(ShowTimeRulerProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the calendar that the view should use.
        /// </summary>
        internal System.Globalization.Calendar Calendar
        {
            get
            {
                return (System.Globalization.Calendar)this.GetValue(CalendarProperty);
            }
            set
            {
                this.SetValue(CalendarProperty, value);
            }
        }

        /// <summary>
        /// Gets the group description which is used for resolving the date range that appointment occupies
        /// in case appointment occurs on two dates in the same time at different resources.
        /// </summary>
        /// <value>The date group description.</value>
        protected virtual DateGroupDescription DateGroupDescription
        {
            get
            {
                // The base view has no date grouping of its own. Derived views return one to take
                // part in GetGroupDescriptions.
                return null;
            }
        }

        /// <summary>
        /// Returns a System.String that represents the current System.Object.
        /// </summary>
        /// <returns>A System.String that represents the current System.Object.</returns>
        public override string ToString()
        {
            return this.Title;
        }

        /// <summary>
        /// The explicit interface call is routed to the protected virtual method, so derived views
        /// can override the slot shape.
        /// </summary>
        Slot ISlotConvertor.CreateRecurringSlot(IDateSpan from, IDateSpan to, DayOfWeek firstDayOfWeek)
        {
            return this.CreateRecurringSlot(from, to, firstDayOfWeek);
        }

        /// <summary>
        /// Gets the orientation of the ViewDefinition.
        /// </summary>
        public abstract Orientation GetOrientation();

        /// <summary>
        /// Gets the length of the minor ticks of the view.
        /// </summary>
        protected internal abstract ITickProvider GetMinorTickLength();

        /// <summary>
        /// Gets the length of the major ticks of the view.
        /// </summary>
        protected internal abstract ITickProvider GetMajorTickLength();

        /// <summary>
        /// Formats the header name of a group.
        /// </summary>
        /// <param name="formatInfo">The format info.</param>
        /// <param name="groupName">Name of the group.</param>
        /// <returns></returns>
        internal static string FormatGroupHeaderNameInternal(IFormatProvider formatInfo, object groupName)
        {
            IResource resource = groupName as IResource;

            // A resource shows its display name. Any other group name is converted as it stands,
            // and a null name gives an empty string.
            return Convert.ToString(resource == null ? groupName : resource.DisplayName, formatInfo);
        }

        /// <summary>
        /// Formats the name of the week group header.
        /// </summary>
        /// <param name="formatInfo">The format info.</param>
        /// <param name="dates">The dates.</param>
        /// <param name="weekNumber">The week number.</param>
        /// <returns></returns>
        internal static string FormatWeekGroupHeaderNameInternal(IFormatProvider formatInfo, IList<DateTime> dates, int weekNumber)
        {
            if (dates != null)
            {
                // The header spans the first and last dates of the list, so the list must hold at
                // least one date. A non-null empty list throws here instead of falling back to the
                // week number.
                DateSpan dateRange = new DateSpan(dates[0], dates[dates.Count - 1]);
                return Convert.ToString(dateRange, formatInfo);
            }

            // The week number is used only when no dates are given.
            return Convert.ToString(weekNumber, formatInfo);
        }

        internal void PrepareContainerForItemCore(DependencyObject element, object item)
        {
            this.PrepareContainerForItemOverride(element, item);
        }

        internal virtual bool GetShouldRoundAppointmentToMinorTickLength()
        {
            return false;
        }

        internal virtual IEnumerable<GroupDescription> GetGroupDescriptions(IEnumerable<GroupDescription> groupDescriptions)
        {
            IEnumerable<GroupDescription> fields = this.GetGroupDescriptions();
            // Group descriptions defined by the view always win. The descriptions passed in are
            // used only when the view defines none.
            if (fields == null || !fields.Any())
            {
                if (groupDescriptions != null)
                {
                    // When the view has its own date grouping, it replaces the first date
                    // description in the passed list, keeping its position, or is appended when
                    // the list has none. Only the first match is replaced.
                    if (this.DateGroupDescription != null)
                    {
                        if (groupDescriptions.Any(d => d is DateGroupDescription))
                        {
                            List<GroupDescription> result = groupDescriptions.ToList();
                            int index = result.FindIndex(gd => gd is DateGroupDescription);
                            result[index] = this.DateGroupDescription;

                            return result;
                        }

                        return groupDescriptions.Append(this.DateGroupDescription);
                    }
                    
                    return groupDescriptions;
                }

                // With no passed list, the result is the view's date description alone, which may
                // be null in this base class where DateGroupDescription returns null.
                return this.DateGroupDescription.ToEnumerable();
            }

            return fields;
        }

        internal IDateSpan GetVisibleRange(DateTime currentDate, CultureInfo culture, DayOfWeek? firstDayOfWeek)
        {
            // Start is the first visible date plus the day start time with any whole days stripped
            // off, so a DayStartTime of 1.08:00 shifts the start by 8 hours, not 32.
            DateTime start = this.GetVisibleRangeStart(currentDate, culture, firstDayOfWeek).Add(this.GetDayStartTime());
            // End comes from the range end minus one day plus the day end time, because
            // GetVisibleRangeEnd returns the day after the last visible day. Example: current date
            // 10 March, VisibleDays 3 and default times give 13 March as the range end, so end is
            // 12 March plus 24:00, that is 13 March 00:00.
            DateTime end = this.GetVisibleRangeEnd(currentDate, culture, firstDayOfWeek).AddDays(-1D).Add(this.GetDayEndTime());
            return new DateSpan(start, end);
        }

        internal virtual TimeSpan GetDayStartTime()
        {
            var dayStartTime = this.DayStartTime;
            // Only the time within a day is kept. Example: 1.08:00 becomes 08:00.
            return dayStartTime - AppointmentsHelper.GetWholeDays(dayStartTime);
        }

        /// <summary>
        /// Returns the end time of a day. Currently I use the start date of the next day
        /// as of the specification in the date time architecture.
        /// </summary>
        /// <returns></returns>
        internal virtual TimeSpan GetDayEndTime()
        {
            // Whole days are removed first, so the default 24:00 becomes 00:00 here and is then
            // lifted back to 24:00 by the branch below.
            var dayEndTime = this.DayEndTime - AppointmentsHelper.GetWholeDays(this.DayEndTime);
            // An end at or before the start is read as falling on the next day. Example: start
            // 22:00 and end 06:00 give 30:00, so each visible day runs across midnight, and equal
            // start and end give a full 24 hours.
            if (dayEndTime <= this.GetDayStartTime())
            {
                return dayEndTime.AddDays(1d); // Add one day to make the range more logical.
            }
            return dayEndTime;
        }

        internal virtual string FormatTimerulerTickContent(IFormatProvider formatInfo, TickData tick)
        {
            if (tick.Type == TickType.Major)
            {
                // Only major ticks get text, formatted through the tick provider with
                // TimerulerMajorTickStringFormat. Minor ticks stay empty.
                return this.GetMajorTickLength().GetFormatString(formatInfo, this.TimerulerMajorTickStringFormat, tick.DateTime);
            }
            
            return string.Empty;
        }

        internal virtual string FormatTimerulerGroupContent(IFormatProvider formatInfo, DateData group)
        {
            return string.Empty;
        }

        internal string FormatTimerulerItemContent(IFormatProvider formatInfo, ITimeRange data)
        {
            // Ticks are tried before date groups. Any other range type gets empty text.
            var tick = data as TickData;
            if (tick != null)
            {
                return this.FormatTimerulerTickContent(formatInfo, tick);
            }

            var group = data as DateData;
            if (group != null)
            {
                return this.FormatTimerulerGroupContent(formatInfo, group);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the ShowAllDayArea state of the view.
        /// </summary>
        /// <returns></returns>
        internal virtual bool GetShowAllDayArea()
        {
            return false;
        }

        /// <summary>
        /// Gets the MinTimeRulerExtent. Usually it is used by the time ruler group.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Return <see cref="MinTimeRulerExtent"/> if it is set, otherwise <paramref name="defaultValue" /></returns>
        protected internal virtual double GetMinTimeRulerExtent(double defaultValue)
        {
            // NaN means the value was not set, so the caller's default is used. Any other value,
            // including zero, is returned as it stands.
            if (!double.IsNaN(MinTimeRulerExtent))
            {
                return MinTimeRulerExtent;
            }

            return defaultValue;
        }

        /// <summary>
        /// Gets the MaxTimeRulerExtent. Usually it is used by the time ruler group.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Return <see cref="MaxTimeRulerExtent"/> if it is set, otherwise <paramref name="defaultValue" /></returns>
        protected internal virtual double GetMaxTimeRulerExtent(double defaultValue)
        {
            // Same rule as the minimum: NaN falls back to the default.
            if (!double.IsNaN(MaxTimeRulerExtent))
            {
                return MaxTimeRulerExtent;
            }

            return defaultValue;
        }

        /// <summary>
        /// Formats the text that is in the center part of the head.
        /// </summary>
        /// <param name="rangeStart">The range start.</param>
        /// <param name="rangeEnd">The range end.</param>
        /// <param name="currentDate">The current date.</param>
        protected internal virtual string FormatVisibleRangeText(IFormatProvider formatInfo, DateTime rangeStart, DateTime rangeEnd, DateTime currentDate)
        {
            // The range end is exclusive, so one tick is taken off before comparing, which keeps a
            // range ending at midnight on the 1st from counting as the next month or year. The
            // year is tested before the month, so a range from December to January shows both
            // years.
            var format = (rangeStart.Year != rangeEnd.Subtract(TimeSpan.FromTicks(1)).Year)
                      ? "{0:d MMMM yyyy} - {1:d MMMM yyyy}"
                      : ((rangeStart.Month != rangeEnd.Subtract(TimeSpan.FromTicks(1)).Month) ? "{0:d MMMM} - {1:d MMMM yyyy}" : "{0:d } - {1:d MMMM yyyy}");

            // The same one-tick shift is applied to the shown end date, so a week ending at
            // midnight prints its last day rather than the following one.
            return string.Format(formatInfo, format, rangeStart, rangeEnd.Subtract(TimeSpan.FromTicks(1)));
        }

        /// <summary>
        /// Formats name which is going to be showed as group header.
        /// </summary>
        /// <param name="formatInfo">The format info.</param>
        /// <param name="groupName">Name of the group.</param>
        protected internal virtual string FormatGroupHeaderName(IFormatProvider formatInfo, object groupName)
        {
            return FormatGroupHeaderNameInternal(formatInfo, groupName);
        }

        /// <summary>
        /// Formats the name of the week group header.
        /// </summary>
        /// <param name="formatInfo">The format info.</param>
        /// <param name="dates">The dates.</param>
        /// <param name="weekNumber">The week number.</param>
        protected internal virtual string FormatWeekGroupHeaderName(IFormatProvider formatInfo, IList<DateTime> dates, int weekNumber)
        {
            return FormatWeekGroupHeaderNameInternal(formatInfo, dates, weekNumber);
        }

        /// <summary>
        /// Gets the ShowWeekGroupHeaders state of the view.
        /// </summary>
        protected internal virtual bool GetShowWeekGroupHeaders()
        {
            return false;
        }

        /// <summary>
        /// Prepares a container for the item.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="item">The item.</param>
        protected virtual void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            GroupHeader groupHeader = element as GroupHeader;
            if (groupHeader != null)
            {
                // Command and parameter are cleared each time, so a header container that is
                // reused does not keep a command set for a previous item.
                groupHeader.Command = null;
                groupHeader.CommandParameter = null;
            }
        }

        /// <summary>
        /// Creaters a <see cref="Slot"/>, which is used when checkin available slots for a recurring appointment.
        /// </summary>
        /// <param name="from">The appointment's original date span.</param>
        /// <param name="to">The appointment's new date span.</param>
        /// <param name="firstDayOfWeek">Not used</param>
        protected virtual Slot CreateRecurringSlot(IDateSpan from, IDateSpan to, DayOfWeek firstDayOfWeek)
        {
            // The slot covers both the original and the new span, from the earlier start to the
            // later end, so availability is checked across the whole area the appointment moves
            // over.
            DateTime start = DateTimeExtensions.Min(from.Start, to.Start);
            DateTime end = DateTimeExtensions.Max(from.End, to.End);
            return new Slot(start, end);
        }

        protected virtual DateTime GetVisibleRangeStart(DateTime currentDate, CultureInfo culture, DayOfWeek? firstDayOfWeek)
        {
            // The base view starts on the current date with its time of day dropped. Derived views
            // can move it, for example to the start of a week.
            return currentDate.Date;
        }

        protected virtual DateTime GetVisibleRangeEnd(DateTime currentDate, CultureInfo culture, DayOfWeek? firstDayOfWeek)
        {
            // The end is exclusive: the start plus VisibleDays whole days.
            return this.GetVisibleRangeStart(currentDate, culture, firstDayOfWeek).AddDays(this.VisibleDays);
        }

        protected virtual IEnumerable<GroupDescription> GetGroupDescriptions()
        {
            return null;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="propertyExpression">The property expression.</param>
        protected virtual void OnPropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
        {
            // The lambda body must be a plain member access such as () => x.Prop, otherwise this
            // cast throws. Only the member name is used.
            var expression = (System.Linq.Expressions.MemberExpression)propertyExpression.Body;

            this.OnPropertyChanged(expression.Member.Name);
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The handler field is read twice without a local copy, so a handler removed between
            // the check and the call could leave it null.
            if (this.propertyChanged != null)
            {
                this.propertyChanged.Invoke(this, e);
            }
        }

        private static bool IsValidVisbleDays(object value)
        {
            var days = (int)value;
            // Zero and negative day counts are rejected, so GetVisibleRangeEnd always lies at
            // least one day after the start.
            return days > 0;
        }
        /// <summary>
        /// Each change callback below does only one thing: it raises PropertyChanged under the
        /// wrapper's name, so listeners can react to changes made by binding, style or direct set.
        /// </summary>
        private static void OnMinTimeRulerExtentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewDefinition = d as ViewDefinitionBase;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.MinTimeRulerExtent);
            }
        }
        
        private static void OnMaxTimeRulerExtentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewDefinition = d as ViewDefinitionBase;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.MaxTimeRulerExtent);
            }
        }

        private static void OnDayStartTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewDefinition = d as ViewDefinitionBase;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.DayStartTime);
            }
        }

        private static void OnDayEndTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewDefinition = d as ViewDefinitionBase;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.DayEndTime);
            }
        }

        private static void OnVisibleDaysChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewDefinition = d as ViewDefinitionBase;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.VisibleDays);
            }
        }

        private static void OnFirstDayOfWeekChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewDefinition = d as ViewDefinitionBase;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.FirstDayOfWeek);
            }
        }

        private static void OnStretchGroupHeadersPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewDefinition = d as ViewDefinitionBase;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.StretchGroupHeaders);
            }
        }

        /// <summary>
        /// The name reported is SubGroupsFilter, which matches the registered property even though
        /// the callback name differs.
        /// </summary>
        private static void OnHierarchicalGroupFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var viewDefinition = d as ViewDefinitionBase;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.SubGroupsFilter);
            }
        }

        private static void OnGroupFilterChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var viewDefinition = d as ViewDefinitionBase;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.GroupFilter);
            }
        }

        private static void OnAppointmentFilterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            var viewDefinition = d as ViewDefinitionBase;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.AppointmentFilter);
            }
        }

        private static void OnOccurrenceFilterPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewDefinition = d as ViewDefinitionBase;
            if (viewDefinition != null)
            {
                viewDefinition.OnPropertyChanged(() => viewDefinition.OccurrenceFilter);
            }
        }

        private static void OnTimerulerMajorTickStringFormatPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as ViewDefinitionBase;
            if (view != null)
            {
                view.OnPropertyChanged(() => view.TimerulerMajorTickStringFormat);
            }
        }

        private static void OnCalendarPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as ViewDefinitionBase;
            if (view != null)
            {
                view.OnPropertyChanged(() => view.Calendar);
            }
        }

        private static void OnCalendarWeekRulePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as ViewDefinitionBase;
            if (view != null)
            {
                view.OnPropertyChanged(() => view.CalendarWeekRule);
            }
        }

        private static void OnShowTimeRulerPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as ViewDefinitionBase;
            if (view != null)
            {
                view.OnPropertyChanged(() => view.ShowTimeRuler);
            }
        }
    }
}
