/*
 * Declares two appointment actions, Delete (0) and Edit (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    public enum AppointmentActionType
    {
        Delete,
        Edit
    }
}
