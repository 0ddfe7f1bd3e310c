/*
 * Exposes an MSBuild TaskLoggingHelper through the ILog interface, forwarding every call to it.
 * Warnings can be promoted to errors with LogWarningsAsErrors, which then also makes the helper
 * report logged errors. Errors always pass through unchanged.
 */
using Microsoft.Build.Utilities;


namespace Telerik.BuildTasks
{
    public class LogAdapter : ILog
    {
        private TaskLoggingHelper taskLoggingHelper;

        public LogAdapter(TaskLoggingHelper taskLoggingHelper)
        {
            this.taskLoggingHelper = taskLoggingHelper;
        }

        /// <summary>
        /// When true, both LogWarning overloads call LogError with the same arguments, so warnings
        /// count as errors on the helper.
        /// </summary>
        public bool LogWarningsAsErrors { get; set; }

        public void LogWarning(string message, params object[] messageArgs)
        {
            if (this.LogWarningsAsErrors)
            {
                taskLoggingHelper.LogError(message, messageArgs);
            }
            else
            {
                taskLoggingHelper.LogWarning(message, messageArgs);
            }
        }

        /// <summary>
        /// The positional overloads carry the file and line-column range through unchanged, so
        /// promoted warnings keep their source location.
        /// </summary>
        public void LogWarning(string subcategory, string errorCode, string helpKeyword, string file,
                               int lineNumber, int columnNumber, int endLineNumber, int endColumnNumber,
                               string message, params object[] messageArgs)
        {
            if (this.LogWarningsAsErrors)
            {
                taskLoggingHelper.LogError(subcategory, errorCode, helpKeyword, file, lineNumber, columnNumber,
                                           endLineNumber, endColumnNumber, message, messageArgs);
            }
            else
            {
                taskLoggingHelper.LogWarning(subcategory, errorCode, helpKeyword, file, lineNumber, columnNumber,
                                             endLineNumber, endColumnNumber, message, messageArgs);
            }
        }

        /// <summary>
        /// message is passed on as a format string with messageArgs filling its placeholders.
        /// </summary>
        public void LogError(string message, params object[] messageArgs)
        {
            taskLoggingHelper.LogError(message, messageArgs);
        }

        public void LogError(string subcategory, string errorCode, string helpKeyword, string file, int lineNumber,
                             int columnNumber, int endLineNumber, int endColumnNumber, string message, params object[] messageArgs)
        {
            taskLoggingHelper.LogError(subcategory, errorCode, helpKeyword, file, lineNumber, columnNumber, endLineNumber,
                                       endColumnNumber, message, messageArgs);
        }
    }
}
