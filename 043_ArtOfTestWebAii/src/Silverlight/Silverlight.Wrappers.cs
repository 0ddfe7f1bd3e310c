/*
 * Wraps Silverlight UI types as automation-side proxies, so test code can read and write their
 * properties through the test element and AutomationObject base classes. Each wrapper declares one
 * static AutomationProperty per exposed member, pairing the property name with its value type.
 * Every accessor passes that descriptor to GetProperty or SetProperty and casts the result to the
 * declared type. GetRealType on each class returns the assembly-qualified name of the Silverlight
 * type the wrapper stands for. Size and Thickness also get value-type twins, StructSize and
 * StructThickness, which copy a live object's values into plain fields and round-trip through a
 * braced, space-separated string via their TypeConverter classes.
 */
using System;
namespace ArtOfTest.WebAii.Silverlight
{
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common;
namespace UI
{
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common;
    /// <summary>
    /// Test element for a navigation frame. It exposes navigation state (Source, CurrentSource,
    /// CanGoBack, CanGoForward, JournalOwnership, CacheSize) plus control-level tab, layout, brush
    /// and font properties. Source, CurrentSource and the four font members have getters only, so
    /// they cannot be written through this wrapper.
    /// </summary>
    public class Frame :  ArtOfTest.WebAii.Controls.Xaml.Silverlight.SilverlightTestElement
    {
        /// <summary>
        /// Constructs a Frame object.
        /// </summary> 
	    public Frame(){}
        /// <summary>
        /// The new modifier hides any same-named static member inherited from the element base
        /// class, so Frame.SourceProperty resolves to this descriptor. The string is the property
        /// name the descriptor carries, and the type is what the value is declared as.
        /// </summary>
        public new static AutomationProperty SourceProperty = new AutomationProperty("Source", typeof(System.String));
        public System.String Source
        {
			// A null from GetProperty passes through the String cast as null; there is no setter,
			// so Source is read-only here.
			get { return (System.String)GetProperty(SourceProperty); }
		}
        
        public new static AutomationProperty JournalOwnershipProperty = new AutomationProperty("JournalOwnership", typeof(ArtOfTest.WebAii.Silverlight.UI.JournalOwnership));
        public ArtOfTest.WebAii.Silverlight.UI.JournalOwnership JournalOwnership
        {
			// The cast is an unboxing conversion to the enum declared in this namespace, so
			// GetProperty has to hand back a value of that enum type.
			get { return (ArtOfTest.WebAii.Silverlight.UI.JournalOwnership)GetProperty(JournalOwnershipProperty); }
			set { SetProperty(JournalOwnershipProperty, value); }
		}
        
        public new static AutomationProperty CanGoBackProperty = new AutomationProperty("CanGoBack", typeof(System.Boolean));
        public System.Boolean CanGoBack
        {
			// Casting to System.Boolean unboxes, so a null result throws NullReferenceException
			// and a result of any other type throws InvalidCastException; the same holds for every
			// value-typed getter in this file.
			get { return (System.Boolean)GetProperty(CanGoBackProperty); }
			set { SetProperty(CanGoBackProperty, value); }
		}
        
        public new static AutomationProperty CanGoForwardProperty = new AutomationProperty("CanGoForward", typeof(System.Boolean));
        public System.Boolean CanGoForward
        {
			get { return (System.Boolean)GetProperty(CanGoForwardProperty); }
			set { SetProperty(CanGoForwardProperty, value); }
		}
        
        /// <summary>
        /// CurrentSource is a separate descriptor from Source and, like it, has no setter.
        /// </summary>
        public new static AutomationProperty CurrentSourceProperty = new AutomationProperty("CurrentSource", typeof(System.String));
        public System.String CurrentSource
        {
			get { return (System.String)GetProperty(CurrentSourceProperty); }
		}
        
        public new static AutomationProperty CacheSizeProperty = new AutomationProperty("CacheSize", typeof(System.Int32));
        public System.Int32 CacheSize
        {
			// Unboxing is exact: a boxed Int64 holding 5 would still fail this Int32 cast with
			// InvalidCastException, even though the value fits.
			get { return (System.Int32)GetProperty(CacheSizeProperty); }
			set { SetProperty(CacheSizeProperty, value); }
		}
        
        public new static AutomationProperty IsTabStopProperty = new AutomationProperty("IsTabStop", typeof(System.Boolean));
        public System.Boolean IsTabStop
        {
			get { return (System.Boolean)GetProperty(IsTabStopProperty); }
			set { SetProperty(IsTabStopProperty, value); }
		}
        
        public new static AutomationProperty TabIndexProperty = new AutomationProperty("TabIndex", typeof(System.Int32));
        public System.Int32 TabIndex
        {
			get { return (System.Int32)GetProperty(TabIndexProperty); }
			set { SetProperty(TabIndexProperty, value); }
		}
        
        public new static AutomationProperty TabNavigationProperty = new AutomationProperty("TabNavigation", typeof(ArtOfTest.WebAii.Silverlight.UI.KeyboardNavigationMode));
        public ArtOfTest.WebAii.Silverlight.UI.KeyboardNavigationMode TabNavigation
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.KeyboardNavigationMode)GetProperty(TabNavigationProperty); }
			set { SetProperty(TabNavigationProperty, value); }
		}
        
        public new static AutomationProperty PaddingProperty = new AutomationProperty("Padding", typeof(ArtOfTest.WebAii.Silverlight.UI.Thickness));
        public ArtOfTest.WebAii.Silverlight.UI.Thickness Padding
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.Thickness)GetProperty(PaddingProperty); }
			set { SetProperty(PaddingProperty, value); }
		}
        
        public new static AutomationProperty HorizontalContentAlignmentProperty = new AutomationProperty("HorizontalContentAlignment", typeof(ArtOfTest.WebAii.Silverlight.UI.HorizontalAlignment));
        public ArtOfTest.WebAii.Silverlight.UI.HorizontalAlignment HorizontalContentAlignment
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.HorizontalAlignment)GetProperty(HorizontalContentAlignmentProperty); }
			set { SetProperty(HorizontalContentAlignmentProperty, value); }
		}
        
        public new static AutomationProperty VerticalContentAlignmentProperty = new AutomationProperty("VerticalContentAlignment", typeof(ArtOfTest.WebAii.Silverlight.UI.VerticalAlignment));
        public ArtOfTest.WebAii.Silverlight.UI.VerticalAlignment VerticalContentAlignment
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.VerticalAlignment)GetProperty(VerticalContentAlignmentProperty); }
			set { SetProperty(VerticalContentAlignmentProperty, value); }
		}
        
        /// <summary>
        /// Brush-typed getters cast to the abstract Brush wrapper, so any concrete subclass such as
        /// ImageBrush or VideoBrush passes the cast.
        /// </summary>
        public new static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(ArtOfTest.WebAii.Silverlight.UI.Brush));
        public ArtOfTest.WebAii.Silverlight.UI.Brush Background
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.Brush)GetProperty(BackgroundProperty); }
			set { SetProperty(BackgroundProperty, value); }
		}
        
        public new static AutomationProperty BorderBrushProperty = new AutomationProperty("BorderBrush", typeof(ArtOfTest.WebAii.Silverlight.UI.Brush));
        public ArtOfTest.WebAii.Silverlight.UI.Brush BorderBrush
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.Brush)GetProperty(BorderBrushProperty); }
			set { SetProperty(BorderBrushProperty, value); }
		}
        
        public new static AutomationProperty BorderThicknessProperty = new AutomationProperty("BorderThickness", typeof(ArtOfTest.WebAii.Silverlight.UI.Thickness));
        public ArtOfTest.WebAii.Silverlight.UI.Thickness BorderThickness
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.Thickness)GetProperty(BorderThicknessProperty); }
			set { SetProperty(BorderThicknessProperty, value); }
		}
        
        /// <summary>
        /// FontSize must come back as a boxed Double; a boxed Int32 such as 12 would not unbox to
        /// double.
        /// </summary>
        public new static AutomationProperty FontSizeProperty = new AutomationProperty("FontSize", typeof(System.Double));
        public System.Double FontSize
        {
			get { return (System.Double)GetProperty(FontSizeProperty); }
			set { SetProperty(FontSizeProperty, value); }
		}
        
        public new static AutomationProperty ForegroundProperty = new AutomationProperty("Foreground", typeof(ArtOfTest.WebAii.Silverlight.UI.Brush));
        public ArtOfTest.WebAii.Silverlight.UI.Brush Foreground
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.Brush)GetProperty(ForegroundProperty); }
			set { SetProperty(ForegroundProperty, value); }
		}
        
        public new static AutomationProperty IsEnabledProperty = new AutomationProperty("IsEnabled", typeof(System.Boolean));
        public System.Boolean IsEnabled
        {
			get { return (System.Boolean)GetProperty(IsEnabledProperty); }
			set { SetProperty(IsEnabledProperty, value); }
		}
        
        /// <summary>
        /// The descriptor is typed String even though the property returns FontFamily: the value
        /// travels as a family name and is converted locally on each read.
        /// </summary>
        public new static AutomationProperty FontFamilyProperty = new AutomationProperty("FontFamily", typeof(System.String));
        public System.Windows.Media.FontFamily FontFamily {
			// Each read builds a new FontFamily from the string, for example "Arial" gives a
			// FontFamily whose Source is "Arial"; two reads return two distinct objects.
			get { return new System.Windows.Media.FontFamily((System.String)GetProperty(FontFamilyProperty)); }
		}
        
        public new static AutomationProperty FontStretchProperty = new AutomationProperty("FontStretch", typeof(System.String));
        public System.Windows.FontStretch FontStretch {
			// A fresh FontStretchConverter turns the named value into a FontStretch, for example
			// "Condensed" into FontStretches.Condensed; the string must be one the converter
			// recognizes.
			get { return (System.Windows.FontStretch)new System.Windows.FontStretchConverter().ConvertFrom(GetProperty(FontStretchProperty)); }
		}
        
        public new static AutomationProperty FontStyleProperty = new AutomationProperty("FontStyle", typeof(System.String));
        public System.Windows.FontStyle FontStyle {
			// Same pattern with FontStyleConverter, for example "Italic" becomes
			// FontStyles.Italic.
			get { return (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFrom(GetProperty(FontStyleProperty)); }
		}
        
        public new static AutomationProperty FontWeightProperty = new AutomationProperty("FontWeight", typeof(System.String));
        public System.Windows.FontWeight FontWeight {
			// Same pattern with FontWeightConverter, for example "Bold" becomes FontWeights.Bold.
			get { return (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFrom(GetProperty(FontWeightProperty)); }
		}
        
        /// <summary>
        /// The returned text is a full assembly-qualified type name: type, assembly, version,
        /// culture and public key token, separated by commas. It must stay character-for-character
        /// in step with the real control it names.
        /// </summary>
        public  override string GetRealType()
        {
            return "System.Windows.Controls.Frame, System.Windows.Controls.Navigation, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        
    }
    /// <summary>
    /// Test element for a navigation page. It carries the same tab, layout, brush and font members
    /// as Frame, but none of the navigation members. Its font properties are likewise read-only and
    /// are converted from strings on each read.
    /// </summary>
    public class Page :  ArtOfTest.WebAii.Controls.Xaml.Silverlight.SilverlightTestElement
    {
        /// <summary>
        /// Constructs a Page object.
        /// </summary> 
	    public Page(){}
        /// <summary>
        /// These descriptors are separate static instances from Frame's, even though they have the
        /// same names and types, so each class owns its own set.
        /// </summary>
        public new static AutomationProperty IsTabStopProperty = new AutomationProperty("IsTabStop", typeof(System.Boolean));
        public System.Boolean IsTabStop
        {
			get { return (System.Boolean)GetProperty(IsTabStopProperty); }
			set { SetProperty(IsTabStopProperty, value); }
		}
        
        public new static AutomationProperty TabIndexProperty = new AutomationProperty("TabIndex", typeof(System.Int32));
        public System.Int32 TabIndex
        {
			get { return (System.Int32)GetProperty(TabIndexProperty); }
			set { SetProperty(TabIndexProperty, value); }
		}
        
        public new static AutomationProperty TabNavigationProperty = new AutomationProperty("TabNavigation", typeof(ArtOfTest.WebAii.Silverlight.UI.KeyboardNavigationMode));
        public ArtOfTest.WebAii.Silverlight.UI.KeyboardNavigationMode TabNavigation
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.KeyboardNavigationMode)GetProperty(TabNavigationProperty); }
			set { SetProperty(TabNavigationProperty, value); }
		}
        
        public new static AutomationProperty PaddingProperty = new AutomationProperty("Padding", typeof(ArtOfTest.WebAii.Silverlight.UI.Thickness));
        public ArtOfTest.WebAii.Silverlight.UI.Thickness Padding
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.Thickness)GetProperty(PaddingProperty); }
			set { SetProperty(PaddingProperty, value); }
		}
        
        public new static AutomationProperty HorizontalContentAlignmentProperty = new AutomationProperty("HorizontalContentAlignment", typeof(ArtOfTest.WebAii.Silverlight.UI.HorizontalAlignment));
        public ArtOfTest.WebAii.Silverlight.UI.HorizontalAlignment HorizontalContentAlignment
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.HorizontalAlignment)GetProperty(HorizontalContentAlignmentProperty); }
			set { SetProperty(HorizontalContentAlignmentProperty, value); }
		}
        
        public new static AutomationProperty VerticalContentAlignmentProperty = new AutomationProperty("VerticalContentAlignment", typeof(ArtOfTest.WebAii.Silverlight.UI.VerticalAlignment));
        public ArtOfTest.WebAii.Silverlight.UI.VerticalAlignment VerticalContentAlignment
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.VerticalAlignment)GetProperty(VerticalContentAlignmentProperty); }
			set { SetProperty(VerticalContentAlignmentProperty, value); }
		}
        
        public new static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(ArtOfTest.WebAii.Silverlight.UI.Brush));
        public ArtOfTest.WebAii.Silverlight.UI.Brush Background
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.Brush)GetProperty(BackgroundProperty); }
			set { SetProperty(BackgroundProperty, value); }
		}
        
        public new static AutomationProperty BorderBrushProperty = new AutomationProperty("BorderBrush", typeof(ArtOfTest.WebAii.Silverlight.UI.Brush));
        public ArtOfTest.WebAii.Silverlight.UI.Brush BorderBrush
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.Brush)GetProperty(BorderBrushProperty); }
			set { SetProperty(BorderBrushProperty, value); }
		}
        
        public new static AutomationProperty BorderThicknessProperty = new AutomationProperty("BorderThickness", typeof(ArtOfTest.WebAii.Silverlight.UI.Thickness));
        public ArtOfTest.WebAii.Silverlight.UI.Thickness BorderThickness
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.Thickness)GetProperty(BorderThicknessProperty); }
			set { SetProperty(BorderThicknessProperty, value); }
		}
        
        public new static AutomationProperty FontSizeProperty = new AutomationProperty("FontSize", typeof(System.Double));
        public System.Double FontSize
        {
			get { return (System.Double)GetProperty(FontSizeProperty); }
			set { SetProperty(FontSizeProperty, value); }
		}
        
        public new static AutomationProperty ForegroundProperty = new AutomationProperty("Foreground", typeof(ArtOfTest.WebAii.Silverlight.UI.Brush));
        public ArtOfTest.WebAii.Silverlight.UI.Brush Foreground
        {
			get { return (ArtOfTest.WebAii.Silverlight.UI.Brush)GetProperty(ForegroundProperty); }
			set { SetProperty(ForegroundProperty, value); }
		}
        
        public new static AutomationProperty IsEnabledProperty = new AutomationProperty("IsEnabled", typeof(System.Boolean));
        public System.Boolean IsEnabled
        {
			get { return (System.Boolean)GetProperty(IsEnabledProperty); }
			set { SetProperty(IsEnabledProperty, value); }
		}
        
        public new static AutomationProperty FontFamilyProperty = new AutomationProperty("FontFamily", typeof(System.String));
        public System.Windows.Media.FontFamily FontFamily {
			// Builds a new FontFamily from the transported name on every read, just as Frame does.
			get { return new System.Windows.Media.FontFamily((System.String)GetProperty(FontFamilyProperty)); }
		}
        
        public new static AutomationProperty FontStretchProperty = new AutomationProperty("FontStretch", typeof(System.String));
        public System.Windows.FontStretch FontStretch {
			get { return (System.Windows.FontStretch)new System.Windows.FontStretchConverter().ConvertFrom(GetProperty(FontStretchProperty)); }
		}
        
        public new static AutomationProperty FontStyleProperty = new AutomationProperty("FontStyle", typeof(System.String));
        public System.Windows.FontStyle FontStyle {
			get { return (System.Windows.FontStyle)new System.Windows.FontStyleConverter().ConvertFrom(GetProperty(FontStyleProperty)); }
		}
        
        public new static AutomationProperty FontWeightProperty = new AutomationProperty("FontWeight", typeof(System.String));
        public System.Windows.FontWeight FontWeight {
			get { return (System.Windows.FontWeight)new System.Windows.FontWeightConverter().ConvertFrom(GetProperty(FontWeightProperty)); }
		}
        
        public  override string GetRealType()
        {
            // Names Page from the same navigation assembly as Frame.
            return "System.Windows.Controls.Page, System.Windows.Controls.Navigation, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        
    }
}

namespace UI
{
    using System.ComponentModel;
	using System.Runtime.Serialization;
    /// <summary>
    /// Tile source wrapper built on MultiScaleTileSource. Only UriSource is marked as a data
    /// member, so it is the single value DataContractSerializer writes for this class beyond what
    /// the base contributes.
    /// </summary>
    [DataContract]
    public class DeepZoomImageTileSource : ArtOfTest.WebAii.Silverlight.UI.MultiScaleTileSource
    {
        public new static AutomationProperty UriSourceProperty = new AutomationProperty("UriSource", typeof(System.String));
        [DataMember]
        public System.String UriSource 
        {
            get { return (System.String)GetProperty(UriSourceProperty); }
			// When HostType is anything other than SilverlightApp, the setter returns without
			// error and drops the value, so callers get no signal that the write was skipped.
			set 
			{
			    // write is only allowed if the element is not a reference
			    if (Reference.HostType == AutomationHostType.SilverlightApp)
				    SetProperty(UriSourceProperty, value); 
			}
        }
        
        public DeepZoomImageTileSource(){}
        public  override string GetRealType()
        {
            // Names the DeepZoomImageTileSource type in the media namespace of the core
            // Silverlight assembly.
            return "System.Windows.Media.DeepZoomImageTileSource, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        
    }
    /// <summary>
    /// Width and height automation object. Its three properties are data members and it is marked
    /// Serializable, so serializers go through the GetProperty and SetProperty accessors. The
    /// properties are virtual, so derived classes can override them.
    /// </summary>
    [Serializable]
	[DataContract]
    public class Size : AutomationObject<Size>
	{
        public new static AutomationProperty WidthProperty = new AutomationProperty("Width", typeof(System.Double));
        [DataMember]
        public virtual System.Double Width 
        {
            get { return (System.Double)GetProperty(WidthProperty); }
			set { SetProperty(WidthProperty, value); }
        }
        
        public new static AutomationProperty HeightProperty = new AutomationProperty("Height", typeof(System.Double));
        [DataMember]
        public virtual System.Double Height 
        {
            get { return (System.Double)GetProperty(HeightProperty); }
			set { SetProperty(HeightProperty, value); }
        }
        
        /// <summary>
        /// IsEmpty is stored and set on its own; nothing in this wrapper derives it from Width or
        /// Height.
        /// </summary>
        public new static AutomationProperty IsEmptyProperty = new AutomationProperty("IsEmpty", typeof(System.Boolean));
        [DataMember]
        public virtual System.Boolean IsEmpty 
        {
            get { return (System.Boolean)GetProperty(IsEmptyProperty); }
			set { SetProperty(IsEmptyProperty, value); }
        }
        
        public  override string GetRealType()
        {
            return "System.Windows.Size, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        public Size() { }
    }
    
    /// <summary>
    /// Plain value snapshot of a Size, holding its three values in fields with no automation calls.
    /// The TypeConverter attribute makes TypeDescriptor.GetConverter(typeof(StructSize)) return
    /// StructSizeConverter. default(StructSize) has Width 0, Height 0 and IsEmpty false.
    /// </summary>
    [Serializable]
    [DataContract(Name = "StructSize", Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.9")]
    [TypeConverter(typeof(StructSizeConverter))]
	public struct StructSize
    {
        #region member vars
        /// <summary>
        /// The backing fields are the only storage, so copies of the struct are fully independent.
        /// </summary>
        private double _width;
        private double _height;
        private bool _isEmpty;
        #endregion

        #region properties
        /// <summary>
        /// The explicit Name keeps the serialized element called Width even if the property is
        /// renamed.
        /// </summary>
        [DataMember(Name = "Width")]
        public double Width
        {
            get { return _width;}
            set { _width = value;}
            
        }
        [DataMember(Name = "Height")]
        public double Height
        {
            get { return _height;}
            set { _height = value;}
            
        }
        [DataMember(Name = "IsEmpty")]
        public bool IsEmpty
        {
            get { return _isEmpty;}
            set { _isEmpty = value;}
            
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Reads the three live properties once, each through a GetProperty call; later changes to
        /// the live object are not reflected, and a null argument throws NullReferenceException.
        /// </summary>
        public StructSize(Size live)
        {
            _width = live.Width;
            _height = live.Height;
            _isEmpty = live.IsEmpty;
            
        }

        #endregion

        #region Methods
        /// <summary>
        /// Doubled braces in the format are literal braces. Example: Width 100, Height 50.5,
        /// IsEmpty false gives "{100 50.5 False}". The invariant culture keeps "." as the decimal
        /// separator so Parse can read the text back on any thread culture; under a German culture
        /// 50.5 would otherwise become "50,5".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{{{0} {1} {2}}}",
            _width.ToString(System.Globalization.CultureInfo.InvariantCulture),
            _height.ToString(System.Globalization.CultureInfo.InvariantCulture),
            _isEmpty.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Delegates to the converter's string path. Rejected shapes raise NotSupportedException,
        /// and bad number or boolean tokens raise FormatException from double.Parse or bool.Parse.
        /// </summary>
        public static StructSize Parse(string toParse)
        {
               return (StructSize)new StructSizeConverter().ConvertFrom(toParse);

        }
        #endregion
    }

    /// <summary>
    /// Converts into StructSize from three sources: an existing StructSize (returned as is), a live
    /// Size (snapshotted) or the braced string that StructSize.ToString produces.
    /// </summary>
    internal class StructSizeConverter : TypeConverter
    {
        #region Methods
        /// <summary>
        /// Accepts exactly the three source types ConvertFrom handles and answers false for every
        /// other type without consulting the base class.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
		
            if (sourceType == typeof(StructSize))
                return true;
            if (sourceType == typeof(string))
                return true;
            if (sourceType == typeof(Size))
                return true;

            return false;
        }

        /// <summary>
        /// The context and culture arguments are ignored; numbers are always parsed with the
        /// invariant culture.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is StructSize)
                return value;
            else if (value is Size)
                return new StructSize((Size)value);
            else if (value is string)
            {
                string sv = (string)value;
                // Starts from default values; every field is overwritten below once the token
                // count check passes.
                StructSize ret = new StructSize();

                if (!sv.StartsWith("{") && !sv.EndsWith("}"))
                    throw new System.NotSupportedException("Badly formatted input");

                // Drops the first and last characters and trims what is left, so "{ 100 50.5 False
                // }" becomes "100 50.5 False".
                sv = sv.Substring(1, sv.Length - 2).Trim();
                
                // RemoveEmptyEntries lets runs of spaces act as one separator; only the space
                // character splits, so a tab stays inside a token.
                string[] split = sv.Split(new char[]{' '}, System.StringSplitOptions.RemoveEmptyEntries);

                // Exactly three tokens are required, so "{100 50.5}" and "{100 50.5 False 1}" are
                // both rejected.
                if (split.Length != 3)
                    throw new System.NotSupportedException("Badly formatted input");


                 // The token order width, height, IsEmpty matches ToString; from "100 50.5 False"
                 // Width becomes 100.0 and Height 50.5.
                 ret.Width = double.Parse(split[0], System.Globalization.CultureInfo.InvariantCulture);
                 ret.Height = double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                 // bool.Parse ignores case and surrounding white space, so "False", "false" and
                 // "TRUE" are accepted, while "0" or "yes" throw FormatException.
                 ret.IsEmpty = bool.Parse(split[2]);

                return ret;

            }

			// Any other non-null input type is refused, and the message names its full type.
			throw new System.NotSupportedException("Unsupported source type " + value.GetType().FullName);    
        }

        /// <summary>
        /// Reports StructSize and string as target types.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(StructSize))
                return true;
            if (destinationType == typeof(string))
                return true;

            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // For a string target, the base TypeConverter returns value.ToString(), which yields
            // the braced form that ConvertFrom reads back.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
 

    }
    
    /// <summary>
    /// Wrapper for a data grid column that exposes only DisplayIndex, which is also its single data
    /// member.
    /// </summary>
    [DataContract]
    public class DataGridColumn : AutomationObject<DataGridColumn>
	{
        public new static AutomationProperty DisplayIndexProperty = new AutomationProperty("DisplayIndex", typeof(System.Int32));
        [DataMember]
        public System.Int32 DisplayIndex 
        {
            get { return (System.Int32)GetProperty(DisplayIndexProperty); }
			set { SetProperty(DisplayIndexProperty, value); }
        }
        
        /// <summary>
        /// Names the column type from the separate data-controls assembly rather than the core one.
        /// </summary>
        public  override string GetRealType()
        {
            return "System.Windows.Controls.DataGridColumn, System.Windows.Controls.Data, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
        
        public DataGridColumn() { }
    }
    
    /// <summary>
    /// Sub-image wrapper with aspect ratio, opacity, viewport and z-order values. None of its
    /// properties is marked as a data member, so DataContractSerializer writes none of them.
    /// AspectRatio has no setter.
    /// </summary>
    [DataContract]
    public class MultiScaleSubImage : AutomationObject<MultiScaleSubImage>
	{
        public MultiScaleSubImage(){}
        public new static AutomationProperty AspectRatioProperty = new AutomationProperty("AspectRatio", typeof(System.Double));
        public System.Double AspectRatio {
			get { return (System.Double)GetProperty(AspectRatioProperty); }
		}
        
        public new static AutomationProperty OpacityProperty = new AutomationProperty("Opacity", typeof(System.Double));
        public System.Double Opacity 
        {
            get { return (System.Double)GetProperty(OpacityProperty); }
			set { SetProperty(OpacityProperty, value); }
        }
        
        /// <summary>
        /// ViewportOrigin is cast to the Point wrapper in this namespace, so GetProperty must
        /// return that type or null.
        /// </summary>
        public new static AutomationProperty ViewportOriginProperty = new AutomationProperty("ViewportOrigin", typeof(ArtOfTest.WebAii.Silverlight.UI.Point));
        public ArtOfTest.WebAii.Silverlight.UI.Point ViewportOrigin 
        {
            get { return (ArtOfTest.WebAii.Silverlight.UI.Point)GetProperty(ViewportOriginProperty); }
			set { SetProperty(ViewportOriginProperty, value); }
        }
        
        public new static AutomationProperty ViewportWidthProperty = new AutomationProperty("ViewportWidth", typeof(System.Double));
        public System.Double ViewportWidth 
        {
            get { return (System.Double)GetProperty(ViewportWidthProperty); }
			set { SetProperty(ViewportWidthProperty, value); }
        }
        
        public new static AutomationProperty ZIndexProperty = new AutomationProperty("ZIndex", typeof(System.Int32));
        public System.Int32 ZIndex 
        {
            get { return (System.Int32)GetProperty(ZIndexProperty); }
			set { SetProperty(ZIndexProperty, value); }
        }
        
        public  override string GetRealType()
        {
            return "System.Windows.Controls.MultiScaleSubImage, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        
    }
    /// <summary>
    /// Four-edge thickness automation object used by the Padding and BorderThickness members above.
    /// All four edges are virtual, Serializable data members that read and write through the
    /// automation accessors.
    /// </summary>
    [Serializable]
	[DataContract]
    public class Thickness : AutomationObject<Thickness>
	{
        public new static AutomationProperty LeftProperty = new AutomationProperty("Left", typeof(System.Double));
        [DataMember]
        public virtual System.Double Left 
        {
            get { return (System.Double)GetProperty(LeftProperty); }
			set { SetProperty(LeftProperty, value); }
        }
        
        public new static AutomationProperty TopProperty = new AutomationProperty("Top", typeof(System.Double));
        [DataMember]
        public virtual System.Double Top 
        {
            get { return (System.Double)GetProperty(TopProperty); }
			set { SetProperty(TopProperty, value); }
        }
        
        public new static AutomationProperty RightProperty = new AutomationProperty("Right", typeof(System.Double));
        [DataMember]
        public virtual System.Double Right 
        {
            get { return (System.Double)GetProperty(RightProperty); }
			set { SetProperty(RightProperty, value); }
        }
        
        public new static AutomationProperty BottomProperty = new AutomationProperty("Bottom", typeof(System.Double));
        [DataMember]
        public virtual System.Double Bottom 
        {
            get { return (System.Double)GetProperty(BottomProperty); }
			set { SetProperty(BottomProperty, value); }
        }
        
        public  override string GetRealType()
        {
            return "System.Windows.Thickness, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        public Thickness() { }
    }
    
    /// <summary>
    /// Value snapshot of a Thickness with the same design as StructSize. With no Order set,
    /// DataContractSerializer writes the members alphabetically (Bottom, Left, Right, Top), which
    /// is independent of the left, top, right, bottom order used by the text form.
    /// </summary>
    [Serializable]
    [DataContract(Name = "StructThickness", Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.6")]
    [TypeConverter(typeof(StructThicknessConverter))]
	public struct StructThickness
    {
        #region member vars
        /// <summary>
        /// Fields are the only storage; there are no automation calls once the struct exists.
        /// </summary>
        private double _bottom;
        private double _left;
        private double _right;
        private double _top;
        #endregion

        #region properties
        [DataMember(Name = "Bottom")]
        public double Bottom
        {
            get { return _bottom;}
            set { _bottom = value;}
            
        }
        [DataMember(Name = "Left")]
        public double Left
        {
            get { return _left;}
            set { _left = value;}
            
        }
        [DataMember(Name = "Right")]
        public double Right
        {
            get { return _right;}
            set { _right = value;}
            
        }
        [DataMember(Name = "Top")]
        public double Top
        {
            get { return _top;}
            set { _top = value;}
            
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Copies the four edges from the live object once, each through a GetProperty call; a null
        /// argument throws NullReferenceException.
        /// </summary>
        public StructThickness(Thickness live)
        {
            _bottom = live.Bottom;
            _left = live.Left;
            _right = live.Right;
            _top = live.Top;
            
        }

        #endregion

        #region Methods
        /// <summary>
        /// Text order is left, top, right, bottom, not the field order. Example: Left 1, Top 2,
        /// Right 3, Bottom 4 gives "{1 2 3 4}", formatted with the invariant culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{{{0} {1} {2} {3}}}",
            _left.ToString(System.Globalization.CultureInfo.InvariantCulture),
            _top.ToString(System.Globalization.CultureInfo.InvariantCulture),
            _right.ToString(System.Globalization.CultureInfo.InvariantCulture),
            _bottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Delegates to the converter's string path, with the same exceptions as StructSize.Parse.
        /// </summary>
        public static StructThickness Parse(string toParse)
        {
               return (StructThickness)new StructThicknessConverter().ConvertFrom(toParse);

        }
        #endregion
    }

    /// <summary>
    /// Converts into StructThickness from an existing StructThickness, a live Thickness or the
    /// braced four-number string that ToString produces.
    /// </summary>
    internal class StructThicknessConverter : TypeConverter
    {
        #region Methods
        /// <summary>
        /// Accepts only these three source types, and false for every other type.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
		
            if (sourceType == typeof(StructThickness))
                return true;
            if (sourceType == typeof(string))
                return true;
            if (sourceType == typeof(Thickness))
                return true;

            return false;
        }

        /// <summary>
        /// The context and culture are ignored; parsing always uses the invariant culture.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is StructThickness)
                return value;
            else if (value is Thickness)
                return new StructThickness((Thickness)value);
            else if (value is string)
            {
                string sv = (string)value;
                StructThickness ret = new StructThickness();

                if (!sv.StartsWith("{") && !sv.EndsWith("}"))
                    throw new System.NotSupportedException("Badly formatted input");

                // Strips the outer characters and trims, so "{ 1 2 3 4 }" becomes "1 2 3 4".
                sv = sv.Substring(1, sv.Length - 2).Trim();
                
                // Splits on spaces only and ignores runs of them, as the StructSize converter
                // does.
                string[] split = sv.Split(new char[]{' '}, System.StringSplitOptions.RemoveEmptyEntries);

                // Exactly four tokens are required; "{1 2 3}" is rejected.
                if (split.Length != 4)
                    throw new System.NotSupportedException("Badly formatted input");


                 // Tokens are assigned in the order left, top, right, bottom to mirror ToString;
                 // "1 2 3 4" yields Left 1, Top 2, Right 3, Bottom 4.
                 ret.Left = double.Parse(split[0], System.Globalization.CultureInfo.InvariantCulture);
                 ret.Top = double.Parse(split[1], System.Globalization.CultureInfo.InvariantCulture);
                 ret.Right = double.Parse(split[2], System.Globalization.CultureInfo.InvariantCulture);
                 ret.Bottom = double.Parse(split[3], System.Globalization.CultureInfo.InvariantCulture);

                return ret;

            }

			// Other non-null input types are refused, and the message names their type.
			throw new System.NotSupportedException("Unsupported source type " + value.GetType().FullName);    
        }

        /// <summary>
        /// Reports StructThickness and string as target types.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(StructThickness))
                return true;
            if (destinationType == typeof(string))
                return true;

            return false;
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // For a string target, the base TypeConverter returns value.ToString(), which is the
            // braced left-top-right-bottom form.
            return base.ConvertTo(context, culture, value, destinationType);
        }
        #endregion
 

    }
    
    /// <summary>
    /// Abstract base for the brush wrappers, holding opacity and two transform values. Transform
    /// and RelativeTransform use separate descriptors, even though both are cast to the same
    /// Transform wrapper type.
    /// </summary>
    [DataContract]
    public abstract class Brush : AutomationObject<Brush>
	{
        public Brush(){}
        public new static AutomationProperty OpacityProperty = new AutomationProperty("Opacity", typeof(System.Double));
        [DataMember]
        public System.Double Opacity 
        {
            get { return (System.Double)GetProperty(OpacityProperty); }
			set { SetProperty(OpacityProperty, value); }
        }
        
        /// <summary>
        /// The declared type here is the Transform wrapper, so the getter's cast accepts that type
        /// or any of its subclasses.
        /// </summary>
        public new static AutomationProperty TransformProperty = new AutomationProperty("Transform", typeof(ArtOfTest.WebAii.Silverlight.UI.Transform));
        [DataMember]
        public ArtOfTest.WebAii.Silverlight.UI.Transform Transform 
        {
            get { return (ArtOfTest.WebAii.Silverlight.UI.Transform)GetProperty(TransformProperty); }
			set { SetProperty(TransformProperty, value); }
        }
        
        public new static AutomationProperty RelativeTransformProperty = new AutomationProperty("RelativeTransform", typeof(ArtOfTest.WebAii.Silverlight.UI.Transform));
        [DataMember]
        public ArtOfTest.WebAii.Silverlight.UI.Transform RelativeTransform 
        {
            get { return (ArtOfTest.WebAii.Silverlight.UI.Transform)GetProperty(RelativeTransformProperty); }
			set { SetProperty(RelativeTransformProperty, value); }
        }
        
        public  override string GetRealType()
        {
            return "System.Windows.Media.Brush, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        
    }
    
    /// <summary>
    /// Abstract layer between Brush and the concrete tile-based brushes, adding alignment and
    /// stretch values, each an enum declared in this namespace.
    /// </summary>
    [DataContract]
    public abstract class TileBrush : Brush
	{
        public TileBrush(){}
        public new static AutomationProperty AlignmentXProperty = new AutomationProperty("AlignmentX", typeof(ArtOfTest.WebAii.Silverlight.UI.AlignmentX));
        [DataMember]
        public ArtOfTest.WebAii.Silverlight.UI.AlignmentX AlignmentX 
        {
            get { return (ArtOfTest.WebAii.Silverlight.UI.AlignmentX)GetProperty(AlignmentXProperty); }
			set { SetProperty(AlignmentXProperty, value); }
        }
        
        public new static AutomationProperty AlignmentYProperty = new AutomationProperty("AlignmentY", typeof(ArtOfTest.WebAii.Silverlight.UI.AlignmentY));
        [DataMember]
        public ArtOfTest.WebAii.Silverlight.UI.AlignmentY AlignmentY 
        {
            get { return (ArtOfTest.WebAii.Silverlight.UI.AlignmentY)GetProperty(AlignmentYProperty); }
			set { SetProperty(AlignmentYProperty, value); }
        }
        
        public new static AutomationProperty StretchProperty = new AutomationProperty("Stretch", typeof(ArtOfTest.WebAii.Silverlight.UI.Stretch));
        [DataMember]
        public ArtOfTest.WebAii.Silverlight.UI.Stretch Stretch 
        {
            get { return (ArtOfTest.WebAii.Silverlight.UI.Stretch)GetProperty(StretchProperty); }
			set { SetProperty(StretchProperty, value); }
        }
        
        public  override string GetRealType()
        {
            return "System.Windows.Media.TileBrush, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        
    }
    
    /// <summary>
    /// Concrete tile brush that adds an image source. The getter casts to the abstract ImageSource
    /// wrapper, so a WriteableBitmap or any other subclass passes the cast.
    /// </summary>
    [DataContract]
    public class ImageBrush : TileBrush
	{
        public ImageBrush(){}
        public new static AutomationProperty ImageSourceProperty = new AutomationProperty("ImageSource", typeof(ArtOfTest.WebAii.Silverlight.UI.ImageSource));
        [DataMember]
        public ArtOfTest.WebAii.Silverlight.UI.ImageSource ImageSource 
        {
            get { return (ArtOfTest.WebAii.Silverlight.UI.ImageSource)GetProperty(ImageSourceProperty); }
			set { SetProperty(ImageSourceProperty, value); }
        }
        
        public  override string GetRealType()
        {
            return "System.Windows.Media.ImageBrush, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        
    }
    
    /// <summary>
    /// Abstract base with no properties of its own; it supplies the common type for
    /// ImageBrush.ImageSource and its own GetRealType.
    /// </summary>
    [DataContract]
    public abstract class ImageSource : AutomationObject<ImageSource>
	{
        public ImageSource(){}
        public  override string GetRealType()
        {
            return "System.Windows.Media.ImageSource, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        
    }
    
    /// <summary>
    /// Adds pixel dimensions as Int32 values, which must come back boxed as Int32 for the casts to
    /// succeed.
    /// </summary>
    [DataContract]
    public abstract class BitmapSource : ImageSource
	{
        public BitmapSource(){}
        public new static AutomationProperty PixelWidthProperty = new AutomationProperty("PixelWidth", typeof(System.Int32));
        [DataMember]
        public System.Int32 PixelWidth 
        {
            get { return (System.Int32)GetProperty(PixelWidthProperty); }
			set { SetProperty(PixelWidthProperty, value); }
        }
        
        public new static AutomationProperty PixelHeightProperty = new AutomationProperty("PixelHeight", typeof(System.Int32));
        [DataMember]
        public System.Int32 PixelHeight 
        {
            get { return (System.Int32)GetProperty(PixelHeightProperty); }
			set { SetProperty(PixelHeightProperty, value); }
        }
        
        public  override string GetRealType()
        {
            return "System.Windows.Media.Imaging.BitmapSource, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        
    }
    
    /// <summary>
    /// Adds nothing beyond its own GetRealType; its pixel sizes come from BitmapSource.
    /// </summary>
    [DataContract]
    public class WriteableBitmap : BitmapSource
	{
        public WriteableBitmap(){}
        public  override string GetRealType()
        {
            return "System.Windows.Media.Imaging.WriteableBitmap, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        
    }
    
    /// <summary>
    /// Tile brush whose only extra value is SourceName, a string.
    /// </summary>
    [DataContract]
    public class VideoBrush : TileBrush
	{
        public VideoBrush(){}
        public new static AutomationProperty SourceNameProperty = new AutomationProperty("SourceName", typeof(System.String));
        [DataMember]
        public System.String SourceName 
        {
            get { return (System.String)GetProperty(SourceNameProperty); }
			set { SetProperty(SourceNameProperty, value); }
        }
        
        public  override string GetRealType()
        {
            return "System.Windows.Media.VideoBrush, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        
    }
    
    /// <summary>
    /// Same SourceName shape as VideoBrush but with its own descriptor. Its GetRealType names a
    /// type in the controls namespace rather than the media namespace used by the other brushes.
    /// </summary>
    [DataContract]
    public class WebBrowserBrush : TileBrush
	{
        public WebBrowserBrush(){}
        public new static AutomationProperty SourceNameProperty = new AutomationProperty("SourceName", typeof(System.String));
        [DataMember]
        public System.String SourceName 
        {
            get { return (System.String)GetProperty(SourceNameProperty); }
			set { SetProperty(SourceNameProperty, value); }
        }
        
        public  override string GetRealType()
        {
            return "System.Windows.Controls.WebBrowserBrush, System.Windows, Version=2.0.5.0, Culture=neutral, PublicKeyToken=7cec85d7bea7798e";
        }
        
        
    }
    
}
}
