/*
 * Recognises a prompt dialog with the same tree layout as the confirm case: four control children,
 * with a menu first and two buttons last. Here the slot after the text branch must hold a custom
 * element whose single child is an edit box. The walk stops at the first mismatch, leaving Success
 * false and all properties null. On a full match the edit box becomes TextEdit, and the last two
 * children become the OK and Cancel buttons.
 */
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;


namespace Telerik.TestStudio.DialogMatches.Firefox
{
    class Firefox89PromptDialogMatch : IPromptDialogMatch
    {
        public Firefox89PromptDialogMatch(AutomationElement dialog)
        {
            if (dialog.GetControlChildrenCount() != 4)
            {
                return;
            }

            AutomationElement el1 = dialog.GetControlFirstChild();

            if (el1 == null || el1.Current.ControlType != ControlType.Menu)
            {
                return;
            }

            AutomationElement el2 = el1.GetControlNextSibling();

            if (el2 == null || el2.Current.ControlType != ControlType.Custom)
            {
                return;
            }

            AutomationElement el3 = el2.GetControlFirstChild();

            if (el3 == null || (el3.Current.ControlType != ControlType.Custom ||  el3.GetControlChildrenCount() != 2))
            {
                return;
            }

            AutomationElement el4 = el3.GetControlNextSibling();

            if (el4 == null || (el4.Current.ControlType != ControlType.Custom || el4.GetControlChildrenCount() != 1))
            {
                return;
            }

            AutomationElement el5 = el4.GetControlFirstChild();

            if (el5 == null || (el5.Current.ControlType != ControlType.Custom || el5.GetControlChildrenCount() != 1))
            {
                return;
            }

            AutomationElement el6 = el5.GetControlFirstChild();

            if (el6 == null || el6.Current.ControlType != ControlType.Text)
            {
                return;
            }

            // Unlike the confirm match, this sibling is required: a missing sibling, a wrong type
            // or a child count other than one rejects the dialog.
            AutomationElement el7 = el4.GetControlNextSibling();

            if (el7 == null || (el7.Current.ControlType != ControlType.Custom || el7.GetControlChildrenCount() != 1))
            {
                return;
            }

            AutomationElement el8 = el7.GetControlFirstChild();

            if (el8 == null || el8.Current.ControlType != ControlType.Edit)
            {
                return;
            }

            // Buttons are read from the end of the dialog: the last child is Cancel and its
            // previous sibling is OK.
            AutomationElement el9 = dialog.GetControlLastChild();

            if (el9 == null || el9.Current.ControlType != ControlType.Button)
            {
                return;
            }

            AutomationElement el10 = el9.GetControlPreviousSibling();

            if (el10 == null || el10.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;

            OkButton = el10;
            CancelButton = el9;
            TextEdit = el8;
        }

        public AutomationElement OkButton { get;  private set; }
        public AutomationElement CancelButton { get;  private set; }
        public AutomationElement TextEdit { get;  private set; }
        public bool Success { get;  private set; }
    }
}
