namespace ArtOfTest.WebAii.Messaging.Process
{
  /// <summary>
  /// Represent time out types for the edge side ext
  /// </summary>
  public enum EdgeTimeoutType
  {
    /// <summary>
    /// Implicit timeout used for example on Element.Wait etc
    /// </summary>
    Implicit,
    /// <summary>
    /// Page load time out on Application base, Tab, ActiveTab
    /// </summary>
    PageLoad,
    /// <summary>
    /// Script time out used on Js executions
    /// </summary>
    Script,
  }
}
