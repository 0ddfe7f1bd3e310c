using System;
using System.Diagnostics;

namespace Telerik.TestStudio.BaseUI.UI
{
    /// <summary>
    /// Opens a link of the IDE's views in the user's browser.
    /// </summary>
    public static class UrlStarter
    {
        public static void Navigate(Uri uri)
        {
            if (uri == null)
            {
                return;
            }

            Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
        }
    }
}
