/*
 * Copies a Team Foundation configuration summary into the ArtOfTest form. The constructor copies
 * the id, full name, flavor and platform, and wraps each of the summary's test summaries as a
 * TestSum.
 */
using System.Collections.Generic;


using ABuild=ArtOfTest.Common.SourceControl.Build.Client;

namespace ArtOfTest.Common.TFSClient.TFSBuild.Client
{
    using TFSBuild = Microsoft.TeamFoundation.Build.Client;
    public class ConfigSum : ABuild.IConfigSum
    {
        List<ABuild.ITestSum> testSum = new List<ABuild.ITestSum>();

        public ConfigSum(TFSBuild.IConfigurationSummary summary)
        {
            this.Id = summary.Id;
            this.FullName = summary.FullName;
            this.Flavor = summary.Flavor;
            this.Platform = summary.Platform;

            foreach (TFSBuild.ITestSummary sum in summary.TestSummaries)
            {
                testSum.Add(new TestSum(sum));
            }
        }

        /// <summary>
        /// The internal setters let code in this assembly overwrite the values copied by the
        /// constructor.
        /// </summary>
        public int Id { get; internal set; }

        public string FullName { get; internal set; }

        public string Flavor { get; internal set; }

        public string Platform { get; internal set; }

        /// <summary>
        /// The same list instance is returned every time, so a caller that changes it changes what
        /// later readers see.
        /// </summary>
        public List<ABuild.ITestSum> TestSummary
        {
            get { return testSum; }
        }
    }
}
