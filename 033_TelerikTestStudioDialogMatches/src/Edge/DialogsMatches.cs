/*
 * Recognizes Edge browser dialogs and the download notification bar from UI Automation element
 * trees, with one matcher class per dialog kind. Each constructor walks the given element's
 * children by control type or class name and checks child counts that differ between Windows 10
 * builds, as read from RegistryConstants.WindowsBuildVersion. It stores the controls it finds in
 * get-only properties. Any failed check returns early and leaves Success false; Success is set
 * true only as the last step, after every required control was found. Properties assigned before a
 * later check fails keep their values, so they are meaningful only when Success is true.
 */
using System;
using System.Windows.Automation;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;
using ArtOfTest.Common.Extensions;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace Telerik.TestStudio.DialogMatches.Edge
{
    /// <summary>
    /// Decides whether an element is the download notification bar and, if so, exposes it through
    /// NotificationBar.
    /// </summary>
    class EdgeDownloadNotificationBarDialogMatch : IDownloadNotificationBarDialogMatch
    {
        /// <summary>
        /// Accepts the element only when its child count is in range, it has a Text child, and the
        /// three buttons expected for the current build are present. The button lookups are
        /// delegated to DownloadNotificationBar.
        /// </summary>
        public EdgeDownloadNotificationBarDialogMatch(AutomationElement element)
        {
            var count = element.GetControlChildrenCount();

            // Depending on the Windows 10 version the bar holds between 4 and 6 child controls
            if (count < 4 || count > 6)
            {
                return;
            }

            // hidden word
            var firstWord = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Text);
            if (firstWord == null)
            {
                return;
            }

            // Build 14393 itself takes this branch because the test is less-or-equal, while the
            // dialog matchers below send build 14393 to their newer-layout branches with a strict
            // less-than test.
            if (RegistryConstants.WindowsBuildVersion <= 14393) // Windows 10 up to Version 1607
            {
                // Save dialog button
                if (DownloadNotificationBar.GetSaveButton(element) == null)
                {
                    return;
                }

                // Save As dialog button
                if (DownloadNotificationBar.GetSaveAsButton(element) == null)
                {
                    return;
                }

                // Cancel Download button
                if (DownloadNotificationBar.GetCancelButton(element) == null)
                {
                    return;
                }
            }
            else // Windows 10 Version 1703 or higher
            {
                // Open dialog button
                if (DownloadNotificationBar.GetOpenButton(element) == null)
                {
                    return;
                }

                // Save dialog button
                if (DownloadNotificationBar.GetSaveButton(element) == null)
                {
                    return;
                }

                // Cancel Download button
                if (DownloadNotificationBar.GetCancelButton(element) == null)
                {
                    return;
                }
            }

            // NotificationBar is assigned only on success, so it stays null for a rejected
            // element.
            NotificationBar = element;
            Success = true;
        }

        public AutomationElement NotificationBar { get; private set; }

        public bool Success { get; private set; }
    }

    /// <summary>
    /// Finds the Edge element that hosts dialogs, either a toolbar or a build-specific container,
    /// below a top-level container element.
    /// </summary>
    class EdgeMainElementDialogMatch : IMainElementDialogMatch
    {
        const string CORE_WINDOW_CLASS_NAME = "Windows.UI.Core.CoreWindow";
        const string LANDMARK_TARGET_CLASS_NAME = "LandmarkTarget";
        const string POPUP_CLASS_NAME = "Popup";

        /// <summary>
        /// Tries a toolbar first, in two places. Only if neither place yields one does it fall back
        /// to a container whose shape depends on the build.
        /// </summary>
        public EdgeMainElementDialogMatch(AutomationElement containerElement)
        {
            if (containerElement == null)
            {
                return;
            }

            // The CoreWindow child, found by class name, is the root of every later lookup. The
            // same variable is reused below to hold the Popup or Group element that becomes the
            // result.
            var CoreWindow = containerElement.GetControlFirstChild(el => el.Current.ClassName == CORE_WINDOW_CLASS_NAME);
            var element2 = CoreWindow.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.ToolBar);

            // When CoreWindow has no direct ToolBar child, the toolbar is searched for one level
            // deeper under a LandmarkTarget.
            if (element2 == null)
            {
                // Takes the last LandmarkTarget child and then its last ToolBar child, so with
                // several candidates the one latest in child order wins.
                var LandmarkTarget1 = CoreWindow.GetControlLastChild(el => el.Current.ClassName == LANDMARK_TARGET_CLASS_NAME);

                if (LandmarkTarget1 != null)
                {
                    element2 = LandmarkTarget1.GetControlLastChild(el => el.Current.ControlType == ControlType.ToolBar);
                } 
            }

            // A toolbar found by either route is returned directly and skips the build-specific
            // checks.
            if (element2 != null)
            {
                DialogElement = element2;
                Success = true;
                return;
            }

            // Below build 16299 the result is the second Popup: the first Popup child, then the
            // next Popup sibling after it. A CoreWindow with only one Popup yields no match.
            if (RegistryConstants.WindowsBuildVersion < 16299)
            {
                CoreWindow = CoreWindow.GetControlFirstChild(el => el.Current.ClassName == POPUP_CLASS_NAME);

                CoreWindow = CoreWindow != null ? CoreWindow.GetControlNextSibling(el => el.Current.ClassName == POPUP_CLASS_NAME) : null;

                if (CoreWindow == null)
                {
                    return;
                }
            }
            else
            {
                // From build 16299 the result is the last Group child, accepted only if it has a
                // Window child. That Window is checked for but not stored.
                CoreWindow = CoreWindow.GetControlLastChild(el => el.Current.ControlType == ControlType.Group);

                if (CoreWindow == null)
                {
                    return;
                }

                if (CoreWindow.GetControlLastChild(el => el.Current.ControlType == ControlType.Window) == null)
                {
                    return;
                }
            }

            DialogElement = CoreWindow;
            Success = true;
        }

        public bool Success { get; private set; }

        /// <summary>
        /// Holds either a ToolBar or the Popup/Group container, depending on which path matched.
        /// </summary>
        public AutomationElement DialogElement { get; private set; }
    }

    /// <summary>
    /// Matches an Edge alert dialog and locates its single OK button.
    /// </summary>
    class EdgeAlertDialogMatch : IAlertDialogMatch
    {
        /// <summary>
        /// Descends from the dialog to its first Window child and then that window's first Pane
        /// child, and checks the pane's child count per build. In every branch the allowed count is
        /// one higher when the hidden checkbox is present.
        /// </summary>
        public EdgeAlertDialogMatch(AutomationElement dialog)
        {
            int childrenCount = 0;

            var element = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Window);

            if (element == null)
            {
                return;
            }

            element = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (element == null)
            {
                return;
            }

            childrenCount = element.GetControlChildrenCount();
            // Below build 14393 the pane must have 2 or 3 children, and with 3 the extra one must
            // be a CheckBox.
            if (RegistryConstants.WindowsBuildVersion < 14393)
            {
                // check whether there are 2 or 3 child elements
                if (childrenCount < 2 || childrenCount > 3)
                {
                    return;
                }

                if (childrenCount == 3)
                {
                    // check if there is a checkbox element. This is a hidden checkbox
                    var checkbox = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.CheckBox);
                    if (checkbox == null)
                    {
                        return;
                    }
                }

                // In this layout the OK button is the next Button sibling of the Custom child,
                // which must itself have exactly two children.
                element = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Custom);
                if (element == null || element.GetControlChildrenCount() != 2)
                {
                    return;
                }

                OkButton = element.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Button);
            }
            else if (RegistryConstants.WindowsBuildVersion < 16299)
            {
                // From build 14393 up to build 16299 the pane needs 5 or 6 children. For example,
                // 6 children without any CheckBox child is rejected, while 5 children skip the
                // checkbox test.
                if (childrenCount < 5 || childrenCount > 6)
                {
                    return;
                }

                if (childrenCount == 6)
                {
                    // check if there is a checkbox element. This is a hidden checkbox
                    var checkbox = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.CheckBox);
                    if (checkbox == null)
                    {
                        return;
                    }
                }

                // In the newer layouts the OK button is the last Button child of the pane rather
                // than a sibling of a Custom element.
                OkButton = element.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Button);
            }
            else
            {
                // From build 16299 on, the allowed range drops to 4 or 5 children.
                if (childrenCount < 4 || childrenCount > 5)
                {
                    return;
                }

                if (childrenCount == 5)
                {
                    // check if there is a checkbox element. This is a hidden checkbox
                    var checkbox = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.CheckBox);
                    if (checkbox == null)
                    {
                        return;
                    }
                }

                OkButton = element.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Button);
            }

            // Covers a missing OK button from any of the three branches.
            if (OkButton == null)
            {
                return;
            }

            Success = true;
        }

        public AutomationElement OkButton { get; private set; }

        public bool Success { get; private set; }
    }

    class EdgeConfirmDialogMatch : IConfirmDialogMatch
    {
        /// <summary>
        /// Matches an Edge confirm dialog and locates its OK and Cancel buttons relative to an
        /// anchor element chosen per build.
        /// </summary>
        public EdgeConfirmDialogMatch(AutomationElement dialog)
        {
            // Every lookup runs inside a try block whose empty catch discards any exception. A
            // failure partway through therefore leaves Success false, with whatever buttons were
            // already set.
            try
            {
                var element = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Window);
                if (element == null)
                {
                    return;
                }

                element = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
                if (element == null)
                {
                    return;
                }

                // get elements count
                var childrenCount = element.GetControlChildrenCount();
                // Below build 14393 the exact count depends on whether any CheckBox child exists:
                // 4 children with it, 3 without. Unlike the later branches, the checkbox is looked
                // for first rather than only when the count is at its upper end.
                if (RegistryConstants.WindowsBuildVersion < 14393)
                {
                    // check whether the element contains the extra hidden checkbox
                    if (element.GetControlChild(ch => ch.Current.ControlType == ControlType.CheckBox) != null)
                    {
                        if (childrenCount != 4)
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (childrenCount != 3)
                        {
                            return;
                        }
                    }

                    // The anchor here is the Custom child, which must have exactly two children.
                    element = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Custom);
                    if (element == null || element.GetControlChildrenCount() != 2)
                    {
                        return;
                    }
                }
                else if (RegistryConstants.WindowsBuildVersion < 16299)
                {
                    // check whether there are 6 or 7 child elements
                    if (childrenCount < 6 || childrenCount > 7)
                    {
                        return;
                    }

                    // With 7 children the extra one must be the hidden CheckBox; 6 children are
                    // accepted without that test.
                    if (childrenCount == 7)
                    {
                        // check if there is a checkbox element. This is a hidden checkbox
                        var checkbox = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.CheckBox);
                        if (checkbox == null)
                        {
                            return;
                        }
                    }

                    // The newer layouts nest a second Pane inside the first, and that inner Pane
                    // is the anchor from which the buttons are found as siblings.
                    element = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
                    if (element == null)
                    {
                        return;
                    }
                }
                else
                {
                    // check whether there are 5 or 6 child elements
                    if (childrenCount < 5 || childrenCount > 6)
                    {
                        return;
                    }

                    if (childrenCount == 6)
                    {
                        // check if there is a checkbox element. This is a hidden checkbox
                        var checkbox = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.CheckBox);
                        if (checkbox == null)
                        {
                            return;
                        }
                    }

                    element = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
                    if (element == null)
                    {
                        return;
                    }
                }

                // Get OK button
                OkButton = element.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Button);
                // OK is the first Button sibling after the anchor, and Cancel is the next Button
                // sibling after OK, so the two buttons must appear in that order.
                if (OkButton == null)
                {
                    return;
                }

                // Get CANCEL button
                CancelButton = OkButton.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Button);
                if (CancelButton == null)
                {
                    return;
                }

                Success = true;
            }
            catch
            {
            }
        }

        public AutomationElement OkButton { get; private set; }

        public AutomationElement CancelButton { get; private set; }

        public bool Success { get; private set; }
    }

	class EdgeLogOnDialogMatch : ILogOnDialogMatch
    {
        /// <summary>
        /// Finds the user name and password Edit controls, using a build-specific layout of nested
        /// containers.
        /// </summary>
        public EdgeLogOnDialogMatch(AutomationElement dialog)
        {
            if (RegistryConstants.WindowsBuildVersion < 14393)
            {
                // Below build 14393 the fields sit inside a ListItem with exactly five children.
                // Its first Group must hold only the user Edit, and the next Group sibling must
                // hold only the password Edit.
                var listItem = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.ListItem);
                if (listItem == null || listItem.GetControlChildrenCount() != 5)
                {
                    return;
                }

                var group1 = listItem.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Group);
                if (group1 == null || group1.GetControlChildrenCount() != 1)
                {
                    return;
                }

                UserEdit = group1.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
                if (UserEdit == null)
                {
                    return;
                }

                var group2 = group1.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Group);
                if (group2 == null || group2.GetControlChildrenCount() != 1)
                {
                    return;
                }

                PassEdit = group2.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
                if (PassEdit == null)
                {
                    return;
                }
            }
            else
            {
                // Later builds place both Edit controls directly under the first Pane child, and
                // the password field is the first Edit sibling after the user field.
                var pane = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
                if (pane == null)
                {
                    return;
                }

                UserEdit = pane.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
                if (UserEdit == null)
                {
                    return;
                }

                PassEdit = UserEdit.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit);
                if (PassEdit == null)
                {
                    return;
                }
            }
            
            Success = true;
        }
        
        public AutomationElement UserEdit { get; private set; }

        public AutomationElement PassEdit { get; private set; }

        public AutomationElement LogInButton { get; private set; }

        public bool Success { get; private set; }
    }
    
    class EdgePromptDialogMatch : IPromptDialogMatch
    {
        /// <summary>
        /// Matches an Edge prompt dialog and locates its text field together with the OK and Cancel
        /// buttons.
        /// </summary>
        public EdgePromptDialogMatch(AutomationElement dialog)
        {
            var element = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Window);
            if (element == null)
            {
                return;
            }

            element = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);
            if (element == null)
            {
                return;
            }

            var childrenCount = element.GetControlChildrenCount();
            // Below build 14393 the pane holds 4 or 5 children. The Edit is found as the next Edit
            // sibling after a Custom element that has exactly two children.
            if (RegistryConstants.WindowsBuildVersion < 14393)
            {
                // check whether there are 4 or 5 child elements
                if (childrenCount < 4 || childrenCount > 5)
                {
                    return;
                }

                if (childrenCount == 5)
                {
                    // check if there is a checkbox element. This is a hidden checkbox
                    var checkbox = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.CheckBox);
                    if (checkbox == null)
                    {
                        return;
                    }
                }

                element = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Custom);
                if (element == null || element.GetControlChildrenCount() != 2)
                {
                    return;
                }

                // text edit
                TextEdit = element.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit);
                if (TextEdit == null)
                {
                    return;
                }
            }
            else
            {
                // check whether there are 6 or 7 child elements
                if (childrenCount < 6 || childrenCount > 7)
                {
                    return;
                }

                // This branch covers every build from 14393 upward. The pane needs 6 or 7
                // children, and with 7 a hidden CheckBox must be among them.
                if (childrenCount == 7)
                {
                    // check if there is a checkbox element. This is a hidden checkbox
                    var checkbox = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.CheckBox);
                    if (checkbox == null)
                    {
                        return;
                    }
                }

                // text edit
                TextEdit = element.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);
                if (TextEdit == null)
                {
                    return;
                }
            }

            // Get OK button
            OkButton = TextEdit.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Button);
            // Both buttons are found relative to TextEdit: OK is the next Button sibling after the
            // Edit, and Cancel is the next Button sibling after OK.
            if (OkButton == null)
            {
                return;
            }

            // Get CANCEL button
            CancelButton = OkButton.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Button);
            if (CancelButton == null)
            {
                return;
            }

            Success = true;
        }

        public AutomationElement OkButton { get; private set; }

        public AutomationElement CancelButton { get; private set; }

        /// <summary>
        /// Set during matching even when a later button lookup fails, so it is reliable only when
        /// Success is true.
        /// </summary>
        public AutomationElement TextEdit { get; private set; }

        public bool Success { get; private set; }
    }
}
