namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.WebAii.Silverlight;

    /// <summary>
    /// Wraps the month view, including its headers, scroll bar and appointment area.
    /// </summary>
    public class SchedulerMonthPresenter : SchedulerPresenter
    {
        #region Constructor
        public SchedulerMonthPresenter()
            : base()
        {

        }
        #endregion

        #region Properties
        // Contains the day names - monday, tuesday, ... buttons
        public RadUniformGrid DayHeaderGrid
        {
            // Takes the second grid nested inside the first grid in the month view, so this
            // depends on the order of the template.
            get { return this.MonthViewGrid.Find.ByType<RadUniformGrid>().Find.AllByType<RadUniformGrid>()[1]; }
        }

        // Contains the week numbers buttons
        public RadUniformGrid WeekHeaderGrid
        {
            // Takes the second grid in the month view grid, so this also depends on the order of
            // the template.
            get { return this.MonthViewGrid.Find.AllByType<RadUniformGrid>()[1]; }
        }

        public ScrollBar MonthScrollBar
        {
            get { return this.Find.ByName<ScrollBar>("PART_ScrollBar"); }
        }

        // Represents the AppointmentsControl among the ObjectMap
        public AppointmentsControl AppointmentsControl
        {
            get { return this.Find.ByType<AppointmentsControl>(); }
        }

        // Represents the Grid containing the DayHeaderGrid and WeekHeaderGrid - buttons with days and numbers
        private Grid MonthViewGrid
        {
            get { return this.Find.ByName<Grid>("monthViewGrid"); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each click scrolls one small step; the refresh brings the visible days up to date.
        /// </summary>
        public void ScrollForward()
        {
            this.MonthScrollBar.Find.ByName<RepeatButton>("VerticalSmallIncrease").User.Click();
            this.Refresh();
        }

        // Scroll back
        public void ScrollBack()
        {
            this.MonthScrollBar.Find.ByName<RepeatButton>("VerticalSmallDecrease").User.Click();
            this.Refresh();
        }

        // Opens the given numbered week
        public void OpenWeek(int index)
        {
            // The index is counted among the children of the week header grid, starting at 0.
            this.WeekHeaderGrid.Children[index].Find.ByType<RadButton>().User.Click();
        }

        // Opens the given day in the associated AppointmentsControl
        public void OpenDay(int day)
        {
            this.OpenDay(day, 0);
        }

        // the occurrence index is only applicable if there are several TimeSlots
        // with the same day text, e.g. Day View, the same days are displayed in multiple time slots.
        public void OpenDay(int day, int occurrence)
        {
            this.AppointmentsControl.OpenDay(day, occurrence);
        }
        #endregion
    }
}
