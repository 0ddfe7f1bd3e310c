/*
 * Declares four modal dialog actions, Option1Check at 0 through CancelClick at 3.
 */
namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    public enum ModalDialogActionType
    {
        Option1Check,
        Option2Check,
        OkClick,
        CancelClick
    }
}
