using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.Interfaces.Communication;
using Telerik.TestStudio.Shared.Communication.Transports;

namespace ArtOfTest.WebAii.Design.Execution.Communication.Interfaces
{
    /// <summary>
    /// That is a remote executor interface that provides means to:
    /// <para>Start a test for execution</para>
    /// <para>Get the executor status</para>
    /// <para>Get exector's test run history</para>
    /// <para>Get a single test run results</para>
    /// </summary>
    public interface IRemoteExecutorCommunicationLayer : IBaseCommunicationLayer
    {
        /// <summary>
        /// Runs a test for execution
        /// </summary>
        /// <param name="test">DispatchableGUITest. <see cref="DispatchableGUITest"/></param>
        /// <returns>Uri that points to the executed test run log</returns>
        Task<Uri> RunTest(DispatchableGUITest test);

        /// <summary>
        /// Returns the executor's status (if it's executing tests and how many)
        /// </summary>
        /// <returns>A list of TestExecutionStatus. <see cref="TestExecutionStatus"/></returns>
        Task<List<TestExecutionStatus>> GetStatus();

        /// <summary>
        /// Returns a list of the most recent RunResult.FileName(s) grouped by the remote machine name.
        /// </summary>
        /// <returns>Dictionary with machineName as a key and List of run results</returns>
        Task<Dictionary<string, List<string>>> GetTestHistory();
    }
}
