/*
 * Abstract automation wrapper for a WPF tile brush, adding tiling layout to the Brush members. The
 * viewport and viewbox are nested Rect wrappers, and each has its own mapping-mode units. Stretch,
 * TileMode and the two alignments are enum entries. All values go through GetProperty/SetProperty
 * under static descriptors, and GetRealType reports the matching WPF type.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
  [DataContract]
  public abstract class TileBrush : Brush
  {
    public TileBrush() { }
    [DataMemberAttribute]
    public BrushMappingMode ViewportUnits
    {
      // ViewportUnits and ViewboxUnits use the same BrushMappingMode enum as
      // GradientBrush.MappingMode. The cast unboxes, so it throws when nothing has been stored.
      get { return (BrushMappingMode)GetProperty(ViewportUnitsProperty); }
      set { SetProperty(ViewportUnitsProperty, value); }
    }
    [DataMemberAttribute]
    public BrushMappingMode ViewboxUnits
    {
      get { return (BrushMappingMode)GetProperty(ViewboxUnitsProperty); }
      set { SetProperty(ViewboxUnitsProperty, value); }
    }
    [DataMemberAttribute]
    public Rect Viewport
    {
      // Viewport and Viewbox use reference casts to Rect, so a null stored value passes through
      // unchanged.
      get { return (Rect)GetProperty(ViewportProperty); }
      set { SetProperty(ViewportProperty, value); }
    }
    [DataMemberAttribute]
    public Rect Viewbox
    {
      get { return (Rect)GetProperty(ViewboxProperty); }
      set { SetProperty(ViewboxProperty, value); }
    }
    [DataMemberAttribute]
    public Stretch Stretch
    {
      // The Stretch, TileMode and alignment getters unbox to their enums and throw on a missing
      // value.
      get { return (Stretch)GetProperty(StretchProperty); }
      set { SetProperty(StretchProperty, value); }
    }
    [DataMemberAttribute]
    public TileMode TileMode
    {
      get { return (TileMode)GetProperty(TileModeProperty); }
      set { SetProperty(TileModeProperty, value); }
    }
    [DataMemberAttribute]
    public AlignmentX AlignmentX
    {
      get { return (AlignmentX)GetProperty(AlignmentXProperty); }
      set { SetProperty(AlignmentXProperty, value); }
    }
    [DataMemberAttribute]
    public AlignmentY AlignmentY
    {
      get { return (AlignmentY)GetProperty(AlignmentYProperty); }
      set { SetProperty(AlignmentYProperty, value); }
    }
    #region Properties

    /// <summary>
    /// Each descriptor's type must match the cast in its wrapper property, or reads of that
    /// property will throw.
    /// </summary>
    public static AutomationProperty ViewportUnitsProperty =
               new AutomationProperty("ViewportUnits", typeof(BrushMappingMode));
    public static AutomationProperty ViewboxUnitsProperty =
               new AutomationProperty("ViewboxUnits", typeof(BrushMappingMode));
    public static AutomationProperty ViewportProperty =
               new AutomationProperty("Viewport", typeof(Rect));
    public static AutomationProperty ViewboxProperty =
               new AutomationProperty("Viewbox", typeof(Rect));
    public static AutomationProperty StretchProperty =
               new AutomationProperty("Stretch", typeof(Stretch));
    public static AutomationProperty TileModeProperty =
               new AutomationProperty("TileMode", typeof(TileMode));
    public static AutomationProperty AlignmentXProperty =
               new AutomationProperty("AlignmentX", typeof(AlignmentX));
    public static AutomationProperty AlignmentYProperty =
               new AutomationProperty("AlignmentY", typeof(AlignmentY));
    #endregion
    /// <summary>
    /// Overrides the Brush name so that the wrapper reports the tile brush type instead.
    /// </summary>
    public override string GetRealType()
    {
      return @"System.Windows.Media.TileBrush, PresentationCore, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
    }
  }
}
