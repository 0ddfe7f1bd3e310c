/*
 * Recognizes a prompt dialog by walking a fixed automation layout. The container, either Custom or
 * Pane, has two children. Its last child holds a content pane, whose second child is an Edit, and
 * a panel with two buttons, OK then Cancel. Each check returns early on a mismatch, leaving
 * Success false and all elements null. A full match sets Success, TextEdit, OkButton and
 * CancelButton together.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    internal class ChromePromptDialogMatch : IPromptDialogMatch
    {
        #region Properties

        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public AutomationElement TextEdit { get; private set; }
        public bool Success { get; private set; }

        #endregion //Properties

        #region Constructors

        public ChromePromptDialogMatch(AutomationElement dialog)
        {
            // A Custom child is preferred, and the first Pane child is used only when the dialog
            // has no Custom child.
            var container = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Custom) ?? dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (container == null)
            {
                return;
            }

            var containerChilCount = container.GetControlChildrenCount();

            if (containerChilCount != 2)
            {
                return;
            }

            var viewPort = container.GetControlLastChild();
            if (viewPort == null || viewPort.GetControlChildrenCount() != 2)
            {
                return;
            }

            var contentPane = viewPort.GetControlFirstChild();
            if (contentPane == null || contentPane.GetControlChildrenCount() != 2)
            {
                return;
            }

            // The second child of the content pane (index 1) is the text entry and must be an Edit
            // control.
            var input = contentPane.GetControlChild(1);
            if (input != null && input.Current.ControlType != ControlType.Edit)
            {
                return;
            }

            var buttonPanel = viewPort.GetControlLastChild();
            if (buttonPanel == null || buttonPanel.GetControlChildrenCount() != 2)
            {
                return;
            }

            var okButton = buttonPanel.GetControlFirstChild();
            if (okButton == null || okButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // The sibling after OK is the second of the panel's two children and must also be a
            // Button.
            var cancelButton = okButton.GetControlNextSibling();
            if (cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            this.Success = true;
            this.TextEdit = input;
            this.OkButton = okButton;
            this.CancelButton = cancelButton;
        }

        #endregion //Constructors
    }
}
