using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using SchedulingServices.StandIn;
using Telerik.TestStudio.Shared.Communication.Enums;
using Telerik.TestStudio.Shared.Communication.Exceptions;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage;
using Telerik.TestStudio.Shared.Storage.Cloud;
using Xunit;

namespace Telerik.TestStudio.Shared.Tests
{
    public class ExecutionManagerClientTests : IDisposable
    {
        private readonly StorageServiceServer _storage = new StorageServiceServer("3.6.0");
        private readonly ExecutionManagerServer _server;
        private readonly ProcessManagerServer _machine = new ProcessManagerServer("machine-a", null, null);

        public ExecutionManagerClientTests()
        {
            _server = new ExecutionManagerServer(_storage.Uri);
        }

        public void Dispose()
        {
            _server.Dispose();
            _machine.Dispose();
            _storage.Dispose();
        }

        private static ProcessManagerReport Report(string name, Uri host) =>
            new ProcessManagerReport { MachineDetail = new MachineDetail { MachineName = name }, HostAddress = host };

        [Fact]
        public async Task MachinesReportAndShutDown()
        {
            var client = Clients.ExecutionManager(_server.Uri);

            Assert.True(await client.ReportProcessManagerToExecutionManager(Report("machine-a", _machine.Uri)));
            Assert.True(await client.ReportProcessManagerToExecutionManager(Report("machine-b", Clients.DeadUri())));
            Assert.True(await client.ReportProcessManagerShutdown("machine-b"));
            Assert.False(await client.ReportProcessManagerShutdown("machine-c"));

            Assert.Equal(MachineState.Dead, (await client.GetAllDronesAsync())["machine-b"].State);
            var available = await client.GetAvailableDronesAsync();
            Assert.Equal("machine-a", Assert.Single(available).Key);
            Assert.Equal(_machine.Uri, (await client.GetDroneAsync("machine-a")).HostAddress);
            await Assert.ThrowsAsync<HttpRequestException>(() => client.GetDroneAsync("machine-c"));
        }

        // Job: a test list run is queued, shows as a running job run, is updated and aborted.
        [Fact]
        public async Task QueuesUpdatesAndAbortsJobs()
        {
            var client = Clients.ExecutionManager(_server.Uri);
            var job = new Job { TestList = "Smoke", TestListId = Guid.NewGuid(), Path = "Smoke.aiilist", PathType = PathType.RelativeToProjectOnDisk };

            await Assert.ThrowsAsync<NoDronesRegisteredException>(() => client.QueueJobRun(job));
            await client.ReportProcessManagerToExecutionManager(Report("machine-a", _machine.Uri));

            job.Id = (await client.QueueJobRun(job)).Value;
            var other = (await client.QueueJobRun(new Job { TestList = "Nightly" })).Value;
            Assert.True(await client.HasJobRunsAsync());
            Assert.True((await client.GetJobRunsAsync())[job.Id].MachineProcessesUsed.ContainsKey("machine-a"));
            Assert.Equal("Smoke.aiilist", (await client.GetJob(job.Id)).Path);

            job.Path = "Smoke2.aiilist";
            Assert.Equal(job.Id, await client.UpdateJobRun(job));
            Assert.Equal(new[] { "Smoke2.aiilist", null }, (await client.GetJobsAsync()).OrderBy(j => j.TestList == "Nightly").Select(j => j.Path));
            await Assert.ThrowsAsync<HttpRequestException>(() => client.UpdateJobRun(new Job { Id = Guid.NewGuid() }));

            Assert.Equal(new[] { job.Id }, (await client.AbortJobAsync(job.Id)).CancelledJobIds);
            Assert.Empty((await client.AbortJobAsync(job.Id)).CancelledJobIds);
            Assert.Equal(new[] { other }, (await client.AbortAllJobsAsync()).CancelledJobIds);
            Assert.False(await client.HasJobRunsAsync());
            await Assert.ThrowsAsync<HttpRequestException>(() => client.GetJob(Guid.NewGuid()));
        }

        [Fact]
        public async Task LicenceIsRefused()
        {
            Assert.False((await Clients.ExecutionManager(_server.Uri).GetLicensingInfo()).IsLicensed);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task EmailIsSetUpWhenAPluginCanSendEmail(bool configured)
        {
            using (var server = new ExecutionManagerServer(null, configured))
            {
                Assert.Equal(configured, await Clients.ExecutionManager(server.Uri).IsEmailSetUp());
            }
        }

        [Fact]
        public async Task StorageServiceIsAskedThroughTheExecutionManager()
        {
            var client = Clients.ExecutionManager(_server.Uri);

            Assert.Equal(_storage.Uri, await client.GetStorageServiceUriAsync());
            var status = await client.GetStorageServiceStatusAsync();
            Assert.Equal(MachineState.Alive, status.Status);
            Assert.Equal(DatabaseStatus.Online, status.DatabaseStatus);
            Assert.Equal("3.6.0", status.DatabaseVersion);
            Assert.Equal(typeof(StorageServiceServer).Assembly.GetName().Version.Major, (await client.GetStorageServiceVersionAsync()).Major);

            _storage.Dispose();
            await Assert.ThrowsAsync<StorageNotReachableException>(() => client.GetStorageServiceStatusAsync());
        }

        [Fact]
        public async Task StatusProviderMarksAnAnsweringStorageAlive()
        {
            var provider = new CloudStorageServiceStatusProvider(new PredefinedCloudStorageUriProvider(_storage.Uri));

            Assert.Equal(MachineState.Alive, (await provider.GetStatusAsync()).Status);
            Assert.Equal(typeof(StorageServiceServer).Assembly.GetName().Version.Minor, (await provider.GetVersionAsync()).Minor);
            await Assert.ThrowsAsync<HttpRequestException>(() => new CloudStorageServiceStatusProvider(new PredefinedCloudStorageUriProvider(Clients.DeadUri())).GetStatusAsync());
        }

        // Questions about one machine go to its process manager.
        [Fact]
        public async Task MachineQuestionsReachItsProcessManager()
        {
            _machine.AddBrowser((int)BrowserType.Edge, "118");
            _machine.DialogMatchUpdateAvailable = true;
            var client = Clients.ExecutionManager(_server.Uri);
            await client.ReportProcessManagerToExecutionManager(Report("machine-a", _machine.Uri));
            var controller = await Clients.ProcessManager(_machine.Uri).StartControllerAsync();

            Assert.Equal(controller.ProcessId, Assert.Single(await client.GetProcessesForMachineAsync("machine-a")).ProcessId);
            Assert.True(Assert.Single(await client.CalibrateMachineBrowsersAsync("machine-a", new[] { BrowserType.Edge })).IsConfigured);
            Assert.True(Assert.Single((await client.GetRefreshedAllMachinesBrowsersStatusAsync())["machine-a"]).IsConfigured);
            Assert.False(Assert.Single(await client.RestoreMachineBrowsersConfigurationAsync("machine-a", new[] { BrowserType.Edge })).IsConfigured);
            Assert.False(Assert.Single(await client.GetRefreshedMachineBrowsersStatusAsync("machine-a")).IsConfigured);

            Assert.True((await client.RefreshAllMachinesDialogMatchAssemblyInfoAsync())["machine-a"]);
            Assert.True(await client.UpdateMachineDialogMatchAssemblyAsync("machine-a"));
            Assert.False(await client.RefreshMachineDialogMatchAssemblyInfoAsync("machine-a"));
        }

        [Fact]
        public async Task MachineWhoseProcessManagerIsGoneBecomesUnreachable()
        {
            var client = Clients.ExecutionManager(_server.Uri);
            await client.ReportProcessManagerToExecutionManager(Report("machine-b", Clients.DeadUri()));

            await Assert.ThrowsAsync<HttpRequestException>(() => client.GetProcessesForMachineAsync("machine-b"));
            Assert.Equal(MachineState.Unreachable, (await client.GetDroneAsync("machine-b")).State);
            Assert.Empty(await client.GetAvailableDronesAsync());
        }
    }
}
