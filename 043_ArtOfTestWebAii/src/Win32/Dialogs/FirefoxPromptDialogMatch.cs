/*
 * Recognises a Firefox prompt dialog from the direct children of its UI Automation element. It
 * expects a Text message, then a text field, then OK and Cancel buttons, with other children
 * allowed before OK. The field can be the Edit element itself or a container whose first child is
 * the Edit. Any mismatch returns early, leaving Success false and every element null.
 */
using ArtOfTest.Common.Extensions;
using System.Windows.Automation;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class FirefoxPromptDialogMatch
    {
        private readonly bool _success;
        private readonly AutomationElement _okButton;
        private readonly AutomationElement _cancelButton;
        private readonly AutomationElement _textEdit;

        public FirefoxPromptDialogMatch(AutomationElement dialog)
        {
            var childCount = dialog.GetControlChildrenCount();
            // Either 4 or 5 children are accepted; the count itself does not decide which field
            // layout applies.
            if (childCount < 4 || childCount > 5) return;

            var messageText = dialog.GetControlFirstChild();
            if (messageText is null) return;
            if (messageText.Current.ControlType != ControlType.Text) return;

            var inputForm = messageText.GetControlNextSibling();
            if (inputForm is null) return;

            AutomationElement textInput = null;
            // When the sibling after the message is not itself an Edit, it is treated as a
            // wrapper, and its first child must be the Edit.
            if (inputForm.Current.ControlType != ControlType.Edit)
            {
                textInput = inputForm.GetControlFirstChild();
                if (textInput is null || textInput.Current.ControlType != ControlType.Edit) return;
            }

            // Searches forward from inputForm past any non-button siblings to the first Button,
            // which becomes OK.
            var okButton = inputForm.GetControlNextSibling(sb => sb.Current.ControlType == ControlType.Button);
            if (okButton is null) return;

            var cancelButton = okButton.GetControlNextSibling();
            if (cancelButton is null) return;
            if (cancelButton.Current.ControlType != ControlType.Button) return;

            _success = true;
            _okButton = okButton;
            _cancelButton = cancelButton;
            // textInput stays null when inputForm was already the Edit. The fallback therefore
            // picks inputForm in that case and the wrapper's child otherwise.
            _textEdit = textInput ?? inputForm;
        }

        public bool Success { get { return _success; } }
        public AutomationElement OkButton { get { return _okButton; } }
        public AutomationElement CancelButton { get { return _cancelButton; } }
        public AutomationElement TextEdit { get { return _textEdit; } }
    }
}
