/*
 * Recognises a confirm dialog with the same tree walk as the alert case, but it needs exactly four
 * control children so that two buttons fit after the menu and the custom content. The content
 * branch must lead through nested custom elements to a text element, and a following sibling may
 * hold a check box. The last two children of the dialog become the OK and Cancel buttons, in that
 * order of position. Any mismatch returns early, leaving Success false and both buttons null.
 */
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;


namespace Telerik.TestStudio.DialogMatches.Firefox
{
    class Firefox89ConfirmDialogMatch : IConfirmDialogMatch
    {
        public Firefox89ConfirmDialogMatch(AutomationElement dialog)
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

            if (el3 == null || (el3.Current.ControlType != ControlType.Custom || el3.GetControlChildrenCount() != 2))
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

            // The element after the text branch is optional: a missing sibling, or a sibling with
            // no first child, passes. Only a first child whose type is not CheckBox rejects the
            // dialog.
            AutomationElement el7 = el4.GetControlNextSibling();
           
            if (el7 != null)
            {
                AutomationElement el8 = el7.GetControlFirstChild();

                if (el8 != null)
                {
                    if (el8.Current.ControlType != ControlType.CheckBox)
                    {
                        return;
                    }
                }
            }


            AutomationElement el9 = dialog.GetControlLastChild();

            if (el9 == null || el9.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // Buttons are read from the end of the dialog. With four children, child 4 is Cancel
            // and its previous sibling, child 3, is OK.
            AutomationElement el10 = el9.GetControlPreviousSibling();

            if (el10 == null || el10.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;

            OkButton = el10;
            CancelButton = el9;
        }

        public AutomationElement OkButton { get;  private set; }
        public AutomationElement CancelButton { get;  private set; }
        public bool Success { get;  private set; }
    }
}
