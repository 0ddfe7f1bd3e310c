using System;
using System.Windows.Forms;

namespace Telerik.TestStudio.BaseUI.UI.CommonDialogs
{
    /// <summary>
    /// The base of a dialog's content shown by ModalWindow: the content base of
    /// Telerik.TestStudio.Interfaces.UI (its title, buttons and their texts, and the checks before
    /// a button closes the dialog), under the namespace the dialogs and their pages name; a content
    /// that changes views shows or hides its buttons (OnButtonVisibilityStateChanged).
    /// </summary>
    public class ModalDialogContentBase : Telerik.TestStudio.Interfaces.UI.ModalDialogContentBase
    {
        /// <summary>
        /// The window shows or hides the content's button.
        /// </summary>
        public event Action<DialogResult, bool> ButtonVisibilityStateChanged;

        public virtual void OnButtonVisibilityStateChanged(DialogResult button, bool visible)
        {
            ButtonVisibilityStateChanged?.Invoke(button, visible);
        }
    }
}
