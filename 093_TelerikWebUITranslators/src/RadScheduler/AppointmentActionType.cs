/*
 * Names the appointment delete and edit actions; Delete is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    public enum AppointmentActionType
    {
        Delete,

        Edit
    }
}
