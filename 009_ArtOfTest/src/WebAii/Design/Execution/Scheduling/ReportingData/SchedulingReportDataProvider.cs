/*
 * Collects the current project's cloud run results within a date range, downloading each one that
 * has no test counts or no loaded test data. It reports itself as initialized only if the
 * scheduling service channel was open when it was built.
 */
using ArtOfTest.WebAii.Design.ProjectModel;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ArtOfTest.WebAii.Design.Execution.Scheduling.ReportingData
{
    public class SchedulingReportDataProvider : ReportingDataProviderBase
    {
        public const string SchedulingReportDataProviderKey = "SchedulingReportDataProvider";
        private bool isInitialized;

        protected override void InitializeProvider()
        {
            // Read once from the base constructor; the flag is not refreshed when the channel
            // later opens or closes.
            this.isInitialized = Communicator.IsSchedulingServiceChannelOpen;
        }

        public override IList<LightRunResult> Load(DateTime fromDate, DateTime toDate)
        {
            var resultBag = new ConcurrentBag<LightRunResult>();
            var loadingTasks = new List<Task>();

            // Uses the same local-time date rules as the file-system provider, but keeps only
            // nodes whose cloud flag is true.
            foreach (var resultNode in Orchestrator.Current.Project.RootNode.Results.ResultNodes.Where(x => x.LightRunResult.StartTime.ToLocalTime() >= fromDate && x.LightRunResult.StartTime.ToLocalTime().Date <= toDate && x.LightRunResult?.IsCloudResult == true))
            {
                if (resultNode.LightRunResult.AllCount == 0 || !resultNode.LightRunResult.IsTestResultsDataLoaded)
                {
                    // Continuations add to the bag from pool threads; a failed download makes
                    // t.Result throw, and Task.WaitAll below rethrows it wrapped in an
                    // AggregateException.
                    loadingTasks.Add(Task.Run(async () => await resultNode.DownloadResultAsync(false)).ContinueWith(t =>
                    {
                        resultNode.LightRunResult.Initialize(true, t.Result);
                        resultBag.Add(resultNode.LightRunResult);
                    }));
                }
                else
                {
                    resultBag.Add(resultNode.LightRunResult);
                }
            }

            Task.WaitAll(loadingTasks.ToArray());
            return resultBag.ToList();
        }

        public override bool IsInitialized => isInitialized;
        public override string Key => SchedulingReportDataProviderKey;
    }
}
