/*
 * Opens help through the executable registered under the App Paths key for dexplore.exe, passing
 * it a help collection argument. If the key is missing, has no default value, or the process fails
 * to start, it falls back to the online documentation URL. If that also fails, a message box is
 * shown.
 */
using System;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Windows;
using EnvDTE80;
using Microsoft.Win32;
using Telerik.JustMock.AddIn;

namespace Telerik.JustMock.VS.Commands
{
    public class ShowDocumentationCommand : JustMockCommand
    {
        public ShowDocumentationCommand(IStateAddIn stateAddIn, DTE2 application, CommandID commandId)
            : base(stateAddIn, application, commandId)
        {
        }

        protected override void OnExecute()
        {
            using (RegistryKey iKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\dexplore.exe"))
            {
                if (iKey == null)
                {
                    NavigateToOnlineDocumentation();
                    return;
                }

                // GetValue(String.Empty) reads the key's default value, which holds the executable
                // path.
                if (iKey.GetValue(String.Empty) == null)
                {
                    NavigateToOnlineDocumentation();
                    return;
                }

                string dexploreExePath = iKey.GetValue(String.Empty).ToString();

                try
                {
                    Process.Start(dexploreExePath, "/helpcol ms-help://TelerikJustMock");
                }
                catch
                {
                    NavigateToOnlineDocumentation();
                }
            }
        }

        void NavigateToOnlineDocumentation()
        {
            try
            {
                // Process.Start with a URL uses shell execute, so the system's default handler
                // opens it.
                Process.Start("http://www.vendor.example/help/justmock");
            }
            catch (Exception exception)
            {
                MessageBox.Show("An error occurred while trying to open the documentation.\r\n" + exception.Message);
            }
        }
    }
}
