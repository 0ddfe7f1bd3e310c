/*
 * Recognises an alert dialog from the shape of its automation tree. It must have exactly three
 * control children: a menu first, then a custom element whose nested custom elements lead down to
 * a text element, and a button last. The walk returns at the first element with the wrong type or
 * child count, leaving Success false and OkButton null. On a full match the last child becomes
 * OkButton.
 */
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;


namespace Telerik.TestStudio.DialogMatches.Firefox
{
    class Firefox89AlertDialogMatch : IAlertDialogMatch
    {
        public Firefox89AlertDialogMatch(AutomationElement dialog)
        {
            if (dialog.GetControlChildrenCount() != 3)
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

            // el3 must hold two children and its next sibling el4 one child; the chain el4 to el5
            // to el6 then descends through single-child custom elements to reach the text element.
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

            // The button is read as the dialog's last child rather than found by walking from el2;
            // with exactly three children it is the third.
            AutomationElement el7 = dialog.GetControlLastChild();

            if (el7 == null || el7.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;

            OkButton = el7;
        }

        public AutomationElement OkButton { get;  private set; }
        public bool Success { get;  private set; }
    }
}
