namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Provides pending change information.
    /// </summary>
    abstract class PendingChangeInfo
    {
    }
}
