using System;
using System.IO;
using System.Reflection;
using ArtOfTest.Common.SourceControl;
using Microsoft.Win32;
using Xunit;

namespace Telerik.TestStudio.Plugins.Tests
{
    // The common library (ArtOfTest.WebAii) finds the plug-in through HKLM\SOFTWARE\Telerik\TestStudio\BinPath
    // and loads <BinPath>/Plugins/Telerik.TestStudio.Plugins.dll by reflection. Mono keeps HKLM in the folder
    // named by MONO_REGISTRY_PATH, which points at a temp folder before the registry is first used.
    public sealed class TempRegistry : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "plugins-" + Guid.NewGuid().ToString("N"));

        public TempRegistry()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(this.Root, "registry"));
        }

        public void Dispose()
        {
            Directory.Delete(this.Root, true);
        }
    }

    public class SourceControlPluginTests : IClassFixture<TempRegistry>, IDisposable
    {
        private readonly string binPath;

        public SourceControlPluginTests(TempRegistry registry)
        {
            this.binPath = Path.Combine(registry.Root, "bin-" + Guid.NewGuid().ToString("N"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Telerik\TestStudio"))
            {
                key.SetValue("BinPath", this.binPath);
            }
        }

        private void InstallPlugin()
        {
            string plugins = Path.Combine(this.binPath, "Plugins");
            Directory.CreateDirectory(plugins);
            foreach (string file in new[] { "Telerik.TestStudio.Plugins.dll", "TfsClient.StandIn.dll" })
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(plugins, file));
            }
        }

        // SourceControlFactory is internal to the common library.

        private static ISourceControl GetServer(out string error)
        {
            object[] args = { SourceControlType.TFS, null };
            Type factory = typeof(ISourceControl).Assembly.GetType("ArtOfTest.Common.SourceControl.SourceControlFactory", true);
            MethodInfo getServer = factory.GetMethod("GetServer", new[] { typeof(SourceControlType), typeof(string).MakeByRefType() });
            var server = (ISourceControl)getServer.Invoke(null, args);
            error = (string)args[1];
            return server;
        }

        // The form the project's source-control provider calls (009's TestStudioSourceControlProvider).
        private static ITestStudioSourceControl GetServer(out string error, Guid projectId, string repositoryPath)
        {
            object[] args = { SourceControlType.TFS, null, projectId, repositoryPath };
            Type factory = typeof(ISourceControl).Assembly.GetType("ArtOfTest.Common.SourceControl.SourceControlFactory", true);
            MethodInfo getServer = factory.GetMethod("GetServer", new[] { typeof(SourceControlType), typeof(string).MakeByRefType(), typeof(Guid), typeof(string) });
            var server = (ITestStudioSourceControl)getServer.Invoke(null, args);
            error = (string)args[1];
            return server;
        }

        private static ServerInfo GetServerInfo(string serverString)
        {
            Type factory = typeof(ISourceControl).Assembly.GetType("ArtOfTest.Common.SourceControl.SourceControlFactory", true);
            return (ServerInfo)factory.GetMethod("GetServerInfo").Invoke(null, new object[] { SourceControlType.TFS, serverString });
        }

        [Fact]
        public void The_common_library_loads_the_plugin_from_the_plugins_folder_by_reflection()
        {
            this.InstallPlugin();

            string error;
            ISourceControl server = GetServer(out error);

            Assert.Equal(string.Empty, error);
            Assert.Equal("ArtOfTest.Common.TFSClient.TFSServer", server.GetType().FullName);
            Assert.Equal("Telerik.TestStudio.Plugins", server.GetType().Assembly.GetName().Name);
            Assert.False(server.IsConnected);
            Assert.Null(server.BuildClientManager);
        }

        [Fact]
        public void Connecting_fails_with_the_reason_when_no_team_server_can_be_reached()
        {
            this.InstallPlugin();
            string error;
            ISourceControl server = GetServer(out error);
            ServerInfo info = GetServerInfo("http://127.0.0.1:8080/tfs");

            Assert.Equal("http://127.0.0.1:8080/tfs", info.ServerAddress);
            Assert.False(server.ConnectToServer(info));
            Assert.Equal("No team server can be reached from this machine.", server.ErrorMessage);
            Assert.False(server.IsConnected);
        }

        [Fact]
        public void The_project_provider_gets_the_plugin_server_and_connecting_it_asks_the_team_server()
        {
            this.InstallPlugin();
            string error;
            ITestStudioSourceControl server = GetServer(out error, Guid.NewGuid(), Path.Combine(this.binPath, "work"));

            Assert.Equal(string.Empty, error);
            Assert.Equal("ArtOfTest.Common.TFSClient.TFSServer", server.GetType().FullName);
            Assert.Equal(SourceControlType.TFS, server.ServerType);

            // as TestStudioSourceControlProvider.PrepareRepository connects it
            Assert.False(server.ConnectToServer(GetServerInfo("http://127.0.0.1:8080/tfs"), Path.Combine(this.binPath, "work"), true));
            Assert.Equal("No team server can be reached from this machine.", server.ErrorMessage);
            Assert.False(server.IsConnected);
        }

        [Fact]
        public void Without_the_plugin_file_the_common_library_reports_it_cannot_load_it()
        {
            string error;
            ISourceControl server = GetServer(out error);

            Assert.Null(server);
            Assert.Equal("Unable to load source control plugin.", error);
        }

        private class OtherRepository : IRepositoryInfo
        {
            public string Comment { get; set; }

            public string LocalPath { get; set; }

            public string Name { get; set; }

            public string RemotePath { get; set; }

            public IServerInfo ServerInfo { get { return null; } }

            public SourceControlType ServerType { get { return SourceControlType.None; } }
        }

        [Theory]
        [InlineData(true, typeof(InvalidOperationException), "Not connected to a Team Foundation Server")]
        [InlineData(false, typeof(ArgumentException), "Can only attach to Team Foundation Server repositories")]
        public void Repository_work_needs_a_team_server_repository_and_a_connection(bool teamServerRepository, Type exception, string message)
        {
            this.InstallPlugin();
            string error;
            ISourceControl server = GetServer(out error);
            var repository = teamServerRepository
                ? (IRepositoryInfo)Activator.CreateInstance(server.GetType().Assembly.GetType("ArtOfTest.Common.TFSClient.TFSRepositoryInfo"))
                : new OtherRepository();
            repository.LocalPath = Path.Combine(this.binPath, "work");
            repository.RemotePath = "$/Project/Tests";

            Exception thrown = Assert.Throws(exception, () => server.AttachToRepository(repository));
            Assert.Equal(message, thrown.Message);
        }

        public void Dispose()
        {
            if (Directory.Exists(this.binPath))
            {
                Directory.Delete(this.binPath, true);
            }
        }
    }
}
