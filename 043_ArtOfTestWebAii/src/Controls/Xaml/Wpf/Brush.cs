/*
 * Abstract automation wrapper for a WPF brush. Opacity, Transform and RelativeTransform are not
 * kept in fields of their own: each is read and written through the inherited
 * GetProperty/SetProperty pair, keyed by a static AutomationProperty descriptor. GetRealType names
 * the WPF type the object stands for. GradientBrush and TileBrush derive from this class and add
 * their own descriptors in the same pattern.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
  [DataContract]
  public abstract class Brush : AutomationObject<Brush>
  {
    public Brush() { }
    [DataMemberAttribute]
    public Double Opacity
    {
      // Unboxing to Double throws if the stored value is null or is not a Double.
      get { return (Double)GetProperty(OpacityProperty); }
      set { SetProperty(OpacityProperty, value); }
    }
    [DataMemberAttribute]
    public Transform Transform
    {
      get { return (Transform)GetProperty(TransformProperty); }
      set { SetProperty(TransformProperty, value); }
    }
    [DataMemberAttribute]
    public Transform RelativeTransform
    {
      get { return (Transform)GetProperty(RelativeTransformProperty); }
      set { SetProperty(RelativeTransformProperty, value); }
    }
    #region Properties
    /// <summary>
    /// Each descriptor pairs a name with the type that its wrapper property casts to, so the two
    /// must be changed together.
    /// </summary>
    public static AutomationProperty OpacityProperty =
               new AutomationProperty("Opacity", typeof(Double));
    public static AutomationProperty TransformProperty =
               new AutomationProperty("Transform", typeof(Transform));
    public static AutomationProperty RelativeTransformProperty =
               new AutomationProperty("RelativeTransform", typeof(Transform));
    #endregion
    public override string GetRealType()
    {
      return @"System.Windows.Media.Brush, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
    }
  }
}
