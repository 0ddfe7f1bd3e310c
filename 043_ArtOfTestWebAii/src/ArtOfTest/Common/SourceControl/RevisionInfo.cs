namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Contains information about a revision in source control.
    /// </summary>
    public abstract class RevisionInfo
    {
    }
}
