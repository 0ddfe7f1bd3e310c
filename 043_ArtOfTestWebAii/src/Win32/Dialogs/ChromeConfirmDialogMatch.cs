/*
 * Tests whether a UI Automation element has the layout of a Chrome confirm dialog and, if it does,
 * keeps its OK button. The constructor checks the tree step by step and returns at the first
 * mismatch. Success stays false and OkButton stays null unless every check passes; both are set
 * together at the end.
 */
using System;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    class ChromeConfirmDialogMatch
    {
        private readonly bool _success;
        private readonly AutomationElement _okButton;

        public ChromeConfirmDialogMatch(AutomationElement dialog)
        {
            //     +-+-+-+-+CHROME CONFIRM DIALOG+-+-+-+-+
            //  /  |                                           |
            //  |  |    AutomationElement Type = TEXT          |  <--- IsMessageLabelText mode
            //  |  |                                           |
            //  |  |    AutomationElement Type = TEXT          |
            //  |  |    AutomationElement Type = CHECK BOX     |  <--- IsDontShowThisAgainLabel mode
            //  |  |                                           |
            //  |  |                                           |
            //  |   \    AutomationElement Type = CUSTOM        |  <--- buttonContainer
            //  |     +-+-+OK BUTTON CONTAINER+-+-+             |  <--- okButton
            //  |     |                                         |
            //  |     |  AutomationElement Type = BUTTON        |
            //  |     |  AutomationElement Type = BUTTON        |
            //  |     |                                         |
            //  |     +-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+           |
            //  +-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+
            AutomationElement firstChild = dialog.GetControlFirstChild();
            if (firstChild == null) return;
            // The dialog's first child must hold exactly two control children: the one read next
            // as buttonContainer and the one read as okCancelButtonsContainer.
            if (firstChild.GetControlChildrenCount() != 2) return;

            // Second child (button container)
            AutomationElement buttonContainer = firstChild.GetControlFirstChild();
            if (buttonContainer == null) return;

            // Third child (OK and Cancel buttons container)
            AutomationElement okCancelButtonsContainer = firstChild.GetControlLastChild();
            if (okCancelButtonsContainer == null) return;
            // Exactly three control children are required here; the first of them must be a Custom
            // element, and it is the one checked for texts, edit box and checkbox.
            if (okCancelButtonsContainer.GetControlChildrenCount() != 3) return;
            
            // Aim at OK button
            AutomationElement button = okCancelButtonsContainer.GetControlFirstChild();
            if (button == null || button.Current.ControlType != ControlType.Custom)
                return;
            var texts = button.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Text));
            // More than two Text descendants anywhere under that Custom element rejects the match;
            // zero, one or two are allowed.
            if (texts.Count > 2) return;
            
            // no text boxes
            AutomationElement textOrEditBox = button.GetControlChild(1);
            // GetControlChild(1) is the second control child; an Edit control in that position
            // rejects the match, while a missing second child is accepted.
            if (textOrEditBox != null && textOrEditBox.Current.ControlType == ControlType.Edit)
                return;

            // no checkbox
            if (textOrEditBox != null)
            {
                AutomationElement checkbox = textOrEditBox.GetControlNextSibling();
                // Whatever follows the second child must be a CheckBox or nothing at all; any
                // other control type rejects the match.
                if (checkbox != null && checkbox.Current.ControlType != ControlType.CheckBox)
                    return;
            }

            // OK button
            AutomationElement okButton = button.GetControlNextSibling();

            // The OK button is the next control sibling of the Custom element, not one of its
            // children, and it must have the Button control type.
            if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                return;

            _success = true;
            _okButton = okButton;
        }   
    
    
        public bool Success
        {
            get { return _success; }
        }

        public AutomationElement OkButton
        {
            get { return _okButton; }
        }
    }
}
