/*
 * Adapts a Team Foundation build detail to the ArtOfTest build-detail interface. Scalar properties
 * read from the wrapped detail on each access. GetConfigSummary, GetTestSummary and GetBuildSteps
 * pull information nodes through InformationNodeConverters and wrap each one in ConfigSum, TestSum
 * or BuildSt. Each of these returns an IQueryable over a new in-memory list. Flavor and Platform
 * are built on GetConfigSummary, so every read of either one converts the configuration summaries
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using ABuild=ArtOfTest.Common.SourceControl.Build.Client;

namespace ArtOfTest.Common.TFSClient.TFSBuild.Client
{
    using TFSBuild = Microsoft.TeamFoundation.Build.Client;
    public class BuildDet : ABuild.IBuildDet
    {
        TFSBuild.IBuildDetail buildDet;

        public BuildDet(TFSBuild.IBuildDetail build)
        {
            this.buildDet = build;
        }

        public string BuildNumber
        {
            get { return buildDet.BuildNumber; }
        }

        public string Quality
        {
            get { return buildDet.Quality; }
        }

        public string RequestedBy
        {
            get { return buildDet.RequestedBy; }
        }

        public DateTime FinishTime
        {
            get { return buildDet.FinishTime; }
        }

        public string Status
        {
            // Status is an enum on the wrapped detail, and its member name is returned as text.
            get { return (buildDet.Status.ToString()); }
        }

        #region Config Summary

        public IQueryable<ABuild.IConfigSum> GetConfigSummary()
        {
            List<TFSBuild.IConfigurationSummary> sumtemp = TFSBuild.InformationNodeConverters.GetConfigurationSummaries(this.buildDet);

            List<ABuild.IConfigSum> ret = new List<ABuild.IConfigSum>();


            foreach (TFSBuild.IConfigurationSummary sum in sumtemp)
            {
                ret.Add(new ConfigSum(sum));
            }

            // The list is in memory, so LINQ queries on the result run as LINQ to Objects and not
            // against the server.
            return ret.AsQueryable();
        }

        #endregion

        #region Test Summary

        public IQueryable<ABuild.ITestSum> GetTestSummary()
        {
            // Test summaries from all configurations are merged into one flat list. The
            // configuration each summary came from is not kept, so two configurations that ran the
            // same tests give two entries.
            List<TFSBuild.IConfigurationSummary> sumtemp = TFSBuild.InformationNodeConverters.GetConfigurationSummaries(this.buildDet);

            List<ABuild.ITestSum> ret = new List<ABuild.ITestSum>();

            foreach (TFSBuild.IConfigurationSummary sum in sumtemp)
            {
                if (sum.TestSummaries.Count != 0)
                {
                    foreach (TFSBuild.ITestSummary summary in sum.TestSummaries)
                    {
                        ret.Add(new TestSum(summary));
                    }
                }
            }

            return ret.AsQueryable();
        }

        #endregion

        #region BuildStep Summary

        public IQueryable<ABuild.IBuildSt> GetBuildSteps()
        {
            // Steps keep the order in which the converter returns them, and each is wrapped
            // without filtering.
            List<TFSBuild.IBuildStep> sumtemp = TFSBuild.InformationNodeConverters.GetBuildSteps(this.buildDet);

            List<ABuild.IBuildSt> ret = new List<ABuild.IBuildSt>();

            foreach (TFSBuild.IBuildStep sum in sumtemp)
            {
                ret.Add(new BuildSt(sum));
            }

            return ret.AsQueryable();
        }

        #endregion


        public string Flavor
        {
            get
            {
                // The first configuration with a non-empty flavor wins. For example, summaries
                // with flavors "", "Debug" and "Release" give "Debug". If no configuration has a
                // flavor, an empty string is returned and not null.
                IQueryable<ABuild.IConfigSum> sums = GetConfigSummary().Where(sum => !string.IsNullOrEmpty(sum.Flavor));

                if (sums.Count() != 0)
                {
                    return sums.FirstOrDefault().Flavor;
                }

                return string.Empty;
            }
        }

        public string Platform
        {
            get
            {
                 // Uses the same rule as Flavor, applied to Platform: the first non-empty value is
                 // returned, otherwise string.Empty.
                 IQueryable<ABuild.IConfigSum> sums = GetConfigSummary().Where(sum =>!string.IsNullOrEmpty(sum.Platform));

                if (sums.Count() != 0)
                {
                    return sums.FirstOrDefault().Platform;
                }

                return string.Empty;
            }
        }
    }
}
