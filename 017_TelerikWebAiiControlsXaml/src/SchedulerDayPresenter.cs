using System.Windows;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Find an RadScheduler.SchedulerDayPresenter telerik control.
    /// </summary>
    public class SchedulerDayPresenter : SchedulerPresenter
    {
        #region Public Properties
        /// <summary>
        /// Returns an AppointmentsControl describing the All Day Appointments for the Day.
        /// </summary>
        public AppointmentsControl AllDayAppointmentsControl
        {
            // Both controls are looked up by name on every read, so each read sees the current
            // tree.
            get { return Find.ByName<AppointmentsControl>("AllDayAppointmentsControl"); }
        }
        /// <summary>
        /// Returns an AppointmentsControl describing all appointments for the Day that are not all day.
        /// </summary>
        public AppointmentsControl NotAllDayAppointmentsControl
        {
            get { return Find.ByName<AppointmentsControl>("NotAllDayAppointmentsControl"); }
        }
        #endregion
    }
}
