namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Contains information about a source control conflict found for a given item during an update. This
    /// wraps the underlying objects for each source control provider.
    /// </summary>
    public abstract class ConflictInfo
    {
        /// <summary>
        /// The fields are set only through protected setters, so each provider-specific subclass
        /// fills them from its own conflict object.
        /// </summary>
        private string _localPath;
        private string _remotePath;
        private ConflictReason _reason;
        private string _reasonDescription;

        /// <summary>
        /// Gets the full local path of the item that is under conflict.
        /// </summary>
        public virtual string LocalPath
        {
            get { return _localPath; }
            protected set { _localPath = value; }
        }

        /// <summary>
        /// Gets the remote path of the item that is under conflict.
        /// </summary>
        public virtual string RemotePath
        {
            get { return _remotePath; }
            protected set { _remotePath = value; }
        }

        /// <summary>
        /// Gets the reason for the conflict.
        /// </summary>
        public ConflictReason Reason
        {
            get { return _reason; }
            protected set { _reason = value; }
        }

        /// <summary>
        /// Gets the description of the reason for the conflict, as the server gives it.
        /// </summary>
        public string ReasonDescription
        {
            get { return _reasonDescription; }
            protected set { _reasonDescription = value; }
        }
    }
}
