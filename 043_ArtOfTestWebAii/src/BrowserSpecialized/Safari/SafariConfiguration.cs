/*
 * Checks and rewrites Safari's per-user preferences plist so that it suits automation, and can
 * later restore the earlier values. GetBrowserConfigurationStatus reads the plist under the
 * roaming ApplicationData folder and compares eight keys with the wanted values. ConfigureBrowser
 * first records each key's prior value, or the fact that it was absent, and then writes the wanted
 * values. It stores that record as JSON in safari_user_settings.json and saves the plist in binary
 * form. UndoBrowserConfiguration reads the JSON back and replays it, restoring old values and
 * removing keys that had not existed, and both write paths first make sure no Safari process is
 * running.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common;
using System.Collections.Generic;
using CE.iPhone.PList;
using System.IO;
using Microsoft.Win32;
using System.Web.Script.Serialization;

namespace ArtOfTest.WebAii.BrowserSpecialized.Safari
{
    internal class SafariConfiguration : BrowserConfiguration
    {
        /// <summary>
        /// Process name passed to ShutdownProcesses and VerifyAllProcessesAreClosed.
        /// </summary>
        const string SAFARI_PROC_NAME = "Safari";

        /// <summary>
        /// {0} is the roaming ApplicationData folder, e.g. ...\AppData\Roaming\Apple
        /// Computer\Preferences\com.apple.Safari.plist.
        /// </summary>
        const string SAFARI_PREF_FILE_FORMAT = @"{0}\Apple Computer\Preferences\com.apple.Safari.plist";
        
        const string SAFARI_PROMPT_DOWNLOAD_KEY = "AllowDisablePromptForDownloads";
        const bool SAFARI_PROMPT_DOWNLOAD_VALUE = false;

        const string SAFARI_JAVASCRIPT_IDENTIFIER_KEY = "com.apple.Safari.ContentPageGroupIdentifier.WebKit2JavaScriptEnabled";
        const bool SAFARI_JAVASCRIPT_IDENTIFIER_VALUE = true;

        const string SAFARI_JAVASCRIPT_KEY = "WebKitJavaScriptEnabled";
        const bool SAFARI_JAVASCRIPT_VALUE = true;

        const string SAFARI_POPUP_BLOCKER_KEY = "com.apple.Safari.ContentPageGroupIdentifier.WebKit2JavaScriptCanOpenWindowsAutomatically";
        const bool SAFARI_POPUP_BLOCKER_VALUE = true;

        const string SAFARI_SUBMIT_UNSECURE_FORM_KEY = "AskBeforeSubmittingInsecureForms";
        const bool SAFARI_SUBMIT_UNSECURE_FORM_VALUE = false;

        const string SAFARI_ENABLE_EXTENSION_KEY = "ExtensionsEnabled";
        const bool SAFARI_ENABLE_EXTENSION_VALUE = true;

        const string SAFARI_TAB_CREATION_KEY = "TabCreationPolicy";
        const int SAFARI_TAB_CREATION_VALUE = 0;
        
        const string SAFARI_COOKIES_KEY = "HTTPCookieAcceptPolicy";
        const int SAFARI_COOKIES_VALUE = 0;

        internal static BrowserConfigurationStatus GetBrowserConfigurationStatus()
        {
            // A missing Safari executable and a missing preferences file both count as not
            // installed.
            if (!File.Exists(SafariInstallation.GetExecutableData().Path))
            {
                return BrowserConfigurationStatus.NotInstalled;
            }

            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string prefFile = string.Format(SAFARI_PREF_FILE_FORMAT, appData);
            if (!File.Exists(prefFile))
            {
                return BrowserConfigurationStatus.NotInstalled;
            }

            PListDict r = PListRoot.Load(prefFile).Root as PListDict;

            // Most checks fail only when a key is present with the wrong value, so a missing key
            // passes.
            if (r.ContainsKey(SAFARI_PROMPT_DOWNLOAD_KEY) && ((PListBool)r[SAFARI_PROMPT_DOWNLOAD_KEY]).Value)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (r.ContainsKey(SAFARI_JAVASCRIPT_IDENTIFIER_KEY) && !((PListBool)r[SAFARI_JAVASCRIPT_IDENTIFIER_KEY]).Value)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (r.ContainsKey(SAFARI_JAVASCRIPT_KEY) && !((PListBool)r[SAFARI_JAVASCRIPT_KEY]).Value)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (r.ContainsKey(SAFARI_POPUP_BLOCKER_KEY) && !((PListBool)r[SAFARI_POPUP_BLOCKER_KEY]).Value)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // The insecure-form key is an exception to that rule: when it is missing, the status
            // is NotConfigured, so the key has to be written explicitly as false.
            if (!r.ContainsKey(SAFARI_SUBMIT_UNSECURE_FORM_KEY) || ((PListBool)r[SAFARI_SUBMIT_UNSECURE_FORM_KEY]).Value)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (r.ContainsKey(SAFARI_ENABLE_EXTENSION_KEY) && !((PListBool)r[SAFARI_ENABLE_EXTENSION_KEY]).Value)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            if (r.ContainsKey(SAFARI_TAB_CREATION_KEY) && ((PListInteger)r[SAFARI_TAB_CREATION_KEY]).Value != 0)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }
            // HTTPCookieAcceptPolicy must be present and equal to 0. A missing key, or a value
            // such as 1, returns NotConfigured.
            if (!r.ContainsKey(SAFARI_COOKIES_KEY) || ((PListInteger)r[SAFARI_COOKIES_KEY]).Value != 0)
            {
                return BrowserConfigurationStatus.NotConfigured;
            }

            return BrowserConfigurationStatus.OK;
        }

        internal static void ConfigureBrowser(bool forceShutdown)
        {
            if (forceShutdown)
            {
                // With forceShutdown false, running Safari processes are not closed here, and the
                // next call only checks that none are running.
                ShutdownProcesses(SAFARI_PROC_NAME);
            }
            VerifyAllProcessesAreClosed(SAFARI_PROC_NAME);

            // An already configured browser keeps the original values saved by the first run.
            if (GetBrowserConfigurationStatus() == BrowserConfigurationStatus.OK)
            {
                return;
            }
            
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string prefFile = string.Format(SAFARI_PREF_FILE_FORMAT, appData);
            if (!File.Exists(prefFile))
            {
                throw new BrowserConfigurationException("Could not find Safari installation.");
            }

            // One entry is recorded per key, in the order the keys are edited, and
            // UndoBrowserConfiguration replays them in that order.
            List<SafariProperties> savedSettings = new List<SafariProperties>();

            PListRoot pRoot = PListRoot.Load(prefFile);
            PListDict r = pRoot.Root as PListDict;

            // Each key's old value is saved before it is overwritten. Reversing any pair would
            // record the new value, and undo would then restore nothing.
            SaveSafariSetting(r, savedSettings, SAFARI_PROMPT_DOWNLOAD_KEY, true);
            r[SAFARI_PROMPT_DOWNLOAD_KEY] = new PListBool() { Value = false };
            SaveSafariSetting(r, savedSettings, SAFARI_JAVASCRIPT_IDENTIFIER_KEY, true);
            SaveSafariSetting(r, savedSettings, SAFARI_JAVASCRIPT_KEY, true);
            r[SAFARI_JAVASCRIPT_IDENTIFIER_KEY] = new PListBool() { Value = true };
            r[SAFARI_JAVASCRIPT_KEY] = new PListBool() { Value = true };
            SaveSafariSetting(r, savedSettings, SAFARI_POPUP_BLOCKER_KEY, true);
            r[SAFARI_POPUP_BLOCKER_KEY] = new PListBool() { Value = true };
            SaveSafariSetting(r, savedSettings, SAFARI_SUBMIT_UNSECURE_FORM_KEY, true);
            r[SAFARI_SUBMIT_UNSECURE_FORM_KEY] = new PListBool() { Value = false };
            SaveSafariSetting(r, savedSettings, SAFARI_ENABLE_EXTENSION_KEY, true);
            r[SAFARI_ENABLE_EXTENSION_KEY] = new PListBool() { Value = true };
            // Passing isBool as false reads the old value as a PListInteger, which matches the two
            // integer-valued keys.
            SaveSafariSetting(r, savedSettings, SAFARI_TAB_CREATION_KEY, false);
            r[SAFARI_TAB_CREATION_KEY] = new PListInteger() { Value = SAFARI_TAB_CREATION_VALUE };
            SaveSafariSetting(r, savedSettings, SAFARI_COOKIES_KEY, false);
            r[SAFARI_COOKIES_KEY] = new PListInteger() { Value = SAFARI_COOKIES_VALUE };
            
            // The restore record is written to disk before the modified plist is saved.
            string tempFile = BrowserConfiguration.GetBrowsersSettingsJsonFilename("safari_user_settings.json");
            SafariSettings ss = new SafariSettings(savedSettings);
            JavaScriptSerializer ser = new JavaScriptSerializer();
            File.WriteAllText(tempFile, ser.Serialize(ss.Safari));
            
            // The plist is written back in binary plist format.
            pRoot.Save(prefFile, PListFormat.Binary);
        }

        internal static void UndoBrowserConfiguration()
        {
            ShutdownProcesses(SAFARI_PROC_NAME);
            VerifyAllProcessesAreClosed(SAFARI_PROC_NAME);
                        
            string appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string prefFile = string.Format(SAFARI_PREF_FILE_FORMAT, appData);
            if (!File.Exists(prefFile))
            {
                throw new BrowserConfigurationException("Could not find Safari installation.");
            }

            // Loads the list of saved entries that ConfigureBrowser wrote.
            List<SafariProperties> safariSet = GetDeserializedJsonObject(GetBrowsersSettingsJsonFilename("safari_user_settings.json"), BrowserType.Safari)
                as List<SafariProperties>;

            PListRoot pRoot = PListRoot.Load(prefFile);
            PListDict r = pRoot.Root as PListDict;               

            // Entries of type DeleteSetting remove keys that were absent before configuration.
            // Entries with any other unrecognised type are skipped.
            foreach (SafariProperties s in safariSet)
            {
                if (s.Type == "PListBool")
                {
                    r[s.Key] = new PListBool() { Value = (bool)s.Value };
                }
                else if (s.Type == "PListInteger")
                {
                    r[s.Key] = new PListInteger() { Value = (int)s.Value };
                }
                else if (s.Type == "DeleteSetting")
                {
                    r.Remove(s.Key);
                }
            }

            pRoot.Save(prefFile, PListFormat.Binary);
        }

        /// <summary>
        /// Appends the key's current value tagged with its plist type. An absent key gets a
        /// DeleteSetting entry with an empty value, e.g. a missing TabCreationPolicy is recorded as
        /// Key=TabCreationPolicy, Type=DeleteSetting.
        /// </summary>
        static void SaveSafariSetting(PListDict node, List<SafariProperties> savedSettings, string key, bool isBool)
        {
            if (node.ContainsKey(key))
            {
                if (isBool)
                {
                    savedSettings.Add(new SafariProperties() { Key = key, Value = ((PListBool)node[key]).Value, Type = "PListBool" });
                }
                else
                {
                    savedSettings.Add(new SafariProperties() { Key = key, Value = ((PListInteger)node[key]).Value, Type = "PListInteger" });
                }
            }
            else
            {
                savedSettings.Add(new SafariProperties() { Key = key, Value = string.Empty, Type = "DeleteSetting" });
            }
        }
    }
}
