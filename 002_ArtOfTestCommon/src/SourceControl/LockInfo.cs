namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Provides lock information.
    /// </summary>
    abstract class LockInfo
    {
    }
}
