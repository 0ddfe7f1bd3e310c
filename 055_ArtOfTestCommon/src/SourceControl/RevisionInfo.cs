/*
 * Empty abstract base for revision entries; only subclasses can create instances.
 */
namespace ArtOfTest.Common.SourceControl
{
    abstract public class RevisionInfo
    {
        protected RevisionInfo()
        {
        }
	}
}
