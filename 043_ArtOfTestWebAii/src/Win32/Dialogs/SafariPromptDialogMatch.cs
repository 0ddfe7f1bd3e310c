/*
 * Recognises a Safari prompt dialog along the shared Safari path. It then expects a single Edit
 * inside the child at index 1 and a two-element button row as the last child. OK is the first
 * element of that row. Any mismatch returns early with Success false and both elements null.
 */
using ArtOfTest.Common.Extensions;
using System.Windows.Automation;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class SafariPromptDialogMatch
    {
        private readonly bool _success;
        private AutomationElement _okButton;
        private AutomationElement _textEdit;

        public SafariPromptDialogMatch(AutomationElement dialog)
        {
            if (dialog.GetControlChildrenCount() != 2) return;

            var daemon = dialog.GetControlFirstChild();
            if (daemon is null || daemon.Current.ClassName != "WebViewDialogControl") return;

            var contentarea = daemon.GetControlFirstChild();
            if (contentarea is null) return;

            var chrome = contentarea.GetControlFirstChild();
            if (chrome is null) return;

            // In the confirm layout the one-child form at index 1 holds Text. Here it must hold an
            // Edit, and that control type is what separates the two matches.
            var inputForm = chrome.GetControlChild(1u);
            if (inputForm is null || inputForm.GetControlChildrenCount() != 1) return;

            var input = inputForm.GetControlFirstChild();
            if (input is null || input.Current.ControlType != ControlType.Edit) return;

            var topForm = chrome.GetControlLastChild();
            if (topForm is null || topForm.GetControlChildrenCount() != 2) return;

            var okButton = topForm.GetControlFirstChild();
            if (okButton.Current.ControlType != ControlType.Button) return;

            // TextEdit and OkButton are set only here, after every check has passed.
            _success = true;
            _textEdit = input;
            _okButton = okButton;
        }

        public bool Success { get { return _success; } }
        public AutomationElement OkButton { get { return _okButton; } }
        public AutomationElement TextEdit { get { return _textEdit; } }
    }
}
