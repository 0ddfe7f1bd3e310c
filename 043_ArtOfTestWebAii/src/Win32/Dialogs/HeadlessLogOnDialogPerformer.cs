/*
 * Dismisses a login dialog of a CDP-managed headless browser by sending the browser a HandleDialog
 * action command instead of driving a window. The constructor fixes the browser and the dismiss
 * button. Perform builds one command, fills its Data string with the dialog type, an action word
 * and, for OK only, the credentials, and then executes it.
 */
using System.Linq;
using System.Windows.Automation;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.Common.Win32;
using System.Runtime.CompilerServices;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    internal class HeadlessLogOnDialogPerformer : ILogOnHandlePerformer
    {
        private DialogButton dismissButton;

        private Browser browser;

        public HeadlessLogOnDialogPerformer(Browser browser, DialogButton dismissButton)
        {
            this.browser = browser;
            this.dismissButton = dismissButton;
        }

        /// <summary>
        /// Perform the actual action
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public void Perform(string userName, string password)
        {
            BrowserCommand command = new BrowserCommand(
                            BrowserCommandType.Action,
                            BrowserInformationType.NotSet,
                            BrowserActionType.HandleDialog,
                            null,
                            null);


            switch (this.dismissButton)
            {
                case DialogButton.OK:

                    // Data becomes the Logon type, "accept" and the credentials, joined by the
                    // outer separator token. User name and password are first joined with a
                    // different inner token, so the string has two levels of separators.
                    command.Data = string.Join(
                               "-%$%-TS-%$%-",
                               CDPDialogType.Logon,
                               "accept",
                               string.Join("!$$$+TS+$$$!", userName, password));

                    browser.ExecuteCommand(command, false, false);
                    break;

                case DialogButton.CANCEL:
                case DialogButton.CLOSE:

                    // CANCEL and CLOSE send only the type and "dismiss". No credentials are
                    // included.
                    command.Data = string.Join(
                               "-%$%-TS-%$%-",
                               CDPDialogType.Logon,
                               "dismiss");

                    browser.ExecuteCommand(command, false, false);
                    break;
                // Any other button sends no command, so the dialog is left as it is.
                default:
                    break;
            }
        }
    }
}
