/*
 * Recognises an alert dialog by walking three Pane levels of its UI Automation tree, and exposes
 * only an OK button. The constructor returns at the first step that does not fit, leaving Success
 * false and OkButton null.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium99AlertDialogMatch :
        IAlertDialogMatch
    {
        public EdgeChromium99AlertDialogMatch(AutomationElement dialog)
        {
            var rootView = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (rootView == null)
            {
                return;
            }

            var researchBox = rootView.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (researchBox == null)
            {
                return;
            }

            var researchListView = researchBox.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (researchListView == null)
            {
                return;
            }

            // The last child of the list view must be a Button and is taken as OK.
            var okbtn = researchListView.GetControlLastChild();
            if (okbtn == null || okbtn.Current.ControlType != ControlType.Button)
            {
                return;
            }

            // The element before it must exist and must not be a Button. If a Button is there, as
            // in a two-button layout, the match fails.
            var cancelbtn = okbtn.GetControlPreviousSibling();
            if (cancelbtn == null || cancelbtn.Current.ControlType == ControlType.Button)
            {
                return;
            }
            Success = true;
            OkButton = okbtn;


        }

        public AutomationElement OkButton { get; private set; }

        public bool Success { get; private set; }
    }

}
