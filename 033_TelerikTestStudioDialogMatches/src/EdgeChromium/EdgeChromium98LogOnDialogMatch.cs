/*
 * Gives the element-based log-on recognition for this layout, setting the base class's Success,
 * UserEdit, PassEdit and LogInButton together only when every step fits. The walk goes first
 * child, first child, then last child to reach the list view. It then moves into the last child of
 * the list view's first child, which holds the input fields.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium98LogOnDialogMatch :
        EdgeChromiumLogOnDialogMatchBase,
        ILogOnDialogMatch
    {
        public EdgeChromium98LogOnDialogMatch(AutomationElement dialog) : base(dialog)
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

            // The wrapping box needs at least four control children; fewer ends the match before
            // the Edit search.
            var wrappingBox = researchBox.GetControlLastChild();
            if (wrappingBox == null || wrappingBox.GetControlChildrenCount() < 4)
            {
                return;
            }

            var userEdit = wrappingBox.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
            if (userEdit == null) {
                return;
            }

            // The password Edit is the first Edit sibling after the user Edit.
            var passEdit = userEdit.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit);
            if (passEdit == null) 
            {
                return;
            }

            // The log-in button is found by position, as the list view's child at index 1, and
            // must be a Button.
            var logInButton = researchListView.GetControlChild(1);
            if (logInButton == null || logInButton.Current.ControlType != ControlType.Button) 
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
