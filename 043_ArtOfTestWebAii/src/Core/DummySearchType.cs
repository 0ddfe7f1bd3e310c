namespace ArtOfTest.WebAii.Core
{
  /// <summary>
  /// The search types a DummyFindClause recognizes; an InnerText clause keeps its value.
  /// </summary>
  public enum DummySearchType
  {
    Name,
    InnerText,
  }
}
