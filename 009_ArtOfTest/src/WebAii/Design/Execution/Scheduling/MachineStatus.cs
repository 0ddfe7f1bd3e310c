namespace ArtOfTest.WebAii.Design.Execution.Scheduling
{
    /// <summary>
    /// Status of a server/extution runner
    /// </summary>
    public enum MachineStatus
    {
        /// <summary>
        /// The server is ready for processing
        /// </summary>
        Ready,

        /// <summary>
        /// The server is executing tests
        /// </summary>
        ExecutingTests,

        /// <summary>
        /// The server has detected that all test runners have failed
        /// </summary>
        Hung,

        /// <summary>
        /// The server is down
        /// </summary>
        NoExecutionServer,

        /// <summary>
        /// MachineNotRegistered error occurred in the Scheduling agent
        /// </summary>
        MachineNotRegistered 
    }
}
