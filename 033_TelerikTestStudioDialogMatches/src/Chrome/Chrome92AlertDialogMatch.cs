/*
 * Recognizes an alert dialog by descending through three nested first-Pane children. The last
 * child of the third Pane must hold exactly one element, and that element must be a Button; it
 * becomes OkButton. If any step fails, the constructor returns early, leaving Success false and
 * OkButton null.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// Support for the alert dialog after Chrome version 76
    /// </summary>
    internal class Chrome92AlertDialogMatch : IAlertDialogMatch
    {
        public Chrome92AlertDialogMatch(AutomationElement dialog)
        {
            // match dialog type
            var firstCh = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (firstCh == null)
                return;

            var secondCh = firstCh.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (secondCh == null)
                return;

            var thirdCh = secondCh.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (thirdCh == null)
                return;

            var buttonContainer = thirdCh.GetControlLastChild();
            if (buttonContainer == null)
                return;

            // Requiring exactly one child separates an alert from the confirm and prompt layouts,
            // which need two buttons at this position.
            if (buttonContainer.GetControlChildrenCount() != 1)
                return;

            var okButton = buttonContainer.GetControlFirstChild();
            if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                return;

            this.Success = true;
            this.OkButton = okButton;
        }

        #region IAlertDialogMatch Members

        public AutomationElement OkButton { get; private set; }

        #endregion

        #region IDialogMatch Members

        public bool Success { get; private set; }

        #endregion
    }
}
