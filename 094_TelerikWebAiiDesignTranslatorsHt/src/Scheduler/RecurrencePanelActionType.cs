/*
 * Declares two recurrence panel actions, RadioButtonCheck (0) and CheckBoxCheck (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    public enum RecurrencePanelActionType
    {
        RadioButtonCheck,
        CheckBoxCheck
    }
}
