/*
 * Finds a Chromium-based Edge installation and builds the paths and command-line arguments used to
 * launch it. Registry overrides from RegistryConstants take priority where they are set: an
 * executable path, a Preferences file path, a profile name and extra arguments. Otherwise the
 * default install folders and per-user data folders are used. When a Preferences override is set,
 * it decides both the profile name and the user data folder, so all three path methods agree on
 * the layout <user data>\<profile>\Preferences. Version data is read from the executable's file
 * metadata and cached in static fields.
 */
using ArtOfTest.Common;
using System;
using System.Diagnostics;
using System.IO;

namespace ArtOfTest.WebAii.BrowserSpecialized.EdgeChromium
{
    internal class EdgeChromiumInstallation
    {
        private const string EDGE_EXECUTABLE = "msedge.exe";
        /// <summary>
        /// Filled with the local application data folder and the edition name, giving for example
        /// C:\L\Microsoft\&lt;edition&gt;\User Data.
        /// </summary>
        private const string EDGE_USER_DATA = "{0}\\Microsoft\\{1}\\User Data";
        /// <summary>
        /// Filled with the user data folder and the profile name, for example ...\User
        /// Data\Default\Preferences.
        /// </summary>
        private const string EDGE_PREF_FILE_FORMAT = "{0}\\{1}\\Preferences";
        private const string EDGE_DEFAULT_PROFILE = "Default";
        private const string EDGE_LOCAL_STATE = "\\Local State";

        /// <summary>
        /// Cache for GetVersion: null means not read yet, and an empty string means the read
        /// failed.
        /// </summary>
        private static string version = null;
        /// <summary>
        /// Cache for GetMajorVersionPart: -2 means not read yet, and -1 means the read failed; a
        /// cached failure is also returned on later calls.
        /// </summary>
        private static int versionMajorPart = -2;

        /// <summary>
        /// Returns the first file that exists from three choices in order: the expanded registry
        /// override, the 64-bit Program Files location and the x86 location. Returns null when none
        /// exists. An override that points to a missing file falls through to the defaults. In a
        /// 32-bit process the ProgramFiles folder is the " (x86)" one, so that suffix is removed to
        /// reach the 64-bit folder.
        /// </summary>
        internal static String GetExePath()
        {
            string exePath = null;
            string registryPath = RegistryConstants.EdgeChromiumExePath;
            if (!string.IsNullOrWhiteSpace(registryPath))
            {
                // Check if the variable is correct with this path
                exePath = Environment.ExpandEnvironmentVariables(registryPath);
                if (File.Exists(exePath))
                {
                    return exePath;
                }
            }

            // Check the default install location 64bit
            exePath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).Replace(" (x86)", string.Empty),
                @"Microsoft\" + RegistryConstants.EdgeChromiumEditionName + @"\Application\msedge.exe");
            if (File.Exists(exePath))
            {
                return exePath;
            }


            // Check the default install location 32bit
            exePath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86),
                @"Microsoft\" + RegistryConstants.EdgeChromiumEditionName + @"\Application\msedge.exe");
            if (File.Exists(exePath))
            {
                return exePath;
            }

            return null;

        }

        /// <summary>
        /// Returns an empty string when no extra arguments are set, so GetStartupArguments can join
        /// the result without a null check.
        /// </summary>
        internal static String GetAditonalParamaters()
        {
            if (RegistryConstants.EdgeChromiumArguments != null)
            {
                return RegistryConstants.EdgeChromiumArguments;
            }

            return "";
        }

        /// <summary>
        /// Without an override, builds &lt;local app data&gt;\Microsoft\&lt;edition&gt;\User
        /// Data\&lt;profile&gt;\Preferences, taking the profile from GetProfileName. With an
        /// override, it expands the override's environment variables instead. In both cases
        /// NormalizePreferancesPath makes sure the result ends in Preferences.
        /// </summary>
        internal static String FindPreferencesPath()
        {
            string path;

            string registryPath = RegistryConstants.EdgeChromiumPreferencesPath;
            if (string.IsNullOrWhiteSpace(registryPath))
            {
                string userDataPath = string.Format(EDGE_USER_DATA,
                                                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                                    RegistryConstants.EdgeChromiumEditionName);
                path = string.Format(EDGE_PREF_FILE_FORMAT, userDataPath, GetProfileName());
            }
            else
            {
                path = Environment.ExpandEnvironmentVariables(registryPath);
            }

            return NormalizePreferancesPath(path);
        }

        internal static String FindUserDataPath()
        {
            string userDataPath;

            string registryPath = RegistryConstants.EdgeChromiumPreferencesPath;
            // Without a Preferences override, the default user data folder is used whatever the
            // profile is.
            if (string.IsNullOrWhiteSpace(registryPath))
            {
                userDataPath = string.Format(EDGE_USER_DATA,
                     Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                     RegistryConstants.EdgeChromiumEditionName);
            }
            else
            {
                string preferencesPath = NormalizePreferancesPath(Environment.ExpandEnvironmentVariables(registryPath));
                // Strips "<profile>\Preferences" off the override, e.g. "C:\U\User
                // Data\Default\Preferences" becomes "C:\U\User Data" with the trailing separator
                // removed.
                userDataPath = preferencesPath.Replace(GetProfileName() + "\\Preferences", "").TrimEnd('\\');
            }

            return userDataPath;
        }

        /// <summary>
        /// With a Preferences override, the profile is the folder just above the last Preferences
        /// segment, and the registry profile name is ignored; for example C:\U\User
        /// Data\Work\Preferences gives Work. If the last segment is not exactly Preferences,
        /// Default is kept. Without an override, the registry profile name is used when it is not
        /// blank.
        /// </summary>
        internal static string GetProfileName()
        {
            string profileName = EDGE_DEFAULT_PROFILE;

            string registryPath = RegistryConstants.EdgeChromiumPreferencesPath;
            if (!string.IsNullOrWhiteSpace(registryPath))
            {
                string preferencesPath = NormalizePreferancesPath(Environment.ExpandEnvironmentVariables(registryPath));

                string[] paths = preferencesPath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                if (paths.Length > 1 && !string.IsNullOrWhiteSpace(paths[paths.Length - 2])
                    && "Preferences".Equals(paths[paths.Length - 1]))
                {
                    profileName = paths[paths.Length - 2];
                }
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(RegistryConstants.EdgeChromiumProfileName))
                {
                    profileName = RegistryConstants.EdgeChromiumProfileName;
                }
            }

            return profileName;
        }

        internal static string GetLocalStateFilePath()
        {
            // For example, ...\User Data becomes ...\User Data\Local State.
            string filePath = FindUserDataPath() + EDGE_LOCAL_STATE;
            return filePath;
        }

        /// <summary>
        /// Both variants open a new window, add the extra registry arguments and the quoted profile
        /// directory, and put the start URL last and unquoted. Only the disableWebSecurity variant
        /// adds the site-isolation and insecure-content flags and passes --user-data-dir. The other
        /// variant passes no user data folder.
        /// </summary>
        internal static string GetStartupArguments(string startUrl, bool disableWebSecurity)
        {
            if (disableWebSecurity)
            {
                return "--new-window" +
                       " --disable-site-isolation-trials" +
                       " --allow-running-insecure-content" +
                       " --disable-features=IsolateOrigins,site-per-process" +
                       " " + GetAditonalParamaters() +
                       " --profile-directory=\"" + GetProfileName() + "\"" +
                       " --user-data-dir=\"" + FindUserDataPath() + "\"" +
                       " " + startUrl;
            }
            else
            {
                return "--new-window " +
                    GetAditonalParamaters() +
                    " --profile-directory=\"" + GetProfileName() + "\"" +
                    " " + startUrl;
            }
        }

        /// <summary>
        /// The first call reads the file version of the executable found by GetExePath. Any
        /// exception there leaves an empty string, which is cached like a real value.
        /// </summary>
        internal static string GetVersion()
        {
            if (version != null)
            {
                return version;
            }

            try
            {
                version = FileVersionInfo.GetVersionInfo(GetExePath()).FileVersion;
            }
            catch
            {
                version = string.Empty;
            }

            return version;

        }

        internal static int GetMajorVersionPart()
        {
            if (versionMajorPart != -2)
            {
                return versionMajorPart;
            }

            try
            {
                versionMajorPart = FileVersionInfo.GetVersionInfo(GetExePath()).FileMajorPart;
            }
            catch
            {
                versionMajorPart = -1;
            }

            return versionMajorPart;
        }

        /// <summary>
        /// Adds a Preferences segment unless the path already ends with that text; for example
        /// C:\P\Default becomes C:\P\Default\Preferences. The test is on text, so a final name that
        /// only ends in Preferences is left unchanged.
        /// </summary>
        private static string NormalizePreferancesPath(string path)
        {
            if (!path.EndsWith("Preferences"))
            {
                return Path.Combine(path, "Preferences");
            }
            else
            {
                return path;
            }

        }
    }
}
