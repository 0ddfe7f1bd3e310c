/*
 * Recognises a Firefox "leave page" dialog in either of two UI Automation layouts and finds its
 * leave button. A Window element must hold TitleBar, Menu, Text and two Buttons in sibling order.
 * A Custom element must hold Text and two Buttons, and the leave button's name must have several
 * words. Any other control type, any failed check or any exception returns without setting
 * Success.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class FirefoxOnBeforeUnloadDialogMatch
    {
        private bool _success;
        private AutomationElement _leaveButton;


        public FirefoxOnBeforeUnloadDialogMatch(AutomationElement dialog)
        {
            try
            {
                if (dialog.Current.ControlType == ControlType.Window)
                {
                    var titlebar = dialog.GetControlFirstChild();
                    if (titlebar is null) return;
                    if (titlebar.Current.ControlType != ControlType.TitleBar) return;

                    var menu = titlebar.GetControlNextSibling();
                    if (menu is null) return;
                    if (menu.Current.ControlType != ControlType.Menu) return;

                    var text = menu.GetControlNextSibling();
                    if (text is null) return;
                    if (text.Current.ControlType != ControlType.Text) return;

                    // _leaveButton is assigned before it is checked, so after a failed match
                    // LeaveButton can return a non-null element while Success is false. Test
                    // Success first.
                    _leaveButton = text.GetControlNextSibling();
                    if (_leaveButton is null) return;
                    if (_leaveButton.Current.ControlType != ControlType.Button) return;

                    // The second button is only checked for presence and type; it is not stored.
                    var cancelButton = _leaveButton.GetControlNextSibling();
                    if (cancelButton is null) return;
                    if (cancelButton.Current.ControlType != ControlType.Button) return;
                }
                else if (dialog.Current.ControlType == ControlType.Custom)
                {
                    var text = dialog.GetControlFirstChild();
                    if (text is null) return;
                    if (text.Current.ControlType != ControlType.Text) return;
                    _leaveButton = text.GetControlNextSibling();
                    if (_leaveButton is null) return;
                    if (_leaveButton.Current.ControlType != ControlType.Button) return;
                    // The name must split into at least two pieces on non-word runs. For example,
                    // "Leave Page" gives two and passes, while "OK" gives one and fails.
                    if (Regex.Split(_leaveButton.Current.Name, @"\W+").Count() < 2) return;
                    var cancelButton = _leaveButton.GetControlNextSibling();
                    if (cancelButton is null) return;
                    if (cancelButton.Current.ControlType != ControlType.Button) return;
                }
                else
                {
                    return;
                }
            }
            catch
            {
                // Any exception, not only COM errors, ends the match with Success false.
                return;
            }

            // This is reached only when the dialog is a Window or Custom element that passed its
            // checks.
            _success = true;
        }

        public bool Success { get { return _success; } }
        public AutomationElement LeaveButton { get { return _leaveButton; } }
    }
}
