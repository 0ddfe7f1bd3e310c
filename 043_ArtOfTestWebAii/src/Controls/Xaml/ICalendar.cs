/*
 * Declares what an automated XAML calendar offers: its selection state, the sub-elements that make
 * up its chrome, and the actions that move it between dates and views. A caller reads the
 * selection through SelectedDate or SelectedDates. The caller can reach the next, previous and
 * header buttons and the month and year views as FrameworkElement handles. It drives the control
 * through Navigate, SelectDates, SelectMonth, SelectYear and ZoomOut.
 */
using System;
using System.Collections.Generic;


namespace ArtOfTest.WebAii.Controls.Xaml
{
    using System;
    using ArtOfTest.WebAii.Win32;
    using System.Windows.Automation;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    /// <summary>
    /// Interface for any custom xaml control.
    /// </summary>
    public interface ICalendar: IFrameworkElement
    {
        /// <summary>
        /// Gets or sets the date that is selected.
        /// </summary>
        DateTime? SelectedDate { get; set; }

        SelectedDatesCollection SelectedDates { get; }

        FrameworkElement NextButton { get; }
        FrameworkElement PreviousButton { get; }
        FrameworkElement HeaderButton { get; }

        FrameworkElement MonthViewElement { get; }
        FrameworkElement YearViewElement { get; }

        // Control Interactions
        void Navigate(CalendarNavigationDirection direction);

        void SelectDates(bool simulateRealUser, List<DateTime> dates, bool isInDatePicker);

        void SelectMonth(int month);

        void SelectYear(int year);

        void ZoomOut();
    }
}
