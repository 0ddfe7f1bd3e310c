/*
 * Recognizes a prompt dialog by walking first and last children with exact child counts of 2, 2, 1
 * and 2. It then requires a visible Edit and two Buttons. Success, TextEdit, OkButton and
 * CancelButton are set together, and only after every check passes. Otherwise all of them stay at
 * their defaults.
 */
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.Common.Extensions;

using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// Support for the prompt dialog after Chrome version 76
    /// </summary>
    internal class Chrome89PromptDialogMatch : IPromptDialogMatch
    {
        public Chrome89PromptDialogMatch(AutomationElement dialog)
        {
            // determine dialog type
            var firstCh = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);

            if (!(firstCh != null && firstCh.GetControlChildrenCount() == 2))
                return;

            var secondCh = firstCh.GetControlLastChild();
            if (!(secondCh != null && secondCh.GetControlChildrenCount() == 2))
                return;

            var thirdCh = secondCh.GetControlFirstChild();
            if (!(thirdCh != null && thirdCh.GetControlChildrenCount() == 1))
                return;

            var fourthCh = thirdCh.GetControlFirstChild();
            if (!(fourthCh != null && fourthCh.GetControlChildrenCount() == 2))
                return;

            // The child at index 1 must be an Edit with a non-empty bounding rectangle. The 89
            // confirm match rejects exactly this case at the same position, so the two matches
            // cannot both succeed on one tree.
            var editCh = fourthCh.GetControlChild(1);
            if (editCh == null || editCh.Current.ControlType != ControlType.Edit ||
                editCh.Current.BoundingRectangle.IsEmpty)
                return;

            // The buttons container is the last child of secondCh, which makes it the sibling that
            // follows thirdCh.
            var buttonsContainer = secondCh.GetControlLastChild();

            if (buttonsContainer == null || buttonsContainer.GetControlChildrenCount() != 2)
                return;

            var okButton = buttonsContainer.GetControlFirstChild();
            if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                return;

            // Cancel is the next sibling of OK and must itself be a Button. This is stricter than
            // the confirm match, which takes the last child without checking its type.
            var cancelButton = okButton.GetControlNextSibling();
            if (cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
                return;

            this.Success = true;
            this.TextEdit = editCh;
            this.OkButton = okButton;
            this.CancelButton = cancelButton;
        }

        #region IPromptDialogMatch Members

        public AutomationElement OkButton { get; private set; }

        public AutomationElement CancelButton { get; private set; }

        public AutomationElement TextEdit { get; private set; }

        #endregion

        #region IDialogMatch Members

        public bool Success { get; private set; }

        #endregion
    }
}
