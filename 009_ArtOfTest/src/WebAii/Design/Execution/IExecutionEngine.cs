using System.Threading;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using System.CodeDom.Compiler;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.Common.Design;
using Telerik.TestStudio.Interfaces;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Internal engine contract; ExecutionContext may be absent for engines that do not support
    /// extensions.
    /// </summary>
    internal interface IExecutionEngine
    {
        /// <summary>
        /// Tells callers which execution mode this engine implements.
        /// </summary>
        ExecutionType ExecutionType { get; }

        /// <summary>
        /// Receives the result produced during initialization so the run can build on or report it.
        /// </summary>
        TestResult InternalExecuteTest(
            Test test, TestResult initializationResult);

        /// <summary>
        /// Execution engines implementing this interface will provide an 
        /// instance of ExecutionContext if they support BusinessLogic
        /// extensions/Extensibility.
        /// </summary>
        ExecutionContext ExecutionContext { get; }
    }
}
