/*
 * Supplies the element-based layout check for the sign-in dialog matcher. The base constructor
 * calls it only when the window-based check has left Success false. It walks from the dialog's
 * first child to a form holding two Edit boxes and to a sign-in Button, then sets the inherited
 * properties on success.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace Telerik.TestStudio.DialogMatches.EdgeChromium
{
    internal class EdgeChromiumLogOnDialogMatch : EdgeChromiumLogOnDialogMatchBase
    {

        public EdgeChromiumLogOnDialogMatch(AutomationElement dialog)
            : base(dialog)
        {

        }

        protected override void TryCreateElementBasedLogonDialogMatch(AutomationElement dialog)
        {
            var container = dialog.GetControlFirstChild();

            if (container == null || container.GetControlChildrenCount() != 2)
            {
                return;
            }

            // The last child of the container holds the form first and the button area second. Two
            // or three children are accepted, and null rejects.
            var usernameContainer = container.GetControlLastChild();

            if (usernameContainer == null || usernameContainer.GetControlChildrenCount() != 3 && usernameContainer.GetControlChildrenCount() != 2)
            {
                return;
            }

            var formContainer = usernameContainer.GetControlFirstChild();

            if (formContainer == null || formContainer.GetControlChildrenCount() < 5)
            {
                //expected minimum of 5 children in form container
                return;
            }

            // The user box is the first Edit in the form. The password box is the next Edit
            // sibling after it, so non-Edit controls may sit between them.
            var userEdit = formContainer.GetControlFirstChild(ch => ch.Current.ControlType == ControlType.Edit);

            if (userEdit == null)
            {
                return;
            }

            var passEdit = userEdit.GetControlNextSibling(ch => ch.Current.ControlType == ControlType.Edit);

            if (passEdit == null)
            {
                return;
            }

            // The sign-in control is the second child (index 1). If that child is not a Button,
            // its first child is tried instead, so only one level of wrapping is handled.
            var logonButtonParent = usernameContainer.GetControlChild(1);

            if (logonButtonParent != null)
            {
                //some versions have additional container around the button
                if (logonButtonParent.Current.ControlType != ControlType.Button)
                {
                    logonButtonParent = logonButtonParent.GetControlFirstChild();
                }
            }

            if (logonButtonParent == null || logonButtonParent.Current.ControlType != ControlType.Button)
            {
                return;
            }

            Success = true;
            UserEdit = userEdit;
            PassEdit = passEdit;
            LogInButton = logonButtonParent;
        }
    }

}
