using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Wrapper for a remote System.Windows.Media.SolidColorBrush: one color over the whole area.
    /// </summary>
    [DataContract]
    public class SolidColorBrush : Brush
    {
        public static AutomationProperty ColorProperty = new AutomationProperty("Color", typeof(Color));

        public SolidColorBrush()
        {
        }

        [DataMember]
        public Color Color
        {
            get { return (Color)GetProperty(ColorProperty); }
            set { SetProperty(ColorProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.SolidColorBrush, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Wrapper for a remote System.Windows.Media.GradientStop: a color at an offset along the gradient.
    /// </summary>
    [DataContract]
    public class GradientStop : AutomationObject<GradientStop>
    {
        public static AutomationProperty ColorProperty = new AutomationProperty("Color", typeof(Color));
        public static AutomationProperty OffsetProperty = new AutomationProperty("Offset", typeof(double));

        public GradientStop()
        {
        }

        [DataMember]
        public Color Color
        {
            get { return (Color)GetProperty(ColorProperty); }
            set { SetProperty(ColorProperty, value); }
        }

        [DataMember]
        public double Offset
        {
            get { return (double)GetProperty(OffsetProperty); }
            set { SetProperty(OffsetProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.GradientStop, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Base wrapper for the remote gradient brushes; the stops are read in the order they are drawn.
    /// </summary>
    [DataContract]
    public abstract class GradientBrush : Brush
    {
        public static AutomationProperty GradientStopsProperty = new AutomationProperty("GradientStops", typeof(List<GradientStop>));

        public GradientBrush()
        {
        }

        [DataMember]
        public List<GradientStop> GradientStops
        {
            get { return (List<GradientStop>)GetProperty(GradientStopsProperty); }
            set { SetProperty(GradientStopsProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.GradientBrush, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Wrapper for a remote System.Windows.Media.LinearGradientBrush.
    /// </summary>
    [DataContract]
    public class LinearGradientBrush : GradientBrush
    {
        public LinearGradientBrush()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.LinearGradientBrush, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Wrapper for a remote System.Windows.Media.MatrixTransform.
    /// </summary>
    [DataContract]
    public class MatrixTransform : Transform
    {
        public MatrixTransform()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.MatrixTransform, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Wrapper for a remote System.Windows.Media.ScaleTransform: the horizontal and vertical scale factors.
    /// </summary>
    [DataContract]
    public class ScaleTransform : Transform
    {
        public static AutomationProperty ScaleXProperty = new AutomationProperty("ScaleX", typeof(double));
        public static AutomationProperty ScaleYProperty = new AutomationProperty("ScaleY", typeof(double));

        public ScaleTransform()
        {
        }

        [DataMember]
        public double ScaleX
        {
            get { return (double)GetProperty(ScaleXProperty); }
            set { SetProperty(ScaleXProperty, value); }
        }

        [DataMember]
        public double ScaleY
        {
            get { return (double)GetProperty(ScaleYProperty); }
            set { SetProperty(ScaleYProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.ScaleTransform, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Wrapper for a remote System.Windows.Media.RotateTransform: the angle in degrees, clockwise.
    /// </summary>
    [DataContract]
    public class RotateTransform : Transform
    {
        public static AutomationProperty AngleProperty = new AutomationProperty("Angle", typeof(double));

        public RotateTransform()
        {
        }

        [DataMember]
        public double Angle
        {
            get { return (double)GetProperty(AngleProperty); }
            set { SetProperty(AngleProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.RotateTransform, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Wrapper for a remote System.Windows.Media.PathSegment, the base of the segments of a figure.
    /// </summary>
    [DataContract]
    public abstract class PathSegment : AutomationObject<PathSegment>
    {
        public PathSegment()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.PathSegment, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Wrapper for a remote System.Windows.Media.PolyLineSegment: straight lines through its points, in order.
    /// </summary>
    [DataContract]
    public class PolyLineSegment : PathSegment
    {
        public static AutomationProperty PointsProperty = new AutomationProperty("Points", typeof(List<Point>));

        public PolyLineSegment()
        {
        }

        [DataMember]
        public List<Point> Points
        {
            get { return (List<Point>)GetProperty(PointsProperty); }
            set { SetProperty(PointsProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.PolyLineSegment, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Wrapper for a remote System.Windows.Media.PathFigure: it starts at StartPoint and goes on through its segments.
    /// </summary>
    [DataContract]
    public class PathFigure : AutomationObject<PathFigure>
    {
        public static AutomationProperty StartPointProperty = new AutomationProperty("StartPoint", typeof(Point));
        public static AutomationProperty SegmentsProperty = new AutomationProperty("Segments", typeof(List<PathSegment>));

        public PathFigure()
        {
        }

        [DataMember]
        public Point StartPoint
        {
            get { return (Point)GetProperty(StartPointProperty); }
            set { SetProperty(StartPointProperty, value); }
        }

        [DataMember]
        public List<PathSegment> Segments
        {
            get { return (List<PathSegment>)GetProperty(SegmentsProperty); }
            set { SetProperty(SegmentsProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.PathFigure, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Wrapper for a remote System.Windows.Media.PathGeometry: the figures of a path.
    /// </summary>
    [DataContract]
    public class PathGeometry : Geometry
    {
        public static AutomationProperty FiguresProperty = new AutomationProperty("Figures", typeof(List<PathFigure>));

        public PathGeometry()
        {
        }

        [DataMember]
        public List<PathFigure> Figures
        {
            get { return (List<PathFigure>)GetProperty(FiguresProperty); }
            set { SetProperty(FiguresProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.PathGeometry, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }
}
