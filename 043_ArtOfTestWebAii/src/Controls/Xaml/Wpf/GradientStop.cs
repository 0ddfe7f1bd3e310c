/*
 * Automation wrapper for one WPF gradient stop, a colour at an offset. GradientBrush collects
 * these stops in its GradientStops list, and both values go through GetProperty/SetProperty.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
  [DataContract]
  public class GradientStop : AutomationObject<GradientStop>
  {
    public GradientStop() { }
    [DataMemberAttribute]
    public Color Color
    {
      get { return (Color)GetProperty(ColorProperty); }
      set { SetProperty(ColorProperty, value); }
    }
    [DataMemberAttribute]
    public Double Offset
    {
      // The Double unboxing throws if no offset has been stored.
      get { return (Double)GetProperty(OffsetProperty); }
      set { SetProperty(OffsetProperty, value); }
    }
    #region Properties
    public static AutomationProperty ColorProperty =
        new AutomationProperty("Color", typeof(Color));
    public static AutomationProperty OffsetProperty =
        new AutomationProperty("Offset", typeof(Double));
    #endregion

    /// <summary>
    /// Names the WPF type that this wrapper represents.
    /// </summary>
    public override string GetRealType()
    {
      return @"System.Windows.Media.GradientStop, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
    }
  }
}
