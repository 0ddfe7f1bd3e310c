/*
 * Recognizes a log-on dialog by finding two edit fields and a button in a fixed automation layout.
 * The walk goes down three nested levels, taking the first Pane at each level. It then needs a
 * container with at least five children that holds two Edit fields, and a sibling of that
 * container with two children, the first being a Button. Any failed check returns early with
 * Success false and all elements null; a full match sets Success and the three elements.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    internal class Chrome92LogOnDialogMatch : ILogOnDialogMatch
    {
        #region Properties

        public AutomationElement UserEdit { get; private set; }
        public AutomationElement PassEdit { get; private set; }
        public AutomationElement LogInButton { get; private set; }
        public bool Success { get; private set; }

        #endregion //Properties

        #region Constructor

        public Chrome92LogOnDialogMatch(AutomationElement dialog)
        {
            var childPane = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (childPane == null)
            {
                return;
            }

            var childPane1 = childPane.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (childPane1 == null)
            {
                return;
            }

            var childPane2 = childPane1.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (childPane2 == null)
            {
                return;
            }

            // The container is the first child of any control type; only its child count is
            // checked here.
            var container = childPane2.GetControlFirstChild();
            if (container == null || container.GetControlChildrenCount() < 5)
            {
                return;
            }

            // The first Edit in the container is the user field, and the next Edit sibling after
            // it is the password field.
            var user = container.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
            if (user == null)
            {
                return;
            }

            var pass = user.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit);
            if (pass == null)
            {
                return;
            }

            // The button holder is found as the container's next sibling, not as one of its
            // children.
            var buttonHolder = container.GetControlNextSibling();
            if (buttonHolder == null || buttonHolder.GetControlChildrenCount() != 2)
            {
                return;
            }

            // Only the first of the holder's two children is checked and used as the log-in
            // button.
            var button = buttonHolder.GetControlFirstChild();
            if (button == null) return;
            if (button.Current.ControlType != ControlType.Button) return;

            Success = true;
            this.UserEdit = user;
            this.PassEdit = pass;
            this.LogInButton = button;
        }

        #endregion //Constructor

    }
}
