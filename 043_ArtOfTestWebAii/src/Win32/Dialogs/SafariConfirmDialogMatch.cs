/*
 * Recognises a Safari confirm dialog by following a fixed UI Automation path. It starts at a
 * WebViewDialogControl first child, then takes first children twice. It ends at a container whose
 * children at indices 0, 1 and 2 are a one-child message form, a one-child form holding Text, and
 * a two-child button row. Any mismatch returns early with Success false and OkButton null.
 */
using ArtOfTest.Common.Extensions;
using System.Windows.Automation;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class SafariConfirmDialogMatch
    {
        private readonly bool _success;
        private AutomationElement _okButton;

        public SafariConfirmDialogMatch(AutomationElement dialog)
        {
            // The dialog must have exactly 2 children, and its first must have class name
            // WebViewDialogControl. The Safari prompt and leave-page matches start the same way.
            if (dialog.GetControlChildrenCount() != 2) return;

            var daemon = dialog.GetControlFirstChild();
            if (daemon is null || daemon.Current.ClassName != "WebViewDialogControl") return;

            var contentarea = daemon.GetControlFirstChild();
            if (contentarea is null) return;

            var chrome = contentarea.GetControlFirstChild();
            if (chrome is null) return;

            var messageForm = chrome.GetControlChild(0u);
            if (messageForm is null || messageForm.GetControlChildrenCount() != 1) return;

            var inputForm = chrome.GetControlChild(1u);
            if (inputForm is null || inputForm.GetControlChildrenCount() != 1) return;

            // The Text element checked here is read from inputForm, the child at index 1.
            var message = inputForm.GetControlFirstChild();
            if (message is null || message.Current.ControlType != ControlType.Text) return;

            var topForm = chrome.GetControlChild(2u);
            if (topForm is null || topForm.GetControlChildrenCount() != 2) return;

            // OK is the first of the two elements in the button row.
            var okButton = topForm.GetControlFirstChild();
            if (okButton.Current.ControlType != ControlType.Button) return;

            _success = true;
            _okButton = okButton;
        }

        public bool Success { get { return _success; } }
        public AutomationElement OkButton { get { return _okButton; } }
    }
}
