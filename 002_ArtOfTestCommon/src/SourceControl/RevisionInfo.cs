namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Provides revision information.
    /// </summary>
    abstract class RevisionInfo
    {
    }
}
