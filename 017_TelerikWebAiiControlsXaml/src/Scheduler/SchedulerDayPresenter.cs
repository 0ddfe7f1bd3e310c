namespace Telerik.WebAii.Controls.Xaml.Scheduler
{
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.WebAii.Silverlight;

    //An object that represents the day presenter in the Scheduler control. It contains the AllDayAppointmentsControl and NotAllDayAppointmentsControl properties.
    public class SchedulerDayPresenter : SchedulerPresenter
    {
        #region Constructor
        public SchedulerDayPresenter()
            : base()
        {

        }
        #endregion

        #region Properties
        public AppointmentsControl AllDayAppointmentsControl
        {
            get { return this.Find.ByName<AppointmentsControl>("AllDayAppointmentsControl"); }
        }

        public AppointmentsControl NotAllDayAppointmentsControl
        {
            get { return this.Find.ByName<AppointmentsControl>("NotAllDayAppointmentsControl"); }
        }
        #endregion
    }
}
