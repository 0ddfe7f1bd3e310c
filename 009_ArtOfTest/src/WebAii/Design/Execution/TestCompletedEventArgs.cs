using System;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// A run of a test has completed: what the engine returned (the test's result, the package of
    /// updates, the windows it left open).
    /// </summary>
    [Serializable]
    public class TestCompletedEventArgs : EventArgs
    {
        public TestCompletedEventArgs(ExecutionReturnValues result)
        {
            Result = result;
        }

        public ExecutionReturnValues Result { get; private set; }
    }
}
