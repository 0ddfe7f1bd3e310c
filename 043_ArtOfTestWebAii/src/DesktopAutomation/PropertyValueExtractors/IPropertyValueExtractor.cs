namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
  using UIA = System.Windows.Automation;

  /// <summary>
  /// Each extractor reads one named property of a desktop element and returns it as a string.
  /// </summary>
  internal interface IPropertyValueExtractor
  {
    string PropertyName
    {
      get;
    }

    /// <summary>
    /// Extract the desktop element property.
    /// </summary>
    string ExtractValue(DesktopElement element);
  }
}
