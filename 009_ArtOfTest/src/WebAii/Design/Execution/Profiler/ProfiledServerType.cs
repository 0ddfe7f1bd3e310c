namespace ArtOfTest.WebAii.Design.Execution.Profiler
{
    /// <summary>
    /// Defines the profiled server type
    /// </summary>
    public enum ProfiledServerType
    {
        /// <summary>
        /// The server is beign profiled because it is one of the sevrers under test (i.e. web server)
        /// </summary>
        ServerUnderTest,

        /// <summary>
        /// Profiling a load controller machine.
        /// This usually means that we're profiling the load controller processes/services (Quality shared service for example).
        /// </summary>
        LoadController,

        /// <summary>
        /// Profiling a load agent machine (including load agent processes)
        /// </summary>
        LoadAgent
    }
}
