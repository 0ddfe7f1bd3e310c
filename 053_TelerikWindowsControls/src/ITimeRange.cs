using System;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents a timerange object with the <see cref="Duration"/> and <see cref="ITimePoint.DateTime"/> properties.
    /// </summary>
    public interface ITimeRange : ITimePoint
    {
        /// <summary>
        /// Gets the TimeSpan duration of the interval between time points.
        /// </summary>
        TimeSpan Duration { get; }
    }
}
