using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Wrapper for a remote ellipse geometry; each value is stored through GetProperty and
    /// SetProperty under its AutomationProperty, and DataMember lets the serializer carry it.
    /// </summary>
    [DataContract]
    public class EllipseGeometry : Geometry
    {
        public EllipseGeometry()
        {
        }
        
        #region Properties
    
        ///
        /// Gets Gets or sets The center of the ellipse.
        /// 
        public static AutomationProperty CenterProperty = new AutomationProperty("Center", typeof(Point));
        /// <summary>
        /// The property name given to AutomationProperty must match the member name on the real
        /// type, since it is the key the value is stored under.
        /// </summary>
        [DataMember]public Point Center
        {
            // The cast is unchecked by anything shown, so a stored value of another type throws
            // InvalidCastException here.
            get{return(Point)GetProperty(CenterProperty);}
            set {SetProperty(CenterProperty, value);}
        }
        ///
        /// Gets Gets or sets The x-radius of the ellipse.
        /// 
        public static AutomationProperty RadiusXProperty = new AutomationProperty("RadiusX", typeof(double));
        /// <summary>
        /// A double is a value type, so reading this before any value has been stored fails on the
        /// unboxing cast if GetProperty returns null.
        /// </summary>
        [DataMember]public double RadiusX
        {
            get{return(double)GetProperty(RadiusXProperty);}
            set {SetProperty(RadiusXProperty, value);}
        }
        ///
        /// Gets Gets or sets The y-radius of the ellipse.
        /// 
        public static AutomationProperty RadiusYProperty = new AutomationProperty("RadiusY", typeof(double));
        [DataMember]public double RadiusY
        {
            get{return(double)GetProperty(RadiusYProperty);}
            set {SetProperty(RadiusYProperty, value);}
        }
        #endregion
        //---------------------------------------
        public override string GetRealType(){ return "System.Windows.Media.EllipseGeometry, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Wrapper for a remote rectangle geometry, with corner rounding given by RadiusX and RadiusY.
    /// </summary>
    [DataContract]
    public class RectangleGeometry : Geometry
    {
        public RectangleGeometry()
        {
        }
        
        #region Properties
    
        ///
        /// Gets Gets or sets The geometry used to define the shape of the object.
        /// 
        public static AutomationProperty RectProperty = new AutomationProperty("Rect", typeof(Rect));
        /// <summary>
        /// This Rect is the wrapper class declared in this namespace, not a framework struct, so it
        /// holds the remote rectangle's values.
        /// </summary>
        [DataMember]public Rect Rect
        {
            get{return(Rect)GetProperty(RectProperty);}
            set {SetProperty(RectProperty, value);}
        }
        ///
        /// Gets Gets or sets The x-radius of the gets or sets the radiusx of )the ellipse that will be used to round the corners of the rectangle.
        /// 
        public static AutomationProperty RadiusXProperty = new AutomationProperty("RadiusX", typeof(double));
        [DataMember]public double RadiusX
        {
            get{return(double)GetProperty(RadiusXProperty);}
            set {SetProperty(RadiusXProperty, value);}
        }
        ///
        /// Gets Gets or sets The y-radius of the gets or sets the radiusy of )the ellipse that will be used to round the corners of the rectangle.
        /// 
        public static AutomationProperty RadiusYProperty = new AutomationProperty("RadiusY", typeof(double));
        [DataMember]public double RadiusY
        {
            get{return(double)GetProperty(RadiusYProperty);}
            set {SetProperty(RadiusYProperty, value);}
        }
        #endregion
        //---------------------------------------
        public override string GetRealType(){ return "System.Windows.Media.RectangleGeometry, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Wrapper for a remote rectangle. Left, Top, Right, Bottom and IsEmpty are stored values in
    /// their own right, not computed from X, Y, Width and Height. Setting Width here does not move
    /// Right; X 10 with Width 20 gives Right 30 only if Right is set to 30 too.
    /// </summary>
    [DataContract]
    public class Rect : AutomationObject<Rect>{
        public Rect()
        {
        }
        //---------------------------------------
        #region Properties
        ///
        /// Gets Gets or sets The X-axis value of the left side of the rectangle.
        /// 
        public static AutomationProperty XProperty = new AutomationProperty("X", typeof(double));
        /// <summary>
        /// Members are virtual so that subclasses can override how each value is read or written.
        /// </summary>
        [DataMember]public virtual double X
        {
            get{return(double)GetProperty(XProperty);}
            set {SetProperty(XProperty, value);}
        }
        ///
        /// Gets Gets or sets The Y-axis value of the top side of the rectangle.
        /// 
        public static AutomationProperty YProperty = new AutomationProperty("Y", typeof(double));
        [DataMember]public virtual double Y
        {
            get{return(double)GetProperty(YProperty);}
            set {SetProperty(YProperty, value);}
        }
        ///
        /// Gets Gets or sets The width of the rectangle.
        /// 
        public static AutomationProperty WidthProperty = new AutomationProperty("Width", typeof(double));
        [DataMember]public virtual double Width
        {
            get{return(double)GetProperty(WidthProperty);}
            set {SetProperty(WidthProperty, value);}
        }
        ///
        /// Gets Gets or sets The height of the rectangle.
        /// 
        public static AutomationProperty HeightProperty = new AutomationProperty("Height", typeof(double));
        [DataMember]public virtual double Height
        {
            get{return(double)GetProperty(HeightProperty);}
            set {SetProperty(HeightProperty, value);}
        }
        ///
        /// Gets (Returns the X-axis value of the left side of the rectangle.)
        /// 
        public static AutomationProperty LeftProperty = new AutomationProperty("Left", typeof(double));
        /// <summary>
        /// Left is held apart from X; nothing here keeps the two equal.
        /// </summary>
        [DataMember]public virtual double Left
        {
            get{return(double)GetProperty(LeftProperty);}
            set {SetProperty(LeftProperty, value);}
        }
        ///
        /// Gets (Returns the Y-axis value of the top side of the rectangle.)
        /// 
        public static AutomationProperty TopProperty = new AutomationProperty("Top", typeof(double));
        [DataMember]public virtual double Top
        {
            get{return(double)GetProperty(TopProperty);}
            set {SetProperty(TopProperty, value);}
        }
        ///
        /// Gets (Returns the X-axis value of the right side of the rectangle.)
        /// 
        public static AutomationProperty RightProperty = new AutomationProperty("Right", typeof(double));
        [DataMember]public virtual double Right
        {
            get{return(double)GetProperty(RightProperty);}
            set {SetProperty(RightProperty, value);}
        }
        ///
        /// Gets (Returns the Y-axis value of the bottom side of the rectangle.)
        /// 
        public static AutomationProperty BottomProperty = new AutomationProperty("Bottom", typeof(double));
        [DataMember]public virtual double Bottom
        {
            get{return(double)GetProperty(BottomProperty);}
            set {SetProperty(BottomProperty, value);}
        }
        ///
        /// Gets (Returns whether a rectangle is the special [](empty) rectangle) .
        /// 
        public static AutomationProperty IsEmptyProperty = new AutomationProperty("IsEmpty", typeof(bool));
        /// <summary>
        /// A stored flag, not worked out from Width or Height.
        /// </summary>
        [DataMember]public virtual bool IsEmpty
        {
            get{return(bool)GetProperty(IsEmptyProperty);}
            set {SetProperty(IsEmptyProperty, value);}
        }
        #endregion
        //--------------------------------------
        public override string GetRealType(){ return "System.Windows.Rect, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Wrapper for a remote line geometry given by its two end points.
    /// </summary>
    [DataContract]
    public class LineGeometry : Geometry
    {
        public LineGeometry()
        {
        }
        
        #region Properties
    
        ///
        /// Gets Gets or sets The start point of the line.
        /// 
        public static AutomationProperty StartPointProperty = new AutomationProperty("StartPoint", typeof(Point));
        [DataMember]public Point StartPoint
        {
            get{return(Point)GetProperty(StartPointProperty);}
            set {SetProperty(StartPointProperty, value);}
        }
        ///
        /// Gets Gets or sets The end point of the line.
        /// 
        public static AutomationProperty EndPointProperty = new AutomationProperty("EndPoint", typeof(Point));
        [DataMember]public Point EndPoint
        {
            get{return(Point)GetProperty(EndPointProperty);}
            set {SetProperty(EndPointProperty, value);}
        }
        #endregion
        //---------------------------------------
        public override string GetRealType(){ return "System.Windows.Media.LineGeometry, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Wrapper for a remote geometry group; Children holds other wrapper geometries, so nested
    /// groups serialize recursively.
    /// </summary>
    [DataContract]
    public class GeometryGroup : Geometry
    {
        public GeometryGroup()
        {
        }
        
        #region Properties
    
        ///
        /// Gets Gets or sets a enumeration that specifies how the member )geometries of a geometry group determine the drawing area of a drawing.
        /// 
        public static AutomationProperty FillRuleProperty = new AutomationProperty("FillRule", typeof(FillRule));
        [DataMember]public FillRule FillRule
        {
            get{return(FillRule)GetProperty(FillRuleProperty);}
            set {SetProperty(FillRuleProperty, value);}
        }
        ///
        /// Gets Gets or sets contains a list of System.Windows.Media.Geometry objects that specify the )the regions that comprise the collection.
        /// 
        public static AutomationProperty ChildrenProperty = new AutomationProperty("Children", typeof(System.Collections.Generic.List<Geometry>));
        /// <summary>
        /// The list is stored and returned by reference, so a caller editing the returned list
        /// changes the stored value.
        /// </summary>
        [DataMember]public System.Collections.Generic.List<Geometry> Children
        {
            get{return(System.Collections.Generic.List<Geometry>)GetProperty(ChildrenProperty);}
            set {SetProperty(ChildrenProperty, value);}
        }
        #endregion
        //---------------------------------------
        public override string GetRealType(){ return "System.Windows.Media.GeometryGroup, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Wrapper for a remote duration. TimeSpan is only meaningful when HasTimeSpan is true, but
    /// nothing here enforces that.
    /// </summary>
    [DataContract]
    public class Duration : AutomationObject<Duration>{
        public Duration()
        {
        }
        //---------------------------------------
        #region Properties
        ///
        /// Gets Gets a value that indicates whether this instance has a span of time.
        /// 
        public static AutomationProperty HasTimeSpanProperty = new AutomationProperty("HasTimeSpan", typeof(bool));
        [DataMember]public virtual bool HasTimeSpan
        {
            get{return(bool)GetProperty(HasTimeSpanProperty);}
            set {SetProperty(HasTimeSpanProperty, value);}
        }
        ///
        /// Gets Gets the duration.
        /// 
        public static AutomationProperty TimeSpanProperty = new AutomationProperty("TimeSpan", typeof(TimeSpan));
        /// <summary>
        /// This TimeSpan is the wrapper class below, not System.TimeSpan, because the namespace
        /// declares its own type of that name.
        /// </summary>
        [DataMember]public virtual TimeSpan TimeSpan
        {
            get{return(TimeSpan)GetProperty(TimeSpanProperty);}
            set {SetProperty(TimeSpanProperty, value);}
        }
        #endregion
        //--------------------------------------
        public override string GetRealType(){ return "System.Windows.Duration, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Wrapper for a remote time span. This class hides System.TimeSpan within this namespace, so
    /// code here that means the framework type must name it in full. Each component and total is
    /// stored on its own; setting Ticks does not update Seconds or TotalSeconds.
    /// </summary>
    [DataContract]
    public class TimeSpan : AutomationObject<TimeSpan>{
        public TimeSpan()
        {
        }
        //---------------------------------------
        #region Properties
        ///
        /// Gets Gets the number of ticks that represent the value of the current .
        /// 
        public static AutomationProperty TicksProperty = new AutomationProperty("Ticks", typeof(long));
        /// <summary>
        /// Ticks are 100-nanosecond units, so 1 second is 10,000,000 ticks.
        /// </summary>
        [DataMember]public virtual long Ticks
        {
            get{return(long)GetProperty(TicksProperty);}
            set {SetProperty(TicksProperty, value);}
        }
        ///
        /// Gets Gets the days component of the time interval represented by the current  structure.
        /// 
        public static AutomationProperty DaysProperty = new AutomationProperty("Days", typeof(int));
        [DataMember]public virtual int Days
        {
            get{return(int)GetProperty(DaysProperty);}
            set {SetProperty(DaysProperty, value);}
        }
        ///
        /// Gets Gets the hours component of the time interval represented by the current  structure.
        /// 
        public static AutomationProperty HoursProperty = new AutomationProperty("Hours", typeof(int));
        [DataMember]public virtual int Hours
        {
            get{return(int)GetProperty(HoursProperty);}
            set {SetProperty(HoursProperty, value);}
        }
        ///
        /// Gets Gets the milliseconds component of the time interval represented by the current  structure.
        /// 
        public static AutomationProperty MillisecondsProperty = new AutomationProperty("Milliseconds", typeof(int));
        [DataMember]public virtual int Milliseconds
        {
            get{return(int)GetProperty(MillisecondsProperty);}
            set {SetProperty(MillisecondsProperty, value);}
        }
        ///
        /// Gets Gets the minutes component of the time interval represented by the current  structure.
        /// 
        public static AutomationProperty MinutesProperty = new AutomationProperty("Minutes", typeof(int));
        [DataMember]public virtual int Minutes
        {
            get{return(int)GetProperty(MinutesProperty);}
            set {SetProperty(MinutesProperty, value);}
        }
        ///
        /// Gets Gets the seconds component of the time interval represented by the current  structure.
        /// 
        public static AutomationProperty SecondsProperty = new AutomationProperty("Seconds", typeof(int));
        [DataMember]public virtual int Seconds
        {
            get{return(int)GetProperty(SecondsProperty);}
            set {SetProperty(SecondsProperty, value);}
        }
        ///
        /// Gets Gets the value of the current  structure expressed in whole and fractional days.
        /// 
        public static AutomationProperty TotalDaysProperty = new AutomationProperty("TotalDays", typeof(double));
        /// <summary>
        /// TotalDays is fractional: 36 hours would be stored as 1.5, while Days would be 1 and
        /// Hours 12.
        /// </summary>
        [DataMember]public virtual double TotalDays
        {
            get{return(double)GetProperty(TotalDaysProperty);}
            set {SetProperty(TotalDaysProperty, value);}
        }
        ///
        /// Gets Gets the value of the current  structure expressed in whole and fractional hours.
        /// 
        public static AutomationProperty TotalHoursProperty = new AutomationProperty("TotalHours", typeof(double));
        [DataMember]public virtual double TotalHours
        {
            get{return(double)GetProperty(TotalHoursProperty);}
            set {SetProperty(TotalHoursProperty, value);}
        }
        ///
        /// Gets Gets the value of the current  structure expressed in whole and fractional milliseconds.
        /// 
        public static AutomationProperty TotalMillisecondsProperty = new AutomationProperty("TotalMilliseconds", typeof(double));
        [DataMember]public virtual double TotalMilliseconds
        {
            get{return(double)GetProperty(TotalMillisecondsProperty);}
            set {SetProperty(TotalMillisecondsProperty, value);}
        }
        ///
        /// Gets Gets the value of the current  structure expressed in whole and fractional minutes.
        /// 
        public static AutomationProperty TotalMinutesProperty = new AutomationProperty("TotalMinutes", typeof(double));
        [DataMember]public virtual double TotalMinutes
        {
            get{return(double)GetProperty(TotalMinutesProperty);}
            set {SetProperty(TotalMinutesProperty, value);}
        }
        ///
        /// Gets Gets the value of the current  structure expressed in whole and fractional seconds.
        /// 
        public static AutomationProperty TotalSecondsProperty = new AutomationProperty("TotalSeconds", typeof(double));
        [DataMember]public virtual double TotalSeconds
        {
            get{return(double)GetProperty(TotalSecondsProperty);}
            set {SetProperty(TotalSecondsProperty, value);}
        }
        #endregion
        //--------------------------------------
        public override string GetRealType(){ return "System.TimeSpan, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";}
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Abstract, so only derived wrappers are created; it adds no properties of its own.
    /// </summary>
    [DataContract]
    public abstract class MultiScaleTileSource : AutomationObject<MultiScaleTileSource>{
        public MultiScaleTileSource()
        {
        }
        //--------------------------------------
        public override string GetRealType(){ return "System.Windows.Media.MultiScaleTileSource, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Carries no properties; only its type name is mapped to the remote type.
    /// </summary>
    [DataContract]
    public class InputScope : AutomationObject<InputScope>{
        public InputScope()
        {
        }
        //--------------------------------------
        public override string GetRealType(){ return "System.Windows.Input.InputScope, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Wrapper for remote corner radii, one value per corner, each set on its own.
    /// </summary>
    [DataContract]
    public class CornerRadius : AutomationObject<CornerRadius>{
        public CornerRadius()
        {
        }
        //---------------------------------------
        #region Properties
        ///
        /// Gets Gets or sets a value that represents the radius of ellipse used to )render the rounded corner for the top-left corner.
        /// 
        public static AutomationProperty TopLeftProperty = new AutomationProperty("TopLeft", typeof(double));
        [DataMember]public virtual double TopLeft
        {
            get{return(double)GetProperty(TopLeftProperty);}
            set {SetProperty(TopLeftProperty, value);}
        }
        ///
        /// Gets Gets or sets a value that represents the radius of the ellipse used to )render the rounded corner for the top-right corner.
        /// 
        public static AutomationProperty TopRightProperty = new AutomationProperty("TopRight", typeof(double));
        [DataMember]public virtual double TopRight
        {
            get{return(double)GetProperty(TopRightProperty);}
            set {SetProperty(TopRightProperty, value);}
        }
        ///
        /// Gets Gets or sets a value that represents the radius of the ellipse used to )render the rounded corner for the bottom-right corner.
        /// 
        public static AutomationProperty BottomRightProperty = new AutomationProperty("BottomRight", typeof(double));
        [DataMember]public virtual double BottomRight
        {
            get{return(double)GetProperty(BottomRightProperty);}
            set {SetProperty(BottomRightProperty, value);}
        }
        ///
        /// Gets Gets or sets a value that represents the radius of the ellipse used to )render the rounded corner for the bottom-left corner.
        /// 
        public static AutomationProperty BottomLeftProperty = new AutomationProperty("BottomLeft", typeof(double));
        [DataMember]public virtual double BottomLeft
        {
            get{return(double)GetProperty(BottomLeftProperty);}
            set {SetProperty(BottomLeftProperty, value);}
        }
        #endregion
        //--------------------------------------
        public override string GetRealType(){ return "System.Windows.CornerRadius, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Wrapper for a remote data grid column length. The Is flags and UnitType are all stored
    /// separately, so nothing here keeps them consistent with one another.
    /// </summary>
    [DataContract]
    public class DataGridLength : AutomationObject<DataGridLength>{
        public DataGridLength()
        {
        }
        //---------------------------------------
        #region Properties
        ///
        /// Gets Gets or sets the size of the length that is requested.
        /// 
        public static AutomationProperty DesiredValueProperty = new AutomationProperty("DesiredValue", typeof(double));
        [DataMember]public virtual double DesiredValue
        {
            get{return(double)GetProperty(DesiredValueProperty);}
            set {SetProperty(DesiredValueProperty, value);}
        }
        ///
        /// Gets Gets the display value of the System.Windows.Controls.DataGridLength.
        /// 
        public static AutomationProperty DisplayValueProperty = new AutomationProperty("DisplayValue", typeof(double));
        [DataMember]public virtual double DisplayValue
        {
            get{return(double)GetProperty(DisplayValueProperty);}
            set {SetProperty(DisplayValueProperty, value);}
        }
        ///
        /// Gets Gets a value that indicates whether the width was set absolutely by )the user.
        /// 
        public static AutomationProperty IsAbsoluteProperty = new AutomationProperty("IsAbsolute", typeof(bool));
        [DataMember]public virtual bool IsAbsolute
        {
            get{return(bool)GetProperty(IsAbsoluteProperty);}
            set {SetProperty(IsAbsoluteProperty, value);}
        }
        ///
        /// Gets Gets a value that indicates whether the column size will be calculated )automatically.
        /// 
        public static AutomationProperty IsAutoProperty = new AutomationProperty("IsAuto", typeof(bool));
        [DataMember]public virtual bool IsAuto
        {
            get{return(bool)GetProperty(IsAutoProperty);}
            set {SetProperty(IsAutoProperty, value);}
        }
        ///
        /// Gets Gets a value that indicates whether the size be calculated based on the )width of the cell content.
        /// 
        public static AutomationProperty IsSizeToCellsProperty = new AutomationProperty("IsSizeToCells", typeof(bool));
        [DataMember]public virtual bool IsSizeToCells
        {
            get{return(bool)GetProperty(IsSizeToCellsProperty);}
            set {SetProperty(IsSizeToCellsProperty, value);}
        }
        ///
        /// Gets Gets a value that indicates whether the width should be based on the width )of the header.
        /// 
        public static AutomationProperty IsSizeToHeaderProperty = new AutomationProperty("IsSizeToHeader", typeof(bool));
        [DataMember]public virtual bool IsSizeToHeader
        {
            get{return(bool)GetProperty(IsSizeToHeaderProperty);}
            set {SetProperty(IsSizeToHeaderProperty, value);}
        }
        ///
        /// Gets Gets a value that indicates whether the System.Windows.Controls.DataGridLength)contains a star value.
        /// 
        public static AutomationProperty IsStarProperty = new AutomationProperty("IsStar", typeof(bool));
        [DataMember]public virtual bool IsStar
        {
            get{return(bool)GetProperty(IsStarProperty);}
            set {SetProperty(IsStarProperty, value);}
        }
        ///
        /// Gets Gets or sets the unit of the length that is specified.
        /// 
        public static AutomationProperty UnitTypeProperty = new AutomationProperty("UnitType", typeof(DataGridLengthUnitType));
        /// <summary>
        /// DataGridLengthUnitType must be resolvable from the using directives, since this file
        /// declares no wrapper for it.
        /// </summary>
        [DataMember]public virtual DataGridLengthUnitType UnitType
        {
            get{return(DataGridLengthUnitType)GetProperty(UnitTypeProperty);}
            set {SetProperty(UnitTypeProperty, value);}
        }
        ///
        /// Gets Gets the value of the current System.Windows.Controls.DataGridLength structure.
        /// 
        public static AutomationProperty ValueProperty = new AutomationProperty("Value", typeof(double));
        [DataMember]public virtual double Value
        {
            get{return(double)GetProperty(ValueProperty);}
            set {SetProperty(ValueProperty, value);}
        }
        #endregion
        //--------------------------------------
        public override string GetRealType(){ return "System.Windows.Controls.DataGridLength, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";}
    }
}

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Maps a remote type's full name to the local type used to represent it. Keys are full type
    /// names with no assembly part.
    /// </summary>
    internal static class TypesUtils
    {
        static private Dictionary<string, Type> _typeMappings;

        /// <summary>
        /// Add throws on a duplicate key, so adding the same name twice makes the static
        /// constructor fail and leaves the class unusable.
        /// </summary>
        static TypesUtils()
        {
            // Filled once in the static constructor and never changed afterwards, so reads from
            // several threads need no locking.
            _typeMappings = new Dictionary<string, Type>();
            _typeMappings.Add("System.Windows.Media.Brush", typeof (Brush));
            _typeMappings.Add("System.Windows.Media.TileBrush", typeof (TileBrush));
            _typeMappings.Add("System.Windows.Media.AlignmentX", typeof (AlignmentX));
            _typeMappings.Add("System.Windows.Media.AlignmentY", typeof (AlignmentY));
            _typeMappings.Add("System.Windows.Media.Stretch", typeof (Stretch));
            _typeMappings.Add("System.Windows.Media.ImageBrush", typeof (ImageBrush));
            _typeMappings.Add("System.Windows.Media.ImageSource", typeof (ImageSource));
            _typeMappings.Add("System.Windows.Media.Imaging.BitmapImage", typeof (BitmapImage));
            _typeMappings.Add("System.Windows.Media.VideoBrush", typeof (VideoBrush));
            _typeMappings.Add("System.Windows.Media.SolidColorBrush", typeof (SolidColorBrush));
            _typeMappings.Add("System.Windows.Media.Color", typeof (Color));
            _typeMappings.Add("System.Windows.Media.GradientBrush", typeof (GradientBrush));
            _typeMappings.Add("System.Windows.Media.GradientSpreadMethod",
                              typeof (GradientSpreadMethod));
            _typeMappings.Add("System.Windows.Media.BrushMappingMode", typeof (BrushMappingMode));
            _typeMappings.Add("System.Windows.Media.ColorInterpolationMode",
                              typeof (ColorInterpolationMode));
            _typeMappings.Add("System.Windows.Media.GradientStop", typeof (GradientStop));
            _typeMappings.Add("System.Windows.Media.LinearGradientBrush",
                              typeof (LinearGradientBrush));
            _typeMappings.Add("System.Windows.Point", typeof (Point));
            _typeMappings.Add("System.Windows.Media.RadialGradientBrush",
                              typeof (RadialGradientBrush));
            _typeMappings.Add("System.Windows.Media.Transform", typeof (Transform));
            _typeMappings.Add("System.Windows.Media.RotateTransform", typeof (RotateTransform));
            _typeMappings.Add("System.Windows.Controls.DataGridGridLinesVisibility", typeof(DataGridGridLinesVisibility ));
            _typeMappings.Add("System.Windows.Controls.DataGridHeadersVisibility", typeof(DataGridHeadersVisibility ));
            _typeMappings.Add("System.Windows.Controls.ScrollBarVisibility", typeof(ScrollBarVisibility ));
            _typeMappings.Add("System.Windows.Controls.DataGridRowDetailsVisibilityMode", typeof(DataGridRowDetailsVisibilityMode ));
            _typeMappings.Add("System.Windows.Controls.DataGridSelectionMode", typeof(DataGridSelectionMode ));
            _typeMappings.Add("System.Windows.Input.KeyboardNavigationMode", typeof(KeyboardNavigationMode ));
            _typeMappings.Add("System.Windows.Thickness", typeof(Thickness ));
            _typeMappings.Add("System.Windows.HorizontalAlignment", typeof(HorizontalAlignment ));
            _typeMappings.Add("System.Windows.VerticalAlignment", typeof(VerticalAlignment ));
            _typeMappings.Add("System.Windows.Visibility", typeof(Visibility ));
            _typeMappings.Add("System.Windows.Controls.CalendarMode", typeof(CalendarMode ));
            _typeMappings.Add("System.Windows.Controls.CalendarSelectionMode", typeof(CalendarSelectionMode ));
            _typeMappings.Add("System.Windows.Controls.ClickMode", typeof(ClickMode ));
            _typeMappings.Add("System.Windows.Controls.DatePickerFormat", typeof(DatePickerFormat ));
            _typeMappings.Add("System.Windows.TextAlignment", typeof(TextAlignment ));
            _typeMappings.Add("System.Windows.TextWrapping", typeof(TextWrapping ));
            _typeMappings.Add("System.Windows.Controls.Dock", typeof(Dock ));
            _typeMappings.Add("System.Windows.Media.PenLineCap", typeof(PenLineCap ));
            _typeMappings.Add("System.Windows.Media.PenLineJoin", typeof(PenLineJoin ));
            _typeMappings.Add("System.Windows.Media.FillRule", typeof(FillRule ));
            _typeMappings.Add("System.Windows.Size", typeof(Size ));
            _typeMappings.Add("System.Windows.Media.SweepDirection", typeof(SweepDirection ));
            _typeMappings.Add("System.Windows.Media.StyleSimulations", typeof(StyleSimulations ));
            _typeMappings.Add("System.Windows.LineStackingStrategy", typeof(LineStackingStrategy ));
            _typeMappings.Add("System.Windows.Media.MediaElementState", typeof(MediaElementState ));
            _typeMappings.Add("System.Windows.Controls.Orientation", typeof(Orientation ));
        }

        /// <summary>
        /// Returns null for any name not in the table, so callers must handle an unknown type. A
        /// null name throws ArgumentNullException from ContainsKey.
        /// </summary>
        public static Type GetWrapperType(string wrappedTypeName)
        {
            // Checking first and then indexing does two lookups; TryGetValue would give the same
            // result with one.
            if (_typeMappings.ContainsKey(wrappedTypeName))
            {
                return _typeMappings[wrappedTypeName];
            }
            return null;
        }
    }
}
