/*
 * Declares a gateway that moves project artifacts to and from a document store. Typed UploadAsync
 * overloads push projects, tests, test lists, run results, performance results, report definitions
 * and test list result headers. Download methods fetch these back wrapped as IStorageDocument.
 * Bulk reads return either an IQueryable that a caller can filter further, or an
 * IStorageCollection filled by the paged overloads using skip, take and sort.
 */
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Profiler;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ResultsServer;
using System;
using System.Linq;
using System.Threading.Tasks;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Repository
{
	public interface IRepositoryDataBus
	{
		IExtendedRepositoryFactory RepositoryFactory { get; set; }
		/// <summary>
		/// The project, test and test list overloads take, beside the value, an IStorageDocument of
		/// the same type named as its cached copy.
		/// </summary>
		Task UploadAsync(Project project, IStorageDocument<Project> cachedDocument);
		Task UploadAsync(TestBase test, IStorageDocument<TestBase> cachedDocument);
		Task UploadAsync(TestList testList, IStorageDocument<TestList> cachedDocument);
		/// <summary>
		/// newItemsOnly defaults to false when omitted.
		/// </summary>
		Task UploadAsync(RunResult runResult, bool newItemsOnly = false);
		Task UploadAsync(ResultsFileXmlRoot perfResult);
		Task UploadAsync(ReportDefinition reportDefinition);
		Task<IQueryable<IStorageDocument<Project>>> DownloadProjectsAsync();
		Task<IStorageDocument<Project>> DownloadProjectByIdAsync(string id);
		Task<IQueryable<IStorageDocument<TestBase>>> DownloadTestsAsync(Guid projectId);
		/// <summary>
		/// Takes the same project id as DownloadTestsAsync but is a separate query, named for
		/// leaving load tests out.
		/// </summary>
		Task<IQueryable<IStorageDocument<TestBase>>> DownloadTestsExcludingLoadAsync(Guid projectId);
		/// <summary>
		/// Returns LightTestTransport documents instead of full TestBase documents for the same
		/// project id.
		/// </summary>
		Task<IQueryable<IStorageDocument<LightTestTransport>>> DownloadLightTestsAsync(Guid projectId);
		Task<IQueryable<IStorageDocument<TestList>>> DownloadTestListsAsync(Guid projectId);
		Task<IQueryable<IStorageDocument<ResultsFileXmlRoot>>> DownloadPerfResultsAsync(Guid testId);
		/// <summary>
		/// Two overloads share this name, and all three paging parameters of the second are
		/// optional; a call with no arguments binds to this parameterless IQueryable one, because
		/// C# prefers the candidate that needs no defaults filled in.
		/// </summary>
		Task<IQueryable<IStorageDocument<TestListResultTransport>>> DownloadTopLevelTestListResults();
		/// <summary>
		/// skip, take and sort default to 0, 0 and null when omitted.
		/// </summary>
		Task<IStorageCollection<IStorageDocument<TestListResultTransport>>> DownloadTopLevelTestListResults(int skip = 0, int take = 0, string sort = null);
		Task<IStorageCollection<IStorageDocument<TestListResultTransport>>> DownloadTopLevelTestListResultsForTestList(Guid testListId, int skip = 0, int take = 0, string sort = null);
		/// <summary>
		/// Adds a fromStartDate to toStartDate range on top of the test list id and paging
		/// arguments, and returns light transports.
		/// </summary>
		Task<IStorageCollection<IStorageDocument<LightTestListResultTransport>>> DownloadTopLevelTestListResultsForTestListForPeriod(Guid testListId, DateTime fromStartDate, DateTime toStartDate, int skip = 0, int take = 0, string sort = null);
		/// <summary>
		/// Takes several test list ids and a start-date range, returns counter transports rather
		/// than results, and has no paging arguments.
		/// </summary>
		Task<IQueryable<IStorageDocument<RunResultCountersTransport>>> DownloadRunResultsCounters(Guid[] testListIds, DateTime fromStartDate, DateTime toStartDate);
		Task<IStorageCollection<IStorageDocument<LightRunResultTransport>>> DownloadLightRunResultsForTestListRun(Guid testListRunId, int skip = 0, int take = 0, string sort = null);
		Task<IStorageCollection<IStorageDocument<LightTestListResultTransport>>> DownloadLightTestListResultsForTestList(Guid testListId, int skip = 0, int take = 0, string sort = null);
		Task<IQueryable<IStorageDocument<TestListResultTransport>>> DownloadTopLevelTestListResultsPerProject(Guid projectId);
		/// <summary>
		/// Keyed by a dispatch group id, whereas DownloadLightRunResultsForTestListRun takes a test
		/// list run id.
		/// </summary>
		Task<IStorageCollection<IStorageDocument<RunResult>>> DownloadRunResultsForTestListRun(Guid dispatchGroupId, int skip = 0, int take = 0, string sort = null);
        Task<IStorageCollection<IStorageDocument<LightRunResultSingleTestTransport>>> DownloadSingleTestRunResultsForTestListRun(Guid dispatchGroupId, int skip = 0, int take = 0, string sort = null);
        /// <summary>
        /// Deletes by string id, whereas DeleteReportDefinition takes a Guid and returns a bool.
        /// </summary>
        Task DeleteTopLevelTestListResults(string id);
		Task<bool> DeleteReportDefinition(Guid definitionId);
		/// <summary>
		/// Looks a project up by Guid, whereas DownloadProjectByIdAsync takes a string id.
		/// </summary>
		Task<IStorageDocument<Project>> DownloadProjectByTestStudioIdAsync(Guid projectId);
		Task UploadAsync(TestListResultTransport testListRunHeader);
		Task<IStorageDocument<TestListResultTransport>> DownloadTopLevelTestListResult(Guid headerId);
		Task<IStorageDocument<TestBase>> DownloadTestByIdAsync(Guid testId);
		/// <summary>
		/// T must be a reference type implementing IDataTransport and does not appear among the
		/// parameters, so C# cannot infer it and callers must name it, as in
		/// DownloadMinimalTransportById&lt;SomeTransport&gt;(id).
		/// </summary>
		Task<IStorageDocument<MinimalTransport>> DownloadMinimalTransportById<T>(Guid id)
            where T : class, IDataTransport;
		/// <summary>
		/// Resolves a test id from a project id and a path string, and returns a TestIdTransport
		/// rather than the test.
		/// </summary>
		Task<IStorageDocument<TestIdTransport>> DownloadTestIdByPathAsync(Guid projectId, string path);
		Task<IStorageDocument<TestList>> DownloadTestListByIdAsync(Guid testListId);
		Task<IStorageCollection<IStorageDocument<LightTestListTransport>>> DownloadLightTestListsByProjectIdAsync(Guid projectId);
		/// <summary>
		/// Takes many test list ids in one call and returns their light transports as a collection.
		/// </summary>
		Task<IStorageCollection<IStorageDocument<LightTestListTransport>>> DownloadLightTestListsForTestListIds(
            Guid[] testListIds);
		Task<IStorageCollection<IStorageDocument<LightProjectTransport>>> DownloadLightProjectsAsync();
		Task<IStorageCollection<IStorageDocument<ReportDefinition>>> DownloadReportDefinitionsForProjectAsync(Guid projectId);
		Task<IStorageDocument<ReportDefinition>> DownloadReportDefinitionByIdAsync(
            Guid id);
	}
}
