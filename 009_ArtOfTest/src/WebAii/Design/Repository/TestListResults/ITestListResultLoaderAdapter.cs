/*
 * Downloads the results behind one header id from the given storage type and turns them into
 * TestResult objects, using the job parameters.
 */
using System.Threading.Tasks;
using ArtOfTest.WebAii.Design.Execution;

namespace ArtOfTest.WebAii.Design.Repository.TestListResults
{
    public interface ITestListResultLoaderAdapter
    {
        Task<System.Collections.Generic.IEnumerable<TestResult>> DownloadAndTransformResultsAsync(Telerik.TestStudio.Shared.Storage.StorageType storageType, TestListResultDataBusParams job, System.Guid headerId);
    }
}
