/*
 * Abstract automation wrapper for a WPF gradient brush, adding gradient stops, colour
 * interpolation, mapping mode and spread method to the Brush members. Like its base, it keeps each
 * value through GetProperty/SetProperty under a static descriptor and overrides GetRealType with
 * the matching WPF type name.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
  [DataContract]
  public abstract class GradientBrush : Brush
  {
    [DataMemberAttribute]
    public List<GradientStop> GradientStops
    {
      // A null value passes the List cast unchanged, while a stored value of any other type
      // throws.
      get { return (List<GradientStop>)GetProperty(GradientStopsProperty); }
      set { SetProperty(GradientStopsProperty, value); }
    }
    public GradientBrush() { }
    [DataMemberAttribute]
    public ColorInterpolationMode ColorInterpolationMode
    {
      // The three enum getters unbox, so they throw when nothing has been stored.
      get { return (ColorInterpolationMode)GetProperty(ColorInterpolationModeProperty); }
      set { SetProperty(ColorInterpolationModeProperty, value); }
    }
    [DataMemberAttribute]
    public BrushMappingMode MappingMode
    {
      get { return (BrushMappingMode)GetProperty(MappingModeProperty); }
      set { SetProperty(MappingModeProperty, value); }
    }
    [DataMemberAttribute]
    public GradientSpreadMethod SpreadMethod
    {
      get { return (GradientSpreadMethod)GetProperty(SpreadMethodProperty); }
      set { SetProperty(SpreadMethodProperty, value); }
    }
    #region Properties
    /// <summary>
    /// The descriptor type is the closed generic List&lt;GradientStop&gt;, which matches the
    /// getter's cast.
    /// </summary>
    public static AutomationProperty GradientStopsProperty =
        new AutomationProperty("GradientStops", typeof(List<GradientStop>));
    public static AutomationProperty ColorInterpolationModeProperty =
        new AutomationProperty("ColorInterpolationMode", typeof(ColorInterpolationMode));
    public static AutomationProperty MappingModeProperty =
        new AutomationProperty("MappingMode", typeof(BrushMappingMode));
    public static AutomationProperty SpreadMethodProperty =
        new AutomationProperty("SpreadMethod", typeof(GradientSpreadMethod));
    #endregion
    /// <summary>
    /// Overrides the Brush name so that the derived wrapper reports its own WPF type.
    /// </summary>
    public override string GetRealType()
    {
      return @"System.Windows.Media.GradientBrush, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
    }
  }
}
