using System;

namespace Telerik.TestStudio.Interfaces.Profiler
{
    /// <summary>
    /// The PerformanceDataRange class allow the profile viewer to specify which chunk of the test
    /// is going to be viewned. The IProfilerComponent's should use this range to filter
    /// responses to IProfilerCommunicationLayer and other queries.
    /// </summary>
    public interface IPerformanceDataRange
    {
        /// <summary>
        /// Gets the start time.
        /// </summary>
        DateTime StartTime { get; }

        /// <summary>
        /// Gets the stop time.
        /// </summary>
        DateTime StopTime { get; }
    }
}
