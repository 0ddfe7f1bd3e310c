namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Defines the available execution debugger modes
    /// Note: started with Canvas 1.9
    /// </summary>
    public enum DebuggerModes
    {
        /// <summary>
        /// Should be used in normal execution
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Should be used while executing Silverlight.
        /// Will synchronize error detection with the UI to 
        /// correctly handle StateUnavailable exceptions
        /// </summary>
        SyncErrorDetection = 1,

        /// <summary>
        /// Should be used to start and execution profiling
        /// Note: Started in Canvas 1.12
        /// </summary>
        ProfilingExecution = 2

    }
}
