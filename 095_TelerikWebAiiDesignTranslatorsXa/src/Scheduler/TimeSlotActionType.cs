/*
 * Names three time slot actions: open day, select, show all appointments.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    public enum TimeSlotActionType
    {
        OpenDay,
        Select,
        ShowAllAppointments
    }
}
