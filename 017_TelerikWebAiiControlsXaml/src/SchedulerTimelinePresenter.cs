using System.Windows;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Find an RadScheduler.SchedulerTimelinePresenter telerik control.
    /// </summary>
    public class SchedulerTimelinePresenter : SchedulerPresenter
    {
        #region Public Properites
        /// <summary>
        /// Returns the DayHeaderGrid that represents the Header at the top of the RadScheduler.
        /// </summary>
        public RadUniformGrid DayHeaderGrid
        {
            // Takes the first uniform grid under the presenter as the day header.
            get { return Find.ByType<RadUniformGrid>(); }
        }
        /// <summary>
        /// Returns an AppointmentsControl that can be used to manipulate and view all appointments.
        /// </summary>
        public AppointmentsControl AppointmentsControl
        {
            get { return Find.ByType<AppointmentsControl>(); }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Open a specific day in Day View.
        /// </summary>
        /// <param name="dayIndex">The index of the day header button describing the day, for instance, Sunday is index 0, Monday is index 1</param>
        public void OpenHeaderDay(int dayIndex)
        {
            // Clicks the first Button inside the header cell at the zero-based index; an
            // out-of-range index throws.
            DayHeaderGrid.Children[dayIndex].Find.ByType<Button>().User.Click();
        }
        #endregion
    }
}
