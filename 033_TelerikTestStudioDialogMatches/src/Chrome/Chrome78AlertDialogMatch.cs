using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// This class represents a match against the native alert dialog displayed in Chrome 78
    /// </summary>
    internal class Chrome78AlertDialogMatch:IAlertDialogMatch
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dialog"></param>
        public Chrome78AlertDialogMatch(AutomationElement dialog)
        {
            // There is a known issue when defining a native confirm dialog match with this class
            // if there are multiple matches for it, only the first one is used to click the OK button
            var elem1 = dialog.GetControlFirstChild(c => c.Current.ControlType == ControlType.Pane);

            if (elem1 == null)
            {
                return;
            }

            // chrome and elem2 are both the last child of elem1, so this allows two or three
            // children and the next check then demands exactly two.
            var chrome = elem1.GetControlLastChild();

            if (chrome == null)
            {
                return;
            }

            var chromeChildrenCount = chrome.GetControlChildrenCount();

            if (chromeChildrenCount != 2 && chromeChildrenCount != 3)
            {
                return;
            }

            var elem2 = elem1.GetControlLastChild();

            if (elem2 == null)
            {
                return;
            }


            if (elem2.GetControlChildrenCount() != 2)
            {
                return;
            }

            var elem3 = elem2.GetControlLastChild();

            if (elem3 == null)
            {
                return;
            }

            // A single child in the button row is what tells an alert apart from a confirm, which
            // has two buttons.
            if (elem3.GetControlChildrenCount() != 1)
            {
                return;
            }


            var elem4 = elem3.GetControlFirstChild();

            if (elem4 == null || elem4.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // There is no COMException handler here, so a dialog that closes during the walk
            // throws.
            Success = true;
            OkButton = elem4;

        }

        #region IAlertDialogMatch

        public AutomationElement OkButton { get; private set; }

        public bool Success { get; private set; }

        #endregion
    }
}
