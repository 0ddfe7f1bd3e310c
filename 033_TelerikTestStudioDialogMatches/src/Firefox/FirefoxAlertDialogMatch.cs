/*
 * Recognizes an alert dialog by its child layout and exposes its single button as OkButton. Two or
 * three children are accepted: a Text first, optionally a Text or CheckBox second, and a Button
 * last. For example, Text, CheckBox, Button matches, while Text, Edit, Button does not, and
 * neither does any dialog with four children.
 */
using ArtOfTest.Common.Extensions;


using System.Windows.Automation;


using AWin32 = ArtOfTest.WebAii.Win32;

namespace Telerik.TestStudio.DialogMatches.Firefox
{
    internal class FirefoxAlertDialogMatch : AWin32.Dialogs.DialogMatchDialogTypeContracts.IAlertDialogMatch
    {
        public FirefoxAlertDialogMatch(AutomationElement dialog)
        {
            int count = dialog.GetControlChildrenCount();
            // The child count decides which leading elements are checked, and counts other than 2
            // or 3 fail at once.
            switch (count)
            {
                case 2:

                    if (dialog.GetControlChild(0).Current.ControlType != ControlType.Text)
                    {
                        return;
                    }

                    break;
                case 3:
                    if (dialog.GetControlChild(0).Current.ControlType != ControlType.Text ||
                        (dialog.GetControlChild(1).Current.ControlType != ControlType.Text && dialog.GetControlChild(1).Current.ControlType != ControlType.CheckBox))
                    {
                        return;
                    }
                    break;
                default:
                    return;
            }

            // In both accepted layouts the last child is the one taken as the button.
            var okButton = dialog.GetControlLastChild();
            if (null == okButton || okButton.Current.ControlType != ControlType.Button)
            {
                return;
            }

            this.Success = true;
            this.OkButton = okButton;
        }

        public AutomationElement OkButton
        {
            get;
            private set;
        }

        public bool Success { get; private set; }
    }
}
