using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using Telerik.TestStudio.Scheduling.ConfigMigrator;
using Xunit;

namespace Telerik.TestStudio.Scheduling.ConfigMigrator.Tests
{
    public class ProgramTests : IDisposable
    {
        private const string OldRoot = @"SOFTWARE\Telerik\WebUITestStudio";

        // The program names the folder with a backslash, as Windows writes it.
        private readonly string newConfig = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            @"Telerik\Configs", "Telerik.TestStudio.Scheduling.WindowsService.exe.Config");

        private readonly string binPath = Path.Combine(Path.GetTempPath(), "ConfigMigratorTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(OldRoot, false);
            File.Delete(this.newConfig);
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
