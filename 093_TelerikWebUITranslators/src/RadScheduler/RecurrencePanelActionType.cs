/*
 * Lists recurrence panel actions by input kind: radio button, check box, text area and drop-down.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    public enum RecurrencePanelActionType
    {
        RadioButtonCheck,

        CheckBoxCheck,

        TextAreaSetText,

        DropDownSelect
    }
}
