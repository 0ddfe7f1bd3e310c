/*
 * Keeps the fixed error and warning texts the scheduling service shows, as internal constants that
 * only code in this assembly can read. Several hold a {0} placeholder that string.Format fills
 * with a machine name, a test list name or a project name.
 */
namespace Telerik.TestStudio.Scheduling.WindowsService
{
    static class Messages
    {
        internal const string ERROR_CLIENT_APP_NOT_RUNNING = "The service could not establish connection to the ClientMachine application! Make sure the application is running.";
        internal const string ERROR_EXECUTION_FAILED = "The test run failed due to Execution Error";
        /// <summary>
        /// {0} takes the name of the machine that hung, and HUNG and BUSY share the same ending
        /// sentence.
        /// </summary>
        internal const string ERROR_MACHINE_IS_IN_HUNG_STATE = "The Machine {0} has hung! No tests were Executed!";
        internal const string ERROR_MACHINE_IS_IN_BUSY_STATE = "The Machine {0} was still Executing previous tests! No tests were Executed!";
        /// <summary>
        /// The test list name is wrapped in single quotes, so an empty name still shows as ''.
        /// </summary>
        internal const string ERROR_TEST_LIST_NOT_FOUND = "The TestList: '{0}' was not found in the work folder!";
        internal const string ERROR_THE_MACHINE_IS_NOT_SERVER = "Either the Machine is not server or there is no connection to the DataBase!";
        internal const string ERROR_THE_SERVER_IS_NOT_CONFIGURED = "The Scheduling Server is not configured! Please run the Configure Scheduling Server application!";
        /// <summary>
        /// This is the only warning here; every other constant is an error text.
        /// </summary>
        internal const string WARNING_RESULT_ALREADY_EXISTS_IN_DB = "Run Result already exists in the Server DataBase!";
        internal const string ERROR_COMPILATION_ERROR = "The Project '{0}' failed to compile!";
        internal const string ERROR_EXECUTION_ERROR = "Execution error!";
        /// <summary>
        /// Has no placeholder and is shown as it stands.
        /// </summary>
        internal const string ERROR_ACCESS_TO_FOLDER_DENIED = "Please make sure the user “Everyone” has rights to access this share location. If this violates your organizations security policy, please check out this link for an alternative solution: http://www.vendor.example/automated-testing-tools/support/kb/scheduling/resolving-some-common-scheduling-issues.aspx#C4";

    }
}
