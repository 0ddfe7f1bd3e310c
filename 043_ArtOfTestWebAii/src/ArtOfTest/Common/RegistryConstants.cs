using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using System.IO;
using Telerik.TestingFramework.Extensions;
using Telerik.TestingFramework;
using ArtOfTest.Common.Design;

namespace ArtOfTest.Common
{
    /// <summary>
    /// All paths are given as "HKLM\..." or "HKCU\..." strings. RegistryHelper splits them on
    /// backslashes, so a single argument may hold a whole nested path.
    /// </summary>
    internal static class RegistryConstants
    {
        private static readonly RegistryHelper _registryHelper = new RegistryHelper();

        private const string TEST_STUDIO_HIVE = @"HKLM\SOFTWARE\Telerik\TestStudio";
        private const string MICROSOFT_HIVE = @"HKLM\SOFTWARE\Microsoft";
        private const string VS_SETUP_HIVE = @"HKLM\SOFTWARE\Microsoft\DevDiv\vs\Servicing";
        private const string FIREFOX_HIVE = @"HKLM\SOFTWARE\Mozilla\Mozilla Firefox";
        private const string SAFARI_HIVE = @"HKLM\SOFTWARE\Apple Computer, Inc.\Safari";
        private const string ENVIRONMENT_HIVE = @"HKCU\Environment";
        private const string ASSEMBLIES_HIVE = @"HKLM\SOFTWARE\Classes\Installer\Assemblies";

        private const string DEFAULT_BROWSER_XP = @"HTTP\shell\open\command";
        private const string DEFAULT_BROWSER = @"HKCU\Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice";
        /// <summary>
        /// ToString(2) keeps only the major and minor parts, so a DesignerVersion of "2014.1.410.0"
        /// gives "WebAii 2014.1".
        /// </summary>
        private static readonly string WEB_AII_VERSION_STRING = "WebAii " + new Version(VersionConstants.DesignerVersion).ToString(2);

        /// <summary>
        /// Get the path to the Bin folder where all the dlls are.
        /// </summary>
        public static string BinPath
        {
            get { return _registryHelper.GetKeyValue(TEST_STUDIO_HIVE, "BinPath"); }
        }

        /// <summary>
        /// Gets an string flag for analytics being enabled or not.
        /// </summary>
        public static string AnalyticsEnabledFlag
        {
            get { return _registryHelper.GetKeyValue(TEST_STUDIO_HIVE, @"InstallerProperties\ByPassDomain"); }
        }

        /// <summary>
        /// Gets the log file for analytics.
        /// </summary>
        public static string AnalyticsTestLogFile
        {
            get { return _registryHelper.GetKeyValue(TEST_STUDIO_HIVE, @"InstallerProperties\LogFilePath"); }
        }

        /// <summary>
        /// Get the path to the Log folder.
        /// </summary>
        public static string LogFolderPath
        {
            get { return _registryHelper.GetKeyValue(TEST_STUDIO_HIVE, "LogFolder"); }
        }

        /// <summary>
        /// Get the version of the Designer we are running.
        /// </summary>
        public static string DesignVersion
        {
            get { return _registryHelper.GetKeyValue(TEST_STUDIO_HIVE, "DesignVersion"); }
        }

        /// <summary>
        /// Get the path to the Translators folder.
        /// </summary>
        public static string TranslatorsPath
        {
            get { return _registryHelper.GetKeyValue(TEST_STUDIO_HIVE, @"Translators\PhysicalLocation"); }
        }

        /// <summary>
        /// Get the path where this framework is installed.
        /// </summary>
        public static string FrameworkInstallPath
        {
            // The separate arguments are joined with backslashes. The last one, "InstallPath", is
            // the value name read under Frameworks\<version string>.
            get { return _registryHelper.GetKeyValue(TEST_STUDIO_HIVE, "Frameworks", WEB_AII_VERSION_STRING, "InstallPath"); }
        }

        /// <summary>
        /// Get installed Safari version.
        /// </summary>
        public static string SafariVersion
        {
            get { return _registryHelper.GetKeyValue(SAFARI_HIVE, "Version"); }
        }

        /// <summary>
        /// Get install Safari browser executable location and name.
        /// </summary>
        public static string SafariBrowserExe
        {
            get { return _registryHelper.GetKeyValue(SAFARI_HIVE, "BrowserExe"); }
        }

        /// <summary>
        /// Get the installed Silverlight version.
        /// </summary>
        public static string SilverlightVersion
        {
            get { return _registryHelper.GetKeyValue(MICROSOFT_HIVE, @"Silverlight\Version"); }
        }

        /// <summary>
        /// Get all GAC assemblies. 
        /// </summary>
        public static string[] Assemblies
        {
            // Returns null, not an empty array, when the key cannot be opened.
            get { return _registryHelper.GetSubKeyNames(ASSEMBLIES_HIVE); }
        }

        /// <summary>
        /// Get the elements tracker file path.
        /// </summary>
        public static string ElementsTrackerFilePath
        {
            get { return _registryHelper.GetKeyValue(TEST_STUDIO_HIVE, "InstallerProperties", "ElementsTrackerFilePath"); }
        }

        /// <summary>
        /// Gets the default system browser as set on the environment.
        /// </summary>
        public static string DefaultBrowser
        {
            get { return GetDefaultBrowser(); }
        }

        /// <summary>
        /// Returns the GUID of the server
        /// </summary>
        /// <param name="clientGuid"></param>
        /// <returns>Test Studio client provider client GUID_tcp://host:port/Provider.rem</returns>
        public static string GetProfilerServerGuid(Guid clientGuid)
        {
                // Returns null when no server GUID has been stored yet for this client GUID.
                return _registryHelper.GetKeyValue(TEST_STUDIO_HIVE, "Misc", clientGuid.ToString());
        }

        /// <summary>
        /// Generates a new GUID for the client, sets a registry key with the value of <paramref name="clientGuid"/>_(Server GUID) and just returns back the server GUID
        /// allowing us to not worry about non existing registry keys and not generating a new GUID each time.
        /// </summary>
        /// <param name="clientGuid">Test Studio tcp client provider client GUID</param>
        /// <returns>Test Studio tcp client provider client GUID_tcp://host:port/Provider.rem</returns>
        public static Guid GenerateProfilerServerGuid(Guid clientGuid)
        {
            Guid serverGuid = Guid.NewGuid();
            // Writes under HKLM, which usually needs elevated rights. A failed write returns
            // Guid.Empty, and callers must check for that value.
            if (_registryHelper.TrySetValue(serverGuid.ToString(), "HKLM", "SOFTWARE", "Telerik", "TestStudio", "Misc", clientGuid.ToString()))
            {
                return serverGuid;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Checks if a certain version of Visual Studio is installed.
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static bool IsVisualStudioInstalled(VisualStudioInfo.Version version)
        {
            // An unsupported version gives a message string rather than a version number. That
            // string never matches a registry key, so the method returns false.
            var versionNumber = GetVisualStudioVersionNumber(version);
            var keyToCheck = "Install";

            switch (version)
            {
                // Visual Studio 2010 SP1 and earlier don't have the same vs/Servicing keys as later versions so checking for install differs.
                // See: VS Section in http://msdn.microsoft.com/en-us/library/ee251729.aspx
                case VisualStudioInfo.Version.V2010:
                    // 2010 stores its install flag one level deeper, under an unnamed sub key of
                    // each edition, so CheckVS2010 looks through every sub key of the edition.
                    if (CheckVS2010("VSTSCore", versionNumber, keyToCheck) || CheckVS2010("VSTDCore", versionNumber, keyToCheck) || CheckVS2010("PROCore", versionNumber, keyToCheck)) return true;
                    break;
                case VisualStudioInfo.Version.V2012:
                    // The flag is read as a string, so only the exact value "1" counts as
                    // installed.
                    if ("1" == _registryHelper.GetKeyValue(VS_SETUP_HIVE, versionNumber, "ultimate", keyToCheck) || 
                        "1" == _registryHelper.GetKeyValue(VS_SETUP_HIVE, versionNumber, "premium", keyToCheck) || 
                        "1" == _registryHelper.GetKeyValue(VS_SETUP_HIVE, versionNumber, "professional", keyToCheck)) return true;
                    break;
                case VisualStudioInfo.Version.V2013:
                    if ("1" == _registryHelper.GetKeyValue(VS_SETUP_HIVE, versionNumber, "ultimate", keyToCheck) ||
                        "1" == _registryHelper.GetKeyValue(VS_SETUP_HIVE, versionNumber, "premium", keyToCheck) ||
                        "1" == _registryHelper.GetKeyValue(VS_SETUP_HIVE, versionNumber, "professional", keyToCheck)) return true;
                    break;
            }

            return false;
        }
        
        /// <summary>
        /// GetSubKeyNames returns null when the edition key is missing, so that case is checked
        /// before the loop.
        /// </summary>
        private static bool CheckVS2010(string edition, string versionNumber, string installKey)
        {
            var subkeys = _registryHelper.GetSubKeyNames(VS_SETUP_HIVE, versionNumber, edition);
            if (subkeys != null)
                foreach (var subkey in subkeys)
                    if ("1" == _registryHelper.GetKeyValue(VS_SETUP_HIVE, versionNumber, edition, subkey, installKey)) return true;
            return false;
        }

        /// <summary>
        /// Checks the install path for a VS version
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string GetVisualStudioInstallPath(VisualStudioInfo.Version version)
        {
            return _registryHelper.GetKeyValue(MICROSOFT_HIVE, "VisualStudio", GetVisualStudioVersionNumber(version), "InstallDir");
        }

        /// <summary>
        /// Get the 'VS\Setup' lists all the 'installed' 'VS' based on the 'edition'. It is important to 
        /// note that the listing produced is not necessarily VS; instead, it is the 'Edition' (eg. ultimate).
        /// This is because there are some editions which are not in the list (like TFS, for one). 
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string[] GetVisualStudioSetupVS(VisualStudioInfo.Version version)
        {
            return _registryHelper.GetSubKeyNames(MICROSOFT_HIVE, "VisualStudio", GetVisualStudioVersionNumber(version), "Setup\\VS");
        }

        /// <summary>
        /// Converts VS version to a string
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        private static string GetVisualStudioVersionNumber(VisualStudioInfo.Version version)
        {
            switch (version)
            {
                case VisualStudioInfo.Version.V2010:
                    return "10.0";
                case VisualStudioInfo.Version.V2012:
                    return "11.0";
                case VisualStudioInfo.Version.V2013:
                    return "12.0";
                default:
                    // Callers pass this result into registry paths, where it simply fails to
                    // match.
                    return "Unsupported Visual Studio version.";
            }
        }

        /// <summary>
        /// Checks if the HTML Recorder BHO is installed.
        /// </summary>
        /// <returns>If BHO is installed</returns>
        public static bool IsBrowserHelperObjectInstalled()
        {
            return _registryHelper.CheckKey(MICROSOFT_HIVE, "Windows\\CurrentVersion\\Explorer\\Browser Helper Objects\\{CC7E636D-39AA-49b6-B511-65413DA137A1}");
        }

        /// <summary>
        /// Checks if the HTML Recorder BHO is enabled.
        /// </summary>
        /// <returns>If BHO is enabled</returns>
        public static bool IsBrowserHelperObjectEnabled()
        {
            //No need to check for Windows Vista or newer, because the BHO is not supported on these OS versions.
            string keyPath = "Windows\\CurrentVersion\\Ext\\Settings\\{CC7E636D-39AA-49b6-B511-65413DA137A1}";
            
            // A missing settings key or Flags value, or any Flags value other than the number 1,
            // counts as enabled. Only Flags == 1 counts as disabled.
            if (!_registryHelper.CheckKey(MICROSOFT_HIVE, keyPath))
            {
                return true;
            }

            string flagBHO = _registryHelper.GetKeyValue(MICROSOFT_HIVE, keyPath, "Flags");
            if (string.IsNullOrWhiteSpace(flagBHO))
            {
                return true;
            }

            int bhoFlags;
            if (!(int.TryParse(flagBHO, out bhoFlags) && bhoFlags == 1))
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Removes all the entries from the Internet Explorer history list.
        /// </summary>
        public static void DeleteInternethistory()
        {
            string path = @"HKCU\Software\Microsoft\Internet Explorer\TypedURLs";

            // The TypedURLs entries are values, not sub keys. The value names are read here, and
            // each one is then removed by DeleteValue under that same name.
            string[] subkeysName = null;
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32))
            using (RegistryKey typedUrls = baseKey.OpenSubKey(@"Software\Microsoft\Internet Explorer\TypedURLs"))
            {
                if (typedUrls != null)
                {
                    subkeysName = typedUrls.GetValueNames();
                }
            }
            if (subkeysName != null)
            {
                for (int i = 0; i < subkeysName.Length; i++)
                {
                    _registryHelper.DeleteValue(path, subkeysName[i].ToString());
                }
            }
        }
        
        /// <summary>
        /// Sets the Recorder to use a given until a tool is restarted. If a tool is 
        /// started with 'true' then Recorder init starts fro Registry.
        /// </summary>
        /// <param name="name">Name of the browser provisioner to set.</param>
        public static void SetBrowserProvisionerUrl(string name)
        {
            // Stored under HKCU\Environment, so the value is per user and does not need elevated
            // rights.
            _registryHelper.TrySetValue(name, ENVIRONMENT_HIVE, "BrowserProvisionerUrl");
        }

        /// <summary>
        /// Deletes the Recorder provisioner or in other words sets the Recorder to use
        /// whatever is set in the registry.
        /// </summary>
        public static void DeleteBrowserProvisionerUrl()
        {
            _registryHelper.DeleteValue(ENVIRONMENT_HIVE, "BrowserProvisionerUrl");
        }

        /// <summary>
        /// Checks if mozilla firefox is installed by checking if the firefox key exists.
        /// </summary>
        /// <returns>If mozilla firefox browser is installed</returns>
        public static bool CheckFirefox()
        {
            return _registryHelper.CheckKey(FIREFOX_HIVE);
        }

        /// <summary>
        /// Gets the firefox versions key from registry.
        /// </summary>
        /// <returns>The versions of firefox installed</returns>
        public static string[] GetFirefoxVersions()
        {
            return _registryHelper.GetSubKeyNames(FIREFOX_HIVE);
        }

        /// <summary>
        /// Gets the firefox path to executable.
        /// </summary>
        /// <param name="version">Version of browser.</param>
        /// <returns>The path to firefox executable</returns>
        public static string GetFirefoxPathToExe(string version)
        {
            return _registryHelper.GetKeyValue(FIREFOX_HIVE, version, "Main\\PathToExe");
        }

        /// <summary>
        /// Gets the firefox install directory.
        /// </summary>
        /// <param name="version">Version of browser.</param>
        /// <returns>The directory where firefox is installed</returns>
        public static string GetFirefoxInstallDirectory(string version)
        {
            return _registryHelper.GetKeyValue(FIREFOX_HIVE, version, "Main\\Install Directory");
        }

        /// <summary>
        /// Gets the default browser.
        /// </summary>
        /// <returns>The default browser name</returns>
        private static string GetDefaultBrowser()
        {
            string defaultBrowser = string.Empty;

            try
            {
                // Any registry error is logged and leaves the result as an empty string, so
                // callers never see an exception from DefaultBrowser.
                if (Utils.IsVistaOrLater()) //OS is Vista or later
                {
                    defaultBrowser = GetDefaultBrowserForVistaOrLater();
                }
                else
                {
                    defaultBrowser = GetDefaultBrowserForXp();
                }
            }
            catch (Exception e)
            {
                TraceInfo.Framework.ReportException(e);
            }

            return defaultBrowser;
        }

        /// <summary>
        /// Gets the default browser for Windows Vista or greater OS.
        /// </summary>
        /// <returns>The default browser name</returns>
        private static string GetDefaultBrowserForVistaOrLater()
        {
            //Opens registry location for http
            string progId = _registryHelper.GetKeyValue(DEFAULT_BROWSER, "Progid");

            if (string.IsNullOrEmpty(progId))
                return string.Empty;

            // Only four ProgIds are recognised. Any other browser gives an empty string.
            switch (progId.ToUpper())
            {
                case "IE.HTTP":
                    return "iexplore";

                case "CHROMEHTML":
                    return "chrome";

                case "FIREFOXURL":
                    return "firefox";

                case "SAFARIURL":
                    return "safari";
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the default browser for Windows XP OS
        /// </summary>
        /// <returns>The default browser name</returns>
        private static string GetDefaultBrowserForXp()
        {
            string keyValue = string.Empty;

            //Opens registry location for http
            using (RegistryKey userOption = Registry.ClassesRoot.OpenSubKey(DEFAULT_BROWSER_XP, false))
            {
                //  key value:
                //      "C:\Program Files\Internet Explorer\iexplore.exe" -nohome
                //  or:
                //      C:\ProgramFiles\Mozilla Firefox\firefox.exe -requestPending -osint -url "%1"

                keyValue = userOption.GetValue(null).ToString().ToLower().Replace("\"", "");

                // A command such as "c:\...\firefox.exe -osint -url %1" does not end in "exe". It
                // is cut after ".exe" and reduced to "firefox". A value that already ends in "exe"
                // is returned as the full lowered path.
                if (!keyValue.EndsWith("exe"))
                {
                    //get just exe and extension
                    keyValue = keyValue.Substring(0, keyValue.LastIndexOf(".exe") + 4);
                    keyValue = Path.GetFileNameWithoutExtension(keyValue).ToLower();
                }
            }

            return keyValue;
        }
    }

    /// <summary>
    /// Every read goes through the 32-bit registry view, so on 64-bit Windows HKLM\SOFTWARE reads
    /// resolve to the WOW6432Node keys.
    /// </summary>
    internal class RegistryHelper
    {
        internal bool CheckKey(params string[] args)
        {
            var keyInfo = GetCurrentKeyInfo(false, args);
            // The lambda returns a non-null object whenever the key opens, so the result is
            // non-null exactly when the key exists.
            return PerformActionOnCurrentKey(
                key => new object(),
                keyInfo) != null;
        }

        /// <summary>
        /// Gets the value of key passed as parameters in subfolders starting with a root hive.
        /// The parameter can look like: "hklm","main", "start page"
        /// </summary>
        /// <param name="args">The parameters specifying the key.</param>
        /// <returns>The value of the key specified.</returns>
        internal string GetKeyValue(params string[] args)
        {
            var result = GetKeyObjectValue(args);
            // A missing key or value gives null rather than an empty string.
            return result == null ? null : result.ToString();
        }

        /// <summary>
        /// Gets the value of key passed as parameters in subfolders starting with a root hive.
        /// The parameter can look like: "hklm","main", "start page"
        /// </summary>
        /// <param name="args">The parameters specifying the key.</param>
        /// <returns>The value of the key specified.</returns>
        internal object GetKeyObjectValue(params string[] args)
        {
            var keyInfo = GetCurrentKeyInfo(true, args);
            return PerformActionOnCurrentKey(
                info => info.Key.GetValue(info.KeyName),
                keyInfo);
        }

        /// <summary>
        /// Gets all the subkeys names of key passed as parameters in subfolders starting with a root hive.
        /// The parameter can look like: "hklm","main', "start page"
        /// </summary>
        /// <param name="args">The parameters specifying the key.</param>
        /// <returns>An array of subkeys names of the key specified.</returns>
        internal string[] GetSubKeyNames(params string[] args)
        {
            var keyInfo = GetCurrentKeyInfo(false, args);
            return PerformActionOnCurrentKey(
                info => info.Key.GetSubKeyNames(),
                keyInfo);
        }

        /// <summary>
        /// Sets the value of a key specified as an array of strings (223, 33, "Type", "Text").
        /// The first string represents th ID, the second one is the version (in this case is empty since the
        /// parameter is a string), the third one is the type (another string since a string is specified)
        /// and the fourth is the actual name of the key.
        /// The parameter can look like: "223", 33, "Type", "Text"
        /// </summary>
        /// <param name="value">The value of the key.</param>
        /// <param name="args">The parameters specifying the key.</param>
        /// <returns>Whether the value was set or not.</returns>
        internal bool TrySetValue(string value, params string[] args)
        {
            return TrySetObjectValue(value, args);
        }

        /// <summary>
        /// Sets the value of a key specified as an array of strings (223, 33, "Type", "Text").
        /// The first string represents th ID, the second one is the version (in this case is empty since the
        /// parameter is a string), the third one is the type (another string since a string is specified)
        /// and the fourth is the actual name of the key.
        /// The parameter can look like: "223", 33, "Type", "Text"
        /// </summary>
        /// <param name="value">The value of the key.</param>
        /// <param name="args">The parameters specifying the key.</param>
        /// <returns>Whether the value was set or not.</returns>
        internal bool TrySetObjectValue(object value, params string[] args)
        {
            var keyInfo = GetCurrentKeyInfo(true, args);

            try
            {
                // CreateKey builds every component except the last, which is the value name,
                // creating each missing parent key level by level.
                using (RegistryKey result = CreateKey(keyInfo))
                {
                    if (result != null)
                    {
                        result.SetValue(keyInfo.KeyName, value);
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
                return false;
            }
        }

        private RegistryKey CreateKey(KeyInfo keyInfo)
        {
            RegistryKey result = null;
            // With only a value name and no path, the loop never runs and null is returned, so the
            // set reports false.
            for (int i = 0; i < keyInfo.Components.Count - 1; i++)
            {
                string fullPath = GeneralUtilities.PathJoin(keyInfo.Components.Take(i + 1), @"\", false);
                // Each parent RegistryKey opened here except the last is never disposed.
                // CreateSubKey uses the same 32-bit registry view as the reads.
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(keyInfo.RootHive, RegistryView.Registry32))
                {
                    result = baseKey.CreateSubKey(fullPath);
                }
                if (result == null)
                {
                    TraceInfo.Error.WriteLine("Cannot create registry key " + fullPath);
                    return null;
                }
            }
            return result;
        }

        internal void DeleteValue(params string[] args)
        {
            var keyInfo = GetCurrentKeyInfo(true, args);
            // Needs write access. A missing value is skipped, so deleting twice is harmless.
            PerformActionOnCurrentKey<object>(
                info =>
               {
                   object key = info.Key.GetValue(info.KeyName);
                   if (key != null)
                   {
                       info.Key.DeleteValue(info.KeyName);
                   }
                   return null;
               },
                keyInfo,
                true);
        }

        /// <summary>
        /// Returns null on any parse failure, for example when no arguments are given or the value
        /// name is missing.
        /// </summary>
        private KeyInfo GetCurrentKeyInfo(bool argsContainKeyName, params string[] args)
        {
            var keyInfo = new KeyInfo();
            List<string> components;
            string root;
            try
            {
                // We may be passed in strings that contain a registry path embedded in the string
                args = String.Join(@"\", args).Split(new [] {'\\'}, StringSplitOptions.RemoveEmptyEntries);
                components = args.ToList();
                root = components[0].ToLowerInvariant();
                // Only hklm and hkcu are recognised. Any other root leaves RootHive at its default
                // value and RootKey null.
                switch (root)
                {
                    case "hklm":
                        keyInfo.RootKey = Registry.LocalMachine;
                        keyInfo.RootHive = RegistryHive.LocalMachine;
                        break;
                    case "hkcu":
                        keyInfo.RootKey = Registry.CurrentUser;
                        keyInfo.RootHive = RegistryHive.CurrentUser;
                        break;
                }

                components.RemoveAt(0); // Remove the root key.
                keyInfo.Components = components;
                // When the last part is a value name, it is left out of KeyPath. For
                // "HKLM\A\B\Name", KeyPath is "A\B" and KeyName is "Name".
                keyInfo.KeyPath = string.Join(@"\", components.Take(argsContainKeyName ? components.Count - 1 : components.Count));
                keyInfo.KeyName = argsContainKeyName ? components[components.Count - 1] : null;
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
                return null;
            }
            return keyInfo;
        }

        private T PerformActionOnCurrentKey<T>(
            Func<KeyInfo, T> action,
            KeyInfo keyInfo,
            bool writeAccess = false)
            where T : class
        {
            T result = null;

            try
            {
                // A null keyInfo throws here. The catch turns it into a null result, so failed
                // parsing shows up the same way as a missing key.
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(keyInfo.RootHive, RegistryView.Registry32))
                {
                    using(RegistryKey key = baseKey.OpenSubKey(keyInfo.KeyPath, writeAccess))
                    {
                        if (key == null)
                        {
                            // RootKey is null for an unknown root, and that throws here. The catch
                            // then handles it.
                            TraceInfo.Error.WriteLine(String.Format("Cannot locate {0}\\{1}", keyInfo.RootKey.Name, keyInfo.KeyPath));
                            result = null;
                        }
                        else
                        {
                            keyInfo.Key = key;
                            result = action(keyInfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result = null;
                TraceInfo.Error.ReportException(ex);
            }
            return result;
        }

        private class KeyInfo
        {
            internal RegistryKey Key { get; set; }

            internal RegistryKey RootKey { get; set; }

            internal RegistryHive RootHive { get; set; }

            internal List<string> Components { get; set; }

            internal string KeyPath { get; set; }

            internal string KeyName { get; set; }
        }
    }
}
