/*
 * Keeps a running bounding box of 2D points. Each AdjustMinMaxCoordinates call widens the X and Y
 * minimum and maximum fields so that they cover the given point, and callers read the four fields
 * afterwards.
 */
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    internal class ExtremumsHelper
    {
        /// <summary>
        /// The minimums start at positive infinity and the maximums at negative infinity, so the
        /// first point sets all four fields. Until a point is passed, every minimum is larger than
        /// its maximum.
        /// </summary>
        internal double minXCoordinate = double.PositiveInfinity;
        internal double maxXCoordinate = double.NegativeInfinity;
        internal double minYCoordinate = double.PositiveInfinity;
        internal double maxYCoordinate = double.NegativeInfinity;
    
        internal void AdjustMinMaxCoordinates(Point textureCoordinate)
        {
            if (textureCoordinate.X < this.minXCoordinate)
            {
                this.minXCoordinate = textureCoordinate.X;
            }
    
            if (this.maxXCoordinate < textureCoordinate.X)
            {
                this.maxXCoordinate = textureCoordinate.X;
            }
    
            if (textureCoordinate.Y < this.minYCoordinate)
            {
                this.minYCoordinate = textureCoordinate.Y;
            }
    
            if (this.maxYCoordinate < textureCoordinate.Y)
            {
                this.maxYCoordinate = textureCoordinate.Y;
            }
        }
    }
}
