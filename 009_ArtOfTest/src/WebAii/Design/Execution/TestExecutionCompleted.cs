namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Event handler delegate for TestExecutionCompleted event.
    /// </summary>
    /// <param name="returnValues"> The executions return values. </param>
    /// <param name="displayResults"> Whether to display the results. </param>
    internal delegate void TestExecutionCompleted(
        ExecutionReturnValues returnValues, bool displayResults);
}
