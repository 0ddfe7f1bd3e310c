/*
 * Describes one build by number, quality, requester, finish time, status, flavor and platform, and
 * exposes queryable configuration summaries, test summaries and build steps.
 */
using System;
using System.Linq;

namespace ArtOfTest.Common.SourceControl.Build.Client
{
    public interface IBuildDet
    {
        string BuildNumber { get; }
        string Quality { get; }
        string RequestedBy { get; }
        DateTime FinishTime { get; }
        string Status { get; }
        string Flavor { get; }
        string Platform { get; }
        
        IQueryable<IConfigSum> GetConfigSummary();

        IQueryable<ITestSum> GetTestSummary();

        IQueryable<IBuildSt> GetBuildSteps();
    }
}
