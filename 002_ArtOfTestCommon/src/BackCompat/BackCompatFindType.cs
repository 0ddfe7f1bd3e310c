namespace ArtOfTest.Common.BackCompat
{
    /// <summary>
    /// The kinds of search of an IFindParam, value for value the same as ArtOfTest.WebAii.ObjectModel.FindType,
    /// which FindParam casts into it.
    /// </summary>
    public enum BackCompatFindType
    {
        NodeIndexPath,
        TagIndex,
        AttributesOnly,
        XPath,
        Content,
        Expression,
    }
}
