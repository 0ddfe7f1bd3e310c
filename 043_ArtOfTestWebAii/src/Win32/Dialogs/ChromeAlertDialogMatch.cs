/*
 * Checks whether a UI Automation element has the shape of a Chrome alert dialog by walking its
 * control children. The first child must have a first grandchild whose last child has exactly two
 * children, and the first child's last child must also have exactly two children. Any missing
 * element or different count returns early and leaves Success false.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    class ChromeAlertDialogMatch
    {
        private readonly bool _success;

        public ChromeAlertDialogMatch(AutomationElement dialog)
        {
            AutomationElement firstChild = dialog.GetControlFirstChild();
            if (firstChild == null) return;

            AutomationElement grandchild = firstChild.GetControlFirstChild();
            if (grandchild == null) return;

            AutomationElement grandGrandChild = grandchild.GetControlLastChild();
            if (grandGrandChild == null) return;

            if (grandGrandChild.GetControlChildrenCount() != 2) return;

            AutomationElement lastChild = firstChild.GetControlLastChild();
            if (lastChild == null) return;

            if (lastChild.GetControlChildrenCount() != 2) return;

            _success = true;
        }

        public bool Success
        {
            get { return _success; }
        }
    }
}
