/*
 * Declares two advanced edit form check boxes, AllDay (0) and Recurrence (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    public enum AdvancedEditFormCheckBoxType
    {
        AllDay,
        Recurrence
    }
}
