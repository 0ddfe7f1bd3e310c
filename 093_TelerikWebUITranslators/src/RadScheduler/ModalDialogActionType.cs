/*
 * Lists modal dialog actions: checking option one or two, and clicking OK or Cancel.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    public enum ModalDialogActionType
    {
        Option1Check,

        Option2Check,

        OkClick,

        CancelClick
    }
}
