/*
 * Recognises a confirm dialog from its UI Automation layout and, on a match, exposes its two
 * buttons. The dialog must hold one container whose children are text, an optional check box, then
 * two buttons. The first button becomes OkButton and the one right after it becomes CancelButton.
 * Any mismatch returns early, so Success stays false and both buttons stay null.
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
    /// Firefox 50+ Confirm dialog implementation.
    /// </summary>
    class Firefox50ConfirmDialogMatch : IConfirmDialogMatch
    {
        public Firefox50ConfirmDialogMatch(AutomationElement dialog)
        {
            if (dialog.GetControlChildrenCount() != 1)
                return;

            AutomationElement containerChild = dialog.GetControlChild(0);
            if (containerChild == null)
                return;

            var childrenCount = containerChild.GetControlChildrenCount();
            // Three children is text plus two buttons; four adds the check box checked below.
            if (childrenCount < 3 || childrenCount > 4)
                return;

            var firstChild = containerChild.GetControlFirstChild();
            if (firstChild == null || firstChild.Current.ControlType != ControlType.Text)
                return;

            if (childrenCount == 4)
            {
                // This check runs only when four children are present, so a three-child layout
                // never requires a check box.
                var secondChild = firstChild.GetControlNextSibling();
                if (secondChild == null || secondChild.Current.ControlType != ControlType.CheckBox)
                    return;
            }

            // Searching forward for the first Button skips the optional check box, so btn1 is
            // found in both layouts.
            var btn1 = firstChild.GetControlNextSibling(sb => sb.Current.ControlType == ControlType.Button);
            if (btn1 == null)
                return;
            // The Cancel button must sit immediately after OK; a non-button neighbour rejects the
            // match.
            var btn2 = btn1.GetControlNextSibling();
            if (btn2 == null || btn2.Current.ControlType != ControlType.Button)
                return;

            Success = true;
            OkButton = btn1;
            CancelButton = btn2;
        }
        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public bool Success { get; private set; }
    }
}
