using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Execution;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// The run of the test that the step executes, through the execution engine (ExecuteTestActionDescriptor.cs holds the
    /// rest of the step: the test it names, its code and description).
    /// </summary>
    public partial class ExecuteTestActionDescriptor
    {
        /// <summary>
        /// Used to execute the actions without generating code
        /// </summary>
        /// <param name="autoHost"></param>
        public void Execute(IAutomationHost autoHost, TestAsStepResult result)
        {
            // Runs the referenced test in the current execution context and stores its result on
            // the caller's result object. The single-argument Execute does nothing.
            result.TestResult = ExecutionEngine.ExecuteTestInCurrentContext(_testPath);
        }
    }
}
