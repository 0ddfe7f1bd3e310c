using System.Collections.Generic;
using System.Linq;
using Path = ArtOfTest.WebAii.Controls.Xaml.Wpf.Path;
using Color = ArtOfTest.WebAii.Controls.Xaml.Wpf.Color;
using Point = ArtOfTest.WebAii.Controls.Xaml.Wpf.Point;
using GeometryGroup = ArtOfTest.WebAii.Controls.Xaml.Wpf.GeometryGroup;
using Geometry = ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry;
using EllipseGeometry = ArtOfTest.WebAii.Controls.Xaml.Wpf.EllipseGeometry;
using PathFigure = ArtOfTest.WebAii.Controls.Xaml.Wpf.PathFigure;
using PathGeometry = ArtOfTest.WebAii.Controls.Xaml.Wpf.PathGeometry;
using PathSegment = ArtOfTest.WebAii.Controls.Xaml.Wpf.PathSegment;
using PolyLineSegment = ArtOfTest.WebAii.Controls.Xaml.Wpf.PolyLineSegment;
using GradientStop = ArtOfTest.WebAii.Controls.Xaml.Wpf.GradientStop;
using SolidColorBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.SolidColorBrush;
using LinearGradientBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.LinearGradientBrush;
using GradientBrush = ArtOfTest.WebAii.Controls.Xaml.Wpf.GradientBrush;
using Shape = ArtOfTest.WebAii.Controls.Xaml.Wpf.Shape;
using Visibility = ArtOfTest.WebAii.Silverlight.UI.Visibility;
using Control = ArtOfTest.WebAii.Controls.Xaml.Wpf.Control;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf {
    /// <summary>
    /// Represents the point of RadMapPath
    /// </summary>
    public class RadMapPath : Control {
        #region Constructors

        /// <summary>
        /// The base Control is not given a reference here; all reads go through the wrapped Path.
        /// </summary>
        public RadMapPath(Path path) {
            Path = path;
        }

        #endregion
        #region Custom Properties

        /// <summary>
        /// Gets the Path itself
        /// </summary>
        public Path Path { get; private set; }

        /// <summary>
        /// Gets array of double containing path's X ellipse radiuses
        /// </summary>
        public double[] RadiusX {
            // Assumes Data is a geometry group whose children are all ellipses; any other geometry
            // makes the casts throw. Example: a group of two ellipses with radii 3 and 5 gives {3,
            // 5}, in child order.
            get {
                var group = (GeometryGroup) Path.Data;
                List<double> collection = new List<double>();

                foreach (Geometry geometry in group.Children) {
                    EllipseGeometry ellipse = (EllipseGeometry) geometry;
                    collection.Add(ellipse.RadiusX);
                }

                return collection.ToArray();
            }
        }

        /// <summary>
        /// Gets array of double containing path's Y ellipse radiuses
        /// </summary>
        public double[] RadiusY {
            get {
                var group = (GeometryGroup) Path.Data;
                List<double> collection = new List<double>();

                foreach (Geometry geometry in group.Children) {
                    EllipseGeometry ellipse = (EllipseGeometry) geometry;
                    collection.Add(ellipse.RadiusY);
                }

                return collection.ToArray();
            }
        }

        /// <summary>
        /// Gets array of double containing path's ellipse center X
        /// </summary>
        public double[] CenterXPoint {
            // Entries line up by index with RadiusX, RadiusY and CenterYPoint, since all walk the
            // same children in the same order.
            get {
                var group = (GeometryGroup) Path.Data;
                List<double> collection = new List<double>();

                foreach (Geometry geometry in group.Children) {
                    EllipseGeometry ellipse = (EllipseGeometry) geometry;
                    collection.Add(ellipse.Center.X);
                }

                return collection.ToArray();
            }
        }

        /// <summary>
        /// Gets array of double containing path's ellipse center Y
        /// </summary>
        public double[] CenterYPoint {
            get {
                var group = (GeometryGroup) Path.Data;
                List<double> collection = new List<double>();

                foreach (Geometry geometry in group.Children) {
                    EllipseGeometry ellipse = (EllipseGeometry) geometry;
                    collection.Add(ellipse.Center.Y);
                }

                return collection.ToArray();
            }
        }

        /// <summary>
        /// Gets double showing Path's X distance
        /// </summary>
        public double XValue {
            // Bounds covers the whole geometry, so for a group of ellipses this is the left edge
            // of the union of them, not of any one ellipse.
            get { return Path.Data.Bounds.X; }
        }

        /// <summary>
        /// Gets double showing Path's Y distance
        /// </summary>
        public double YValue {
            get { return Path.Data.Bounds.Y; }
        }

        /// <summary>
        /// Gets height of Path
        /// </summary>
        public double Height {
            // Example: two circles of radius 2 centred at (0,0) and (10,0) give bounds 14 wide and
            // 4 high.
            get { return Path.Data.Bounds.Height; }
        }

        /// <summary>
        /// Gets width of Path
        /// </summary>
        public double Width {
            get { return Path.Data.Bounds.Width; }
        }

        /// <summary>
        /// Gets ARGB value of path color
        /// </summary>
        public Color Color {
            // Only a solid fill yields a colour; a gradient fill returns null and is read through
            // GradientStops instead.
            get {
                if (Path.Fill is SolidColorBrush) {
                    return ((SolidColorBrush) Path.Fill).Color;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets RGB value of path color
        /// </summary>
        public string PathColorValue {
            get { return Helper.GetColorRGBPatternValue(Color); }
        }

        /// <summary>
        /// Gets ARGB value of path stroke
        /// </summary>
        public Color Stroke {
            get {
                if (Path.Stroke is SolidColorBrush) {
                    return ((SolidColorBrush) Path.Stroke).Color;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the fill's stops only for a linear gradient; solid and other fills give null.
        /// </summary>
        public List<GradientStop> GradientStops {
            get {
                if (Path.Fill is LinearGradientBrush) {
                    return ((GradientBrush) Path.Fill).GradientStops;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets RGB value of path stroke
        /// </summary>
        public string PathStrokeValue {
            get { return Helper.GetColorRGBPatternValue(Stroke); }
        }

        /// <summary>
        /// Gets double showing Path's stroke thickness
        /// </summary>
        public double StrokeThickness {
            get { return Path.StrokeThickness; }
        }

        /// <summary>
        /// Gets Visibility property of Path
        /// </summary>
        public Visibility Visibility {
            get { return Path.Visibility; }
        }      

        /// <summary>
        /// Gets list of Path's figures
        /// </summary>
        public List<PathFigure> Figures {
            // Throws a null reference when Data is not a path geometry, for example when it is the
            // ellipse group used above.
            get { return (Path.Data as PathGeometry).Figures; }
        }

        /// <summary>
        /// Gets string containing all Path's points
        /// </summary>
        public object PathData {
            // Calls ToString inside the application, so the text is the geometry's own string form
            // as rendered there.
            get { return Path.Data.InvokeMethod("ToString"); }
        }

        /// <summary>
        /// Cache for up to fifteen figures, filled on first read of each PathPointsCollection
        /// property and never refreshed, so later changes to the path are not seen through the same
        /// wrapper.
        /// </summary>
        private List<Point>[] pathPointsCollection = new List<Point>[15];

        /// <summary>
        /// Gets the points of the first figure of path data
        /// </summary>
        public List<Point> PathPointsCollection {
            // Figures[0] throws when the path has no figures; each numbered property needs at
            // least that many figures. Example: a path with three figures supports
            // PathPointsCollection to PathPointsCollection3 only.
            get {
                if (pathPointsCollection[0] == null) {
                    pathPointsCollection[0] = GetPathPoints(Figures[0]).ToList();
                }
                return pathPointsCollection[0];
            }
        }  

        /// <summary>
        /// Gets the points of the second figure of path data
        /// </summary>
        public List<Point> PathPointsCollection2 {
            get {
                if (pathPointsCollection[1] == null) {
                    pathPointsCollection[1] = GetPathPoints(Figures[1]).ToList();
                }
                return pathPointsCollection[1];
            }
        }  
        
        /// <summary>
        /// Gets the points of the third figure of path data
        /// </summary>
        public List<Point> PathPointsCollection3 {
            get {
                if (pathPointsCollection[2] == null) {
                    pathPointsCollection[2] = GetPathPoints(Figures[2]).ToList();
                }
                return pathPointsCollection[2];
            }
        }  

        /// <summary>
        /// Gets the points of the fourth figure of path data
        /// </summary>
        public List<Point> PathPointsCollection4 {
            get {
                if (pathPointsCollection[3] == null) {
                    pathPointsCollection[3] = GetPathPoints(Figures[3]).ToList();
                }
                return pathPointsCollection[3];
            }
        }  

        /// <summary>
        /// Gets the points of the fifth figure of path data
        /// </summary>
        public List<Point> PathPointsCollection5 {
            get {
                if (pathPointsCollection[4] == null) {
                    pathPointsCollection[4] = GetPathPoints(Figures[4]).ToList();
                }
                return pathPointsCollection[4];
            }
        }  

        /// <summary>
        /// Gets the points of the sixth figure of path data
        /// </summary>
        public List<Point> PathPointsCollection6 {
            get {
                if (pathPointsCollection[5] == null) {
                    pathPointsCollection[5] = GetPathPoints(Figures[5]).ToList();
                }
                return pathPointsCollection[5];
            }
        }  
        
        /// <summary>
        /// Gets the points of the seventh figure of path data
        /// </summary>
        public List<Point> PathPointsCollection7 {
            get {
                if (pathPointsCollection[6] == null) {
                    pathPointsCollection[6] = GetPathPoints(Figures[6]).ToList();
                }
                return pathPointsCollection[6];
            }
        }  
        
        /// <summary>
        /// Gets the points of the eighth figure of path data
        /// </summary>
        public List<Point> PathPointsCollection8 {
            get {
                if (pathPointsCollection[7] == null) {
                    pathPointsCollection[7] = GetPathPoints(Figures[7]).ToList();
                }
                return pathPointsCollection[7];
            }
        }  
        
        /// <summary>
        /// Gets the points of the nineth figure of path data
        /// </summary>
        public List<Point> PathPointsCollection9 {
            get {
                if (pathPointsCollection[8] == null) {
                    pathPointsCollection[8] = GetPathPoints(Figures[8]).ToList();
                }
                return pathPointsCollection[8];
            }
        }  
        
        /// <summary>
        /// Gets the points of the tenth figure of path data
        /// </summary>
        public List<Point> PathPointsCollection10 {
            get {
                if (pathPointsCollection[9] == null) {
                    pathPointsCollection[9] = GetPathPoints(Figures[9]).ToList();
                }
                return pathPointsCollection[9];
            }
        }  
        
        /// <summary>
        /// Gets the points of the eleventh figure of path data
        /// </summary>
        public List<Point> PathPointsCollection11 {
            get {
                if (pathPointsCollection[10] == null) {
                    pathPointsCollection[10] = GetPathPoints(Figures[10]).ToList();
                }
                return pathPointsCollection[10];
            }
        }  
        
        /// <summary>
        /// Gets the points of the twelfth figure of path data
        /// </summary>
        public List<Point> PathPointsCollection12 {
            get {
                if (pathPointsCollection[11] == null) {
                    pathPointsCollection[11] = GetPathPoints(Figures[11]).ToList();
                }
                return pathPointsCollection[11];
            }
        }  
        
        /// <summary>
        /// Gets the points of the thirteenth figure of path data
        /// </summary>
        public List<Point> PathPointsCollection13 {
            get {
                if (pathPointsCollection[12] == null) {
                    pathPointsCollection[12] = GetPathPoints(Figures[12]).ToList();
                }
                return pathPointsCollection[12];
            }
        }  
         
        /// <summary>
        /// Gets the points of the fourteenth figure of path data
        /// </summary>
        public List<Point> PathPointsCollection14 {
            get {
                if (pathPointsCollection[13] == null) {
                    pathPointsCollection[13] = GetPathPoints(Figures[13]).ToList();
                }
                return pathPointsCollection[13];
            }
        }  

        /// <summary>
        /// Gets the points of the fifteenth figure of path data
        /// </summary>
        public List<Point> PathPointsCollection15 {
            get {
                if (pathPointsCollection[14] == null) {
                    // Index 14 is the last slot of the cache array, so no further figure can be
                    // cached.
                    pathPointsCollection[14] = GetPathPoints(Figures[14]).ToList();
                }
                return pathPointsCollection[14];
            }
        }  
        #endregion        

        #region Custom Methods

        /// <summary>
        /// Yields the start point first, then each point of each segment in order. Example: start
        /// (0,0) with one segment of (1,1) and (2,0) gives (0,0), (1,1), (2,0).
        /// </summary>
        protected IEnumerable<Point> GetPathPoints(PathFigure figure) {
            yield return figure.StartPoint;

            foreach (PathSegment geometry in figure.Segments) {
                // Every segment must be a poly-line segment; arcs, beziers or single line segments
                // make the cast throw.
                PolyLineSegment pathSegment = (PolyLineSegment) geometry;
                foreach (Point point in pathSegment.Points) {
                    yield return point;
                }
            }
        }

        #endregion     
    }
}
