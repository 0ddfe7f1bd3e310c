/*
 * Wraps a calendar control and its day and month buttons for test automation. Plain properties
 * read and write remote values through GetProperty and SetProperty, each keyed by a static
 * AutomationProperty descriptor that pairs a name with a type. Template parts such as the next and
 * previous buttons are found by name on every access, not cached. Actions that drive the UI first
 * give focus to the owning WpfWindow and then hand the calendar and part names to
 * XamlControlHelper. Month and year selection also require the matching DisplayMode and throw
 * InvalidOperationException otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Wpf;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    #region [ Calendar ]
    public class Calendar : Control, ICalendar
    {
        /// <summary>
        /// Descriptor for the selected dates collection; its declared type is the Silverlight
        /// SelectedDatesCollection, and SelectedDates casts the fetched value to that type.
        /// </summary>
        public static AutomationProperty SelectedDatesProperty = new AutomationProperty("SelectedDates", typeof(ArtOfTest.WebAii.Silverlight.SelectedDatesCollection));
        /// <summary>
        /// Template part names looked up by FindElementByName; Navigate also passes the next and
        /// previous names to the helper, so they must match the names used in the control template.
        /// </summary>
        private const string NextButtonName = "PART_NextButton";
        private const string PreviousButtonName = "PART_PreviousButton";
        private const string HeaderButtonName = "PART_HeaderButton";
        private const string MonthViewElementName = "PART_MonthView";
        private const string YearViewElementName = "PART_YearView";

        public ArtOfTest.WebAii.Silverlight.SelectedDatesCollection SelectedDates
        {
            get
            {
                return (ArtOfTest.WebAii.Silverlight.SelectedDatesCollection)GetProperty(SelectedDatesProperty);
            }
        }

        /// <summary>
        /// Searches the calendar's tree by part name on each read, so the result follows the
        /// current visual tree rather than a stored element; the same holds for the other part
        /// properties below.
        /// </summary>
        public virtual ArtOfTest.WebAii.Silverlight.FrameworkElement NextButton
        {
            get
            {
                return XamlControlHelper.FindElementByName(this, NextButtonName);
            }
        }
        public virtual ArtOfTest.WebAii.Silverlight.FrameworkElement PreviousButton
        {
            get
            {
                return XamlControlHelper.FindElementByName(this, PreviousButtonName);
            }
        }
        public virtual ArtOfTest.WebAii.Silverlight.FrameworkElement MonthViewElement
        {
            get
            {
                return XamlControlHelper.FindElementByName(this, MonthViewElementName);
            }
        }
        public virtual ArtOfTest.WebAii.Silverlight.FrameworkElement YearViewElement
        {
            get
            {
                return XamlControlHelper.FindElementByName(this, YearViewElementName);
            }
        }
       
        public virtual ArtOfTest.WebAii.Silverlight.FrameworkElement HeaderButton
        {
            get
            {
                return XamlControlHelper.FindElementByName(this, HeaderButtonName);
            }

        }

        #region [ Methods ]

        /// <summary>
        /// Focuses the hosting window before the helper acts, so the input goes to this window; the
        /// helper receives both button names along with the direction.
        /// </summary>
        public void Navigate(CalendarNavigationDirection direction)
        {
            (this.Application as WpfWindow).SetWindowFocus();
            XamlControlHelper.NavigateCalendar(this, direction, NextButtonName, PreviousButtonName);
        }

        /// <summary>
        /// Delegates straight to the helper without focusing the window first, unlike the other
        /// actions; isInDatePicker is passed through unchanged.
        /// </summary>
        public void SelectDates(bool simulateRealUser, List<DateTime> dates, bool isInDatePicker)
        {
            XamlControlHelper.SelectCalendarDates(this, simulateRealUser, dates, isInDatePicker);
        }

        public void SelectMonth(int month)
        {
            // Guard: a month can only be chosen in year mode, so any other mode, for example
            // Month, throws before any focus change or input happens.
            if (this.DisplayMode != CalendarMode.Year)
            {
                throw new InvalidOperationException("Cannot select a month unless calendar is in year display mode!");
            }

            (this.Application as WpfWindow).SetWindowFocus();
            XamlControlHelper.SelectCalendarMonth(this, month);
        }

        public void SelectYear(int year)
        {
            // Same guard one level up: picking a year needs decade mode, and in Month or Year mode
            // this throws before touching the window.
            if (this.DisplayMode != CalendarMode.Decade)
            {
                throw new InvalidOperationException("Cannot drill down to a year unless calendar is in decade display mode!");
            }

            (this.Application as WpfWindow).SetWindowFocus();
            XamlControlHelper.SelectCalendarYear(this, year);
        }

        /// <summary>
        /// Zooms the calendar out (e.g. from days to months)
        /// </summary>
        public void ZoomOut()
        {
            (this.Application as WpfWindow).SetWindowFocus();
            // Unlike SelectMonth and SelectYear, no DisplayMode check is made before zooming out.
            XamlControlHelper.ZoomCalendarOut(this);
        }

        #endregion

        #region [ Implementation ]

        public Calendar()
        {
        }

        #endregion

        #region [ Properties ]


        /// <summary>
        /// The getter unboxes the fetched value straight to DateTime, so a null result would throw;
        /// the nullable properties below cast to DateTime? instead, where null stays null.
        /// </summary>
        public DateTime DisplayDate
        {
            get { return (DateTime)GetProperty(DisplayDateProperty); }
            set { SetProperty(DisplayDateProperty, value); }
        }

        /// <summary>
        /// A null here stands for an unset end date; DisplayDateStart below behaves the same way.
        /// </summary>
        public DateTime? DisplayDateEnd
        {
            get { return (DateTime?)GetProperty(DisplayDateEndProperty); }
            set { SetProperty(DisplayDateEndProperty, value); }
        }

        public DateTime? DisplayDateStart
        {
            get { return (DateTime?)GetProperty(DisplayDateStartProperty); }
            set { SetProperty(DisplayDateStartProperty, value); }
        }

        /// <summary>
        /// Read by SelectMonth and SelectYear to decide whether they may act.
        /// </summary>
        public CalendarMode DisplayMode
        {
            get { return (CalendarMode)GetProperty(DisplayModeProperty); }
            set { SetProperty(DisplayModeProperty, value); }
        }

        public DayOfWeek FirstDayOfWeek
        {
            get { return (DayOfWeek)GetProperty(FirstDayOfWeekProperty); }
            set { SetProperty(FirstDayOfWeekProperty, value); }
        }

        public bool IsTodayHighlighted
        {
            get { return (bool)GetProperty(IsTodayHighlightedProperty); }
            set { SetProperty(IsTodayHighlightedProperty, value); }
        }

        public DateTime? SelectedDate
        {
            get { return (DateTime?)GetProperty(SelectedDateProperty); }
            set { SetProperty(SelectedDateProperty, value); }
        }

        public CalendarSelectionMode SelectionMode
        {
            get { return (CalendarSelectionMode)GetProperty(SelectionModeProperty); }
            set { SetProperty(SelectionModeProperty, value); }
        }

        #endregion

        /// <summary>
        /// Descriptors read by the properties above; static field initializers run before any
        /// instance is used, so placing them after the properties is harmless.
        /// </summary>
        public static AutomationProperty DisplayDateProperty = new AutomationProperty("DisplayDate", typeof(DateTime));
        public static AutomationProperty DisplayDateEndProperty = new AutomationProperty("DisplayDateEnd", typeof(DateTime?));
        public static AutomationProperty DisplayDateStartProperty = new AutomationProperty("DisplayDateStart", typeof(DateTime?));
        public static AutomationProperty DisplayModeProperty = new AutomationProperty("DisplayMode", typeof(CalendarMode));
        public static AutomationProperty FirstDayOfWeekProperty = new AutomationProperty("FirstDayOfWeek", typeof(DayOfWeek));
        public static AutomationProperty IsTodayHighlightedProperty = new AutomationProperty("IsTodayHighlighted", typeof(bool));
        public static AutomationProperty SelectedDateProperty = new AutomationProperty("SelectedDate", typeof(DateTime?));
        public static AutomationProperty SelectionModeProperty = new AutomationProperty("SelectionMode", typeof(CalendarSelectionMode));
        /// <summary>
        /// Returns the assembly-qualified name of the Calendar type in the toolkit assembly that
        /// this wrapper represents.
        /// </summary>
        public override string GetRealType()
        {
            return "Microsoft.Windows.Controls.Calendar, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
    #endregion

    #region [ CalendarButton ]
    /// <summary>
    /// Button wrapper that adds the HasSelectedDays and IsInactive flags, each read and written
    /// through its own descriptor, and reports the toolkit CalendarButton type.
    /// </summary>
    public class CalendarButton : Button , ICalendarButton
    {
        public CalendarButton()
        {
        }

        #region [ Properties ]

        /// <summary>
        /// Cast to bool, so a null value fetched for this flag would throw; IsInactive behaves the
        /// same way.
        /// </summary>
        public bool HasSelectedDays
        {
            get { return (bool)GetProperty(HasSelectedDaysProperty); }
            set { SetProperty(HasSelectedDaysProperty, value); }
        }
        
        public bool IsInactive
        {
            get { return (bool)GetProperty(IsInactiveProperty); }
            set { SetProperty(IsInactiveProperty, value); }
        }

        #endregion

        /// <summary>
        /// Descriptors for the two flags; this class's IsInactiveProperty is separate from the one
        /// declared on CalendarDayButton.
        /// </summary>
        public static AutomationProperty HasSelectedDaysProperty = new AutomationProperty("HasSelectedDays", typeof(bool));
        public static AutomationProperty IsInactiveProperty = new AutomationProperty("IsInactive", typeof(bool));
        public override string GetRealType()
        {
            return "Microsoft.Windows.Controls.Primitives.CalendarButton, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
    #endregion

    #region [ CalendarDayButton ]
    /// <summary>
    /// Day button wrapper exposing five boolean state flags, each backed by its own descriptor and
    /// cast to bool on read.
    /// </summary>
    public class CalendarDayButton : Button, ICalendarDayButton
    {
        public CalendarDayButton()
        {
        }

        #region [ Properties ]


        public bool IsToday
        {
            get { return (bool)GetProperty(IsTodayProperty); }
            set { SetProperty(IsTodayProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)GetProperty(IsSelectedProperty); }
            set { SetProperty(IsSelectedProperty, value); }
        }

        public bool IsInactive
        {
            get { return (bool)GetProperty(IsInactiveProperty); }
            set { SetProperty(IsInactiveProperty, value); }
        }

        public bool IsBlackedOut
        {
            get { return (bool)GetProperty(IsBlackedOutProperty); }
            set { SetProperty(IsBlackedOutProperty, value); }
        }

        public bool IsHighlighted
        {
            get { return (bool)GetProperty(IsHighlightedProperty); }
            set { SetProperty(IsHighlightedProperty, value); }
        }

        #endregion

        /// <summary>
        /// One descriptor per flag above, each typed bool to match the getter's cast.
        /// </summary>
        public static AutomationProperty IsTodayProperty = new AutomationProperty("IsToday", typeof(bool));
        public static AutomationProperty IsSelectedProperty = new AutomationProperty("IsSelected", typeof(bool));
        public static AutomationProperty IsInactiveProperty = new AutomationProperty("IsInactive", typeof(bool));
        public static AutomationProperty IsBlackedOutProperty = new AutomationProperty("IsBlackedOut", typeof(bool));
        public static AutomationProperty IsHighlightedProperty = new AutomationProperty("IsHighlighted", typeof(bool));
        /// <summary>
        /// Reports the toolkit CalendarDayButton type name for this wrapper.
        /// </summary>
        public override string GetRealType()
        {
            return "Microsoft.Windows.Controls.Primitives.CalendarDayButton, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
    #endregion
}
