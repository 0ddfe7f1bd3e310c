namespace ArtOfTest.Common.Design.Logging
{
    /// <summary>
    /// Receives error and trace log messages.
    /// </summary>
    public interface ILogConsumer
    {
        /// <summary>
        /// Logs an error message.
        /// </summary>
        void LogError(string component, string function, string message);

        /// <summary>
        /// Logs a trace message.
        /// </summary>
        void LogTrace(string component, string function, string message);
    }
}
