/*
 * Execution stages run from Pending (zero, the default) to outcomes, and TestIncomplete comes
 * last, after Unknown, with value eleven.
 */
namespace Telerik.TestStudio.Shared.Communication.Transports
{
    public enum TestExecutionState
    {
        Pending,
        RunRequestReceived,
        TestRetrieved,
        TestDeserialized,
        TestPlatformCreated,
        TestDispatched,
        TestRunning,
        TestSucceeded,
        TestFailed,
        TestCancelled,
        Unknown,
        TestIncomplete
    }
}
