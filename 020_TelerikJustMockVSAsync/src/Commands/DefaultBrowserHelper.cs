/*
 * Opens a URL by passing it, quoted, to explorer.exe. If that start throws, the URL itself is
 * started as the file name. The method returns true once a start succeeds, and shows a message box
 * and returns false when both attempts fail.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace Telerik.JustMock.VS.Async.Commands {
    internal static class DefaultBrowserHelper {
        public static bool OpenUrl(string url) {
            try {
                using (Process.Start(new ProcessStartInfo("explorer.exe", "\"" + url + "\""))) { }
                return true;
            } catch {
                // Failed to open url in explorer, trying search browser
                try {
                    using (Process.Start(new ProcessStartInfo("\"" + url + "\""))) { }
                    return true;
                } catch (Exception ex) {
                    MessageBox.Show("An error occurred while trying to open the documentation.\r\n" + ex.Message);
                    //failed to open url
                }
            }
            return false;
        }
    }
}
