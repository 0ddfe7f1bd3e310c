/*
 * Recognises a Firefox confirm dialog from the direct children of its UI Automation element. It
 * expects a Text message first, an optional CheckBox, then an OK and a Cancel button. The
 * constructor returns early on any mismatch, so Success stays false and both buttons stay null.
 */
using ArtOfTest.Common.Extensions;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Automation;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class FirefoxConfirmDialogMatch
    {
        private readonly bool _success;
        private AutomationElement _okButton;
        private AutomationElement _cancelButton;

        public FirefoxConfirmDialogMatch(AutomationElement dialog)
        {
            var childCount = dialog.GetControlChildrenCount();
            // 3 children means message, OK and Cancel. 4 means the checkbox is present as well,
            // and the branch below checks it.
            if (childCount < 3 || childCount > 4) return;

            var messageText = dialog.GetControlFirstChild();
            if (messageText is null) return;
            if (messageText.Current.ControlType != ControlType.Text) return;

            AutomationElement checkbox;
            if (childCount == 4)
            {
                checkbox = messageText.GetControlNextSibling();
                if (checkbox is null) return;
                if (checkbox.Current.ControlType != ControlType.CheckBox) return;
            }

            // Skips forward past any non-button siblings, such as the checkbox, to the first
            // Button after the message.
            var okButton = messageText.GetControlNextSibling(sb => sb.Current.ControlType == ControlType.Button);
            if (okButton is null) return;
            // The OK button's name must split into one piece. "OK" passes, while "Leave Page"
            // splits into two and is rejected. The Firefox leave-page match requires the opposite.
            if (Regex.Split(okButton.Current.Name, @"\W+").Count() >= 2) return;

            var cancelButton = okButton.GetControlNextSibling();
            if (cancelButton is null) return;
            if (cancelButton.Current.ControlType != ControlType.Button) return;

            _success = true;
            _okButton = okButton;
            _cancelButton = cancelButton;
        }

        public bool Success { get { return _success; } }
        public AutomationElement OkButton { get { return _okButton; } }
        public AutomationElement CancelButton { get { return _cancelButton; } }
    }
}
