/*
 * Lists the inline form save, cancel and options actions; SaveClick is the default.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    public enum InlineFormActionType
    {
        SaveClick,
        
        CancelClick,

        OptionsSelect
    }
}
