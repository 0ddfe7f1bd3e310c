/*
 * Reads, adjusts and restores the JSON settings files of an installed Edge Chromium browser so
 * that automated tests can drive it. GetBrowserConfigurationStatus walks the Preferences file, and
 * the Local State file if there is one, and reports OK only when every expected value is in place.
 * ConfigureBrowser writes those same values and first records each prior value in a flat
 * dictionary, which it saves to edge_chromium_user_settings.json. UndoBrowserConfiguration reads
 * that record back and restores or deletes each key. The key and value constants are shared by all
 * three methods, so checking and writing agree only while they use the same constants.
 */
using System;
using System.IO;
using System.Web.Script.Serialization;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using System.Collections.Generic;

namespace ArtOfTest.WebAii.BrowserSpecialized.EdgeChromium
{
    /// <summary>
    /// All members are static. Each method parses JSON with JavaScriptSerializer into nested
    /// Dictionary&lt;string, object&gt; nodes. The writing methods serialize the whole parsed tree
    /// back over the same file, so keys this class never touches are written back along with the
    /// edited ones.
    /// </summary>
    internal class EdgeChromiumConfiguration : BrowserConfiguration
    {
        // Edge Preferences File Keys
        private const string EDGE_PROC_NAME = "msedge"; // Microsoft Edge's process name
        /// <summary>
        /// Names of sections read directly from the root of the Preferences object. Values are
        /// compared with Equals against boxed deserialized values, so the C# type of each value
        /// constant matters: 5 matches only when the JSON number comes back as an int, and true
        /// matches only a bool.
        /// </summary>
        private const string EDGE_BROWSER_KEY = "browser";
        private const string EDGE_PROFILE_KEY = "profile";
        private const string EDGE_PARTITION_KEY = "partition";
        private const string EDGE_EXTENSIONS_KEY = "extensions";
        private const string EDGE_SESSION_KEY = "session";
        private const string EDGE_RESTORE_ON_STARTUP_KEY = "restore_on_startup";
        private const int EDGE_RESTORE_ON_STARTUP_VALUE = 5; // Don't open start and continue pages
        private const string EDGE_EXTENSIONS_UI_KEY = "ui";
        private const string EDGE_PER_HOST_ZOOM_LEVEL_KEY = "per_host_zoom_levels";
        private const string EDGE_DEFAULT_ZOOM_LEVEL_KEY = "default_zoom_level";
        private const string EDGE_COOKIE_CONTROL_MODE_KEY = "cookie_controls_mode";
        private const int EDGE_COOKIE_CONTROL_MODE_VALUE = 0; // Don't block any cookies by default
        private const string EDGE_THIRD_PARTY_STORES_KEY = "allow_chrome_webstore";
        private const bool EDGE_THIRD_PARTY_STORES_VALUE = true; // Allow Edge Web Store (AKA Chrome Web Store) when Edge is from Windows
        private const string WEBKIT_KEY = "webkit";
        private const string WEB_PREFERENCES_KEY = "webprefs";
        private const string WEB_SECURITY_KEY = "web_security_enabled";
        /// <summary>
        /// This key lives under webkit, then webprefs. The status check requires false, and
        /// ConfigureBrowser writes false.
        /// </summary>
        private const bool WEB_SECURITY_VALUE = false;
        private const string EDGE_EXIT_TYPE_KEY = "exit_type";
        /// <summary>
        /// exit_type and exited_cleanly are written only by PreventRestorePagesPopup.
        /// ConfigureBrowser never records them, so UndoBrowserConfiguration never reverts them.
        /// </summary>
        private const string EDGE_EXIT_TYPE_VALUE = "Normal";
        private const string EDGE_EXITED_CLEANLY_KEY = "exited_cleanly";
        private const bool EDGE_EXITED_CLEANLY_VALUE = true;
        private const string EDGE_DOWNLOAD_KEY = "download";
        private const string EDGE_DOWNLOAD_PROMPT_KEY = "prompt_for_download";
        private const bool EDGE_DOWNLOAD_PROMPT_VALUE = true;
        private const string EDGE_DOWNLOAD_SHOW_POPUP_KEY = "show_hub_popup_on_download_start";
        private const bool EDGE_DOWNLOAD_SHOW_POPUP_VALUE = true;
        /// <summary>
        /// These five keys live under profile, then default_content_setting_values. The status
        /// check requires popups and both download keys to be present, but it accepts javascript
        /// and cookies when they are absent.
        /// </summary>
        private const string DEFAULT_CONTENT_SETTINGS_KEY = "default_content_setting_values";
        private const string POPUPS_KEY = "popups";
        private const int POPUPS_VALUE = 1;
        /// <summary>
        /// The hyphenated key and the underscored automatic_downloads key below are separate
        /// entries, and both are written and checked.
        /// </summary>
        private const string MULTIPLE_AUTOMATIC_DOWNLOADS_KEY = "multiple-automatic-downloads";
        private const int MULTIPLE_AUTOMATIC_DOWNLOADS_VALUE = 1;
        private const string AUTOMATIC_DOWNLOADS_KEY = "automatic_downloads";
        private const int AUTOMATIC_DOWNLOADS_VALUE = 1;
        private const string JAVASCRIPT_KEY = "javascript";
        private const int JAVASCRIPT_VALUE = 1;
        private const string COOKIES_KEY = "cookies";
        private const int COOKIES_VALUE = 1;
        private const string EDGE_TRANSLATE_KEY = "translate";
        private const string EDGE_ENABLE_TRANSLATE_KEY = "enabled";
        private const bool EDGE_ENABLE_TRANSLATE_VALUE = false;
        private const string EDGE_BACKGROUND_MODE_KEY = "background_mode";
        /// <summary>
        /// This key has the same name as the translate key, but it sits under background_mode in
        /// the Local State file. ConfigureBrowser records the whole background_mode node rather
        /// than this leaf, so the two never collide in the flat saved-settings dictionary.
        /// </summary>
        private const string EDGE_BACKGROUND_ENABLE_KEY = "enabled";
        private const bool EDGE_BACKGROUND_ENABLE_VALUE = false;
        private const string EDGE_PLUGINS_KEY = "plugins";
        /// <summary>
        /// This key is read from the plugins section of the root. True means PDF files are
        /// downloaded rather than opened.
        /// </summary>
        private const string EDGE_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY = "always_open_pdf_externally";
        private const bool EDGE_PDF_DOWNLOAD_INSTEAD_OF_OPEN_VALUE = true; // Download by default all the PDF files instead of automatically open them

        internal static bool IsEdgeUserLoggedIn { get; private set; }

        /// <summary>
        /// Returns at the first mismatch it finds. NotInstalled comes only from a missing
        /// executable, and every other failure gives NotConfigured. The method reads files but
        /// never writes them, and it returns OK only after every check below has passed.
        /// </summary>
        internal static BrowserConfigurationStatus GetBrowserConfigurationStatus()
        {
            // Check if Edge exists on the machine
            if (!File.Exists(EdgeChromiumInstallation.GetExePath()))
            {
                return BrowserConfigurationStatus.NotInstalled;
            }
            
            // Check if Edge Preferences file exists
            string preferencesPath = EdgeChromiumInstallation.FindPreferencesPath();
            if (!File.Exists(preferencesPath))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // Read Edge Preferences file
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            string data = string.Empty;
            object deserializedObject = null;
            // A read error or malformed JSON throws here. The message is traced and the result is
            // NotConfigured rather than an exception.
            try
            {
                data = File.ReadAllText(preferencesPath);
                deserializedObject = jsonSerializer.DeserializeObject(data);

            }
            catch (Exception e)
            {
                TraceInfo.TestStudio.WriteLine(e.Message);
                return BrowserConfigurationStatus.NotConfigured;
            }

            // If there aren't any serialization issues
            if (deserializedObject == null)
            {
                // DeserializeObject yields null when the whole file is the JSON literal null, and
                // that case counts as not configured.
                return BrowserConfigurationStatus.NotConfigured;
            }
            // The profile, session, partition, plugins and extensions sections must all exist at
            // the root before any value inside them is checked. They are captured here and
            // inspected further down.
            Dictionary<string, object> root = deserializedObject as Dictionary<string, object>;
            if (!root.ContainsKey(EDGE_PROFILE_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            Dictionary<string, object> profile = root[EDGE_PROFILE_KEY] as Dictionary<string, object>;
            if (!root.ContainsKey(EDGE_SESSION_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            Dictionary<string, object> session = root[EDGE_SESSION_KEY] as Dictionary<string, object>;
            if (!root.ContainsKey(EDGE_PARTITION_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            Dictionary<string, object> partition = root[EDGE_PARTITION_KEY] as Dictionary<string, object>;
            if (!root.ContainsKey(EDGE_PLUGINS_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            Dictionary<string, object> plugins = root[EDGE_PLUGINS_KEY] as Dictionary<string, object>;
            if (!root.ContainsKey(EDGE_EXTENSIONS_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            Dictionary<string, object> extensions_root = root[EDGE_EXTENSIONS_KEY] as Dictionary<string, object>;
            // The value at extensions, ui, allow_chrome_webstore must exist and equal the bool
            // true.
            if (!extensions_root.ContainsKey(EDGE_EXTENSIONS_UI_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            Dictionary<string, object> extensions_ui = extensions_root[EDGE_EXTENSIONS_UI_KEY] as Dictionary<string, object>;
            if (!extensions_ui.ContainsKey(EDGE_THIRD_PARTY_STORES_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (!extensions_ui[EDGE_THIRD_PARTY_STORES_KEY].Equals(EDGE_THIRD_PARTY_STORES_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // A zoom key that is absent passes. A zoom key that is present must hold an empty
            // object. For example, per_host_zoom_levels of {} passes, while one with any host
            // entry gives NotConfigured. This matches ConfigureBrowser, which removes both zoom
            // keys.
            if (partition.ContainsKey(EDGE_DEFAULT_ZOOM_LEVEL_KEY)
               && (partition[EDGE_DEFAULT_ZOOM_LEVEL_KEY] as Dictionary<string, object>).Values.Count != 0)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (partition.ContainsKey(EDGE_PER_HOST_ZOOM_LEVEL_KEY)
                && (partition[EDGE_PER_HOST_ZOOM_LEVEL_KEY] as Dictionary<string, object>).Values.Count != 0)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // Check whether Edge is blocking any cookies by default
            if (!profile.ContainsKey(EDGE_COOKIE_CONTROL_MODE_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // The stored value must be the int 0. A value of 1, or a value deserialized as another
            // numeric type, fails this check.
            if (!profile[EDGE_COOKIE_CONTROL_MODE_KEY].Equals(EDGE_COOKIE_CONTROL_MODE_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // Check whether Edge opens previous pages on startup, or the start/continue pages
            if (!session.ContainsKey(EDGE_RESTORE_ON_STARTUP_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // The value must be exactly 5. For example, a stored 1 gives NotConfigured.
            if (!session[EDGE_RESTORE_ON_STARTUP_KEY].Equals(EDGE_RESTORE_ON_STARTUP_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // Check whether the browser ask where to save files before downloading. 
            if (!root.ContainsKey(EDGE_DOWNLOAD_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            Dictionary<string, object> download = root[EDGE_DOWNLOAD_KEY] as Dictionary<string, object>;
            if (!download.ContainsKey(EDGE_DOWNLOAD_PROMPT_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (!download[EDGE_DOWNLOAD_PROMPT_KEY].Equals(EDGE_DOWNLOAD_PROMPT_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // Check whether the browser shows the downloads popup when a download starts
            if (!root.ContainsKey(EDGE_BROWSER_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            Dictionary<string, object> browserSettings = root[EDGE_BROWSER_KEY] as Dictionary<string, object>;
            if (!browserSettings.ContainsKey(EDGE_DOWNLOAD_SHOW_POPUP_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (!browserSettings[EDGE_DOWNLOAD_SHOW_POPUP_KEY].Equals(EDGE_DOWNLOAD_SHOW_POPUP_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // Check whether translation is enabled
            if (!root.ContainsKey(EDGE_TRANSLATE_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            Dictionary<string, object> translate = root[EDGE_TRANSLATE_KEY] as Dictionary<string, object>;
            if (!translate.ContainsKey(EDGE_ENABLE_TRANSLATE_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (!translate[EDGE_ENABLE_TRANSLATE_KEY].Equals(EDGE_ENABLE_TRANSLATE_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // Check whether JavaScript, cookies, popups, downloads and permissions are enabled
            if (!profile.ContainsKey(DEFAULT_CONTENT_SETTINGS_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            Dictionary<string, object> default_content_settings = profile[DEFAULT_CONTENT_SETTINGS_KEY] as Dictionary<string, object>;
            if (!default_content_settings.ContainsKey(POPUPS_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (!default_content_settings[POPUPS_KEY].Equals(POPUPS_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (!default_content_settings.ContainsKey(MULTIPLE_AUTOMATIC_DOWNLOADS_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (!default_content_settings[MULTIPLE_AUTOMATIC_DOWNLOADS_KEY].Equals(MULTIPLE_AUTOMATIC_DOWNLOADS_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (!default_content_settings.ContainsKey(AUTOMATIC_DOWNLOADS_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (!default_content_settings[AUTOMATIC_DOWNLOADS_KEY].Equals(AUTOMATIC_DOWNLOADS_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // These two keys are optional here: they fail only when they are present with a value
            // other than 1. The keys above them must be present.
            if (default_content_settings.ContainsKey(JAVASCRIPT_KEY) && !default_content_settings[JAVASCRIPT_KEY].Equals(JAVASCRIPT_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (default_content_settings.ContainsKey(COOKIES_KEY) && !default_content_settings[COOKIES_KEY].Equals(COOKIES_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // Check whether web security is disabled
            if (!root.ContainsKey(WEBKIT_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            Dictionary<string, object> webkit = root[WEBKIT_KEY] as Dictionary<string, object>;
            if (!webkit.ContainsKey(WEB_PREFERENCES_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            Dictionary<string, object> webprefs = webkit[WEB_PREFERENCES_KEY] as Dictionary<string, object>;
            if (!webprefs.ContainsKey(WEB_SECURITY_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (!webprefs[WEB_SECURITY_KEY].Equals(WEB_SECURITY_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // Check whether the browser will always download pdf files instead of opening them in a tab
            if (!plugins.ContainsKey(EDGE_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (!plugins[EDGE_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY].Equals(EDGE_PDF_DOWNLOAD_INSTEAD_OF_OPEN_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // Check if background mode is disabled. Only when the Local State file exists.
            string localStateFilePath = EdgeChromiumInstallation.GetLocalStateFilePath();
            string localStateData = string.Empty;
            if (File.Exists(localStateFilePath))
            {
                try
                {
                    localStateData = File.ReadAllText(localStateFilePath);
                    deserializedObject = jsonSerializer.DeserializeObject(localStateData);
                }
                catch (Exception e)
                {
                    TraceInfo.TestStudio.WriteLine(e.Message);
                    return BrowserConfigurationStatus.NotConfigured;
                }

                // From here on, root is the Local State object. The Preferences tree is no longer
                // needed.
                root = deserializedObject as Dictionary<string, object>;
                if (!root.ContainsKey(EDGE_BACKGROUND_MODE_KEY))
                {
                    return BrowserConfigurationStatus.NotConfigured;
                }
                Dictionary<string, object> background_mode = root[EDGE_BACKGROUND_MODE_KEY] as Dictionary<string, object>;
                if (!background_mode.ContainsKey(EDGE_BACKGROUND_ENABLE_KEY))
                {
                    return BrowserConfigurationStatus.NotConfigured;
                }
                if (!background_mode[EDGE_BACKGROUND_ENABLE_KEY].Equals(EDGE_BACKGROUND_ENABLE_VALUE))
                {
                    return BrowserConfigurationStatus.NotConfigured;
                }
            }
            return BrowserConfigurationStatus.OK;
        }

        /// <summary>
        /// The caller supplies the Preferences path, whereas the undo and status methods look it up
        /// themselves. The method returns false with a message at the first failure, and error
        /// stays empty on success.
        /// </summary>
        internal static bool ConfigureBrowser(string preferencesPath, bool killProcesses, out string error)
        {
            error = string.Empty;

            // When requested, running msedge processes are ended before the file is read and
            // rewritten.
            if (killProcesses)
            {
                EndRunningProcesses(EDGE_PROC_NAME);
            }
            // Check if the Edge Preferences file exists
            if (!File.Exists(preferencesPath))
            {
                error = "Could not find Edge Preferences file at " + preferencesPath;
                return false;
            }

            // Declarations
            Dictionary<string, object> savedSettings = new Dictionary<string, object>();
            string data = string.Empty;
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            object deserializedObject = null;

            // Read json file
            try
            {
                data = File.ReadAllText(preferencesPath);
                deserializedObject = jsonSerializer.DeserializeObject(data);
            }
            catch (Exception e)
            {
                error = "Could not read Edge Preferences file: " + e.Message;
                return false;
            }

            // If there aren't any serialization issues
            if (deserializedObject == null)
            {
                error = "Could not deserialize Edge Preferences file at " + preferencesPath;
                return false;
            }

            // The edits below go into the returned nodes in place. The final write of
            // deserializedObject relies on these nodes being part of the root tree.
            Dictionary<string, object> root = deserializedObject as Dictionary<string, object>;
            Dictionary<string, object> profile = GetOrCreateChildNode(root, EDGE_PROFILE_KEY);
            Dictionary<string, object> session = GetOrCreateChildNode(root, EDGE_SESSION_KEY);
            Dictionary<string, object> partition = GetOrCreateChildNode(root, EDGE_PARTITION_KEY);
            Dictionary<string, object> extensions_ui = GetOrCreateChildNode(GetOrCreateChildNode(root, EDGE_EXTENSIONS_KEY), EDGE_EXTENSIONS_UI_KEY);

            // Disable zoom
            SaveEdgeSetting(partition, EDGE_PER_HOST_ZOOM_LEVEL_KEY, savedSettings);
            partition.Remove(EDGE_PER_HOST_ZOOM_LEVEL_KEY);
            SaveEdgeSetting(partition, EDGE_DEFAULT_ZOOM_LEVEL_KEY, savedSettings);
            partition.Remove(EDGE_DEFAULT_ZOOM_LEVEL_KEY);

            // Configure Block Cookies -> Allow all cookies by default
            SaveEdgeSetting(profile, EDGE_COOKIE_CONTROL_MODE_KEY, savedSettings);
            profile[EDGE_COOKIE_CONTROL_MODE_KEY] = EDGE_COOKIE_CONTROL_MODE_VALUE;

            // Allow extensions from other stores
            SaveEdgeSetting(extensions_ui, EDGE_THIRD_PARTY_STORES_KEY, savedSettings);
            extensions_ui[EDGE_THIRD_PARTY_STORES_KEY] = EDGE_THIRD_PARTY_STORES_VALUE;

            // Configure download settings -> Ask where to save each file before downloading. Overrides defualt_directory key. 
            Dictionary<string, object> download = GetOrCreateChildNode(root, EDGE_DOWNLOAD_KEY);
            SaveEdgeSetting(download, EDGE_DOWNLOAD_PROMPT_KEY, savedSettings);
            download[EDGE_DOWNLOAD_PROMPT_KEY] = EDGE_DOWNLOAD_PROMPT_VALUE;
            
            // Configure download settings -> Show the downloads popup when a download starts
            Dictionary<string, object> browserSettings = GetOrCreateChildNode(root, EDGE_BROWSER_KEY);
            SaveEdgeSetting(browserSettings, EDGE_DOWNLOAD_SHOW_POPUP_KEY, savedSettings);
            browserSettings[EDGE_DOWNLOAD_SHOW_POPUP_KEY] = EDGE_DOWNLOAD_SHOW_POPUP_VALUE;

            // Don't let Edge open the previous session pages on startup
            SaveEdgeSetting(session, EDGE_RESTORE_ON_STARTUP_KEY, savedSettings);
            session[EDGE_RESTORE_ON_STARTUP_KEY] = EDGE_RESTORE_ON_STARTUP_VALUE;

            // Disable translation prompt
            Dictionary<string, object> translate = GetOrCreateChildNode(root, EDGE_TRANSLATE_KEY);
            SaveEdgeSetting(translate, EDGE_ENABLE_TRANSLATE_KEY, savedSettings);
            translate[EDGE_ENABLE_TRANSLATE_KEY] = EDGE_ENABLE_TRANSLATE_VALUE;

            // Enable JavaScript, cookies and automatic downloads when a dialog confirmation is expected
            Dictionary<string, object> default_content_setting_values = GetOrCreateChildNode(profile, DEFAULT_CONTENT_SETTINGS_KEY);
            SaveEdgeSetting(default_content_setting_values, POPUPS_KEY, savedSettings);
            default_content_setting_values[POPUPS_KEY] = POPUPS_VALUE;
            SaveEdgeSetting(default_content_setting_values, MULTIPLE_AUTOMATIC_DOWNLOADS_KEY, savedSettings);
            default_content_setting_values[MULTIPLE_AUTOMATIC_DOWNLOADS_KEY] = MULTIPLE_AUTOMATIC_DOWNLOADS_VALUE;
            SaveEdgeSetting(default_content_setting_values, AUTOMATIC_DOWNLOADS_KEY, savedSettings);
            default_content_setting_values[AUTOMATIC_DOWNLOADS_KEY] = AUTOMATIC_DOWNLOADS_VALUE;
            SaveEdgeSetting(default_content_setting_values, JAVASCRIPT_KEY, savedSettings);
            default_content_setting_values[JAVASCRIPT_KEY] = JAVASCRIPT_VALUE;
            SaveEdgeSetting(default_content_setting_values, COOKIES_KEY, savedSettings);
            default_content_setting_values[COOKIES_KEY] = COOKIES_VALUE;

            // Disable all web security restrictions (world-wide). To enable restrictions, change this flag to true.
            Dictionary<string, object> webkit = GetOrCreateChildNode(root, WEBKIT_KEY);
            Dictionary<string, object> webprefs = GetOrCreateChildNode(webkit, WEB_PREFERENCES_KEY);
            SaveEdgeSetting(webprefs, WEB_SECURITY_KEY, savedSettings);
            webprefs[WEB_SECURITY_KEY] = WEB_SECURITY_VALUE;

            // Enable to always download pdf files
            Dictionary<string, object> plugins = GetOrCreateChildNode(root, EDGE_PLUGINS_KEY);
            SaveEdgeSetting(plugins, EDGE_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY, savedSettings);
            plugins[EDGE_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY] = EDGE_PDF_DOWNLOAD_INSTEAD_OF_OPEN_VALUE;

            // Write edited settings to Edge preferences file
            try
            {
                // Preferences is written before Local State and before the user settings file. If
                // a later step fails, Preferences already holds the new values and no record of
                // the old ones has been saved.
                File.WriteAllText(preferencesPath, jsonSerializer.Serialize(deserializedObject));
            }
            catch (Exception e)
            {
                error = "Could not write Edge Preferences file: " + e.Message;
                return false;
            }

            // Local State is edited only if it exists, and its absence is not an error.
            string localStateFilePath = EdgeChromiumInstallation.GetLocalStateFilePath();
            string localStateData = string.Empty;
            if (File.Exists(localStateFilePath))
            {
                // Disable background mode
                try
                {
                    localStateData = File.ReadAllText(localStateFilePath);
                    deserializedObject = jsonSerializer.DeserializeObject(localStateData);
                }
                catch (Exception e)
                {
                    error = "Could not read Edge Local state file: " + e.Message;
                    return false;
                }

                root = deserializedObject as Dictionary<string, object>;
                // The whole background_mode node is recorded under the key background_mode as a
                // copy, before enabled is set to false. The copy keeps the old value: for example,
                // true stays true in savedSettings while the live node becomes false.
                Dictionary<string, object> background_mode = GetOrCreateChildNode(root, EDGE_BACKGROUND_MODE_KEY);
                SaveEdgeSetting(root, EDGE_BACKGROUND_MODE_KEY, savedSettings);
                background_mode[EDGE_BACKGROUND_ENABLE_KEY] = EDGE_BACKGROUND_ENABLE_VALUE;

                try
                {
                    File.WriteAllText(localStateFilePath, jsonSerializer.Serialize(deserializedObject));
                }
                catch (Exception e)
                {
                    error = "Could not write Edge Local state file: " + e.Message;
                    return false;
                }
            }

            // Save user settings to file. This will also create file.
            string userSettingsPath = GetBrowsersSettingsJsonFilename("edge_chromium_user_settings.json");
            EdgeChromiumSettings settingsToSave = new EdgeChromiumSettings(savedSettings);
            try
            {
                File.WriteAllText(userSettingsPath, jsonSerializer.Serialize(settingsToSave));
            }
            catch (Exception e)
            {
                error = "Could not save current Edge settings: " + e.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Always ends running msedge processes first and looks up the Preferences path itself. It
        /// returns false with a message at the first failure.
        /// </summary>
        internal static bool UndoBrowserConfiguration(out string error)
        {
            error = string.Empty;
            EndRunningProcesses(EDGE_PROC_NAME);

            // Check if the Edge Preferences file exists
            string preferencesPath = EdgeChromiumInstallation.FindPreferencesPath();
            if (!File.Exists(preferencesPath))
            {
                error = "Could not find Edge Preferences file at " + preferencesPath;
                return false;
            }

            // Parse user settings file
            string userSettingsPath = GetBrowsersSettingsJsonFilename("edge_chromium_user_settings.json");
            object deserializedSettings = null;
            try
            {
                // A missing or unreadable settings record gives an error here, or a null result,
                // and undo stops before touching Preferences.
                deserializedSettings = GetDeserializedJsonObject(userSettingsPath, BrowserType.EdgeChromium);
            }
            catch (Exception e)
            {
                error = "Could not deserialized edge_chromium_user_settings.json: " + e.Message;
                return false;
            }
            if (deserializedSettings == null)
            {
                error = "Could not deserialized edge_chromium_user_settings.json ";
                return false;
            }
            // The recorded values are taken from the node named Edge in the deserialized record,
            // keyed by the same leaf names ConfigureBrowser used.
            Dictionary<string, object> savedSettings = GetOrCreateChildNode(deserializedSettings as Dictionary<string, object>, "Edge");

            // Parse and read edge preferences file
            string data = string.Empty;
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            object deserializedPreferences = null;
            try
            {
                data = File.ReadAllText(preferencesPath);
                deserializedPreferences = jsonSerializer.DeserializeObject(data);
            }
            catch (Exception e)
            {
                error = "Could not read Edge Preferences file: " + e.Message;
                return false;
            }
            if (deserializedPreferences == null)
            {
                error = "Could not deserialize Edge Preferences file at " + preferencesPath;
                return false;
            }

            Dictionary<string, object> root = deserializedPreferences as Dictionary<string, object>;
            Dictionary<string, object> profile = GetOrCreateChildNode(root, EDGE_PROFILE_KEY);
            Dictionary<string, object> partition = GetOrCreateChildNode(root, EDGE_PARTITION_KEY);
            Dictionary<string, object> extensions_ui = GetOrCreateChildNode(GetOrCreateChildNode(root, EDGE_EXTENSIONS_KEY), EDGE_EXTENSIONS_UI_KEY);

            // Restore zoom if it was modified
            SetValueOrRemoveKey(partition, savedSettings, EDGE_DEFAULT_ZOOM_LEVEL_KEY);
            SetValueOrRemoveKey(partition, savedSettings, EDGE_PER_HOST_ZOOM_LEVEL_KEY);
            SetValueOrRemoveKey(profile, savedSettings, EDGE_COOKIE_CONTROL_MODE_KEY);
            SetValueOrRemoveKey(extensions_ui, savedSettings, EDGE_THIRD_PARTY_STORES_KEY);
            Dictionary<string, object> default_content_setting_values = GetOrCreateChildNode(profile, DEFAULT_CONTENT_SETTINGS_KEY);
            SetValueOrRemoveKey(default_content_setting_values, savedSettings, POPUPS_KEY);
            SetValueOrRemoveKey(default_content_setting_values, savedSettings, MULTIPLE_AUTOMATIC_DOWNLOADS_KEY);
            SetValueOrRemoveKey(default_content_setting_values, savedSettings, AUTOMATIC_DOWNLOADS_KEY);
            SetValueOrRemoveKey(default_content_setting_values, savedSettings, JAVASCRIPT_KEY);
            SetValueOrRemoveKey(default_content_setting_values, savedSettings, COOKIES_KEY);
            SetValueOrRemoveKey(GetOrCreateChildNode(root, EDGE_DOWNLOAD_KEY), savedSettings, EDGE_DOWNLOAD_PROMPT_KEY);
            SetValueOrRemoveKey(GetOrCreateChildNode(root, EDGE_BROWSER_KEY), savedSettings, EDGE_DOWNLOAD_SHOW_POPUP_KEY);
            SetValueOrRemoveKey(GetOrCreateChildNode(root, EDGE_TRANSLATE_KEY), savedSettings, EDGE_ENABLE_TRANSLATE_KEY);
            // Because the record keeps leaf names only, each parent path here must match the one
            // ConfigureBrowser wrote to, such as webkit then webprefs for web_security_enabled.
            SetValueOrRemoveKey(GetOrCreateChildNode(GetOrCreateChildNode(root, WEBKIT_KEY), WEB_PREFERENCES_KEY), savedSettings, WEB_SECURITY_KEY);
            SetValueOrRemoveKey(GetOrCreateChildNode(root, EDGE_PLUGINS_KEY), savedSettings, EDGE_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY);
            SetValueOrRemoveKey(GetOrCreateChildNode(root, EDGE_SESSION_KEY), savedSettings, EDGE_RESTORE_ON_STARTUP_KEY);

            // Write edited settings to Edge preferences file
            try
            {
                // Preferences is written before Local State is read, so a Local State failure
                // leaves Preferences already restored.
                File.WriteAllText(preferencesPath, jsonSerializer.Serialize(deserializedPreferences));
            }
            catch (Exception e)
            {
                error = "Could not write Edge Preferences file: " + e.Message;
                return false;
            }

            // Restore background mode if it was modified. Only when the Local State file exists.
            string localStateFilePath = EdgeChromiumInstallation.GetLocalStateFilePath();
            string localStateData = string.Empty;
            if (File.Exists(localStateFilePath))
            {
                try
                {
                    localStateData = File.ReadAllText(localStateFilePath);
                    jsonSerializer = new JavaScriptSerializer();
                    deserializedPreferences = jsonSerializer.DeserializeObject(localStateData);
                }
                catch (Exception e)
                {
                    error = "Could not read Edge Local state file: " + e.Message;
                    return false;
                }
                // The whole background_mode node is replaced by its recorded copy. If none was
                // recorded, for instance because Local State did not exist at configure time, the
                // node is removed.
                SetValueOrRemoveKey(deserializedPreferences as Dictionary<string, object>, savedSettings, EDGE_BACKGROUND_MODE_KEY);
                try
                {
                    File.WriteAllText(localStateFilePath, jsonSerializer.Serialize(deserializedPreferences));
                }
                catch (Exception e)
                {
                    error = "Could not write Edge Local state file: " + e.Message;
                    return false;
                }
            }
            return true;
        }

        // This method adds a hidden key on the Edge's profile, that will make it ignore the About:Restore popup
        // that would block every initial web site navigation.
        internal static void PreventRestorePagesPopup()
        {
            if (AreThereRunningProcessInstances(EDGE_PROC_NAME))
            {
                    return;
            }
            // Check if the Edge Preferences file exists
            string preferencesPath = EdgeChromiumInstallation.FindPreferencesPath();
            if (!File.Exists(preferencesPath))
            {
                    return;
            }
            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
            object deserializedPreferences = null;
            try
            {
                deserializedPreferences = jsonSerializer.DeserializeObject(File.ReadAllText(preferencesPath));
            }
            catch
            {
                return;
            }
            if (deserializedPreferences == null)
            {
                    return;
            }
            Dictionary<string, object> root = deserializedPreferences as Dictionary<string, object>;
            Dictionary<string, object> profile = GetOrCreateChildNode(root, EDGE_PROFILE_KEY);
            // Both values overwrite whatever the profile held, and the whole tree is then written
            // back to the same file.
            profile[EDGE_EXIT_TYPE_KEY] = EDGE_EXIT_TYPE_VALUE;
            profile[EDGE_EXITED_CLEANLY_KEY] = EDGE_EXITED_CLEANLY_VALUE;
            try
            {
                File.WriteAllText(preferencesPath, jsonSerializer.Serialize(deserializedPreferences));
            }
            catch
            {
                return;
            }
        }

        // Restores the saved value for the key, or removes the key when no value was saved.
        private static void SetValueOrRemoveKey(Dictionary<string, object> calibratedSettings, Dictionary<string, object> savedSettings, string key)
        {
            // For example, recorded popups of 2 writes 2 back. If popups was never recorded, the
            // key is removed, and removing an absent key does nothing.
            if (savedSettings.ContainsKey(key))
            {
                calibratedSettings[key] = savedSettings[key];
                return;
            }
            calibratedSettings.Remove(key);
        }

        // This method copies the current value for the key and adds it to the savedSetting dictionary, so that it can be restored after the test execution.
        private static void SaveEdgeSetting(Dictionary<string, object> root, string key, Dictionary<string, object> savedSettings)
        {
            // Only keys present in the node are recorded. A nested object is copied one level
            // deep: its top-level entries are new, but any inner dictionaries are shared. Add
            // throws ArgumentException if the same leaf key is recorded twice.
            if (root.ContainsKey(key))
            {
                savedSettings.Add(key, root[key] is Dictionary<string, object> ? new Dictionary<string, object>(root[key] as Dictionary<string, object>) : root[key]);
            }
        }
    }
}
