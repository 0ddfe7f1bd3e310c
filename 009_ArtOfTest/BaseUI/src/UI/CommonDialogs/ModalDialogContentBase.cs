namespace Telerik.TestStudio.BaseUI.UI.CommonDialogs
{
    /// <summary>
    /// The base of a dialog's content shown by ModalWindow: the content base of
    /// Telerik.TestStudio.Interfaces.UI (its title, buttons and their texts, and the checks before
    /// a button closes the dialog), under the namespace the dialogs and their pages name.
    /// </summary>
    public class ModalDialogContentBase : Telerik.TestStudio.Interfaces.UI.ModalDialogContentBase
    {
    }
}
