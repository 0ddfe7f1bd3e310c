using System.Configuration;
using Microsoft.Win32;

namespace Telerik.JustMock.Configuration.Profilers
{
    /// <summary>
    /// Represents a chained profiler element that registers CodeWeaver as an integration component.
    /// </summary>
    internal class TransparentIntegrator : ChainedProfilerElement
    {
        /// <summary>
        /// Gets whether the chained profiler is installed on this system.
        /// </summary>
        public override bool IsInstalled
        {
            // Always installed, because integration only writes values of its own.
            get { return true; }
        }

        /// <summary>
        /// Gets the registry key under the HKLM tree where the integration component (CodeWeaver) is registered in.
        /// </summary>
        [ConfigurationProperty("key")]
        public string TransparentIntegrationKey
        {
            get
            {
                return (string)this["key"];
            }

            set
            {
                this["key"] = value;
            }
        }

        /// <summary>
        /// Gets the registry value name under the key which registers CodeWeaver in HKLM.
        /// </summary>
        [ConfigurationProperty("valueName")]
        public string TransparentIntegrationValueName
        {
            get
            {
                return (string)this["valueName"];
            }

            set
            {
                this["valueName"] = value;
            }
        }

        /// <summary>
        /// Gets value name which stores an additional component for the 32-bit process tree under the parent key stored in ComServerRegistrationHijacker.
        /// </summary>
        [ConfigurationProperty("valuePath32Name")]
        public string TransparentIntegrationValuePath32Name
        {
            get
            {
                return (string)this["valuePath32Name"];
            }

            set
            {
                this["valuePath32Name"] = value;
            }
        }

        /// <summary>
        /// Gets value name which stores an additional component for the 64-bit process tree under the parent key stored in ComServerRegistrationHijacker.
        /// </summary>
        [ConfigurationProperty("valuePath64Name")]
        public string TransparentIntegrationValuePath64Name
        {
            get
            {
                return (string)this["valuePath64Name"];
            }

            set
            {
                this["valuePath64Name"] = value;
            }
        }

        /// <summary>
        /// Override of ConfigurationElement.PostDeserialize.
        /// </summary>
        protected override void PostDeserialize()
        {
            // Runs each time the element is loaded. A registration found in HKCU is rewritten into
            // HKLM.
            this.CleanUpHkcuRegistration();
            base.PostDeserialize();
        }

        /// <summary>
        /// Gets or sets whether the profiler has been links properly with CodeWeaver.
        /// </summary>
        public override bool IsLinked
        {
            get
            {
                // Linked is judged from HKLM only.
                return this.IsIntegrated(RegistryHive.LocalMachine);
            }

            set
            {
                if (value)
                {
                    this.EnableIntegration();
                }
                else
                {
                    this.DisableIntegration(RegistryHive.LocalMachine);
                }
            }
        }

        private void EnableIntegration()
        {
            // The HKCU GUID value is cleared first, so the registration lives only under HKLM.
            this.DisableIntegration(RegistryHive.CurrentUser);

            // key in CLSID registry where CodeWeaver can discover what decomprofilers to detect
            this.WriteRegistryString(RegistryHive.LocalMachine, this.TransparentIntegrationKey, this.TransparentIntegrationValueName, ProfilerConstants.ProfilerGuid.ToString("B"));

            // these are blank for 'Default' type of transparent integration, set them wloeky otherwise
            if (!string.IsNullOrEmpty(this.TransparentIntegrationValuePath32Name))
            {
                this.WriteRegistryString(RegistryHive.LocalMachine, this.TransparentIntegrationKey, this.TransparentIntegrationValuePath32Name, this.GetCodeWeaverPath(true));
            }

            if (!string.IsNullOrEmpty(this.TransparentIntegrationValuePath64Name))
            {
                this.WriteRegistryString(RegistryHive.LocalMachine, this.TransparentIntegrationKey, this.TransparentIntegrationValuePath64Name, this.GetCodeWeaverPath(false));
            }
        }

        private void DisableIntegration(RegistryHive hive)
        {
            // remove chain profiler server guid fakeout
            this.DeleteRegistryValue(hive, this.TransparentIntegrationKey, this.TransparentIntegrationValueName);

            // remove codeweaver paths
            if (!string.IsNullOrEmpty(this.TransparentIntegrationValuePath32Name))
            {
                this.DeleteRegistryValue(RegistryHive.LocalMachine, this.TransparentIntegrationKey, this.TransparentIntegrationValuePath32Name);
            }

            if (!string.IsNullOrEmpty(this.TransparentIntegrationValuePath64Name))
            {
                this.DeleteRegistryValue(RegistryHive.LocalMachine, this.TransparentIntegrationKey, this.TransparentIntegrationValuePath64Name);
            }
        }

        private bool IsIntegrated(RegistryHive hive)
        {
            string path32 = null;
            if (!string.IsNullOrEmpty(this.TransparentIntegrationValuePath32Name))
            {
                path32 = this.ReadRegistryString(hive, this.TransparentIntegrationKey, this.TransparentIntegrationValuePath32Name);
            }

            string path64 = null;
            if (!string.IsNullOrEmpty(this.TransparentIntegrationValuePath64Name))
            {
                path64 = this.ReadRegistryString(hive, this.TransparentIntegrationKey, this.TransparentIntegrationValuePath64Name);
            }

            // The GUID must match the braced string exactly. A path value that is absent counts as
            // a match, but a present one must equal the current weaver path. So a changed
            // BinaryPath reads as unlinked.
            return
                this.ReadRegistryString(hive, this.TransparentIntegrationKey, this.TransparentIntegrationValueName) == ProfilerConstants.ProfilerGuid.ToString("B") &&
                (path32 == null || path32 == this.GetCodeWeaverPath(true)) &&
                (path64 == null || path64 == this.GetCodeWeaverPath(false));
        }

        private void CleanUpHkcuRegistration()
        {
            if (this.IsIntegrated(RegistryHive.CurrentUser))
            {
                // EnableIntegration clears the HKCU GUID value and writes the HKLM values.
                this.EnableIntegration();
            }
        }

        private string GetCodeWeaverPath(bool is32BitPath)
        {
            string path;
            using (var key = Registry.LocalMachine.OpenSubKey(@"Software\Telerik\JustMock"))
            {
                // Requires the "BinaryPath" value under HKLM\Software\Telerik\JustMock.
                path = (string)key.GetValue("BinaryPath");
            }

            // For example, a BinaryPath of "C:\B" gives
            // "C:\B\CodeWeaver\32\Telerik.CodeWeaver.Profiler.dll" for 32-bit.
            return System.IO.Path.Combine(path, System.IO.Path.Combine("CodeWeaver", is32BitPath ? "32" : "64", "Telerik.CodeWeaver.Profiler.dll"));
        }
    }
}
