/*
 * Recognizes a log-on dialog through a layout of nested children. The dialog's first child must
 * have two children; its last child is a group with two or three children. The group's first child
 * holds at least five children, including the user and password Edit fields. The group's second
 * child is either the log-in Button or a wrapper whose first child is that Button. Any failed
 * check returns early with Success false; a full match sets Success and the three elements.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    internal class ChromeLogOnDialogMatch : ILogOnDialogMatch
    {
        #region Properties

        public AutomationElement UserEdit { get; private set; }
        public AutomationElement PassEdit { get; private set; }
        public AutomationElement LogInButton { get; private set; }
        public bool Success { get; private set; }

        #endregion //Properties

        #region Constructor

        public ChromeLogOnDialogMatch(AutomationElement dialog)
        {
            // The container is the dialog's first child of any type and must have exactly two
            // children.
            var container = dialog.GetControlFirstChild();
            if (container == null || container.GetControlChildrenCount() != 2)
            {
                return;
            }

            var customGroup = container.GetControlLastChild();
            if (customGroup == null)
            {
                return;
            }

            // Both two and three children are accepted; other counts return without a match.
            int count = customGroup.GetControlChildrenCount();
            if (count != 3 && count != 2)
            {
                return;
            }

            var pane = customGroup.GetControlFirstChild();
            if (pane == null || pane.GetControlChildrenCount() < 5)
            {
                return;
            }

            // The first Edit in the pane is the user name, and the next Edit sibling after it is
            // the password.
            var userName = pane.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
            if (userName == null)
            {
                return;
            }

            var password = userName.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit);
            if (password == null)
            {
                return;
            }

            // The child at index 1 is used as the button if it is one; otherwise its first child
            // is tried instead. For example, a Custom wrapper at index 1 leads to checking that
            // wrapper's first child.
            var logInButton = customGroup.GetControlChild(1);
            if (logInButton != null)
            {
                if (logInButton.Current.ControlType != ControlType.Button)
                {
                    logInButton = logInButton.GetControlFirstChild();
                }
            }

            if (logInButton == null || logInButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            this.Success = true;
            this.UserEdit = userName;
            this.PassEdit = password;
            this.LogInButton = logInButton;
        }

        #endregion //Constructor

    }
}
