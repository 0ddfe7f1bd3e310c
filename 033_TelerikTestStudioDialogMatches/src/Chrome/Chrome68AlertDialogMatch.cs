using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// This class represents a match against the native alert dialog displayed in Chrome (x.x.x.x version 68.x.x.x)
    /// </summary>
    internal class Chrome68AlertDialogMatch:IAlertDialogMatch
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dialog"></param>
        public Chrome68AlertDialogMatch(AutomationElement dialog)
        {
            // There is a known issue when defining a native confirm dialog match with this class
            // if there are multiple matches for it, only the first one is used to click the OK button
            var el1 = dialog.GetControlFirstChild(c => c.Current.ControlType == ControlType.Pane);

            if (el1 == null)
            {
                return;
            }

            var el2 = el1.GetControlFirstChild();

            if (el2 == null)
            {
                return;
            }

            var el2ChildrenCount = el2.GetControlChildrenCount();

            // Two or three children are accepted in the first pane, which allows for an optional
            // extra element beside the message.
            if (el2ChildrenCount != 2 && el2ChildrenCount!=3)
            {
                return;
            }

            var el3 = el1.GetControlLastChild();

            if (el3 == null)
            {
                return;
            }


            // The last pane must hold the content and the button row, so exactly two children.
            if (el3.GetControlChildrenCount() != 2)
            {
                return;
            }

            var el4 = el3.GetControlLastChild();

            if (el4 == null)
            {
                return;
            }

            // A one-button row marks an alert; two would mean a confirm.
            if (el4.GetControlChildrenCount() != 1)
            {
                return;
            }


            var okButton = el4.GetControlFirstChild();

            if (okButton == null || okButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // No try/catch is present, so a COMException from a closing dialog reaches the caller.
            Success = true;
            OkButton = okButton;


        }

        #region IAlertDialogMatch

        public AutomationElement OkButton { get; private set; }

        public bool Success { get; private set; }

        #endregion
    }
}
