using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using LicenseWebService.StandIn;
using Xunit;

namespace DeactivateLicense.Tests
{
    // DeactivateLicense.exe runs as its own process under Mono: the user's licence store is a temp folder
    // (XDG_DATA_HOME), the event log is written to files (MONO_EVENTLOG_TYPE=local:...), and the licence web
    // service is the refusing stand-in on the address of App.config.
    public class DeactivateLicenseTests : IDisposable
    {
        private const string ServiceAddress = "http://127.0.0.1:47313/";
        private readonly string root = Path.Combine(Path.GetTempPath(), "deactivate-" + Guid.NewGuid().ToString("N"));

        private string UserStore
        {
            get { return Path.Combine(this.root, "data", "LicenseStore", "0bae4", "User"); }
        }

        private void AddLicense(string name, string text)
        {
            Directory.CreateDirectory(this.UserStore);
            File.WriteAllText(Path.Combine(this.UserStore, name + ".lic"), text);
        }

        private string[] RunAndReadEventLog()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeactivateLicense.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardError = true };
            start.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(this.root, "data");
            start.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + Path.Combine(this.root, "eventlog");
            using (Process process = Process.Start(start))
            {
                string errors = process.StandardError.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                Assert.True(process.ExitCode == 0, errors);
            }

            string log = Path.Combine(this.root, "eventlog", "Application");
            return Directory.Exists(log)
                ? Directory.GetFiles(log, "*.log").OrderBy(f => f).Select(File.ReadAllText).ToArray()
                : new string[0];
        }

        [Fact]
        public void Uninstalls_each_licence_and_logs_the_services_refusal_of_its_deactivation()
        {
            this.AddLicense("one", "ActivationKey=AAAAA-BBBBB-CCCCC-DDDDD-EEEEE\nIssueDate=2026-01-02T00:00:00.0000000Z\n");
            this.AddLicense("two", "ActivationKey=FFFFF-GGGGG-HHHHH-IIIII-JJJJJ\nIssueDate=2026-03-04T00:00:00.0000000Z\n");

            string[] entries;
            using (var service = new RefusingSoapService(ServiceAddress))
            {
                entries = this.RunAndReadEventLog();
                Assert.Equal(2, service.RequestCount);
            }

            Assert.Empty(Directory.GetFiles(this.UserStore));
            Assert.Equal(2, entries.Length);
            Assert.All(entries, entry =>
            {
                Assert.Contains("Source: Automation Design Canvas", entry);
                Assert.Contains("FaultException: " + RefusingSoapService.Refusal("DeactivateLicense"), entry);
            });
        }

        [Fact]
        public void A_store_failure_ends_the_run_with_one_log_entry_and_no_service_call()
        {
            // The licence that can't be read stops the walk before any licence is uninstalled.
            this.AddLicense("a-broken", "no values here\n");
            this.AddLicense("b-good", "ActivationKey=AAAAA-BBBBB-CCCCC-DDDDD-EEEEE\nIssueDate=2026-01-02T00:00:00.0000000Z\n");

            string[] entries;
            using (var service = new RefusingSoapService(ServiceAddress))
            {
                entries = this.RunAndReadEventLog();
                Assert.Equal(0, service.RequestCount);
            }

            Assert.Equal(2, Directory.GetFiles(this.UserStore).Length);
            Assert.Single(entries);
            Assert.Contains("KeyNotFoundException", entries[0]);
        }

        public void Dispose()
        {
            if (Directory.Exists(this.root))
            {
                Directory.Delete(this.root, true);
            }
        }
    }
}
