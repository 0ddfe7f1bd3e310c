using System;

namespace ArtOfTest.Common.Design.Extensibility
{
    /// <summary>
    /// Implemented to provide the action types supported by a UI provider (a translator lists the
    /// action descriptors it records for its control).
    /// </summary>
    public interface IActionProvider
    {
        /// <summary>
        /// Gets the action types.
        /// </summary>
        Type[] ControlActionTypes { get; }
    }
}
