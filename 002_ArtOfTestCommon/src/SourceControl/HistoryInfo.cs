namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Provides a history entry.
    /// </summary>
    abstract class HistoryInfo
    {
    }
}
