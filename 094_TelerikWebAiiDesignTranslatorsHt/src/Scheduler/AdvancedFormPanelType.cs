/*
 * Declares two advanced form panels, RecurrencePanel (0) and AdvancedControlPanel (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    public enum AdvancedFormPanelType
    {
        RecurrencePanel,
        AdvancedControlPanel
    }
}
