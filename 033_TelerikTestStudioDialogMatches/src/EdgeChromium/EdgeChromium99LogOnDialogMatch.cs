/*
 * Provides the element-based log-on recognition for this layout, filling the inherited Success,
 * UserEdit, PassEdit and LogInButton only when each step fits. The walk reaches the list view by
 * first child, first child, then last child. It then searches the last child of the list view's
 * first child for the two input fields.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium99LogOnDialogMatch :
        EdgeChromiumLogOnDialogMatchBase,
        ILogOnDialogMatch
    {
        public EdgeChromium99LogOnDialogMatch(AutomationElement dialog) : base(dialog)
        {
        }

        protected override void TryCreateElementBasedLogonDialogMatch(AutomationElement dialog)
        {
            var mainWindowChrome = dialog.GetControlFirstChild();
            if (mainWindowChrome == null)
            {
                return;
            }

            var rootView = mainWindowChrome.GetControlFirstChild();
            if (rootView == null) {
                return;
            }

            var researchListView = rootView.GetControlLastChild();
            if (researchListView == null)
            {
                return;
            }

            var researchBox = researchListView.GetControlFirstChild();
            if (researchBox == null)
            {
                return;
            }

            // At least four control children are required in the wrapping box, e.g. three ends the
            // match.
            var wrappingBox = researchBox.GetControlLastChild();
            if (wrappingBox == null || wrappingBox.GetControlChildrenCount() < 4)
            {
                return;
            }

            var userEdit = wrappingBox.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
            if (userEdit == null) {
                return;
            }

            // The password Edit is the next Edit sibling after the user Edit; without one the
            // match ends.
            var passEdit = userEdit.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit);
            if (passEdit == null) 
            {
                return;
            }

            // The log-in button is the list view's first Button child, found by type rather than
            // by position.
            var logInButton = researchListView.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Button);
            if (logInButton == null) 
            {
                return;
            }

            Success = true;
            UserEdit = userEdit;
            PassEdit = passEdit;
            LogInButton = logInButton;

        }


    }

}
