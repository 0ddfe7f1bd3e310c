/*
 * Answers, for the test runner, whether each supported browser is present on the machine and which
 * version it has. Each browser is detected on first read and the answer is cached in static fields
 * for the life of the process. Each Is…Installed getter runs its Check helper once, and each
 * version getter first reads the matching Is…Installed getter, so asking for a version also
 * triggers install detection. Most detection helpers catch any exception and report the browser as
 * not installed. The legacy Edge is not detected on its own but inferred from the Edge Chromium
 * result and the Windows version.
 */
#region Using Directives

using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.BrowserSpecialized.Safari;
using ArtOfTest.WebAii.BrowserSpecialized.Chrome;
using ArtOfTest.WebAii.BrowserSpecialized.EdgeChromium;
using ArtOfTest.WebAii.BrowserSpecialized.MicrosoftEdge;

#endregion Using Directives

namespace ArtOfTest.WebAii.Design.Execution
{
    public class InstalledBrowsers
    {
        #region Static Variables
        /// <summary>
        /// Null means the browser has not been checked yet; after the first check each holds true
        /// or false, and no later read repeats the check.
        /// </summary>
        private static bool? isChromeInstalled;
        private static bool? isFirefoxInstalled;
        private static bool? isEdgeInstalled;
        private static bool? isEdgeChromiumInstalled;
        private static bool? isIEInstalled;
        private static bool? isSafariInstalled;

        /// <summary>
        /// Null means the version has not been read yet. String.Empty means the browser was found
        /// not installed, and it also stops later reads from checking again; if a registry helper
        /// returns null, the next read looks the version up again.
        /// </summary>
        private static string chromeVersion;
        private static string firefoxVersion;
        private static string edgeVersion;
        private static string edgeChromiumVersion;
        private static string ieVersion;
        private static string safariVersion;
        #endregion

        public static bool IsSafariInstalled
        {
            get
            {
                // Every branch of CheckForSafari, including its catch, assigns the field, so
                // .Value below does not meet a null.
                if (isSafariInstalled == null)
                {
                    CheckForSafari();
                }

                return isSafariInstalled.Value;
            }
        }

        public static bool IsFireFoxInstalled
        {
            get
            {
                if (isFirefoxInstalled == null)
                {
                    CheckForFireFox();
                }
                return isFirefoxInstalled.Value;
            }
        }

        public static bool IsEdgeChromiumInstalled
        {
            get
            {
                if (isEdgeChromiumInstalled == null)
                {
                    CheckForEdgeChromium();
                }

                return isEdgeChromiumInstalled.Value;
            }
        }

        public static bool IsChromeInstalled
        {
            get
            {
                if (isChromeInstalled == null)
                {
                    CheckForChrome();
                }

                return isChromeInstalled.Value;
            }
        }

        public static bool IsIEInstalled
        {
            get
            {
                if (isIEInstalled == null)
                {
                    CheckForIE();
                }

                return isIEInstalled.Value;
            }
        }

        public static bool IsEdgeInstalled
        {
            get
            {
                if (isEdgeInstalled == null)
                {
                    CheckForEdge();
                }

                return isEdgeInstalled.Value;
            }
        }

        public static string FireFoxVersion
        {
            get
            {
                if (firefoxVersion == null)
                {
                    CheckFireFoxVersion();
                }

                return firefoxVersion;
            }
        }

        public static string SafariVersion
        {
            get
            {
                if (safariVersion == null)
                {
                    CheckSafariVersion();
                }

                return safariVersion;
            }
        }


        public static string IEVersion
        {
            get
            {
                if (ieVersion == null)
                {
                    CheckIEVersion();
                }

                return ieVersion;
            }
        }

        public static string ChromeVersion
        {
            get
            {
                if (chromeVersion == null)
                {
                    CheckChromeVersion();
                }

                return chromeVersion;
            }
        }

        public static string EdgeVersion
        {
            get
            {
                if (edgeVersion == null)
                {
                    CheckEdgeVersion();
                }

                return edgeVersion;
            }
        }

        public static string EdgeChromiumVersion
        {
            get
            {
                if (edgeChromiumVersion == null)
                {
                    CheckForEdgeChromiumVersion();
                }

                return edgeChromiumVersion;
            }
        }

        #region Helper functions
        static void CheckForSafari()
        {
            try
            {
                // Safari counts as installed only when the registry check passes and the installed
                // version can be read and is at least 5.0.1. For example 5.1 passes, while 5.0
                // fails because Version compares its undefined build part as lower than 1, and
                // 5.0.0 fails as well.
                if (RegistryConstants.CheckForSafari())
                {
                    Version ver = SafariActions.GetInstalledSafariVersion();
                    if (ReferenceEquals(ver, null) == false)
                    {
                        if (ver >= new Version(5, 0, 1))
                        {
                            isSafariInstalled = true;
                        }
                        else
                        {
                            isSafariInstalled = false;
                        }
                    }
                    else
                    {
                        isSafariInstalled = false;
                    }
                }
                else
                {
                    isSafariInstalled = false;
                }
            }
            catch (Exception)
            {
                // Any exception from the registry or version lookup is treated as Safari not being
                // installed.
                isSafariInstalled = false;
            }
        }

        static void CheckSafariVersion()
        {
            // Reading IsSafariInstalled here runs the install check first if it has not run; a
            // not-installed result caches String.Empty so this method is not called again.
            if (!IsSafariInstalled)
            {
                safariVersion = String.Empty;

                return;
            }

            // The version is read a second time rather than kept from CheckForSafari, and this
            // call sits outside any try/catch, so an exception from it propagates to the reader of
            // SafariVersion.
            var version = SafariActions.GetInstalledSafariVersion();

            if (ReferenceEquals(version, null))
            {
                safariVersion = String.Empty;

                return;
            }

            // Version.ToString gives only the parts that were defined, e.g. 5.1 or 5.0.1.
            safariVersion = version.ToString();
        }

        static void CheckForEdgeChromiumVersion()
        {
            if (!IsEdgeChromiumInstalled)
            {
                edgeChromiumVersion = String.Empty;

                return;
            }

            // Whatever the registry helper returns is cached as is.
            edgeChromiumVersion = RegistryConstants.GetEdgeChromiumVersion();
        }

        static void CheckForFireFox()
        {
            try
            {
                // The registry helper's answer is taken as is, and any exception counts as not
                // installed.
                isFirefoxInstalled = RegistryConstants.CheckFirefox();
            }
            catch (Exception)
            {
                isFirefoxInstalled = false;
            }
        }

        static void CheckFireFoxVersion()
        {
            if (!IsFireFoxInstalled)
            {
                firefoxVersion = String.Empty;
                return;
            }

            firefoxVersion = RegistryConstants.GetLattestFirefoxVersion();
        }

        static void CheckChromeVersion()
        {
            if (!IsChromeInstalled)
            {
                chromeVersion = String.Empty;
                return;
            }

            chromeVersion = RegistryConstants.GetChromeVersion();
        }

        static void CheckEdgeVersion()
        {
            if (!IsEdgeInstalled)
            {
                edgeVersion = String.Empty;
                return;
            }

            edgeVersion = RegistryConstants.GetEdgeVersion();
        }

        /// <summary>
        /// Counts Chrome as installed from now on, without looking for it (the scheduling service calls it on start).
        /// </summary>
        public static void OverrideChromeCheck()
        {
            // If an earlier check had cached false, this overwrites it, and ChromeVersion will
            // then look the version up in the registry even where no Chrome install was found.
            isChromeInstalled = true;
        }

        static void CheckForChrome()
        {
            try
            {
                // Chrome counts as installed whenever an executable path is returned at all, so
                // any non-null string counts, even an empty one; any exception counts as not
                // installed.
                string chromeRegistryValue = ChromeInstallation.GetExePath();

                isChromeInstalled = ReferenceEquals(chromeRegistryValue, null) == false;
            }
            catch
            {
                isChromeInstalled = false;
            }
        }

        static void CheckForEdgeChromium()
        {
            try
            {
                // Same rule as Chrome, using the Edge Chromium installation lookup.
                string chromeRegistryValue = EdgeChromiumInstallation.GetExePath();

                isEdgeChromiumInstalled = ReferenceEquals(chromeRegistryValue, null) == false;
            }
            catch
            {
                isEdgeChromiumInstalled = false;
            }
        }
        static void CheckForIE()
        {
            try
            {
                // Any exception from the registry check is treated as IE not being installed.
                isIEInstalled = RegistryConstants.CheckForIE();
            }
            catch
            {
                isIEInstalled = false;
            }
        }

        /// <summary>
        /// Windows 10 or later, where the legacy Edge runs: EdgeActions.IsWindows10OrLater's test, which the callers
        /// named (the legacy Edge actions are not in the framework's build).
        /// </summary>
        internal static bool IsWindows10OrLater
        {
            // The && short-circuits, so on a non-NT platform this returns false without reading
            // the registry's Windows major version.
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT && RegistryConstants.WindowsMajorVersion >= 10; }
        }

        static void CheckForEdge()
        {
            // Assigned before the checks below so the cached field is non-null on every path out
            // of this method.
            isEdgeInstalled = false;

            // The legacy Edge is not looked for directly: it is taken as present on Windows 10 or
            // later unless Edge Chromium was found, so a machine with Edge Chromium reports legacy
            // Edge as not installed. Reading IsEdgeChromiumInstalled here runs that check first if
            // needed.
            if (!IsEdgeChromiumInstalled && IsWindows10OrLater)
            {
                isEdgeInstalled = true;                
            }
        }

        static void CheckIEVersion()
        {
            if (!IsIEInstalled)
            {
                ieVersion = String.Empty;

                return;
            }

            ieVersion = RegistryConstants.GetIEVersion();
        }
        #endregion Helper functions
    }
}
