namespace Telerik.Windows.Documents.PerformanceTools
{
    /// <summary>
    /// Log has an empty body, so entries passed to this logger are dropped and the lock object is
    /// never used.
    /// </summary>
    public class DebugLogger : ILogger
    {
        /// <summary>
        /// Logs the specifid log entry.
        /// </summary>
        /// <param name="logEntry">The log entry.</param>
        public void Log(string logEntry)
        {
        }

        /// <summary>
        /// The lock object.
        /// </summary>
        private static readonly object lockObject = new object();
    }
}
