/*
 * Declares four advanced form actions, SaveClick at 0 through RecurrenceCheck at 3.
 */
namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    public enum AdvancedFormActionType
    {
        SaveClick,
        CancelClick,
        AllDayCheck,
        RecurrenceCheck
    }
}
