namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Historical information about a changeset.
    /// </summary>
    public abstract class HistoryInfo
    {
    }
}
