using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight.UI;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using Point = ArtOfTest.WebAii.Controls.Xaml.Wpf.Point;
using Polygon = ArtOfTest.WebAii.Controls.Xaml.Wpf.Polygon;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf {
    /// <summary>
    /// Represents the point of RadMapPolygon
    /// </summary>
    public class RadMapPolygon {
        #region Constructors

        public RadMapPolygon(Polygon polygon) {
            Polygon = polygon;
        }

        #endregion
        #region Custom Properties

        /// <summary>
        /// Gets the Polygon itself
        /// </summary>
        public Polygon Polygon { get; private set; }

        /// <summary>
        /// Gets ARGB value of polygon fill
        /// </summary>
        public Color Color {
            get {
                // A non-solid or missing fill returns null, which then flows into
                // PolygonColorValue.
                if (Polygon.Fill is SolidColorBrush) {
                    return ((SolidColorBrush)Polygon.Fill).Color;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets RGB value of polygon fill
        /// </summary>
        public string PolygonColorValue {
            get { return Helper.GetColorRGBPatternValue(Color); }
        }

        /// <summary>
        /// Gets ARGB value of polygon stroke
        /// </summary>
        public Color Stroke {
            get {
                // The stroke is handled like the fill: a solid brush gives its colour, anything
                // else null.
                if (Polygon.Stroke is SolidColorBrush) {
                    return ((SolidColorBrush)Polygon.Stroke).Color;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets double containing polygon's stroke thickness
        /// </summary>
        public double StrokeThickness {
            get { return Polygon.StrokeThickness; }
        }

        /// <summary>
        /// Gets RGB value of polygon stroke
        /// </summary>
        public string PolygonStrokeValue {
            get { return Helper.GetColorRGBPatternValue(Stroke); }
        }

        /// <summary>
        /// Gets polygon Visibility property
        /// </summary>
        public Visibility Visibility {
            get { return Polygon.Visibility; }
        }

        /// <summary>
        /// Gets the points of the polygon
        /// </summary>
        public System.Collections.Generic.List<Point> PolygonPointsCollection {
            // Returns the polygon's own point list, in the order the polygon declares, with no
            // closing point added.
            get { return Polygon.Points; }
        }

        #endregion
    }
}
