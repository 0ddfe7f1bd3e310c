using System;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Wrapper for a remote System.Windows.Point.
    /// </summary>
    [DataContract]
    public class Point : AutomationObject<Point>
    {
        public static AutomationProperty XProperty = new AutomationProperty("X", typeof(double));
        public static AutomationProperty YProperty = new AutomationProperty("Y", typeof(double));

        public Point()
        {
        }

        [DataMember]
        public double X
        {
            get { return (double)GetProperty(XProperty); }
            set { SetProperty(XProperty, value); }
        }

        [DataMember]
        public double Y
        {
            get { return (double)GetProperty(YProperty); }
            set { SetProperty(YProperty, value); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Point, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Wrapper for a remote System.Windows.Media.Transform, the render and brush transforms.
    /// </summary>
    [DataContract]
    public class Transform : AutomationObject<Transform>
    {
        public Transform()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.Transform, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Base wrapper for the remote geometries (ellipse, rectangle, line, group); a geometry may
    /// carry a transform.
    /// </summary>
    [DataContract]
    public abstract class Geometry : AutomationObject<Geometry>
    {
        public static AutomationProperty TransformProperty = new AutomationProperty("Transform", typeof(Transform));
        public static AutomationProperty BoundsProperty = new AutomationProperty("Bounds", typeof(Rect));

        public Geometry()
        {
        }

        [DataMember]
        public Transform Transform
        {
            get { return (Transform)GetProperty(TransformProperty); }
            set { SetProperty(TransformProperty, value); }
        }

        /// <summary>
        /// The rectangle that the geometry covers.
        /// </summary>
        public Rect Bounds
        {
            get { return (Rect)GetProperty(BoundsProperty); }
        }

        public override string GetRealType()
        {
            return "System.Windows.Media.Geometry, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }
}
