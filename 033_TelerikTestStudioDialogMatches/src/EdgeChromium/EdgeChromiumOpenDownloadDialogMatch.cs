/*
 * Recognises a download toolbar offering open, save-as and options buttons, and exposes all three.
 * The toolbar's last child must be a Text or Custom label preceded by a Button. Its first child
 * must be a Group or Custom element holding the buttons. Each failed check returns with Success
 * false, and no exceptions are caught.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromiumOpenDownloadDialogMatch : IEdgeChromiumDownloadOpenDialogMatch
    {
        public EdgeChromiumOpenDownloadDialogMatch(AutomationElement dialog)
        {
            if (dialog == null || dialog.Current.ControlType != ControlType.ToolBar)
            {
                return;
            }

            var instructionsLabel = dialog.GetControlLastChild();
            if (instructionsLabel == null || 
                (instructionsLabel.Current.ControlType != ControlType.Text && 
                instructionsLabel.Current.ControlType != ControlType.Custom))
            {
                return;
            }

            // The label must have a previous sibling that is a Button.
            var instructionLabelPreviousSibling = instructionsLabel.GetControlPreviousSibling();
            if (instructionLabelPreviousSibling == null || instructionLabelPreviousSibling.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // Inside the first child, the last child must be a Button (SaveAsButton). The control
            // just before it must be a Button (OpenButton).
            var buttonHolderGroup = dialog.GetControlFirstChild();
            if (buttonHolderGroup == null || 
                (buttonHolderGroup.Current.ControlType != ControlType.Group &&
                buttonHolderGroup.Current.ControlType != ControlType.Custom))
            {
                return;
            }
            var saveAsButton = buttonHolderGroup.GetControlLastChild();
            if (saveAsButton == null || saveAsButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            var openButton = saveAsButton.GetControlPreviousSibling();
            if (openButton == null || openButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // The options button is the nearest earlier Button, skipping non-Button siblings. The
            // group therefore needs at least three Buttons, with the last two adjacent.
            var optionsButton = openButton.GetControlPreviousSibling(c => c.Current.ControlType == ControlType.Button);
            if (optionsButton == null)
            {
                return;
            }

            // All three buttons are assigned only after every check passes.
            Success = true;
            SaveAsButton = saveAsButton;
            OpenButton = openButton;
            OptionsButton = optionsButton;
        }
        public AutomationElement OpenButton { get; private set; }
        public AutomationElement SaveAsButton { get; private set; }
        public AutomationElement OptionsButton { get; private set; }
        public bool Success { get; private set; }
    }
}
