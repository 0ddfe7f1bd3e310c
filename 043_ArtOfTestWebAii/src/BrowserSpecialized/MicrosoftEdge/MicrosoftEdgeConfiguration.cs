using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;

using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.BrowserSpecialized.MicrosoftEdge
{
    /// <summary>
    /// Configures Microsoft Edge (the legacy, non-Chromium one) for automated tests through its
    /// per-user registry settings, the same way InternetExplorerConfiguration does for IE: each
    /// value is saved to edge_user_settings.json before it is overwritten, so undo can put it back.
    /// </summary>
    internal class MicrosoftEdgeConfiguration : BrowserConfiguration
    {
        #region Fields

        private const string EDGE_PROC_NAME = "MicrosoftEdge";
        private const string EDGE_SETTINGS_FILE = "edge_user_settings.json";

        private const string EDGE_ROOT_KEY = @"Software\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\AppContainer\Storage\microsoft.microsoftedge_8wekyb3d8bbwe\MicrosoftEdge";
        private const string EDGE_MAIN_KEY = EDGE_ROOT_KEY + @"\Main";
        private const string EDGE_NEW_WINDOW_KEY = EDGE_ROOT_KEY + @"\New Windows";
        private const string EDGE_DOWNLOAD_KEY = EDGE_ROOT_KEY + @"\Download";

        private const string EDGE_POPUP_BLOCKER_NAME = "PopupMgr";
        private const int EDGE_POPUP_BLOCKER_VALUE = 0; //No window blocking

        private const string EDGE_SAVE_PROMPT_NAME = "EnableSavePrompt";
        private const int EDGE_SAVE_PROMPT_VALUE = 0;

        private const string EDGE_FORM_SUGGEST_NAME = "Use FormSuggest";
        private const string EDGE_FORM_SUGGEST_VALUE = "no";

        private const string EDGE_FORM_PASS_NAME = "FormSuggest Passwords";
        private const string EDGE_FORM_PASS_VALUE = "no";

        /// <summary>
        /// The key, value name and wanted value of every setting, in the order they are checked,
        /// saved and written.
        /// </summary>
        private static readonly MicrosoftBrowsersProperties[] EdgeSettings =
        {
            new MicrosoftBrowsersProperties { RegKey = EDGE_NEW_WINDOW_KEY, RegName = EDGE_POPUP_BLOCKER_NAME, Value = EDGE_POPUP_BLOCKER_VALUE },
            new MicrosoftBrowsersProperties { RegKey = EDGE_DOWNLOAD_KEY, RegName = EDGE_SAVE_PROMPT_NAME, Value = EDGE_SAVE_PROMPT_VALUE },
            new MicrosoftBrowsersProperties { RegKey = EDGE_MAIN_KEY, RegName = EDGE_FORM_SUGGEST_NAME, Value = EDGE_FORM_SUGGEST_VALUE },
            new MicrosoftBrowsersProperties { RegKey = EDGE_MAIN_KEY, RegName = EDGE_FORM_PASS_NAME, Value = EDGE_FORM_PASS_VALUE },
        };

        #endregion Fields

        #region Methods

        /// <summary>
        /// NotInstalled when the Edge package is not registered for this user; NotConfigured when
        /// any value is missing or differs from the wanted one.
        /// </summary>
        internal static BrowserConfigurationStatus GetBrowserConfigurationStatus()
        {
            if (string.IsNullOrEmpty(RegistryConstants.GetEdgeVersion()))
            {
                return BrowserConfigurationStatus.NotInstalled;
            }

            foreach (var setting in EdgeSettings)
            {
                object value = RegistryHelper.GetKeyObjectValue("HKCU", setting.RegKey, setting.RegName);
                if (value == null || value.Equals(setting.Value) == false)
                {
                    return BrowserConfigurationStatus.NotConfigured;
                }
            }

            return BrowserConfigurationStatus.OK;
        }

        /// <summary>
        /// When silent, running Edge processes are shut down without asking; otherwise they must
        /// already be closed.
        /// </summary>
        internal static void ConfigureBrowser(bool silent)
        {
            if (silent)
            {
                ShutdownProcesses(EDGE_PROC_NAME);
            }
            VerifyAllProcessesAreClosed(EDGE_PROC_NAME);

            // An already configured browser keeps the original values saved by the first run.
            if (GetBrowserConfigurationStatus() == BrowserConfigurationStatus.OK)
            {
                return;
            }

            if (string.IsNullOrEmpty(RegistryConstants.GetEdgeVersion()))
            {
                throw new BrowserConfigurationException("Could not find Microsoft Edge installation.");
            }

            // Each value is read and recorded before it is overwritten; a missing value is
            // recorded as null, so undo deletes it again.
            var savedSettings = new List<MicrosoftBrowsersProperties>();
            foreach (var setting in EdgeSettings)
            {
                object previousValue = RegistryHelper.GetKeyObjectValue("HKCU", setting.RegKey, setting.RegName);
                savedSettings.Add(new MicrosoftBrowsersProperties { RegKey = setting.RegKey, RegName = setting.RegName, Value = previousValue });

                string error;
                if (!RegistryHelper.TrySetObjectValue(setting.Value, out error, "HKCU", setting.RegKey, setting.RegName))
                {
                    throw new BrowserConfigurationException("Could not configure Microsoft Edge: " + error);
                }
            }

            var jsonSerializer = new JavaScriptSerializer();
            File.WriteAllText(GetBrowsersSettingsJsonFilename(EDGE_SETTINGS_FILE), jsonSerializer.Serialize(new MicrosoftBrowsersSettings(savedSettings).MicrosoftBrowser));
        }

        /// <summary>
        /// Shuts Edge down and writes back the values that ConfigureBrowser saved.
        /// </summary>
        internal static void UndoBrowserConfiguration()
        {
            ShutdownProcesses(EDGE_PROC_NAME);
            VerifyAllProcessesAreClosed(EDGE_PROC_NAME);

            // The file that ConfigureBrowser wrote; without it there is nothing to restore.
            string settingsFile = GetBrowsersSettingsJsonFilename(EDGE_SETTINGS_FILE);
            var savedSettings = new JavaScriptSerializer().Deserialize<List<MicrosoftBrowsersProperties>>(File.ReadAllText(settingsFile));
            foreach (var setting in savedSettings)
            {
                if (setting.Value == null)
                {
                    RegistryHelper.DeleteValue("HKCU", setting.RegKey, setting.RegName);
                }
                else
                {
                    RegistryHelper.TrySetObjectValue(setting.Value, "HKCU", setting.RegKey, setting.RegName);
                }
            }
        }

        #endregion Methods
    }
}
