/*
 * Recognises a Chrome sign-in dialog by walking its UI Automation tree along one fixed path and
 * checking child counts and control types at each level. The constructor does all the work. On the
 * first mismatch it returns early, so Success stays false and all three elements stay null.
 * Callers should read Success before using UserEdit, PassEdit or LogInButton.
 */
using ArtOfTest.Common.Extensions;
using System.Windows.Automation;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class ChromeLogOnDialogMatch
    {
        private readonly bool _success;

        private readonly AutomationElement _userEdit;

        private readonly AutomationElement _passEdit;

        private readonly AutomationElement _logInButton;

        public ChromeLogOnDialogMatch(AutomationElement dialog)
        {
            var content = dialog.GetControlFirstChild();
            // The expected shape is as follows. The dialog's first child has 2 children, the last
            // of those has 3, and that one's first child has 5. Any other count means this is not
            // the sign-in dialog.
            if (content is null || content.GetControlChildrenCount() != 2) return;

            var contentParent = content.GetControlLastChild();
            if (contentParent is null || contentParent.GetControlChildrenCount() != 3) return;

            var realContent = contentParent.GetControlFirstChild();
            if (realContent is null || realContent.GetControlChildrenCount() != 5) return;

            var userEdit = realContent.GetControlChild(2);
            if (userEdit is null || userEdit.Current.ControlType != ControlType.Edit) return;

            var passEdit = realContent.GetControlChild(4);
            if (passEdit is null || passEdit.Current.ControlType != ControlType.Edit) return;

            // The button is looked up on contentParent, not on realContent, so it sits beside the
            // field container rather than inside it.
            var butonParent = contentParent.GetControlChild(1);
            if (butonParent is null || butonParent.Current.ControlType != ControlType.Button) return;

            _success = true;
            _userEdit = userEdit;
            _passEdit = passEdit;
            _logInButton = butonParent;
        }

        public bool Success { get { return _success; } }
        public AutomationElement UserEdit { get { return _userEdit; } }
        public AutomationElement PassEdit { get { return _passEdit; } }
        public AutomationElement LogInButton { get { return _logInButton; } }
    }
}
