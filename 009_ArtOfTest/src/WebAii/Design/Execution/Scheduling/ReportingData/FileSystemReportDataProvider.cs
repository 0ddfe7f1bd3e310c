/*
 * Collects the current project's run results that are not marked as cloud results and whose start
 * time falls in a date range. Results with no test counts are downloaded before they are returned.
 */
using ArtOfTest.WebAii.Design.ProjectModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling.ReportingData
{
    public class FileSystemReportDataProvider : ReportingDataProviderBase
    {
        public const string FileSystemKey = "FileSystemReportDataProvider";

        protected override void InitializeProvider()
        {
        }

        public override IList<LightRunResult> Load(DateTime fromDate, DateTime toDate)
        {
            var resultBag = new ConcurrentBag<LightRunResult>();
            var loadingTasks = new List<Task>();

            // Start times are compared in local time, fromDate against the full time and toDate
            // against the date only, so a toDate of 10 March at midnight still includes a run
            // started at 15:00 that day.
            foreach (var resultNode in Orchestrator.Current.Project.RootNode.Results.ResultNodes.Where(x => x.LightRunResult.StartTime.ToLocalTime() >= fromDate && x.LightRunResult.StartTime.ToLocalTime().Date <= toDate && !x.LightRunResult?.IsCloudResult == true))
            {
                if (resultNode.LightRunResult.AllCount == 0)
                {
                    // Downloads run on the thread pool and add to the bag from their
                    // continuations, which is why a ConcurrentBag is used; the result order is not
                    // kept.
                    loadingTasks.Add(Task.Run(async () => await resultNode.DownloadResultAsync(false)).ContinueWith(task =>
                    {
                        resultNode.LightRunResult.Initialize(true, task.Result);
                        resultBag.Add(resultNode.LightRunResult);
                    }));
                    continue;
                }

                if (!resultNode.LightRunResult.IsTestResultsDataLoaded)
                {
                    // Results that have counts but no loaded test data are initialized without
                    // downloaded data.
                    resultNode.LightRunResult.Initialize(true, null);
                }

                resultBag.Add(resultNode.LightRunResult);
            }

            // A failed download makes task.Result throw in its continuation, and WaitAll then
            // throws an AggregateException.
            Task.WaitAll(loadingTasks.ToArray());
            return resultBag.ToList();
        }

        public override bool IsInitialized => true;

        public override string Key => FileSystemKey;
    }
}
