namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows.Automation.Peers;
    using Telerik.Windows.Controls.Calendar;

    /// <summary>
    /// The span a calendar view shows: a month of days, a year of months, a decade of years or a
    /// century of decades.
    /// </summary>
    public enum DisplayMode
    {
        MonthView,
        YearView,
        DecadeView,
        CenturyView
    }

    /// <summary>
    /// What a click in the calendar selects: a day, a whole month, or a whole year.
    /// </summary>
    public enum DateSelectionMode
    {
        Day,
        Month,
        Year
    }

    /// <summary>
    /// The WPF calendar with the suite's view modes and selection modes, several months at once
    /// (<see cref="Rows"/> by <see cref="Columns"/> views), a selectable range and a read-only state.
    /// </summary>
    [TelerikToolboxCategory("Input")]
    public class RadCalendar : System.Windows.Controls.Calendar
    {
        public static readonly DependencyProperty DisplayModeProperty = Register("DisplayMode", typeof(DisplayMode), DisplayMode.MonthView, OnDisplayModeChanged);
        public static readonly DependencyProperty SelectionModeProperty = Register("SelectionMode", typeof(SelectionMode), SelectionMode.Single, OnSelectionModeChanged);
        public static readonly DependencyProperty DateSelectionModeProperty = Register("DateSelectionMode", typeof(DateSelectionMode), DateSelectionMode.Day);
        public static readonly DependencyProperty RowsProperty = Register("Rows", typeof(int), 1, OnViewsChanged);
        public static readonly DependencyProperty ColumnsProperty = Register("Columns", typeof(int), 1, OnViewsChanged);
        public static readonly DependencyProperty OrientationProperty = Register("Orientation", typeof(Orientation), Orientation.Horizontal);
        public static readonly DependencyProperty SelectableDateStartProperty = Register("SelectableDateStart", typeof(DateTime?), null);
        public static readonly DependencyProperty SelectableDateEndProperty = Register("SelectableDateEnd", typeof(DateTime?), null);
        public static readonly DependencyProperty IsReadOnlyProperty = Register("IsReadOnly", typeof(bool), false);
        public static readonly DependencyProperty CultureProperty = Register("Culture", typeof(CultureInfo), null, OnViewsChanged);
        public static readonly DependencyProperty CalendarWeekRuleProperty = Register("CalendarWeekRule", typeof(CalendarWeekRule), CalendarWeekRule.FirstDay);
        public static readonly DependencyProperty AreWeekNamesVisibleProperty = Register("AreWeekNamesVisible", typeof(bool), true);
        public static readonly DependencyProperty AreWeekNumbersVisibleProperty = Register("AreWeekNumbersVisible", typeof(bool), true);
        public static readonly DependencyProperty HeaderVisibilityProperty = Register("HeaderVisibility", typeof(Visibility), Visibility.Visible);
        public static readonly DependencyProperty ViewsHeaderVisibilityProperty = Register("ViewsHeaderVisibility", typeof(Visibility), Visibility.Collapsed);
        public static readonly DependencyProperty MonthViewHeaderFormatProperty = Register("MonthViewHeaderFormat", typeof(string), "MMMM yyyy");
        public static readonly DependencyProperty YearViewHeaderFormatProperty = Register("YearViewHeaderFormat", typeof(string), "yyyy");
        public static readonly DependencyProperty DecadeViewHeaderFormatProperty = Register("DecadeViewHeaderFormat", typeof(string), "yyyy");

        private List<CalendarView> calendarViews;

        public RadCalendar()
        {
            this.DisplayDateChanged += (s, e) => this.InvalidateViews();
            this.SelectedDatesChanged += this.OnSelectedDatesChanged;
        }

        public new DisplayMode DisplayMode { get { return (DisplayMode)this.GetValue(DisplayModeProperty); } set { this.SetValue(DisplayModeProperty, value); } }
        public new SelectionMode SelectionMode { get { return (SelectionMode)this.GetValue(SelectionModeProperty); } set { this.SetValue(SelectionModeProperty, value); } }
        public DateSelectionMode DateSelectionMode { get { return (DateSelectionMode)this.GetValue(DateSelectionModeProperty); } set { this.SetValue(DateSelectionModeProperty, value); } }
        public int Rows { get { return (int)this.GetValue(RowsProperty); } set { this.SetValue(RowsProperty, value); } }
        public int Columns { get { return (int)this.GetValue(ColumnsProperty); } set { this.SetValue(ColumnsProperty, value); } }
        public Orientation Orientation { get { return (Orientation)this.GetValue(OrientationProperty); } set { this.SetValue(OrientationProperty, value); } }
        public DateTime? SelectableDateStart { get { return (DateTime?)this.GetValue(SelectableDateStartProperty); } set { this.SetValue(SelectableDateStartProperty, value); } }
        public DateTime? SelectableDateEnd { get { return (DateTime?)this.GetValue(SelectableDateEndProperty); } set { this.SetValue(SelectableDateEndProperty, value); } }
        public bool IsReadOnly { get { return (bool)this.GetValue(IsReadOnlyProperty); } set { this.SetValue(IsReadOnlyProperty, value); } }
        public CultureInfo Culture { get { return (CultureInfo)this.GetValue(CultureProperty); } set { this.SetValue(CultureProperty, value); } }
        public CalendarWeekRule CalendarWeekRule { get { return (CalendarWeekRule)this.GetValue(CalendarWeekRuleProperty); } set { this.SetValue(CalendarWeekRuleProperty, value); } }
        public bool AreWeekNamesVisible { get { return (bool)this.GetValue(AreWeekNamesVisibleProperty); } set { this.SetValue(AreWeekNamesVisibleProperty, value); } }
        public bool AreWeekNumbersVisible { get { return (bool)this.GetValue(AreWeekNumbersVisibleProperty); } set { this.SetValue(AreWeekNumbersVisibleProperty, value); } }
        public Visibility HeaderVisibility { get { return (Visibility)this.GetValue(HeaderVisibilityProperty); } set { this.SetValue(HeaderVisibilityProperty, value); } }
        public Visibility ViewsHeaderVisibility { get { return (Visibility)this.GetValue(ViewsHeaderVisibilityProperty); } set { this.SetValue(ViewsHeaderVisibilityProperty, value); } }
        public string MonthViewHeaderFormat { get { return (string)this.GetValue(MonthViewHeaderFormatProperty); } set { this.SetValue(MonthViewHeaderFormatProperty, value); } }
        public string YearViewHeaderFormat { get { return (string)this.GetValue(YearViewHeaderFormatProperty); } set { this.SetValue(YearViewHeaderFormatProperty, value); } }
        public string DecadeViewHeaderFormat { get { return (string)this.GetValue(DecadeViewHeaderFormatProperty); } set { this.SetValue(DecadeViewHeaderFormatProperty, value); } }

        /// <summary>
        /// The header element of the template (the month name and the navigation buttons), if any.
        /// </summary>
        public FrameworkElement NavigationHeader
        {
            get { return this.ChildrenOfType<Button>().FirstOrDefault(b => b.Name == "PART_HeaderButton"); }
        }

        /// <summary>
        /// The header text: the shown month or year in the view's header format.
        /// </summary>
        public string HeaderContent
        {
            get
            {
                DateTime date = this.DisplayDate;
                CultureInfo culture = this.Culture ?? CultureInfo.CurrentCulture;
                switch (this.DisplayMode)
                {
                    case DisplayMode.MonthView:
                        return date.ToString(this.MonthViewHeaderFormat, culture);
                    case DisplayMode.YearView:
                        return date.ToString(this.YearViewHeaderFormat, culture);
                    default:
                        int span = this.DisplayMode == DisplayMode.DecadeView ? 10 : 100;
                        DateTime first = new DateTime(date.Year - (date.Year % span), 1, 1);
                        return first.ToString(this.DecadeViewHeaderFormat, culture) + "-" + first.AddYears(span - 1).ToString(this.DecadeViewHeaderFormat, culture);
                }
            }
        }

        /// <summary>
        /// The months shown: <see cref="Rows"/> times <see cref="Columns"/> from the display date on.
        /// </summary>
        public IList<CalendarView> CalendarViews
        {
            get
            {
                if (this.calendarViews == null)
                {
                    DateTime first = new DateTime(this.DisplayDate.Year, this.DisplayDate.Month, 1);
                    this.calendarViews = Enumerable.Range(0, Math.Max(1, this.Rows) * Math.Max(1, this.Columns))
                        .Select(i => new CalendarView(this, first.AddMonths(i)))
                        .ToList();
                }
                return this.calendarViews;
            }
        }

        /// <summary>
        /// The views that hold a selected date.
        /// </summary>
        public IEnumerable<CalendarView> SelectedCalendarViews
        {
            get { return this.CalendarViews.Where(v => v.ItemsSource.OfType<CalendarButtonContent>().Any(c => c.IsSelected)); }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadCalendarAutomationPeer(this);
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            e.Handled |= this.IsReadOnly;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            e.Handled |= this.IsReadOnly;
        }

        private void OnSelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            // Dates outside the selectable range are taken out once the calendar has finished
            // its own change of the selection.
            if (this.SelectedDates.Any(d => !this.IsSelectable(d)))
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    foreach (DateTime date in this.SelectedDates.Where(d => !this.IsSelectable(d)).ToList())
                    {
                        this.SelectedDates.Remove(date);
                    }
                }));
            }
            this.InvalidateViews();
        }

        private bool IsSelectable(DateTime date)
        {
            return (!this.SelectableDateStart.HasValue || date >= this.SelectableDateStart.Value.Date)
                && (!this.SelectableDateEnd.HasValue || date <= this.SelectableDateEnd.Value.Date);
        }

        private void InvalidateViews()
        {
            this.calendarViews = null;
            RadCalendarAutomationPeer peer = UIElementAutomationPeer.FromElement(this) as RadCalendarAutomationPeer;
            if (peer != null)
            {
                peer.InvalidateAutomationPeersCache();
            }
        }

        private static void OnDisplayModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadCalendar calendar = (RadCalendar)d;
            DisplayMode mode = (DisplayMode)e.NewValue;
            ((System.Windows.Controls.Calendar)calendar).DisplayMode = mode == DisplayMode.MonthView ? CalendarMode.Month : mode == DisplayMode.YearView ? CalendarMode.Year : CalendarMode.Decade;
        }

        private static void OnSelectionModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadCalendar calendar = (RadCalendar)d;
            ((System.Windows.Controls.Calendar)calendar).SelectionMode = (SelectionMode)e.NewValue == SelectionMode.Single ? CalendarSelectionMode.SingleDate : CalendarSelectionMode.MultipleRange;
        }

        private static void OnViewsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadCalendar)d).InvalidateViews();
        }

        private static DependencyProperty Register(string name, Type type, object defaultValue, PropertyChangedCallback callback = null)
        {
            return DependencyProperty.Register(name, type, typeof(RadCalendar), new PropertyMetadata(defaultValue, callback));
        }
    }
}

namespace Telerik.Windows.Controls.Calendar
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using Telerik.Windows.Automation.Peers;

    /// <summary>
    /// One day of a calendar view.
    /// </summary>
    public class CalendarButtonContent
    {
        public CalendarButtonContent(DateTime date, string text, bool isSelected)
        {
            this.Date = date;
            this.Text = text;
            this.IsSelected = isSelected;
        }

        public DateTime Date { get; private set; }

        public string Text { get; private set; }

        public bool IsSelected { get; private set; }

        public override string ToString()
        {
            return this.Text;
        }
    }

    /// <summary>
    /// The days of one month of a <see cref="RadCalendar"/>, each marked when selected.
    /// </summary>
    public class CalendarView : ItemsControl
    {
        public CalendarView(RadCalendar calendar, DateTime month)
        {
            this.Month = month;
            CultureInfo culture = calendar.Culture ?? CultureInfo.CurrentCulture;
            this.ItemsSource = Enumerable.Range(0, DateTime.DaysInMonth(month.Year, month.Month))
                .Select(day => month.AddDays(day))
                .Select(date => new CalendarButtonContent(date, date.ToString("D", culture), calendar.SelectedDates.Contains(date)))
                .ToList();
        }

        public DateTime Month { get; private set; }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new CalendarViewAutomationPeer(this);
        }
    }
}

namespace Telerik.Windows.Automation.Peers
{
    using System.Collections.Generic;
    using System.Windows.Automation.Peers;
    using Telerik.Windows.Controls.Calendar;

    /// <summary>
    /// Exposes a month of a calendar, and its days, to UI Automation.
    /// </summary>
    public class CalendarViewAutomationPeer : ItemsControlAutomationPeer
    {
        private readonly Dictionary<object, ItemAutomationPeer> itemPeers = new Dictionary<object, ItemAutomationPeer>();

        public CalendarViewAutomationPeer(CalendarView owner)
            : base(owner)
        {
        }

        /// <summary>
        /// The peer of a day of this view (the same one each time).
        /// </summary>
        public ItemAutomationPeer GetItemAutomationPeer(object item)
        {
            ItemAutomationPeer peer;
            if (!this.itemPeers.TryGetValue(item, out peer))
            {
                peer = this.CreateItemAutomationPeer(item);
                this.itemPeers[item] = peer;
            }
            return peer;
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            return new CalendarButtonAutomationPeer(item, this);
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Calendar;
        }

        protected override string GetClassNameCore()
        {
            return "CalendarView";
        }
    }

    /// <summary>
    /// Exposes a day of a calendar view to UI Automation.
    /// </summary>
    public class CalendarButtonAutomationPeer : ItemAutomationPeer
    {
        public CalendarButtonAutomationPeer(object item, ItemsControlAutomationPeer itemsControlAutomationPeer)
            : base(item, itemsControlAutomationPeer)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.DataItem;
        }

        protected override string GetClassNameCore()
        {
            return "CalendarButton";
        }

        protected override string GetNameCore()
        {
            return this.Item != null ? this.Item.ToString() : string.Empty;
        }
    }
}
