using System;
using System.IO;
using Microsoft.Win32;

namespace Telerik.JustMock.Configuration.Profilers
{
    internal class TestDrivenNCoverHijacker : IChainedProfiler
    {
        /// <summary>
        /// Read and written under the 32-bit (Wow6432Node) branch of HKLM.
        /// </summary>
        private const string NCoverKey = @"SOFTWARE\Wow6432Node\MutantDesign\TestDriven.NET\NCover\1.5";
        private const string ProfilerProgIDKey = "ProfilerProgID";
        private const string ProfilerCLSIDKey = "ProfilerCLSID";
        private const string HijackedCLSIDKey = "JustMockHijacked_ProfilerCLSID";
        private const string HijackedProgIDKey = "JustMockHijacked_ProfilerProgID";

        private readonly CustomChainedProfiler config;

        public TestDrivenNCoverHijacker(CustomChainedProfiler config)
        {
            this.config = config;

            // When already linked, the redirect is rebuilt on construction: first restored, then
            // hijacked again.
            if (this.IsLinked)
            {
                this.RestoreTestDrivenNCover();
                this.HijackTestDrivenNCover();
            }
        }

        private string InstallDir
        {
            get
            {
                return this.config.ReadRegistryString(RegistryHive.LocalMachine, NCoverKey, "InstallDir");
            }
        }

        public bool IsInstalled
        {
            get
            {
                return !string.IsNullOrEmpty(this.InstallDir);
            }
        }

        public bool IsLinked
        {
            get
            {
                // Linked means the original CLSID has been saved under the hijacked value name.
                return !string.IsNullOrEmpty(this.config.ReadRegistryString(RegistryHive.LocalMachine, NCoverKey, HijackedCLSIDKey));
            }

            set
            {
                if (value)
                {
                    this.HijackTestDrivenNCover();
                }
                else
                {
                    this.RestoreTestDrivenNCover();
                }
            }
        }

        private ComServerRegistrationHijacker CreateNCover1Hijacker(string guid)
        {
            return new ComServerRegistrationHijacker { Name = "NCover 1.x", Product = "NCover 1.x", ProfilerGuid = new Guid(guid) };
        }

        private void HijackTestDrivenNCover()
        {
            // Restoring first puts the original CLSID and ProgID back, so the reads below see the
            // real values.
            this.RestoreTestDrivenNCover();

            var clsid = this.config.ReadRegistryString(RegistryHive.LocalMachine, NCoverKey, ProfilerCLSIDKey);
            var progid = this.config.ReadRegistryString(RegistryHive.LocalMachine, NCoverKey, ProfilerProgIDKey);

            // The && chain writes nothing further unless both values exist and both saves succeed.
            if (!string.IsNullOrEmpty(clsid) && !string.IsNullOrEmpty(progid) &&
                this.config.WriteRegistryString(RegistryHive.LocalMachine, NCoverKey, HijackedCLSIDKey, clsid) &&
                this.config.WriteRegistryString(RegistryHive.LocalMachine, NCoverKey, HijackedProgIDKey, progid))
            {
                // write the hijacked regshite
                clsid = new Guid(clsid).ToString("B");
                var clsidKey = @"Software\Classes\CLSID\" + clsid;

                // try to write the inprocserver and hope it peacefully resolves COM://CLSID elsewhere
                this.config.WriteRegistryString(RegistryHive.LocalMachine, clsidKey + @"\InprocServer32", null, Path.Combine(this.InstallDir, "CoverLib.dll"));
                this.config.WriteRegistryString(RegistryHive.LocalMachine, clsidKey + @"\InprocServer32", "ThreadingModel", "Both");

                // ensure it is not in HKCU
                this.config.DeleteRegistryKey(RegistryHive.CurrentUser, clsidKey);

                // also, add the compat layer prog id
                var progidKey = @"Software\Classes\" + progid;
                this.config.WriteRegistryString(RegistryHive.LocalMachine, progidKey, null, "NCover Profiler");
                this.config.WriteRegistryString(RegistryHive.LocalMachine, progidKey + @"\CLSID", null, clsid);

                // ensure not in HKCU
                this.config.DeleteRegistryKey(RegistryHive.CurrentUser, progidKey);

                // Add this new hijacker to go as step zero - that is, to create the new testdriven-ncover, fix its bootstrapping regissstration and hijakc it
                // so steps 2..10 work as planned when inserted into a pipe line
                this.CreateNCover1Hijacker(clsid).IsLinked = true;

                // now remove original testdriven.net ncover's registration
                this.config.DeleteRegistryValue(RegistryHive.LocalMachine, NCoverKey, ProfilerCLSIDKey);
                this.config.DeleteRegistryValue(RegistryHive.LocalMachine, NCoverKey, ProfilerProgIDKey);
            }
        }

        private void RestoreTestDrivenNCover()
        {
            // The CLSID and the ProgID are restored independently, so a half-finished hijack is
            // still undone.
            var clsid = this.config.ReadRegistryString(RegistryHive.LocalMachine, NCoverKey, HijackedCLSIDKey);
            if (!string.IsNullOrEmpty(clsid))
            {
                this.config.WriteRegistryString(RegistryHive.LocalMachine, NCoverKey, ProfilerCLSIDKey, clsid);
                this.config.DeleteRegistryValue(RegistryHive.LocalMachine, NCoverKey, HijackedCLSIDKey);

                // delete the crap from LOCAL_MACHINE (since local user is reset only during bootstrap)
                var clsidKey = @"Software\Classes\CLSID\" + clsid;
                this.config.DeleteRegistryKey(RegistryHive.CurrentUser, clsidKey);
                this.config.DeleteRegistryKey(RegistryHive.LocalMachine, clsidKey);
            }

            var progid = this.config.ReadRegistryString(RegistryHive.LocalMachine, NCoverKey, HijackedProgIDKey);
            if (!string.IsNullOrEmpty(progid))
            {
                this.config.WriteRegistryString(RegistryHive.LocalMachine, NCoverKey, ProfilerProgIDKey, progid);
                this.config.DeleteRegistryValue(RegistryHive.LocalMachine, NCoverKey, HijackedProgIDKey);

                // delete the crap from LOCAL_MACHINE (since local user is reset only during bootstrap)
                var clsidKey = @"Software\Classes\" + progid;
                this.config.DeleteRegistryKey(RegistryHive.LocalMachine, clsidKey);
                this.config.DeleteRegistryKey(RegistryHive.CurrentUser, clsidKey);
            }
        }
    }
}
