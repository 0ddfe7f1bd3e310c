using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.BrowserSpecialized.WebKit
{
    internal static class ResponsiveWebActions
    {
        /// <summary>
        /// Builds the JSON payload by string formatting. Values are inserted as they are, with no
        /// JSON escaping.
        /// </summary>
        private static string GenerateEnableResponsiveModeData(Browser browser, bool enable)
        {
            // Disabling sends only the flag, and the size settings are not read.
            if (!enable)
            {
                return "{ \"enable\": false }";
            }
            else
            {
                Settings.ResponsiveWebSettings resWebSettings = browser.Manager.Settings.ResponsiveWeb;
                // Doubled braces give literal braces. Width 375 and height 667 give { "enable":
                // true, "width": 375, "height": 667, "userAgent": "..." }.
                return String.Format("{{ \"enable\": true, \"width\": {0}, \"height\": {1}, \"userAgent\": \"{2}\" }}",
                    resWebSettings.Width,
                    resWebSettings.Height,
                    resWebSettings.UserAgent);
            }
        }

        /// <summary>
        /// Enables responsive mode for the browser. The responsive settings used for this operation are specified in the Manager settings class.
        /// </summary>
        /// <param name="browser">Browser instance for which to enable responsive mode</param>
        /// <param name="enable">True to enable, false to disable responsive mode.</param>
        internal static void EnableResponsiveMode(Browser browser, bool enable)
        {
            BrowserCommand cmd = new BrowserCommand(BrowserCommandType.Action, BrowserInformationType.None, BrowserActionType.EnableResponsiveMode,
                GenerateEnableResponsiveModeData(browser, enable), null);
            browser.ExecuteCommand(cmd);
        }
    }
}
