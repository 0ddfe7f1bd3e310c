/*
 * Finds the element that holds a dialog inside a container window. It first tries a fixed path to
 * a download-in-progress element beneath the child named "Google Chrome". If that fails, it falls
 * back to the container's last child of Custom type. The walk is the same as the 92 main element
 * match, except that the second level is taken from the last child of the first Pane rather than
 * the first. Success and DialogElement are set together when either source yields an element. A
 * null container leaves both unset.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    internal class Chrome94MainElementDialogMatch : IMainElementDialogMatch
    {
        public Chrome94MainElementDialogMatch(AutomationElement containerElement)
        {
            if (containerElement == null)
                return;

            var dialog = GetDownloadInProgressElement(containerElement);

            if (dialog == null)
                dialog = containerElement.GetControlLastChild(el => el.Current.ControlType == ControlType.Custom);

            if (dialog == null)
                return;

            this.DialogElement = dialog;
            this.Success = true;
        }

        #region IDialogMatch Members

        public bool Success { get; private set; }

        #endregion

        #region IMainElementDialogMatch Members

        public AutomationElement DialogElement { get; private set; }

        #endregion

        /// <summary>
        /// The path is: the child named "Google Chrome", then its first child (a Pane), then that
        /// Pane's last child (a Pane), then that Pane's last child (a Custom), which is returned.
        /// Two further checks then confirm its shape: the returned element's last child must also
        /// be a Custom, and the previous sibling of that child must be a Button.
        /// </summary>
        private AutomationElement GetDownloadInProgressElement(AutomationElement mainWindow)
        {
            // The name is compared with exact, case-sensitive string equality.
            var chromeCh = mainWindow.GetControlFirstChild(ch => ch.Current.Name == "Google Chrome");
            if (chromeCh == null)
                return null;

            var firstCh = chromeCh.GetControlFirstChild();
            if (firstCh == null || firstCh.Current.ControlType != ControlType.Pane)
                return null;

            var secondCh = firstCh.GetControlLastChild();

            if (secondCh == null || secondCh.Current.ControlType != ControlType.Pane)
                return null;

            var thirdCh = secondCh.GetControlLastChild();

            if (thirdCh == null || thirdCh.Current.ControlType != ControlType.Custom)
                return null;

            var fourthCh = thirdCh.GetControlLastChild();

            if (fourthCh == null || fourthCh.Current.ControlType != ControlType.Custom)
                return null;

            var downloadComplCh = fourthCh.GetControlPreviousSibling();

            if (downloadComplCh == null || downloadComplCh.Current.ControlType != ControlType.Button)
                return null;

            return thirdCh;
        }
    }
}
