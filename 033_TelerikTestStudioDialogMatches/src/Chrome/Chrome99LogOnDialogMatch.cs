/*
 * Finds the user name edit, password edit and log-in button of a log-on dialog. The constructor
 * goes down four levels of first Pane children from the dialog element. The input fields come from
 * the last child of the fourth level, and the action buttons from the last child of the third. Any
 * missing or mistyped element returns early, leaving Success false and all three element
 * properties null.
 */
using System.Diagnostics.CodeAnalysis;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    [ExcludeFromCodeCoverage]
    internal class Chrome99LogOnDialogMatch : ILogOnDialogMatch
    {

        #region Constructor

        public Chrome99LogOnDialogMatch(AutomationElement dialog)
        {
            AutomationElement dialogInnerPaneContainer = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (dialogInnerPaneContainer == null)
            {
                return;
            }

            AutomationElement dialogThridInnerPaneContainer = dialogInnerPaneContainer.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (dialogThridInnerPaneContainer == null)
            {
                return;
            }

            AutomationElement dialogForthInnerPaneContainer = dialogThridInnerPaneContainer.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (dialogForthInnerPaneContainer == null)
            {
                return;
            }

            AutomationElement dialogFifthInnerPaneContainer = dialogForthInnerPaneContainer.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (dialogFifthInnerPaneContainer == null)
            {
                return;
            }

            // This container must have at least four control children, so three or fewer fail the
            // match even if two Edit elements are among them.
            AutomationElement dialogContainerWithEdits = dialogFifthInnerPaneContainer.GetControlLastChild();

            if (dialogContainerWithEdits == null || dialogContainerWithEdits.GetControlChildrenCount() < 4)
            {
                return;
            }

            // this is the user input (contains "Username" and "Password" headers)
            AutomationElement loginsUserEdit = dialogContainerWithEdits.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
            if (loginsUserEdit == null)
            {
                return;
            }
            //2nd user input
            AutomationElement loginsPassEdit = loginsUserEdit.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit);
            if (loginsPassEdit == null)
            {
                return;
            }

            // The action buttons are reached from the third pane level, not from the inputs
            // container, and that level's last child must be a Pane.
            AutomationElement dialogInnerPanelActionsContainer = dialogForthInnerPaneContainer.GetControlLastChild();
            if (dialogInnerPanelActionsContainer == null || dialogInnerPanelActionsContainer.Current.ControlType != ControlType.Pane)
            {
                return;
            }

            // The last Button is only a landmark and is not stored; the log-in button is the
            // Button just before it. For example, in a row of two Buttons the first becomes
            // LogInButton.
            AutomationElement dialogActionsButtonsContainer = dialogInnerPanelActionsContainer.GetControlLastChild();
            if (dialogActionsButtonsContainer == null || dialogActionsButtonsContainer.Current.ControlType != ControlType.Button)
            {
                return;
            }

            AutomationElement dialogLogInButton = dialogActionsButtonsContainer.GetControlPreviousSibling();
            if (dialogLogInButton == null || dialogLogInButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;
            UserEdit = loginsUserEdit;
            PassEdit = loginsPassEdit;
            LogInButton = dialogLogInButton;
        }

        #endregion

        #region Properties

        public AutomationElement UserEdit { get; private set; }
        public AutomationElement PassEdit { get; private set; }
        public AutomationElement LogInButton { get; private set; }
        /// <summary>
        /// True only when all checks passed, and then UserEdit, PassEdit and LogInButton are all
        /// set.
        /// </summary>
        public bool Success { get; private set; }

        #endregion
    }
}
