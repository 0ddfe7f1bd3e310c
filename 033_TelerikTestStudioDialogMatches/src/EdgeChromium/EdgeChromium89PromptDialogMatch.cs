/*
 * Finds the text edit and OK and Cancel buttons of a prompt dialog by checking exact child counts
 * as well as control types. The inner Pane must have 2 children, and its last child must have 2:
 * the prompt area first and the buttons last. The prompt area has 1 child, and both the prompt
 * container and the button pane have 2. Any difference returns early with Success false and the
 * element properties null. The text edit must also have a non-empty bounding rectangle.
 */
using System.Diagnostics.CodeAnalysis;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    [ExcludeFromCodeCoverage]
    internal class EdgeChromium89PromptDialogMatch : IPromptDialogMatch
    {

        #region Constructor

        public EdgeChromium89PromptDialogMatch(AutomationElement dialog )
        {
            var dialogInnerContainer = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);

            // The first Pane child must have exactly two control children; only its last one is
            // used further.
            if (dialogInnerContainer == null || dialogInnerContainer.GetControlChildrenCount() != 2)
            {
                // container is missing or has unexpected structure
                return;
            }

            var dialogInnerContainerLastChild = dialogInnerContainer.GetControlLastChild();

            if (dialogInnerContainerLastChild == null || dialogInnerContainerLastChild.GetControlChildrenCount() != 2)
            {
                // container is missing or has unexpected structure
                return;
            }

            // The prompt side must wrap exactly one container, which in turn must hold exactly two
            // children.
            var dialogPromptContainer = dialogInnerContainerLastChild.GetControlFirstChild();
            if (dialogPromptContainer == null || dialogPromptContainer.GetControlChildrenCount() != 1)
            {
                // container is missing or has unexpected structure
                return;
            }

            var promptContainer = dialogPromptContainer.GetControlFirstChild();
            if (promptContainer == null || promptContainer.GetControlChildrenCount() != 2)
            {
                // container is missing or has unexpected structure
                return;
            }

            // The edit is the child at index 1 of the two-child container. Besides being an Edit,
            // its BoundingRectangle must not be Rect.Empty; a zero-size rectangle is not
            // Rect.Empty and still passes.
            var promptTextEdit = promptContainer.GetControlChild(1u);
            if (promptTextEdit == null || promptTextEdit.Current.ControlType != ControlType.Edit || promptTextEdit.Current.BoundingRectangle.IsEmpty)
            {
                // text edit not found or is empty
                return;
            }

            // The buttons pane is the last child of the same two-child container whose first child
            // held the prompt, and it must hold exactly two elements.
            var dialogActionButtonsContainer = dialogInnerContainerLastChild.GetControlLastChild();
            if (dialogActionButtonsContainer == null || dialogActionButtonsContainer.GetControlChildrenCount() != 2)
            {
                // container is missing or has unexpected structure
                return;
            }

            // The order is read forwards here: the first child is OK and its next sibling is
            // Cancel, and both must be Buttons.
            var dialogOkButton = dialogActionButtonsContainer.GetControlFirstChild();
            if (dialogOkButton == null || dialogOkButton.Current.ControlType != ControlType.Button)
            {
                // ok button not found or not matching button type
                return;
            }

            var dialogCancelButton = dialogOkButton.GetControlNextSibling();
            if (dialogCancelButton == null || dialogCancelButton.Current.ControlType != ControlType.Button)
            {
                // cancel button not found or not matching button type
                return;
            }

            Success = true;
            TextEdit = promptTextEdit;
            OkButton = dialogOkButton;
            CancelButton = dialogCancelButton;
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
