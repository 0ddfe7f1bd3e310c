/*
 * Recognises a one-button alert dialog and exposes that button as OkButton. The constructor
 * descends from the dialog's first Pane child, checks child counts on the way, and requires a
 * single Button at the bottom. Any mismatch returns with Success false and no button set. No
 * exceptions are caught here.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromiumAlertDialogMatch : IAlertDialogMatch
    {
        public EdgeChromiumAlertDialogMatch(AutomationElement dialog)
        {
            var container = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);

            if (container == null)
            {
                return;
            }

            var labelsContainer = container.GetControlLastChild();

            if (labelsContainer == null)
            {
                return;
            }

            var count = labelsContainer.GetControlChildrenCount();

            if (count != 2 && count != 3)
            {
                return;
            }

            // This is fetched by the same call as labelsContainer, so both count checks apply to
            // one element. For example, 2 children pass both checks, while 3 pass the first check
            // and fail this one.
            var buttonsContainer = container.GetControlLastChild();

            if (buttonsContainer == null || buttonsContainer.GetControlChildrenCount() != 2)
            {
                return;
            }

            // The last of those two children must contain exactly one child, and that child must
            // be a Button.
            var buttonsHolder = buttonsContainer.GetControlLastChild();

            if (buttonsHolder == null || buttonsHolder.GetControlChildrenCount() != 1)
            {
                return;
            }

            var okButton = buttonsHolder.GetControlFirstChild();
            if (okButton == null || okButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;
            OkButton = okButton;
        }

        public AutomationElement OkButton { get; private set; }
        public bool Success { get; private set; }
    }
}
