/*
 * Delegate shape matching ITestExecuteProxy.ExecuteTest: command in, execution values out.
 */
namespace ArtOfTest.WebAii.Design.Execution
{
    internal delegate ExecutionReturnValues ExecuteTestDelegate(
            ExecuteTestCommand command);
}
