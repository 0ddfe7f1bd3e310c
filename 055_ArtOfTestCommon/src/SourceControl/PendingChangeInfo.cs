/*
 * Abstract base for one pending change, where subclasses supply its read-only file name, its local
 * path and whether the change is a delete.
 */
namespace ArtOfTest.Common.SourceControl
{
    public abstract class PendingChangeInfo
    {
        abstract public string FileName
        {
            get;
        }
        abstract public string LocalPath
        {
            get;
        }
        abstract public bool IsDelete
        {
            get;
        }

        protected PendingChangeInfo()
        {
        }
    }
}
