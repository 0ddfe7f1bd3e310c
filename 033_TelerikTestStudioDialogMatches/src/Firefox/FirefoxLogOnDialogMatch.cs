/*
 * Recognizes a log-on dialog shown as a top-level window and finds its user name field, its
 * password field and its log-on button. Only Window elements are considered, and the child count
 * then selects one of two layouts. With five or six children the code walks backwards from the
 * last button to a credentials container. With nine children it reads the fifth child and the
 * element two places after it. Success is set only after the chosen layout passes every check.
 */
using ArtOfTest.Common.Extensions;


using System.Windows.Automation;


using W = System.Windows;
using O = System.Windows.Automation;
using AWin32 = ArtOfTest.WebAii.Win32;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    internal class FirefoxLogOnDialogMatch : AWin32.Dialogs.DialogMatchDialogTypeContracts.ILogOnDialogMatch
    {
        public FirefoxLogOnDialogMatch(AutomationElement dialog)
        {
            // When login inside a window, the username and password fields could not be accessed through the 
            // previously designed properties :( /TS-18583/
            if (dialog.Current.ControlType != ControlType.Window)
            {
                return;
            }

            // Counts other than 5, 6 or 9 fail.
            var chCount = dialog.GetControlChildrenCount();
            if (chCount == 5 || chCount == 6)
            {
                // The last Button child is taken as Cancel, and the nearest Button before it
                // becomes the log-on button.
                var cancelButton = dialog.GetControlLastChild(child => child.Current.ControlType == ControlType.Button);
                if (null == cancelButton)
                {
                    return;
                }

                var logInButton = cancelButton.GetControlPreviousSibling(child => child.Current.ControlType == ControlType.Button);
                if (null == logInButton)
                {
                    return;
                }

                var credentialsParent = logInButton.GetControlPreviousSibling();
                if (null == credentialsParent)
                {
                    return;
                }
                // A container with a single child is unwrapped, so both the wrapped and the
                // unwrapped layouts lead to the same pair of holders.
                if (credentialsParent.GetControlChildrenCount() == 1)
                {
                    credentialsParent = credentialsParent.GetControlFirstChild();
                    if (null == credentialsParent)
                    {
                        return;
                    }
                }

                // The password holder is the container's last child, and the user name holder is
                // the element just before it. Each supplies its last Edit child.
                var passwordHolder = credentialsParent.GetControlLastChild();
                if (null == passwordHolder)
                {
                    return;
                }

                var passwordEdit = passwordHolder.GetControlLastChild(child => child.Current.ControlType == ControlType.Edit);
                if (null == passwordEdit)
                {
                    return;
                }

                var usernameHolder = passwordHolder.GetControlPreviousSibling();
                if (null == usernameHolder)
                {
                    return;
                }

                var usernameEdit = usernameHolder.GetControlLastChild(child => child.Current.ControlType == ControlType.Edit);
                if (null == usernameEdit)
                {
                    return;
                }

                this.UserEdit = usernameEdit;
                this.PassEdit = passwordEdit;
                this.LogInButton = logInButton;
            }
            else
            {
                if (chCount != 9)
                {
                    return;
                }

                // Get the outer pane containing possibly another
                // two custom panes
                var thirdChild = dialog.GetControlChild(4);
                if(null == thirdChild)
                {
                    return;
                }

                // Firefox 52+ requires different object to be accessed /TS-19500/
                AutomationElement usernamePane;
                // Index 4 holds either the user name Edit itself or a container whose first child
                // must be that Edit.
                if (thirdChild.Current.ControlType != ControlType.Edit)
                {
                    var usernameHolder = thirdChild.GetControlFirstChild();
                    if (null == usernameHolder || usernameHolder.Current.ControlType != ControlType.Edit)
                    {
                        return;
                    }
                    // Properties here are assigned before later checks run, so a failed match can
                    // leave UserEdit or PassEdit set. Only Success marks a match.
                    this.UserEdit = usernameHolder;
                } else
                {
                    this.UserEdit = thirdChild;
                }


                // Firefox 52+ requires different object to be accessed /TS-19587/
                usernamePane = thirdChild.GetControlNextSibling()?.GetControlNextSibling();
                // The password element sits two siblings past the user name element. The
                // null-conditional operator turns a missing intermediate sibling into null.
                if (null == usernamePane)
                {
                    return;
                }

                // Firefox 52+ requires different object to be accessed /TS-18583/
                if (usernamePane.Current.ControlType != ControlType.Edit)
                {
                    var usernameHolder = usernamePane.GetControlFirstChild();
                    if (null == usernameHolder || usernameHolder.Current.ControlType != ControlType.Edit)
                    {
                        return;
                    }
                    this.PassEdit = usernameHolder;
                }
                else
                {
                    this.PassEdit = usernamePane;
                }

                // The log-on button must be the element immediately after the password element,
                // and it must be a Button.
                this.LogInButton = usernamePane.GetControlNextSibling();

                // If the login button does not exist or it is not a button control, exit
                if (null == this.LogInButton || this.LogInButton.Current.ControlType != ControlType.Button)
                {
                    return;
                }
            }


            this.Success = true;
        }

        public AutomationElement UserEdit { get; private set; }

        public AutomationElement PassEdit { get; private set; }

        public AutomationElement LogInButton { get; private set; }

        public bool Success { get; private set; }
    }
}
