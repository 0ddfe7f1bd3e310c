/*
 * Opens the documentation, preferring a local help viewer over the online page. The viewer's path
 * is read from the default value of its App Paths key under HKEY_LOCAL_MACHINE. If the key or the
 * value is missing, or starting the viewer throws, NavigateToOnlineDocumentation is used instead.
 * That method shows an error box when even the browser cannot be started.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using EnvDTE80;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using Telerik.JustMock.AddIn;
using System.Windows;

namespace Telerik.JustMock.VS.Async.Commands {
    public class ShowDocumentationCommand : JustMockCommand {
        public ShowDocumentationCommand(IStateAddIn stateAddIn, DTE2 application, Package package, CommandID commandId)
            : base(stateAddIn, application, package, commandId) {
        }

        protected override void OnExecute() {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\dexplore.exe")) {
                if (key == null) {
                    NavigateToOnlineDocumentation();
                    return;
                }
                // GetValue with an empty name reads the key's default value.
                if (key.GetValue(string.Empty) == null) {
                    NavigateToOnlineDocumentation();
                    return;
                }
                string executablePath = key.GetValue(string.Empty).ToString();

                try {
                    Process.Start(executablePath, "/helpcol ms-help://TelerikJustMock");
                } catch {
                    NavigateToOnlineDocumentation();
                }
            }
        }

        private void NavigateToOnlineDocumentation() {
            try {
                Process.Start("http://www.mockvendor.example/help/justmock");
            } catch (Exception ex) {
                MessageBox.Show("An error occurred while trying to open the documentation.\r\n" + ex.Message);
                //failed to open url
            }
        }
    }
}
