/*
 * Supplies the element-based recognition step for a log-on dialog, filling the user field,
 * password field and log-in button of the inherited EdgeChromiumLogOnDialogMatchBase. The override
 * walks first child, first child, then last child. It returns at the first step that does not fit,
 * and in that case nothing is set.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromium94LogOnDialogMatch :
        EdgeChromiumLogOnDialogMatchBase,
        ILogOnDialogMatch
    {
        public EdgeChromium94LogOnDialogMatch(AutomationElement dialog) : base(dialog)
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

            // The first child of the list view needs at least five control children, e.g. four
            // ends the match before any Edit is searched.
            var researchBox = researchListView.GetControlFirstChild();
            if (researchBox == null || researchBox.GetControlChildrenCount() < 5)
            {
                return;
            }

            var userEdit = researchBox.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
            if (userEdit == null) {
                return;
            }

            // The password field is the next Edit sibling after the first Edit. The log-in button
            // must be the list view's child at index 1 and must be a Button.
            var passEdit = userEdit.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit);
            if (passEdit == null) 
            {
                return;
            }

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
