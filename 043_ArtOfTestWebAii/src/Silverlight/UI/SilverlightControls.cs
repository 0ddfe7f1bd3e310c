/*
 * Typed wrappers over Silverlight visual elements. Each class declares static AutomationProperty
 * descriptors, and each descriptor pairs a property name with the CLR type expected for its value.
 * Every C# property reads by passing its descriptor to the inherited GetProperty and casting the
 * result, and writes by passing the descriptor and the value to SetProperty. The wrappers keep no
 * fields of their own, so every value goes through those two inherited calls. Every class
 * overrides GetRealType to return the assembly-qualified name of the System.Windows type it
 * mirrors. Inheritance follows the platform: Path, Ellipse, Line and Rectangle reuse Shape's
 * descriptors, Canvas, StackPanel and Grid reuse Panel's, and InkPresenter extends Canvas.
 */
using System;
using System.Windows.Media;

namespace ArtOfTest.WebAii.Silverlight.UI
{
    /// <summary>
    /// Base for the four shape wrappers. It holds the fill, stroke and stretch descriptors they
    /// inherit, so each subclass adds only its own geometry descriptors and its own GetRealType
    /// override.
    /// </summary>
    public class Shape : ArtOfTest.WebAii.Controls.Xaml.Silverlight.SilverlightTestElement
    {
        public Shape()
        {
        }

        /// <summary>
        /// Descriptors are static, so every Shape instance and every subclass instance shares the
        /// same ten objects. The type given here should match the cast in the matching property
        /// getter, because the getters convert with a plain cast and not with a conversion call.
        /// </summary>
        public static AutomationProperty FillProperty = new AutomationProperty("Fill", typeof(Brush));
        public static AutomationProperty StrokeProperty = new AutomationProperty("Stroke", typeof(Brush));
        /// <summary>
        /// Double here is System.Double, the same type as the C# keyword double used by Rectangle
        /// and Glyphs, so both spellings give the same descriptor type.
        /// </summary>
        public static AutomationProperty StrokeMiterLimitProperty = new AutomationProperty("StrokeMiterLimit", typeof(Double));
        public static AutomationProperty StrokeThicknessProperty = new AutomationProperty("StrokeThickness", typeof(Double));
        /// <summary>
        /// The start-cap, end-cap and dash-cap descriptors all carry PenLineCap but stay distinct
        /// objects. Reading StrokeStartLineCap never returns the end or dash cap values.
        /// </summary>
        public static AutomationProperty StrokeStartLineCapProperty = new AutomationProperty("StrokeStartLineCap", typeof(PenLineCap));
        public static AutomationProperty StrokeEndLineCapProperty = new AutomationProperty("StrokeEndLineCap", typeof(PenLineCap));
        /// <summary>
        /// The line join uses the separate PenLineJoin enum, so its getter unboxes to that enum and
        /// not to PenLineCap.
        /// </summary>
        public static AutomationProperty StrokeLineJoinProperty = new AutomationProperty("StrokeLineJoin", typeof(PenLineJoin));
        public static AutomationProperty StrokeDashOffsetProperty = new AutomationProperty("StrokeDashOffset", typeof(Double));
        public static AutomationProperty StrokeDashCapProperty = new AutomationProperty("StrokeDashCap", typeof(PenLineCap));
        /// <summary>
        /// Image, MediaElement and Viewbox do not derive from Shape, so each declares its own
        /// StretchProperty with the same name and type instead of reusing this field.
        /// </summary>
        public static AutomationProperty StretchProperty = new AutomationProperty("Stretch", typeof(Stretch));


        public Brush Fill
        {
            get
            {
                // The cast to a reference type lets a null result pass through as null. A non-null
                // result of any type other than Brush throws InvalidCastException.
                return (Brush)GetProperty(FillProperty);
            }
            set
            {
                // The setter forwards the value without checking it, so a null Brush reaches
                // SetProperty as null.
                SetProperty(FillProperty, value);
            }
        }
        public Brush Stroke
        {
            get
            {
                return (Brush)GetProperty(StrokeProperty);
            }
            set
            {
                SetProperty(StrokeProperty, value);
            }
        }
        public Double StrokeMiterLimit
        {
            get
            {
                // Unboxing to Double needs a boxed double exactly. A null result throws
                // NullReferenceException, and a boxed int or float throws InvalidCastException,
                // because unboxing does no numeric widening.
                return (Double)GetProperty(StrokeMiterLimitProperty);
            }
            set
            {
                // Assigning a double boxes it into object for SetProperty, which pairs with the
                // exact unboxing in the getter above.
                SetProperty(StrokeMiterLimitProperty, value);
            }
        }
        public Double StrokeThickness
        {
            get
            {
                // StrokeThickness follows the same exact-double rule. A boxed 2 as int, rather
                // than 2.0, would fail here.
                return (Double)GetProperty(StrokeThicknessProperty);
            }
            set
            {
                SetProperty(StrokeThicknessProperty, value);
            }
        }
        public PenLineCap StrokeStartLineCap
        {
            get
            {
                // PenLineCap is an enum, so this unboxing throws on null instead of returning a
                // default cap.
                return (PenLineCap)GetProperty(StrokeStartLineCapProperty);
            }
            set
            {
                SetProperty(StrokeStartLineCapProperty, value);
            }
        }
        public PenLineCap StrokeEndLineCap
        {
            get
            {
                // The end cap reads through its own descriptor, independent of the start cap read
                // above.
                return (PenLineCap)GetProperty(StrokeEndLineCapProperty);
            }
            set
            {
                SetProperty(StrokeEndLineCapProperty, value);
            }
        }
        public PenLineJoin StrokeLineJoin
        {
            get
            {
                // The result is unboxed to PenLineJoin. A value boxed as PenLineCap or as a raw
                // int would throw InvalidCastException.
                return (PenLineJoin)GetProperty(StrokeLineJoinProperty);
            }
            set
            {
                SetProperty(StrokeLineJoinProperty, value);
            }
        }
        public Double StrokeDashOffset
        {
            get
            {
                // The dash offset is another exact-double read, with the same null and wrong-type
                // failures as StrokeMiterLimit.
                return (Double)GetProperty(StrokeDashOffsetProperty);
            }
            set
            {
                SetProperty(StrokeDashOffsetProperty, value);
            }
        }
        public PenLineCap StrokeDashCap
        {
            get
            {
                // The dash cap shares the PenLineCap type with the line caps but goes through
                // StrokeDashCapProperty, so it is read and written separately.
                return (PenLineCap)GetProperty(StrokeDashCapProperty);
            }
            set
            {
                SetProperty(StrokeDashCapProperty, value);
            }
        }
        public Stretch Stretch
        {
            get
            {
                // The Stretch enum is unboxed the same way as the pen enums.
                return (Stretch)GetProperty(StretchProperty);
            }
            set
            {
                SetProperty(StretchProperty, value);
            }
        }
        /// <summary>
        /// The returned string names the platform Shape type with its assembly, version, culture
        /// and public key token. Every subclass overrides this again, so an instance reports its
        /// own type and not this one.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Shapes.Shape, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }

    }
    /// <summary>
    /// Adds a single Data geometry descriptor to the fill and stroke descriptors inherited from
    /// Shape.
    /// </summary>
    public class Path : Shape
    {
        public Path()
        {
        }

        /// <summary>
        /// Path is the only shape here whose descriptor is typed Geometry. Its getter therefore
        /// casts to Geometry, a reference type, and a null result is returned as null.
        /// </summary>
        public static AutomationProperty DataProperty = new AutomationProperty("Data", typeof(Geometry));


        public Geometry Data
        {
            get
            {
                return (Geometry)GetProperty(DataProperty);
            }
            set
            {
                SetProperty(DataProperty, value);
            }
        }
        /// <summary>
        /// This override replaces Shape's, so a Path reports the Path type name even though its
        /// fill and stroke go through Shape's descriptors.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Shapes.Path, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }
    /// <summary>
    /// Adds no descriptors. It differs from Shape only in the type name that GetRealType reports.
    /// </summary>
    public class Ellipse : Shape
    {
        public Ellipse()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Shapes.Ellipse, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }
    /// <summary>
    /// Adds the line's two endpoints as four separate double descriptors.
    /// </summary>
    public class Line : Shape
    {
        public Line()
        {
        }

        /// <summary>
        /// Each coordinate has its own descriptor, so moving an endpoint takes two SetProperty
        /// calls. For example, ending the line at (10, 20) means setting X2 to 10 and then Y2 to
        /// 20.
        /// </summary>
        public static AutomationProperty X1Property = new AutomationProperty("X1", typeof(Double));
        public static AutomationProperty Y1Property = new AutomationProperty("Y1", typeof(Double));
        public static AutomationProperty X2Property = new AutomationProperty("X2", typeof(Double));
        public static AutomationProperty Y2Property = new AutomationProperty("Y2", typeof(Double));


        public Double X1
        {
            get
            {
                // This is an exact-double unboxing like those in Shape. A coordinate stored as a
                // boxed int would throw InvalidCastException.
                return (Double)GetProperty(X1Property);
            }
            set
            {
                SetProperty(X1Property, value);
            }
        }
        public Double Y1
        {
            get
            {
                return (Double)GetProperty(Y1Property);
            }
            set
            {
                SetProperty(Y1Property, value);
            }
        }
        public Double X2
        {
            get
            {
                return (Double)GetProperty(X2Property);
            }
            set
            {
                SetProperty(X2Property, value);
            }
        }
        public Double Y2
        {
            get
            {
                return (Double)GetProperty(Y2Property);
            }
            set
            {
                SetProperty(Y2Property, value);
            }
        }
        public override string GetRealType()
        {
            return "System.Windows.Shapes.Line, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }
    /// <summary>
    /// Adds the two corner radii as independent double descriptors.
    /// </summary>
    public class Rectangle : Shape
    {
        public Rectangle()
        {
        }

        /// <summary>
        /// Declared with the keyword double. The getters also cast with double while the properties
        /// are typed Double, and both are the same System.Double type.
        /// </summary>
        public static AutomationProperty RadiusXProperty = new AutomationProperty("RadiusX", typeof(double));
        public static AutomationProperty RadiusYProperty = new AutomationProperty("RadiusY", typeof(double));


        public Double RadiusX
        {
            get
            {
                // A null or non-double result throws, just as for the Line coordinates.
                return (double)GetProperty(RadiusXProperty);
            }
            set
            {
                SetProperty(RadiusXProperty, value);
            }
        }
        public Double RadiusY
        {
            get
            {
                return (double)GetProperty(RadiusYProperty);
            }
            set
            {
                SetProperty(RadiusYProperty, value);
            }
        }
        public override string GetRealType()
        {
            return "System.Windows.Shapes.Rectangle, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }
    /// <summary>
    /// Derives straight from the base element and not from Shape, so it declares its own Fill
    /// descriptor. Glyphs.FillProperty and Shape.FillProperty are different static fields that
    /// share the name Fill.
    /// </summary>
    public class Glyphs : ArtOfTest.WebAii.Controls.Xaml.Silverlight.SilverlightTestElement
    {
        public Glyphs()
        {
        }

        /// <summary>
        /// The text and the indices are both typed String, so their getters cast to a reference
        /// type and return null unchanged.
        /// </summary>
        public static AutomationProperty UnicodeStringProperty = new AutomationProperty("UnicodeString", typeof(String));
        /// <summary>
        /// The indices are carried as one raw string and not as a parsed list. Callers read and
        /// write the text as it is.
        /// </summary>
        public static AutomationProperty IndicesProperty = new AutomationProperty("Indices", typeof(String));
        public static AutomationProperty FontUriProperty = new AutomationProperty("FontUri", typeof(string));
        /// <summary>
        /// StyleSimulations is an enum, so its getter throws on a null result.
        /// </summary>
        public static AutomationProperty StyleSimulationsProperty = new AutomationProperty("StyleSimulations", typeof(StyleSimulations));
        /// <summary>
        /// The em size and the two origin coordinates are exact-double descriptors, like the
        /// numeric Shape ones.
        /// </summary>
        public static AutomationProperty FontRenderingEmSizeProperty = new AutomationProperty("FontRenderingEmSize", typeof(double));
        public static AutomationProperty OriginXProperty = new AutomationProperty("OriginX", typeof(double));
        public static AutomationProperty OriginYProperty = new AutomationProperty("OriginY", typeof(double));
        public static AutomationProperty FillProperty = new AutomationProperty("Fill", typeof(Brush));


        public String UnicodeString
        {
            get
            {
                return (String)GetProperty(UnicodeStringProperty);
            }
            set
            {
                SetProperty(UnicodeStringProperty, value);
            }
        }
        public String Indices
        {
            get
            {
                return (String)GetProperty(IndicesProperty);
            }
            set
            {
                SetProperty(IndicesProperty, value);
            }
        }
        /// <summary>
        /// This property has only a getter, so the font location can be read through it but not
        /// assigned.
        /// </summary>
        public string FontUri
        {
            get
            {
                return (string)GetProperty(FontUriProperty);
            }
        }
        public StyleSimulations StyleSimulations
        {
            get
            {
                // The result is unboxed to the StyleSimulations enum. A boxed int of the same
                // numeric value would throw InvalidCastException here.
                return (StyleSimulations)GetProperty(StyleSimulationsProperty);
            }
            set
            {
                SetProperty(StyleSimulationsProperty, value);
            }
        }
        public double FontRenderingEmSize
        {
            get
            {
                // An exact-double read. A null result throws NullReferenceException.
                return (double)GetProperty(FontRenderingEmSizeProperty);
            }
            set
            {
                SetProperty(FontRenderingEmSizeProperty, value);
            }
        }
        public double OriginX
        {
            get
            {
                // OriginX and OriginY are stored separately, so setting an origin point takes two
                // writes.
                return (double)GetProperty(OriginXProperty);
            }
            set
            {
                SetProperty(OriginXProperty, value);
            }
        }
        public double OriginY
        {
            get
            {
                return (double)GetProperty(OriginYProperty);
            }
            set
            {
                SetProperty(OriginYProperty, value);
            }
        }
        public Brush Fill
        {
            get
            {
                // Reads through Glyphs' own FillProperty, not Shape's.
                return (Brush)GetProperty(FillProperty);
            }
            set
            {
                SetProperty(FillProperty, value);
            }
        }
        /// <summary>
        /// Reports the Documents namespace type, unlike the Shapes and Controls names used by the
        /// other classes.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Documents.Glyphs, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }
    /// <summary>
    /// Base for Canvas, StackPanel and Grid. Its Background and IsItemsHost descriptors are
    /// inherited by all three.
    /// </summary>
    public class Panel : ArtOfTest.WebAii.Controls.Xaml.Silverlight.SilverlightTestElement
    {
        public Panel()
        {
        }

        public static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(Brush));
        /// <summary>
        /// A bool descriptor. The getter unboxes to bool, so a null result throws
        /// NullReferenceException instead of reading as false.
        /// </summary>
        public static AutomationProperty IsItemsHostProperty = new AutomationProperty("IsItemsHost", typeof(bool));


        public Brush Background
        {
            get
            {
                // The cast to a reference type lets a null background come back as null.
                return (Brush)GetProperty(BackgroundProperty);
            }
            set
            {
                SetProperty(BackgroundProperty, value);
            }
        }
        public bool IsItemsHost
        {
            get
            {
                return (bool)GetProperty(IsItemsHostProperty);
            }
            set
            {
                SetProperty(IsItemsHostProperty, value);
            }
        }
        /// <summary>
        /// The subclasses override this, so a Canvas, StackPanel or Grid never reports the Panel
        /// type name.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Controls.Panel, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }
    /// <summary>
    /// Derives straight from the base element, so it declares its own Source and Stretch
    /// descriptors and does not take any from Shape.
    /// </summary>
    public class Image : ArtOfTest.WebAii.Controls.Xaml.Silverlight.SilverlightTestElement
    {
        public Image()
        {
        }

        /// <summary>
        /// Typed ImageSource, which differs from MediaElement, whose Source descriptor is typed
        /// string.
        /// </summary>
        public static AutomationProperty SourceProperty = new AutomationProperty("Source", typeof(ImageSource));
        /// <summary>
        /// This is a separate field from Shape.StretchProperty and MediaElement.StretchProperty,
        /// even though all three use the name Stretch and the Stretch type.
        /// </summary>
        public static AutomationProperty StretchProperty = new AutomationProperty("Stretch", typeof(Stretch));


        public ImageSource Source
        {
            get
            {
                // The cast to a reference type lets a null source come back as null.
                return (ImageSource)GetProperty(SourceProperty);
            }
            set
            {
                SetProperty(SourceProperty, value);
            }
        }
        public Stretch Stretch
        {
            get
            {
                return (Stretch)GetProperty(StretchProperty);
            }
            set
            {
                SetProperty(StretchProperty, value);
            }
        }
        public override string GetRealType()
        {
            return "System.Windows.Controls.Image, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }
    /// <summary>
    /// Adds no descriptors and inherits Background and IsItemsHost from Panel. InkPresenter derives
    /// from this class in turn.
    /// </summary>
    public class Canvas : Panel
    {
        public Canvas()
        {
        }

        public override string GetRealType()
        {
            return "System.Windows.Controls.Canvas, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
    }

    /// <summary>
    /// Every property has a setter except Source, including ones such as NaturalDuration,
    /// CurrentState and DownloadProgress. The wrapper applies no check of its own, so what a write
    /// does is decided entirely by SetProperty.
    /// </summary>
    public class MediaElement:ArtOfTest.WebAii.Controls.Xaml.Silverlight.SilverlightTestElement {
        public MediaElement() { }
        
        /// <summary>
        /// Typed string and not ImageSource, so MediaElement.Source and Image.Source are read with
        /// different casts.
        /// </summary>
        public static AutomationProperty SourceProperty = new AutomationProperty("Source", typeof(string));
        /// <summary>
        /// The global:: prefix makes the name resolve from the root namespace and ignore any nearer
        /// type with the same name.
        /// </summary>
        public static AutomationProperty StretchProperty = new AutomationProperty("Stretch", typeof(global::System.Windows.Media.Stretch));
        public static AutomationProperty IsMutedProperty = new AutomationProperty("IsMuted", typeof(bool));
        public static AutomationProperty AutoPlayProperty = new AutomationProperty("AutoPlay", typeof(bool));
        public static AutomationProperty VolumeProperty = new AutomationProperty("Volume", typeof(double));
        public static AutomationProperty BalanceProperty = new AutomationProperty("Balance", typeof(double));
        /// <summary>
        /// The natural video size is typed int, so its getters unbox to Int32 exactly, and a boxed
        /// double such as 480.0 would throw.
        /// </summary>
        public static AutomationProperty NaturalVideoHeightProperty = new AutomationProperty("NaturalVideoHeight", typeof(int));
        public static AutomationProperty NaturalVideoWidthProperty = new AutomationProperty("NaturalVideoWidth", typeof(int));
        /// <summary>
        /// Duration and TimeSpan are structs, so the NaturalDuration, Position and BufferingTime
        /// getters throw on a null result.
        /// </summary>
        public static AutomationProperty NaturalDurationProperty = new AutomationProperty("NaturalDuration", typeof(global::System.Windows.Duration));
        public static AutomationProperty PositionProperty = new AutomationProperty("Position", typeof(TimeSpan));
        public static AutomationProperty DownloadProgressProperty = new AutomationProperty("DownloadProgress", typeof(double));
        public static AutomationProperty BufferingProgressProperty = new AutomationProperty("BufferingProgress", typeof(double));
        public static AutomationProperty DownloadProgressOffsetProperty = new AutomationProperty("DownloadProgressOffset", typeof(double));
        /// <summary>
        /// The state enum comes from this namespace and not from a System.Windows type, so the
        /// getter unboxes to that enum.
        /// </summary>
        public static AutomationProperty CurrentStateProperty = new AutomationProperty("CurrentState", typeof(global::ArtOfTest.WebAii.Silverlight.UI.MediaElementState));
        public static AutomationProperty BufferingTimeProperty = new AutomationProperty("BufferingTime", typeof(TimeSpan));
        public static AutomationProperty CanSeekProperty = new AutomationProperty("CanSeek", typeof(bool));
        public static AutomationProperty CanPauseProperty = new AutomationProperty("CanPause", typeof(bool));
        public static AutomationProperty AudioStreamCountProperty = new AutomationProperty("AudioStreamCount", typeof(int));
        /// <summary>
        /// A nullable int. Its getter accepts a null result and returns a null index, unlike the
        /// plain int getters, which throw on null. A boxed int also unboxes into int?.
        /// </summary>
        public static AutomationProperty AudioStreamIndexProperty = new AutomationProperty("AudioStreamIndex", typeof(int?));
        public static AutomationProperty RenderedFramesPerSecondProperty = new AutomationProperty("RenderedFramesPerSecond", typeof(double));
        public static AutomationProperty DroppedFramesPerSecondProperty = new AutomationProperty("DroppedFramesPerSecond", typeof(double));
        /// <summary>
        /// Typed as the concrete Dictionary&lt;string,string&gt;. The getter's cast throws
        /// InvalidCastException for any other dictionary type.
        /// </summary>
        public static AutomationProperty AttributesProperty = new AutomationProperty("Attributes", typeof(global::System.Collections.Generic.Dictionary<string,string>));

        
        public global::System.String Source
        {
           // This property has only a getter, so the media source can be read but not assigned
           // through this wrapper.
           get {return (global::System.String)GetProperty(SourceProperty);}
        }
        public global::System.Windows.Media.Stretch Stretch
        {
           get {return (global::System.Windows.Media.Stretch)GetProperty(StretchProperty);}
            set {SetProperty(StretchProperty,value);}
        }
        public global::System.Boolean IsMuted
        {
           get {return (global::System.Boolean)GetProperty(IsMutedProperty);}
            set {SetProperty(IsMutedProperty,value);}
        }
        public global::System.Boolean AutoPlay
        {
           get {return (global::System.Boolean)GetProperty(AutoPlayProperty);}
            set {SetProperty(AutoPlayProperty,value);}
        }
        public global::System.Double Volume
        {
           // Volume and Balance are exact-double reads.
           get {return (global::System.Double)GetProperty(VolumeProperty);}
            set {SetProperty(VolumeProperty,value);}
        }
        public global::System.Double Balance
        {
           get {return (global::System.Double)GetProperty(BalanceProperty);}
            set {SetProperty(BalanceProperty,value);}
        }
        public global::System.Int32 NaturalVideoHeight
        {
           // An unboxing to Int32. A null result or a boxed long or double throws.
           get {return (global::System.Int32)GetProperty(NaturalVideoHeightProperty);}
            set {SetProperty(NaturalVideoHeightProperty,value);}
        }
        public global::System.Int32 NaturalVideoWidth
        {
           get {return (global::System.Int32)GetProperty(NaturalVideoWidthProperty);}
            set {SetProperty(NaturalVideoWidthProperty,value);}
        }
        public global::System.Windows.Duration NaturalDuration
        {
           get {return (global::System.Windows.Duration)GetProperty(NaturalDurationProperty);}
            set {SetProperty(NaturalDurationProperty,value);}
        }
        public global::System.TimeSpan Position
        {
           // Position is a TimeSpan struct. A value boxed as Duration would not unbox here,
           // because the two types differ.
           get {return (global::System.TimeSpan)GetProperty(PositionProperty);}
            set {SetProperty(PositionProperty,value);}
        }
        public global::System.Double DownloadProgress
        {
           get {return (global::System.Double)GetProperty(DownloadProgressProperty);}
            set {SetProperty(DownloadProgressProperty,value);}
        }
        public global::System.Double BufferingProgress
        {
           get {return (global::System.Double)GetProperty(BufferingProgressProperty);}
            set {SetProperty(BufferingProgressProperty,value);}
        }
        public global::System.Double DownloadProgressOffset
        {
           get {return (global::System.Double)GetProperty(DownloadProgressOffsetProperty);}
            set {SetProperty(DownloadProgressOffsetProperty,value);}
        }
        public global::ArtOfTest.WebAii.Silverlight.UI.MediaElementState CurrentState
        {
           // The result is unboxed to this namespace's MediaElementState. A boxed state enum of
           // another type would throw InvalidCastException.
           get {return (global::ArtOfTest.WebAii.Silverlight.UI.MediaElementState)GetProperty(CurrentStateProperty);}
            set {SetProperty(CurrentStateProperty,value);}
        }
        public global::System.TimeSpan BufferingTime
        {
           get {return (global::System.TimeSpan)GetProperty(BufferingTimeProperty);}
            set {SetProperty(BufferingTimeProperty,value);}
        }
        public global::System.Boolean CanSeek
        {
           get {return (global::System.Boolean)GetProperty(CanSeekProperty);}
            set {SetProperty(CanSeekProperty,value);}
        }
        public global::System.Boolean CanPause
        {
           get {return (global::System.Boolean)GetProperty(CanPauseProperty);}
            set {SetProperty(CanPauseProperty,value);}
        }
        public global::System.Int32 AudioStreamCount
        {
           get {return (global::System.Int32)GetProperty(AudioStreamCountProperty);}
            set {SetProperty(AudioStreamCountProperty,value);}
        }
        public global::System.Int32? AudioStreamIndex
        {
           // The cast to int? is the one read in this class that yields null without throwing.
           get {return (global::System.Int32?)GetProperty(AudioStreamIndexProperty);}
            set {SetProperty(AudioStreamIndexProperty,value);}
        }
        public global::System.Double RenderedFramesPerSecond
        {
           get {return (global::System.Double)GetProperty(RenderedFramesPerSecondProperty);}
            set {SetProperty(RenderedFramesPerSecondProperty,value);}
        }
        public global::System.Double DroppedFramesPerSecond
        {
           get {return (global::System.Double)GetProperty(DroppedFramesPerSecondProperty);}
            set {SetProperty(DroppedFramesPerSecondProperty,value);}
        }
        public global::System.Collections.Generic.Dictionary<global::System.String,global::System.String> Attributes
        {
           // The cast returns the same reference that GetProperty hands back, or null.
           get {return (global::System.Collections.Generic.Dictionary<global::System.String,global::System.String>)GetProperty(AttributesProperty);}
            set {SetProperty(AttributesProperty,value);}
        }
        public override string GetRealType() { return "System.Windows.Controls.MediaElement, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }

    /// <summary>
    /// Derives from this namespace's Canvas, named in full, so it inherits Panel's Background and
    /// IsItemsHost through Canvas and adds only its own type name.
    /// </summary>
    public class InkPresenter:ArtOfTest.WebAii.Silverlight.UI.Canvas {
        public InkPresenter() { }
        
        public override string GetRealType() { return "System.Windows.Controls.InkPresenter, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }

    /// <summary>
    /// Derives straight from the base element and declares its own descriptors for viewport,
    /// download state and sub-images.
    /// </summary>
    public class MultiScaleImage:ArtOfTest.WebAii.Controls.Xaml.Silverlight.SilverlightTestElement {
        public MultiScaleImage() { }
        
        /// <summary>
        /// The tile source is typed with a class from this namespace and not a System.Windows
        /// class, so the getter casts to that class.
        /// </summary>
        public static AutomationProperty SourceProperty = new AutomationProperty("Source", typeof(global::ArtOfTest.WebAii.Silverlight.UI.MultiScaleTileSource));
        /// <summary>
        /// Point is a struct, so its getter throws on a null result instead of returning an origin
        /// of (0, 0).
        /// </summary>
        public static AutomationProperty ViewportOriginProperty = new AutomationProperty("ViewportOrigin", typeof(global::System.Windows.Point));
        public static AutomationProperty ViewportWidthProperty = new AutomationProperty("ViewportWidth", typeof(double));
        /// <summary>
        /// SkipLevels is an exact Int32 read. The aspect ratio, viewport width and blur factor are
        /// exact-double reads.
        /// </summary>
        public static AutomationProperty SkipLevelsProperty = new AutomationProperty("SkipLevels", typeof(int));
        public static AutomationProperty AspectRatioProperty = new AutomationProperty("AspectRatio", typeof(double));
        public static AutomationProperty UseSpringsProperty = new AutomationProperty("UseSprings", typeof(bool));
        public static AutomationProperty IsDownloadingProperty = new AutomationProperty("IsDownloading", typeof(bool));
        public static AutomationProperty AllowDownloadingProperty = new AutomationProperty("AllowDownloading", typeof(bool));
        public static AutomationProperty BlurFactorProperty = new AutomationProperty("BlurFactor", typeof(double));
        public static AutomationProperty IsIdleProperty = new AutomationProperty("IsIdle", typeof(bool));
        /// <summary>
        /// Typed as a ReadOnlyCollection of this namespace's MultiScaleSubImage. The getter's cast
        /// requires exactly that generic type.
        /// </summary>
        public static AutomationProperty SubImagesProperty = new AutomationProperty("SubImages", typeof(global::System.Collections.ObjectModel.ReadOnlyCollection<global::ArtOfTest.WebAii.Silverlight.UI.MultiScaleSubImage>));

        
        public global::ArtOfTest.WebAii.Silverlight.UI.MultiScaleTileSource Source
        {
           get {return (global::ArtOfTest.WebAii.Silverlight.UI.MultiScaleTileSource)GetProperty(SourceProperty);}
            set {SetProperty(SourceProperty,value);}
        }
        public global::System.Windows.Point ViewportOrigin
        {
           get {return (global::System.Windows.Point)GetProperty(ViewportOriginProperty);}
            set {SetProperty(ViewportOriginProperty,value);}
        }
        public global::System.Double ViewportWidth
        {
           get {return (global::System.Double)GetProperty(ViewportWidthProperty);}
            set {SetProperty(ViewportWidthProperty,value);}
        }
        public global::System.Int32 SkipLevels
        {
           get {return (global::System.Int32)GetProperty(SkipLevelsProperty);}
            set {SetProperty(SkipLevelsProperty,value);}
        }
        public global::System.Double AspectRatio
        {
           get {return (global::System.Double)GetProperty(AspectRatioProperty);}
            set {SetProperty(AspectRatioProperty,value);}
        }
        public global::System.Boolean UseSprings
        {
           get {return (global::System.Boolean)GetProperty(UseSpringsProperty);}
            set {SetProperty(UseSpringsProperty,value);}
        }
        public global::System.Boolean IsDownloading
        {
           get {return (global::System.Boolean)GetProperty(IsDownloadingProperty);}
            set {SetProperty(IsDownloadingProperty,value);}
        }
        public global::System.Boolean AllowDownloading
        {
           get {return (global::System.Boolean)GetProperty(AllowDownloadingProperty);}
            set {SetProperty(AllowDownloadingProperty,value);}
        }
        public global::System.Double BlurFactor
        {
           get {return (global::System.Double)GetProperty(BlurFactorProperty);}
            set {SetProperty(BlurFactorProperty,value);}
        }
        public global::System.Boolean IsIdle
        {
           get {return (global::System.Boolean)GetProperty(IsIdleProperty);}
            set {SetProperty(IsIdleProperty,value);}
        }
        public global::System.Collections.ObjectModel.ReadOnlyCollection<global::ArtOfTest.WebAii.Silverlight.UI.MultiScaleSubImage> SubImages
        {
           get {return (global::System.Collections.ObjectModel.ReadOnlyCollection<global::ArtOfTest.WebAii.Silverlight.UI.MultiScaleSubImage>)GetProperty(SubImagesProperty);}
            // The collection type forbids changing its items, but the property can still be given
            // a whole new collection through SetProperty.
            set {SetProperty(SubImagesProperty,value);}
        }
        public override string GetRealType() { return "System.Windows.Controls.MultiScaleImage, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }

    /// <summary>
    /// Adds an Orientation descriptor to those inherited from Panel.
    /// </summary>
    public class StackPanel:Panel {
        public StackPanel() { }
        
        /// <summary>
        /// Typed with the System.Windows.Controls Orientation enum, so the getter unboxes to that
        /// enum and throws on null.
        /// </summary>
        public static AutomationProperty OrientationProperty = new AutomationProperty("Orientation", typeof(global::System.Windows.Controls.Orientation));

        
        public global::System.Windows.Controls.Orientation Orientation
        {
           get {return (global::System.Windows.Controls.Orientation)GetProperty(OrientationProperty);}
            set {SetProperty(OrientationProperty,value);}
        }
        public override string GetRealType() { return "System.Windows.Controls.StackPanel, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }

    /// <summary>
    /// Derives from Control instead of the base element directly, and implements the ITextBox
    /// interface.
    /// </summary>
    public class TextBox:Control, ArtOfTest.WebAii.Controls.Xaml.ITextBox {
        public TextBox() { }
        
        /// <summary>
        /// Text is a reference type and may come back null. MaxLength unboxes to int, and
        /// IsReadOnly and AcceptsReturn unbox to bool.
        /// </summary>
        public static AutomationProperty TextProperty = new AutomationProperty("Text", typeof(String));
        public static AutomationProperty MaxLengthProperty = new AutomationProperty("MaxLength", typeof(int));
        public static AutomationProperty IsReadOnlyProperty = new AutomationProperty("IsReadOnly", typeof(bool));
        public static AutomationProperty AcceptsReturnProperty = new AutomationProperty("AcceptsReturn", typeof(bool));
        public static AutomationProperty SelectionBackgroundProperty = new AutomationProperty("SelectionBackground", typeof(Brush));
        public static AutomationProperty SelectionForegroundProperty = new AutomationProperty("SelectionForeground", typeof(Brush));
        public static AutomationProperty TextAlignmentProperty = new AutomationProperty("TextAlignment", typeof(global::System.Windows.TextAlignment));
        public static AutomationProperty TextWrappingProperty = new AutomationProperty("TextWrapping", typeof(global::System.Windows.TextWrapping));
        /// <summary>
        /// The caret brush and the two selection brushes are typed Brush, so their getters return
        /// null unchanged.
        /// </summary>
        public static AutomationProperty CaretBrushProperty = new AutomationProperty("CaretBrush", typeof(Brush));
        /// <summary>
        /// InputScope is a class, so its getter returns a null result as null.
        /// </summary>
        public static AutomationProperty InputScopeProperty = new AutomationProperty("InputScope", typeof(global::System.Windows.Input.InputScope));

        
        public global::System.String Text
        {
           // A null text comes back as null here and is not turned into an empty string.
           get {return (global::System.String)GetProperty(TextProperty);}
            set {SetProperty(TextProperty,value);}
        }
        public global::System.Int32 MaxLength
        {
           // Unboxes to Int32 exactly, so a null result throws NullReferenceException.
           get {return (global::System.Int32)GetProperty(MaxLengthProperty);}
            set {SetProperty(MaxLengthProperty,value);}
        }
        public global::System.Boolean IsReadOnly
        {
           get {return (global::System.Boolean)GetProperty(IsReadOnlyProperty);}
            set {SetProperty(IsReadOnlyProperty,value);}
        }
        public global::System.Boolean AcceptsReturn
        {
           get {return (global::System.Boolean)GetProperty(AcceptsReturnProperty);}
            set {SetProperty(AcceptsReturnProperty,value);}
        }
        public global::System.Windows.Media.Brush SelectionBackground
        {
           get {return (global::System.Windows.Media.Brush)GetProperty(SelectionBackgroundProperty);}
            set {SetProperty(SelectionBackgroundProperty,value);}
        }
        public global::System.Windows.Media.Brush SelectionForeground
        {
           get {return (global::System.Windows.Media.Brush)GetProperty(SelectionForegroundProperty);}
            set {SetProperty(SelectionForegroundProperty,value);}
        }
        public global::System.Windows.TextAlignment TextAlignment
        {
           // TextAlignment and TextWrapping are enums, so their getters throw on null.
           get {return (global::System.Windows.TextAlignment)GetProperty(TextAlignmentProperty);}
            set {SetProperty(TextAlignmentProperty,value);}
        }
        public global::System.Windows.TextWrapping TextWrapping
        {
           get {return (global::System.Windows.TextWrapping)GetProperty(TextWrappingProperty);}
            set {SetProperty(TextWrappingProperty,value);}
        }
        public global::System.Windows.Media.Brush CaretBrush
        {
           get {return (global::System.Windows.Media.Brush)GetProperty(CaretBrushProperty);}
            set {SetProperty(CaretBrushProperty,value);}
        }
        public global::System.Windows.Input.InputScope InputScope
        {
           get {return (global::System.Windows.Input.InputScope)GetProperty(InputScopeProperty);}
            set {SetProperty(InputScopeProperty,value);}
        }
        public override string GetRealType() { return "System.Windows.Controls.TextBox, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
        /// <summary>
        /// Forwards every argument unchanged to XamlControlHelper.SetText, casting this to
        /// FrameworkElement to fit the helper's parameter. The last parameter defaults to true, so
        /// callers may omit it.
        /// </summary>
        public void SetText(bool simulateRealUser,string text,int keyPressTime,int keyHoldTime,bool fireKeyEvents,bool clearCurrentText=true){ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.SetText((FrameworkElement)this,simulateRealUser,text,keyPressTime,keyHoldTime,fireKeyEvents,clearCurrentText);}
    }

    /// <summary>
    /// Mirrors TextBox but exposes Password and PasswordChar in place of Text, and implements
    /// IPasswordBox.
    /// </summary>
    public class PasswordBox:Control, ArtOfTest.WebAii.Controls.Xaml.IPasswordBox {
        public PasswordBox() { }
        
        public static AutomationProperty PasswordProperty = new AutomationProperty("Password", typeof(String));
        public static AutomationProperty MaxLengthProperty = new AutomationProperty("MaxLength", typeof(int));
        public static AutomationProperty SelectionBackgroundProperty = new AutomationProperty("SelectionBackground", typeof(Brush));
        public static AutomationProperty SelectionForegroundProperty = new AutomationProperty("SelectionForeground", typeof(Brush));
        public static AutomationProperty CaretBrushProperty = new AutomationProperty("CaretBrush", typeof(Brush));
        /// <summary>
        /// Typed char, so the getter unboxes to Char exactly. A null result or a one-character
        /// string throws instead of converting.
        /// </summary>
        public static AutomationProperty PasswordCharProperty = new AutomationProperty("PasswordChar", typeof(char));

        
        public global::System.String Password
        {
           // A reference-type cast, so a null password comes back as null.
           get {return (global::System.String)GetProperty(PasswordProperty);}
            set {SetProperty(PasswordProperty,value);}
        }
        public global::System.Int32 MaxLength
        {
           get {return (global::System.Int32)GetProperty(MaxLengthProperty);}
            set {SetProperty(MaxLengthProperty,value);}
        }
        public global::System.Windows.Media.Brush SelectionBackground
        {
           get {return (global::System.Windows.Media.Brush)GetProperty(SelectionBackgroundProperty);}
            set {SetProperty(SelectionBackgroundProperty,value);}
        }
        public global::System.Windows.Media.Brush SelectionForeground
        {
           get {return (global::System.Windows.Media.Brush)GetProperty(SelectionForegroundProperty);}
            set {SetProperty(SelectionForegroundProperty,value);}
        }
        public global::System.Windows.Media.Brush CaretBrush
        {
           get {return (global::System.Windows.Media.Brush)GetProperty(CaretBrushProperty);}
            set {SetProperty(CaretBrushProperty,value);}
        }
        public global::System.Char PasswordChar
        {
           // Unboxing to Char needs a boxed char. A boxed int code point would throw
           // InvalidCastException.
           get {return (global::System.Char)GetProperty(PasswordCharProperty);}
            set {SetProperty(PasswordCharProperty,value);}
        }
        public override string GetRealType() { return "System.Windows.Controls.PasswordBox, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
        /// <summary>
        /// Passes this without the FrameworkElement cast that SetText uses, and takes no key-event
        /// or clearing arguments. The other four values are passed through unchanged.
        /// </summary>
        public void SetPassword(bool simulateRealUser,string password,int keyPressTime,int keyHoldTime){ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.SetPassword(this,simulateRealUser,password,keyPressTime,keyHoldTime);}
    }

    /// <summary>
    /// Adds a single ShowGridLines descriptor to the Panel descriptors.
    /// </summary>
    public class Grid:Panel {
        public Grid() { }
        
        public static AutomationProperty ShowGridLinesProperty = new AutomationProperty("ShowGridLines", typeof(bool));

        
        public global::System.Boolean ShowGridLines
        {
           // Unboxes to bool, so a null result throws NullReferenceException instead of reading as
           // false.
           get {return (global::System.Boolean)GetProperty(ShowGridLinesProperty);}
            set {SetProperty(ShowGridLinesProperty,value);}
        }
        public override string GetRealType() { return "System.Windows.Controls.Grid, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }

    /// <summary>
    /// Derives from Control, like TextBox, and adds only the DisplayMemberPath string descriptor.
    /// </summary>
    public class ItemsControl:Control {
        public ItemsControl() { }
        
        public static AutomationProperty DisplayMemberPathProperty = new AutomationProperty("DisplayMemberPath", typeof(string));

        
        public global::System.String DisplayMemberPath
        {
           // A reference-type cast, so an unset path can come back as null.
           get {return (global::System.String)GetProperty(DisplayMemberPathProperty);}
            set {SetProperty(DisplayMemberPathProperty,value);}
        }
        public override string GetRealType() { return "System.Windows.Controls.ItemsControl, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }

    /// <summary>
    /// Derives straight from the base element, so it declares its own Stretch descriptor, separate
    /// from Shape's and Image's, plus StretchDirection.
    /// </summary>
    public class Viewbox:ArtOfTest.WebAii.Controls.Xaml.Silverlight.SilverlightTestElement {
        public Viewbox() { }
        
        public static AutomationProperty StretchProperty = new AutomationProperty("Stretch", typeof(global::System.Windows.Media.Stretch));
        /// <summary>
        /// StretchDirection comes from System.Windows.Controls and Stretch from
        /// System.Windows.Media. Both getters unbox to enums and throw on null.
        /// </summary>
        public static AutomationProperty StretchDirectionProperty = new AutomationProperty("StretchDirection", typeof(global::System.Windows.Controls.StretchDirection));

        
        public global::System.Windows.Media.Stretch Stretch
        {
           get {return (global::System.Windows.Media.Stretch)GetProperty(StretchProperty);}
            set {SetProperty(StretchProperty,value);}
        }
        public global::System.Windows.Controls.StretchDirection StretchDirection
        {
           get {return (global::System.Windows.Controls.StretchDirection)GetProperty(StretchDirectionProperty);}
            set {SetProperty(StretchDirectionProperty,value);}
        }
        /// <summary>
        /// Reports the Controls namespace Viewbox type name.
        /// </summary>
        public override string GetRealType() { return "System.Windows.Controls.Viewbox, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";}
    }
}
