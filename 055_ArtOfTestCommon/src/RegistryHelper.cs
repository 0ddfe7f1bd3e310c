/*
 * Reads, writes and deletes Windows registry keys and values under HKLM or HKCU, in either the
 * 32-bit or the 64-bit registry view. Each public method turns its path arguments into a KeyInfo
 * through GetCurrentKeyInfo, then passes a small lambda to PerformActionOnCurrentKey. That method
 * opens the hive and key, runs the lambda and disposes both keys. Writes go through CreateKey,
 * which makes the missing subkeys before the value is set. Failures are reported to
 * TraceInfo.Error and come back as null or false rather than as exceptions.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.TestingFramework;
using Telerik.TestingFramework.Extensions;

namespace ArtOfTest.Common
{
    /// <summary>
    /// The unsuffixed methods use RegistryView.Registry32 and the "64" methods use
    /// RegistryView.Registry64, so on 64-bit Windows the same path can name two different keys.
    /// </summary>
    internal static class RegistryHelper
    {
        internal static bool CheckKey(params string[] args)
        {
            return CheckKey(RegistryView.Registry32, args);
        }

        internal static bool CheckKey64(params string[] args)
        {
            return CheckKey(RegistryView.Registry64, args);
        }

        /// <summary>
        /// The path is treated as a key with no value name. The lambda's result is a fresh non-null
        /// object, so the result is true exactly when the key could be opened, and false when it is
        /// missing or an error occurred.
        /// </summary>
        private static bool CheckKey(RegistryView registryView, params string[] args)
        {
            KeyInfo keyInfo = GetCurrentKeyInfo(false, args);
            return PerformActionOnCurrentKey(key => new object(), keyInfo, registryView) != null;
        }

        internal static string GetKeyValue(params string[] args)
        {
            return GetKeyValue(RegistryView.Registry32, args);
        }

        internal static string GetKeyValue64(params string[] args)
        {
            return GetKeyValue(RegistryView.Registry64, args);
        }

        private static string GetKeyValue(RegistryView registryView, params string[] args)
        {
            object val = GetKeyObjectValue(registryView, args);
            if (val == null)
            {
                return null;
            }
            return val.ToString();
        }

        internal static object GetKeyObjectValue(params string[] args)
        {
            return GetKeyObjectValue(RegistryView.Registry32, args);
        }

        internal static object GetKeyObjectValue64(params string[] args)
        {
            return GetKeyObjectValue(RegistryView.Registry64, args);
        }

        private static object GetKeyObjectValue(RegistryView registryView, params string[] args)
        {
            KeyInfo keyInfo = GetCurrentKeyInfo(true, args);
            // The last path component is the value name; GetValue gives null for a missing value,
            // and that null is passed through.
            return PerformActionOnCurrentKey(info => info.Key.GetValue(info.KeyName), keyInfo, registryView);
        }

        internal static string[] GetSubKeyNames(params string[] args)
        {
            return GetSubKeyNames(RegistryView.Registry32, args);
        }

        internal static string[] GetSubKeyNames64(params string[] args)
        {
            return GetSubKeyNames(RegistryView.Registry64, args);
        }

        private static string[] GetSubKeyNames(RegistryView registryView, params string[] args)
        {
            KeyInfo keyInfo = GetCurrentKeyInfo(false, args);
            return PerformActionOnCurrentKey(info => info.Key.GetSubKeyNames(), keyInfo, registryView);
        }

        internal static string[] GetValueNames(params string[] args)
        {
            return GetValueNames(RegistryView.Registry32, args);
        }

        internal static string[] GetValueNames64(params string[] args)
        {
            return GetValueNames(RegistryView.Registry64, args);
        }

        private static string[] GetValueNames(RegistryView registryView, params string[] args)
        {
            KeyInfo keyInfo = GetCurrentKeyInfo(false, args);
            return PerformActionOnCurrentKey(info => info.Key.GetValueNames(), keyInfo, registryView);
        }

        internal static bool TrySetValue(string value, params string[] args)
        {
            return TrySetObjectValue(value, args);
        }

        internal static bool TrySetValue64(string value, params string[] args)
        {
            return TrySetObjectValue64(value, args);
        }

        internal static bool TrySetObjectValue(object value, params string[] args)
        {
            return TrySetObjectValue(RegistryView.Registry32, value, args);
        }

        internal static bool TrySetObjectValue(object value, out string error, params string[] args)
        {
            return TrySetObjectValue(RegistryView.Registry32, value, out error, args);
        }

        internal static bool TrySetObjectValue64(object value, params string[] args)
        {
            return TrySetObjectValue(RegistryView.Registry64, value, args);
        }

        private static bool TrySetObjectValue(RegistryView registryView, object value, params string[] args)
        {
            string error;
            return TrySetObjectValue(registryView, value, out error, args);
        }

        /// <summary>
        /// error is empty on success, holds a message when no key could be made, and holds the
        /// exception message when an exception is thrown. A null keyInfo also ends in the catch
        /// block, because CreateKey reads its Components.
        /// </summary>
        private static bool TrySetObjectValue(RegistryView registryView, object value, out string error, params string[] args)
        {
            error = string.Empty;

            KeyInfo keyInfo = GetCurrentKeyInfo(true, args);

            try
            {
                // The key returned by CreateKey is the parent of the value, opened for writing,
                // and it is disposed here after SetValue.
                using (RegistryKey key = CreateKey(registryView, keyInfo))
                {
                    if (key != null)
                    {
                        key.SetValue(keyInfo.KeyName, value);
                        return true;
                    }

                    error = "Could not create key: '" + keyInfo.KeyName + "'!";
                    return false;
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                TraceInfo.Error.ReportException(ex);
                return false;
            }
        }

        /// <summary>
        /// The first component after the hive is only opened, never created, so it must already
        /// exist. Deeper components are created one level at a time relative to it. For example,
        /// "HKLM\Software\Foo\Bar\Val" gives Components [Software, Foo, Bar, Val]. That opens
        /// Software, creates "Foo" and then "Foo\Bar", and returns Software\Foo\Bar.
        /// </summary>
        private static RegistryKey CreateKey(RegistryView registryView, KeyInfo keyInfo)
        {
            if (keyInfo.Components != null && keyInfo.Components.Count == 0)
            {
                return null;
            }

            // This overwrites the parent path set by GetCurrentKeyInfo, so
            // PerformActionOnCurrentKey opens only the first component.
            keyInfo.KeyPath = keyInfo.Components[0];
            return PerformActionOnCurrentKey(info =>
            {
                // With two components, such as [Software, Val], the value belongs in the opened
                // key itself, so an empty subkey name is used. With one component nothing is
                // returned, and the caller reports "Could not create key".
                RegistryKey createdKey = keyInfo.Components.Count == 2 ? keyInfo.Key.CreateSubKey(string.Empty) : null;
                for (int i = 1; i < keyInfo.Components.Count - 1; i++)
                {
                    // Components[1..i] are joined, so each pass asks for one level deeper than the
                    // last. The final pass yields the full parent of the value name.
                    var keyPathComponents = keyInfo.Components.Skip(1).Take(i);
                    string keyPath = GeneralUtilities.PathJoin(keyPathComponents, @"\", false);
                    createdKey = keyInfo.Key.CreateSubKey(keyPath);
                    if (createdKey == null)
                    {
                        TraceInfo.Error.WriteLine("Cannot create registry key {0}", keyPath);
                        return null;
                    }
                }
                return createdKey;
            }, keyInfo, registryView, true);
        }

        internal static void DeleteValue(params string[] args)
        {
            DeleteValue(RegistryView.Registry32, args);
        }

        internal static void DeleteValue64(params string[] args)
        {
            DeleteValue(RegistryView.Registry64, args);
        }

        private static void DeleteValue(RegistryView registryView, params string[] args)
        {
            KeyInfo keyInfo = GetCurrentKeyInfo(true, args);
            // Write access is needed for DeleteValue. The value is deleted only if GetValue finds
            // it, so a missing value is not an error.
            PerformActionOnCurrentKey<object>(info =>
            {
                if (info.Key.GetValue(info.KeyName) != null)
                {
                    info.Key.DeleteValue(info.KeyName);
                }
                return null;
            }, keyInfo, registryView, true);
        }

        /// <summary>
        /// argsContainKeyName says whether the last component is a value name or part of the key
        /// path. Any exception, such as empty args or a hive with no components after it, yields
        /// null, which PerformActionOnCurrentKey turns into a null result.
        /// </summary>
        private static KeyInfo GetCurrentKeyInfo(bool argsContainKeyName, params string[] args)
        {
            KeyInfo keyInfo = new KeyInfo();
            try
            {
                // Joining and re-splitting on backslashes makes ("HKCU\Software", "App") and
                // ("HKCU", "Software\App") equivalent. It also drops empty segments from doubled
                // or trailing slashes.
                args = string.Join(@"\", args).Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);

                List<string> keyComponents = args.ToList<string>();
                // The hive name is matched case-insensitively; only "hklm" and "hkcu" set a hive.
                switch (keyComponents[0].ToLowerInvariant())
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

                // remove first component as it is either HKLM or HKCU
                keyComponents.RemoveAt(0);

                keyInfo.Components = keyComponents;
                // Example with a key name: ["HKCU\Software\App", "Setting"] gives Components
                // [Software, App, Setting], KeyPath "Software\App" and KeyName "Setting".
                keyInfo.KeyPath = string.Join(@"\", keyComponents.Take(argsContainKeyName ? keyComponents.Count - 1 : keyComponents.Count));
                keyInfo.KeyName = argsContainKeyName ? keyComponents[keyComponents.Count - 1] : null;
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
                return null;
            }
            return keyInfo;
        }

        /// <summary>
        /// The class constraint lets null stand for "key missing or error". The opened key is
        /// disposed once action returns, so the result must not depend on keyInfo.Key staying open.
        /// writeAccess opens the subkey for writing.
        /// </summary>
        private static T PerformActionOnCurrentKey<T>(Func<KeyInfo, T> action, KeyInfo keyInfo, RegistryView registryView, bool writeAccess = false)
            where T : class
        {
            if (keyInfo == null)
            {
                return null;
            }

            T val = null;
            try
            {
                using (RegistryKey rootKey = RegistryKey.OpenBaseKey(keyInfo.RootHive, registryView))
                {
                    using (RegistryKey key = rootKey.OpenSubKey(keyInfo.KeyPath, writeAccess))
                    {
                        // A missing key is a normal null result and is not traced as an error.
                        if (key == null)
                        {
                            return null;
                        }

                        // The opened key is stored on the shared KeyInfo so the lambda can reach
                        // it through its parameter.
                        keyInfo.Key = key;
                        val = action(keyInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                val = null;
                TraceInfo.Error.ReportException(ex);
                TraceInfo.Error.WriteLine("Error key path: " + keyInfo.KeyPath);
            }
            return val;
        }

        /// <summary>
        /// Mutable state that carries one path through parsing, opening and the action. Key is
        /// valid only while PerformActionOnCurrentKey is running the action.
        /// </summary>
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
