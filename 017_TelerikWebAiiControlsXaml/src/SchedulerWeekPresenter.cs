using System.Windows;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;
    /// <summary>
    /// Find an RadScheduler.SchedulerWeekPresenter telerik control.
    /// </summary>
    public class SchedulerWeekPresenter : SchedulerPresenter
    {
        #region Public Properties
        /// <summary>
        /// Returns an AppointmentsControl describing all the Appointments for the Week that are all day.
        /// </summary>
        public AppointmentsControl AllDayAppointmentsControl
        {
            get { return Find.ByName<AppointmentsControl>("AllDayAppointmentsControl"); }
        }
        /// <summary>
        /// Returns an AppointmentsControl describing all the Appointments for the Week that are not all day.
        /// </summary>
        public AppointmentsControl NotAllDayAppointmentsControl
        {
            get { return Find.ByName<AppointmentsControl>("NotAllDayAppointmentsControl"); }
        }
        /// <summary>
        /// Returns the header defining the Days across the top of the RadScheduler.
        /// </summary>
        public RadUniformGrid DayHeaderGrid
        {
            get { return Find.ByName<ArtOfTest.WebAii.Silverlight.UI.ItemsControl>("DayHeaderList").Find.ByType<RadUniformGrid>(); }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Clicks on a specific day button to open Day View on that day.
        /// </summary>
        /// <param name="index">The index of the day, for instance, 0 is Sunday, 1 is Monday</param>
        public void OpenDay(int index)
        {
            // Clicks the first child of the header cell at the zero-based index.
            var dayButton = DayHeaderGrid.Children[index].Children[0];
            dayButton.User.Click();
        }
        #endregion
    }
}
