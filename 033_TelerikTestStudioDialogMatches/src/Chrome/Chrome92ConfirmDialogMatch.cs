/*
 * Recognizes a confirm dialog in a layout of nested Panes: four Pane levels, then a content Pane,
 * then a two-button container. A window whose class name starts with the Chrome widget prefix is
 * treated as a wrapper. For such a window, its last Pane child is used, and it must have one or
 * two children. For any other window, its first Pane child is used. Success, OkButton and
 * CancelButton are set only after all checks pass. COM exceptions from UI Automation are caught
 * and leave them unset.
 */
using System;

using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.Chrome
{
    /// <summary>
    /// Support for the confirm dialog after Chrome version 76
    /// </summary>
    internal class Chrome92ConfirmDialogMatch : IConfirmDialogMatch
    {
        public Chrome92ConfirmDialogMatch(AutomationElement dialog)
        {
            try
            {
                if (dialog == null)
                    return;

                // Starts as null because each branch below assigns it differently. The shared null
                // check follows both branches.
                AutomationElement firstCh = null;

                if (dialog.Current.ClassName.StartsWith("Chrome_WidgetWin_"))
                {
                    var dialogChildrenCount = dialog.GetControlChildrenCount();
                    if (dialogChildrenCount != 1 && dialogChildrenCount != 2)
                        return;

                    firstCh = dialog.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Pane);
                }
                else
                {
                    firstCh = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
                }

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

                var fifthCh = fourthCh.GetControlFirstChild();
                if (fifthCh == null || fifthCh.Current.ControlType != ControlType.Pane)
                    return;

                // An Edit as the last child of the content Pane means a prompt, so the match
                // fails. Any other control type, or no child at all, is accepted. The 92 prompt
                // match requires an Edit here, so the two are mutually exclusive.
                var editCh = fifthCh.GetControlLastChild();
                if (editCh != null)
                {
                    if (editCh.Current.ControlType == ControlType.Edit)
                        return;
                }

                // The buttons live in the last child of the third Pane, which is a sibling of the
                // fourth Pane that holds the content.
                var buttonsContainer = thirdCh.GetControlLastChild();

                // Exactly two buttons are required: OK is the first, Cancel the last.
                if (buttonsContainer == null || buttonsContainer.GetControlChildrenCount() != 2)
                    return;

                var okButton = buttonsContainer.GetControlFirstChild();

                if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                    return;

                this.Success = true;
                this.OkButton = okButton;
                // CancelButton is the container's last child. Its control type is not checked.
                this.CancelButton = buttonsContainer.GetControlLastChild();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
            }
        }

        #region IConfirmDialogMatch Members

        public AutomationElement OkButton { get; private set; }

        public AutomationElement CancelButton { get; private set; }

        #endregion

        #region IDialogMatch Members

        public bool Success { get; private set; }

        #endregion
    }
}
