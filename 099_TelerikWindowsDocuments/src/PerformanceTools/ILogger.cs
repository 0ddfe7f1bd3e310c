namespace Telerik.Windows.Documents.PerformanceTools
{
    /// <summary>
    /// Where the performance counters write their entries.
    /// </summary>
    public interface ILogger
    {
        void Log(string logEntry);
    }
}
