/*
 * Checks, applies and reverts the Firefox profile settings a test run relies on, working on the
 * first profile's prefs.js and handlers.json. GetSettingsFilePaths locates both files and is the
 * shared starting point for every other method. GetBrowserConfigurationStatus reads them and
 * reports OK only when a fixed set of preferences is absent, another set holds exact values, and
 * the PDF entry in handlers.json has action 0. ConfigureBrowser closes Firefox and returns early
 * if the status is already OK. Otherwise it blanks every managed preference line through
 * SetupDefaultPrefs, stores the blanked values in firefox_user_settings.json, appends the required
 * lines and rewrites prefs.js, then does the same for handlers.json with firefox_handlers.json.
 * UndoBrowserConfiguration reads those two backup files back, so it depends on ConfigureBrowser
 * having written them.
 */
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Win32.Dialogs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Web.Script.Serialization;
using ArtOfTest.Common.Win32;

namespace ArtOfTest.WebAii.BrowserSpecialized.Firefox
{
    /// <summary>
    /// Declares only constants and static methods, so every call re-reads the profile files from
    /// disk and nothing is carried between calls.
    /// </summary>
    internal class FirefoxConfiguration : BrowserConfiguration
    {
        // Shared
        private const string FIREFOX_PROC_NAME = "firefox";

        // Preferences file settings
        private const string FIREFOX_PROFILES_FORMAT = "{0}\\Mozilla\\Firefox\\profiles.ini";
        /// <summary>
        /// {1} is the Path value read from profiles.ini, joined under the Firefox folder inside the
        /// roaming application data folder.
        /// </summary>
        private const string FIREFOX_PREFS_FILE_FORMAT = "{0}\\Mozilla\\Firefox\\{1}\\prefs.js";
        private const string FIREFOX_HANDLERS_FILE_FORMAT = "{0}\\Mozilla\\Firefox\\{1}\\handlers.json";
        /// <summary>
        /// Only the first profile section of profiles.ini is consulted; other profiles listed there
        /// are never touched.
        /// </summary>
        private const string FIREFOX_PROFILE_SECTION = "Profile0";
        private const string FIREFOX_PROFILE_KEY = "Path";
        /// <summary>
        /// Exact line form written to prefs.js and searched for by MatchPrefCommand; the value is
        /// inserted verbatim, so a string value must already carry its own quotes.
        /// </summary>
        private const string FIREFOX_CMD_FORMAT = "user_pref(\"{0}\", {1});";
        /// <summary>
        /// Ends at the closing quote of the name, so a name never matches a longer name that merely
        /// starts with it.
        /// </summary>
        private const string FIREFOX_CMD_START_FORMAT = "user_pref(\"{0}\"";

        /// <summary>
        /// Each name in this group must be absent from prefs.js for the status to be OK;
        /// ConfigureBrowser deletes their lines and never writes them back.
        /// </summary>
        private const string FIREFOX_FULL_ZOOM_SETTING = "browser.zoom.full";
        private const string FIREFOX_ENABLE_JAVASCRIPT_SETTING = "javascript.enabled";
        private const string FIREFOX_SHOW_DOWNLOAD_WIN_SETTING = "browser.download.manager.showWhenStarting";
        private const string FIREFOX_HISTORY_SETTING = "browser.privatebrowsing.autostart";
        private const string FIREFOX_PROXY_SETTINGS = "network.proxy.type";
        private const string FIREFOX_NEW_WINDOW_TO_TAB_SETTING = "browser.link.open_newwindow";
        private const string FIREFOX_RESIST_FINGERPRINTING_SETTING = "privacy.resistFingerprinting";
        private const string FIREFOX_REDUCE_TIMER_PRECISION_MICROSECONDS_SETTING = "privacy.resistFingerprinting.reduceTimerPrecision.microseconds";


        //Setting values
        private const string FIREFOX_CONTENT_SECURITY_SETTING = "security.csp.enable";
        /// <summary>
        /// Each _VALUE constant is the literal text the check expects after the comma and the text
        /// ConfigureBrowser writes; false here is a bare JavaScript boolean, not a quoted string.
        /// </summary>
        private const string FIREFOX_CONTENT_SECURITY_VALUE = "false";
 
        private const string FIREFOX_ACTIVE_CONTENT_SEECURITY_SETTING = "security.mixed_content.block_active_content";
        private const string FIREFOX_ACTIVE_CONTENT_SEECURITY_VALUE = "false";
        
        /// <summary>
        /// Has no value constant: like the group above it must be absent. The quote-terminated
        /// prefix keeps a warnOnCloseOtherTabs line from counting as this one.
        /// </summary>
        private const string FIREFOX_TABS_CLOSE_WARNING_SETTING = "browser.tabs.warnOnClose";

        private const string FIREFOX_OTHER_TABS_CLOSE_WARNING_SETTING = "browser.tabs.warnOnCloseOtherTabs";
        private const string FIREFOX_OTHER_TABS_CLOSE_WARNING_VALUE = "false";

        private const string FIREFOX_SITE_SPECIFIC_ZOOM_SETTING = "browser.zoom.siteSpecific";
        private const string FIREFOX_SITE_SPECIFIC_ZOOM_VALUE = "false";

        private const string FIREFOX_DISABLE_OPEN_SETTING = "dom.disable_open_during_load";
        private const string FIREFOX_DISABLE_OPEN_VALUE = "false";

        private const string FIREFOX_ASK_FOR_DOWNLOAD_LOCATION_SETTING = "browser.download.useDownloadDir";
        private const string FIREFOX_ASK_FOR_DOWNLOAD_LOCATION_VALUE = "false";

        private const string FIREFOX_SHOW_ALERT_ON_DOWNLOAD_COMPLETE_SETTING = "browser.download.manager.showAlertOnComplete";
        private const string FIREFOX_SHOW_ALERT_ON_DOWNLOAD_COMPLETE_VALUE = "false";

        private const string FIREFOX_RESTORE_FROM_CRASH_SETTING = "browser.sessionstore.resume_from_crash";
        private const string FIREFOX_RESTORE_FROM_CRASH_VALUE = "false";

        private const string FIREFOX_REMEMBER_SIGNON_DATA_SETTING = "signon.rememberSignons";
        private const string FIREFOX_REMEMBER_SIGNON_DATA_VALUE = "false";
        /// <summary>
        /// Also has no value: only its absence is checked, and ConfigureBrowser removes it without
        /// adding a replacement.
        /// </summary>
        private const string FIREFOX_CLOSE_DOWNLOAD_WINDOW_SETTING = "browser.download.manager.closeWhenDone";

        private const string FIREFOX_PDFJS_ENABLEDCACHE_STATE_SETTING = "pdfjs.enabledCache.state";
        private const string FIREFOX_PDFJS_ENABLEDCACHE_STATE_VALUE = "false";

        // Handlers.json file settings and values
        private const string FIREFOX_HANDLERS_MIMETYPES_SETTING = "mimeTypes";
        /// <summary>
        /// Key of the PDF entry inside the mimeTypes object of handlers.json.
        /// </summary>
        private const string FIREFOX_HANDLERS_APPLICATIONPDF_SETTING = "application/pdf";
        private const string FIREFOX_HANDLERS_ACTION_SETTING = "action";
        /// <summary>
        /// The check compares against this with Equals, so the stored action must deserialize as
        /// the int 0; ConfigureBrowser writes this same int.
        /// </summary>
        private const int FIREFOX_HANDLERS_ACTION_VALUE = 0;
        private const string FIREFOX_HANDLERS_HANDLERS_SETTING = "handlers";
        /// <summary>
        /// Removed from the PDF entry by ConfigureBrowser; its old value, like those of action and
        /// handlers, is kept in firefox_handlers.json for undo.
        /// </summary>
        private const string FIREFOX_HANDLERS_ASK_SETTING = "ask";

        /// <summary>
        /// Returns NotInstalled when the executable, profiles.ini, prefs.js or handlers.json cannot
        /// be found, NotConfigured at the first unmet requirement, and OK only when every check
        /// passes. It only reads files and changes nothing.
        /// </summary>
        internal static BrowserConfigurationStatus GetBrowserConfigurationStatus()
        {
            // First make sure the browser is installed and the location of the executable is known.
            FirefoxExecutableData data = FireFoxInstallation.GetExecutableData(false);
            if (data == null)
            {
                return BrowserConfigurationStatus.NotInstalled;
            }

            // Make sure the exe actually exists
            if (File.Exists(data.PathToExe) == false)
            {
                return BrowserConfigurationStatus.NotInstalled;
            }

            // A null result covers a missing profiles.ini, prefs.js or handlers.json, so past this
            // point both paths exist.
            FirefoxSettingsFilePaths paths = GetSettingsFilePaths();
            string preferencesPath = paths?.PreferencesPath;
            if (preferencesPath == null)
            {
                return BrowserConfigurationStatus.NotInstalled;
            }

            // prefs.js is read as plain lines and every test below is a substring search over
            // them, so line order and unrelated contents do not matter.
            string[] allCommand = File.ReadAllLines(preferencesPath);

            // Presence checks: any of these preferences being set at all, whatever its value,
            // means the profile is not configured.
            if (HasPrefCommand(allCommand, FIREFOX_FULL_ZOOM_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (HasPrefCommand(allCommand, FIREFOX_ENABLE_JAVASCRIPT_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (HasPrefCommand(allCommand, FIREFOX_SHOW_DOWNLOAD_WIN_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (HasPrefCommand(allCommand, FIREFOX_HISTORY_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (HasPrefCommand(allCommand, FIREFOX_PROXY_SETTINGS))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (HasPrefCommand(allCommand, FIREFOX_CLOSE_DOWNLOAD_WINDOW_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (HasPrefCommand(allCommand, FIREFOX_NEW_WINDOW_TO_TAB_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (HasPrefCommand(allCommand, FIREFOX_RESIST_FINGERPRINTING_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (HasPrefCommand(allCommand, FIREFOX_REDUCE_TIMER_PRECISION_MICROSECONDS_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (HasPrefCommand(allCommand, FIREFOX_TABS_CLOSE_WARNING_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // Value checks: each preference must appear with exactly the text user_pref("name",
            // false); including the single space, so a differently spaced or valued line fails.
            if (!MatchPrefCommand(allCommand, FIREFOX_SITE_SPECIFIC_ZOOM_SETTING, FIREFOX_SITE_SPECIFIC_ZOOM_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (!MatchPrefCommand(allCommand, FIREFOX_DISABLE_OPEN_SETTING, FIREFOX_DISABLE_OPEN_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (!MatchPrefCommand(allCommand, FIREFOX_ASK_FOR_DOWNLOAD_LOCATION_SETTING, FIREFOX_ASK_FOR_DOWNLOAD_LOCATION_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (!MatchPrefCommand(allCommand, FIREFOX_SHOW_ALERT_ON_DOWNLOAD_COMPLETE_SETTING, FIREFOX_SHOW_ALERT_ON_DOWNLOAD_COMPLETE_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            //settings required after FF-119
            if (!MatchPrefCommand(allCommand, FIREFOX_CONTENT_SECURITY_SETTING, FIREFOX_CONTENT_SECURITY_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (!MatchPrefCommand(allCommand, FIREFOX_ACTIVE_CONTENT_SEECURITY_SETTING, FIREFOX_ACTIVE_CONTENT_SEECURITY_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

             if (!MatchPrefCommand(allCommand, FIREFOX_OTHER_TABS_CLOSE_WARNING_SETTING, FIREFOX_OTHER_TABS_CLOSE_WARNING_VALUE))
             {
                 return BrowserConfigurationStatus.NotConfigured;
             }

            if (!MatchPrefCommand(allCommand, FIREFOX_RESTORE_FROM_CRASH_SETTING, FIREFOX_RESTORE_FROM_CRASH_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (!MatchPrefCommand(allCommand, FIREFOX_REMEMBER_SIGNON_DATA_SETTING, FIREFOX_REMEMBER_SIGNON_DATA_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            //Firefox >=95 setting for avoid pdf opening instead of downloading
            if (!MatchPrefCommand(allCommand, FIREFOX_PDFJS_ENABLEDCACHE_STATE_SETTING, FIREFOX_PDFJS_ENABLEDCACHE_STATE_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            //Firefox handlers.json settings
            string handlersPath = paths.HandlersPath;

            JavaScriptSerializer serializer =
                new JavaScriptSerializer();

            string json = string.Empty;
            object jsonObject = null;
            // A read or parse failure of handlers.json is logged and reported as NotConfigured
            // rather than thrown; ConfigureBrowser then attempts the same read and throws if it
            // fails again.
            try
            {
                json = File.ReadAllText(handlersPath);
                jsonObject = serializer.DeserializeObject(json);

            }
            catch (Exception e)
            {
                TraceInfo.TestStudio.WriteLine(e.Message);
                return BrowserConfigurationStatus.NotConfigured;
            }

            if (jsonObject == null)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            // The root must be a JSON object for the key lookups that follow.
            var root = jsonObject as Dictionary<string, object>;

            //handlers.json should have a child node named mimeTypes
            if (!root.ContainsKey(FIREFOX_HANDLERS_MIMETYPES_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            //validate child node mimeType
            var mimeType = root[FIREFOX_HANDLERS_MIMETYPES_SETTING] as Dictionary<string, object>;

            //handlers.json should have a child node named application/pdf
            if (!mimeType.ContainsKey(FIREFOX_HANDLERS_APPLICATIONPDF_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            //validate application/pdf node
            var virtualPdf = mimeType[FIREFOX_HANDLERS_APPLICATIONPDF_SETTING] as Dictionary<string, object>;

            //handlers.json should have a child node named action
            if (!virtualPdf.ContainsKey(FIREFOX_HANDLERS_ACTION_SETTING))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            //child node action should have value 0
            if (!virtualPdf[FIREFOX_HANDLERS_ACTION_SETTING].Equals(FIREFOX_HANDLERS_ACTION_VALUE))
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            return BrowserConfigurationStatus.OK;
        }
        /// <summary>
        /// Rewrites prefs.js and handlers.json so that GetBrowserConfigurationStatus reports OK,
        /// saving the values it overwrites to two backup files for UndoBrowserConfiguration.
        /// Failures surface as BrowserConfigurationException.
        /// </summary>
        internal static void ConfigureBrowser()
        {
            // First we close any firefox instances found running.
            EndRunningProcesses(FIREFOX_PROC_NAME);

            if (GetBrowserConfigurationStatus() == BrowserConfigurationStatus.OK)
            {
                return;
            }

            FirefoxSettingsFilePaths paths = GetSettingsFilePaths();
            string preferencesPath = paths?.PreferencesPath;
            if (preferencesPath == null)
            {
                throw new BrowserConfigurationException("Could not find Firefox installation.");
            }


            Dictionary<string, object> savedValues = new Dictionary<string, object>();
            // Held in a List so SetupDefaultPrefs can blank entries in place and the required
            // lines can be appended afterwards.
            var allCommand = File.ReadAllLines(preferencesPath).ToList();


            // SetupDefaultPrefs blanks every managed preference line in allCommand and returns the
            // original text of those lines, which becomes the backup.
            var settingsToPersS = SetupDefaultPrefs(allCommand);
            foreach (var prefLine in settingsToPersS)
            {
                // For user_pref("browser.zoom.full", true); the first quote is at index 10 and the
                // first comma at 29. The name is therefore the 19 characters "browser.zoom.full",
                // quotes kept, and the value is the text after the comma with ); and spaces
                // trimmed, giving true. Each line is expected to have a quote before its first
                // comma.
                var settingName = prefLine.Substring(prefLine.IndexOf('"'), prefLine.IndexOf(',') - prefLine.IndexOf('"'));
                settingName = settingName.TrimEnd(',');
                var settingValue = (prefLine.Substring(prefLine.IndexOf(','))).TrimStart(',');
                settingValue = settingValue.TrimEnd(')', ';').Trim();

                // Add throws if prefs.js sets the same preference on two lines, since each blanked
                // line becomes its own entry.
                savedValues.Add(settingName, settingValue);
            }

            // UndoBrowserConfiguration reads this same file name back to restore the original
            // preference values.
            string savedValuesFile = GetBrowsersSettingsJsonFilename("firefox_user_settings.json");
            JavaScriptSerializer serializer =
                new JavaScriptSerializer();


            var mySettings = new FirefoxSettings(savedValues);
            // Written before prefs.js is changed, so the originals are stored even if a later step
            // fails; an already configured browser returns early above, so they are kept.
            File.WriteAllText(savedValuesFile, serializer.Serialize(mySettings));

            // Only the value-checked preferences are appended; the presence-checked ones stay
            // deleted. Because the originals were blanked, each appended name ends up on exactly
            // one line.
            allCommand.Add(string.Format(FIREFOX_CMD_FORMAT, FIREFOX_SITE_SPECIFIC_ZOOM_SETTING, FIREFOX_SITE_SPECIFIC_ZOOM_VALUE));
            allCommand.Add(string.Format(FIREFOX_CMD_FORMAT, FIREFOX_DISABLE_OPEN_SETTING, FIREFOX_DISABLE_OPEN_VALUE));
            allCommand.Add(string.Format(FIREFOX_CMD_FORMAT, FIREFOX_ASK_FOR_DOWNLOAD_LOCATION_SETTING, FIREFOX_ASK_FOR_DOWNLOAD_LOCATION_VALUE));
            allCommand.Add(string.Format(FIREFOX_CMD_FORMAT, FIREFOX_SHOW_ALERT_ON_DOWNLOAD_COMPLETE_SETTING, FIREFOX_SHOW_ALERT_ON_DOWNLOAD_COMPLETE_VALUE));

            //settings required after firefox 119
            allCommand.Add(string.Format(FIREFOX_CMD_FORMAT,FIREFOX_CONTENT_SECURITY_SETTING , FIREFOX_CONTENT_SECURITY_VALUE));
            allCommand.Add(string.Format(FIREFOX_CMD_FORMAT,FIREFOX_ACTIVE_CONTENT_SEECURITY_SETTING , FIREFOX_ACTIVE_CONTENT_SEECURITY_VALUE));
           
            allCommand.Add(string.Format(FIREFOX_CMD_FORMAT,FIREFOX_OTHER_TABS_CLOSE_WARNING_SETTING , FIREFOX_OTHER_TABS_CLOSE_WARNING_VALUE));
            allCommand.Add(string.Format(FIREFOX_CMD_FORMAT,FIREFOX_RESTORE_FROM_CRASH_SETTING , FIREFOX_RESTORE_FROM_CRASH_VALUE));
            
            allCommand.Add(string.Format(FIREFOX_CMD_FORMAT,FIREFOX_REMEMBER_SIGNON_DATA_SETTING , FIREFOX_REMEMBER_SIGNON_DATA_VALUE));
            allCommand.Add(string.Format(FIREFOX_CMD_FORMAT,FIREFOX_PDFJS_ENABLEDCACHE_STATE_SETTING , FIREFOX_PDFJS_ENABLEDCACHE_STATE_VALUE));
            
            // Create the string builder that holds the entire file
            // Go line by line now and make the changes we want.
            // When we're done, write it back to the file.
            StringBuilder sb = new StringBuilder();
            // Blank lines are dropped, whether SetupDefaultPrefs emptied them or they were empty
            // in the file, so the rewrite also compacts prefs.js.
            foreach (string ln in allCommand)
            {
                if (!string.IsNullOrEmpty(ln))
                {
                    sb.Append(ln);
                    sb.Append(Environment.NewLine);
                }
            }

            File.WriteAllText(preferencesPath, sb.ToString());

            //Configure handlers.json (for Round Robin files)
            string handlersPath = paths.HandlersPath;
            // Unlike the status check, a missing handlers.json here throws; by this point prefs.js
            // has already been rewritten.
            if (File.Exists(handlersPath) == false)
            {
                throw new BrowserConfigurationException("Could not find Firefox handlers path at " + handlersPath + ".");
            }

            string originalHandlers = string.Empty;

            JavaScriptSerializer serializer2 =new JavaScriptSerializer();
            
            object jsonObject = null;
            try
            {
                originalHandlers = File.ReadAllText(handlersPath);
                jsonObject = serializer2.DeserializeObject(originalHandlers);

            }
            catch (Exception e)
            {
                // The exception carries the original message; prefs.js and its backup are already
                // written when this is raised.
                throw new BrowserConfigurationException("Could not read Firefox handlers file: " + e.Message + " ");
            }

            if (jsonObject == null)
            {
                throw new BrowserConfigurationException("Could not deserialize Firefox handlers file at " + handlersPath);
            }

            var applicationPdf = jsonObject as Dictionary<string, object>;

            //retrieve/create mimeType node
            Dictionary<string, object> mimeType = GetOrCreateChildNode(applicationPdf, FIREFOX_HANDLERS_MIMETYPES_SETTING);

            //retrieve/create application/pdf node
            Dictionary<string, object> virtualPdf = GetOrCreateChildNode(mimeType, FIREFOX_HANDLERS_APPLICATIONPDF_SETTING);

            //Set and save original settings (intialize node if it doesn't exist)
            var savedValuesHdlr = new Dictionary<string, object>();

            // All three keys are recorded before any change, so the backup holds the original
            // action, ask and handlers values; handlers itself is left as it is.
            SaveSetting(virtualPdf, FIREFOX_HANDLERS_ACTION_SETTING, savedValuesHdlr);
            SaveSetting(virtualPdf, FIREFOX_HANDLERS_ASK_SETTING, savedValuesHdlr);
            SaveSetting(virtualPdf, FIREFOX_HANDLERS_HANDLERS_SETTING, savedValuesHdlr);

            // The int 0 is exactly what the status check compares against; ask is removed, but its
            // old value is in the backup.
            virtualPdf[FIREFOX_HANDLERS_ACTION_SETTING] = FIREFOX_HANDLERS_ACTION_VALUE;
            virtualPdf.Remove(FIREFOX_HANDLERS_ASK_SETTING);


            try
            {
                // The whole parsed document is serialized back, so entries outside the PDF node
                // keep their values.
                File.WriteAllText(handlersPath, serializer2.Serialize(jsonObject));
            }
            catch (Exception e)
            {
                throw new BrowserConfigurationException("Could not write Firefox handlers file: " + e.Message);
            }

            // Backup of the three PDF handler values, read by UndoBrowserConfiguration.
            string savedValuesFile2 = GetBrowsersSettingsJsonFilename("firefox_handlers.json");
            var hdlrSettings = new FirefoxSettings(savedValuesHdlr);
            try
            {
                File.WriteAllText(savedValuesFile2, serializer2.Serialize(hdlrSettings));
            }
            catch (Exception e)
            {
                throw new BrowserConfigurationException("Could not save current Firefox handlers file: " + e.Message);
            }
        }
        /// <summary>
        /// Restores prefs.js and handlers.json from the two backups that ConfigureBrowser wrote.
        /// </summary>
        internal static bool UndoBrowserConfiguration()
        {
            ShutdownProcesses(FIREFOX_PROC_NAME);
            VerifyAllProcessesAreClosed(FIREFOX_PROC_NAME);

            FirefoxSettingsFilePaths paths = GetSettingsFilePaths();
            string preferencesPath = paths?.PreferencesPath;
            if (preferencesPath == null)
            {
                throw new BrowserConfigurationException("Could not find Firefox installation.");
            }

            // Get all our values first
            Dictionary<string, object> savedValues = GetOrCreateChildNode(GetDeserializedJsonObject(GetBrowsersSettingsJsonFilename("firefox_user_settings.json"), BrowserType.FireFox) as Dictionary<string, object>, "Firefox");

            // Go through file and find our values.  If it's not
            // there, we add it.
            var allCommand = File.ReadAllLines(preferencesPath).ToList();

            // Every managed preference line is blanked first. A preference with no saved original
            // therefore ends up absent, and one with a saved value is written exactly once.
            var settingsToPersS = SetupDefaultPrefs(allCommand);

            foreach (KeyValuePair<string, object> pair in savedValues)
            {
                // Keys were stored with their quotes, so they are trimmed before formatting. Key
                // "browser.zoom.full" with value true becomes user_pref("browser.zoom.full",
                // true); and a string value keeps the quotes it was saved with.
                allCommand.Add(string.Format(FIREFOX_CMD_FORMAT, pair.Key.Trim('\"'), pair.Value));
            }

            StringBuilder sb = new StringBuilder();
            // Same rewrite as in ConfigureBrowser: empty lines are dropped and the rest joined
            // with newlines.
            foreach (string ln in allCommand)
            {
                if (!string.IsNullOrEmpty(ln))
                {
                    sb.Append(ln);
                    sb.Append(Environment.NewLine);
                }
            }

            File.WriteAllText(preferencesPath, sb.ToString());


            // Configure handlers.json (for Round Robin files)
            string handlersPath = paths.HandlersPath;
            if (handlersPath == null)
            {
                throw new BrowserConfigurationException("Could not find Firefox handlers.json.");
            }

            // Written by ConfigureBrowser with the original action, ask and handlers values of the
            // PDF entry.
            string handlersSettingsFilename = GetBrowsersSettingsJsonFilename("firefox_handlers.json");

            object savedHandlersValues = null;
            try
            {
                savedHandlersValues = GetDeserializedJsonObject(handlersSettingsFilename, BrowserType.Chrome);

            }
            catch (Exception e)
            {
                // prefs.js has already been restored when this is raised; only handlers.json is
                // left unchanged.
                throw new BrowserConfigurationException("Could not deserialize firefox_handlers.json:  " + e.Message);
            }


            if (savedHandlersValues == null)
            {
                throw new BrowserConfigurationException("Could not deserialize firefox_handlers.json");
            }

            // savedValues now holds the handler backup; the preference values were already written
            // out above.
            savedValues = GetOrCreateChildNode(savedHandlersValues as Dictionary<string, object>, "Firefox");

            string originalHandlers = string.Empty;

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            object jsonObject = null;
            try
            {
                originalHandlers = File.ReadAllText(handlersPath);
                jsonObject = serializer.DeserializeObject(originalHandlers);

            }
            catch (Exception e)
            {
                throw new BrowserConfigurationException("Could not read Firefox handlers file: " + e.Message);
            }

            if (jsonObject == null)
            {
                throw new BrowserConfigurationException("Could not deserialize Firefox handlers file at " + handlersPath);
            }

            var applicationPdf = jsonObject as Dictionary<string, object>;

            //retrieve/create mimeType node
            Dictionary<string, object> mimeType = GetOrCreateChildNode(applicationPdf, FIREFOX_HANDLERS_MIMETYPES_SETTING);

            //retrieve/create application/pdf node
            Dictionary<string, object> virtualPdf = GetOrCreateChildNode(mimeType, FIREFOX_HANDLERS_APPLICATIONPDF_SETTING);

            //Setting with saved values
            SetValueOrRemoveKey(virtualPdf, savedValues, FIREFOX_HANDLERS_ACTION_SETTING);
            SetValueOrRemoveKey(virtualPdf, savedValues, FIREFOX_HANDLERS_ASK_SETTING);
            SetValueOrRemoveKey(virtualPdf, savedValues, FIREFOX_HANDLERS_HANDLERS_SETTING);

            try
            {
                File.WriteAllText(handlersPath, serializer.Serialize(jsonObject));
            }
            catch (Exception e)
            {
                throw new BrowserConfigurationException("Could not write Firefox handlers file: " + e.Message);
            }

            // Reached only after both files are written; every failure above throws instead of
            // returning false.
            return true;
        }

        /// <summary>
        /// Resolves prefs.js and handlers.json of the first profile listed in profiles.ini under
        /// the roaming application data folder. Returns null when profiles.ini or either file is
        /// missing, which callers treat as Firefox not being installed.
        /// </summary>
        internal static FirefoxSettingsFilePaths GetSettingsFilePaths()
        {
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string profilesPath = string.Format(FIREFOX_PROFILES_FORMAT, appData);
            if (File.Exists(profilesPath) == false)
            {
                return null;
            }

            // The Path value is used as a subfolder of the Firefox folder; for example,
            // Path=Profiles/x.default gives ...\Mozilla\Firefox\Profiles/x.default\prefs.js.
            string preferencesSubdir = ArtOfTest.Common.Win32.NativeMethods.PrivateProfile.ReadPrivateProfileString(profilesPath, FIREFOX_PROFILE_SECTION, FIREFOX_PROFILE_KEY);
            string preferencesPath = string.Format(FIREFOX_PREFS_FILE_FORMAT, appData, preferencesSubdir);
            if (File.Exists(preferencesPath) == false)
            {
                return null;
            }

            // Both files are required, so a profile without handlers.json is reported the same way
            // as a missing installation.
            string handlersPath = string.Format(FIREFOX_HANDLERS_FILE_FORMAT, appData, preferencesSubdir);
            if (File.Exists(handlersPath) == false)
            {
                return null;
            }

            return new FirefoxSettingsFilePaths
            {
                PreferencesPath = preferencesPath,
                HandlersPath = handlersPath,
            };
        }

        /// <summary>
        /// Blanks in place every line containing a managed preference name and returns those lines
        /// in file order. Entries are set to empty rather than removed, which keeps indices valid
        /// during the loop; the writers later skip empty lines.
        /// </summary>
        private static List<string> SetupDefaultPrefs(List<string> allCommands)
        {
            var deletedStrings = new List<string>();
            for (int i = 0; i < allCommands.Count; i++)
            {
                // Tests are plain substring checks, so a line for a longer name containing a
                // listed one, such as browser.tabs.warnOnCloseOtherTabs, may be caught by an
                // earlier test. The continue statements ensure each line is recorded at most once.
                if (allCommands[i].Contains(FIREFOX_FULL_ZOOM_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_ENABLE_JAVASCRIPT_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_SHOW_DOWNLOAD_WIN_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_HISTORY_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_PROXY_SETTINGS))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_SITE_SPECIFIC_ZOOM_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_DISABLE_OPEN_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_NEW_WINDOW_TO_TAB_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_ASK_FOR_DOWNLOAD_LOCATION_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_CLOSE_DOWNLOAD_WINDOW_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_CONTENT_SECURITY_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_ACTIVE_CONTENT_SEECURITY_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_TABS_CLOSE_WARNING_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_OTHER_TABS_CLOSE_WARNING_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_RESTORE_FROM_CRASH_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_REMEMBER_SIGNON_DATA_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_SHOW_ALERT_ON_DOWNLOAD_COMPLETE_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_RESIST_FINGERPRINTING_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }
                if (allCommands[i].Contains(FIREFOX_REDUCE_TIMER_PRECISION_MICROSECONDS_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                    continue;
                }

                if (allCommands[i].Contains(FIREFOX_PDFJS_ENABLEDCACHE_STATE_SETTING))
                {
                    deletedStrings.Add(allCommands[i]);
                    allCommands[i] = string.Empty;
                }
            }

            // Empty when prefs.js sets none of the managed preferences, in which case
            // ConfigureBrowser backs up nothing.
            return deletedStrings;
        }

        //FIREFOX_CMD_START_FORMAT = "user_pref(\"{0}\"";
        private static bool HasPrefCommand(string[] allCommand, string setting)
        {
            // For browser.tabs.warnOnClose this builds user_pref("browser.tabs.warnOnClose" which
            // a warnOnCloseOtherTabs line does not contain, because the quote must directly follow
            // the name. An empty file gives false.
            var formattedSetting = string.Format(FIREFOX_CMD_START_FORMAT, setting);
            return allCommand.Any(cmd => cmd.Contains(formattedSetting));
        }

        //FIREFOX_CMD_FORMAT = "user_pref(\"{0}\", {1});";

        private static bool MatchPrefCommand(string[] allCommand, string setting, string value)
        {
            // For browser.zoom.siteSpecific and false this is
            // user_pref("browser.zoom.siteSpecific", false); so the value, the single space and
            // the closing ); must all match.
            var formattedSetting = string.Format(FIREFOX_CMD_FORMAT, setting, value);
            return allCommand.Any(ln => ln.Contains(formattedSetting));
        }
    }
}
