using ArtOfTest.Common;
using System;
using System.IO;

namespace ArtOfTest.WebAii.BrowserSpecialized.Chrome
{
    /// <summary>
    /// Resolves the Chrome executable, profile and local state paths: the ChromeExePath,
    /// ChromePreferencesPath and ChromeProfileName settings first, then the default install and
    /// per-user locations.
    /// </summary>
    internal class ChromeInstallation
    {
        private const string CHROME_DEFAULT_PROFILE = "Default";

        internal static String GetExePath()
        {
            string registryPath = RegistryConstants.ChromeExePath;
            if (!string.IsNullOrWhiteSpace(registryPath))
            {
                string exePath = Environment.ExpandEnvironmentVariables(registryPath);
                if (File.Exists(exePath))
                {
                    return exePath;
                }
            }

            string[] defaultPaths =
            {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles).Replace(" (x86)", string.Empty), @"Google\Chrome\Application\chrome.exe"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"Google\Chrome\Application\chrome.exe"),
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Google\Chrome\Application\chrome.exe"),
            };
            foreach (string path in defaultPaths)
            {
                if (File.Exists(path))
                {
                    return path;
                }
            }

            // Null when no candidate exists; callers must handle a missing install.
            return null;
        }

        internal static String GetAditonalParamaters()
        {
            return RegistryConstants.ChromeArguments ?? "";
        }

        internal static String FindUserDataPath()
        {
            string registryPath = RegistryConstants.ChromePreferencesPath;
            if (string.IsNullOrWhiteSpace(registryPath))
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Google", "Chrome", "User Data");
            }

            // The override names "<user data>\<profile>\Preferences".
            return Path.GetDirectoryName(Path.GetDirectoryName(Environment.ExpandEnvironmentVariables(registryPath)));
        }

        internal static String FindChromePreferencesPath()
        {
            string registryPath = RegistryConstants.ChromePreferencesPath;
            if (!string.IsNullOrWhiteSpace(registryPath))
            {
                return Environment.ExpandEnvironmentVariables(registryPath);
            }

            string profileName = string.IsNullOrWhiteSpace(RegistryConstants.ChromeProfileName) ? CHROME_DEFAULT_PROFILE : RegistryConstants.ChromeProfileName;
            return Path.Combine(FindUserDataPath(), profileName, "Preferences");
        }

        internal static string GetChromeLocalStateFilePath()
        {
            return Path.Combine(FindUserDataPath(), "Local State");
        }
    }
}
