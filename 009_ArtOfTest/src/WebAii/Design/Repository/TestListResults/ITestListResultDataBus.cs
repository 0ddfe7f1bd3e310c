/*
 * Reads and writes test list results for the storage backend named by StorageType. A result header
 * transport is uploaded, listed per project or fetched by id. The run results and performance
 * results behind a header are downloaded by header id, with cancellation.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Repository.TestListResults
{
	public interface ITestListResultDataBus
	{
		Telerik.TestStudio.Shared.Storage.StorageType StorageType { get; }

		Task UploadTestListResultAsync(TestListResultTransport transport);
		Task<IQueryable<IStorageDocument<TestListResultTransport>>> DownloadTestListResultsForProjectAsync(Guid projectId);
		/// <summary>
		/// attachmentSettings defaults to null when omitted.
		/// </summary>
		Task<IQueryable<IStorageDocument<RunResult>>> DownloadRunResultsAsync(
            Guid headerId, CancellationToken token,
			IAttachmentDownloadSettings attachmentSettings = null);
		Task<IStorageDocument<TestListResultTransport>> DownloadTestListResultAsync(Guid transportID, CancellationToken token);
		Task<IQueryable<IStorageDocument<ResultsFileXmlRoot>>> DownloadPerfResultAsync(Guid headerId, CancellationToken token);
		/// <summary>
		/// Deletes by a string header id, whereas the downloads take the header id as a Guid.
		/// </summary>
		Task DeleteTestListResult(string headerId);
    }
}
