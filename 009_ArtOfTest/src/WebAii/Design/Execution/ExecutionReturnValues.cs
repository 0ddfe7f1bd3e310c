using System;
using ArtOfTest.Common.Design.Extensibility;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// What a run gives back from the test application domain: the test's result, the updates
    /// the run made to the test, the handles of the browser windows it left open and the process
    /// of the WPF application it ran.
    /// </summary>
    [Serializable]
    public class ExecutionReturnValues
    {
        public ExecutionReturnValues(TestResult testResult, TestUpdatePackage updatePackage, IntPtr[] hwnds, TestType testType)
        {
            TestResult = testResult;
            UpdatePackage = updatePackage;
            Hwnds = hwnds;
            TestType = testType;
        }

        public TestResult TestResult { get; set; }

        public TestUpdatePackage UpdatePackage { get; set; }

        public IntPtr[] Hwnds { get; set; }

        public TestType TestType { get; private set; }

        /// <summary>
        /// The process id of the WPF application under test.
        /// </summary>
        public int Pid { get; set; }
    }
}
