/*
 * Recognises a prompt dialog by walking the control children of the given automation element in
 * order: a custom element with one child, an edit box, an optional check box, then two buttons.
 * Each check returns early on a mismatch, so a failed match leaves Success false and every element
 * property null. Only when the whole sequence fits are the OK button, the Cancel button and the
 * edit box recorded.
 */
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    class Firefox84PromptDialogMatch : IPromptDialogMatch
    {
        public Firefox84PromptDialogMatch(AutomationElement dialog)
        {
            // A dialog with 4 or 5 control children is accepted, so that the optional check box
            // between the edit box and the buttons can take the fifth slot.
            int childrenCount = dialog.GetControlChildrenCount();
            if (childrenCount < 4 || childrenCount > 5)
            {
                return;
            }

            AutomationElement el1 = dialog.GetControlFirstChild();

            if (el1 == null || (el1.Current.ControlType != ControlType.Custom || el1.GetControlChildrenCount() != 1))
            {
                return;
            }

            AutomationElement el2 = el1.GetControlNextSibling();

            if (el2 == null || el2.Current.ControlType != ControlType.Edit)
            {
                return;
            }

            AutomationElement el3 = el2.GetControlNextSibling();

            if (el3 != null)
            {
                // A check box here is skipped and its next sibling is tried as the OK button;
                // without this step, a prompt showing the check box would fail the button test.
                if (el3.Current.ControlType == ControlType.CheckBox)
                {
                    el3 = el3.GetControlNextSibling();
                }
            }

            if (el3 == null || el3.Current.ControlType != ControlType.Button)
            {
                return;
            }

            AutomationElement cancelButton = el3.GetControlNextSibling();

            if (cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;

            OkButton = el3;
            CancelButton = cancelButton;
            TextEdit = el2;
        }

        public AutomationElement OkButton { get;  private set; }
        public AutomationElement CancelButton { get;  private set; }
        public AutomationElement TextEdit { get;  private set; }
        public bool Success { get;  private set; }
    }
}
