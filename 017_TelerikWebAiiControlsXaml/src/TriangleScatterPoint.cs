using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Rectangle = ArtOfTest.WebAii.Silverlight.UI.Rectangle;
using SolidColorBrush = ArtOfTest.WebAii.Silverlight.UI.SolidColorBrush;
using Color = ArtOfTest.WebAii.Silverlight.UI.Color;
using Polygon = ArtOfTest.WebAii.Silverlight.UI.Polygon;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Wraps one triangular scatter point Polygon. Size and colour are read from it on every call.
    /// </summary>
    public class TriangleScatterPoint
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public TriangleScatterPoint(Polygon triangle)
        {
            this.Triangle = triangle;
        }

        /// <summary>
        /// Gets the silverlight Triangle.
        /// </summary>
        public Polygon Triangle { get; private set; }

        /// <summary>
        /// Gets the width of the triangle.
        /// </summary>
        public double Width
        {
            get { return Triangle.Width; }

        }

        /// <summary>
        /// Gets the height of the triangle.
        /// </summary>
        public double Height
        {
            get { return Triangle.Height; }
        }

        /// <summary>
        /// Gets the color of the triangle scatter point.
        /// </summary>
        public Color TriangleScatterPointColor
        {
            get
            {
                var colorBrush = (Triangle.Fill as SolidColorBrush);

                // Only a solid colour fill gives a value. Any other fill, or no fill, gives null.
                return colorBrush != null ? colorBrush.Color : null;
            }
        }

        /// <summary>
        /// Gets a string with descriptive value of the triangle's color
        /// </summary>
        public string TriangleScatterPointColorValue
        {
            // Built from the fill colour above, so both always describe the same brush.
            get { return Helper.GetColorRGBPatternValue(this.TriangleScatterPointColor); }
        }
    }
}
