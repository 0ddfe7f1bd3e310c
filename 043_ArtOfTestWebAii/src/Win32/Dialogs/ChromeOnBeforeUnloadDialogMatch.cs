/*
 * Recognises a Chrome "leave page" dialog from its UI Automation tree and finds the button that
 * confirms leaving. The constructor checks a fixed chain of child counts and control types. Any
 * mismatch returns with Success false and LeaveButton null.
 */
using ArtOfTest.Common.Extensions;
using System.Runtime.InteropServices;
using System.Windows.Automation;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class ChromeOnBeforeUnloadDialogMatch
    {
        private readonly bool _success;
        private readonly AutomationElement _leaveButton;
 
        public ChromeOnBeforeUnloadDialogMatch(AutomationElement dialog)
        {
            try
            {

                // The dialog must have exactly one child, which has 2 children. The last of those
                // has 3, and its first child must be the Custom content element.
                if (dialog.GetControlChildrenCount() != 1) return;

                var pageContainer = dialog.GetControlFirstChild();
                if (pageContainer is null || pageContainer.GetControlChildrenCount() != 2) return;

                var control = pageContainer.GetControlLastChild();
                if (control is null || control.GetControlChildrenCount() != 3) return;

                var content = control.GetControlFirstChild();
                if (content is null || content.Current.ControlType != ControlType.Custom) return;

                // Searches all descendants, not just direct children, so Text elements nested at
                // any depth count toward the minimum of 3.
                var text = content.FindAll(TreeScope.Descendants, new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Text));
                if (text.Count < 3) return;

                // The leave button is the element right after the content, at the same level.
                var leaveButton = content.GetControlNextSibling();
                if (leaveButton is null || leaveButton.Current.ControlType != ControlType.Button) return;

                _success = true;
                _leaveButton = leaveButton;
            }
            catch (COMException)
            {
            }
        }

        public bool Success { get { return _success; } }
        public AutomationElement LeaveButton { get { return _leaveButton; } }
    }
}
