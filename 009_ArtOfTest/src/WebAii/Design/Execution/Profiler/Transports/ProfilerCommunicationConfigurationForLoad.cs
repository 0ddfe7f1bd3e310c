namespace ArtOfTest.WebAii.Design.Execution.Profiler.Transports
{
    /// <summary>
    /// The profiler's configuration for a load test run, as TestSpecificProfilerLoadConfiguration carries it to
    /// the profiler host. Declared nowhere; nothing in the repository reads or writes its members (the load test's
    /// profiler host that handles it is not here), so it carries none.
    /// </summary>
    public class ProfilerCommunicationConfigurationForLoad
    {
    }
}
