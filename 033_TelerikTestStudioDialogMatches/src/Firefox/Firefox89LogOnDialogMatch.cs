/*
 * Recognises a log-on dialog that asks for a user name and password, and exposes the two edit
 * boxes and the log-in button. It handles three layouts: a non-window element with four children,
 * a window with five or six children, and a window with nine children. The first two find controls
 * by walking backwards from the last button through nested groups, while the nine-child layout
 * reads fixed positions from the front. Success is set only after every check of a layout passes.
 * In the nine-child branch, UserEdit, PassEdit or LogInButton can already hold values when a later
 * check returns.
 */
using System.Windows.Automation;

using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ControlType = System.Windows.Automation.ControlType;
using AutomationProperties = System.Windows.Automation.AutomationProperties;
using ArtOfTest.Common.Extensions;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    /// <summary>
    /// Firefox 89+ Log on dialog implementation.
    /// </summary>
    class Firefox89LogOnDialogMatch : ILogOnDialogMatch
    {
        public Firefox89LogOnDialogMatch(AutomationElement dialog)
        {
            // The element's control type picks the layout: a non-window element must have exactly
            // four children.
            if (dialog.Current.ControlType != ControlType.Window)
            {
                if (dialog.GetControlChildrenCount() != 4)
                    return;

                // The last Button child is found first and the Button before it becomes the log-in
                // button, so LogInButton is the second-to-last button, not the last.
                var lastChild = dialog.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Button);
                if (lastChild == null)
                    return;

                var prevSibling = lastChild.GetControlPreviousSibling(ch => ch.Current.ControlType == ControlType.Button);
                if (prevSibling == null)
                    return;

                // The element directly before the log-in button is treated as the group holding
                // both fields. Its last child contains the password edit, and the child before
                // that contains the user edit.
                var groupParent = prevSibling.GetControlPreviousSibling();
                if (groupParent == null)
                    return;

                var groupChild = groupParent.GetControlLastChild();
                if (groupChild == null)
                    return;

                var passEdit = groupChild.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Edit);
                if (passEdit == null)
                    return;

                var firstEditParent = groupChild.GetControlPreviousSibling();
                if (firstEditParent == null)
                    return;

                // The user edit is the last Edit inside its parent, mirroring the password lookup
                // above.
                var userEdit = firstEditParent.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Edit);
                if (userEdit == null)
                    return;

                UserEdit = userEdit;
                PassEdit = passEdit;
                LogInButton = prevSibling;
            }
            else
            {
                var childrenCount = dialog.GetControlChildrenCount();
                // Five or six children use the same backwards walk as the non-window case, with
                // one extra unwrapping step.
                if (childrenCount == 5 || childrenCount == 6)
                {
                    var lastChild = dialog.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Button);
                    if (lastChild == null)
                        return;

                    var prevSibling = lastChild.GetControlPreviousSibling(ch => ch.Current.ControlType == ControlType.Button);
                    if (prevSibling == null)
                        return;

                    var groupParent = prevSibling.GetControlPreviousSibling();
                    if (groupParent == null)
                        return;

                    // A group with a single child is treated as a wrapper and replaced by that
                    // child, so the fields are found one level deeper. A group with more children
                    // is used as is.
                    if (groupParent.GetControlChildrenCount() == 1)
                    {
                        groupParent = groupParent.GetControlFirstChild();
                        if (groupParent == null)
                            return;
                    }
                    var groupChild = groupParent.GetControlLastChild();
                    if (groupChild == null)
                        return;

                    var passEdit = groupChild.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Edit);
                    if (passEdit == null)
                        return;

                    var firstEditParent = groupChild.GetControlPreviousSibling();
                    if (firstEditParent == null)
                        return;

                    var userEdit = firstEditParent.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Edit);
                    if (userEdit == null)
                        return;

                    UserEdit = userEdit;
                    PassEdit = passEdit;
                    LogInButton = prevSibling;
                }
                else if (childrenCount == 9)
                {
                    // With nine children the user field is the fifth child, at index 4. It is
                    // either an Edit itself or a group whose first child is the Edit.
                    var userEditOrGroup = dialog.GetControlChild(4);
                    if (userEditOrGroup == null)
                        return;
                    if (userEditOrGroup.Current.ControlType != ControlType.Edit)
                    {
                        var child = userEditOrGroup.GetControlFirstChild();
                        if (child == null || child.Current.ControlType != ControlType.Edit)
                            return;

                        UserEdit = child;
                    }
                    else
                    {
                        UserEdit = userEditOrGroup;
                    }

                    // The password field is two siblings after the user field, skipping the
                    // control between them. The null-conditional stops the chain if the first
                    // sibling is missing.
                    var passEditOrGroup = userEditOrGroup.GetControlNextSibling()?.GetControlNextSibling();
                    if (passEditOrGroup == null)
                        return;

                    if (passEditOrGroup.Current.ControlType != ControlType.Edit)
                    {
                        var child = passEditOrGroup.GetControlFirstChild();
                        if (child == null || child.Current.ControlType != ControlType.Edit)
                            return;

                        PassEdit = child;
                    }
                    else
                    {
                        PassEdit = passEditOrGroup;
                    }

                    // The log-in button must directly follow the password field or its group, or
                    // the match fails.
                    LogInButton = passEditOrGroup.GetControlNextSibling();
                    if (LogInButton == null ||
                        LogInButton.Current.ControlType != ControlType.Button)
                        return;
                }
                else
                {
                    // Any other child count is not a recognised log-on layout.
                    return;
                }
            }

            // This line is reached only when a branch completes without returning early.
            Success = true;
        }
        public AutomationElement UserEdit { get; private set; }
        public AutomationElement PassEdit { get; private set; }
        public AutomationElement LogInButton { get; private set; }
        public bool Success { get; private set; }
    }
}
