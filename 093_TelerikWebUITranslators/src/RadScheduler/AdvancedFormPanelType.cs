/*
 * Names the two advanced form panels; RecurrencePanel is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    public enum AdvancedFormPanelType
    {
        RecurrencePanel,

        AdvancedControlPanel
    }
}
