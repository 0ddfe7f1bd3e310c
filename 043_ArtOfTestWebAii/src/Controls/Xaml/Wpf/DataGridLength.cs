/*
 * Automation wrapper for a WPF Toolkit column length. Every member is a virtual property that
 * stores its value through SetProperty and reads it back through GetProperty, keyed by a static
 * AutomationProperty descriptor. The boolean flags, the three numeric values and UnitType are kept
 * as separate entries, so this class does not derive any of them from another. The Auto,
 * SizeToCells and SizeToHeader members hold further instances of the same class, which lets a
 * length refer to other lengths.
 */
using System;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Core;
using System.Runtime.Serialization;

namespace ArtOfTest.WebAii.Controls.Xaml.Wpf
{
  /// <summary>
  /// Defines an automation class for 
  /// Microsoft.Windows.Controls.DataGridLength
  /// </summary>
  [DataContract]
  public class DataGridLength  : AutomationObject<DataGridLength>
  {
    /// <summary>
    /// The five Is flags are separate entries with no link to UnitType or to each other. Setting
    /// IsAuto and IsStar both to true is accepted, and neither write changes UnitType.
    /// </summary>
    [DataMemberAttribute]
    public virtual bool IsAbsolute
    {
      get { return (bool)GetProperty(IsAbsoluteProperty); }
      set { SetProperty(IsAbsoluteProperty, value); }
    }
    [DataMemberAttribute]
    public virtual bool IsAuto
    {
      get { return (bool)GetProperty(IsAutoProperty); }
      set { SetProperty(IsAutoProperty, value); }
    }
    [DataMemberAttribute]
    public virtual bool IsStar
    {
      get { return (bool)GetProperty(IsStarProperty); }
      set { SetProperty(IsStarProperty, value); }
    }
    [DataMemberAttribute]
    public virtual bool IsSizeToCells
    {
      get { return (bool)GetProperty(IsSizeToCellsProperty); }
      set { SetProperty(IsSizeToCellsProperty, value); }
    }
    [DataMemberAttribute]
    public virtual bool IsSizeToHeader
    {
      get { return (bool)GetProperty(IsSizeToHeaderProperty); }
      set { SetProperty(IsSizeToHeaderProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double Value
    {
      // Unboxing to double throws when no value is stored (null) or when the stored value is of
      // another type. The same holds for DesiredValue and DisplayValue below.
      get { return (double)GetProperty(ValueProperty); }
      set { SetProperty(ValueProperty, value); }
    }
    [DataMemberAttribute]
    public virtual DataGridLengthUnitType UnitType
    {
      // The enum cast unboxes as well, so a missing value throws rather than yielding the enum's
      // default.
      get { return (DataGridLengthUnitType)GetProperty(UnitTypeProperty); }
      set { SetProperty(UnitTypeProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double DesiredValue
    {
      get { return (double)GetProperty(DesiredValueProperty); }
      set { SetProperty(DesiredValueProperty, value); }
    }
    [DataMemberAttribute]
    public virtual double DisplayValue
    {
      get { return (double)GetProperty(DisplayValueProperty); }
      set { SetProperty(DisplayValueProperty, value); }
    }
    /// <summary>
    /// Auto, SizeToCells and SizeToHeader use a reference cast, so a null from GetProperty passes
    /// through as null instead of throwing.
    /// </summary>
    [DataMemberAttribute]
    public virtual DataGridLength Auto
    {
      get { return (DataGridLength)GetProperty(AutoProperty); }
      set { SetProperty(AutoProperty, value); }
    }
    [DataMemberAttribute]
    public virtual DataGridLength SizeToCells
    {
      get { return (DataGridLength)GetProperty(SizeToCellsProperty); }
      set { SetProperty(SizeToCellsProperty, value); }
    }
    [DataMemberAttribute]
    public virtual DataGridLength SizeToHeader
    {
      get { return (DataGridLength)GetProperty(SizeToHeaderProperty); }
      set { SetProperty(SizeToHeaderProperty, value); }
    }
    /// <summary>
    /// Returns the Real type
    /// </summary>
    public override string GetRealType()
    {
      // Returns an assembly-qualified type name that gives the type, assembly, version, culture
      // and public key token of the WPF Toolkit type this class mirrors.
      return @"Microsoft.Windows.Controls.DataGridLength, WPFToolkit, Version=3.5.40128.1, Culture=neutral, PublicKeyToken=31bf3856ad364e35";
    }
    #region Properties
    /// <summary>
    /// Each descriptor pairs a property name with the type its getter casts to. If a property is
    /// renamed or retyped, its descriptor must change with it.
    /// </summary>
    public static AutomationProperty IsAbsoluteProperty = 
        new AutomationProperty("IsAbsolute", typeof(bool));
    public static AutomationProperty IsAutoProperty = 
        new AutomationProperty("IsAuto", typeof(bool));
    public static AutomationProperty IsStarProperty = 
        new AutomationProperty("IsStar", typeof(bool));
    public static AutomationProperty IsSizeToCellsProperty = 
        new AutomationProperty("IsSizeToCells", typeof(bool));
    public static AutomationProperty IsSizeToHeaderProperty = 
        new AutomationProperty("IsSizeToHeader", typeof(bool));
    public static AutomationProperty ValueProperty = 
        new AutomationProperty("Value", typeof(double));
    public static AutomationProperty UnitTypeProperty = 
        new AutomationProperty("UnitType", typeof(DataGridLengthUnitType));
    public static AutomationProperty DesiredValueProperty = 
        new AutomationProperty("DesiredValue", typeof(double));
    public static AutomationProperty DisplayValueProperty = 
        new AutomationProperty("DisplayValue", typeof(double));
    /// <summary>
    /// These three descriptors use this class's own type, which matches the nested DataGridLength
    /// getters.
    /// </summary>
    public static AutomationProperty AutoProperty = 
        new AutomationProperty("Auto", typeof(DataGridLength));
    public static AutomationProperty SizeToCellsProperty = 
        new AutomationProperty("SizeToCells", typeof(DataGridLength));
    public static AutomationProperty SizeToHeaderProperty = 
        new AutomationProperty("SizeToHeader", typeof(DataGridLength));
    #endregion
  }
}
