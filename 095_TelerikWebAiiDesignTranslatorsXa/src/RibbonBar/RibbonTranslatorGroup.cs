namespace Telerik.WebAii.Design.Translators.Xaml.RibbonBar
{
  #region using

  using Telerik.WebAii.Design.Translators.Xaml.Common;

  #endregion //using

  /// <summary>
  /// Deriving from RadControlTranslatorGroup we are able
  /// to create and register a group of translators
  /// in one place.
  /// </summary>
  public class RibbonTranslatorGroup : RadControlTranslatorGroup
  {
    /// <summary>
    /// Gets the friendly name for this control.
    /// </summary>
    /// <value>The name of the control.</value>
    public override string ControlName
    {
      get
      {
        return "RadRibbonBar";
      }
    }

    /// <summary>
    /// Gets the icon used for identifying translation tickets
    /// that were identified using these translators. This is
    /// ideal for consistency.
    /// </summary>
    /// <value>The identify icon.</value>
    public override System.Drawing.Image IdentifyIcon
    {
      get
      {
        return Properties.Resources.RibbonBar;
      }
    }

    /// <summary>
    /// Loads the locators.
    /// </summary>
    public override void LoadLocators()
    {
      // Each translator registered here becomes available to the recorder for this control family.
      // The button translators are added after the group translator, and the plain button
      // last of all, after its radio, split and drop-down variants.
      this.Translators.Add(new RibbonBarTranslator());
      this.Translators.Add(new QuickAccessToolbarTranslator());
      this.Translators.Add(new WindowTitleTranslator());
      this.Translators.Add(new RibbonGroupTranslator());
      this.Translators.Add(new RibbonRadioButtonTranslator());
      this.Translators.Add(new RibbonSplitButtonTranslator());
      this.Translators.Add(new RibbonDropDownButtonTranslator());
      this.Translators.Add(new RibbonButtonTranslator());      
    }
  }    
}
