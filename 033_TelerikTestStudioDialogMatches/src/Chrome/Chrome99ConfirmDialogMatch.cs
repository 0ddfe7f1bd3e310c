/*
 * Finds the OK and Cancel buttons of a confirm dialog along the same pane path as the Chrome97
 * confirm match. It has no exception handling and checks the type of both buttons. The constructor
 * goes down through nested Pane elements, then returns to the third level's last child to find the
 * buttons. At the first unexpected element it returns, leaving Success false and both buttons
 * null.
 */
using System.Diagnostics.CodeAnalysis;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    [ExcludeFromCodeCoverage]
    internal class Chrome99ConfirmDialogMatch : IConfirmDialogMatch
    {

        #region Constructor

        public Chrome99ConfirmDialogMatch(AutomationElement dialog)
        {
            // A null dialog gives an unmatched result instead of throwing.
            if (dialog == null)
            {
                return;
            }

            AutomationElement dialogInnerContainer = null;

            // A window whose class name starts with Chrome_WidgetWin_ must have one or two control
            // children, and its last Pane child is used. For example, a window with three children
            // fails before any pane is searched. Other elements use their first Pane child.
            if (dialog.Current.ClassName.StartsWith("Chrome_WidgetWin_"))
            {
                if (dialog.GetControlChildrenCount() > 2 || dialog.GetControlChildrenCount() < 1)
                {
                    return;
                }

                dialogInnerContainer = dialog.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Pane);
            }
            else
            {
                dialogInnerContainer = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            }

            if (dialogInnerContainer == null)
            {
                return;
            }

            AutomationElement dialogInnerInnerContainer = dialogInnerContainer.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (dialogInnerInnerContainer == null)
            {
                return;
            }

            AutomationElement dialogInnerInnerContainerFirstChild = dialogInnerInnerContainer.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (dialogInnerInnerContainerFirstChild == null)
            {
                return;
            }

            AutomationElement dialogInnerInnerContainerFirstChildFirstChild = dialogInnerInnerContainerFirstChild.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (dialogInnerInnerContainerFirstChildFirstChild == null)
            {
                return;
            }

            // This takes the first control child of any type and requires it to be a Pane, so a
            // non-Pane first child fails the match instead of being skipped.
            AutomationElement dialogPaneContainerLevel5subContainer = dialogInnerInnerContainerFirstChildFirstChild.GetControlFirstChild();
            if (dialogPaneContainerLevel5subContainer == null || dialogPaneContainerLevel5subContainer.Current.ControlType != ControlType.Pane)
            {
                return;
            }

            // The last child at this level is checked only for being a Pane; it is not stored.
            AutomationElement dialogPromptsContainer = dialogPaneContainerLevel5subContainer.GetControlLastChild();
            if (dialogPromptsContainer == null || dialogPromptsContainer.Current.ControlType != ControlType.Pane)
            {
                return;
            }

            // The buttons pane is reached by going back up to the third-level pane and taking its
            // last child, which must be a Pane. Its child count is not checked here.
            AutomationElement dialogInnerInnerContainerFirstChildSecondChild = dialogInnerInnerContainerFirstChild.GetControlLastChild();
            if (dialogInnerInnerContainerFirstChildSecondChild == null || dialogInnerInnerContainerFirstChildSecondChild  .Current.ControlType != ControlType.Pane)
            {
                return;
            }

            // Cancel is the last child, and OK is found by stepping one sibling back from it. For
            // a pane ending [Button, Button] both checks pass, while a Button followed by a
            // non-Button fails at the Cancel check.
            AutomationElement dialogCancelButton = dialogInnerInnerContainerFirstChildSecondChild.GetControlLastChild();
            if (dialogCancelButton == null || dialogCancelButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            AutomationElement dialogOkButton = dialogCancelButton.GetControlPreviousSibling();
            if (dialogOkButton == null || dialogOkButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;
            OkButton = dialogOkButton;
            CancelButton = dialogCancelButton;
        }

        #endregion

        #region Properties

        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        /// <summary>
        /// True only when every check passed, and then both buttons are non-null Buttons.
        /// </summary>
        public bool Success { get; private set; }

        #endregion
    }
}
