namespace ArtOfTest.WebAii.Core
{
  /// <summary>
  /// The only member is Name, so this search type is always Name.
  /// </summary>
  public enum DummySearchType
  {
    Name,
  }
}
