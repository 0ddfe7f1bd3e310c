/*
 * Recognises a Chrome prompt dialog, the kind with a text box plus OK and Cancel, by following a
 * fixed path through its UI Automation tree. Each step checks that an element exists and, where
 * the path depends on it, its child count or control type. The first failure returns with Success
 * false and all elements null. On success it exposes the text field and both buttons.
 */
using ArtOfTest.Common.Extensions;
using System.Windows.Automation;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class ChromePromptDialogMatch
    {
        private readonly bool _success;

        private readonly AutomationElement _textEdit;

        private readonly AutomationElement _okButton;

        private readonly AutomationElement _cancelButton;

        public ChromePromptDialogMatch(AutomationElement dialog)
        {
            var pageContainer = dialog.GetControlFirstChild();
            if (pageContainer is null || pageContainer.GetControlChildrenCount() != 2) return;

            var pageContainer2 = pageContainer.GetControlFirstChild();
            // pageContainer2 is only required to exist; nothing else about it is checked.
            if (pageContainer2 is null) return;

            var ctrlContainerParent = pageContainer.GetControlLastChild();
            if (ctrlContainerParent is null || ctrlContainerParent.GetControlChildrenCount() != 3) return;

            var pageContainer3 = ctrlContainerParent.GetControlFirstChild();
            // At least 2 children are needed because both the first child and the child at index 1
            // are read below.
            if (pageContainer3 is null || pageContainer3.GetControlChildrenCount() < 2) return;

            var content = pageContainer3.GetControlFirstChild();
            if (content is null) return;

            var inputText = pageContainer3.GetControlChild(1);    //页面提示的文本输入框
            if (inputText is null || inputText.Current.ControlType != ControlType.Edit) return; 

            // The buttons are siblings of pageContainer3 under ctrlContainerParent. OK must come
            // right after it and Cancel right after OK, so this order is part of the match.
            var okButton = pageContainer3.GetControlNextSibling();
            if (okButton is null || okButton.Current.ControlType != ControlType.Button) return;

            var cancelButton = okButton.GetControlNextSibling();
            if (cancelButton is null || cancelButton.Current.ControlType != ControlType.Button) return;

            _success = true;
            _textEdit = inputText;
            _okButton = okButton;
            _cancelButton = cancelButton;
        }

        public bool Success { get { return _success; } }
        public AutomationElement TextEdit { get { return _textEdit; } }
        public AutomationElement OkButton { get { return _okButton; } }
        public AutomationElement CancelButton { get { return _cancelButton; } }
    }
}
