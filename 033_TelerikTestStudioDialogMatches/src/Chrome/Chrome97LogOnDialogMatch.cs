/*
 * Recognizes a log-on dialog by walking three nested first-Pane levels, then a fourth Pane that
 * holds the form. The form's last child must have at least four children. Among them, the first
 * Edit is taken as the user field and the next Edit sibling as the password field. The log-in
 * button is the first of exactly two children in the third Pane's last child. All three elements
 * and Success are assigned only after every check passes.
 */
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using System.Windows.Automation;

namespace Telerik.TestStudio.DialogMatches.Chrome
{
    internal class Chrome97LogOnDialogMatch : ILogOnDialogMatch
    {
        public Chrome97LogOnDialogMatch(AutomationElement dialog)
        {
            // match dialog type
            var firstCh = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (firstCh == null)
                return;

            var secondCh = firstCh.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (secondCh == null)
                return;

            var thirdCh = secondCh.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (thirdCh == null)
                return;

            var dialogCh = thirdCh.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);

            if (dialogCh == null)
                return;

            var children = dialogCh.GetControlLastChild();
            // At least four children are required, but only the two Edits are used. Any additional
            // children are not inspected.
            if (children == null || children.GetControlChildrenCount() < 4)
                return;

            var usernameEdit = children.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
            if (usernameEdit == null)
                return;

            // The password field is searched for among the siblings after the user field, using
            // the Edit predicate. A single Edit therefore fails the match.
            var passwordEdit = usernameEdit.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit);

            if (passwordEdit == null)
                return;

            // The button container is the last child of the third Pane, which is a sibling of the
            // form Pane.
            var container = thirdCh.GetControlLastChild();
            if (container == null || container.GetControlChildrenCount() != 2)
                return;

            // Only the first of the two buttons is checked and exposed. The second one is not
            // read.
            var logInButton = container.GetControlFirstChild();
            if (logInButton == null || logInButton.Current.ControlType != ControlType.Button)
                return;

            this.Success = true;
            this.UserEdit = usernameEdit;
            this.PassEdit = passwordEdit;
            this.LogInButton = logInButton;
        }

        #region ILogOnDialogMatch Members

        public AutomationElement UserEdit { get; private set; }
        public AutomationElement PassEdit { get; private set; }
        public AutomationElement LogInButton { get; private set; }

        #endregion

        #region IDialogMatch Members

        public bool Success { get; private set; }

        #endregion
    }
}
