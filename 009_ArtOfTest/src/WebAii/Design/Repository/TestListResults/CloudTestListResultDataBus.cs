using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using Autofac;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Interfaces.Storage.Cloud;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage;

namespace ArtOfTest.WebAii.Design.Repository.TestListResults
{
    /// <summary>
    /// Moves test list results to and from the cloud storage service named by the job's credentials, through the
    /// cloud repositories ResultsModule registers ("CloudTestListResultTransport", "CloudRunResult", "CloudPerfResult")
    /// over one session. The repositories log a service they cannot reach and give nothing back.
    /// </summary>
    public class CloudTestListResultDataBus : ITestListResultDataBus
    {
        private readonly ILifetimeScope scope;
        private readonly IRunResultAttachmentsConverter attachmentsConverter;
        private readonly ICloudStorageSession session;

        public CloudTestListResultDataBus(TestListResultDataBusParams job, ILifetimeScope scope, IRunResultAttachmentsConverter attachmentsConverter)
        {
            this.scope = scope;
            this.attachmentsConverter = attachmentsConverter;
            this.session = job.Credentials.CreateStorageSession();
        }

        public StorageType StorageType
        {
            get { return StorageType.Cloud; }
        }

        public async Task UploadTestListResultAsync(TestListResultTransport transport)
        {
            await GetRepository<TestListResultTransport>("CloudTestListResultTransport")
                .Add(new StorageDocument<TestListResultTransport> { Data = transport });
        }

        public async Task<IQueryable<IStorageDocument<TestListResultTransport>>> DownloadTestListResultsForProjectAsync(Guid projectId)
        {
            return await GetRepository<TestListResultTransport>("CloudTestListResultTransport").All(d => d.Data.ProjectId == projectId);
        }

        /// <summary>
        /// The run results of the dispatch group. Asked to, each is fetched again with its attachments, which are
        /// turned into the result's data and, when asked, closed.
        /// </summary>
        public async Task<IQueryable<IStorageDocument<RunResult>>> DownloadRunResultsAsync(Guid headerId, CancellationToken token,
            IAttachmentDownloadSettings attachmentSettings = null)
        {
            var repository = GetRepository<RunResult>("CloudRunResult");
            var documents = await repository.All(d => d.Data.DispatchGroupId == headerId, token);
            if (attachmentSettings == null || !attachmentSettings.ShouldGetAttachments)
            {
                return documents;
            }

            var withAttachments = new List<IStorageDocument<RunResult>>();
            foreach (var document in documents)
            {
                var full = await repository.GetById(document.Id, token) ?? document;
                if (attachmentSettings.ShouldDeserializeAttachments)
                {
                    attachmentsConverter.ConvertAttachmentsIntoData(full);
                }

                if (attachmentSettings.ShouldCloseAttachmentStreams && full.Attachments != null)
                {
                    foreach (var attachment in full.Attachments.Where(a => a.StreamData != null))
                    {
                        attachment.StreamData.Dispose();
                    }
                }

                withAttachments.Add(full);
            }

            return withAttachments.AsQueryable();
        }

        public async Task<IStorageDocument<TestListResultTransport>> DownloadTestListResultAsync(Guid transportID, CancellationToken token)
        {
            return await GetRepository<TestListResultTransport>("CloudTestListResultTransport").GetSingle(d => d.Data.Id == transportID);
        }

        public async Task<IQueryable<IStorageDocument<ResultsFileXmlRoot>>> DownloadPerfResultAsync(Guid headerId, CancellationToken token)
        {
            return await GetRepository<ResultsFileXmlRoot>("CloudPerfResult").All(d => d.Data.DispatchGroupId == headerId, token);
        }

        /// <summary>
        /// Deletes the header stored under the document id and the run results of its dispatch group.
        /// </summary>
        public async Task DeleteTestListResult(string headerId)
        {
            var headers = GetRepository<TestListResultTransport>("CloudTestListResultTransport");
            var header = await headers.GetById(headerId);
            if (header == null)
            {
                return;
            }

            var runResults = GetRepository<RunResult>("CloudRunResult");
            foreach (var runResult in (await runResults.All(d => d.Data.DispatchGroupId == header.Data.Id)).ToList())
            {
                await runResults.Delete(runResult);
            }

            await headers.Delete(header);
        }

        private IStorageRepository<IStorageDocument<T>> GetRepository<T>(string name)
        {
            return scope.ResolveNamed<IStorageRepository<IStorageDocument<T>>>(name, new TypedParameter(typeof(ICloudStorageSession), session));
        }
    }
}
