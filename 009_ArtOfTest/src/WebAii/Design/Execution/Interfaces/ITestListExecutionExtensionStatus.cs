using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Execution.Interfaces
{
    /// <summary>
    /// Extension variant that also receives the test list's execution status when the list
    /// completes.
    /// </summary>
    public interface ITestListExecutionExtensionStatus
    {
        /// <summary>
        /// Gets the status alongside the result, unlike
        /// ITestListExecutionExtension.OnAfterTestListCompleted.
        /// </summary>
        void OnAfterTestListCompleted(TestListExecutionStatus executionStatus, RunResult result);

        /// <summary>
        /// Indicates whether this extension is in a state to start the execution for a test or a test list
        /// </summary>
        bool CanRun { get; }

        /// <summary>
        /// Holds the configured (serialized) extension and a relative path to the actual assembly. 
        /// Extensions must deserialize the configuration and use the relative path to load their assemblies
        /// </summary>
        System.Dynamic.ExpandoObject Status { get; }
    }
}
