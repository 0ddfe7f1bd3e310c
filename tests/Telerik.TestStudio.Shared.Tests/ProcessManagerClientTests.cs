using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using SchedulingServices.StandIn;
using Telerik.TestStudio.Shared.Communication.Enums;
using Telerik.TestStudio.Shared.Communication.Transports;
using Xunit;

namespace Telerik.TestStudio.Shared.Tests
{
    public class ProcessManagerClientTests : IDisposable
    {
        private readonly TempFolder _folder = new TempFolder();
        private readonly ProcessManagerServer _server;

        public ProcessManagerClientTests()
        {
            var executor = Path.Combine(_folder.Path, "runner.exe");
            File.WriteAllText(executor, "");
            _server = new ProcessManagerServer("machine-a", executor, Path.Combine(_folder.Path, "missing-profiler.exe"));
        }

        public void Dispose()
        {
            _server.Dispose();
            _folder.Dispose();
        }

        // Job: the controller starts first, then an agent that connects back to it; status lists
        // both and a kill by id stops one.
        [Fact]
        public async Task StartsControllerAndAgentAndKillsByProcessId()
        {
            var client = Clients.ProcessManager(_server.Uri);

            var controller = await client.StartControllerAsync();
            var agent = await client.StartAgentAsync(controller.Uri);
            var status = await client.GetStatusAsync();

            Assert.Equal(new[] { "Agent", "Controller" }, status.Processes.Select(p => p.ShortName).OrderBy(n => n));
            Assert.Equal("Controller", await Clients.ProcessManager(controller.Uri).Ping());
            Assert.True(await client.KillChildProcessByShortNameAsync(agent.ProcessId));
            Assert.False(await client.KillChildProcessByShortNameAsync(agent.ProcessId));
            Assert.Equal(controller.ProcessId, Assert.Single((await client.GetStatusAsync()).Processes).ProcessId);
        }

        [Fact]
        public async Task AgentNeedsAReachableController()
        {
            var client = Clients.ProcessManager(_server.Uri);

            await Assert.ThrowsAsync<HttpRequestException>(() => client.StartAgentAsync(Clients.DeadUri()));
            Assert.Empty((await client.GetStatusAsync()).Processes);
        }

        [Fact]
        public async Task ProgramPathsAreFileUrisOfExistingPrograms()
        {
            var client = Clients.ProcessManager(_server.Uri);

            Assert.Equal(Path.Combine(_folder.Path, "runner.exe"), (await client.GetRemoteRunnerPathAsync()).LocalPath);
            await Assert.ThrowsAsync<HttpRequestException>(() => client.GetProfilerPathAsync());
        }

        [Fact]
        public async Task CalibrationAndRestoreSetTheInstalledBrowsersOnly()
        {
            _server.AddBrowser((int)BrowserType.Chrome, "120");
            _server.AddBrowser((int)BrowserType.Firefox, "115");
            var client = Clients.ProcessManager(_server.Uri);

            var calibrated = await client.CalibrateMachineBrowsersAsync(new[] { BrowserType.Chrome, BrowserType.Safari });
            Assert.Equal(new[] { true, false }, calibrated.Select(b => b.IsConfigured));
            Assert.Equal(new[] { BrowserType.Chrome, BrowserType.Firefox }, (await client.RefreshMachineBrowsersStatusAsync()).Select(b => b.Type).ToArray());

            var restored = await client.RestoreMachineBrowsersConfigurationAsync(new[] { BrowserType.GoogleChrome });
            Assert.All(restored, b => Assert.False(b.IsConfigured));
        }

        [Fact]
        public async Task MachineSettingsAreKept()
        {
            _server.AddResolution(1920, 1080);
            _server.DialogMatchUpdateAvailable = true;
            var client = Clients.ProcessManager(_server.Uri);

            Assert.True((await client.EnableKeepMachineAwakeAsync()).Success);
            Assert.True(_server.KeepAwake);
            await client.DisableKeepMachineAwakeAsync();
            Assert.False(_server.KeepAwake);
            await client.EnableSessionReconnectAsync();
            Assert.True(_server.SessionReconnect);
            await client.DisableSessionReconnectAsync();
            Assert.False(_server.SessionReconnect);

            var supported = Assert.Single(await client.GetDisplayResolutionsAsync());
            Assert.Equal("1920x1080", supported.ToString());
            Assert.True((await client.SetDisplayResolutionPreferenceAsync(new DisplayResolutionPreference(true, supported))).Success);
            var refused = await client.SetDisplayResolutionPreferenceAsync(new DisplayResolutionPreference(true, new DisplayResolution(640, 480)));
            Assert.False(refused.Success);
            Assert.Contains("640x480", refused.Message);
            Assert.Equal("1920x1080", _server.CurrentResolution);

            Assert.True(await client.RefreshDialogMatchAssemblyInfoAsync());
            Assert.True(await client.UpdateDialogMatchAssemblyAsync());
            Assert.False(await client.UpdateDialogMatchAssemblyAsync());
            Assert.False(await client.RefreshDialogMatchAssemblyInfoAsync());
        }
    }

    // The calls every service client shares (BaseCommunicationLayer).
    public class BaseCommunicationLayerTests
    {
        [Fact]
        public async Task PingVersionLogAndExit()
        {
            using (var server = new ServiceServer("Controller"))
            {
                var client = Clients.ProcessManager(server.Uri);

                Assert.Equal("Controller", await client.Ping());
                var version = typeof(ServiceServer).Assembly.GetName().Version;
                Assert.Equal(version.ToString(), (await client.GetVersion()).ToString());

                Assert.True(await client.LogEnabled());
                var logFile = await client.GetShadowCopiedLogFileName();
                Assert.Contains("GET /ping", File.ReadAllText(logFile));
                File.Delete(logFile);
                await client.DisableLog();
                await client.ClearLog();
                Assert.False(await client.LogEnabled());
                Assert.Equal(0, await client.LogSize());
                await client.EnableLog();
                await client.Ping();
                Assert.True(await client.LogSize() > 0);

                Assert.True(await client.ExitProcess());
                for (int i = 0; i < 50 && server.IsRunning; i++)
                {
                    await Task.Delay(20);
                }
                Assert.False(server.IsRunning);
            }
        }

        [Theory]
        [InlineData("http://127.0.0.1:9/", true)]
        [InlineData("relative/path", false)]
        public void ValidateUriAcceptsOnlyAbsoluteAddresses(string uri, bool valid)
        {
            string error;
            var client = Clients.ProcessManager(new Uri("http://127.0.0.1:9/"));

            Assert.Equal(valid, client.ValidateUri(new Uri(uri, UriKind.RelativeOrAbsolute), out error));
            Assert.Equal(valid, error == string.Empty);
        }

        // Job: a client whose service is not there fails with the transport's error.
        [Fact]
        public async Task ClientsFailWhereNothingAnswers()
        {
            var dead = Clients.DeadUri();

            await Assert.ThrowsAsync<HttpRequestException>(() => Clients.ProcessManager(dead).GetStatusAsync());
            await Assert.ThrowsAsync<HttpRequestException>(() => Clients.ExecutionManager(dead).GetAllDronesAsync());
        }
    }
}
