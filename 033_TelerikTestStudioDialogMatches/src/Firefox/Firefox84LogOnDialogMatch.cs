/*
 * Recognizes a log-on dialog from its UI Automation tree and finds the user name field, the
 * password field and the log-on button. The dialog's control type and child count choose one of
 * three layouts: a non-window dialog whose first child is a four-child custom pane, a window with
 * five or six children, or a window with exactly nine children. The first two layouts walk
 * backwards from the last button to a credentials container, whose last two children each hold an
 * edit field. The nine-child layout reads fixed positions instead. Success is set only at the end
 * of the constructor, after the chosen layout passes every check.
 */
using ArtOfTest.Common.Extensions;


using System.Windows.Automation;


using W = System.Windows;
using O = System.Windows.Automation;
using AWin32 = ArtOfTest.WebAii.Win32;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    internal class Firefox84LogOnDialogMatch : AWin32.Dialogs.DialogMatchDialogTypeContracts.ILogOnDialogMatch
    {
        public Firefox84LogOnDialogMatch(AutomationElement dialog)
        {
            // When login inside a window, the username and password fields could not be accessed through the 
            // previously designed properties :( /TS-18583/
            if (dialog.Current.ControlType != ControlType.Window)
            {
                var mainPane = dialog.GetControlFirstChild();
                // The pane must be Custom with exactly four children, and any other shape is
                // rejected before the code walks it.
                if (null == mainPane || mainPane.Current.ControlType != ControlType.Custom ||
                    mainPane.GetControlChildrenCount() != 4)
                {
                    return;
                }

                var logInButton = mainPane.GetControlLastChild(child => child.Current.ControlType == ControlType.Button);
                if (null == logInButton)
                {
                    return;
                }

                // Get cancel button
                var cancelButton = logInButton.GetControlPreviousSibling(child => child.Current.ControlType == ControlType.Button);
                if (null == cancelButton)
                {
                    return;
                }

                // The container holding both credential fields is the element directly before the
                // second button found, whatever its type.
                var credentialsParent = cancelButton.GetControlPreviousSibling();
                if (null == credentialsParent)
                {
                    return;
                }

                // get password textbox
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

                // get username textbox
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
                this.LogInButton = cancelButton;
            }
            else
            {
                // The child count picks the layout. Five or six uses the walk relative to the
                // buttons, nine uses fixed positions, and any other count fails.
                var chCount = dialog.GetControlChildrenCount();

                if (chCount == 5 || chCount == 6)
                {
                    // The last Button child is taken as Cancel, and the nearest Button before it
                    // is taken as the log-on button.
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
                    // A container with a single child is treated as a wrapper and replaced by that
                    // child, so both the wrapped and the unwrapped tree shapes reach the same two
                    // holders.
                    if (credentialsParent.GetControlChildrenCount() == 1)
                    {
                        credentialsParent = credentialsParent.GetControlFirstChild();
                        if (null == credentialsParent)
                        {
                            return;
                        }
                    }

                    // The password holder is the container's last child, and the user name holder
                    // is the element just before it. Each must contain an Edit, and the last one
                    // is taken.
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
                    if (null == thirdChild)
                    {
                        return;
                    }

                    // The user name field is either the fifth child itself (index 4) or, when that
                    // child is a container, its first child, which must then be an Edit.
                    AutomationElement usernamePane;
                    if(thirdChild.Current.ControlType != ControlType.Edit)
                    {
                        var usernameHolder = thirdChild.GetControlFirstChild();
                        if (null == usernameHolder || usernameHolder.Current.ControlType != ControlType.Edit)
                        {
                            return;
                        }
                        // In this layout UserEdit and PassEdit are assigned before later checks
                        // run. A failed match can therefore leave some properties set while
                        // Success stays false, so only Success signals a match.
                        this.UserEdit = usernameHolder;
                    }
                    else
                    {
                        this.UserEdit = thirdChild;
                    }


                    // Firefox 82 requires different object to be accessed /TS-19587/
                    usernamePane = thirdChild.GetControlNextSibling()?.GetControlNextSibling();

                    // The password element sits two siblings past the user name element, skipping
                    // whatever lies between them. The null-conditional operator makes a missing
                    // first sibling yield null instead of throwing.
                    if (null == usernamePane)
                    {
                        return;
                    }

                    // Firefox 82 requires different object to be accessed /TS-18583/
                    if (usernamePane.Current.ControlType != ControlType.Edit)
                    {
                        var usernameHolder = usernamePane.GetControlFirstChild();
                        if (null == usernameHolder || usernameHolder.Current.ControlType != ControlType.Edit)
                        {
                            return;
                        }
                        // As with the user name, the password is the pane itself when it is an
                        // Edit. Otherwise it is the pane's first child, which must be an Edit.
                        this.PassEdit = usernameHolder;
                    }
                    else
                    {
                        this.PassEdit = usernamePane;
                    }

                    // The log-on button must be the element immediately after the password
                    // element.
                    this.LogInButton = usernamePane.GetControlNextSibling();

                    // If the login button does not exist or it is not a button control, exit
                    if (null == this.LogInButton || this.LogInButton.Current.ControlType != ControlType.Button)
                    {
                        return;
                    }
                }
            }

            // Every failure above returns early, so this line runs only for a full match in one of
            // the three layouts.
            this.Success = true;
        }

        public AutomationElement UserEdit { get; private set; }

        public AutomationElement PassEdit { get; private set; }

        public AutomationElement LogInButton { get; private set; }

        public bool Success { get; private set; }
    }
}
