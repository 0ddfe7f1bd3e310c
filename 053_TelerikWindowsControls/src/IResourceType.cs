using System.Collections.Generic;
using System.Collections;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents the common interface for a resource type used in the RadScheduleView.
    /// </summary>
    /// <remarks>
    /// An implementation of the <see cref="IResourceType"/> can be created in 2 ways.
    /// <example>
    /// Create a class deriving from <see cref="ResourceType"/>.
    /// </example>
    /// or 
    /// <example>
    /// Create a class that implements <see cref="IResourceType"/>.
    /// </example>
    /// </remarks>
    public interface IResourceType
    {
        /// <summary>
        /// Gets or sets the unique name for a <see cref="IResourceType"/>
        /// </summary>
		string Name { get; set; }

        /// <summary>
        /// Gets or sets the display name for a <see cref="IResourceType"/>
        /// </summary>
		string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the Allow Multiple Selection property for each resrouce type. it means if users could select more than one resource in ecah resource type in the appoitnment dialog.
        /// </summary>
        bool AllowMultipleSelection { get; set; }

        /// <summary>
        /// Gets the available resources that belongs to this resource type.
        /// </summary>
		IList Resources { get; }
    }
}
