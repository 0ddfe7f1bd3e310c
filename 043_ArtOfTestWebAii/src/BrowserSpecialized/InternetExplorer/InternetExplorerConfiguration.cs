/*
 * Puts a set of Internet Explorer registry values into a fixed state for browser automation,
 * checks whether that state is present, and puts the earlier values back.
 * GetBrowserConfigurationStatus reads each value in turn and returns NotConfigured at the first
 * one that is missing or different, otherwise OK. ConfigureBrowser closes the iexplore processes,
 * returns early when the status is already OK, and otherwise saves each current value (null when
 * absent) to a list before writing the target value. It then serializes that list to a JSON
 * settings file. UndoBrowserConfiguration reads the same file back and rewrites or deletes each
 * saved value. That file is the only state shared between configuring and undoing, and Record
 * gathers the messages from failed writes into one string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Web.Script.Serialization;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.BrowserSpecialized.InternetExplorer
{
    /// <summary>
    /// This class knows how to configure browser settings for SpecializedInternetExplorer.
    /// </summary>
    internal class InternetExplorerConfiguration: BrowserConfiguration
    {
        #region Fields

        /// <summary>
        /// Process name passed to ShutdownProcesses and VerifyAllProcessesAreClosed by both
        /// ConfigureBrowser and UndoBrowserConfiguration before any registry value is touched.
        /// </summary>
        private const string IE_PROC_NAME = "iexplore";
        /// <summary>
        /// Tested only for existence at the start of GetBrowserConfigurationStatus; if it or the
        /// Internet Settings key below is missing, the status is NotConfigured before any value is
        /// read. No value is written under either of these two keys.
        /// </summary>
        private const string IE_ROOT_KEY = @"Software\Microsoft\Internet Explorer";
        private const string IE_INTERNET_SETTINGS_KEY = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
        /// <summary>
        /// Subkey paths here carry no hive; each call names one. All of them are read and written
        /// under HKCU except IE_FEATURE_BFCACHE_KEY, which is read and written under HKLM.
        /// </summary>
        private const string IE_ZOOM_KEY = @"Software\Microsoft\Internet Explorer\Zoom";
        /// <summary>
        /// The three Zones keys each receive the protect-mode, script, mixed-content,
        /// enable-download and prompt-download values defined below; the trusted sites key alone
        /// also receives IE_TRUSTED_SITES_MESSAGE_NAME.
        /// </summary>
        private const string IE_LOCAL_INTRANET_ZONE_KEY = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\1";
        private const string IE_TRUSTED_SITES_ZONE_KEY = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2";
        private const string IE_INTERNET_ZONE_KEY = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\3";
        /// <summary>
        /// Main holds both string values ("yes"/"no") and the integer banner value, so each is
        /// compared with a constant of the matching type in GetBrowserConfigurationStatus.
        /// </summary>
        private const string IE_MAIN_KEY = @"Software\Microsoft\Internet Explorer\Main";
        private const string IE_LOCKDOWN_KEY = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_LOCALMACHINE_LOCKDOWN";
        private const string IE_NEW_WINDOW_KEY = @"Software\Microsoft\Internet Explorer\New Windows";
        private const string IE_TABS_KEY = @"Software\Microsoft\Internet Explorer\TabbedBrowsing";
        /// <summary>
        /// The two add-on keys share one GUID path under Ext\Settings and Ext\Stats. Only Flags
        /// under the Settings key is ever written; the Stats key is only tested for existence, both
        /// in the status check and in ConfigureBrowser.
        /// </summary>
        private const string IE_RANOREX_ADDON_KEY = @"Software\Microsoft\Windows\CurrentVersion\Ext\Settings\{504839B4-0C9A-4B5B-B00F-DEB2EEB870D7}";
        private const string IE_RANOREX_STATS_KEY = @"Software\Microsoft\Windows\CurrentVersion\Ext\Stats\{504839B4-0C9A-4B5B-B00F-DEB2EEB870D7}";
        /// <summary>
        /// The only key read and written under HKLM. UndoBrowserConfiguration chooses HKLM by
        /// comparing a saved RegKey with this exact string, so any further HKLM entry would need
        /// its own branch there.
        /// </summary>
        private const string IE_FEATURE_BFCACHE_KEY = @"SOFTWARE\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BFCACHE";
        /// <summary>
        /// Written under HKCU and checked last in GetBrowserConfigurationStatus, although
        /// ConfigureBrowser writes it right after the three protect-mode values; the differing
        /// order has no effect because every check must pass.
        /// </summary>
        private const string IE_COMPATIBILITY_MODE_KEY = @"SOFTWARE\Microsoft\Internet Explorer\BrowserEmulation";

        /// <summary>
        /// Integer constants are compared through value.Equals on the boxed registry result, which
        /// is true only for a boxed Int32 with the same number; the same digits stored as a string
        /// would leave the status NotConfigured.
        /// </summary>
        private const string IE_ZOOM_NAME = "ZoomFactor";
        private const int IE_ZOOM_VALUE = 100000;

        private const string IE_INTRANET_COMPATIBILITY_MODE_NAME = "IntranetCompatibilityMode";
        private const int IE_INTRANET_COMPATIBILITY_MODE_VALUE = 0;

        /// <summary>
        /// One value name used in all three Zones keys, each set to and checked against 3.
        /// </summary>
        private const string IE_PROTECT_MODE_NAME = "2500";
        private const int IE_PROTECT_MODE_VALUE = 3;

        private const string IE_POPUP_BLOCKER_NAME = "PopupMgr";
        private const int IE_POPUP_BLOCKER_VALUE = 0; //No window blocking

        private const string IE_POPUP_WINDOW_NAME = "PopupsUseNewWindow";
        private const int IE_POPUP_WINDOW_VALUE = 1; //disabled

        /// <summary>
        /// Read and written only under the trusted sites zone key, unlike the other zone values,
        /// which go to all three zones.
        /// </summary>
        private const string IE_TRUSTED_SITES_MESSAGE_NAME = "2101"; //sites other than the ones in trusted sites
        private const int IE_TRUSTED_SITES_MESSAGE_VALUE = 0; //Enable

        /// <summary>
        /// Script value, written to and checked in the trusted sites, internet and local intranet
        /// zones, in that order.
        /// </summary>
        private const string IE_JAVASCRIPT_NAME = "1400";
        private const int IE_JAVASCRIPT_VALUE = 0;

        /// <summary>
        /// Mixed-content value, handled in the same three zones and order as the script value
        /// above.
        /// </summary>
        private const string IE_MIXED_CONTENT_NAME = "1609";
        private const int IE_MIXED_CONTENT_VALUE = 0;

        /// <summary>
        /// Together with the prompt value below, written to each of the three zones as a pair:
        /// trusted sites first, then local intranet, then internet.
        /// </summary>
        private const string IE_ENABLE_DOWNLOAD_NAME = "2200";
        private const int IE_ENABLE_DOWNLOAD_VALUE = 0;

        private const string IE_PROMPT_DOWNLOAD_NAME = "1803";
        private const int IE_PROMPT_DOWNLOAD_VALUE = 0;


        /// <summary>
        /// String constants: TrySetObjectValue receives a string, and the status check uses string
        /// Equals, so an integer stored under this name, or under the two form-suggest names, would
        /// not match.
        /// </summary>
        private const string IE_NOTIFY_DOWNLOAD_NAME = "NotifyDownloadComplete";
        private const string IE_NOTIFY_DOWNLOAD_VALUE = "yes";

        /// <summary>
        /// Written under the lockdown feature key in HKCU; the same process-file string is reused
        /// as IE_FEATURE_BFCACHE_NAME under a separate HKLM key.
        /// </summary>
        private const string IE_IEXPLORE_NAME = "iexplore.exe";
        private const int IE_IEXPLORE_VALUE = 0;

        private const string IE_FORM_SUGGEST_NAME = "Use FormSuggest";
        private const string IE_FORM_SUGGEST_VALUE = "no";

        private const string IE_FORM_PASS_NAME = "FormSuggest Passwords";
        private const string IE_FORM_PASS_VALUE = "no";

        /// <summary>
        /// Same text as IE_IEXPLORE_NAME but read and written under IE_FEATURE_BFCACHE_KEY in HKLM,
        /// which is the one entry undo restores there.
        /// </summary>
        private const string IE_FEATURE_BFCACHE_NAME = "iexplore.exe";
        private const int IE_FEATURE_BFCACHE_VALUE = 0;

        /// <summary>
        /// Checked only when the add-on Settings key exists, and written only when the add-on Stats
        /// key exists.
        /// </summary>
        private const string IE_RANOREX_FLAG_NAME = "Flags";
        private const int IE_RANOREX_FLAG_VALUE = 1;

        /// <summary>
        /// Integer value under the Main key, written and checked alongside the string values stored
        /// there.
        /// </summary>
        private const string IE_PROTECTED_MODE_BANNER_NAME = "NoProtectedModeBanner";
        private const int IE_PROTECTED_MODE_BANNER_VALUE = 1;

        #endregion Fields

        #region Methods (3)

        /// <summary>
        /// Check the IE browser configuration.
        /// </summary>
        internal static BrowserConfigurationStatus GetBrowserConfigurationStatus()
        {
            // Every test below returns NotConfigured at the first failure, so later values are not
            // read. A null from GetKeyObjectValue is treated as a missing value and fails the same
            // way as a wrong one.
            if (!RegistryHelper.CheckKey("HKCU", IE_ROOT_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (!RegistryHelper.CheckKey("HKCU", IE_INTERNET_SETTINGS_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // Example: a stored value that reads back as the boxed int 100000 passes this check;
            // any other number, or the text "100000" stored as a string, returns NotConfigured.
            object value = RegistryHelper.GetKeyObjectValue("HKCU", IE_ZOOM_KEY, IE_ZOOM_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_ZOOM_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // The protect-mode value must be 3 in all three zones, checked in the order local
            // intranet, trusted sites, internet.
            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_PROTECT_MODE_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_PROTECT_MODE_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_PROTECT_MODE_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_PROTECT_MODE_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_INTERNET_ZONE_KEY, IE_PROTECT_MODE_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_PROTECT_MODE_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // The popup-blocker value under New Windows must be 0 and the popup-window value under
            // TabbedBrowsing must be 1.
            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_NEW_WINDOW_KEY, IE_POPUP_BLOCKER_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_POPUP_BLOCKER_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_TABS_KEY, IE_POPUP_WINDOW_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_POPUP_WINDOW_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // trusted sites settings
            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_TRUSTED_SITES_MESSAGE_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_TRUSTED_SITES_MESSAGE_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // The script value must be 0 in the trusted sites, internet and local intranet zones.
            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_JAVASCRIPT_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_JAVASCRIPT_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_INTERNET_ZONE_KEY, IE_JAVASCRIPT_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_JAVASCRIPT_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_JAVASCRIPT_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_JAVASCRIPT_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // The mixed-content value must be 0 in the same three zones.
            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_MIXED_CONTENT_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_MIXED_CONTENT_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_INTERNET_ZONE_KEY, IE_MIXED_CONTENT_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_MIXED_CONTENT_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_MIXED_CONTENT_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_MIXED_CONTENT_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // The enable-download and prompt-download values are checked as pairs, one zone at a
            // time, and both must be 0.
            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_ENABLE_DOWNLOAD_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_ENABLE_DOWNLOAD_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_PROMPT_DOWNLOAD_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_PROMPT_DOWNLOAD_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_ENABLE_DOWNLOAD_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_ENABLE_DOWNLOAD_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_PROMPT_DOWNLOAD_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_PROMPT_DOWNLOAD_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_INTERNET_ZONE_KEY, IE_ENABLE_DOWNLOAD_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_ENABLE_DOWNLOAD_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_INTERNET_ZONE_KEY, IE_PROMPT_DOWNLOAD_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_PROMPT_DOWNLOAD_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // Must read back as the string "yes"; a null or any other value or type fails.
            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_MAIN_KEY, IE_NOTIFY_DOWNLOAD_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_NOTIFY_DOWNLOAD_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_MAIN_KEY, IE_PROTECTED_MODE_BANNER_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_PROTECTED_MODE_BANNER_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // Read from the lockdown feature key in HKCU under the process-file name; it must be
            // the integer 0.
            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCKDOWN_KEY, IE_IEXPLORE_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_IEXPLORE_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // Both form-suggest values must read back as the string "no".
            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_MAIN_KEY, IE_FORM_SUGGEST_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_FORM_SUGGEST_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_MAIN_KEY, IE_FORM_PASS_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_FORM_PASS_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // The one value read from HKLM, matching the hive ConfigureBrowser writes it to.
            value = RegistryHelper.GetKeyObjectValue("HKLM", IE_FEATURE_BFCACHE_KEY, IE_FEATURE_BFCACHE_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_FEATURE_BFCACHE_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // Cases: Settings key present with Flags 1 passes; Settings key present with Flags
            // missing or different fails; no Settings key but Stats key present fails, since
            // ConfigureBrowser would have written Flags there; neither key present skips the
            // add-on check.
            if (RegistryHelper.CheckKey("HKCU", IE_RANOREX_ADDON_KEY))
            {
                value = RegistryHelper.GetKeyObjectValue("HKCU", IE_RANOREX_ADDON_KEY, IE_RANOREX_FLAG_NAME);

                if (value == null)
                {
                    return BrowserConfigurationStatus.NotConfigured;
                }
                else if (value.Equals(IE_RANOREX_FLAG_VALUE) == false)
                {
                    return BrowserConfigurationStatus.NotConfigured;
                }

            }
            else if (RegistryHelper.CheckKey("HKCU", IE_RANOREX_STATS_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // Compatibility value under BrowserEmulation in HKCU must be 0; it is the last check
            // before OK.
            value = RegistryHelper.GetKeyObjectValue("HKCU", IE_COMPATIBILITY_MODE_KEY, IE_INTRANET_COMPATIBILITY_MODE_NAME);

            if (value == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            else if (value.Equals(IE_INTRANET_COMPATIBILITY_MODE_VALUE) == false)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // Reached only after every check above has passed.
            return BrowserConfigurationStatus.OK;
        }
        /// <summary>
        /// Configure the IE browser.
        /// </summary>
        /// <param name="error">a detailed message about any errors that accured during
        /// the configuring process</param>
        /// <returns>true if the configuration was completed without errors; otherwise false.</returns>
        internal static bool ConfigureBrowser(bool forceShutdown, out string error)
        {
            // With forceShutdown false, running processes are not closed here;
            // VerifyAllProcessesAreClosed still runs before any registry value is read or written.
            if (forceShutdown)
            {
                ShutdownProcesses(IE_PROC_NAME);
            }

            VerifyAllProcessesAreClosed(IE_PROC_NAME);

            // An already configured browser keeps the original values saved by the first run.
            if (GetBrowserConfigurationStatus() == BrowserConfigurationStatus.OK)
            {
                error = string.Empty;
                return true;
            }

            // Holds one entry per setting, in the order the values are written;
            // UndoBrowserConfiguration replays them in this order from the saved file.
            var microSoftBrowserList = new List<MicrosoftBrowsersProperties>();

            error = string.Empty;
            // Assigned from the first write's result; later writes only combine into it.
            bool success;
            object previousValue;
            string err;

            // Each setting follows the same three steps: read the current value, add it to the
            // list, then write the target value. The read has to come before the write, or the
            // saved value would be the test value and undo could not restore the original.
            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_ZOOM_KEY, IE_ZOOM_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_ZOOM_KEY, RegName = IE_ZOOM_NAME, Value = previousValue });
            // This first write puts its message straight into error and its result straight into
            // success; later writes go through Record, which appends messages instead of replacing
            // them.
            success = RegistryHelper.TrySetObjectValue(IE_ZOOM_VALUE, out error, "HKCU", IE_ZOOM_KEY, IE_ZOOM_NAME);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_PROTECT_MODE_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_LOCAL_INTRANET_ZONE_KEY, RegName = IE_PROTECT_MODE_NAME, Value = previousValue });
            // The &= operator always evaluates its right side, so a failed write does not stop the
            // writes after it; success ends false if any one of them fails.
            success &= Record(RegistryHelper.TrySetObjectValue(IE_PROTECT_MODE_VALUE, out err, "HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_PROTECT_MODE_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_PROTECT_MODE_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_TRUSTED_SITES_ZONE_KEY, RegName = IE_PROTECT_MODE_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_PROTECT_MODE_VALUE, out err, "HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_PROTECT_MODE_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_INTERNET_ZONE_KEY, IE_PROTECT_MODE_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_INTERNET_ZONE_KEY, RegName = IE_PROTECT_MODE_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_PROTECT_MODE_VALUE, out err, "HKCU", IE_INTERNET_ZONE_KEY, IE_PROTECT_MODE_NAME), err, ref error);

            // The compatibility value is written in this position, while
            // GetBrowserConfigurationStatus checks it last.
            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_COMPATIBILITY_MODE_KEY, IE_INTRANET_COMPATIBILITY_MODE_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_COMPATIBILITY_MODE_KEY, RegName = IE_INTRANET_COMPATIBILITY_MODE_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_INTRANET_COMPATIBILITY_MODE_VALUE, out err, "HKCU", IE_COMPATIBILITY_MODE_KEY, IE_INTRANET_COMPATIBILITY_MODE_NAME), err, ref error);

            // Popup-blocker value under New Windows, then popup-window value under TabbedBrowsing.
            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_NEW_WINDOW_KEY, IE_POPUP_BLOCKER_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_NEW_WINDOW_KEY, RegName = IE_POPUP_BLOCKER_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_POPUP_BLOCKER_VALUE, out err, "HKCU", IE_NEW_WINDOW_KEY, IE_POPUP_BLOCKER_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_TABS_KEY, IE_POPUP_WINDOW_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_TABS_KEY, RegName = IE_POPUP_WINDOW_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_POPUP_WINDOW_VALUE, out err, "HKCU", IE_TABS_KEY, IE_POPUP_WINDOW_NAME), err, ref error);

            // configure the "Trusted Sites Zone"
            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_TRUSTED_SITES_MESSAGE_NAME);
            // Saved and written only for the trusted sites zone, matching the single check in
            // GetBrowserConfigurationStatus.
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_TRUSTED_SITES_ZONE_KEY, RegName = IE_TRUSTED_SITES_MESSAGE_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_TRUSTED_SITES_MESSAGE_VALUE, out err, "HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_TRUSTED_SITES_MESSAGE_NAME), err, ref error);

            // Script value, set to 0 in the trusted sites, internet and local intranet zones.
            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_JAVASCRIPT_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_TRUSTED_SITES_ZONE_KEY, RegName = IE_JAVASCRIPT_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_JAVASCRIPT_VALUE, out err, "HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_JAVASCRIPT_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_INTERNET_ZONE_KEY, IE_JAVASCRIPT_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_INTERNET_ZONE_KEY, RegName = IE_JAVASCRIPT_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_JAVASCRIPT_VALUE, out err, "HKCU", IE_INTERNET_ZONE_KEY, IE_JAVASCRIPT_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_JAVASCRIPT_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_LOCAL_INTRANET_ZONE_KEY, RegName = IE_JAVASCRIPT_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_JAVASCRIPT_VALUE, out err, "HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_JAVASCRIPT_NAME), err, ref error);

            // Mixed-content value, set to 0 in the same three zones.
            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_MIXED_CONTENT_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_TRUSTED_SITES_ZONE_KEY, RegName = IE_MIXED_CONTENT_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_MIXED_CONTENT_VALUE, out err, "HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_MIXED_CONTENT_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_INTERNET_ZONE_KEY, IE_MIXED_CONTENT_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_INTERNET_ZONE_KEY, RegName = IE_MIXED_CONTENT_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_MIXED_CONTENT_VALUE, out err, "HKCU", IE_INTERNET_ZONE_KEY, IE_MIXED_CONTENT_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_MIXED_CONTENT_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_LOCAL_INTRANET_ZONE_KEY, RegName = IE_MIXED_CONTENT_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_MIXED_CONTENT_VALUE, out err, "HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_MIXED_CONTENT_NAME), err, ref error);

            // Enable-download and prompt-download values are saved and written as pairs, zone by
            // zone, in the same order as the status check.
            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_ENABLE_DOWNLOAD_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_TRUSTED_SITES_ZONE_KEY, RegName = IE_ENABLE_DOWNLOAD_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_ENABLE_DOWNLOAD_VALUE, out err, "HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_ENABLE_DOWNLOAD_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_PROMPT_DOWNLOAD_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_TRUSTED_SITES_ZONE_KEY, RegName = IE_PROMPT_DOWNLOAD_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_PROMPT_DOWNLOAD_VALUE, out err, "HKCU", IE_TRUSTED_SITES_ZONE_KEY, IE_PROMPT_DOWNLOAD_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_ENABLE_DOWNLOAD_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_LOCAL_INTRANET_ZONE_KEY, RegName = IE_ENABLE_DOWNLOAD_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_ENABLE_DOWNLOAD_VALUE, out err, "HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_ENABLE_DOWNLOAD_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_PROMPT_DOWNLOAD_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_LOCAL_INTRANET_ZONE_KEY, RegName = IE_PROMPT_DOWNLOAD_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_PROMPT_DOWNLOAD_VALUE, out err, "HKCU", IE_LOCAL_INTRANET_ZONE_KEY, IE_PROMPT_DOWNLOAD_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_INTERNET_ZONE_KEY, IE_ENABLE_DOWNLOAD_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_INTERNET_ZONE_KEY, RegName = IE_ENABLE_DOWNLOAD_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_ENABLE_DOWNLOAD_VALUE, out err, "HKCU", IE_INTERNET_ZONE_KEY, IE_ENABLE_DOWNLOAD_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_INTERNET_ZONE_KEY, IE_PROMPT_DOWNLOAD_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_INTERNET_ZONE_KEY, RegName = IE_PROMPT_DOWNLOAD_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_PROMPT_DOWNLOAD_VALUE, out err, "HKCU", IE_INTERNET_ZONE_KEY, IE_PROMPT_DOWNLOAD_NAME), err, ref error);

            // The target is a string, so TrySetObjectValue receives a string here rather than an
            // integer.
            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_MAIN_KEY, IE_NOTIFY_DOWNLOAD_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_MAIN_KEY, RegName = IE_NOTIFY_DOWNLOAD_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_NOTIFY_DOWNLOAD_VALUE, out err, "HKCU", IE_MAIN_KEY, IE_NOTIFY_DOWNLOAD_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_MAIN_KEY, IE_PROTECTED_MODE_BANNER_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_MAIN_KEY, RegName = IE_PROTECTED_MODE_BANNER_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_PROTECTED_MODE_BANNER_VALUE, out err, "HKCU", IE_MAIN_KEY, IE_PROTECTED_MODE_BANNER_NAME), err, ref error);

            // Lockdown feature value for the process file, written under HKCU.
            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_LOCKDOWN_KEY, IE_IEXPLORE_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_LOCKDOWN_KEY, RegName = IE_IEXPLORE_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_IEXPLORE_VALUE, out err, "HKCU", IE_LOCKDOWN_KEY, IE_IEXPLORE_NAME), err, ref error);

            // Both form-suggest values are written as the string "no".
            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_MAIN_KEY, IE_FORM_SUGGEST_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_MAIN_KEY, RegName = IE_FORM_SUGGEST_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_FORM_SUGGEST_VALUE, out err, "HKCU", IE_MAIN_KEY, IE_FORM_SUGGEST_NAME), err, ref error);

            previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_MAIN_KEY, IE_FORM_PASS_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_MAIN_KEY, RegName = IE_FORM_PASS_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_FORM_PASS_VALUE, out err, "HKCU", IE_MAIN_KEY, IE_FORM_PASS_NAME), err, ref error);

            // Read and written under HKLM. The saved entry does not record the hive, so undo
            // derives HKLM from this key path.
            previousValue = RegistryHelper.GetKeyObjectValue("HKLM", IE_FEATURE_BFCACHE_KEY, IE_FEATURE_BFCACHE_NAME);
            microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_FEATURE_BFCACHE_KEY, RegName = IE_FEATURE_BFCACHE_NAME, Value = previousValue });
            success &= Record(RegistryHelper.TrySetObjectValue(IE_FEATURE_BFCACHE_VALUE, out err, "HKLM", IE_FEATURE_BFCACHE_KEY, IE_FEATURE_BFCACHE_NAME), err, ref error);

            // The condition tests the Stats key, while the previous value is read from and Flags
            // is written to the Settings key. When only the Settings key exists, nothing is
            // written, and the status check then needs Flags to be 1 already.
            if (RegistryHelper.CheckKey("HKCU", IE_RANOREX_STATS_KEY))
            {
                previousValue = RegistryHelper.GetKeyObjectValue("HKCU", IE_RANOREX_ADDON_KEY, IE_RANOREX_FLAG_NAME);
                microSoftBrowserList.Add(new MicrosoftBrowsersProperties { RegKey = IE_RANOREX_ADDON_KEY, RegName = IE_RANOREX_FLAG_NAME, Value = previousValue });
                success &= Record(RegistryHelper.TrySetObjectValue(IE_RANOREX_FLAG_VALUE, out err, "HKCU", IE_RANOREX_ADDON_KEY, IE_RANOREX_FLAG_NAME), err, ref error);
            }

            // save the the browsers settings to file
            var fileName = GetBrowsersSettingsJsonFilename(String.Format("{0}_user_settings{1}", "ie", ".json"));

            // The file name passed to GetBrowsersSettingsJsonFilename is built as
            // "ie_user_settings.json"; UndoBrowserConfiguration builds the same string to find the
            // saved values.
            var jsonSerializer = new JavaScriptSerializer();
            // The list is wrapped in MicrosoftBrowsersSettings, and the file holds only the
            // serialized MicrosoftBrowser member.
            var soltuinUnderTest = new MicrosoftBrowsersSettings(microSoftBrowserList);
            // WriteAllText replaces any earlier file; an already configured browser returned early
            // above, so the original values are not replaced with the test values.
            File.WriteAllText(fileName, jsonSerializer.Serialize(soltuinUnderTest.MicrosoftBrowser));

            // The file is written even when some writes failed; the result and error report those
            // failures, and the saved list still holds every original value.
            return success;
        }
        /// <summary>
        /// Undo the IE browser configuration.
        /// </summary>
        /// <param name="error">A detailed message about any errors that accured during
        /// the configuring process</param>
        /// <returns>true if the configuration was completed without errors; otherwise false.</returns>
        internal static bool UndoBrowserConfiguration(out string error)
        {
            // Starts empty and gains a line for each failed write through Record.
            error = string.Empty;
            bool success = true;
            string err;

            // Unlike ConfigureBrowser, undo always shuts the processes down before checking that
            // none remain.
            ShutdownProcesses(IE_PROC_NAME);
            VerifyAllProcessesAreClosed(IE_PROC_NAME);

            // Reads the file saved by ConfigureBrowser, using the same name format, and casts the
            // result to the list of saved entries.
            var listIEProp = GetDeserializedJsonObject(GetBrowsersSettingsJsonFilename(String.Format("{0}_user_settings{1}", "ie", ".json")),

                                BrowserType.InternetExplorer) as List<MicrosoftBrowsersProperties>;

            // Entries are restored in the order they were saved, one registry value per entry.
            foreach (var ie in listIEProp)
            {

                // The hive is not stored in the file, so it is inferred here: only entries whose
                // key equals the BFCACHE key go to HKLM, and every other entry goes to HKCU.
                if (ie.RegKey.Equals(IE_FEATURE_BFCACHE_KEY))
                {
                    // A null saved value means the value was absent before configuring, so it is
                    // deleted rather than written; the delete's result is not added to success.
                    if (ie.Value == null)
                    {
                        RegistryHelper.DeleteValue("HKLM", ie.RegKey, ie.RegName);
                    }
                    else
                    {
                        // Writes back the saved object, whose type comes from JSON
                        // deserialization.
                        success &= Record(RegistryHelper.TrySetObjectValue(ie.Value, out err, "HKLM", ie.RegKey, ie.RegName), err, ref error);
                    }

                }
                else
                {
                    // Same null-means-absent rule as above, applied under HKCU.
                    if (ie.Value == null)
                    {
                        RegistryHelper.DeleteValue("HKCU", ie.RegKey, ie.RegName);
                    }
                    else
                    {
                        // Failed writes are joined into error by Record and make success false,
                        // but the loop continues with the remaining entries.
                        success &= Record(RegistryHelper.TrySetObjectValue(ie.Value, out err, "HKCU", ie.RegKey, ie.RegName), err, ref error);
                    }
                }
            }

            // True only if every write in the loop succeeded.
            return success;
        }

        /// <summary>
        /// Passes ok through unchanged and, when it is false, adds err to the running error text,
        /// so a caller can combine it into success with &amp;=.
        /// </summary>
        private static bool Record(bool ok, string err, ref string error)
        {
            if (!ok)
            {
                // Example: with error empty and err "A", error becomes "A"; a second failure with
                // "B" makes it "A", a newline, then "B". A successful call leaves error unchanged.
                error = string.IsNullOrEmpty(error) ? err : error + Environment.NewLine + err;
            }
            return ok;
        }

        #endregion Methods
    }
}
