using System;

namespace Telerik.Windows.Controls
{
	/// <summary>
    /// Represents a time point inteface specified by its start only.
	/// </summary>
    public interface ITimePoint
    {
        /// <summary>
        /// Gets the Date and Time of the ITimePoint object.
        /// </summary>
        DateTime DateTime { get; }
    }
}
