/*
 * Lists advanced form actions: two button clicks and two check box checks.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    public enum AdvancedFormActionType
    {
        SaveClick,

        CancelClick,

        AllDayCheck,

        RecurrenceCheck
    }
}
