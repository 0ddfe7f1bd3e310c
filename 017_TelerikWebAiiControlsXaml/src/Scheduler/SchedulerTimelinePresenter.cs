using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
    /// <summary>
    /// Represents a SchedulerTimelinePresenter control for Silverlight.
    /// Used to visualize the appointments of the scheduler in a more informative way - grouped by slots of time.
    /// </summary>
    public class SchedulerTimelinePresenter : SchedulerPresenter
    {
        /// <summary>
        /// Initializes a new instance of the SchedulerTimelinePresenter class.
        /// </summary>
        public SchedulerTimelinePresenter()
        {
            
        }

        /// <summary>
        /// Gets the automation object that represents the uniform grid panel that contains the day header buttons.
        /// </summary>
        public RadUniformGrid DayHeaderGrid
        {
            get
            {
                // This takes the first RadUniformGrid in the presenter, which is assumed to be the
                // day header strip.
                return Find.ByType<RadUniformGrid>();
            }
        }

        /// <summary>
        /// Returns an AppointmentsControl that contains all appointments within the Scheduler.
        /// </summary>
        public AppointmentsControl AppointmentsControl
        {
            get { return this.Find.ByType<AppointmentsControl>(); }
        }

        /// <summary>
        /// Opens the day represented by the header strip , located at the specified index.
        /// </summary>
        /// <param name="dayIndex">The index of the day header.</param>
        public void OpenHeaderDay(int dayIndex)
        {
            // Each header cell is expected to contain a Button; an out-of-range index throws.
            DayHeaderGrid.Children[dayIndex].Find.ByType<Button>().User.Click();
        }
    }
}
