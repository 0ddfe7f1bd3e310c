/*
 * Gathers RunResults for a project from local storage or from the cloud. It also loads the results
 * of one job run or of one dispatch group, and deletes a result. Cloud calls take
 * CloudStorageCredentials as a parameter rather than holding them.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.Interfaces.Storage;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.TestStudio.Shared.Storage.Cloud;

namespace ArtOfTest.WebAii.Design.Repository.TestListResults
{
    public interface ITestListResultCombinator
    {
        Task<IEnumerable<RunResult>> LoadLocalTestListResultsAsync(Project project);
        /// <summary>
        /// query defaults to null and is an optional filter expression over the stored test list
        /// result headers.
        /// </summary>
        Task<IEnumerable<RunResult>> LoadCloudTestListResultsAsync(CloudStorageCredentials creds, Project project, Expression<Func<IStorageDocument<TestListResultTransport>, bool>> query = null);
        Task<IEnumerable<RunResult>> LoadResultsForSingleJobRun(Job job, IEnumerable<Guid> explodedTransportIds,
			CancellationToken token);
        /// <summary>
        /// IsCloudResult and getAttachments are bool switches passed together with the cancellation
        /// token.
        /// </summary>
        Task<RunResult> LoadSingleResult(CloudStorageCredentials creds, Project project, Guid dispatchGroupId,
            bool IsCloudResult, CancellationToken token, bool getAttachments);

        Task DeleteResult(RunResult runResult, Project project, CloudStorageCredentials creds);
    }
}
