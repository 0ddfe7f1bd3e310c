using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Telerik.TestStudio.Scheduling.ConfigMigrator;
using Xunit;

namespace Telerik.TestStudio.Scheduling.ConfigMigrator.Tests
{
    // Mono keeps HKLM in the folder named by MONO_REGISTRY_PATH, read when the registry is first used: a temp
    // folder here, so the machine's registry is left alone.
    public sealed class TempRegistry : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "ConfigMigratorRegistry-" + Guid.NewGuid().ToString("N"));

        public TempRegistry()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", this.root);
        }

        public void Dispose()
        {
            if (Directory.Exists(this.root))
                Directory.Delete(this.root, true);
        }
    }

    public class ProgramTests : IClassFixture<TempRegistry>, IDisposable
    {
        private const string OldRoot = @"SOFTWARE\Telerik\WebUITestStudio";

        // The program names the folder with a backslash, as Windows writes it.
        private readonly string newConfig = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            @"Telerik\Configs", "Telerik.TestStudio.Scheduling.WindowsService.exe.Config");

        private readonly string binPath = Path.Combine(Path.GetTempPath(), "ConfigMigratorTests-" + Guid.NewGuid().ToString("N"));

        // The common application-data folder can't be moved (/usr/share under Mono): the configs folder is
        // removed again when the test made it.
        private readonly bool configsFolderExisted;

        public ProgramTests()
        {
            this.configsFolderExisted = Directory.Exists(Path.GetDirectoryName(this.newConfig));
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(OldRoot, false);
            File.Delete(this.newConfig);
            if (!this.configsFolderExisted && Directory.Exists(Path.GetDirectoryName(this.newConfig)))
                Directory.Delete(Path.GetDirectoryName(this.newConfig), true);
            if (Directory.Exists(this.binPath))
                Directory.Delete(this.binPath, true);
        }

        private static void RunMain()
        {
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });
        }

        [Fact]
        public void OldConfigFromRegistry_IsRenamedAndMovedToCommonAppData()
        {
            Directory.CreateDirectory(this.binPath);
            string oldConfig = Path.Combine(this.binPath, "Telerik.WebUITestStudio.Scheduling.WindowsService.exe.Config");
            File.WriteAllText(oldConfig, "<add value=\"Telerik.WebUITestStudio.Scheduling\" />");
            using (var key = Registry.LocalMachine.CreateSubKey(OldRoot))
                key.SetValue("BinPath", this.binPath);
            RunMain();

            Assert.Equal("<add value=\"Telerik.TestStudio.Scheduling\" />", File.ReadAllText(this.newConfig));
            Assert.False(File.Exists(oldConfig));
        }

        [Fact]
        public void NoOldConfig_WritesNothing()
        {
            // A registry key without BinPath counts as not found, like no key at all.
            Registry.LocalMachine.CreateSubKey(OldRoot).Close();

            RunMain();

            Assert.False(File.Exists(this.newConfig));
        }
    }
}
