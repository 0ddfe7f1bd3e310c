using System.Diagnostics;
using System.Windows;


namespace Telerik.Charting
{
    /// <summary>
    /// Represents a rectangle in (X, Y, Z) space.
    /// </summary>
    [DebuggerDisplay("({Location.X}, {Location.Y}, {Location.Z}), ({Size.X}, {Size.Y}, {Size.Z})")]
    public struct RadRect3D
    {
        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>The location.</value>
        public RadPoint3D Location;

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>The size.</value>
        public RadSize3D Size;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadRect3D" /> struct.
        /// </summary>
        /// <param name="location">The location.</param>
        /// <param name="size">The size.</param>
        public RadRect3D(RadPoint3D location, RadSize3D size)
        {
            this.Location = location;
            this.Size = size;
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="rect1">The rect1.</param>
        /// <param name="rect2">The rect2.</param>
        /// <returns>bool</returns>
        public static bool operator ==(RadRect3D rect1, RadRect3D rect2)
        {
            // Uses the point and size equality operators, so a rect with any NaN part never equals
            // another, itself included.
            return rect1.Location == rect2.Location && rect1.Size == rect2.Size;
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="rect1">The rect1.</param>
        /// <param name="rect2">The rect2.</param>
        /// <returns>bool</returns>
        public static bool operator !=(RadRect3D rect1, RadRect3D rect2)
        {
            return !(rect1 == rect2);
        }

        /// <summary>
        /// Compares two instances of <see cref="RadRect3D" /> structures. Two instances are considered equal if they have equal location and size.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if two instances are equal; otherwise <c>false</c>.
        /// </returns>
        /// <param name="obj">The object to compare.</param>
        public override bool Equals(object obj)
        {
            // Any non-RadRect3D object, null included, is unequal.
            return obj is RadRect3D && (RadRect3D)obj == this;
        }

        /// <summary>
        /// Gets a hash code for the current instance.
        /// </summary>
        /// <returns>int</returns>
        public override int GetHashCode()
        {
            // Falls back to the default struct hash rather than hashing the fields that equality
            // compares.
            return base.GetHashCode();
        }
    }
}
