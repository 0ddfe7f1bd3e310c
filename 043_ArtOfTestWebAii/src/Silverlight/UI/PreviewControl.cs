/*
 * Exposes a Silverlight control's styling, layout, focus and enabled state as typed .NET
 * properties. Each property reads or writes through GetProperty and SetProperty, keyed by one of
 * the static AutomationProperty descriptors at the end of the class. Most values come back already
 * in their declared type and are only cast. The four font properties are stored as strings, so
 * they are read-only here and are converted into WPF font types each time they are read.
 */
using ArtOfTest.WebAii.Core;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Silverlight.UI
{
  public class PreviewControl : FrameworkElement
  {
    /// <summary>
    /// Every read-write property follows one pattern: the getter casts whatever GetProperty returns
    /// for its descriptor, and the setter passes the value unchanged to SetProperty under that same
    /// descriptor.
    /// </summary>
    public bool IsTabStop
    {
        // Unboxing to bool throws if the stored value is null or of another type, and the same
        // holds for the int, enum, Thickness and double getters below.
        get { return (bool)GetProperty(IsTabStopProperty); }
        set { SetProperty(IsTabStopProperty, value); }
    }
    
     
    public int TabIndex
    {
        get { return (int)GetProperty(TabIndexProperty); }
        set { SetProperty(TabIndexProperty, value); }
    }
    
     
    public KeyboardNavigationMode TabNavigation
    {
        get { return (KeyboardNavigationMode)GetProperty(TabNavigationProperty); }
        set { SetProperty(TabNavigationProperty, value); }
    }
    
     
    public Thickness Padding
    {
        get { return (Thickness)GetProperty(PaddingProperty); }
        set { SetProperty(PaddingProperty, value); }
    }
    
     
    public HorizontalAlignment HorizontalContentAlignment
    {
        get { return (HorizontalAlignment)GetProperty(HorizontalContentAlignmentProperty); }
        set { SetProperty(HorizontalContentAlignmentProperty, value); }
    }
    
     
    public VerticalAlignment VerticalContentAlignment
    {
        get { return (VerticalAlignment)GetProperty(VerticalContentAlignmentProperty); }
        set { SetProperty(VerticalContentAlignmentProperty, value); }
    }
    
     
    public Brush Background
    {
        get { return (Brush)GetProperty(BackgroundProperty); }
        set { SetProperty(BackgroundProperty, value); }
    }
    
     
    public Brush BorderBrush
    {
        get { return (Brush)GetProperty(BorderBrushProperty); }
        set { SetProperty(BorderBrushProperty, value); }
    }
    
     
    public Thickness BorderThickness
    {
        get { return (Thickness)GetProperty(BorderThicknessProperty); }
        set { SetProperty(BorderThicknessProperty, value); }
    }
    
     
    public double FontSize
    {
        get { return (double)GetProperty(FontSizeProperty); }
        set { SetProperty(FontSizeProperty, value); }
    }
    
     
    public Brush Foreground
    {
        get { return (Brush)GetProperty(ForegroundProperty); }
        set { SetProperty(ForegroundProperty, value); }
    }
    
     
    public bool IsEnabled
    {
        get { return (bool)GetProperty(IsEnabledProperty); }
        set { SetProperty(IsEnabledProperty, value); }
    }
    
     
    public System.Windows.Media.FontFamily FontFamily
    {
        // The descriptor declares this value as a string, so a new FontFamily is built from that
        // name on each read; there is no setter.
        get { return new System.Windows.Media.FontFamily((string) GetProperty(FontFamilyProperty)); }
    }
    
     
    public System.Windows.FontStretch FontStretch
    {
        get { 
            // A new converter is created on every read and parses the stored string, for example
            // "Condensed" becomes the Condensed stretch value; a string the converter does not
            // recognise makes ConvertFrom throw.
            return (System.Windows.FontStretch) new System.Windows.FontStretchConverter().ConvertFrom(GetProperty(FontStretchProperty));
        }
    }
    
     
    public System.Windows.FontStyle FontStyle
    {
        get { 
            // Same conversion as FontStretch, for example "Italic" becomes the Italic style value.
            return (System.Windows.FontStyle) new System.Windows.FontStyleConverter().ConvertFrom(GetProperty(FontStyleProperty));
        }
    }
    
     
    public System.Windows.FontWeight FontWeight
    {
        get { 
            // Same conversion again, for example "Bold" becomes the Bold weight value.
            return (System.Windows.FontWeight) new System.Windows.FontWeightConverter().ConvertFrom(GetProperty(FontWeightProperty));
        }
    }

    /// <summary>
    /// Returns a fixed assembly-qualified name, with namespace, assembly, version, culture and
    /// public key token, for the Silverlight type this class represents.
    /// </summary>
    public override string GetRealType()
    {
        return "System.Windows.Controls.PreviewControl, System.Windows.Controls, Version=2.0.5.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
    }

    public PreviewControl()
    {
    }

    /// <summary>
    /// Each descriptor pairs a property name with the type its value is declared as. These fields
    /// are public, static and not readonly, so reassigning one changes how every instance reads and
    /// writes that property.
    /// </summary>
    public static AutomationProperty IsTabStopProperty = new AutomationProperty("IsTabStop", typeof(bool));
    public static AutomationProperty TabIndexProperty = new AutomationProperty("TabIndex", typeof(int));
    public static AutomationProperty TabNavigationProperty = new AutomationProperty("TabNavigation", typeof(KeyboardNavigationMode));
    public static AutomationProperty PaddingProperty = new AutomationProperty("Padding", typeof(Thickness));
    public static AutomationProperty HorizontalContentAlignmentProperty = new AutomationProperty("HorizontalContentAlignment", typeof(HorizontalAlignment));
    public static AutomationProperty VerticalContentAlignmentProperty = new AutomationProperty("VerticalContentAlignment", typeof(VerticalAlignment));
    public static AutomationProperty BackgroundProperty = new AutomationProperty("Background", typeof(Brush));
    public static AutomationProperty BorderBrushProperty = new AutomationProperty("BorderBrush", typeof(Brush));
    public static AutomationProperty BorderThicknessProperty = new AutomationProperty("BorderThickness", typeof(Thickness));
    public static AutomationProperty FontSizeProperty = new AutomationProperty("FontSize", typeof(double));
    public static AutomationProperty ForegroundProperty = new AutomationProperty("Foreground", typeof(Brush));
    public static AutomationProperty IsEnabledProperty = new AutomationProperty("IsEnabled", typeof(bool));
    /// <summary>
    /// FontFamily, FontStretch, FontStyle and FontWeight are declared as string rather than as
    /// their WPF types, which is why their getters above convert instead of cast.
    /// </summary>
    public static AutomationProperty FontFamilyProperty = new AutomationProperty("FontFamily", typeof(string));
    public static AutomationProperty FontStretchProperty = new AutomationProperty("FontStretch", typeof(string));
    public static AutomationProperty FontStyleProperty = new AutomationProperty("FontStyle", typeof(string));
    public static AutomationProperty FontWeightProperty = new AutomationProperty("FontWeight", typeof(string));
  }
}
