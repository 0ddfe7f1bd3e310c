/*
 * Recognises a prompt window by looking up three dialog items by number: the edit box with
 * promptTextEditId and the buttons numbered 1 and 2, each checked for its window class. A missing
 * item or a wrong class returns early with Success false. On a match only the OK button is stored,
 * built from the dialog and the number 1.
 */
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.WindowBased
{
    class IEPromptDialogMatch : IPromptWindowDialogMatch
    {
        public IEPromptDialogMatch(Window dialog)
        {
            if (dialog == null)
            {
                return;
            }

            const int promptTextEditId = 8133;
            HWND hPromptEdit = NativeMethods.User32.GetDlgItem(dialog.Handle, promptTextEditId);

            if (hPromptEdit.IsNull || hPromptEdit.ClassName != "Edit")
            {
                return;
            }

            HWND hOkButton = NativeMethods.User32.GetDlgItem(dialog.Handle, 1);

            if (hOkButton.IsNull || hOkButton.ClassName != "Button")
            {
                return;
            }

            HWND hCancelButton = NativeMethods.User32.GetDlgItem(dialog.Handle, 2);

            if (hCancelButton.IsNull || hCancelButton.ClassName != "Button")
            {
                return;
            }

            Success = true;

            OkButton = new Button(dialog, 1);
        }

        public Button OkButton { get; private set; }
        public bool Success { get; private set; }
    }
}
