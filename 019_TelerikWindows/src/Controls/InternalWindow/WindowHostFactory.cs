/*
 * Chooses and prepares the host that shows a WindowBase: a single popup host when running in a
 * browser or in the designer, otherwise a separate chromeless native window; GetWindowHost calls
 * Setup before returning it.
 */
using System.Windows.Interop;
using Telerik.Windows.Controls.Navigation;

namespace Telerik.Windows.Controls.InternalWindow
{
    internal static class WindowHostFactory
    {
        internal static bool IsInBrowser
        {
            get
            {
                return BrowserInteropHelper.IsBrowserHosted;
            }
        }

        public static IWindowHost GetWindowHost(WindowBase window)
        {
            var host = CreateHost();
            host.Setup(window);

            return host;
        }

        private static IWindowHost CreateHost()
        {
            if (IsInBrowser || RadControl.IsInDesignMode)
            {
                return new SinglePopupWindowHost();
            }

            return new WindowWithNoChromeWindowHost();
        }
    }
}
