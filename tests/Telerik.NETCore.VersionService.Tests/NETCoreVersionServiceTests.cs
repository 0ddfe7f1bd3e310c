using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using Telerik.NETCore.VersionService;
using Telerik.NETCore.VersionService.Helpers;
using Xunit;

namespace Telerik.NETCore.VersionService.Tests
{
    public class NETCoreVersionServiceTests : IDisposable
    {
        private readonly DirectoryInfo runtimes = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "NETCoreVersionServiceTests-" + Guid.NewGuid().ToString("N")));

        private class Runtimes : IFileOperator
        {
            public DirectoryInfo Root;
            public bool CheckDirectoryExists(string directoryName) { return this.Root != null; }
            public DirectoryInfo[] GetDirectories(DirectoryInfo directoryInfo) { return this.Root.GetDirectories(); }
        }

        private class Sdks : IRegistryOperator
        {
            public Func<IList<string>> Names;
            public IList<string> GetValueNames(string registryKeyPath) { return this.Names(); }
        }

        public void Dispose()
        {
            this.runtimes.Delete(true);
        }

        private void AddRuntime(string name, bool withRuntimeFile = true)
        {
            var folder = this.runtimes.CreateSubdirectory(name);
            if (withRuntimeFile)
                File.WriteAllText(Path.Combine(folder.FullName, "System.Runtime.dll"), "");
        }

        [Fact]
        public void GetSupportedVersions_KeepsRuntimesAndSdksWithinTheIdeBounds()
        {
            this.AddRuntime("3.1.2-preview");
            this.AddRuntime("1.1.0");
            this.AddRuntime("6.0.1");
            this.AddRuntime("3.0.0", withRuntimeFile: false);
            this.AddRuntime("v3.1.0");
            var sdks = new Sdks { Names = () => new List<string> { "5.0.100-rc.1", "2.1.500", "-1.0.0", "junk" } };

            var service = new NETCoreVersionService("16.0", new Runtimes { Root = this.runtimes }, sdks);

            Assert.Equal(new[] { new Version(3, 1, 2), new Version(5, 0, 100), new Version(2, 1, 500) }, service.GetSupportedVersions().ToArray());
        }

        [Fact]
        public void GetSupportedVersions_ErrorPaths()
        {
            var none = new Runtimes();

            Assert.Throws<KeyNotFoundException>(() => new NETCoreVersionService("14.0", none, new Sdks { Names = () => new List<string> { "3.1.100" } }).GetSupportedVersions().ToList());
            Assert.Empty(new NETCoreVersionService("17.0", none, new Sdks { Names = () => { throw new SecurityException(); } }).GetSupportedVersions());
            var denied = Assert.Throws<UnauthorizedAccessException>(() => new NETCoreVersionService("17.0", none, new Sdks { Names = () => { throw new UnauthorizedAccessException("inner"); } }).GetSupportedVersions());
            Assert.Equal("The caller does not have the required permission to access the NuGet repository registry key.", denied.Message);
        }
    }
}
