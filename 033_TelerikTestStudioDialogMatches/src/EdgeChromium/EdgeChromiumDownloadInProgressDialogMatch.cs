/*
 * Recognises a download bar with a fixed run of Buttons and exposes the third of them. The
 * dialog's first child must be a Button that contains a Button, followed by two sibling Buttons.
 * Each failed check returns with Success false.
 */
using System.Windows.Automation;

using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromiumDownloadInProgressDialogMatch : IDownloadDialogMatch
    {
        public EdgeChromiumDownloadInProgressDialogMatch(AutomationElement dialog)
        {
            try
            {
                // The download bar must have 3 or 4 control children. An exception while counting
                // is swallowed and treated as no match.
                if (dialog.GetControlChildrenCount() != 3 && dialog.GetControlChildrenCount() != 4)
                    // new version of edge will have 4 children
                {
                    return;
                }
            }
            catch
            {
                return;
            }

            var cancelButtonHolder = dialog.GetControlFirstChild();
            if (cancelButtonHolder == null || cancelButtonHolder.Current.ControlType != ControlType.Button)
            {
                return;
            }
            // The nested Button inside the first child is only checked for presence and type. It
            // is not stored.
            var cancelButton = cancelButtonHolder.GetControlFirstChild();
            if (cancelButton == null || cancelButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // The sibling after the holder must be a Button, and so must the sibling after that.
            // Only the second sibling is kept.
            var saveButton = cancelButtonHolder.GetControlNextSibling();
            if (saveButton == null || saveButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            var okButton = saveButton.GetControlNextSibling();
            if (okButton == null || okButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // OkButton and CancelButton both hold the last Button found, and SaveButton is never
            // assigned.
            Success = true;
            OkButton = okButton;
            CancelButton = okButton;
        }

        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public AutomationElement SaveButton { get; private set; }

        public bool Success { get; private set; }
    }
}
