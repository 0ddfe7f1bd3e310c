/*
 * Recognises a Safari "leave page" dialog along the same starting path as the other Safari
 * matches, then checks the children of the inner container. The leave button is the first of two
 * elements in the container's last child. Any mismatch returns early with Success false and
 * LeaveButton null.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class SafariOnBeforeUnloadDialogMatch
    {
        private readonly bool _success;
        private AutomationElement _leaveButton;

        public SafariOnBeforeUnloadDialogMatch(AutomationElement dialog)
        {
            if (dialog.GetControlChildrenCount() != 2) return;

            var daemon = dialog.GetControlFirstChild();
            if (daemon is null || daemon.Current.ClassName != "WebViewDialogControl") return;

            var contentArea = daemon.GetControlFirstChild();
            if (contentArea is null) return;

            var chrome = contentArea.GetControlFirstChild();
            if (chrome is null) return;

            // Unlike the confirm and prompt layouts, the element at index 1 here must have 2
            // children.
            var messageForm = chrome.GetControlChild(1u);
            if (messageForm is null || messageForm.GetControlChildrenCount() != 2) return;

            // The last child is taken rather than a fixed index, so the action row is found
            // however many children the container has.
            var actionForm = chrome.GetControlLastChild();
            if (actionForm is null || actionForm.GetControlChildrenCount() != 2) return;

            var leaveButton = actionForm.GetControlFirstChild();
            if (leaveButton is null || leaveButton.Current.ControlType != ControlType.Button) return;

            _success = true;
            _leaveButton = leaveButton;
        }

        public bool Success { get { return _success; } }
        public AutomationElement LeaveButton { get { return _leaveButton; } }
    }
}
