using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
    /// <summary>
    /// Represents a RadSchedulerWeekPresenter control for Silverlight
    /// </summary>
    public class SchedulerWeekPresenter : SchedulerPresenter
    {
        /// <summary>
        /// Initializes a new instance of the RadSchedulerWeekPresenter class.
        /// </summary>
        public SchedulerWeekPresenter()
        {
        }

        /// <summary>
        /// Gets automation object that represents the all day appointments control.
        /// </summary>
        public AppointmentsControl AllDayAppointmentsControl
        {
            get
            {
                return Find.ByName<AppointmentsControl>("AllDayAppointmentsControl");
            }
        }

        /// <summary>
        /// Gets automation object that represents the not all day appointments control.
        /// </summary>
        public AppointmentsControl NotAllDayAppointmentsControl
        {
            get
            {
                return Find.ByName<AppointmentsControl>("NotAllDayAppointmentsControl");
            }
        }

        /// <summary>
        /// Gets the automation object that represents the uniform grid panel that contains the day header buttons.
        /// </summary>
        public RadUniformGrid DayHeaderGrid
        {
            get
            {
                // The header grid is looked up inside DayHeaderList so that other uniform grids in
                // the presenter are not matched.
                return Find.ByName<ItemsControl>("DayHeaderList").Find.ByType<RadUniformGrid>();
            }
        }

        /// <summary>
        /// Opens the day at the specified index.
        /// </summary>
        public void OpenDay(int index)
        {
            // The first child of each header cell is the clickable element; the index counts days
            // from the first visible column.
            DayHeaderGrid.Children[index].Children[0].User.Click();
        }
    }
}
