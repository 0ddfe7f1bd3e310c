/*
 * Automation wrapper for a WPF point. X and Y are stored and fetched through
 * GetProperty/SetProperty, and Rect and TileBrush reuse this type for their locations and corners.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
  /// <summary>
  /// Defines an automation class for 
  /// System.Windows.Point
  /// </summary>
  [DataContract]
  public class Point : AutomationObject<Point>
  {
    [DataMemberAttribute]
    public virtual double X
    {
      // Unboxing to double throws when GetProperty gives null or a non-double value. The same
      // holds for Y.
      get { return (double)GetProperty(XProperty); }
      set { SetProperty(XProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double Y
    {
      get { return (double)GetProperty(YProperty); }
      set { SetProperty(YProperty, value); }
    }
    /// <summary>
    /// Returns the Real type
    /// </summary>
    public override string GetRealType()
    {
      return @"System.Windows.Point, WindowsBase, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
    }
    public Point()
    {
    }
    #region Properties
    /// <summary>
    /// These X and Y descriptors are separate instances from Rect's identically named ones.
    /// </summary>
    public static AutomationProperty XProperty = 
        new AutomationProperty("X", typeof(double));
    public static AutomationProperty YProperty = 
        new AutomationProperty("Y", typeof(double));
    #endregion
  }
}
