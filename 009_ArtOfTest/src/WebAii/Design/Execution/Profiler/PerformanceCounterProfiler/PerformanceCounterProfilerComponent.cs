namespace ArtOfTest.WebAii.Design.Execution.Profiler.PerformanceCounterProfiler
{
    /// <summary>
    /// The server-side profiler component that samples a profiled server's performance counters. It
    /// runs in the profiler service on that server, which is not in the repository; here only its
    /// full type name is used: it keys the counters' samples in a profiler results file.
    /// </summary>
    internal class PerformanceCounterProfilerComponent
    {
    }
}
