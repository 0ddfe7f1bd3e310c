/*
 * Empty abstract base for lock entries; only subclasses can create instances.
 */
namespace ArtOfTest.Common.SourceControl
{
    abstract public class LockInfo
    {
        protected LockInfo()
        {
        }
    }
}
