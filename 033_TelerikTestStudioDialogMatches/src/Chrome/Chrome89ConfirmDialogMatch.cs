/*
 * Decides whether a UI Automation element is a confirm dialog by walking a fixed chain of
 * descendants and checking child counts and control types at each level. When every check passes,
 * it sets Success and exposes the OK and Cancel buttons. Any failed check returns early, which
 * leaves Success false and both buttons null. COM exceptions thrown by UI Automation during the
 * walk are caught, and they also leave the result as no match.
 */
using System;

using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

using System.Windows.Automation;
namespace Telerik.TestStudio.DialogMatches.Chrome
{
    internal class Chrome89ConfirmDialogMatch : IConfirmDialogMatch
    {
        public Chrome89ConfirmDialogMatch(AutomationElement dialog)
        {
            try
            {
                if (dialog == null)
                    return;

                // For a window whose class name starts with the Chrome widget prefix, the dialog
                // must have one or two control children. Other class names skip this count check.
                if (dialog.Current.ClassName.StartsWith("Chrome_WidgetWin_"))
                {
                    var dialogChildrenCount = dialog.GetControlChildrenCount();
                    if (dialogChildrenCount != 1 && dialogChildrenCount != 2)
                        return;
                }

                // The last Pane child is used as the root of the walk. With two children, this is
                // the later Pane.
                var firstCh = dialog.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Pane);
                if (firstCh == null)
                    return;

                var childCount1 = firstCh.GetControlChildrenCount();

                if (childCount1 != 2)
                    return;

                var secondCh = firstCh.GetControlLastChild();
                if (secondCh == null)
                    return;

                if (secondCh.GetControlChildrenCount() != 2)
                    return;

                var thirdCh = secondCh.GetControlFirstChild();
                if (thirdCh == null)
                    return;

                var childCount = thirdCh.GetControlChildrenCount();
                // Three children are accepted only when the third one is a CheckBox, or when no
                // last child is found. Otherwise the content element must have one or two
                // children.
                if (childCount == 3)
                {
                    var cbCh = thirdCh.GetControlLastChild();
                    if (cbCh != null && cbCh.Current.ControlType != ControlType.CheckBox)
                        return;
                }
                else if (childCount != 1 && childCount != 2)
                    return;

                // This takes the child at index 1 of the content's first child. A visible Edit
                // here, meaning one with a non-empty bounding rectangle, marks a prompt, so the
                // match fails. A hidden Edit, a non-Edit or no child at all is accepted.
                var editCh = thirdCh.GetControlFirstChild().GetControlChild(1);
                if (editCh != null)
                {
                    if (editCh.Current.ControlType == ControlType.Edit)
                    {
                        if (!editCh.Current.BoundingRectangle.IsEmpty)
                            return;
                    }
                }

                // Exactly two buttons are required: OK is the first, Cancel the last.
                var buttonsContainer = secondCh.GetControlLastChild();
                if (buttonsContainer == null || buttonsContainer.GetControlChildrenCount() != 2)
                    return;

                var okButton = buttonsContainer.GetControlFirstChild();
                if (okButton == null || okButton.Current.ControlType != ControlType.Button)
                    return;

                // CancelButton is the container's last child. Its control type is not checked.
                this.Success = true;
                this.OkButton = okButton;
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
