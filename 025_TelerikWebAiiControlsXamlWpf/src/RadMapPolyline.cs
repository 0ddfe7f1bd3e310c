using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight.UI;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using Point = ArtOfTest.WebAii.Controls.Xaml.Wpf.Point;
using Polyline = ArtOfTest.WebAii.Controls.Xaml.Wpf.Polyline;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;

namespace Telerik.WebAii.Controls.Xaml.Wpf {
    /// <summary>
    /// Represents the point of RadMapPolyline
    /// </summary>
    public class RadMapPolyline {
        #region Constructors

        public RadMapPolyline(Polyline polyline) {
            Polyline = polyline;
        }

        #endregion
        #region Custom Properties

        /// <summary>
        /// Gets the polyline itself
        /// </summary>
        public Polyline Polyline { get; private set; }

        /// <summary>
        /// Gets ARGB value of polyline stroke
        /// </summary>
        public Color Stroke {
            get {
                // A gradient or missing stroke yields null, which is then passed to
                // PolylineStrokeValue.
                if (Polyline.Stroke is SolidColorBrush) {
                    return ((SolidColorBrush)Polyline.Stroke).Color;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets RGB value of polyline stroke
        /// </summary>
        public string PolylineStrokeValue {
            get { return Helper.GetColorRGBPatternValue(Stroke); }
        }

        /// <summary>
        /// Gets value of polyline stroke thichness
        /// </summary>
        public double StrokeThickness {
            get { return Polyline.StrokeThickness; }
        }

        /// <summary>
        /// Gets polyline's Visibility property
        /// </summary>
        public Visibility Visibility {
            get { return Polyline.Visibility; }
        }

        /// <summary>
        /// Gets the polyline's points collection
        /// </summary>
        public System.Collections.Generic.List<Point> PolylinePointsCollection {
            // Returns the polyline's point list in drawing order; the first and last points are
            // not joined.
            get { return Polyline.Points; }
        }

        #endregion
    }
}
