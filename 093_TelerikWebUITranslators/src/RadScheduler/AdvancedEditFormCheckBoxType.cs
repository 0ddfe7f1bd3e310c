/*
 * Names the two advanced form check boxes; AllDay is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    public enum AdvancedEditFormCheckBoxType
    {
        AllDay,

        Recurrence
    }
}
