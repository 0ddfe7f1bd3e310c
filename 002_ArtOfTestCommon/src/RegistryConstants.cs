/*
 * Supplies registry value names and a version label, and opens a product settings key by walking
 * three fixed subkeys below a root key; a missing level is traced and yields null rather than an
 * exception.
 */
namespace ArtOfTest.Common
{
	using System;
    using Microsoft.Win32;

    /// <summary>
    /// Summary description for RegistryConstants.
    /// </summary>
    internal static class RegistryConstants
    {
        public const string BinPath = "BinPath";
        public const string InstallPath = "InstallPath";

        public static string WebAiiVersionString
        {
            get
            {
                Version WebAiiVersion = new Version("2010.3.1615.0");

                // Registry only stores value to the minor level, i.e. Major.Minor (ex: 2009.2)
                return "WebAii " + WebAiiVersion.ToString(2);
            }
        }

        public static RegistryKey GetRegistryRoot(RegistryKey rootKey)
        {
            if (rootKey == null)
            {
                throw new ArgumentNullException("rootKey");
            }

            // OpenSubKey with just a name opens read-only, so the returned key cannot be written
            // through.
            RegistryKey root = rootKey.OpenSubKey("SOFTWARE");

            if (root == null)
            {
                TraceInfo.Trace("Unable to open key HKLM\\SOFTWARE");
                return null;
            }

            root = root.OpenSubKey("Telerik");
            if (root == null)
            {
                TraceInfo.Trace(@"Unable to open key HKLM\SOFTWARE\Telerik");
                return null;
            }

            root = root.OpenSubKey("WebUITestStudio");
            if (root == null)
            {
                TraceInfo.Trace(@"Unable to open key HKLM\SOFTWARE\Telerik\WebUITestStudio");
                return null;
            }

            return root;
        }

        public static RegistryKey GetRegistryRoot()
        {
            // Uses HKEY_LOCAL_MACHINE, the root the trace messages name.
            return GetRegistryRoot(Registry.LocalMachine);
        }
    }
}
