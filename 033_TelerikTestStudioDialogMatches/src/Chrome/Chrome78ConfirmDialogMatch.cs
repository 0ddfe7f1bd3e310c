using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// This class represents a match against the native confirm dialog displayed in Chrome (x.x.x.x version 78.x.x.x)
    /// Because we cannot be sure that the message displayed in the confirm dialog is actually a confirm message, we are going to 
    /// represent all confirm dialogs as IConfirmDialogMatch and all alert dialogs as IAlertDialogMatch.
    /// </summary>
    internal class Chrome78ConfirmDialogMatch : IConfirmDialogMatch
    {
        /// <summary>
        /// The Chrome 78 layout counts three content children when a checkbox is present, not two
        /// as in the 86 match. A null dialog throws a NullReferenceException, which the
        /// COMException handler does not catch.
        /// </summary>
        public Chrome78ConfirmDialogMatch(AutomationElement dialog)
        {
            try
            {
                // There is a known issue when defining a native confirm dialog match with this class
                // if there are multiple matches for it, only the first one is used to click the OK button
                var pane1 = dialog.GetControlLastChild(c => c.Current.ControlType == ControlType.Pane);
                if (pane1 == null)
                {
                    return;
                }

                if (pane1.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var pane2 = pane1.GetControlLastChild();

                if (pane2 == null || pane2.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var elem1 = pane2.GetControlFirstChild();

                if (elem1 == null)
                {
                    return;
                }

                if (elem1.GetControlChildrenCount() == 3)
                {
                    // Index 2 is the third child, the slot where the checkbox sits in this layout.
                    var elem2 = elem1.GetControlChild(2);

                    if (elem2 != null && elem2.Current.ControlType != ControlType.CheckBox)
                    {
                        return;
                    }
                }
                else if (elem1.GetControlChildrenCount() != 1)
                {
                    return;
                }

                // elem at 0 index is label with dialog content
                // elem at 1 index is checkbox (optional)
                var okButtonWrapper = pane2.GetControlLastChild();

                // This is read before the button row is checked, and an Edit there rejects the
                // match as a prompt dialog.
                var pane3 = elem1.GetControlFirstChild().GetControlChild(1u);
                if (pane3 != null)
                {
                    if (pane3.Current.ControlType == ControlType.Edit)
                    {
                        return;
                    }
                }

                // Two children in the button row mean OK and Cancel; an alert has one.
                if (okButtonWrapper == null || okButtonWrapper.GetControlChildrenCount() != 2)
                {
                    return;
                }

                var okButton = okButtonWrapper.GetControlFirstChild();

                if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                {
                    return;
                }

                // OkButton is the first button of the row. CancelButton is the last one.
                Success = true;
                OkButton = okButton;
                CancelButton = okButtonWrapper.GetControlLastChild();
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
