/*
 * Mirrors WPF media types as data-contract classes: brushes, drawings, geometries, path figures
 * and segments, transforms, a matrix and bitmap sources. Their values live in a property store
 * inherited from AutomationObject rather than in backing fields. Each property is paired with a
 * public static AutomationProperty key built from the property's name and CLR type; the getter
 * passes that key to GetProperty and casts the result, and the setter passes the key and value to
 * SetProperty. Every class overrides GetRealType to return the assembly-qualified name of the
 * platform type it stands for. DataContract and DataMember let a DataContractSerializer move
 * instances through those same getters and setters.
 */
namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Adds one stored property, Drawing, to whatever it inherits from TileBrush. Because the
    /// property is typed to the abstract Drawing wrapper, any concrete subclass of Drawing can be
    /// assigned to it.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class DrawingBrush : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.TileBrush
    {
        public DrawingBrush() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Drawing Drawing 
        { 
            // Reads the value stored under DrawingProperty and casts it to the Drawing class. A
            // null result passes a reference cast as null, so an unset slot reads as null here. A
            // stored object of an unrelated type throws InvalidCastException.
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Drawing)GetProperty(DrawingProperty); } 
            // Writes under the same static key that the getter reads. The two accessors must name
            // the same field: if one pointed at another key, values written here would never be
            // seen by the getter.
            set { SetProperty(DrawingProperty, value); } 
        }
          
        /// <summary>
        /// Returns the namespace-qualified type name followed by assembly name, version, culture
        /// and public key token, which is the form Type.GetType accepts. Anything that resolves or
        /// compares real types gets exactly this text, so edits must keep that comma-separated
        /// layout intact.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Media.DrawingBrush, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        /// <summary>
        /// One key object is shared by every DrawingBrush instance and carries the name "Drawing"
        /// plus the declared type. As a static field initializer it runs when the class is
        /// initialized, so it is set before any instance accessor can use it.
        /// </summary>
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty DrawingProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Drawing", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Drawing));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Abstract root for drawing wrappers. It passes itself as the generic argument, so any
    /// subclass inherits AutomationObject&lt;Drawing&gt; as its base. It stores nothing of its own
    /// and only reports its real type name.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public abstract class Drawing : global::ArtOfTest.WebAii.Silverlight.AutomationObject<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Drawing>
    {
        /// <summary>
        /// Public, but because the class is abstract it can only run as part of a subclass
        /// constructor.
        /// </summary>
        public Drawing() : base() { }
          
        /// <summary>
        /// Virtual dispatch decides which name is reported. A subclass that does not override this
        /// method would report the base name System.Windows.Media.Drawing instead of its own.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Media.Drawing, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Abstract base for the seven geometry wrappers below. Transform and Bounds are declared here,
    /// so every geometry subclass stores and serializes these two values alongside its own. The
    /// base is itself a DataContract, which lets the serializer include these inherited members.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public abstract class Geometry : global::ArtOfTest.WebAii.Silverlight.AutomationObject<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry>
    {
        public Geometry() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Transform Transform 
        { 
            // The slot accepts any Transform subclass, such as RotateTransform or MatrixTransform,
            // because the cast targets the abstract base.
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Transform)GetProperty(TransformProperty); } 
            set { SetProperty(TransformProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Rect Bounds 
        { 
            // Bounds is a plain stored slot with a setter. It holds whatever was last set or
            // deserialized, and nothing here derives it from the geometry's radii, points or
            // figures.
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Rect)GetProperty(BoundsProperty); } 
            set { SetProperty(BoundsProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.Geometry, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        /// <summary>
        /// TransformProperty and BoundsProperty are declared once on the base. Every geometry
        /// subclass therefore reads and writes these two values through the same key objects.
        /// </summary>
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty TransformProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Transform", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Transform));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty BoundsProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Bounds", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Rect));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Groups child geometries under a single fill rule. Children is typed to the abstract
    /// Geometry, so a group can hold any geometry wrapper, including another GeometryGroup, which
    /// forms a tree that serialization walks through the getters.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class GeometryGroup : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry
    {
        public GeometryGroup() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.FillRule FillRule 
        { 
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.FillRule)GetProperty(FillRuleProperty); } 
            set { SetProperty(FillRuleProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry> Children 
        { 
            // The cast targets the exact generic type List<Geometry>. A stored
            // List<EllipseGeometry> or a Geometry[] would throw InvalidCastException rather than
            // convert, even though their elements are geometries. A null passes through as null.
            get { return (global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry>)GetProperty(ChildrenProperty); } 
            set { SetProperty(ChildrenProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.GeometryGroup, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        /// <summary>
        /// GeometryGroup declares its own FillRuleProperty. PathGeometry and StreamGeometry do the
        /// same, so there are three separate key objects, each named "FillRule".
        /// </summary>
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty FillRuleProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("FillRule", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.FillRule));
        /// <summary>
        /// The type given to the key, List&lt;Geometry&gt;, matches the getter's cast above.
        /// Changing one without the other breaks the pairing.
        /// </summary>
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty ChildrenProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Children", typeof(global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry>));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Combines two operand geometries under a combine mode. Both operands are typed to the
    /// abstract Geometry, so either one may itself be a CombinedGeometry, and nesting builds a
    /// binary tree of shapes.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class CombinedGeometry : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry
    {
        public CombinedGeometry() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.GeometryCombineMode GeometryCombineMode 
        { 
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.GeometryCombineMode)GetProperty(GeometryCombineModeProperty); } 
            set { SetProperty(GeometryCombineModeProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry Geometry1 
        { 
            // Geometry1 and Geometry2 use separate keys, and their order matters. In the platform
            // type, Exclude keeps the parts of Geometry1 that lie outside Geometry2, so swapping
            // the key fields in these accessors would swap the result.
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry)GetProperty(Geometry1Property); } 
            set { SetProperty(Geometry1Property, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry Geometry2 
        { 
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry)GetProperty(Geometry2Property); } 
            set { SetProperty(Geometry2Property, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.CombinedGeometry, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty GeometryCombineModeProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("GeometryCombineMode", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.GeometryCombineMode));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty Geometry1Property = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Geometry1", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty Geometry2Property = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Geometry2", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Describes an ellipse by two radii and a center point. The Transform and Bounds slots are
    /// inherited from Geometry.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class EllipseGeometry : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry
    {
        public EllipseGeometry() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public double RadiusX 
        { 
            // This cast unboxes and succeeds only for a boxed double. If GetProperty yields null
            // it throws NullReferenceException. A boxed int such as 5 throws InvalidCastException
            // even though 5 fits in a double.
            get { return (double)GetProperty(RadiusXProperty); } 
            // SetProperty receives value boxed as a double, which is exactly the type the getter
            // unboxes.
            set { SetProperty(RadiusXProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public double RadiusY 
        { 
            get { return (double)GetProperty(RadiusYProperty); } 
            set { SetProperty(RadiusYProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point Center 
        { 
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point)GetProperty(CenterProperty); } 
            set { SetProperty(CenterProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.EllipseGeometry, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        /// <summary>
        /// RadiusXProperty and RadiusYProperty here are distinct objects from RectangleGeometry's
        /// keys of the same names.
        /// </summary>
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty RadiusXProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("RadiusX", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty RadiusYProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("RadiusY", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty CenterProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Center", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Describes a line segment as two independent points, each under its own key, with no link
    /// between them.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class LineGeometry : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry
    {
        public LineGeometry() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point StartPoint 
        { 
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point)GetProperty(StartPointProperty); } 
            set { SetProperty(StartPointProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point EndPoint 
        { 
            // EndPoint is read and written only through EndPointProperty. It is never inferred
            // from StartPoint.
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point)GetProperty(EndPointProperty); } 
            set { SetProperty(EndPointProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.LineGeometry, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        /// <summary>
        /// This StartPointProperty is a different object from PathFigure.StartPointProperty,
        /// although both are named "StartPoint" and typed Point.
        /// </summary>
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty StartPointProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("StartPoint", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty EndPointProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("EndPoint", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Top of a three-level structure: the geometry holds figures, each figure holds segments, and
    /// a PolyLineSegment holds points. Each level is a separate AutomationObject with its own
    /// store.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class PathGeometry : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry
    {
        public PathGeometry() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.FillRule FillRule 
        { 
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.FillRule)GetProperty(FillRuleProperty); } 
            set { SetProperty(FillRuleProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.PathFigure> Figures 
        { 
            // Returns the stored object cast to List<PathFigure>. The exact-type rule applies:
            // only that list type or null passes the cast.
            get { return (global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.PathFigure>)GetProperty(FiguresProperty); } 
            set { SetProperty(FiguresProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.PathGeometry, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        /// <summary>
        /// Its own fill-rule key, separate from the keys in GeometryGroup and StreamGeometry.
        /// </summary>
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty FillRuleProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("FillRule", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.FillRule));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty FiguresProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Figures", typeof(global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.PathFigure>));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Abstract base for path segments; of the classes here, only PolyLineSegment derives from it.
    /// PathFigure.Segments is typed to this base so it can hold any segment subclass.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public abstract class PathSegment : global::ArtOfTest.WebAii.Silverlight.AutomationObject<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.PathSegment>
    {
        public PathSegment() : base() { }
          
        /// <summary>
        /// PolyLineSegment overrides this method, so its instances report their own name. This text
        /// is returned only for a subclass that has no override.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Media.PathSegment, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Describes one figure: a start point, an ordered list of segments, and two flags. The list
    /// keeps insertion order, which in the platform is the order segments are drawn, beginning at
    /// StartPoint.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class PathFigure : global::ArtOfTest.WebAii.Silverlight.AutomationObject<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.PathFigure>
    {
        public PathFigure() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.PathSegment> Segments 
        { 
            // The cast targets exactly List<PathSegment>. A List<PolyLineSegment> stored in this
            // slot would throw InvalidCastException even though every element is a PathSegment.
            get { return (global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.PathSegment>)GetProperty(SegmentsProperty); } 
            set { SetProperty(SegmentsProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point StartPoint 
        { 
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point)GetProperty(StartPointProperty); } 
            set { SetProperty(StartPointProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public bool IsClosed 
        { 
            // There is no fallback to false. If GetProperty yields null, unboxing to bool throws
            // NullReferenceException, and a non-bool stored value throws InvalidCastException.
            get { return (bool)GetProperty(IsClosedProperty); } 
            set { SetProperty(IsClosedProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public bool IsFilled 
        { 
            // IsFilled is stored independently of IsClosed, so a figure can be filled without
            // being marked closed and the reverse.
            get { return (bool)GetProperty(IsFilledProperty); } 
            set { SetProperty(IsFilledProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.PathFigure, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        /// <summary>
        /// This class has four keys, one per property. Each key's declared type matches the cast in
        /// its getter: List&lt;PathSegment&gt;, Point, bool and bool.
        /// </summary>
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty SegmentsProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Segments", typeof(global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.PathSegment>));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty StartPointProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("StartPoint", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty IsClosedProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("IsClosed", typeof(bool));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty IsFilledProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("IsFilled", typeof(bool));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// A segment made of a list of points. Unlike the geometry classes, it inherits no Transform or
    /// Bounds slots, because PathSegment declares none.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class PolyLineSegment : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.PathSegment
    {
        public PolyLineSegment() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point> Points 
        { 
            // The cast targets exactly List<Point>, so the slot must hold that list type or null.
            get { return (global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point>)GetProperty(PointsProperty); } 
            set { SetProperty(PointsProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.PolyLineSegment, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty PointsProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Points", typeof(global::System.Collections.Generic.List<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Point>));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Describes a rectangle by its Rect plus two corner radii. In the platform type, radii of zero
    /// give square corners.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class RectangleGeometry : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry
    {
        public RectangleGeometry() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public double RadiusX 
        { 
            get { return (double)GetProperty(RadiusXProperty); } 
            set { SetProperty(RadiusXProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public double RadiusY 
        { 
            get { return (double)GetProperty(RadiusYProperty); } 
            set { SetProperty(RadiusYProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Rect Rect 
        { 
            // Rect here is the rectangle stored in this geometry. It is a separate key from the
            // inherited Bounds, so setting one leaves the other unchanged.
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Rect)GetProperty(RectProperty); } 
            set { SetProperty(RectProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.RectangleGeometry, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty RadiusXProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("RadiusX", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty RadiusYProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("RadiusY", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty RectProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Rect", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Rect));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Beyond the inherited Transform and Bounds, this wrapper stores only a fill rule. It holds no
    /// figure or point data of its own.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class StreamGeometry : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Geometry
    {
        public StreamGeometry() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.FillRule FillRule 
        { 
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.FillRule)GetProperty(FillRuleProperty); } 
            set { SetProperty(FillRuleProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.StreamGeometry, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty FillRuleProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("FillRule", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.FillRule));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Abstract base for the five transform wrappers below. It declares no properties, so each
    /// transform's state lives entirely in the subclass keys.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public abstract class Transform : global::ArtOfTest.WebAii.Silverlight.AutomationObject<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Transform>
    {
        /// <summary>
        /// Reachable only through a subclass constructor, because the class is abstract.
        /// </summary>
        public Transform() : base() { }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.Transform, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Holds a Matrix wrapper, which is itself an AutomationObject. The entries therefore sit in
    /// the Matrix object's own store, one level below this transform.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class MatrixTransform : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Transform
    {
        public MatrixTransform() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Matrix Matrix 
        { 
            // Matrix is a class here, so an unset slot reads as null. Code that then reads M11
            // through the result would hit NullReferenceException.
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Matrix)GetProperty(MatrixProperty); } 
            set { SetProperty(MatrixProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.MatrixTransform, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty MatrixProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Matrix", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Matrix));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// The only wrapper here whose properties are all virtual, so a subclass can override how any
    /// entry is read or written. It holds six matrix entries plus three values that the platform
    /// derives from them, and all nine are stored independently.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class Matrix : global::ArtOfTest.WebAii.Silverlight.AutomationObject<global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Matrix>
    {
        [global::System.Runtime.Serialization.DataMember]
        public virtual bool IsIdentity 
        { 
            // IsIdentity is stored, not computed. Setting M11 = M22 = 1 with every other entry 0
            // leaves this at whatever was last stored, so code building a Matrix by hand has to
            // set it too.
            get { return (bool)GetProperty(IsIdentityProperty); } 
            set { SetProperty(IsIdentityProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public virtual double Determinant 
        { 
            // Determinant is stored, not computed. With M11 = 2, M22 = 3 and M12 = M21 = 0, the
            // platform value M11*M22 − M12*M21 is 6, but this slot keeps its last stored value
            // until it is set explicitly.
            get { return (double)GetProperty(DeterminantProperty); } 
            set { SetProperty(DeterminantProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public virtual bool HasInverse 
        { 
            // HasInverse is also a plain stored flag. In the platform it is true exactly when the
            // determinant is nonzero, and nothing here enforces that link.
            get { return (bool)GetProperty(HasInverseProperty); } 
            set { SetProperty(HasInverseProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public virtual double M11 
        { 
            // In the platform's affine layout, a point (x, y) maps to (x*M11 + y*M21 + OffsetX,
            // x*M12 + y*M22 + OffsetY). For example, M11 = 2, M22 = 3, OffsetX = 10 and the rest 0
            // maps (1, 1) to (12, 3). This class stores the entries but performs no mapping.
            get { return (double)GetProperty(M11Property); } 
            set { SetProperty(M11Property, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public virtual double M12 
        { 
            get { return (double)GetProperty(M12Property); } 
            set { SetProperty(M12Property, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public virtual double M21 
        { 
            get { return (double)GetProperty(M21Property); } 
            set { SetProperty(M21Property, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public virtual double M22 
        { 
            get { return (double)GetProperty(M22Property); } 
            set { SetProperty(M22Property, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public virtual double OffsetX 
        { 
            // OffsetX and OffsetY are the translation part of that mapping and are stored like the
            // other entries.
            get { return (double)GetProperty(OffsetXProperty); } 
            set { SetProperty(OffsetXProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public virtual double OffsetY 
        { 
            get { return (double)GetProperty(OffsetYProperty); } 
            set { SetProperty(OffsetYProperty, value); } 
        }
          
        /// <summary>
        /// The name points at the WindowsBase assembly, where the platform Matrix type lives,
        /// rather than at PresentationCore like most wrappers here.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Media.Matrix, WindowsBase, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        /// <summary>
        /// Member order does not change initialization: the static keys below are initialized in
        /// textual order before first use, whether or not this constructor runs.
        /// </summary>
        public Matrix() : base() { }
        
        /// <summary>
        /// There are nine keys, one per property, and each getter's cast matches the type given
        /// here, either bool or double.
        /// </summary>
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty IsIdentityProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("IsIdentity", typeof(bool));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty DeterminantProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Determinant", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty HasInverseProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("HasInverse", typeof(bool));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty M11Property = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("M11", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty M12Property = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("M12", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty M21Property = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("M21", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty M22Property = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("M22", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty OffsetXProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("OffsetX", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty OffsetYProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("OffsetY", typeof(double));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Stores a rotation angle and a center. In the platform, Angle is in degrees, clockwise about
    /// (CenterX, CenterY). This wrapper only stores the three values.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class RotateTransform : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Transform
    {
        public RotateTransform() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public double Angle 
        { 
            get { return (double)GetProperty(AngleProperty); } 
            set { SetProperty(AngleProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public double CenterX 
        { 
            get { return (double)GetProperty(CenterXProperty); } 
            set { SetProperty(CenterXProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public double CenterY 
        { 
            get { return (double)GetProperty(CenterYProperty); } 
            set { SetProperty(CenterYProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.RotateTransform, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        /// <summary>
        /// RotateTransform, ScaleTransform and SkewTransform each declare their own CenterX and
        /// CenterY keys, so these are separate objects that share names.
        /// </summary>
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty AngleProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Angle", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty CenterXProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("CenterX", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty CenterYProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("CenterY", typeof(double));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Stores scale factors about a center. In the platform, ScaleX = 2 with CenterX = 10 maps x =
    /// 20 to 10 + 2 × (20 − 10) = 30, while a point at the center stays where it is.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class ScaleTransform : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Transform
    {
        public ScaleTransform() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public double ScaleX 
        { 
            get { return (double)GetProperty(ScaleXProperty); } 
            set { SetProperty(ScaleXProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public double ScaleY 
        { 
            get { return (double)GetProperty(ScaleYProperty); } 
            set { SetProperty(ScaleYProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public double CenterX 
        { 
            get { return (double)GetProperty(CenterXProperty); } 
            set { SetProperty(CenterXProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public double CenterY 
        { 
            get { return (double)GetProperty(CenterYProperty); } 
            set { SetProperty(CenterYProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.ScaleTransform, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty ScaleXProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("ScaleX", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty ScaleYProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("ScaleY", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty CenterXProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("CenterX", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty CenterYProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("CenterY", typeof(double));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Stores skew angles in degrees about a center. AngleX and AngleY each have their own key and
    /// do not affect each other.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class SkewTransform : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Transform
    {
        public SkewTransform() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public double AngleX 
        { 
            get { return (double)GetProperty(AngleXProperty); } 
            set { SetProperty(AngleXProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public double AngleY 
        { 
            get { return (double)GetProperty(AngleYProperty); } 
            set { SetProperty(AngleYProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public double CenterX 
        { 
            get { return (double)GetProperty(CenterXProperty); } 
            set { SetProperty(CenterXProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public double CenterY 
        { 
            get { return (double)GetProperty(CenterYProperty); } 
            set { SetProperty(CenterYProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.SkewTransform, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty AngleXProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("AngleX", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty AngleYProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("AngleY", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty CenterXProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("CenterX", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty CenterYProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("CenterY", typeof(double));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Stores an offset. In the platform, X = 5 and Y = −3 move the point (1, 1) to (6, −2).
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class TranslateTransform : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Transform
    {
        public TranslateTransform() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public double X 
        { 
            get { return (double)GetProperty(XProperty); } 
            set { SetProperty(XProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public double Y 
        { 
            get { return (double)GetProperty(YProperty); } 
            set { SetProperty(YProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.TranslateTransform, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty XProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("X", typeof(double));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty YProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Y", typeof(double));
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Abstract, with no properties of its own. It extends ImageSource and is the base for
    /// BitmapFrame and BitmapImage.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public abstract class BitmapSource : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.ImageSource
    {
        public BitmapSource() : base() { }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.Imaging.BitmapSource, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Abstract and property-free. Its two concrete subclasses below add nothing either, so the
    /// only difference between them is the name that GetRealType reports.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public abstract class BitmapFrame : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapSource
    {
        public BitmapFrame() : base() { }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.Imaging.BitmapFrame, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Concrete but stores nothing of its own. An instance carries only what it inherits, and
    /// GetRealType is what tells it apart from BitmapFrameEncode.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class BitmapFrameDecode : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapFrame
    {
        public BitmapFrameDecode() : base() { }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.Imaging.BitmapFrameDecode, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Mirrors BitmapFrameDecode except for the reported real type name.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class BitmapFrameEncode : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapFrame
    {
        public BitmapFrameEncode() : base() { }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.Imaging.BitmapFrameEncode, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// The only concrete bitmap wrapper here with stored properties: two decode sizes, a rotation,
    /// a source rectangle, and create and cache options, each under its own key.
    /// </summary>
    [global::System.Runtime.Serialization.DataContract]
    public class BitmapImage : global::ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapSource
    {
        public BitmapImage() : base() { }
        
        [global::System.Runtime.Serialization.DataMember]
        public int DecodePixelWidth 
        { 
            // Unboxing to int succeeds only for a boxed int. A boxed long or double such as 100L
            // or 100.0 throws InvalidCastException, and null throws NullReferenceException.
            get { return (int)GetProperty(DecodePixelWidthProperty); } 
            set { SetProperty(DecodePixelWidthProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public int DecodePixelHeight 
        { 
            get { return (int)GetProperty(DecodePixelHeightProperty); } 
            set { SetProperty(DecodePixelHeightProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Rotation Rotation 
        { 
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Rotation)GetProperty(RotationProperty); } 
            set { SetProperty(RotationProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Int32Rect SourceRect 
        { 
            // SourceRect is typed as the Int32Rect wrapper, which is distinct from the Rect
            // wrapper that the geometry classes use.
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Int32Rect)GetProperty(SourceRectProperty); } 
            set { SetProperty(SourceRectProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapCreateOptions CreateOptions 
        { 
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapCreateOptions)GetProperty(CreateOptionsProperty); } 
            set { SetProperty(CreateOptionsProperty, value); } 
        }
        
        [global::System.Runtime.Serialization.DataMember]
        public global::ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapCacheOption CacheOption 
        { 
            get { return (global::ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapCacheOption)GetProperty(CacheOptionProperty); } 
            set { SetProperty(CacheOptionProperty, value); } 
        }
          
        public override string GetRealType()
        {
            return "System.Windows.Media.Imaging.BitmapImage, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        /// <summary>
        /// There are six keys, one per property, and their declared types (int, int, Rotation,
        /// Int32Rect, BitmapCreateOptions, BitmapCacheOption) match the getters' casts in order.
        /// </summary>
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty DecodePixelWidthProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("DecodePixelWidth", typeof(int));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty DecodePixelHeightProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("DecodePixelHeight", typeof(int));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty RotationProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("Rotation", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Rotation));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty SourceRectProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("SourceRect", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.Int32Rect));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty CreateOptionsProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("CreateOptions", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapCreateOptions));
        public static global::ArtOfTest.WebAii.Silverlight.AutomationProperty CacheOptionProperty = new global::ArtOfTest.WebAii.Silverlight.AutomationProperty("CacheOption", typeof(global::ArtOfTest.WebAii.Controls.Xaml.Wpf.BitmapCacheOption));
    }
}
