using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.WebAii.TestTemplates;
using System.Security.Cryptography;
using System.Security;
using ArtOfTest.WebAii.Messaging;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a WPF ImplicitInputBrush UI element.
    /// </summary>
    [DataContract()]
    public class ImplicitInputBrush : Brush
    {

        /// <summary>
        /// Initializes a new ImplicitInputBrush instance.
        /// </summary>
        public ImplicitInputBrush()
            : base()
        {
        }

        /// <summary>
        /// Custom control may override this method to return
		/// the fully qualified name of the UI element.
        /// </summary>
        public override string GetRealType()
        {
            // The assembly-qualified name lets the element be matched to its WPF type by exact
            // name, so the assembly, version and public key token must match what the application
            // under test reports.
            return "System.Windows.Media.Effects.ImplicitInputBrush, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }

    /// <summary>
    /// Represents a WPF LinearGradientBrush UI element.
    /// </summary>
    [DataContract()]
    public class LinearGradientBrush : GradientBrush
    {
        /// <summary>
        /// Each AutomationProperty pairs the WPF property name used for lookup with the type its
        /// value is read back as; the name must match the WPF property exactly.
        /// </summary>
        public static AutomationProperty StartPointProperty = new AutomationProperty("StartPoint", typeof(Point));
        public static AutomationProperty EndPointProperty = new AutomationProperty("EndPoint", typeof(Point));

        /// <summary>
        /// Initializes a new LinearGradientBrush instance.
        /// </summary>
        public LinearGradientBrush()
            : base()
        {
        }

        /// <summary>
        /// The getter casts whatever GetProperty returns, so a value that is not a Point throws
        /// InvalidCastException here.
        /// </summary>
        [DataMember()]
        public Point StartPoint
        {
            get
            {
                return (Point)GetProperty(StartPointProperty);
            }
            set
            {
                SetProperty(StartPointProperty, value);
            }
        }

        [DataMember()]
        public Point EndPoint
        {
            get
            {
                return (Point)GetProperty(EndPointProperty);
            }
            set
            {
                SetProperty(EndPointProperty, value);
            }
        }

        /// <summary>
        /// Custom control may override this method to return
		/// the fully qualified name of the UI element.
        /// </summary>
        public override string GetRealType()
        {
            // Changing any part of this name stops the proxy from matching the WPF
            // LinearGradientBrush type.
            return "System.Windows.Media.LinearGradientBrush, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }

    /// <summary>
    /// Represents a WPF RadialGradientBrush UI element.
    /// </summary>
    [DataContract()]
    public class RadialGradientBrush : GradientBrush
    {
        /// <summary>
        /// Center and GradientOrigin are declared as Point, so the values the getters receive must
        /// already be Points for their casts to succeed.
        /// </summary>
        public static AutomationProperty CenterProperty = new AutomationProperty("Center", typeof(Point));
        /// <summary>
        /// RadiusX and RadiusY are unboxed as double, so a boxed int or float in their place would
        /// throw on read.
        /// </summary>
        public static AutomationProperty RadiusXProperty = new AutomationProperty("RadiusX", typeof(double));
        public static AutomationProperty RadiusYProperty = new AutomationProperty("RadiusY", typeof(double));
        public static AutomationProperty GradientOriginProperty = new AutomationProperty("GradientOrigin", typeof(Point));

        /// <summary>
        /// Initializes a new RadialGradientBrush instance.
        /// </summary>
        public RadialGradientBrush()
            : base()
        {
        }

        /// <summary>
        /// Reads and writes go straight to the live element by property name, so no value is cached
        /// in this object.
        /// </summary>
        [DataMember()]
        public Point Center
        {
            get
            {
                return (Point)GetProperty(CenterProperty);
            }
            set
            {
                SetProperty(CenterProperty, value);
            }
        }

        [DataMember()]
        public double RadiusX
        {
            get
            {
                return (double)GetProperty(RadiusXProperty);
            }
            set
            {
                SetProperty(RadiusXProperty, value);
            }
        }

        [DataMember()]
        public double RadiusY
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

        [DataMember()]
        public Point GradientOrigin
        {
            get
            {
                return (Point)GetProperty(GradientOriginProperty);
            }
            set
            {
                SetProperty(GradientOriginProperty, value);
            }
        }

        /// <summary>
        /// Custom control may override this method to return
		/// the fully qualified name of the UI element.
        /// </summary>
        public override string GetRealType()
        {
            // Changing any part of this name stops the proxy from matching the WPF
            // RadialGradientBrush type.
            return "System.Windows.Media.RadialGradientBrush, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }

    /// <summary>
    /// Represents a WPF SolidColorBrush UI element.
    /// </summary>
    [DataContract()]
    public class SolidColorBrush : Brush
    {
        /// <summary>
        /// The declared type is System.Drawing.Color, from the System.Drawing import, so the value
        /// read back must be that type for the getter's cast to work.
        /// </summary>
        public static AutomationProperty ColorProperty = new AutomationProperty("Color", typeof(Color));

        /// <summary>
        /// Initializes a new SolidColorBrush instance.
        /// </summary>
        public SolidColorBrush()
            : base()
        {
        }

        /// <summary>
        /// Gets the Color value of the SolidColorBrush UI element.
        /// </summary>
        [DataMember()]
        public Color Color
        {
            get
            {
                return (Color)GetProperty(ColorProperty);
            }
            set
            {
                SetProperty(ColorProperty, value);
            }
        }

        /// <summary>
        /// Custom control may override this method to return
		/// the fully qualified name of the UI element.
        /// </summary>
        public override string GetRealType()
        {
            // Changing any part of this name stops the proxy from matching the WPF SolidColorBrush
            // type.
            return "System.Windows.Media.SolidColorBrush, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }

    /// <summary>
    /// Represents a WPF Thickness value with four sides, each read and written by property name.
    /// </summary>
    [DataContract()]
    public class Thickness : AutomationObject<Thickness>
    {
        /// <summary>
        /// The four side names must match the WPF Thickness members exactly, because lookup is by
        /// name.
        /// </summary>
        public static AutomationProperty LeftProperty = new AutomationProperty("Left", typeof(double));
        public static AutomationProperty TopProperty = new AutomationProperty("Top", typeof(double));
        public static AutomationProperty RightProperty = new AutomationProperty("Right", typeof(double));
        public static AutomationProperty BottomProperty = new AutomationProperty("Bottom", typeof(double));

        /// <summary>
        /// The side properties are virtual, so a subclass can redirect how a side is read or
        /// written.
        /// </summary>
        [DataMember()]
        public virtual double Left
        {
            get
            {
                // Each side is unboxed as double, so a value of any other boxed type throws on
                // read.
                return (double)GetProperty(LeftProperty);
            }
            set
            {
                SetProperty(LeftProperty, value);
            }
        }

        [DataMember()]
        public virtual double Top
        {
            get
            {
                return (double)GetProperty(TopProperty);
            }
            set
            {
                SetProperty(TopProperty, value);
            }
        }

        [DataMember()]
        public virtual double Right
        {
            get
            {
                return (double)GetProperty(RightProperty);
            }
            set
            {
                SetProperty(RightProperty, value);
            }
        }

        [DataMember()]
        public virtual double Bottom
        {
            get
            {
                return (double)GetProperty(BottomProperty);
            }
            set
            {
                SetProperty(BottomProperty, value);
            }
        }

        /// <summary>
        /// Custom control may override this method to return
		/// the fully qualified name of the UI element.
        /// </summary>
        public override string GetRealType()
        {
            // Unlike the brushes, this names the PresentationFramework assembly, so the type is
            // matched against that assembly.
            return "System.Windows.Thickness, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        /// <summary>
        /// A public parameterless constructor is kept so the type can be created without arguments.
        /// </summary>
        public Thickness() { }
    }


    /// <summary>
    /// Represents a WPF BindingGroup; it declares no properties, so only the type name is exposed.
    /// </summary>
    [DataContract()]
    public class BindingGroup : AutomationObject<BindingGroup>
    {

        /// <summary>
        /// Initializes a new BindingGroup instance.
        /// </summary>
        public BindingGroup()
            : base()
        {
        }

        /// <summary>
        /// Custom control may override this method to return
		/// the fully qualified name of the UI element.
        /// </summary>
        public override string GetRealType()
        {
            // Changing any part of this name stops the proxy from matching the WPF BindingGroup
            // type.
            return "System.Windows.Data.BindingGroup, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }
    }
}
