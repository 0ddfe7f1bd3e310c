/*
 * Reads and rewrites the JSON Preferences file of a Chrome profile, and the separate Local State
 * file, so that Chrome runs with the settings the test run expects. GetBrowserConfigurationStatus
 * walks the parsed JSON and reports OK only when every expected key holds its expected value.
 * ConfigureBrowser writes those values, passing each key to SaveSetting first and storing the
 * collected settings in chrome_user_settings.json; UndoBrowserConfiguration reads that file back
 * and hands each key to SetValueOrRemoveKey. PreventRestorePagesPopup marks the profile as having
 * exited normally, and ChromeHeadlessActions starts a headless Chrome through the shared Chromium
 * launcher. All JSON work uses JavaScriptSerializer, whose Dictionary<string, object> trees are
 * edited in place and serialized back from the root.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Messaging.Process;
using System;
using System.Collections.Generic;
using System.IO;
using System.Management;
using System.Web.Script.Serialization;
namespace ArtOfTest.WebAii.BrowserSpecialized.Chrome
{
    /// <summary>
    /// Static-only helper on top of BrowserConfiguration. The constants below name JSON keys and
    /// their required values, and the check, configure and undo paths share them so all three agree
    /// on one path per setting.
    /// </summary>
    internal class ChromeConfiguration : BrowserConfiguration
    {
        /// <summary>
        /// Process name passed to EndRunningProcesses before files are edited, and to
        /// AreThereRunningProcessInstances in PreventRestorePagesPopup.
        /// </summary>
        const string CHROME_PROC_NAME = "chrome";

        /// <summary>
        /// Path google.services.username in Preferences. Only its presence is read, to set
        /// IsChromeUserLoggedIn, and it is never written.
        /// </summary>
        const string GOOGLE_KEY = "google";
        const string GOOGLE_SERVICES_KEY = "services";
        const string GOOGLE_SERVICES_USERNAME_KEY = "username";
        /// <summary>
        /// Path webkit.webprefs.web_security_enabled. The check and ConfigureBrowser both use false
        /// as the required value.
        /// </summary>
        const string WEBKIT_KEY = "webkit";
        const string WEB_PREFERENCES_KEY = "webprefs";
        const string WEB_SECURITY_KEY = "web_security_enabled";
        const bool WEB_SECURITY_VALUE = false;

        /// <summary>
        /// exit_type and exited_cleanly live under the profile node. They are written only by
        /// PreventRestorePagesPopup and are never checked or undone.
        /// </summary>
        const string CHROME_EXIT_TYPE_KEY = "exit_type";
        const string CHROME_EXIT_TYPE_VALUE = "Normal";

        const string CHROME_EXITED_CLEANLY_KEY = "exited_cleanly";
        const bool CHROME_EXITED_CLEANLY_VALUE = true;

        const string CHROME_PROFILE_KEY = "profile";

        /// <summary>
        /// Both zoom keys sit under the top-level partition node. The check accepts them when
        /// absent or empty, and ConfigureBrowser removes them outright rather than assigning a
        /// value.
        /// </summary>
        const string CHROME_PARTITION_KEY = "partition";
        const string CHROME_PER_HOST_ZOOM_LEVEL_KEY = "per_host_zoom_levels";
        const string CHROME_DEFAULT_ZOOM_LEVEL_KEY = "default_zoom_level";

        /// <summary>
        /// Lives under profile, not at the top level. Equals against the boxed int 0 means the
        /// stored value must also be an int, so a value deserialized as another type fails the
        /// check.
        /// </summary>
        const string CHROME_COOKIE_CONTROL_MODE_KEY = "cookie_controls_mode";
        const int CHROME_COOKIE_CONTROL_MODE_VALUE = 0;

        const string CHROME_DOWNLOAD_KEY = "download";
        const string CHROME_DOWNLOAD_PROMPT_KEY = "prompt_for_download";
        const bool CHROME_DOWNLOAD_PROMPT_VALUE = true;

        /// <summary>
        /// default_content_setting_values is a child of profile. popups,
        /// multiple-automatic-downloads, javascript and cookies are all looked up inside it.
        /// </summary>
        const string DEFAULT_CONTENT_SETTINGS_KEY = "default_content_setting_values";
        const string POPUPS_KEY = "popups";
        const int POPUPS_VALUE = 1;

        const string MULTIPLE_AUTOMATIC_DOWNLOADS_KEY = "multiple-automatic-downloads";
        const int MULTIPLE_AUTOMATIC_DOWNLOADS_VALUE = 1;

        const string JAVASCRIPT_KEY = "javascript";
        const int JAVASCRIPT_VALUE = 1;

        const string COOKIES_KEY = "cookies";
        const int COOKIES_VALUE = 1;

        /// <summary>
        /// translate.enabled and background_mode.enabled share the key name "enabled" but sit under
        /// different parents. background_mode is read from the Local State file instead of
        /// Preferences.
        /// </summary>
        const string CHROME_TRANSLATE_KEY = "translate";
        const string CHROME_ENABLE_TRANSLATE_KEY = "enabled";
        const bool CHROME_ENABLE_TRANSLATE_VALUE = false;

        const string CHROME_BACKGROUND_MODE_KEY = "background_mode";
        const string CHROME_BACKGROUND_ENABLE_KEY = "enabled";
        const bool CHROME_BACKGROUND_ENABLE_VALUE = false;

        /// <summary>
        /// plugins.always_open_pdf_externally, which must be the boolean true.
        /// </summary>
        const string CHROME_PLUGINS_KEY = "plugins";
        const string CHROME_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY = "always_open_pdf_externally";
        const bool CHROME_PDF_DOWNLOAD_INSTEAD_OF_OPEN_VALUE = true;

        /// <summary>
        /// Static state shared across calls. It is written only by GetBrowserConfigurationStatus,
        /// and only when Preferences parses and has a top-level google node; otherwise it keeps
        /// whatever an earlier call left.
        /// </summary>
        internal static bool IsChromeUserLoggedIn
        {
            get;
            private set;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure returns. NotInstalled comes only from
        /// a missing Chrome executable. NotConfigured comes from a missing or unreadable
        /// Preferences file or from any key off its expected value. OK comes only after every check
        /// passes, including Local State when that file exists.
        /// </summary>
        internal static BrowserConfigurationStatus GetBrowserConfigurationStatus()
        {
            if (!File.Exists(ChromeInstallation.GetExePath()))
                return BrowserConfigurationStatus.NotInstalled;

            string prefpath = ChromeInstallation.FindChromePreferencesPath();
            if (!File.Exists(prefpath))
                return BrowserConfigurationStatus.NotConfigured;

            // One serializer is reused for both Preferences and Local State.
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string contents = "";
            object deserialized = null;
            try
            {
                contents = File.ReadAllText(prefpath);
                deserialized = serializer.DeserializeObject(contents);
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.WriteLine(ex.Message);
                return BrowserConfigurationStatus.NotConfigured;
            }

            // A literal JSON null at the root deserializes to null and counts as not configured.
            if (deserialized == null)
                return BrowserConfigurationStatus.NotConfigured;

            Dictionary<string, object> mainNode = deserialized as Dictionary<string, object>;

            // Check to see if user is logged in Chrome browser
            if(mainNode.ContainsKey(GOOGLE_KEY))
            {
                // Reset to false first, so a profile that was signed in on an earlier call but no
                // longer has services.username now reports false. This runs before the profile
                // checks, so the flag is refreshed even when the method later returns
                // NotConfigured.
                IsChromeUserLoggedIn = false;
                var google = mainNode[GOOGLE_KEY] as Dictionary<string, object>;
                var services = google != null && google.ContainsKey(GOOGLE_SERVICES_KEY)
                    ? google[GOOGLE_SERVICES_KEY] as Dictionary<string, object>
                    : null;

                if (services != null && services.ContainsKey(GOOGLE_SERVICES_USERNAME_KEY))
                {
                    IsChromeUserLoggedIn = true;
                }
            }

            // Checking the profile part of the preferences file
            if (!mainNode.ContainsKey(CHROME_PROFILE_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            // profile, partition and plugins must all exist as top-level keys, even though only
            // some of their children are checked. A Preferences file missing any of them is not
            // configured.
            Dictionary<string, object> profileNode = mainNode[CHROME_PROFILE_KEY] as Dictionary<string, object>;

            if (!mainNode.ContainsKey(CHROME_PARTITION_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            Dictionary<string, object> partitionNode = mainNode[CHROME_PARTITION_KEY] as Dictionary<string, object>;

            if (!mainNode.ContainsKey(CHROME_PLUGINS_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            Dictionary<string, object> pluginsNode = mainNode[CHROME_PLUGINS_KEY] as Dictionary<string, object>;

            // Checking the Zoom level settings
            if (partitionNode.ContainsKey(CHROME_DEFAULT_ZOOM_LEVEL_KEY))
                if ((partitionNode[CHROME_DEFAULT_ZOOM_LEVEL_KEY] as Dictionary<string, object>).Values.Count != 0)
                    return BrowserConfigurationStatus.NotConfigured;

            // Example: per_host_zoom_levels = {} passes. An object with one host entry gives Count
            // 1 and returns NotConfigured. A missing key passes, which is the state
            // ConfigureBrowser leaves by deleting it.
            if (partitionNode.ContainsKey(CHROME_PER_HOST_ZOOM_LEVEL_KEY))
                if ((partitionNode[CHROME_PER_HOST_ZOOM_LEVEL_KEY] as Dictionary<string, object>).Values.Count != 0)
                    return BrowserConfigurationStatus.NotConfigured;

            // Checking to allow cookie 3rd Party while browsing 
            if (!profileNode.ContainsKey(CHROME_COOKIE_CONTROL_MODE_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            // Equals is called on the stored object, so the boxed types must match as well as the
            // values: true stored where 0 is expected fails, and so does 0 parsed as another
            // numeric type.
            if (!profileNode[CHROME_COOKIE_CONTROL_MODE_KEY].Equals(CHROME_COOKIE_CONTROL_MODE_VALUE))
                return BrowserConfigurationStatus.NotConfigured;

            // Checking to allow the browser asking you before downloading a file
            if (!mainNode.ContainsKey(CHROME_DOWNLOAD_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            Dictionary<string, object> downloadNode = mainNode[CHROME_DOWNLOAD_KEY] as Dictionary<string, object>;

            if (!downloadNode.ContainsKey(CHROME_DOWNLOAD_PROMPT_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            // download.prompt_for_download must be the boolean true. A missing download node or
            // key also fails.
            if (!downloadNode[CHROME_DOWNLOAD_PROMPT_KEY].Equals(CHROME_DOWNLOAD_PROMPT_VALUE))
                return BrowserConfigurationStatus.NotConfigured;

            // Checking to not provide translation services
            if (!mainNode.ContainsKey(CHROME_TRANSLATE_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            Dictionary<string, object> translateNode = mainNode[CHROME_TRANSLATE_KEY] as Dictionary<string, object>;

            if (!translateNode.ContainsKey(CHROME_ENABLE_TRANSLATE_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            // translate.enabled must be the boolean false.
            if (!translateNode[CHROME_ENABLE_TRANSLATE_KEY].Equals(CHROME_ENABLE_TRANSLATE_VALUE))
                return BrowserConfigurationStatus.NotConfigured;

            if (!profileNode.ContainsKey(DEFAULT_CONTENT_SETTINGS_KEY))
                return BrowserConfigurationStatus.NotConfigured;
            
            Dictionary<string, object> defaultContentSettingsNode = profileNode[DEFAULT_CONTENT_SETTINGS_KEY] as Dictionary<string, object>;

            // Checking to allow popups
            if (!defaultContentSettingsNode.ContainsKey(POPUPS_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            // popups and multiple-automatic-downloads are mandatory keys, unlike javascript and
            // cookies further down.
            if (!defaultContentSettingsNode[POPUPS_KEY].Equals(POPUPS_VALUE))
                return BrowserConfigurationStatus.NotConfigured;

            // Checking to allow multiple downloads
            if (!defaultContentSettingsNode.ContainsKey(MULTIPLE_AUTOMATIC_DOWNLOADS_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            // After this, javascript and cookies are compared only when present: an absent key
            // passes, and a present one must equal the int 1.
            if (!defaultContentSettingsNode[MULTIPLE_AUTOMATIC_DOWNLOADS_KEY].Equals(MULTIPLE_AUTOMATIC_DOWNLOADS_VALUE))
                return BrowserConfigurationStatus.NotConfigured;

            // Checking to allow javascripts
            if (defaultContentSettingsNode.ContainsKey(JAVASCRIPT_KEY))
                if (!defaultContentSettingsNode[JAVASCRIPT_KEY].Equals(JAVASCRIPT_VALUE))
                    return BrowserConfigurationStatus.NotConfigured;

            // Checking to allow cookies
            if (defaultContentSettingsNode.ContainsKey(COOKIES_KEY))
                if (!defaultContentSettingsNode[COOKIES_KEY].Equals(COOKIES_VALUE))
                    return BrowserConfigurationStatus.NotConfigured;

            // Checking to allow local file vs cross origin javascript execution 
            if (!mainNode.ContainsKey(WEBKIT_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            // Every level of webkit.webprefs.web_security_enabled must exist, and the final value
            // must equal false.
            Dictionary<string, object> webkitNode = mainNode[WEBKIT_KEY] as Dictionary<string, object>;

            if (!webkitNode.ContainsKey(WEB_PREFERENCES_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            Dictionary<string, object> webPrefsNode = webkitNode[WEB_PREFERENCES_KEY] as Dictionary<string, object>;

            if (!webPrefsNode.ContainsKey(WEB_SECURITY_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            if (!webPrefsNode[WEB_SECURITY_KEY].Equals(WEB_SECURITY_VALUE))
                return BrowserConfigurationStatus.NotConfigured;

            // Checking to download instead of opening files in the browser panel
            if (!pluginsNode.ContainsKey(CHROME_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY))
                return BrowserConfigurationStatus.NotConfigured;

            // plugins.always_open_pdf_externally must equal true.
            if (!pluginsNode[CHROME_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY].Equals(CHROME_PDF_DOWNLOAD_INSTEAD_OF_OPEN_VALUE))
                return BrowserConfigurationStatus.NotConfigured;

            // Checking that background mode is disabled in the local state file
            string localStateFilePath = ChromeInstallation.GetChromeLocalStateFilePath();
            // Local State is optional. When the file is absent the background-mode check is
            // skipped and the method can still return OK.
            string localStateContents = string.Empty;

            // Checking only if local state file exists
            if (File.Exists(localStateFilePath))
            {
                try
                {
                    localStateContents = File.ReadAllText(localStateFilePath);
                    // deserialized and mainNode are reused for the Local State tree, since the
                    // Preferences values are no longer needed at this point.
                    deserialized = serializer.DeserializeObject(localStateContents);
                }
                catch (Exception ex)
                {
                    TraceInfo.TestStudio.WriteLine(ex.Message);
                    return BrowserConfigurationStatus.NotConfigured;
                }

                mainNode = deserialized as Dictionary<string, object>;

                if (!mainNode.ContainsKey(CHROME_BACKGROUND_MODE_KEY))
                    return BrowserConfigurationStatus.NotConfigured;

                var backgroundModeNode = mainNode[CHROME_BACKGROUND_MODE_KEY] as Dictionary<string, object>;

                if (!backgroundModeNode.ContainsKey(CHROME_BACKGROUND_ENABLE_KEY))
                    return BrowserConfigurationStatus.NotConfigured;

                // background_mode.enabled in Local State must equal false.
                if (!backgroundModeNode[CHROME_BACKGROUND_ENABLE_KEY].Equals(CHROME_BACKGROUND_ENABLE_VALUE))
                    return BrowserConfigurationStatus.NotConfigured;
            }

            // Reached only after every Preferences check passed and Local State was either absent
            // or had background mode off.
            return BrowserConfigurationStatus.OK;
        }

        /// <summary>
        /// Order: optionally end Chrome, parse Preferences, and for each setting call SaveSetting
        /// before overwriting or removing its key. Then write Preferences, repeat for Local State
        /// if present, and finally serialize the collected settings into chrome_user_settings.json
        /// for UndoBrowserConfiguration. The first failure returns false with a message in error.
        /// Files written before a failure stay written, so a Local State failure leaves Preferences
        /// changed and no settings file written.
        /// </summary>
        internal static bool ConfigureBrowser(string preferencesPath, bool killProcesses, out string error)
        {
            error = string.Empty;
            // This flag alone decides whether running chrome processes are ended first;
            // UndoBrowserConfiguration always ends them.
            if (killProcesses)
                EndRunningProcesses(CHROME_PROC_NAME);

            // Checking if user profile existed
            if (!File.Exists(preferencesPath))
            {
                error = "Could not find Chrome Preferences file at " + preferencesPath;
                return false;
            }

            // Filled by every SaveSetting call below and serialized at the end as ChromeSettings.
            // This is the data UndoBrowserConfiguration later reads back.
            Dictionary<string, object> settings = new Dictionary<string, object>();

            string contents = string.Empty;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            object deserialized = null;
            try
            {
                contents = File.ReadAllText(preferencesPath);
                deserialized = serializer.DeserializeObject(contents);
            }
            catch (Exception ex)
            {
                error = "Could not read Chrome Preferences file: " + ex.Message;
                return false;
            }

            if (deserialized == null)
            {
                error = "Could not deserialize Chrome Preferences file at " + preferencesPath;
                return false;
            }

            // mainNode is the same object as deserialized, so edits made through it are in the
            // tree that is serialized back to the file.
            Dictionary<string, object> mainNode = deserialized as Dictionary<string, object>;

            Dictionary<string, object> profileNode = GetOrCreateChildNode(mainNode, CHROME_PROFILE_KEY);
            Dictionary<string, object> partitionNode = GetOrCreateChildNode(mainNode, CHROME_PARTITION_KEY);

            // Resetting the per host zoom levels
            SaveSetting(partitionNode, CHROME_PER_HOST_ZOOM_LEVEL_KEY, settings);
            // The zoom keys are removed rather than set, which is what satisfies the check's
            // empty-or-absent rule.
            partitionNode.Remove(CHROME_PER_HOST_ZOOM_LEVEL_KEY);

            // Resetting the default zoom level
            SaveSetting(partitionNode, CHROME_DEFAULT_ZOOM_LEVEL_KEY, settings);
            partitionNode.Remove(CHROME_DEFAULT_ZOOM_LEVEL_KEY);

            // To allow cookie3rd party while browsing
            SaveSetting(profileNode, CHROME_COOKIE_CONTROL_MODE_KEY, settings);
            // Each SaveSetting call comes before its assignment, so it sees the node as it stood
            // before this method changed it. Swapping the two lines would hand SaveSetting a node
            // already holding the new value.
            profileNode[CHROME_COOKIE_CONTROL_MODE_KEY] = CHROME_COOKIE_CONTROL_MODE_VALUE;

            // Asking before downloading files
            Dictionary<string, object> downloadNode = GetOrCreateChildNode(mainNode, CHROME_DOWNLOAD_KEY);

            SaveSetting(downloadNode, CHROME_DOWNLOAD_PROMPT_KEY, settings);
            // download.prompt_for_download is set to true, the value the check compares against.
            downloadNode[CHROME_DOWNLOAD_PROMPT_KEY] = CHROME_DOWNLOAD_PROMPT_VALUE;

            // To not translate
            Dictionary<string, object> translateNode = GetOrCreateChildNode(mainNode, CHROME_TRANSLATE_KEY);

            SaveSetting(translateNode, CHROME_ENABLE_TRANSLATE_KEY, settings);
            // translate.enabled is set to false.
            translateNode[CHROME_ENABLE_TRANSLATE_KEY] = CHROME_ENABLE_TRANSLATE_VALUE;

            // Allow default content settings 
           Dictionary<string, object> defaultContentSettings = GetOrCreateChildNode(profileNode, DEFAULT_CONTENT_SETTINGS_KEY);

            // Allowing popups
            SaveSetting(defaultContentSettings, POPUPS_KEY, settings);
            defaultContentSettings[POPUPS_KEY] = POPUPS_VALUE;

            // Allowing Multiple Automatic Downloads
            SaveSetting(defaultContentSettings, MULTIPLE_AUTOMATIC_DOWNLOADS_KEY, settings);
            defaultContentSettings[MULTIPLE_AUTOMATIC_DOWNLOADS_KEY] = MULTIPLE_AUTOMATIC_DOWNLOADS_VALUE;

            // Allowing javascript
            SaveSetting(defaultContentSettings, JAVASCRIPT_KEY, settings);
            // javascript and cookies are always written here, even though the check also accepts
            // them when absent.
            defaultContentSettings[JAVASCRIPT_KEY] = JAVASCRIPT_VALUE;

            // To allow cookies
            SaveSetting(defaultContentSettings, COOKIES_KEY, settings);
            defaultContentSettings[COOKIES_KEY] = COOKIES_VALUE;

            ///////////To allow local file vs cross origin javascript execution 
            Dictionary<string, object> webkitNode = GetOrCreateChildNode(mainNode, WEBKIT_KEY);
            Dictionary<string, object> webPrefsNode = GetOrCreateChildNode(webkitNode, WEB_PREFERENCES_KEY);

            SaveSetting(webPrefsNode, WEB_SECURITY_KEY, settings);
            // web_security_enabled is written as false under webkit.webprefs, which is the path
            // the check walks.
            webPrefsNode[WEB_SECURITY_KEY] = WEB_SECURITY_VALUE;

            Dictionary<string, object> pluginsNode = GetOrCreateChildNode(mainNode, CHROME_PLUGINS_KEY);

            SaveSetting(pluginsNode, CHROME_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY, settings);
            pluginsNode[CHROME_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY] = CHROME_PDF_DOWNLOAD_INSTEAD_OF_OPEN_VALUE;

            try
            {
                // Serializes the whole root, not just the edited nodes, so every unrelated
                // Preferences key is written back as parsed.
                File.WriteAllText(preferencesPath, serializer.Serialize(deserialized));
            }
            catch (Exception ex)
            {
                error = "Could not write Chrome Preferences file: " + ex.Message;
                return false;
            }

            // Configuring user local_state file 
            string localStateFilePath = ChromeInstallation.GetChromeLocalStateFilePath();
            string localStateContents = string.Empty;

            // A missing Local State file is not an error here. Background mode is left alone,
            // matching the check, which skips it in that case.
            if (File.Exists(localStateFilePath))
            {
                try
                {
                    localStateContents = File.ReadAllText(localStateFilePath);
                    deserialized = serializer.DeserializeObject(localStateContents);
                }
                catch (Exception ex)
                {
                    error = "Could not read Chrome Local state file: " + ex.Message;
                    return false;
                }

                mainNode = deserialized as Dictionary<string, object>;
                Dictionary<string, object> backgroundModeNode = GetOrCreateChildNode(mainNode, CHROME_BACKGROUND_MODE_KEY);

                // SaveSetting is given the whole background_mode key on the top-level node rather
                // than the single enabled key. UndoBrowserConfiguration restores that key as a
                // unit.
                SaveSetting(mainNode, CHROME_BACKGROUND_MODE_KEY, settings);
                backgroundModeNode[CHROME_BACKGROUND_ENABLE_KEY] = CHROME_BACKGROUND_ENABLE_VALUE;
                
                try
                {
                    File.WriteAllText(localStateFilePath, serializer.Serialize(deserialized));
                }
                catch (Exception ex)
                {
                    error = "Could not write Chrome Local state file: " + ex.Message;
                    return false;
                }
            }

            // The same file name is passed to GetBrowsersSettingsJsonFilename in
            // UndoBrowserConfiguration, which is how undo finds this file.
            string chromeSettingsFile = GetBrowsersSettingsJsonFilename("chrome_user_settings.json");
            ChromeSettings chromeSettings = new ChromeSettings(settings);

            try
            {
                // Written only after both browser files were written successfully in this call.
                File.WriteAllText(chromeSettingsFile, serializer.Serialize(chromeSettings));
            }
            catch (Exception ex)
            {
                error = "Could not save current Chrome settings: " + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reverses ConfigureBrowser for the same keys. Chrome is always ended first, and the saved
        /// settings are read from chrome_user_settings.json and taken from their Chrome node. Each
        /// key ConfigureBrowser touched is then handed to SetValueOrRemoveKey with that node.
        /// Preferences is read only after the saved settings load, so a failure loading them leaves
        /// the browser files untouched.
        /// </summary>
        internal static bool UndoBrowserConfiguration(out string error)
        {
            error = string.Empty;

            EndRunningProcesses(CHROME_PROC_NAME);

            // Unlike ConfigureBrowser, which is given its Preferences path, this method finds the
            // path itself through ChromeInstallation.
            string PreferencesFile = ChromeInstallation.FindChromePreferencesPath();
            if (!File.Exists(PreferencesFile))
            {
                error = "Could not find Chrome Preferences file at " + PreferencesFile;
                return false;
            }

            string chrome_user_settings_path = GetBrowsersSettingsJsonFilename("chrome_user_settings.json");

            object chrome_user_settings_deserialized = null;

            try
            {
                // Any exception from loading the saved settings ends the undo before the browser
                // files are opened.
                chrome_user_settings_deserialized = GetDeserializedJsonObject(chrome_user_settings_path, BrowserType.Chrome);

            }
            catch (Exception ex)
            {
                error = "Could not deserialized chrome_user_settings.json: " + ex.Message;
                return false;
            }

            if (chrome_user_settings_deserialized == null)
            {
                error = "Could not deserialized chrome_user_settings.json ";
                return false;
            }

            // The saved values are looked up under a node named Chrome in the settings file.
            Dictionary<string, object> chrome_user_settings = GetOrCreateChildNode(chrome_user_settings_deserialized as Dictionary<string, object>, "Chrome");


            string contents = string.Empty;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            object deserialized = null;
            try
            {
                contents = File.ReadAllText(PreferencesFile);
                deserialized = serializer.DeserializeObject(contents);
            }
            catch (Exception ex)
            {
                error = "Could not read Chrome Preferences file: " + ex.Message;
                return false;
            }

            if (deserialized == null)
            {
                error = "Could not deserialize Chrome Preferences file at " + PreferencesFile;
                return false;
            }

            Dictionary<string, object> mainNode = deserialized as Dictionary<string, object>;

            Dictionary<string, object> profileNode = GetOrCreateChildNode(mainNode, CHROME_PROFILE_KEY);
            Dictionary<string, object> partitionNode = GetOrCreateChildNode(mainNode, CHROME_PARTITION_KEY);

            // Keys are restored in the same parent nodes ConfigureBrowser wrote them to. The zoom
            // keys that ConfigureBrowser deleted can come back only through the saved settings.
            SetValueOrRemoveKey(partitionNode, chrome_user_settings, CHROME_DEFAULT_ZOOM_LEVEL_KEY);
            SetValueOrRemoveKey(partitionNode, chrome_user_settings, CHROME_PER_HOST_ZOOM_LEVEL_KEY);
            SetValueOrRemoveKey(profileNode, chrome_user_settings, CHROME_COOKIE_CONTROL_MODE_KEY);

            Dictionary<string, object> defaultContentSettings = GetOrCreateChildNode(profileNode, DEFAULT_CONTENT_SETTINGS_KEY);
            SetValueOrRemoveKey(defaultContentSettings, chrome_user_settings, POPUPS_KEY);
            SetValueOrRemoveKey(defaultContentSettings, chrome_user_settings, MULTIPLE_AUTOMATIC_DOWNLOADS_KEY);
            SetValueOrRemoveKey(defaultContentSettings, chrome_user_settings, JAVASCRIPT_KEY);
            SetValueOrRemoveKey(defaultContentSettings, chrome_user_settings, COOKIES_KEY);

            Dictionary<string, object> downloadNode = GetOrCreateChildNode(mainNode, CHROME_DOWNLOAD_KEY);
            SetValueOrRemoveKey(downloadNode, chrome_user_settings, CHROME_DOWNLOAD_PROMPT_KEY);

            Dictionary<string, object> translateNode = GetOrCreateChildNode(mainNode, CHROME_TRANSLATE_KEY);
            SetValueOrRemoveKey(translateNode, chrome_user_settings, CHROME_ENABLE_TRANSLATE_KEY);

            // webprefs is reached through webkit in one expression, the same two-level path
            // ConfigureBrowser wrote to.
            Dictionary<string, object> webprefsNode = GetOrCreateChildNode(GetOrCreateChildNode(mainNode, WEBKIT_KEY), WEB_PREFERENCES_KEY);
            SetValueOrRemoveKey(webprefsNode, chrome_user_settings, WEB_SECURITY_KEY);

            Dictionary<string, object> pluginsNode = GetOrCreateChildNode(mainNode, CHROME_PLUGINS_KEY);
            SetValueOrRemoveKey(pluginsNode, chrome_user_settings, CHROME_PDF_DOWNLOAD_INSTEAD_OF_OPEN_KEY);

            try
            {
                File.WriteAllText(PreferencesFile, serializer.Serialize(deserialized));
            }
            catch (Exception ex)
            {
                error = "Could not write Chrome Preferences file: " + ex.Message;
                return false;
            }

            // Configuring user local_state file 
            string localStateFilePath = ChromeInstallation.GetChromeLocalStateFilePath();
            string localStateContents = string.Empty;

            if (File.Exists(localStateFilePath))
            {
                try
                {
                    localStateContents = File.ReadAllText(localStateFilePath);
                    // A fresh serializer is made for Local State; the Preferences tree has already
                    // been written by this point.
                    serializer = new JavaScriptSerializer();
                    deserialized = serializer.DeserializeObject(localStateContents);
                }
                catch (Exception ex)
                {
                    error = "Could not read Chrome Local state file: " + ex.Message;
                    return false;
                }

                // background_mode is restored at the top level of Local State as one whole key,
                // the same unit ConfigureBrowser passed to SaveSetting.
                SetValueOrRemoveKey(deserialized as Dictionary<string, object>, chrome_user_settings, CHROME_BACKGROUND_MODE_KEY);

                try
                {
                    File.WriteAllText(localStateFilePath, serializer.Serialize(deserialized));
                }
                catch (Exception ex)
                {
                    error = "Could not write Chrome Local state file: " + ex.Message;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets profile.exit_type to "Normal" and profile.exited_cleanly to true in Preferences. It
        /// does nothing while a chrome process is running. Every failure (missing file, unparsable
        /// JSON, failed write) is swallowed, so callers get no signal of whether the write
        /// happened.
        /// </summary>
        internal static void PreventRestorePagesPopup()
        {
            if (BrowserConfiguration.AreThereRunningProcessInstances(CHROME_PROC_NAME))
            {
                // There is a running instance
                return;
            }

            string PreferencesFile = ChromeInstallation.FindChromePreferencesPath();
            if (!File.Exists(PreferencesFile))
            {
              return;
            }

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            object deserialized;
            try
            {
                // Unlike the other methods, a bare catch returns silently and nothing is traced.
                deserialized = serializer.DeserializeObject(File.ReadAllText(PreferencesFile));
            }
            catch
            {
                return;
            }
            
            if (deserialized == null)
            {
               return;
            }

            Dictionary<string, object> mainNode =  deserialized as Dictionary<string, object>;

            // Only the profile node changes; the rest of the tree is serialized back as parsed.
            Dictionary<string, object> profileNode = GetOrCreateChildNode(mainNode, CHROME_PROFILE_KEY);

            profileNode[CHROME_EXIT_TYPE_KEY] = CHROME_EXIT_TYPE_VALUE;
            profileNode[CHROME_EXITED_CLEANLY_KEY] = CHROME_EXITED_CLEANLY_VALUE;

            try
            {
                File.WriteAllText(PreferencesFile, serializer.Serialize(deserialized));
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Headless specialized actions and methods
    /// </summary>
    internal class ChromeHeadlessActions : BrowserSpecialized.Chromium.HeadlessActions
    {
 
        /// <summary>
        /// Construct
        /// </summary>
        public ChromeHeadlessActions(Browser associatedBrowser): 
            base(associatedBrowser)
        {}

        /// <summary>
        /// Called to launch a new headless Chrome browser instance.
        /// </summary>
        /// <param name="manager">A reference to the WebAii.Manager</param>
        /// <returns>Always null.</returns>
        internal static object LaunchNewBrowserInstance(Manager manager)
        {
            // Registration happens before the executable check, so the manager stays registered
            // with ExecutionMediator even when the FileNotFoundException below is thrown. StartUrl
            // is read only after this registration.
            ExecutionMediator.Instance.RegisterManager(manager, BrowserType.ChromeHeadless);
            string url = ArtOfTest.WebAii.Messaging.Process.ExecutionMediator.Instance.StartUrl;
            string exePath = ChromeInstallation.GetExePath();

            // Only a null or empty path is caught here. A non-empty path is passed on to the
            // launcher as it is.
            if (string.IsNullOrEmpty(exePath))
            {
                throw new FileNotFoundException("Chrome browser is not installed on this machine", exePath);
            }

            // Window mode comes from RegistryConstants.ShouldStartChromeHeadlessInWindowMode.
            // Nothing from the launcher is kept, so the method returns null after it.
            BrowserSpecialized.Chromium.ChromiumActions.LaunchCDPManagedBrowser(url, BrowserType.ChromeHeadless, RegistryConstants.ShouldStartChromeHeadlessInWindowMode(), exePath);
            return null;
        }
    }
}
