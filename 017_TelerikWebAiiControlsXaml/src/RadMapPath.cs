/*
 * Wraps a found Path so map tests can inspect its geometry and brushes. The ellipse getters assume
 * Path.Data is a GeometryGroup of EllipseGeometry children and return one value per child in child
 * order, so index i in RadiusX, RadiusY, CenterXPoint and CenterYPoint describes the same ellipse.
 * The figure getters instead assume a PathGeometry whose figures hold only PolyLineSegments. Each
 * numbered PathPointsCollection property flattens one figure and keeps the result in a fixed
 * array, so reading a property twice returns the same list. The wrong geometry kind throws a cast
 * or null-reference exception rather than returning empty.
 */
using System.Collections.Generic;
using System.Linq;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Unlike the other shape wrappers here, this one derives from Control, but every member shown
    /// reads the wrapped Path.
    /// </summary>
    public class RadMapPath : Control
    {
        /// <summary>
        /// One slot per figure index 0 to 14, null until the matching numbered property is first
        /// read; slots are never cleared, so later changes to the path are not seen.
        /// </summary>
        private readonly List<Point>[] pathPointsCollections = new List<Point>[15];

        public RadMapPath(Path path)
        {
            this.Path = path;
        }

        public Path Path { get; private set; }

        public double[] RadiusX
        {
            get {                
                // Hard cast: any Data other than a GeometryGroup throws InvalidCastException, and
                // so does any child that is not an EllipseGeometry. An empty group gives an empty
                // array, and two ellipses with RadiusX 5 and 8 give [5, 8].
                GeometryGroup group = (GeometryGroup)this.Path.Data;
                List<double> radiusXCollection = new List<double>();

                foreach (Geometry geometry in group.Children)
                {
                    EllipseGeometry e = (EllipseGeometry)geometry;
                    radiusXCollection.Add(e.RadiusX);
                }

                return radiusXCollection.ToArray(); 
            }
        }

        public double[] RadiusY
        {
            get
            {
                GeometryGroup group = (GeometryGroup)this.Path.Data;
                List<double> radiusYCollection = new List<double>();

                foreach (Geometry geometry in group.Children)
                {
                    EllipseGeometry e = (EllipseGeometry)geometry;
                    radiusYCollection.Add(e.RadiusY);
                }

                return radiusYCollection.ToArray(); ;
            }
        }

        public double[] CenterXPoint
        {
            get
            {
                // Center.X of each ellipse, in the same order as RadiusX.
                GeometryGroup group = (GeometryGroup)this.Path.Data;
                List<double> centerXCollection = new List<double>();

                foreach (Geometry geometry in group.Children)
                {
                    EllipseGeometry e = (EllipseGeometry)geometry;
                    centerXCollection.Add(e.Center.X);
                }

                return centerXCollection.ToArray(); ;
            }
        }

        public double[] CenterYPoint
        {
            get
            {
                GeometryGroup group = (GeometryGroup)this.Path.Data;
                List<double> centerYCollection = new List<double>();

                foreach (Geometry geometry in group.Children)
                {
                    EllipseGeometry e = (EllipseGeometry)geometry;
                    centerYCollection.Add(e.Center.Y);
                }

                return centerYCollection.ToArray(); ;
            }
        }

        public double XValue
        {
            get
            {
                // Bounds is the geometry's bounding box, so XValue and YValue give its top-left
                // corner and Height and Width its extent, whatever kind of geometry Data holds.
                return this.Path.Data.Bounds.X;
            }
        }

        public double YValue
        {
            get
            {
                return this.Path.Data.Bounds.Y;
            }
        }

        public double Height
        {
            get
            {
                return this.Path.Data.Bounds.Height;
            }
        }

        public double Width
        {
            get
            {
                return this.Path.Data.Bounds.Width;
            }
        }

        public Color Color
        {
            get
            {
                // Fill colour only for a SolidColorBrush fill, otherwise null; PathColorValue
                // passes that null on to Helper.
                if (this.Path.Fill is SolidColorBrush)
                {
                    var solidColorBrush = this.Path.Fill as SolidColorBrush;
                    return solidColorBrush.Color;
                }
                return null;
            }
        }

        public string PathColorValue 
        {
            get
            {
                return Helper.GetColorRGBPatternValue(this.Color);
            }
        }

        public Color Stroke
        {
            get
            {
                if (this.Path.Stroke is SolidColorBrush)
                {
                    var solidColorBrush = this.Path.Stroke as SolidColorBrush;
                    return solidColorBrush.Color;
                }
                return null;
            }
        }

        public List<GradientStop> GradientStops
        {
            get
            {
                // Only the Fill is checked; a gradient stroke is not reported here.
                if (this.Path.Fill is LinearGradientBrush)
                {
                    var linearGradientBrush = this.Path.Fill as LinearGradientBrush;
                    return linearGradientBrush.GradientStops;
                }
                return null;
            }
        }

        public string PathStrokeValue
        {
            // Formats Stroke through Helper; as with PathColorValue, a non-solid brush hands
            // Helper null.
            get
            {
                return Helper.GetColorRGBPatternValue(this.Stroke);
            }
        }

        public double StrokeThickness
        {
            get
            {
                return this.Path.StrokeThickness;
            }
        }

        public Visibility Visibility
        {
            get
            {
                return this.Path.Visibility;
            }
        }

        public List<PathFigure> Figures
        {
            get
            {
                // as returns null when Data is not a PathGeometry, so the Figures access then
                // throws NullReferenceException; Path.Data is read again on each call.
                return (this.Path.Data as PathGeometry).Figures;
            }
        }

        public object PathData
        {
            get
            {
                // Calls ToString on the geometry object through InvokeMethod and returns the
                // result untyped.
                return this.Path.Data.InvokeMethod("ToString");
            }
        }

        /// <summary>
        /// When pathPointsCollections[0] is still null, fills it from the first figure. Figures[0]
        /// throws ArgumentOutOfRangeException if the geometry has no figures.
        /// </summary>
        public List<Point> PathPointsCollection
        {
            get
            {
                if (this.pathPointsCollections[0] == null)
                {
                    // ToList runs the GetPathPoints iterator at once, so any segment cast error
                    // surfaces on this first read. The resulting list, even an empty one, is what
                    // later reads return.
                    this.pathPointsCollections[0] = GetPathPoints(this.Figures[0]).ToList();
                }

                return this.pathPointsCollections[0];
            }
        }

        /// <summary>
        /// Same lazy fill as PathPointsCollection for the next figure: suffix N uses slot and
        /// figure index N minus 1, so this one reads Figures[1] and throws
        /// ArgumentOutOfRangeException on a path with a single figure.
        /// </summary>
        public List<Point> PathPointsCollection2
        {
            get
            {
                if (this.pathPointsCollections[1] == null)
                {
                    this.pathPointsCollections[1] = GetPathPoints(this.Figures[1]).ToList();
                }

                return this.pathPointsCollections[1];
            }
        }

        /// <summary>
        /// PathPointsCollection3 through PathPointsCollection15 repeat the pattern for indices 2 to
        /// 14; a path with more than 15 figures has no property for the rest.
        /// </summary>
        public List<Point> PathPointsCollection3
        {
            get
            {
                if (this.pathPointsCollections[2] == null)
                {
                    this.pathPointsCollections[2] = GetPathPoints(this.Figures[2]).ToList();
                }

                return this.pathPointsCollections[2];
            }
        }

        public List<Point> PathPointsCollection4
        {
            get
            {
                if (this.pathPointsCollections[3] == null)
                {
                    this.pathPointsCollections[3] = GetPathPoints(this.Figures[3]).ToList();
                }

                return this.pathPointsCollections[3];
            }
        }

        public List<Point> PathPointsCollection5
        {
            get
            {
                if (this.pathPointsCollections[4] == null)
                {
                    this.pathPointsCollections[4] = GetPathPoints(this.Figures[4]).ToList();
                }

                return this.pathPointsCollections[4];
            }
        }

        public List<Point> PathPointsCollection6
        {
            get
            {
                if (this.pathPointsCollections[5] == null)
                {
                    this.pathPointsCollections[5] = GetPathPoints(this.Figures[5]).ToList();
                }

                return this.pathPointsCollections[5];
            }
        }

        public List<Point> PathPointsCollection7
        {
            get
            {
                if (this.pathPointsCollections[6] == null)
                {
                    this.pathPointsCollections[6] = GetPathPoints(this.Figures[6]).ToList();
                }

                return this.pathPointsCollections[6];
            }
        }

        public List<Point> PathPointsCollection8
        {
            get
            {
                if (this.pathPointsCollections[7] == null)
                {
                    this.pathPointsCollections[7] = GetPathPoints(this.Figures[7]).ToList();
                }

                return this.pathPointsCollections[7];
            }
        }

        public List<Point> PathPointsCollection9
        {
            get
            {
                if (this.pathPointsCollections[8] == null)
                {
                    this.pathPointsCollections[8] = GetPathPoints(this.Figures[8]).ToList();
                }

                return this.pathPointsCollections[8];
            }
        }

        public List<Point> PathPointsCollection10
        {
            get
            {
                if (this.pathPointsCollections[9] == null)
                {
                    this.pathPointsCollections[9] = GetPathPoints(this.Figures[9]).ToList();
                }

                return this.pathPointsCollections[9];
            }
        }

        public List<Point> PathPointsCollection11
        {
            get
            {
                if (this.pathPointsCollections[10] == null)
                {
                    this.pathPointsCollections[10] = GetPathPoints(this.Figures[10]).ToList();
                }

                return this.pathPointsCollections[10];
            }
        }

        public List<Point> PathPointsCollection12
        {
            get
            {
                if (this.pathPointsCollections[11] == null)
                {
                    this.pathPointsCollections[11] = GetPathPoints(this.Figures[11]).ToList();
                }

                return this.pathPointsCollections[11];
            }
        }

        public List<Point> PathPointsCollection13
        {
            get
            {
                if (this.pathPointsCollections[12] == null)
                {
                    this.pathPointsCollections[12] = GetPathPoints(this.Figures[12]).ToList();
                }

                return this.pathPointsCollections[12];
            }
        }

        public List<Point> PathPointsCollection14
        {
            get
            {
                if (this.pathPointsCollections[13] == null)
                {
                    this.pathPointsCollections[13] = GetPathPoints(this.Figures[13]).ToList();
                }

                return this.pathPointsCollections[13];
            }
        }

        public List<Point> PathPointsCollection15
        {
            get
            {
                if (this.pathPointsCollections[14] == null)
                {
                    this.pathPointsCollections[14] = GetPathPoints(this.Figures[14]).ToList();
                }

                return this.pathPointsCollections[14];
            }
        }

        /// <summary>
        /// Yields the figure's StartPoint, then every point of each segment in order. For example,
        /// StartPoint (0,0) and one segment with points (1,1) and (2,0) yield (0,0), (1,1), (2,0).
        /// </summary>
        protected IEnumerable<Point> GetPathPoints(PathFigure figure)
        {
            yield return figure.StartPoint;
            
            foreach (PathSegment pathSegment in figure.Segments)
            {
                // Each segment is cast to PolyLineSegment; any other segment kind throws
                // InvalidCastException when enumeration reaches it, not when the method is called.
                PolyLineSegment pathSegmentNext = (PolyLineSegment)pathSegment;
 
                foreach (Point point in pathSegmentNext.Points)
                {
                    yield return point;
                }
            }
        }
    }
}
