/*
 * Automation wrapper for a WPF size. IsEmpty, Width and Height are kept as separate entries
 * through GetProperty/SetProperty, and Rect holds an instance of this type as its Size.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
  /// <summary>
  /// Defines an automation class for 
  /// System.Windows.Size
  /// </summary>
  [DataContract]
  public class Size  : AutomationObject<Size>
  {
    [DataMemberAttribute]
    public virtual bool IsEmpty
    {
      // IsEmpty is stored on its own, so setting Width = 0 or Height = 0 does not change it.
      get { return (bool)GetProperty(IsEmptyProperty); }
      set { SetProperty(IsEmptyProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double Width
    {
      // Unboxing to double throws if nothing has been stored for this entry. The same holds for
      // Height.
      get { return (double)GetProperty(WidthProperty); }
      set { SetProperty(WidthProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double Height
    {
      get { return (double)GetProperty(HeightProperty); }
      set { SetProperty(HeightProperty, value); }
    }
    /// <summary>
    /// Returns the Real type
    /// </summary>
    public override string GetRealType()
    {
      return @"System.Windows.Size, WindowsBase, Version=3.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
    }
    public Size()
    {
    }
    #region Properties
    public static AutomationProperty IsEmptyProperty = 
        new AutomationProperty("IsEmpty", typeof(bool));
    /// <summary>
    /// Width and Height descriptors are separate instances from Rect's descriptors of the same
    /// names.
    /// </summary>
    public static AutomationProperty WidthProperty = 
        new AutomationProperty("Width", typeof(double));
    public static AutomationProperty HeightProperty = 
        new AutomationProperty("Height", typeof(double));
    #endregion
  }
}
