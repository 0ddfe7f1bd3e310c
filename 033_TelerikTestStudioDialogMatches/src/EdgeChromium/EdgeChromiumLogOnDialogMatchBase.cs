/*
 * Base for sign-in dialog matchers that try two tree layouts in a fixed order. The constructor
 * runs the window-based check first and calls the subclass's element-based check only if Success
 * is still false. On success each check sets the protected properties itself. The override is
 * called from the base constructor, so it runs before the subclass constructor body.
 */
using System;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal abstract class EdgeChromiumLogOnDialogMatchBase : ILogOnDialogMatch
    {
        protected abstract void TryCreateElementBasedLogonDialogMatch(AutomationElement dialog);

        public EdgeChromiumLogOnDialogMatchBase(AutomationElement dialog)
        {
            TryCreateWindowsBasedLogonDialogMatch(dialog);

            if (!Success)
            {
                TryCreateElementBasedLogonDialogMatch(dialog);
            }
        }

        public AutomationElement UserEdit { get; protected set; }
        public AutomationElement PassEdit { get; protected set; }
        public AutomationElement LogInButton { get; protected set; }
        public bool Success { get; protected set; }

        /// <summary>
        /// TryFindElement calls find once and, while the result is null, sleeps and retries until
        /// tries reaches 1. With the defaults (200 ms, 3 tries) that is at most 3 calls and 400 ms
        /// of sleep. With tries 0 or 1, find runs once and is never retried.
        /// </summary>
        protected AutomationElement TryFindElement(Func<AutomationElement> find, int retryDelay = 200, uint tries = 3)
        {
            var element = find();

            while (element == null && tries > 1)
            {
                System.Threading.Thread.Sleep(retryDelay);

                element = find();

                tries--;
            }

            return element;
        }


        protected void TryCreateWindowsBasedLogonDialogMatch(AutomationElement dialog)
        {
            // Only a Window-typed dialog qualifies for this layout.
            if (dialog.Current.ControlType != ControlType.Window)
            {
                return;
            }

            // Cancel is the last Button child, and the sign-in button is the nearest Button before
            // it.
            var cancelButton = dialog.GetControlLastChild(ch => ch.Current.ControlType == ControlType.Button);

            if (cancelButton == null)
            {
                return;
            }

            var logInButton = cancelButton.GetControlPreviousSibling(ch => ch.Current.ControlType == ControlType.Button);

            if (logInButton == null)
            {
                return;
            }

            AutomationElement editContainer = null;
            // The Edit boxes are searched for under the first ListItem of a List that precedes
            // Cancel. If there is no such list, the dialog's first Pane child is used instead.
            var listElement = cancelButton.GetControlPreviousSibling(ch => ch.Current.ControlType == ControlType.List);

            if (listElement != null)
            {
                editContainer = listElement.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.ListItem);
            }

            if (editContainer == null)
            {
                editContainer = dialog.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Pane);

                if (editContainer == null) { return; }
            }

            // Both lookups go through TryFindElement with default settings, so each missing field
            // adds up to 400 ms before the method gives up.
            var userEdit = TryFindElement(() => editContainer.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit));

            if (userEdit == null)
            {
                return;
            }

            var passEdit = TryFindElement(() => userEdit.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit));

            if (passEdit == null)
            {
                return;
            }

            Success = true;
            UserEdit = userEdit;
            PassEdit = passEdit;
            LogInButton = logInButton;

        }
    }
}
