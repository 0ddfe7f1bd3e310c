/*
 * Recognizes a prompt dialog from its UI Automation tree and exposes its text field and its OK and
 * Cancel buttons. The constructor walks the tree in one fixed order: a single wrapper child, then
 * a text label, then the sibling holding the edit field, then two buttons. Any mismatch returns
 * early, which leaves Success false and every element property null, so callers must check Success
 * before using the elements.
 */
using ArtOfTest.Common.Extensions;


using System.Windows.Automation;


using AWin32 = ArtOfTest.WebAii.Win32;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    internal class Firefox50PromptDialogMatch : AWin32.Dialogs.DialogMatchDialogTypeContracts.IPromptDialogMatch
    {
        public Firefox50PromptDialogMatch(AutomationElement dialog)
        {
            // Exactly one control child is expected, because the whole layout sits inside it.
            if (dialog.GetControlChildrenCount() != 1)
            {
                return;
            }

            var outerGroup = dialog.GetControlChild(0);
            if (outerGroup == null)
            {
                return;
            }

            // The pane should contain 2 caption/ok/cancel buttons and a text field.
            // /TS-19504/
            int buttonCount = outerGroup.GetControlChildrenCount();
            // Four or five children are accepted, for example label, edit container, OK and
            // Cancel, with room for one extra element.
            if (buttonCount < 4 || buttonCount > 5)
            {
                return;
            }
            var captionLabel = outerGroup.GetControlFirstChild();
            // caption is a label with text custom class - else return
            if (null == captionLabel || captionLabel.Current.ControlType != ControlType.Text)
            {
                return;
            }

            // get next ctrl
            var captionButton = captionLabel.GetControlNextSibling();
            if (captionButton == null)
            {
                return;
            }

            // The edit field is not a sibling of the label. It is the first child of the element
            // right after the label.
            var textEdit = captionButton.GetControlFirstChild();
            if (textEdit == null || textEdit.Current.ControlType != ControlType.Edit)
            {
                return;
            }
            // get 2nd next
            var okButton = captionButton.GetControlNextSibling(sb => sb.Current.ControlType == ControlType.Button);
            if (okButton == null)
            {
                return;
            }

            // get 3rd next - cancel 
            var cancelButton = okButton.GetControlNextSibling();
            if (cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // This line is reached only when every check above has passed.
            this.Success = true;
            this.OkButton = okButton;
            this.CancelButton = cancelButton;
            this.TextEdit = textEdit;
        }

        public AutomationElement OkButton
        {
            get;
            private set;
        }

        public AutomationElement CancelButton
        {
            get;
            private set;
        }

        public AutomationElement TextEdit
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
