/*
 * Lists the commands exchanged with a remote runner and the exit codes of a test run.
 */
namespace ArtOfTest.WebAii.Design.Execution
{
    public enum RemoteCommands
    {
        Pinged,
        HasExecuted,
        HasExited,
        /// <summary>
        /// RunTestArgs passes this value to its base to mark a test-run command.
        /// </summary>
        Execute,
        Exit,
        Ping,
        RunCompleted,
        ResetBrowser
    }

    public enum RunExitCode
    {
        RUN_TESTS_SUCCESS = 0,
        RUN_TESTS_ERROR = 1,
        NOT_RUN_UNEXPECTED_ERROR = 2, 
        NOT_RUN_COMPILATION_ERRORS = 3,
        /// <summary>
        /// Codes are explicit; none lie between 3 and 10.
        /// </summary>
        NOT_RUN_USAGE_INFO = 10,
        NOT_RUN_INVALID_COMMAND_ARGS = 11,
        NOT_RUN_TEST_NOT_FOUND = 12,
        NOT_RUN_TESTLIST_NOT_FOUND = 13,
    }
}
