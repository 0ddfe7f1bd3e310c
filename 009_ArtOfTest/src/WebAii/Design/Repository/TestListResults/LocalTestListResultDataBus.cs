using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using Autofac;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Local;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage;

namespace ArtOfTest.WebAii.Design.Repository.TestListResults
{
    /// <summary>
    /// Moves a project's test list results to and from its Results folder: each run (dispatch group) has a folder
    /// [project]\Results\TestList\[id] with its header [id].json and its run results (.aiiresult files). The
    /// repositories and path builders are the ones ResultsModule registers ("LocalTestListResultTransport",
    /// "LocalRunResult", keyed by the transport type). No performance results are kept locally.
    /// </summary>
    public class LocalTestListResultDataBus : ITestListResultDataBus
    {
        private static readonly string TestListResultsFolder = Path.Combine("Results", "TestList");

        private readonly TestListResultDataBusParams job;
        private readonly ILifetimeScope scope;

        public LocalTestListResultDataBus(TestListResultDataBusParams job, ILifetimeScope scope)
        {
            this.job = job;
            this.scope = scope;
        }

        public StorageType StorageType
        {
            get { return StorageType.Local; }
        }

        public async Task UploadTestListResultAsync(TestListResultTransport transport)
        {
            await GetTestListResultRepository().Add(new StorageDocument<TestListResultTransport> { Data = transport });
        }

        public async Task<IQueryable<IStorageDocument<TestListResultTransport>>> DownloadTestListResultsForProjectAsync(Guid projectId)
        {
            return await GetTestListResultRepository().All(d => d.Data != null && d.Data.ProjectId == projectId);
        }

        /// <summary>
        /// The run results in the run's folder; local results have no attachments to download.
        /// </summary>
        public async Task<IQueryable<IStorageDocument<RunResult>>> DownloadRunResultsAsync(Guid headerId, CancellationToken token,
            IAttachmentDownloadSettings attachmentSettings = null)
        {
            IStoragePathBuilder pathBuilder = scope.ResolveKeyed<IStoragePathBuilder>(typeof(RunResult),
                new NamedParameter("pathParts", new[] { job.ProjectPath, TestListResultsFolder, headerId.ToString() }));
            var repository = scope.ResolveNamed<IStorageRepository<IStorageDocument<RunResult>>>("LocalRunResult",
                new TypedParameter(typeof(IStoragePathBuilder), pathBuilder));
            return await repository.All(token);
        }

        public async Task<IStorageDocument<TestListResultTransport>> DownloadTestListResultAsync(Guid transportID, CancellationToken token)
        {
            return await GetTestListResultRepository().GetById(transportID.ToString());
        }

        public Task<IQueryable<IStorageDocument<ResultsFileXmlRoot>>> DownloadPerfResultAsync(Guid headerId, CancellationToken token)
        {
            return Task.FromResult(Enumerable.Empty<IStorageDocument<ResultsFileXmlRoot>>().AsQueryable());
        }

        /// <summary>
        /// Deletes the run's folder: its header and its run results.
        /// </summary>
        public async Task DeleteTestListResult(string headerId)
        {
            var header = new StorageDocument<TestListResultTransport> { Data = new TestListResultTransport { Id = new Guid(headerId) } };
            await GetTestListResultRepository().Delete(header);
        }

        private IStorageRepository<IStorageDocument<TestListResultTransport>> GetTestListResultRepository()
        {
            IStoragePathBuilder pathBuilder = scope.ResolveKeyed<IStoragePathBuilder>(typeof(TestListResultTransport),
                new NamedParameter("pathParts", new[] { job.ProjectPath, TestListResultsFolder }));
            return scope.ResolveNamed<IStorageRepository<IStorageDocument<TestListResultTransport>>>("LocalTestListResultTransport",
                new TypedParameter(typeof(IStoragePathBuilder), pathBuilder));
        }
    }
}
