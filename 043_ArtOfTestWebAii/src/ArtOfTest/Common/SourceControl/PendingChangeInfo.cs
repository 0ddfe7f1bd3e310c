namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Contains information about a pending change in source control.
    /// </summary>
    public abstract class PendingChangeInfo
    {
    }
}
