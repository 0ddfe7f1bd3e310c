/*
 * Recognizes a Firefox alert dialog from the control children of a container element and keeps its
 * OK button. The number of children, two or three, selects the expected layout. In both cases the
 * last child must be a Button, and Success and OkButton are set only when every check passes.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    class FirefoxAlertDialogMatch
    {
        private readonly bool _success;
        private AutomationElement _okButton;

        public FirefoxAlertDialogMatch(AutomationElement dialog)
        {
            var childrenCount = dialog.GetControlChildrenCount();

            switch (childrenCount)
            {
                // With two children, the first must be Text; the Button is checked after the
                // switch.
                case 2:
                    //  +-+-+-+-+FIREFOX ALERT PLUGIN DIALOG+-+-+-+-+
                    //  |                                           |
                    //  |    AutomationElement Type = TEXT          |  <--- IsMessageLabelText mode
                    //  |                                           |
                    //  |                                           |
                    //  |     +-+-+OK BUTTON CONTAINER+-+-+         |
                    //  |     | AutomationElement Type = Button]    |
                    //  |     +-+-+-+-+-+-+-+-+-+-+-+-+-+-+         |
                    //  +-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+
                    if (dialog.GetControlChild(0).Current.ControlType != ControlType.Text)
                        return;
                    break;
                // With three children, the first must be Text and the second either Text or
                // CheckBox; for example Text, CheckBox, Button passes, while CheckBox, Text,
                // Button returns early.
                case 3:
                    //  +-+-+-+-+FIREFOX ALERT PLUGIN DIALOG+-+-+-+-+
                    //  |                                           |
                    //  |    AutomationElement Type = TEXT          |  <--- IsMessageLabelText mode
                    //  |                                           |
                    //  |    AutomationElement Type = TEXT          |
                    //  |    AutomationElement Type = CHECK BOX     |  <--- IsDontShowThisAgainLabel mode
                    //  |                                           |
                    //  |     +-+-+OK BUTTON CONTAINER+-+-+         |
                    //  |     | AutomationElement Type = BUTTON]    |
                    //  |     +-+-+-+-+-+-+-+-+-+-+-+-+-+-+         |
                    //  +-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+
                    var text0 = dialog.GetControlChild(0).Current;
                    var text1 = dialog.GetControlChild(1).Current;
                    var checkbox1 = dialog.GetControlChild(1).Current;
                    if (!(text0.ControlType == ControlType.Text && text1.ControlType == ControlType.Text) &&
                        !(text0.ControlType == ControlType.Text && checkbox1.ControlType == ControlType.CheckBox))
                        return;
                    break;
                // Any other child count, zero included, leaves Success false.
                default:
                    return;
            }

            AutomationElement button = dialog.GetControlLastChild();
            // In both layouts the last control child must be a Button, and it becomes OkButton.
            if (button.Current.ControlType != ControlType.Button) return;
            
            _success = true;
            _okButton = button;
        }

        public bool Success
        {
            get { return _success; }
        }

        public AutomationElement OkButton
        {
            get { return _okButton; }
        }
    }
}
