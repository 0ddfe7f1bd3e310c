using System.Drawing;
using ArtOfTest.WebAii.Win32;

namespace ArtOfTest.WebAii.Silverlight
{
    /// <summary>
    /// Extensions for user and browser interactions.
    /// </summary>
    public static class UserInteractionHelper
    {
        #region Extension methods

        /// <summary>
        /// Get the center point of this rectangle.
        /// </summary>
        /// <param name="rectangle">Target rectangle.</param>
        /// <returns>Center point of the rectangle.</returns>
        public static Point GetCenterPoint(this Rectangle rectangle)
        {
            // An empty rectangle gives Point.Empty rather than an offset from the origin.
            if (rectangle == Rectangle.Empty)
            {
                return Point.Empty;
            }

            return Mouse.CalculateOffset(rectangle, new Point(0, 0), ArtOfTest.Common.OffsetReference.AbsoluteCenter);
        }

        #endregion
    }
}
