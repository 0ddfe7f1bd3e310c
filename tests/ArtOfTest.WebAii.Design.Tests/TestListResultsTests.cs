using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Repository;
using ArtOfTest.WebAii.Design.Repository.TestListResults;
using Autofac;
using Autofac.Features.Indexed;
using Microsoft.Win32;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage;
using Telerik.TestStudio.Shared.Storage.Cloud;
using Telerik.TestStudio.Shared.Storage.Local;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// A project's test list results through the results' storage (ResultsModule): a run's header and its run results
    /// under Results/TestList are listed, combined into one run result and deleted; a cloud storage that cannot be
    /// reached gives none; a result file's light result reads its header.
    /// </summary>
    public class TestListResultsTests : IDisposable
    {
        private readonly string _project = Path.Combine(Path.GetTempPath(), "DesignTestListResults_" + Guid.NewGuid().ToString("N"));
        private readonly RegistryKey _key;
        private readonly object _binPath;
        private readonly IContainer _container;

        public TestListResultsTests()
        {
            Directory.CreateDirectory(_project);
            // The combinator looks for the load-test results' package under the install folder (BinPath), set here
            // to the project folder, which has no Plugins folder.
            _key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Telerik\TestStudio");
            _binPath = _key.GetValue("BinPath");
            _key.SetValue("BinPath", _project);
            var builder = new ContainerBuilder();
            builder.RegisterModule<ResultsModule>();
            _container = builder.Build();
        }

        public void Dispose()
        {
            if (_binPath == null)
                _key.DeleteValue("BinPath", false);
            else
                _key.SetValue("BinPath", _binPath);
            _key.Dispose();
            _container.Dispose();
            if (Directory.Exists(_project))
                Directory.Delete(_project, true);
        }

        [Fact]
        public async Task TestListRun_IsListed_Combined_AndDeleted()
        {
            var project = new Project(_project) { Id = Guid.NewGuid() };
            var header = new TestListResultTransport
            {
                Id = Guid.NewGuid(),
                ProjectId = project.Id,
                TestListName = "Smoke",
                StartTime = DateTime.UtcNow.AddMinutes(-5),
                EndTime = DateTime.UtcNow,
                IsFinished = true,
                IsPassed = true
            };
            var buses = _container.Resolve<IIndex<StorageType, Func<TestListResultDataBusParams, ITestListResultDataBus>>>();
            await buses[StorageType.Local](new TestListResultDataBusParams { ProjectPath = _project }).UploadTestListResultAsync(header);
            var files = new FileReaderWriterSync();
            var runResults = new LocalStorageRepository<IStorageDocument<RunResult>, RunResult>(files,
                new LocalRunResultPathBuilder(files, _project, Path.Combine("Results", "TestList"), header.Id.ToString()), () => new SerializerService());
            await runResults.Add(new StorageDocument<RunResult> { Data = new RunResult("Smoke") { Id = Guid.NewGuid(), DispatchGroupId = header.Id } });
            var combinator = _container.Resolve<ITestListResultCombinator>();

            RunResult listed = (await combinator.LoadLocalTestListResultsAsync(project)).Single();
            RunResult combined = await combinator.LoadSingleResult(null, project, header.Id, false, CancellationToken.None, false);

            Assert.Equal("Smoke", listed.Name);
            Assert.False(listed.IsCloudResult);
            Assert.Equal(header.Id.ToString(), listed.ResultsPath);
            Assert.True(combined.IsComplete);
            Assert.Equal(header.Id, combined.DispatchGroupId);

            await combinator.DeleteResult(listed, project, null);

            Assert.False(Directory.Exists(Path.Combine(_project, "Results", "TestList", header.Id.ToString())));
            Assert.Empty(await combinator.LoadLocalTestListResultsAsync(project));
        }

        [Fact]
        public async Task CloudStorageThatCannotBeReached_GivesNoResults()
        {
            var project = new Project(_project) { Id = Guid.NewGuid() };
            var creds = new CloudStorageCredentials(new Uri("http://127.0.0.1:9/"));
            var combinator = _container.Resolve<ITestListResultCombinator>();

            Assert.Empty(await combinator.LoadCloudTestListResultsAsync(creds, project));
            Assert.Null(await combinator.LoadSingleResult(creds, project, Guid.NewGuid(), true, CancellationToken.None, true));
        }

        [Fact]
        public void LightResultOfAResultFile_ReadsItsHeader_AndTheRunWhenAsked()
        {
            var run = new RunResult("Nightly") { Id = Guid.NewGuid(), EndTime = DateTime.UtcNow };
            run.GenerateResultSummary();
            run.SaveToResultFile(_project, false);

            var light = new LightRunResult(Path.Combine(_project, "Results", "Nightly.aiiresult"));

            Assert.Equal(run.Id, light.Id);
            Assert.Equal("Nightly", light.Name);
            Assert.True(light.IsPassed);
            Assert.False(light.IsRunResultLoaded);
            light.Initialize(true);
            Assert.True(light.IsTestResultsDataLoaded);
            Assert.Equal(run.Id, light.RunResult.Id);
        }
    }
}
