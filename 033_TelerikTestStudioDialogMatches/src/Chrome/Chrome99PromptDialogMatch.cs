/*
 * Finds the text edit, OK button and Cancel button of a prompt dialog. From the dialog element it
 * goes down four levels of first Pane children. The text edit is found under the fourth level, and
 * the buttons under the last child of the third. Each step checks presence and control type and
 * returns early on a mismatch, so the three element properties stay null unless the whole path
 * matches.
 */
using System.Diagnostics.CodeAnalysis;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    [ExcludeFromCodeCoverage]
    internal class Chrome99PromptDialogMatch : IPromptDialogMatch
    {

        #region Constructor

        public Chrome99PromptDialogMatch(AutomationElement dialog)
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

            // This takes the first control child of any type and requires it to be a Pane, so a
            // different first child fails the match.
            AutomationElement dialogSixthInnerPaneContainer = dialogFifthInnerPaneContainer.GetControlFirstChild();
            if (dialogSixthInnerPaneContainer == null || dialogSixthInnerPaneContainer.Current.ControlType != ControlType.Pane)
            {
                return;
            }

            // The text edit must be the last child of this pane; an Edit elsewhere in the pane
            // does not count.
            AutomationElement dialogPromptsTextEdit = dialogSixthInnerPaneContainer.GetControlLastChild();
            if (dialogPromptsTextEdit == null || dialogPromptsTextEdit.Current.ControlType != ControlType.Edit)
            {
                return;
            }

            // Back at the third pane level, whose last child must be the Pane that holds the
            // buttons.
            AutomationElement dialogSeventhInnerPaneContainer = dialogForthInnerPaneContainer.GetControlLastChild();
            if (dialogSeventhInnerPaneContainer == null || dialogSeventhInnerPaneContainer.Current.ControlType != ControlType.Pane)
            {
                return;
            }

            // The last element here is taken as Cancel and the one before it as OK. Both must be
            // Buttons, so a pane whose last two children are not both Buttons fails.
            AutomationElement dialogInnerPanelActionsContainer = dialogSeventhInnerPaneContainer.GetControlLastChild();
            if (dialogInnerPanelActionsContainer == null || dialogInnerPanelActionsContainer.Current.ControlType != ControlType.Button)
            {
                return;
            }

            AutomationElement dialogOkButton = dialogInnerPanelActionsContainer.GetControlPreviousSibling();
            if (dialogOkButton == null || dialogOkButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;
            TextEdit = dialogPromptsTextEdit;
            OkButton = dialogOkButton;
            CancelButton = dialogInnerPanelActionsContainer;
        }

        #endregion

        #region Properties

        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public AutomationElement TextEdit { get; private set; }
        /// <summary>
        /// True only when every check passed, and then TextEdit, OkButton and CancelButton are all
        /// set.
        /// </summary>
        public bool Success { get; private set; }

        #endregion
    }
}
