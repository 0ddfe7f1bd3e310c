/*
 * Declares three inline form actions, SaveClick, CancelClick and OptionsSelect, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    public enum InlineFormActionType
    {
        SaveClick,
        CancelClick,
        OptionsSelect
    }
}
