/*
 * Empty abstract base for history entries; only subclasses can create instances.
 */
namespace ArtOfTest.Common.SourceControl
{
    abstract public class HistoryInfo
    {
        protected HistoryInfo()
        {
        }
    }
}
