namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Provides conflict information.
    /// </summary>
    abstract class ConflictInfo
    {
        /// <summary>
        /// Set only by derived classes through the protected setters; the base class never assigns
        /// these fields.
        /// </summary>
        private string _localPath;
        private string _remotePath;
        private ConflictReason _reason;

        /// <summary>
        /// Gets the source control local path to the artifact with which the conflict occurred.
        /// </summary>
        /// <value>The local path from which the conflict originated.</value>
        public virtual string LocalPath
        {
            // Virtual so that a plugin can compute the path instead of storing it.
            get { return _localPath; }
            protected set { _localPath = value; }
        }

        /// <summary>
        /// Gets the source control server path to the artifact with which the conflict occurred.
        /// </summary>
        /// <value>The source control server path.</value>
        public virtual string RemotePath
        {
            get { return _remotePath; }
            protected set { _remotePath = value; }
        }

        /// <summary>
        /// Gets the <see cref="ConflictReason"/> for this object.
        /// </summary>
        /// <value>The reason for the conflict.</value>
        public ConflictReason Reason
        {
            get { return _reason; }
            protected set { _reason = value; }
        }
    }
}
