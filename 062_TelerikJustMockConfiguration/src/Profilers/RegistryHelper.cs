using System;
using System.Configuration;
using Microsoft.Win32;

namespace Telerik.JustMock.Configuration.Profilers
{
    /// <summary>
    /// Registry access in an explicit 32- or 64-bit view. A missing key or value reads as null.
    /// </summary>
    internal static class RegistryHelper
    {
        internal static string ReadRegistryString32(RegistryHive hive, string key, string valueName)
        {
            return ReadRegistryString(hive, RegistryView.Registry32, key, valueName);
        }

        internal static string ReadRegistryString64(RegistryHive hive, string key, string valueName)
        {
            return ReadRegistryString(hive, RegistryView.Registry64, key, valueName);
        }

        internal static string ReadRegistryString(RegistryHive hive, RegistryView view, string key, string valueName)
        {
            using (var root = RegistryKey.OpenBaseKey(hive, view))
            using (var subKey = root.OpenSubKey(key))
            {
                return subKey == null ? null : subKey.GetValue(valueName) as string;
            }
        }

        /// <summary>
        /// Returns false when the key cannot be created or written (for example without rights).
        /// </summary>
        internal static bool WriteRegistryString(RegistryHive hive, RegistryView view, string key, string valueName, string value)
        {
            try
            {
                using (var root = RegistryKey.OpenBaseKey(hive, view))
                using (var subKey = root.CreateSubKey(key))
                {
                    subKey.SetValue(valueName ?? string.Empty, value);
                    return true;
                }
            }
            catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.Security.SecurityException || ex is System.IO.IOException)
            {
                return false;
            }
        }

        internal static void DeleteRegistryValue(RegistryHive hive, RegistryView view, string key, string valueName)
        {
            using (var root = RegistryKey.OpenBaseKey(hive, view))
            using (var subKey = root.OpenSubKey(key, true))
            {
                if (subKey != null)
                {
                    subKey.DeleteValue(valueName ?? string.Empty, false);
                }
            }
        }

        internal static void DeleteRegistryKey(RegistryHive hive, RegistryView view, string key)
        {
            using (var root = RegistryKey.OpenBaseKey(hive, view))
            {
                root.DeleteSubKeyTree(key, false);
            }
        }
    }

    internal static class JustMockOptionsHelper
    {
        /// <summary>
        /// True on a 64-bit Windows, where 32-bit processes run under WoW64 and 64-bit profiler
        /// entries apply.
        /// </summary>
        internal static bool IsWoW64
        {
            get { return Environment.Is64BitOperatingSystem; }
        }
    }

    internal static class ProfilerConstants
    {
        /// <summary>
        /// CLSID of the CodeWeaver profiler. The first commit does not hold its value, so it is
        /// read from the "ProfilerGuid" application setting.
        /// </summary>
        internal static Guid ProfilerGuid
        {
            get { return new Guid(ConfigurationManager.AppSettings["ProfilerGuid"]); }
        }
    }
}
