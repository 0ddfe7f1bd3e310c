using System;
using System.Configuration;
using System.IO;
using Microsoft.Win32;

namespace Telerik.JustMock.Configuration.Profilers
{
    /// <summary>
    /// Represents a chained profiler element that redirects a COM prooiler server (DLL).
    /// </summary>
    internal class ComServerRegistrationHijacker : ChainedProfilerElement
    {
        /// <summary>
        /// Name of the value which stores the profiler's original server DLL.
        /// </summary>
        private const string HijackeeValueName = "JustMockHijackee";

        /// <summary>
        /// Gets the CLSID of the COM profiler server.
        /// </summary>
        [ConfigurationProperty("profilerGuid", IsRequired = true)]
        public Guid ProfilerGuid
        {
            get
            {
                return (Guid)this["profilerGuid"];
            }

            set
            {
                this["profilerGuid"] = value;
            }
        }

        private string ClsidKey
        {
            get
            {
                // The "B" format gives the braced GUID form. The key is
                // CLSID\{guid}\InprocServer32 under HKCR, and its default value (null name) holds
                // the server DLL path.
                return string.Format(@"CLSID\{0}\InprocServer32", ProfilerGuid.ToString("B"));
            }
        }

        /// <summary>
        /// Gets whether the chained profiler is installed on this system.
        /// </summary>
        public override bool IsInstalled
        {
            get
            {
                // A profiler counts as installed only when the default value holds a non-empty DLL
                // path.
                return !string.IsNullOrEmpty(this.ReadRegistryString(RegistryHive.ClassesRoot, this.ClsidKey, null));
            }
        }

        /// <summary>
        /// Gets or sets whether the profiler has been links properly with CodeWeaver.
        /// </summary>
        public override bool IsLinked
        {
            get
            {
                // Linked is judged only by the presence of the saved original. The default value
                // is not compared against the weaver path.
                return !string.IsNullOrEmpty(this.ReadRegistryString(RegistryHive.ClassesRoot, this.ClsidKey, HijackeeValueName));
            }
            set
            {
                if (value)
                {
                    this.HijackRegistration();
                }
                else
                {
                    this.RestoreRegistration();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current OS version is supported or IS only or IS32 an IS64.
        /// </summary>
        public override bool IsSupported
        {
            get
            {
                // A 64-bit entry is offered only when JustMockOptionsHelper.IsWoW64 is true.
                // 32-bit entries are always supported.
                return !this.Is64Bit || JustMockOptionsHelper.IsWoW64;
            }
        }

        internal string OriginalServerDll
        {
            get
            {
                // While linked, the default value points at the weaver, so the saved value is the
                // real server. When not linked, the default value is the real server.
                var saved = this.ReadRegistryString(RegistryHive.ClassesRoot, this.ClsidKey, HijackeeValueName);
                if (!string.IsNullOrEmpty(saved))
                {
                    return saved;
                }

                return this.ReadRegistryString(RegistryHive.ClassesRoot, this.ClsidKey, null);
            }
        }

        private void HijackRegistration()
        {
            // Restoring first makes relinking repeatable. Without it, a second hijack would save
            // the weaver path as the "original".
            this.RestoreRegistration();

            var regKey = this.ClsidKey;

            // HACK: deal with finding the 64 bit dll path
            var weaverDllPath = this.Is64Bit ? GetWeaverDll64Path() : GetWeaverDll32Path();

            var currentServerDll = this.ReadRegistryString(RegistryHive.ClassesRoot, regKey, null);
            // Nothing is written when no server is registered, so IsLinked stays false for such a
            // profiler.
            if (!string.IsNullOrEmpty(currentServerDll))
            {
                // The original is saved before the default value is overwritten, so it can still
                // be recovered if the second write fails.
                this.WriteRegistryString(RegistryHive.ClassesRoot, regKey, HijackeeValueName, currentServerDll);
                this.WriteRegistryString(RegistryHive.ClassesRoot, regKey, null, weaverDllPath);
            }
        }

        private void RestoreRegistration()
        {
            var regKey = this.ClsidKey;
            var hijackee = this.ReadRegistryString(RegistryHive.ClassesRoot, regKey, HijackeeValueName);
            if (!string.IsNullOrEmpty(hijackee))
            {
                this.WriteRegistryString(RegistryHive.ClassesRoot, regKey, null, hijackee);
                // Deleting the saved value is what turns IsLinked back to false.
                this.DeleteRegistryValue(RegistryHive.ClassesRoot, regKey, HijackeeValueName);
            }
        }

        private static string GetWeaverDll32Path()
        {
            // find the file
            var path = RegistryHelper.ReadRegistryString32(RegistryHive.ClassesRoot, string.Format(@"CLSID\{0}\InprocServer32", ProfilerConstants.ProfilerGuid.ToString("B")), null);
            // If the weaver has no 32-bit CLSID registration, the DLL in the "32" folder next to
            // this assembly is used instead.
            if (string.IsNullOrEmpty(path))
            {
                // try ourselves
                path = Path.Combine(Path.GetDirectoryName(typeof(RegistryHelper).Assembly.Location), @"32\Telerik.CodeWeaver.Profiler.dll");
            }

            return path;
        }

        private static string GetWeaverDll64Path()
        {
            // find the file
            var path = RegistryHelper.ReadRegistryString64(RegistryHive.ClassesRoot, string.Format(@"CLSID\{0}\InprocServer32", ProfilerConstants.ProfilerGuid.ToString("B")), null);
            if (string.IsNullOrEmpty(path))
            {
                // try ourselves
                path = Path.Combine(Path.GetDirectoryName(typeof(RegistryHelper).Assembly.Location), @"64\Telerik.CodeWeaver.Profiler.dll");
            }

            return path;
        }
    }
}
