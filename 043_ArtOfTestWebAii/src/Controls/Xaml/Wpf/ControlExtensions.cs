/*
 * Wraps a set of WPF element types for test automation: each class stands for one framework type,
 * exposes typed properties, and reports that type's assembly-qualified name from GetRealType.
 * Every property getter calls GetProperty with a static AutomationProperty descriptor and casts
 * the returned object to the declared type. Every setter hands its value to SetProperty with the
 * same descriptor, so no property value is stored on the wrapper itself. Descriptors are static
 * fields of each class, shared by all its instances. ScrollBar and ProgressBar build on RangeBase
 * and ToolBarPanel on StackPanel, while PasswordBox and RepeatButton pass input actions on to
 * XamlControlHelper.
 */
using System;
using ArtOfTest.WebAii.Core;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Wrapper for the WPF Menu type; it adds only IsMainMenu to what MenuBase already provides,
    /// and inherits the rest unchanged.
    /// </summary>
    public class Menu : MenuBase
    {
        #region CTORS

        /// <summary>
        /// Only a parameterless constructor is defined, and it does nothing beyond calling the base
        /// constructor; every wrapper class here follows the same pattern.
        /// </summary>
        public Menu()
            : base()
        {
        }

        #endregion

         #region Properties

        /// <summary>
        /// Reads and writes go straight through GetProperty and SetProperty keyed by
        /// IsMainMenuProperty, so each access is a fresh lookup rather than a stored field.
        /// </summary>
        public bool IsMainMenu
        {
            // GetProperty yields an object that is unboxed to bool here; a null result makes this
            // cast throw NullReferenceException, and a boxed value of any other type throws
            // InvalidCastException.
            get { return (bool)this.GetProperty(IsMainMenuProperty); }
            // The bool is boxed and passed along with the descriptor; nothing here checks whether
            // the target accepted the change.
            set { this.SetProperty(IsMainMenuProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        /// <summary>
        /// Overrides the base hook with the assembly-qualified name of
        /// System.Windows.Controls.Menu, in the standard type, assembly, Version, Culture,
        /// PublicKeyToken form. The string is a constant, so every Menu instance reports the same
        /// name.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Controls.Menu, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        /// <summary>
        /// Descriptor pairing the name IsMainMenu with System.Boolean, the type the getter casts
        /// to. It is public, static and not readonly, so one object serves every Menu wrapper, and
        /// assigning a new one would change what all of them query.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty IsMainMenuProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsMainMenu", typeof(System.Boolean));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for the WPF Page type with six properties, five readable and writable; FontFamily
    /// can only be read.
    /// </summary>
    public class Page : WpfTestElement
    {
        #region CTORS

        public Page()
            : base()
        {
        }

        #endregion

         #region Properties

        /// <summary>
        /// Brush is a reference type, so a null result from GetProperty passes through this cast as
        /// null instead of throwing, unlike the bool and double properties below.
        /// </summary>
        public Brush Background
        {
            get { return (Brush)this.GetProperty(BackgroundProperty); }
            set { this.SetProperty(BackgroundProperty, value); }
        }

        /// <summary>
        /// Title is a string, so, as with Background, a null result is returned as null.
        /// </summary>
        public string Title
        {
            get { return (string)this.GetProperty(TitleProperty); }
            set { this.SetProperty(TitleProperty, value); }
        }

        /// <summary>
        /// KeepAlive is unboxed to bool, so a null result throws here rather than reading as false.
        /// </summary>
        public bool KeepAlive
        {
            get { return (bool)this.GetProperty(KeepAliveProperty); }
            set { this.SetProperty(KeepAliveProperty, value); }
        }

        public Brush Foreground
        {
            get { return (Brush)this.GetProperty(ForegroundProperty); }
            set { this.SetProperty(ForegroundProperty, value); }
        }

        /// <summary>
        /// FontSize is unboxed to double, so the value must arrive as a boxed double; a boxed int
        /// such as 12 would fail this cast with InvalidCastException, even though 12 converts to
        /// double implicitly in ordinary code.
        /// </summary>
        public double FontSize
        {
            get { return (double)this.GetProperty(FontSizeProperty); }
            set { this.SetProperty(FontSizeProperty, value); }
        }

        /// <summary>
        /// Unlike the other properties, its descriptor carries a string, and the getter builds a
        /// new System.Windows.Media.FontFamily from that string on every read, so two reads give
        /// two distinct objects. There is no setter, so the family cannot be assigned through this
        /// wrapper.
        /// </summary>
        public System.Windows.Media.FontFamily FontFamily
        {
            get { return new System.Windows.Media.FontFamily((string)this.GetProperty(FontFamilyProperty)); }
        } 

        #endregion


        #region Internal Implementation
        /// <summary>
        /// Returns a constant naming System.Windows.Controls.Page; the class derives from
        /// WpfTestElement rather than from another wrapper in this file.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Controls.Page, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        /// <summary>
        /// Page keeps its own Background descriptor; BulletDecorator declares a separate field of
        /// the same name, and the two are distinct objects.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty BackgroundProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Background", typeof(System.Windows.Media.Brush));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty TitleProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Title", typeof(System.String));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty KeepAliveProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("KeepAlive", typeof(System.Boolean));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty ForegroundProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Foreground", typeof(System.Windows.Media.Brush));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty FontSizeProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("FontSize", typeof(System.Double));
        
                 
        /// <summary>
        /// Typed as System.String rather than FontFamily, matching the string cast in the
        /// FontFamily getter, which does the conversion on the test side.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty FontFamilyProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("FontFamily", typeof(System.String));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for the WPF PasswordBox, built on Control and implementing IPasswordBox. Besides two
    /// display settings, it exposes Password and a SetPassword action that enters text through
    /// XamlControlHelper.
    /// </summary>
    public class PasswordBox : Control, IPasswordBox
    {
        #region CTORS

        public PasswordBox()
            : base()
        {
        }

        #endregion

         #region Properties

        /// <summary>
        /// Unboxed to char; a value boxed as a string, even one of length one, would not pass this
        /// cast.
        /// </summary>
        public char PasswordChar
        {
            get { return (char)this.GetProperty(PasswordCharProperty); }
            set { this.SetProperty(PasswordCharProperty, value); }
        }

        /// <summary>
        /// MaxLength is read and written as an int; this wrapper never compares the length of
        /// Password against it.
        /// </summary>
        public int MaxLength
        {
            get { return (int)this.GetProperty(MaxLengthProperty); }
            set { this.SetProperty(MaxLengthProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.PasswordBox, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty PasswordCharProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("PasswordChar", typeof(System.Char));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty MaxLengthProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("MaxLength", typeof(System.Int32));
        
                 
         

        #endregion

        /// <summary>
        /// Hands the work to XamlControlHelper.SetPassword, passing this wrapper first and the four
        /// arguments unchanged and in the same order, so all typing, timing and real-user behaviour
        /// comes from that helper.
        /// </summary>
        public void SetPassword(bool simulateRealUser, string text, int keyPressTime, int keyHoldTime)
        {
            ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.SetPassword(this, simulateRealUser, text, keyPressTime, keyHoldTime);
        }

        /// <summary>
        /// Unlike SetPassword, the setter writes the whole value in one SetProperty call instead of
        /// going through the helper.
        /// </summary>
        public string Password
        {
            get { return (string)this.GetProperty(PasswordProperty); }
            set { this.SetProperty(PasswordProperty, value); }
        } 

        #region Public Static AutomationProperty Definitions
        
                
        /// <summary>
        /// Declared in a second descriptor region after the members that use it; as a static field
        /// initializer, it still runs before any instance is constructed, so its position in the
        /// class does not matter to the property above.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty PasswordProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Password", typeof(System.String));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for BulletDecorator, deriving from Decorator and adding only Background.
    /// </summary>
    public class BulletDecorator : Decorator
    {
        #region CTORS

        public BulletDecorator()
            : base()
        {
        }

        #endregion

         #region Properties

        public Brush Background
        {
            get { return (Brush)this.GetProperty(BackgroundProperty); }
            set { this.SetProperty(BackgroundProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            // The reported name lies in the Primitives namespace, unlike the Page and Menu names
            // above.
            return "System.Windows.Controls.Primitives.BulletDecorator, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        /// <summary>
        /// A separate descriptor from Page.BackgroundProperty even though the name and type match;
        /// each class queries through its own field.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty BackgroundProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Background", typeof(System.Windows.Media.Brush));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for DocumentPageView with three properties, two of them typed by the Stretch and
    /// StretchDirection enums imported through the using directives.
    /// </summary>
    public class DocumentPageView : WpfTestElement
    {
        #region CTORS

        public DocumentPageView()
            : base()
        {
        }

        #endregion

         #region Properties

        /// <summary>
        /// PageNumber is an int that is forwarded without any range check on set.
        /// </summary>
        public int PageNumber
        {
            get { return (int)this.GetProperty(PageNumberProperty); }
            set { this.SetProperty(PageNumberProperty, value); }
        }

        /// <summary>
        /// The getter unboxes to the System.Windows.Media.Stretch enum, the same type named in
        /// StretchProperty.
        /// </summary>
        public Stretch Stretch
        {
            get { return (Stretch)this.GetProperty(StretchProperty); }
            set { this.SetProperty(StretchProperty, value); }
        }

        public StretchDirection StretchDirection
        {
            get { return (StretchDirection)this.GetProperty(StretchDirectionProperty); }
            set { this.SetProperty(StretchDirectionProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.DocumentPageView, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty PageNumberProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("PageNumber", typeof(System.Int32));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty StretchProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Stretch", typeof(System.Windows.Media.Stretch));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty StretchDirectionProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("StretchDirection", typeof(System.Windows.Controls.StretchDirection));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for MultiSelector; it declares no properties or descriptors, and the only thing it
    /// overrides from Selector is the type name returned by GetRealType.
    /// </summary>
    public class MultiSelector : Selector
    {
        #region CTORS

        public MultiSelector()
            : base()
        {
        }

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.MultiSelector, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

         

    }
    /// <summary>
    /// Wrapper for Popup, implementing IPopup, with nine properties, each mapped one-to-one onto a
    /// descriptor below.
    /// </summary>
    public class Popup : WpfTestElement, IPopup
    {
        #region CTORS

        public Popup()
            : base()
        {
        }

        #endregion

         #region Properties

        /// <summary>
        /// IsOpen is written with SetProperty like any other property; this wrapper adds no wait
        /// for the popup to appear after it is set to true.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)this.GetProperty(IsOpenProperty); }
            set { this.SetProperty(IsOpenProperty, value); }
        }

        /// <summary>
        /// Popup's Placement uses PlacementMode, while TickBar further down has a Placement of type
        /// TickBarPlacement; each class holds its own PlacementProperty.
        /// </summary>
        public PlacementMode Placement
        {
            get { return (PlacementMode)this.GetProperty(PlacementProperty); }
            set { this.SetProperty(PlacementProperty, value); }
        }

        public bool StaysOpen
        {
            get { return (bool)this.GetProperty(StaysOpenProperty); }
            set { this.SetProperty(StaysOpenProperty, value); }
        }

        /// <summary>
        /// Both offsets are unboxed as doubles and forwarded as given; negative values are not
        /// filtered.
        /// </summary>
        public double HorizontalOffset
        {
            get { return (double)this.GetProperty(HorizontalOffsetProperty); }
            set { this.SetProperty(HorizontalOffsetProperty, value); }
        }

        public double VerticalOffset
        {
            get { return (double)this.GetProperty(VerticalOffsetProperty); }
            set { this.SetProperty(VerticalOffsetProperty, value); }
        }

        /// <summary>
        /// Rect is a struct, so a null result makes this unboxing cast throw, and the value
        /// returned is a copy, not a live handle on the popup's rectangle.
        /// </summary>
        public System.Windows.Rect PlacementRectangle
        {
            get { return (System.Windows.Rect)this.GetProperty(PlacementRectangleProperty); }
            set { this.SetProperty(PlacementRectangleProperty, value); }
        }

        /// <summary>
        /// The property shares its name with its enum type; in the getter the cast names the type,
        /// as spelled out in full in PopupAnimationProperty.
        /// </summary>
        public PopupAnimation PopupAnimation
        {
            get { return (PopupAnimation)this.GetProperty(PopupAnimationProperty); }
            set { this.SetProperty(PopupAnimationProperty, value); }
        }

        public bool AllowsTransparency
        {
            get { return (bool)this.GetProperty(AllowsTransparencyProperty); }
            set { this.SetProperty(AllowsTransparencyProperty, value); }
        }

        public bool HasDropShadow
        {
            get { return (bool)this.GetProperty(HasDropShadowProperty); }
            set { this.SetProperty(HasDropShadowProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.Popup, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty IsOpenProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsOpen", typeof(System.Boolean));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty PlacementProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Placement", typeof(System.Windows.Controls.Primitives.PlacementMode));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty StaysOpenProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("StaysOpen", typeof(System.Boolean));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty HorizontalOffsetProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("HorizontalOffset", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty VerticalOffsetProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("VerticalOffset", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty PlacementRectangleProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("PlacementRectangle", typeof(System.Windows.Rect));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty PopupAnimationProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("PopupAnimation", typeof(System.Windows.Controls.Primitives.PopupAnimation));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty AllowsTransparencyProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("AllowsTransparency", typeof(System.Boolean));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty HasDropShadowProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("HasDropShadow", typeof(System.Boolean));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for RangeBase with Minimum, Maximum, Value and two step sizes; ScrollBar and
    /// ProgressBar below inherit these properties together with their descriptors.
    /// </summary>
    public class RangeBase : Control, IRangeBase
    {
        #region CTORS

        public RangeBase()
            : base()
        {
        }

        #endregion

         #region Properties

        public double Minimum
        {
            get { return (double)this.GetProperty(MinimumProperty); }
            set { this.SetProperty(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)this.GetProperty(MaximumProperty); }
            set { this.SetProperty(MaximumProperty, value); }
        }

        /// <summary>
        /// Value is forwarded as given; nothing here keeps it between Minimum and Maximum, so
        /// setting 150 on a 0 to 100 range sends 150.
        /// </summary>
        public double Value
        {
            get { return (double)this.GetProperty(ValueProperty); }
            set { this.SetProperty(ValueProperty, value); }
        }

        /// <summary>
        /// LargeChange and SmallChange are only read and written here; this wrapper never uses them
        /// to step Value.
        /// </summary>
        public double LargeChange
        {
            get { return (double)this.GetProperty(LargeChangeProperty); }
            set { this.SetProperty(LargeChangeProperty, value); }
        }

        public double SmallChange
        {
            get { return (double)this.GetProperty(SmallChangeProperty); }
            set { this.SetProperty(SmallChangeProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.RangeBase, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        /// <summary>
        /// The range descriptors are static fields on RangeBase, so ScrollBar and ProgressBar
        /// instances query through these same objects.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty MinimumProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Minimum", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty MaximumProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Maximum", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty ValueProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Value", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty LargeChangeProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("LargeChange", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty SmallChangeProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("SmallChange", typeof(System.Double));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for RepeatButton on ButtonBase, implementing IRepeatButton, with Delay and Interval
    /// settings and a press-and-hold action.
    /// </summary>
    public class RepeatButton : ButtonBase, IRepeatButton
    {
        #region CTORS

        public RepeatButton()
            : base()
        {
        }

        #endregion

         #region Properties

        /// <summary>
        /// Delay and Interval are plain ints; this wrapper applies no unit conversion to them.
        /// </summary>
        public int Delay
        {
            get { return (int)this.GetProperty(DelayProperty); }
            set { this.SetProperty(DelayProperty, value); }
        }

        public int Interval
        {
            get { return (int)this.GetProperty(IntervalProperty); }
            set { this.SetProperty(IntervalProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.RepeatButton, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty DelayProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Delay", typeof(System.Int32));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty IntervalProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Interval", typeof(System.Int32));
        
                 
         

        #endregion

        /// <summary>
        /// Passes this wrapper and holdTime to XamlControlHelper.PressRepeatButton; how the press
        /// is performed and how holdTime is interpreted are decided there.
        /// </summary>
        public void UserPress(int holdTime)
        {
            ArtOfTest.WebAii.Controls.Xaml.XamlControlHelper.PressRepeatButton(this, holdTime);
        }
    }
    /// <summary>
    /// Wrapper for ResizeGrip; apart from the type name, it declares nothing of its own.
    /// </summary>
    public class ResizeGrip : Control
    {
        #region CTORS

        public ResizeGrip()
            : base()
        {
        }

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.ResizeGrip, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

         

    }
    /// <summary>
    /// Wrapper for ScrollBar that extends RangeBase, so it also carries Minimum, Maximum, Value,
    /// LargeChange and SmallChange through the descriptors inherited from RangeBase.
    /// </summary>
    public class ScrollBar : RangeBase
    {
        #region CTORS

        public ScrollBar()
            : base()
        {
        }

        #endregion

         #region Properties

        /// <summary>
        /// Orientation is declared here rather than on RangeBase, which is why ProgressBar declares
        /// its own copy.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)this.GetProperty(OrientationProperty); }
            set { this.SetProperty(OrientationProperty, value); }
        }

        public double ViewportSize
        {
            get { return (double)this.GetProperty(ViewportSizeProperty); }
            set { this.SetProperty(ViewportSizeProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        /// <summary>
        /// Overrides RangeBase's override, so a ScrollBar reports the ScrollBar name while still
        /// using RangeBase's descriptors.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.ScrollBar, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty OrientationProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Orientation", typeof(System.Windows.Controls.Orientation));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty ViewportSizeProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("ViewportSize", typeof(System.Double));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for ScrollContentPresenter on ContentPresenter, adding only CanContentScroll.
    /// </summary>
    public class ScrollContentPresenter : ContentPresenter
    {
        #region CTORS

        public ScrollContentPresenter()
            : base()
        {
        }

        #endregion

         #region Properties

        public bool CanContentScroll
        {
            get { return (bool)this.GetProperty(CanContentScrollProperty); }
            set { this.SetProperty(CanContentScrollProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.ScrollContentPresenter, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty CanContentScrollProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("CanContentScroll", typeof(System.Boolean));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for StatusBar on ItemsControl; it has no properties of its own.
    /// </summary>
    public class StatusBar : ItemsControl
    {
        #region CTORS

        public StatusBar()
            : base()
        {
        }

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.StatusBar, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

         

    }
    /// <summary>
    /// Wrapper for StatusBarItem on ContentControl; it has no properties of its own.
    /// </summary>
    public class StatusBarItem : ContentControl
    {
        #region CTORS

        public StatusBarItem()
            : base()
        {
        }

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.StatusBarItem, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

         

    }
    /// <summary>
    /// Wrapper for TabPanel on Panel; it has no properties of its own.
    /// </summary>
    public class TabPanel : Panel
    {
        #region CTORS

        public TabPanel()
            : base()
        {
        }

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.TabPanel, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

         

    }
    /// <summary>
    /// Wrapper for TextBoxBase with eight editing and scrolling settings, each a plain get and set
    /// pair over its own descriptor.
    /// </summary>
    public class TextBoxBase : Control
    {
        #region CTORS

        public TextBoxBase()
            : base()
        {
        }

        #endregion

         #region Properties

        /// <summary>
        /// IsReadOnly is only forwarded; nothing in this wrapper checks it before other setters
        /// write to the control.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)this.GetProperty(IsReadOnlyProperty); }
            set { this.SetProperty(IsReadOnlyProperty, value); }
        }

        public bool AcceptsReturn
        {
            get { return (bool)this.GetProperty(AcceptsReturnProperty); }
            set { this.SetProperty(AcceptsReturnProperty, value); }
        }

        public bool AcceptsTab
        {
            get { return (bool)this.GetProperty(AcceptsTabProperty); }
            set { this.SetProperty(AcceptsTabProperty, value); }
        }

        /// <summary>
        /// Both scroll bar visibility properties unbox to the ScrollBarVisibility enum from
        /// System.Windows.Controls.
        /// </summary>
        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)this.GetProperty(HorizontalScrollBarVisibilityProperty); }
            set { this.SetProperty(HorizontalScrollBarVisibilityProperty, value); }
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)this.GetProperty(VerticalScrollBarVisibilityProperty); }
            set { this.SetProperty(VerticalScrollBarVisibilityProperty, value); }
        }

        public bool IsUndoEnabled
        {
            get { return (bool)this.GetProperty(IsUndoEnabledProperty); }
            set { this.SetProperty(IsUndoEnabledProperty, value); }
        }

        /// <summary>
        /// UndoLimit is an int forwarded as is, negative values included.
        /// </summary>
        public int UndoLimit
        {
            get { return (int)this.GetProperty(UndoLimitProperty); }
            set { this.SetProperty(UndoLimitProperty, value); }
        }

        public bool AutoWordSelection
        {
            get { return (bool)this.GetProperty(AutoWordSelectionProperty); }
            set { this.SetProperty(AutoWordSelectionProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.TextBoxBase, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty IsReadOnlyProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsReadOnly", typeof(System.Boolean));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty AcceptsReturnProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("AcceptsReturn", typeof(System.Boolean));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty AcceptsTabProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("AcceptsTab", typeof(System.Boolean));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty HorizontalScrollBarVisibilityProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("HorizontalScrollBarVisibility", typeof(System.Windows.Controls.ScrollBarVisibility));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty VerticalScrollBarVisibilityProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("VerticalScrollBarVisibility", typeof(System.Windows.Controls.ScrollBarVisibility));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty IsUndoEnabledProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsUndoEnabled", typeof(System.Boolean));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty UndoLimitProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("UndoLimit", typeof(System.Int32));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty AutoWordSelectionProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("AutoWordSelection", typeof(System.Boolean));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for TickBar, built directly on WpfTestElement rather than on RangeBase, so its
    /// Minimum and Maximum are separate declarations with their own descriptors.
    /// </summary>
    public class TickBar : WpfTestElement
    {
        #region CTORS

        public TickBar()
            : base()
        {
        }

        #endregion

         #region Properties

        public Brush Fill
        {
            get { return (Brush)this.GetProperty(FillProperty); }
            set { this.SetProperty(FillProperty, value); }
        }

        public double Minimum
        {
            get { return (double)this.GetProperty(MinimumProperty); }
            set { this.SetProperty(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)this.GetProperty(MaximumProperty); }
            set { this.SetProperty(MaximumProperty, value); }
        }

        /// <summary>
        /// SelectionStart and SelectionEnd are set independently; setting a start of 8 and an end
        /// of 2 sends both values without swapping them.
        /// </summary>
        public double SelectionStart
        {
            get { return (double)this.GetProperty(SelectionStartProperty); }
            set { this.SetProperty(SelectionStartProperty, value); }
        }

        public double SelectionEnd
        {
            get { return (double)this.GetProperty(SelectionEndProperty); }
            set { this.SetProperty(SelectionEndProperty, value); }
        }

        public bool IsSelectionRangeEnabled
        {
            get { return (bool)this.GetProperty(IsSelectionRangeEnabledProperty); }
            set { this.SetProperty(IsSelectionRangeEnabledProperty, value); }
        }

        /// <summary>
        /// TickFrequency is passed through unchecked, zero included.
        /// </summary>
        public double TickFrequency
        {
            get { return (double)this.GetProperty(TickFrequencyProperty); }
            set { this.SetProperty(TickFrequencyProperty, value); }
        }

        public bool IsDirectionReversed
        {
            get { return (bool)this.GetProperty(IsDirectionReversedProperty); }
            set { this.SetProperty(IsDirectionReversedProperty, value); }
        }

        /// <summary>
        /// The cast target is TickBarPlacement, matching the type in this class's own
        /// PlacementProperty.
        /// </summary>
        public TickBarPlacement Placement
        {
            get { return (TickBarPlacement)this.GetProperty(PlacementProperty); }
            set { this.SetProperty(PlacementProperty, value); }
        }

        public double ReservedSpace
        {
            get { return (double)this.GetProperty(ReservedSpaceProperty); }
            set { this.SetProperty(ReservedSpaceProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.TickBar, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty FillProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Fill", typeof(System.Windows.Media.Brush));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty MinimumProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Minimum", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty MaximumProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Maximum", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty SelectionStartProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("SelectionStart", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty SelectionEndProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("SelectionEnd", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty IsSelectionRangeEnabledProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsSelectionRangeEnabled", typeof(System.Boolean));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty TickFrequencyProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("TickFrequency", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty IsDirectionReversedProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsDirectionReversed", typeof(System.Boolean));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty PlacementProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Placement", typeof(System.Windows.Controls.Primitives.TickBarPlacement));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty ReservedSpaceProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("ReservedSpace", typeof(System.Double));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for ToolBarOverflowPanel on Panel, adding only WrapWidth.
    /// </summary>
    public class ToolBarOverflowPanel : Panel
    {
        #region CTORS

        public ToolBarOverflowPanel()
            : base()
        {
        }

        #endregion

         #region Properties

        public double WrapWidth
        {
            get { return (double)this.GetProperty(WrapWidthProperty); }
            set { this.SetProperty(WrapWidthProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.ToolBarOverflowPanel, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty WrapWidthProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("WrapWidth", typeof(System.Double));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for StackPanel on Panel; ToolBarPanel below derives from it.
    /// </summary>
    public class StackPanel : Panel
    {
        #region CTORS

        public StackPanel()
            : base()
        {
        }

        #endregion

         #region Properties

        /// <summary>
        /// ToolBarPanel inherits this property, so both classes query through StackPanel's single
        /// static OrientationProperty.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)this.GetProperty(OrientationProperty); }
            set { this.SetProperty(OrientationProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.StackPanel, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty OrientationProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Orientation", typeof(System.Windows.Controls.Orientation));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for ToolBarPanel; it inherits Orientation from StackPanel and overrides only
    /// GetRealType.
    /// </summary>
    public class ToolBarPanel : StackPanel
    {
        #region CTORS

        public ToolBarPanel()
            : base()
        {
        }

        #endregion


        #region Internal Implementation
        /// <summary>
        /// Overrides StackPanel's override, so a ToolBarPanel reports the Primitives.ToolBarPanel
        /// name even though it shares StackPanel's members.
        /// </summary>
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.ToolBarPanel, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

         

    }
    /// <summary>
    /// Wrapper for Track, built on WpfTestElement with range-style properties declared on its own,
    /// independent of RangeBase and TickBar.
    /// </summary>
    public class Track : WpfTestElement
    {
        #region CTORS

        public Track()
            : base()
        {
        }

        #endregion

         #region Properties

        public Orientation Orientation
        {
            get { return (Orientation)this.GetProperty(OrientationProperty); }
            set { this.SetProperty(OrientationProperty, value); }
        }

        public double Minimum
        {
            get { return (double)this.GetProperty(MinimumProperty); }
            set { this.SetProperty(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)this.GetProperty(MaximumProperty); }
            set { this.SetProperty(MaximumProperty, value); }
        }

        /// <summary>
        /// Value, like RangeBase.Value, is forwarded without clamping to Minimum and Maximum.
        /// </summary>
        public double Value
        {
            get { return (double)this.GetProperty(ValueProperty); }
            set { this.SetProperty(ValueProperty, value); }
        }

        public double ViewportSize
        {
            get { return (double)this.GetProperty(ViewportSizeProperty); }
            set { this.SetProperty(ViewportSizeProperty, value); }
        }

        public bool IsDirectionReversed
        {
            get { return (bool)this.GetProperty(IsDirectionReversedProperty); }
            set { this.SetProperty(IsDirectionReversedProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.Track, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty OrientationProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Orientation", typeof(System.Windows.Controls.Orientation));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty MinimumProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Minimum", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty MaximumProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Maximum", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty ValueProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Value", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty ViewportSizeProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("ViewportSize", typeof(System.Double));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty IsDirectionReversedProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsDirectionReversed", typeof(System.Boolean));
        
                 
         

        #endregion
    }
    /// <summary>
    /// Wrapper for UniformGrid with three int layout properties.
    /// </summary>
    public class UniformGrid : Panel
    {
        #region CTORS

        public UniformGrid()
            : base()
        {
        }

        #endregion

         #region Properties

        /// <summary>
        /// FirstColumn, Columns and Rows are each sent as given; no relation among them, such as
        /// FirstColumn staying below Columns, is enforced here.
        /// </summary>
        public int FirstColumn
        {
            get { return (int)this.GetProperty(FirstColumnProperty); }
            set { this.SetProperty(FirstColumnProperty, value); }
        }

        public int Columns
        {
            get { return (int)this.GetProperty(ColumnsProperty); }
            set { this.SetProperty(ColumnsProperty, value); }
        }

        public int Rows
        {
            get { return (int)this.GetProperty(RowsProperty); }
            set { this.SetProperty(RowsProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            return "System.Windows.Controls.Primitives.UniformGrid, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty FirstColumnProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("FirstColumn", typeof(System.Int32));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty ColumnsProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Columns", typeof(System.Int32));
        
                 
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty RowsProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Rows", typeof(System.Int32));
        
                 
         

        #endregion
    }

    
    /// <summary>
    /// Wrapper for ProgressBar on RangeBase, adding IsIndeterminate and Orientation; Value and the
    /// limits come from RangeBase.
    /// </summary>
    public class ProgressBar : RangeBase
    {
        #region CTORS

        public ProgressBar()
            : base()
        {
        }

        #endregion

         #region Properties

        public bool IsIndeterminate
        {
            get { return (bool)this.GetProperty(IsIndeterminateProperty); }
            set { this.SetProperty(IsIndeterminateProperty, value); }
        }

        public Orientation Orientation
        {
            get { return (Orientation)this.GetProperty(OrientationProperty); }
            set { this.SetProperty(OrientationProperty, value); }
        } 

        #endregion


        #region Internal Implementation
        public override string GetRealType()
        {
            // Names a type in System.Windows.Controls, not Primitives, even though the RangeBase
            // it derives from reports a Primitives name.
            return "System.Windows.Controls.ProgressBar, PresentationFramework, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
        }

        #endregion

        #region Public Static AutomationProperty Definitions
        
                
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty IsIndeterminateProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("IsIndeterminate", typeof(System.Boolean));
        
                 
        /// <summary>
        /// ProgressBar's own Orientation descriptor, separate from those in ScrollBar, StackPanel
        /// and Track.
        /// </summary>
        public static ArtOfTest.WebAii.Silverlight.AutomationProperty OrientationProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty("Orientation", typeof(System.Windows.Controls.Orientation));
        
                 
         

        #endregion
    }
}
