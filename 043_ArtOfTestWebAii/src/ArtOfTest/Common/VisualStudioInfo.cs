using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace ArtOfTest.Common
{
    /// <summary>
    /// Utility to be used to discover installed VS versions 
    /// </summary>
    public static class VisualStudioInfo
    {
        /// <summary>
        /// Representation of enumeration of known VS IDE versions 
        /// </summary>
        public enum Version
        {
            /// <summary>
            /// Not an actual VS IDE version, used to denote any VS IDE that is installed.
            /// </summary>
            Any = 0,

            /// <summary>
            /// Visual Studio 2010 
            /// </summary>
            V2010 = 1,

            /// <summary>
            /// Visual Studio 2012 
            /// </summary>
            V2012 = 2,

            /// <summary>
            /// Visual Studio 2013 
            /// </summary>
            V2013 = 3,

            /// <summary>
            /// Visual Studio 2015 
            /// </summary>
            V2015 = 4,

            /// <summary>
            /// Visual Studio 2017 
            /// </summary>
            V2017 = 5,

            /// <summary>
            /// Visual Studio 2019 
            /// </summary>
            V2019 = 6,

            /// <summary>
            /// Visual Studio 2022 
            /// </summary>
            V2022 = 7
        }

        /// <summary>
        /// Determine if specified VS IDE version is installed. 
        /// </summary>
        /// <param name="version">Version to search for.</param>
        /// <returns>true if version specified is installed; false otherwise.</returns>
        public static bool IsInstalled(Version version)
        {
            // Both lookups and Any are remembered for the life of the process, so a version
            // installed or removed after the first query is not seen.
            if (AVAILABLE_VERSIONS.ContainsKey(version))
            {
                return AVAILABLE_VERSIONS[version];
            }

            // Any is not a registry entry of its own. It is true as soon as one real version is
            // found installed.
            if (version == Version.Any)
            {
                // Each candidate is checked through IsInstalled, so every version examined here is
                // also cached. The search stops at the first version found installed.
                foreach (Version candidate in Enum.GetValues(typeof(Version)))
                {
                    if (candidate != Version.Any)
                    {
                        if (IsInstalled(candidate))
                        {
                            AVAILABLE_VERSIONS[Version.Any] = true;
                            return true;
                        }
                    }
                }

                AVAILABLE_VERSIONS[Version.Any] = false;
                return false;
            }
            else
            {
                // Only real versions reach the registry query. Any is always answered by the
                // branch above.
                AVAILABLE_VERSIONS[version] = RegistryConstants.IsVisualStudioInstalled(version);
                return AVAILABLE_VERSIONS[version];
            }
        }

        /// <summary>
        /// Get install directory for specified VS version. 
        /// </summary>
        /// <param name="version">Version to get install direcroty of.</param>
        /// <returns>Install directory, null if not determined or no VS installed with specified version.</returns>
        public static string GetInstallDir(Version version)
        {
            // A null path is cached as well, so a version with no path found is not queried again.
            if (INSTALL_DIR.ContainsKey(version))
            {
                return INSTALL_DIR[version];
            }

            INSTALL_DIR[version] = RegistryConstants.GetVisualStudioInstallPath(version);
            return INSTALL_DIR[version];
        }

        /// <summary>
        /// Determine if a given install of VS is a test edition or not. 
        /// </summary>
        /// <param name="version">Version of VS to check</param>
        /// <returns>true if test edition; false otherwise.</returns>
        public static bool IsTestEdition(VisualStudioInfo.Version version)
        {
            // This result is not cached, so each call queries the registry again.
            foreach (string value in RegistryConstants.GetVisualStudioSetupVS(version))
            {
                // Any one of these four values marks the install as a test edition. If none is
                // present, or the list is empty, the result is false.
                if (value == "VSTS" || value == "VSTT" || value == "VSTD" || value == "VSTA")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Return an user friendly string of VS IDE version. 
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string GetUserFriendlyName(Version version)
        {
            switch (version)
            {
                case Version.V2010:
                    return "Visual Studio 2010";
                case Version.V2012:
                    return "Visual Studio 2012";
                case Version.V2013:
                    return "Visual Studio 2013";
                // Any has no display name and throws here, as does any value outside the listed
                // versions.
                default:
                    throw new ApplicationException("Unsupported Visual Studio version.");
            }
        }

        /// <summary>
        /// List of VS versions detected to be installed. 
        /// </summary>
        private static readonly Dictionary<Version, bool> AVAILABLE_VERSIONS = new Dictionary<Version, bool>();

        /// <summary>
        /// Dictionary mapping VS version to root install path.
        /// </summary>
        private static readonly Dictionary<Version, string> INSTALL_DIR = new Dictionary<Version, string>();
        
        /// <summary>
        /// Command line exe to invoke VS 
        /// </summary>
        public static readonly string COMMAND_LINE_EXE_NAME = "devenv.exe";
   }
}
