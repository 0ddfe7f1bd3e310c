namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Contains information about a lock on an item in source control.
    /// </summary>
    public abstract class LockInfo
    {
    }
}
