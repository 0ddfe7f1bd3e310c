/*
 * Automation wrapper for a WPF Toolkit data grid cell reference. Item, Column and IsValid are
 * stored and fetched through GetProperty/SetProperty, keyed by the static descriptors declared
 * below them.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization; 

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
  [DataContract]
  public class DataGridCellInfo : AutomationObject<DataGridCellInfo>
  {
    [DataMemberAttribute]
    public virtual object Item
    {
      // Item has no cast, so whatever object is stored, including null, is returned unchanged.
      get { return GetProperty(ItemProperty); }
      set { SetProperty(ItemProperty, value); }
    }
    [DataMemberAttribute]
    public virtual DataGridColumn Column
    {
      get { return (DataGridColumn)GetProperty(ColumnProperty); }
      set { SetProperty(ColumnProperty, value); }
    }
    [DataMemberAttribute]
    public virtual bool IsValid
    {
      // The bool cast throws when GetProperty gives null or a non-bool value.
      get { return (bool)GetProperty(IsValidProperty); }
      set { SetProperty(IsValidProperty, value); }
    }
    /// <summary>
    /// Returns the Real type
    /// </summary>
    public override string GetRealType()
    {
      return @"Microsoft.Windows.Controls.DataGridCellInfo, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
    }
    public DataGridCellInfo()
    {
    }
    #region Properties
    /// <summary>
    /// The descriptor types must match the casts in the getters above, or reads will throw.
    /// </summary>
    public static AutomationProperty ItemProperty = 
        new AutomationProperty("Item", typeof(object));
    public static AutomationProperty ColumnProperty = 
        new AutomationProperty("Column", typeof(DataGridColumn));
    public static AutomationProperty IsValidProperty = 
        new AutomationProperty("IsValid", typeof(bool));
    #endregion
  }
}
