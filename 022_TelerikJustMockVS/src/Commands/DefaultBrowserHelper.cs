/*
 * Opens a URL by passing it, quoted, to explorer.exe. If that throws, it starts the quoted URL
 * directly, and if that also fails it shows an error message box. Returns true as soon as either
 * start succeeds, and false only after both have failed.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace Telerik.JustMock.VS.Commands
{
    static class DefaultBrowserHelper
    {
        public static bool OpenUrl(string url)
        {
            try
            {
                // The started process handle is disposed at once; nothing waits for the browser.
                using (Process.Start(new ProcessStartInfo("explorer.exe", String.Concat("\"", url, "\""))))
                {
                }

                return true;
            }
            catch
            {
                try
                {
                    using (Process.Start(new ProcessStartInfo(String.Concat("\"", url, "\""))))
                    {
                    }

                    return true;
                }
                catch (Exception exception)
                {
                    MessageBox.Show("An error occurred while trying to open the documentation.\r\n" + exception.Message);
                }
            }

            return false;
        }
    }
}
