/*
 * Runs an ExecuteTestCommand, returning ExecutionReturnValues, and can be shut down.
 */
namespace ArtOfTest.WebAii.Design.Execution
{
    internal interface ITestExecuteProxy
    {
        ExecutionReturnValues ExecuteTest(ExecuteTestCommand command);

        void ShutDown();
    }
}
