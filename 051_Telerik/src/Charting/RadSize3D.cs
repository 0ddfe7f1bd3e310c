using System.Diagnostics;

namespace Telerik.Charting
{
    /// <summary>
    /// Represents a size in (X, Y, Z) space.
    /// </summary>
    [DebuggerDisplay("{X}, {Y}, {Z}")]
    public struct RadSize3D
    {
        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public double X;

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public double Y;

        /// <summary>
        /// Gets or sets the depth.
        /// </summary>
        /// <value>The depth.</value>
        public double Z;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadSize3D" /> struct.
        /// </summary>
        /// <param name="x">The width.</param>
        /// <param name="y">The height.</param>
        /// <param name="z">The depth.</param>
        public RadSize3D(double x, double y, double z)
        {
            this.X = x;
            this.Y = y;
            this.Z = z;
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="size1">The size1.</param>
        /// <param name="size2">The size2.</param>
        /// <returns>bool</returns>
        public static bool operator ==(RadSize3D size1, RadSize3D size2)
        {
            // Exact double comparison: NaN never matches, and values differing by rounding are
            // unequal.
            return size1.X == size2.X && size1.Y == size2.Y && size1.Z == size2.Z;
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="size1">The size1.</param>
        /// <param name="size2">The size2.</param>
        /// <returns>bool</returns>
        public static bool operator !=(RadSize3D size1, RadSize3D size2)
        {
            return !(size1 == size2);
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <returns>bool</returns>
        ///<param name="obj">The object.</param>
        public override bool Equals(object obj)
        {
            // Any non-RadSize3D object, null included, is unequal.
            return obj is RadSize3D && (RadSize3D)obj == this;
        }

        /// <summary>
        /// Gets a hash code for the current instance.
        /// </summary>
        /// <returns>int</returns>
        public override int GetHashCode()
        {
            // Falls back to the default struct hash rather than hashing X, Y and Z.
            return base.GetHashCode();
        }
    }
}
