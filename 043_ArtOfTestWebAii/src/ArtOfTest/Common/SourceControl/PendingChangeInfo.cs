namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Contains information about a pending change in source control.
    /// </summary>
    public abstract class PendingChangeInfo
    {
        /// <summary>
        /// Gets the full local path of the changed item.
        /// </summary>
        public virtual string LocalPath { get; protected set; }

        /// <summary>
        /// Gets whether the pending change deletes the item.
        /// </summary>
        public virtual bool IsDelete { get; protected set; }
    }
}
