using System;
using System.Linq;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Represents the common interface for a category used in the RadScheduleView.
    /// </summary>
    /// <remarks>
    /// An implementation of the <see cref="ICategory"/> can be created in 2 ways.
    /// <example>
    /// Create a class deriving from <see cref="Category"/>.
    /// </example>
    /// or 
    /// <example>
    /// Create a class that implements <see cref="ICategory"/>.
    /// </example>
    /// </remarks>
    public interface ICategory : IEquatable<ICategory>
    {
        /// <summary>
        /// Gets or sets the unique name of the instance.
        /// </summary>
        String CategoryName { get; set; }

        /// <summary>
        /// Gets or sets the display name (the one that is displayed in the UI) of the instance.
        /// </summary>
        String DisplayName { get; set; }
    }
}
