/*
 * Recognizes a prompt dialog in a layout of nested Panes: four Pane levels, then a content Pane
 * whose last child must be an Edit. A container of exactly two Buttons must follow. The same path
 * is used by the 92 confirm match, which instead fails when it finds an Edit there. Success,
 * TextEdit, OkButton and CancelButton are assigned together, and only after every check passes.
 * Unlike the confirm match, this one has no null guard and no COM exception handling.
 */
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.Common.Extensions;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// Support for the prompt dialog after Chrome version 76
    /// </summary>
    internal class Chrome92PromptDialogMatch : IPromptDialogMatch
    {
        public Chrome92PromptDialogMatch(AutomationElement dialog)
        {
            // determine dialog type
            var firstCh = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (firstCh == null)
                return;

            var secondCh = firstCh.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (secondCh == null)
                return;

            var thirdCh = secondCh.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (thirdCh == null)
                return;

            var fourthCh = thirdCh.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (fourthCh == null)
                return;

            // The content Pane must be the first child of the fourth Pane itself, not just the
            // first Pane among its children.
            var fifthCh = fourthCh.GetControlFirstChild();
            if (fifthCh == null || fifthCh.Current.ControlType != ControlType.Pane)
                return;

            // The Edit's bounding rectangle is not checked here, so a zero-size Edit still
            // matches.
            var editCh = fifthCh.GetControlLastChild();
            if (editCh == null || editCh.Current.ControlType != ControlType.Edit)
                return;

            // The buttons container is the last child of the third Pane, which is a sibling of the
            // fourth Pane.
            var buttonsContainer = thirdCh.GetControlLastChild();

            if (buttonsContainer == null || buttonsContainer.GetControlChildrenCount() != 2)
                return;

            var okButton = buttonsContainer.GetControlFirstChild();
            if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                return;

            // Cancel must be the next sibling after OK and must also be a Button. Both buttons are
            // verified before anything is assigned.
            var cancelButton = okButton.GetControlNextSibling();
            if (cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
                return;

            this.Success = true;
            this.TextEdit = editCh;
            this.OkButton = okButton;
            this.CancelButton = cancelButton;
        }

        #region IPromptDialogMatch Members

        public AutomationElement OkButton
        {
            get;
            private set;
        }

        public AutomationElement CancelButton
        {
            get;
            private set;
        }

        public AutomationElement TextEdit
        {
            get;
            private set;
        }

        #endregion

        #region IDialogMatch Members

        public bool Success
        {
            get;
            private set;
        }

        #endregion
    }
}
