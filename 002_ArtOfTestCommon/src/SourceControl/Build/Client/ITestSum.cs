/*
 * Summary of one test run: a pass flag, the run user, and failed, passed and total test counts.
 */
namespace ArtOfTest.Common.SourceControl.Build.Client
{
    public interface ITestSum
    {
        int Id { get; }
        string Name { get; }
        bool RunPassed { get; }
        string RunUser { get; }
        int TestsFailed { get; }
        int TestsPassed { get; }
        int TestsTotal { get; }
    }
}
