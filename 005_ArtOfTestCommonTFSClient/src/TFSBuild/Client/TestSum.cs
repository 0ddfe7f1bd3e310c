
/*
 * Adapts a Team Foundation test summary to the ArtOfTest test-summary interface. The id, name,
 * pass flag, run user and the failed, passed and total counts are each read from the wrapped
 * summary when accessed, and nothing is copied.
 */
using ABuild=ArtOfTest.Common.SourceControl.Build.Client;

namespace ArtOfTest.Common.TFSClient.TFSBuild.Client
{
    using TFSBuild = Microsoft.TeamFoundation.Build.Client;
    public class TestSum : ABuild.ITestSum
    {
        TFSBuild.ITestSummary testSummary;

        public TestSum(TFSBuild.ITestSummary summary)
        {
            testSummary = summary;
        }

        public int Id
        {
            get { return testSummary.Id; }
        }

        public string Name
        {
            get { return testSummary.Name; }
        }

        public bool RunPassed
        {
            get { return testSummary.RunPassed; }
        }

        public string RunUser
        {
            get { return testSummary.RunUser; }
        }

        public int TestsFailed
        {
            get { return testSummary.TestsFailed; }
        }

        public int TestsPassed
        {
            get { return testSummary.TestsPassed; }
        }

        /// <summary>
        /// The total is passed through as reported; it is not computed here from TestsPassed and
        /// TestsFailed.
        /// </summary>
        public int TestsTotal
        {
            get { return testSummary.TestsTotal; }
        }
    }
}
