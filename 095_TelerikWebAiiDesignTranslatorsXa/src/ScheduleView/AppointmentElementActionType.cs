/*
 * Names the two schedule view appointment element actions: select, delete.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.ScheduleView
{
    public enum AppointmentElementActionType
    {
        Select,
        Delete
    }
}
