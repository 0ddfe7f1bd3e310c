namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// What a Find object searches from: the whole DOM of its browser, an element, or a test
    /// region.
    /// </summary>
    public enum FindReferenceType
    {
        Browser,
        Element,
        TestRegion,
    }
}
