/*
 * Finds the text edit and OK and Cancel buttons of a prompt dialog by checking exact child counts
 * along a fixed path. The inner Pane must have 2 children, and its last child must have 2: the
 * prompt area first and the buttons last. The prompt area has 1 child, and both the prompt
 * container and the button pane have 2. Each mismatch returns early, leaving Success false. Unlike
 * the Edge 89 match, there is no bounding-rectangle test, and a missing edit does not stop the
 * match.
 */
using System.Diagnostics.CodeAnalysis;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    [ExcludeFromCodeCoverage]
    internal class EdgeChromiumPromptDialogMatch : IPromptDialogMatch
    {

        #region Constructor

        public EdgeChromiumPromptDialogMatch(AutomationElement dialog)
        {
            var dialogInnerContainer = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);

            // The first Pane child must have exactly two control children; with one or three, the
            // match fails here.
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

            // The prompt side must wrap exactly one container, and that container must hold
            // exactly two children.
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

            // The match fails only if the element at index 1 exists and is not an Edit. If
            // GetControlChild returns null, the walk continues, and TextEdit is null even when
            // Success becomes true.
            var promptTextEdit = promptContainer.GetControlChild(1u);
            if (promptTextEdit != null && promptTextEdit.Current.ControlType != ControlType.Edit)
            {
                // child is not a text edit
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

            // The first child is OK and its next sibling is Cancel, and both must be Buttons.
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
        /// True when the layout and both buttons matched; TextEdit may still be null, as noted
        /// above.
        /// </summary>
        public bool Success { get; private set; }

        #endregion
    }
}
