/*
 * Names the two scheduler appointment item actions: select, delete.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Scheduler
{
    public enum AppointmentItemActionType
    {
        Select,
        Delete
    }
}
