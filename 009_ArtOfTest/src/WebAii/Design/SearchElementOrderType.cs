namespace ArtOfTest.Common.Design.Extensibility.Descriptors
{
    /// <summary>
    /// Whether a step searches for its element by image before the find expression: as the test's setting,
    /// always, or never.
    /// </summary>
    public enum SearchElementOrderType
    {
        ParentSetting,
        True,
        False
    }
}
