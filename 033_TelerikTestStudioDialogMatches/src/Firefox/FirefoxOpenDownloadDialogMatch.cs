/*
 * Recognizes a download dialog that offers to open or save a file, and exposes its two choice
 * radio buttons and its OK and Cancel buttons. The window class name must first equal a fixed
 * value. The last Custom child then supplies the radio buttons, and the dialog's last two children
 * supply the buttons.
 */
using ArtOfTest.Common.Extensions;


using System.Windows.Automation;


using AWin32 = ArtOfTest.WebAii.Win32;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    internal class FirefoxOpenDownloadDialogMatch : AWin32.Dialogs.DialogMatchDialogTypeContracts.IOpenDownloadDialogMatch
    {
        public FirefoxOpenDownloadDialogMatch(AutomationElement dialog)
        {
            if (dialog.Current.ClassName != "MozillaDialogClass")
            {
                return;
            }

            // The radio group is the last Custom child. Its first and last children must both be
            // radio buttons, and the first is exposed as OpenButton and the last as SaveButton.
            var grp = dialog.GetControlLastChild(c => c.Current.ControlType == ControlType.Custom);
            if (null == grp)
            {
                return;
            }

            var openRadio = grp.GetControlFirstChild();
            if (null == openRadio || openRadio.Current.ControlType != ControlType.RadioButton)
            {
                return;
            }

            var saveRadio = grp.GetControlLastChild();
            if (null == saveRadio || saveRadio.Current.ControlType != ControlType.RadioButton)
            {
                return;
            }

            // Cancel is the dialog's last child, and OK is the element immediately before it. Both
            // must be Buttons.
            var cancelButton = dialog.GetControlLastChild();
            if (null == cancelButton || cancelButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            var okButton = cancelButton.GetControlPreviousSibling();
            if (null == okButton || okButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // Success and all four properties are set together, and only after every check has
            // passed.
            this.Success = true;
            this.OkButton = okButton;
            this.CancelButton = cancelButton;
            this.OpenButton = openRadio;
            this.SaveButton = saveRadio;
        }

        public AutomationElement OkButton
        {
            get;
            private set;
        }

        public AutomationElement SaveButton
        {
            get;
            private set;
        }

        public AutomationElement OpenButton
        {
            get;
            private set;
        }

        public AutomationElement CancelButton
        {
            get;
            private set;
        }

        public bool Success
        {
            get;
            private set;
        }
    }
}
