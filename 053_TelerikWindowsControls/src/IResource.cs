using System;
using System.Linq;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents the common interface for a resource used in the RadScheduleView.
    /// </summary>
    /// <remarks>
    /// An implementation of the <see cref="IResource"/> can be created in 2 ways.
    /// <example>
    /// Create a class deriving from <see cref="Resource"/>.
    /// </example>
    /// or 
    /// <example>
    /// Create a class that implements <see cref="IResource"/>.
    /// </example>
    /// </remarks>
    public interface IResource : IEquatable<IResource>
    {
        /// <summary>
        /// Gets or sets the resource name for a <see cref="IResource"/>
        /// </summary>
        String ResourceName { get; set; }

        /// <summary>
        /// Gets or sets the resource type for a <see cref="IResource"/>
        /// </summary>
        String ResourceType { get; set; }

        /// <summary>
        /// Gets or sets the display name for a <see cref="IResource"/>
        /// </summary>
        String DisplayName { get; set; }
    }
}
