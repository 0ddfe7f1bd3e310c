/*
 * Recognises a download toolbar by the shape of its UI Automation subtree and exposes the button
 * just before its last child. The constructor does all the work. Each failed check returns early
 * and leaves Success false with no buttons set, so callers must test Success before using a
 * button.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium80DownloadInProgressDialogMatch : IDownloadDialogMatch
    {
        public EdgeChromium80DownloadInProgressDialogMatch(AutomationElement dialog)
        {
            try
            {
                if (dialog == null || dialog.Current.ControlType != ControlType.ToolBar)
                {
                    return;
                }

                // The toolbar must have 3 or 4 control children. Any exception thrown while
                // reading the type or count is swallowed and treated as no match.
                var childCount = dialog.GetControlChildrenCount();

                if (childCount != 3 && childCount != 4) //new version of edge will have 4 children
                {
                    return;
                }
            }
            catch
            {
                return;
            }

            // The last child must be a Text or Custom element, and the control just before it must
            // be a Button.
            var lastChild = dialog.GetControlLastChild();
            if (
                lastChild == null ||
                (lastChild.Current.ControlType != ControlType.Text &&
                 lastChild.Current.ControlType != ControlType.Custom))
            {
                return;
            }

            var cancelButton = lastChild.GetControlPreviousSibling();
            if (cancelButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // OkButton and CancelButton both point to the same element, and SaveButton is never
            // set here.
            Success = true;
            OkButton = cancelButton;
            CancelButton = cancelButton;
        }

        public AutomationElement OkButton { get; private set; }
        public AutomationElement CancelButton { get; private set; }
        public AutomationElement SaveButton { get; private set; }

        public bool Success { get; private set; }
    }
}
