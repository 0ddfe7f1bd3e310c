/*
 * Recognizes a prompt dialog by walking its UI Automation tree along one fixed layout. The layout
 * is a Pane container with two children; the last of these holds a content pane with a text entry
 * and a panel with two buttons. Each step checks a child count or control type and returns early
 * on a mismatch, which leaves Success false and every element property null. Only when the whole
 * chain passes are Success and the three elements set together, so callers should check Success
 * before using the elements.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    internal class Chrome68PromptDialogMatch : IPromptDialogMatch
    {
        #region Properties

        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public AutomationElement TextEdit { get; private set; }
        public bool Success { get; private set; }

        #endregion //Properties

        #region Constructors

        public Chrome68PromptDialogMatch(AutomationElement dialog)
        {
            // The predicate skips non-Pane children, so the container is the first Pane even if
            // other controls come before it.
            var container = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (container == null)
            {
                return;
            }

            var containerChildCount = container.GetControlChildrenCount();
            if (containerChildCount != 2)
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

            // Index 1 is the content pane's second child, where the text entry is expected to be
            // an Edit control.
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

            // With exactly two children in the panel, the sibling after OK is the last button and
            // is taken as Cancel.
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
