/*
 * Automation wrapper for a WPF rectangle. It exposes every view of the rectangle as its own stored
 * entry: its emptiness, its location and size as nested Point and Size wrappers, its coordinates
 * and extent, its four edges and its four corner points. Each entry is read and written through
 * GetProperty/SetProperty under its own static descriptor. No property computes from another, so a
 * caller that wants a consistent rectangle must set every related entry itself. TileBrush uses
 * this type for its Viewport and Viewbox.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
  /// <summary>
  /// Defines an automation class for 
  /// System.Windows.Rect
  /// </summary>
  [DataContract]
  public class Rect : AutomationObject<Rect>
  {
    /// <summary>
    /// IsEmpty is a separate stored flag and is not worked out from Width or Height here.
    /// </summary>
    [DataMemberAttribute]
    public virtual bool IsEmpty
    {
      get { return (bool)GetProperty(IsEmptyProperty); }
      set { SetProperty(IsEmptyProperty, value); }
    }
    /// <summary>
    /// Location and Size use reference casts, so a null stored value is returned as null rather
    /// than throwing.
    /// </summary>
    [DataMemberAttribute]
    public virtual Point Location
    {
      get { return (Point)GetProperty(LocationProperty); }
      set { SetProperty(LocationProperty, value); }
    }
    [DataMemberAttribute]
    public virtual Size Size
    {
      get { return (Size)GetProperty(SizeProperty); }
      set { SetProperty(SizeProperty, value); }
    }
    /// <summary>
    /// X, Y, Width, Height and the four edges are separate entries. For example, setting X = 10 and
    /// Width = 5 leaves Right as whatever was stored before; it does not become 15.
    /// </summary>
    [DataMemberAttribute]
    public virtual double X
    {
      get { return (double)GetProperty(XProperty); }
      set { SetProperty(XProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double Y
    {
      get { return (double)GetProperty(YProperty); }
      set { SetProperty(YProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double Width
    {
      get { return (double)GetProperty(WidthProperty); }
      set { SetProperty(WidthProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double Height
    {
      get { return (double)GetProperty(HeightProperty); }
      set { SetProperty(HeightProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double Left
    {
      get { return (double)GetProperty(LeftProperty); }
      set { SetProperty(LeftProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double Top
    {
      get { return (double)GetProperty(TopProperty); }
      set { SetProperty(TopProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double Right
    {
      get { return (double)GetProperty(RightProperty); }
      set { SetProperty(RightProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double Bottom
    {
      get { return (double)GetProperty(BottomProperty); }
      set { SetProperty(BottomProperty, value); }
    }
    /// <summary>
    /// The four corner points are stored separately from X, Y and the edges, so moving one corner
    /// does not move any other.
    /// </summary>
    [DataMemberAttribute]
    public virtual Point TopLeft
    {
      get { return (Point)GetProperty(TopLeftProperty); }
      set { SetProperty(TopLeftProperty, value); }
    }
    [DataMemberAttribute]
    public virtual Point TopRight
    {
      get { return (Point)GetProperty(TopRightProperty); }
      set { SetProperty(TopRightProperty, value); }
    }
    [DataMemberAttribute]
    public virtual Point BottomLeft
    {
      get { return (Point)GetProperty(BottomLeftProperty); }
      set { SetProperty(BottomLeftProperty, value); }
    }
    [DataMemberAttribute]
    public virtual Point BottomRight
    {
      get { return (Point)GetProperty(BottomRightProperty); }
      set { SetProperty(BottomRightProperty, value); }
    }
    /// <summary>
    /// Returns the Real type
    /// </summary>
    public override string GetRealType()
    {
      // Returns the assembly-qualified name of the WPF rectangle type, which lives in a different
      // assembly from the brush types.
      return @"System.Windows.Rect, WindowsBase, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
    }
    public Rect()
    {
    }
    #region Properties
    /// <summary>
    /// Each descriptor's type must agree with its getter's cast, double for the numeric entries and
    /// Point or Size for the nested ones.
    /// </summary>
    public static AutomationProperty IsEmptyProperty = 
        new AutomationProperty("IsEmpty", typeof(bool));
    public static AutomationProperty LocationProperty = 
        new AutomationProperty("Location", typeof(Point));
    public static AutomationProperty SizeProperty = 
        new AutomationProperty("Size", typeof(Size));
    /// <summary>
    /// This XProperty is a separate instance from Point.XProperty, even though both use the name
    /// "X".
    /// </summary>
    public static AutomationProperty XProperty = 
        new AutomationProperty("X", typeof(double));
    public static AutomationProperty YProperty = 
        new AutomationProperty("Y", typeof(double));
    public static AutomationProperty WidthProperty = 
        new AutomationProperty("Width", typeof(double));
    public static AutomationProperty HeightProperty = 
        new AutomationProperty("Height", typeof(double));
    public static AutomationProperty LeftProperty = 
        new AutomationProperty("Left", typeof(double));
    public static AutomationProperty TopProperty = 
        new AutomationProperty("Top", typeof(double));
    public static AutomationProperty RightProperty = 
        new AutomationProperty("Right", typeof(double));
    public static AutomationProperty BottomProperty = 
        new AutomationProperty("Bottom", typeof(double));
    public static AutomationProperty TopLeftProperty = 
        new AutomationProperty("TopLeft", typeof(Point));
    public static AutomationProperty TopRightProperty = 
        new AutomationProperty("TopRight", typeof(Point));
    public static AutomationProperty BottomLeftProperty = 
        new AutomationProperty("BottomLeft", typeof(Point));
    public static AutomationProperty BottomRightProperty = 
        new AutomationProperty("BottomRight", typeof(Point));
    #endregion
  }
}
