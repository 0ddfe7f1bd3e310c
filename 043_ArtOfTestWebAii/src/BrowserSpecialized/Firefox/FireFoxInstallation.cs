using System;
using System.Text.RegularExpressions;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.BrowserSpecialized.Firefox
{
    /// <summary>
    /// Finds the installed Firefox through its registry keys: the latest version key under the
    /// Mozilla hive (named like "115.0.2 (x64 en-US)") and that version's Main values.
    /// </summary>
    internal class FireFoxInstallation
    {
        /// <summary>
        /// Returns null, or throws when throwIfNotFound is set, when no version key names an
        /// executable.
        /// </summary>
        internal static FirefoxExecutableData GetExecutableData(bool throwIfNotFound = true)
        {
            string versionKey = RegistryConstants.GetLattestFirefoxVersion();
            if (!string.IsNullOrEmpty(versionKey))
            {
                string pathToExe = RegistryConstants.GetFirefoxPathToExe(versionKey);
                string installDirectory = RegistryConstants.GetFirefoxInstallDirectory(versionKey);
                // A 64-bit Firefox on a 64-bit OS writes its keys to the 64-bit view only.
                if (pathToExe == null && Environment.Is64BitOperatingSystem)
                {
                    pathToExe = RegistryConstants.GetFirefoxPathToExe64(versionKey);
                    installDirectory = RegistryConstants.GetFirefoxInstallDirectory64(versionKey);
                }

                if (pathToExe != null)
                {
                    // "115.0.2 (x64 en-US)": the version text, then the architecture and locale.
                    Match match = Regex.Match(versionKey, @"^\s*(?<version>\S+)(\s*\((?<arch>\S+))?");
                    string versionText = match.Groups["version"].Value;
                    Version version;
                    Version.TryParse(Regex.Match(versionText, @"^\d+(\.\d+)*").Value, out version);

                    return new FirefoxExecutableData
                    {
                        OriginalVersionString = versionText,
                        Architecture = match.Groups["arch"].Success ? match.Groups["arch"].Value : null,
                        Version = version,
                        PathToExe = pathToExe,
                        InstallDirectory = installDirectory
                    };
                }
            }

            if (throwIfNotFound)
            {
                throw new BrowserConfigurationException("Could not find Firefox installation.");
            }
            return null;
        }
    }
}
