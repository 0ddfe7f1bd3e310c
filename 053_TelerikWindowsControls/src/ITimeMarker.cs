using System;
using System.Linq;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents the common interface for a time marker used in the RadScheduleView.
    /// </summary>
    /// <remarks>
    /// An implementation of the <see cref="ITimeMarker"/> can be created in 2 ways.
    /// <example>
    /// Create a class deriving from <see cref="TimeMarker"/>.
    /// </example>
    /// or 
    /// <example>
    /// Create a class that implements <see cref="ITimeMarker"/>.
    /// </example>
    /// </remarks>
    public interface ITimeMarker : IEquatable<ITimeMarker>
    {
        /// <summary>
        /// Gets or sets the unique name of the instance.
        /// </summary>
        String TimeMarkerName { get; set; }
    }
}
