namespace ArtOfTest.WebAii.DesktopAutomation
{
  /// <summary>
  /// Used to specify a scrolling locations.
  /// </summary>
  public enum ScrollOption
  {
    /// <summary>
    /// Top is 0, so an unset option scrolls to the top.
    /// </summary>
    Top,
    Middle,
    Bottom
  }
}
