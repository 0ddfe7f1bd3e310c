using System.Windows;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Find an RadScheduler.SchedulerMonthPresenter telerik control.
    /// </summary>
    public class SchedulerMonthPresenter : SchedulerPresenter
    {
        #region Public Properties
        /// <summary>
        /// Returns the DayHeaderGrid element at the top of the Scheduler.
        /// </summary>
        public RadUniformGrid DayHeaderGrid
        {
            // Takes the second uniform grid inside the first uniform grid of the month grid; index
            // 1 depends on that nesting order.
            get { return MonthViewGrid.Find.ByType<RadUniformGrid>().Find.AllByType<RadUniformGrid>()[1]; }
        }
        /// <summary>
        /// Returns the WeekHeaderGrid element at the left of the Scheduler.
        /// </summary>
        public RadUniformGrid WeekHeaderGrid
        {
            // Second uniform grid anywhere under the month grid, counted in tree order.
            get { return MonthViewGrid.Find.AllByType<RadUniformGrid>()[1]; }
        }
        /// <summary>
        /// A ScrollBar at the right side of the RadScheduler for scrolling through the month.
        /// </summary>
        public ScrollBar MonthScrollBar
        {
            get { return Find.ByName<ScrollBar>("PART_ScrollBar"); }
        }
        /// <summary>
        /// An AppointmentsControl describing the layout.  This may contain Appointments that are all day, recurring, or not.
        /// </summary>
        public AppointmentsControl AppointmentsControl
        {
            get { return Find.ByType<AppointmentsControl>(); }
        }
        private Grid MonthViewGrid
        {
            get { return Find.ByName<Grid>("monthViewGrid"); }
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// Scroll forward.
        /// </summary>
        public void ScrollForward()
        {
            // Moves one small step, then refreshes so later lookups see the scrolled content.
            MonthScrollBar.Find.ByName<RepeatButton>("VerticalSmallIncrease").User.Click();
            Refresh();
        }
        /// <summary>
        /// Scroll back.
        /// </summary>
        public void ScrollBack()
        {
            MonthScrollBar.Find.ByName<RepeatButton>("VerticalSmallDecrease").User.Click();
            Refresh();
        }
        /// <summary>
        /// Open a specific week.
        /// </summary>
        /// <param name="index">Week index, for instance, 2nd week is index 1</param>
        public void OpenWeek(int index)
        {
            // Index is zero-based into the week header children; an index past the shown weeks
            // throws.
            Button weekButton = WeekHeaderGrid.Children[index].Find.ByType<RadButton>();
            weekButton.User.Click();
        }
        /// <summary>
        /// Open a specific day in the Scheduler.  <para>If there are two time slots for the same day, this opens
        /// the first one only.</para>
        /// </summary>
        /// <param name="day">The day of the current month to click, i.e. 3 for July 3rd</param>
        public void OpenDay(int day)
        {
            OpenDay(day, 0);
        }
        /// <summary>
        /// Open a specific day in the Scheduler.  <para>When multiple time slots show the same day number, use the occurrence
        /// to send a specific index for which time slot to select, i.e. 2nd, 3rd, etc.</para>
        /// </summary>
        /// <param name="day">The day of the current month to click, i.e. 3 for July 3rd</param>
        /// <param name="occurrence">The occurrence index of the time slots showing the day number</param>
        public void OpenDay(int day, int occurrence)
        {
            AppointmentsControl.OpenDay(day, occurrence);
        }
        #endregion
    }
}
