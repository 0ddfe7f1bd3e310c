/*
 * Recognises a prompt dialog that asks for text input, and exposes its edit box and two buttons.
 * The dialog must have one container whose children start with text followed directly by an edit
 * box, with two consecutive buttons later on. All checks run in the constructor. Any failure
 * returns early, so Success, OkButton, CancelButton and TextEdit stay unset.
 */
using System.Windows.Automation;

using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ControlType = System.Windows.Automation.ControlType;
using AutomationProperties = System.Windows.Automation.AutomationProperties;
using ArtOfTest.Common.Extensions;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    /// <summary>
    /// Firefox 71+ Input dialog implementation.
    /// </summary>
    class Firefox71PromptDialogMatch : IPromptDialogMatch
    {
        public Firefox71PromptDialogMatch(AutomationElement dialog)
        {
            if (dialog.GetControlChildrenCount() != 1)
                return;

            AutomationElement containerChild = dialog.GetControlChild(0);
            if (containerChild == null)
                return;

            var childrenCount = containerChild.GetControlChildrenCount();
            // Four children is text, edit box and two buttons. Five leaves room for one extra
            // control, which the button search below skips over as long as it does not sit between
            // the two buttons.
            if (childrenCount < 4 || childrenCount > 5)
                return;

            var firstChild = containerChild.GetControlFirstChild();
            if (firstChild == null || firstChild.Current.ControlType != ControlType.Text)
                return;

            // The edit box must come immediately after the text; any other control in that
            // position rejects the dialog.
            var secondChild = firstChild.GetControlNextSibling();
            if (secondChild == null ||
                secondChild.Current.ControlType != ControlType.Edit)
                return;

            var btn1 = secondChild.GetControlNextSibling(sb => sb.Current.ControlType == ControlType.Button);
            if (btn1 == null)
                return;
            // Cancel must directly follow OK; the first button found is OK and its next sibling is
            // Cancel.
            var btn2 = btn1.GetControlNextSibling();
            if (btn2 == null || btn2.Current.ControlType != ControlType.Button)
                return;

            Success = true;
            OkButton = btn1;
            CancelButton = btn2;
            TextEdit = secondChild;
        }
        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public AutomationElement TextEdit { get; private set; }
        public bool Success { get; private set; }
    }
}
