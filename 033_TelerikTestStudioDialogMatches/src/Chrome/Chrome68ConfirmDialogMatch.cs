using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// This class represents a match against the native confirm dialog displayed in Chrome (x.x.x.x version 68.x.x.x)
    /// Because we cannot be sure that the message displayed in the confirm dialog is actually a confirm message, we are going to 
    /// represent all confirm dialogs as IConfirmDialogMatch and all alert dialogs as IAlertDialogMatch.
    /// </summary>
    internal class Chrome68ConfirmDialogMatch : IConfirmDialogMatch
    {
        public Chrome68ConfirmDialogMatch(AutomationElement dialog)
        {
            try
            {
                // There is a known issue when defining a native confirm dialog match with this class
                // if there are multiple matches for it, only the first one is used to click the OK button

                var el1 = dialog.GetControlFirstChild(c => c.Current.ControlType == ControlType.Pane);

                if (el1 == null)
                {
                    return;
                }

                if (el1.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var el2 = el1.GetControlLastChild();

                if (el2 == null || el2.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var el3 = el2.GetControlFirstChild();
                
                if (el3 == null)
                {
                    return;
                }

                // Three children mean a checkbox at index 2; one child means the message only, and
                // anything else is rejected.
                if (el3.GetControlChildrenCount() == 3)
                {
                    var el4 = el3.GetControlChild(2);

                    if (el4 != null && el4.Current.ControlType != ControlType.CheckBox)
                    {
                        return;
                    }
                }
                else if (el3.GetControlChildrenCount() != 1)
                {
                    return;
                }

                // el3 at 0 index is label with dialog content
                // el3 at 1 index is checkbox (optional)

                var el5 = el2.GetControlLastChild();

                // Two children in the button row are needed, OK first, for a confirm.
                if (el5 == null || el5.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var okButton = el5.GetControlFirstChild();

                if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                {
                    return;
                }

                // Unlike the 78 and 86 matches, there is no check for an Edit, so a prompt with
                // the same shape could match here as well.
                Success = true;
                OkButton = okButton;
                CancelButton = el5.GetControlLastChild();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                // if the native dialog is closed while the match is iterating through its elements
            }
        }

        public AutomationElement OkButton { get; private set; }

        public AutomationElement CancelButton { get; private set; }

        public bool Success { get; private set; }
    }
}
