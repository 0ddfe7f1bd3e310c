/*
 * Sends browser configuration work to per-browser configuration classes by browser type. It covers
 * applying the settings a browser needs, reporting its configuration status, undoing the
 * configuration, and mapping a type to its process name. Headless Chrome and headless Chromium
 * Edge need no configuration: configure and undo report success for them, and the status query
 * reports OK. Types outside the handled cases raise BrowserConfigurationException in the three
 * configuration methods. The two process-name lookups return a fixed placeholder text instead of
 * throwing.
 */
using ArtOfTest.WebAii.BrowserSpecialized.Chrome;
using ArtOfTest.WebAii.BrowserSpecialized.EdgeChromium;
using ArtOfTest.WebAii.BrowserSpecialized.Firefox;
using ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer;
using ArtOfTest.WebAii.BrowserSpecialized.MicrosoftEdge;
using ArtOfTest.WebAii.BrowserSpecialized.Safari;


namespace ArtOfTest.WebAii.Core
{
    internal static class BrowserConfigurationUtils
    {
        #region Internal

        /// <summary>
        /// Returns whether configuration succeeded, with error filled in by the per-browser class.
        /// Firefox, Safari and legacy Edge return no result here, so for them the method falls
        /// through to true with error left empty.
        /// </summary>
        internal static bool ConfigureBrowser(BrowserType browser, out string error)
        {
            // Starts empty so the out value stays empty on every branch whose configurator
            // supplies no error text.
            error = string.Empty;
            switch (browser)
            {
                case BrowserType.InternetExplorer:
                    return InternetExplorerConfiguration.ConfigureBrowser(forceShutdown: true, error: out error);

                case BrowserType.FireFox:
                    FirefoxConfiguration.ConfigureBrowser();
                    break;

                case BrowserType.Chrome:
                    // The Chrome preferences path is found first and handed to the configurator,
                    // with killProcesses enabled.
                    return ChromeConfiguration.ConfigureBrowser(ChromeInstallation.FindChromePreferencesPath(), killProcesses: true, error: out error);

                case BrowserType.Safari:
                    SafariConfiguration.ConfigureBrowser(forceShutdown: true);
                    break;

                case BrowserType.MicrosoftEdge:
                    MicrosoftEdgeConfiguration.ConfigureBrowser(silent: true);
                    break;

                case BrowserType.EdgeChromium:
                    // Chromium Edge follows the same pattern as Chrome, using its own preferences
                    // path lookup.
                    return EdgeChromiumConfiguration.ConfigureBrowser(EdgeChromiumInstallation.FindPreferencesPath(), killProcesses: true, error: out error);

                // Headless variants skip configuration entirely and count as success.
                case BrowserType.ChromeHeadless:
                case BrowserType.EdgeChromiumHeadless:
                    return true;

                // Any other BrowserType value is rejected with an exception rather than a false
                // return, so it never shows up in error.
                default:
                    throw new BrowserConfigurationException("Unsupported browser type. Browser type must be Internet Explorer, Firefox, MS Edge, Safari or Chrome.");
            }

            return true;
        }

        /// <summary>
        /// Asks the matching per-browser class for its status; headless variants are reported as OK
        /// without checking anything.
        /// </summary>
        internal static BrowserConfigurationStatus GetBrowserConfigurationStatus(BrowserType browser)
        {
            switch (browser)
            {
                case BrowserType.InternetExplorer:
                    return InternetExplorerConfiguration.GetBrowserConfigurationStatus();

                case BrowserType.FireFox:
                    return FirefoxConfiguration.GetBrowserConfigurationStatus();

                case BrowserType.Safari:
                    return SafariConfiguration.GetBrowserConfigurationStatus();

                case BrowserType.Chrome:
                    return ChromeConfiguration.GetBrowserConfigurationStatus();

                case BrowserType.MicrosoftEdge:
                    return MicrosoftEdgeConfiguration.GetBrowserConfigurationStatus();

                case BrowserType.EdgeChromium:
                    return EdgeChromiumConfiguration.GetBrowserConfigurationStatus();

                case BrowserType.ChromeHeadless:
                case BrowserType.EdgeChromiumHeadless:
                    return BrowserConfigurationStatus.OK;

                default:
                    throw new BrowserConfigurationException("Unsupported browser type. Browser type must be Internet Explorer, Firefox, MS Edge, Chrome or Safari.");
            }
        }

        /// <summary>
        /// Mirrors ConfigureBrowser: IE, Chrome and Chromium Edge return their own result and error
        /// text, while Firefox, Safari and legacy Edge fall through to true with an empty error.
        /// </summary>
        internal static bool UndoBrowserConfiguration(BrowserType browser, out string error)
        {
            error = string.Empty;
            switch (browser)
            {
                case BrowserType.InternetExplorer:
                    return InternetExplorerConfiguration.UndoBrowserConfiguration(out error);

                case BrowserType.FireFox:
                    FirefoxConfiguration.UndoBrowserConfiguration();
                    break;

                case BrowserType.Chrome:
                    return ChromeConfiguration.UndoBrowserConfiguration(out error);

                case BrowserType.Safari:
                    SafariConfiguration.UndoBrowserConfiguration();
                    break;
                case BrowserType.MicrosoftEdge:
                    MicrosoftEdgeConfiguration.UndoBrowserConfiguration();
                    break;

                case BrowserType.EdgeChromium:
                    return EdgeChromiumConfiguration.UndoBrowserConfiguration(out error);

                case BrowserType.ChromeHeadless:
                case BrowserType.EdgeChromiumHeadless:
                    return true;

                default:
                    throw new BrowserConfigurationException("Unsupported browser type. Browser type must be Internet Explorer, Firefox, Safari or Chrome.");
            }

            return true;
        }

        /// <summary>
        /// Headless and windowed variants map to the same name: ChromeHeadless and Chrome both give
        /// chrome, and both Chromium Edge types give msedge.
        /// </summary>
        internal static string GetBrowserProcessNameByBrowserType(BrowserType browserType)
        {
            switch (browserType)
            {
                case BrowserType.ChromeHeadless:
                    return "chrome";
                case BrowserType.EdgeChromiumHeadless:
                    return "msedge";
                case BrowserType.Chrome:
                    return "chrome";
                case BrowserType.FireFox:
                    return "firefox";
                case BrowserType.InternetExplorer:
                    return "iexplore";
                case BrowserType.MicrosoftEdge:
                    return "microsoftedge";
                case BrowserType.Safari:
                    return "safari";
                case BrowserType.EdgeChromium:
                    return "msedge";
                // Unknown types return a fixed text rather than throwing, unlike the configuration
                // methods above.
                default:
                    return "unsupported browser type";
            }
        }
        /// <summary>
        /// Overload for BrowserExecutionType that gives the same names as the BrowserType version
        /// for the same browsers.
        /// </summary>
        internal static string GetBrowserProcessNameByBrowserType(BrowserExecutionType browserType)
        {
            switch (browserType)
            {
                case BrowserExecutionType.Chrome:
                    return "chrome";
                case BrowserExecutionType.ChromeHeadless:
                    return "chrome";
                case BrowserExecutionType.FireFox:
                    return "firefox";
                case BrowserExecutionType.InternetExplorer:
                    return "iexplore";
                case BrowserExecutionType.MicrosoftEdge:
                    return "microsoftedge";
                case BrowserExecutionType.Safari:
                    return "safari";
                case BrowserExecutionType.EdgeChromium:
                    return "msedge";
                case BrowserExecutionType.EdgeChromiumHeadless:
                    return "msedge";
                default:
                    return "unsupported browser type";
            }

        }

       
        #endregion
    }
}
