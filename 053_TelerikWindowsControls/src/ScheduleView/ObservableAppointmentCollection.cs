/*
 * An ObservableCollection of Appointment items that adds only a parameterless constructor.
 */
using System.Collections.ObjectModel;


namespace Telerik.Windows.Controls.ScheduleView
{
    public class ObservableAppointmentCollection : ObservableCollection<Appointment>    
    {        
        public ObservableAppointmentCollection()
            : base()
        { 
        }
    }
}
