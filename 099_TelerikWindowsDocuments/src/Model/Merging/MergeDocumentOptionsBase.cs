namespace Telerik.Windows.Documents.Model.Merging
{
    /// <summary>
    /// Represents the base class for containers for different merge document options.
    /// </summary>
    public abstract class MergeDocumentOptionsBase
    {
        /// <summary>
        /// Renaming source styles is the default unless the caller picks another mode.
        /// </summary>
        public MergeDocumentOptionsBase()
        {
            this.ConflictingStylesResolutionMode = ConflictingStylesResolutionMode.RenameSourceStyle;
        }

        /// <summary>
        /// Gets or sets the conflicting styles resolution mode.
        /// </summary>
        /// <value>
        /// The conflicting styles resolution mode.
        /// </value>
        public ConflictingStylesResolutionMode ConflictingStylesResolutionMode { get; set; }

        /// <summary>
        /// Decides where section breaks go in the merge fragment.
        /// </summary>
        internal InsertLocation MergeLocation { get; set; }
    }
}
