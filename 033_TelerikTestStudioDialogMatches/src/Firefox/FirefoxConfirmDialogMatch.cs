/*
 * Recognizes a confirm dialog laid out as a Text label, an optional CheckBox, then OK and Cancel
 * buttons, and exposes the two buttons. Checks run from the first child forward, and any mismatch
 * returns early with Success left false.
 */
using ArtOfTest.Common.Extensions;


using System.Windows.Automation;


using AWin32 = ArtOfTest.WebAii.Win32;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    internal class FirefoxConfirmDialogMatch : AWin32.Dialogs.DialogMatchDialogTypeContracts.IConfirmDialogMatch
    {
        public FirefoxConfirmDialogMatch(AutomationElement dialog)
        {
            int childCount = dialog.GetControlChildrenCount();

            // modified to match Firefox 52+: /TS-20777, #563/
            if (childCount < 3 || childCount > 4)
            {
                return;
            }

            var label = dialog.GetControlFirstChild();
            if (null == label || label.Current.ControlType != ControlType.Text)
            {
                return;
            }

            // The extra element in the four-child layout must be a CheckBox, or the match fails.
            if (childCount == 4)
            {
                var chbox = label.GetControlNextSibling();
                if (null == chbox || chbox.Current.ControlType != ControlType.CheckBox)
                {
                    return;
                }
            }

            // The button search starts at the label, so in the four-child layout it steps past the
            // check box to reach OK.
            var okButton = label.GetControlNextSibling(sb => sb.Current.ControlType == ControlType.Button);
            if (null == okButton)
            {
                return;
            }

            // Cancel must directly follow OK.
            var cancelButton = okButton.GetControlNextSibling();
            if (null == cancelButton || cancelButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            this.Success = true;
            this.OkButton = okButton;
            this.CancelButton = cancelButton;
        }

        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public bool Success { get; private set; }
    }
}
