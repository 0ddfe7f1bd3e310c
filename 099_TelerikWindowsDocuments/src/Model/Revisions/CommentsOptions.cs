namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Represents the types of options that are available for the comment ranges.
    /// </summary>
    public class CommentsOptions
    {
        /// <summary>
        /// Gets or sets the comments color options.
        /// </summary>
        /// <value>The color options.</value>
        public RevisionColor ColorOptions { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentsOptions"/> class.
        /// </summary>
        public CommentsOptions()
        {
            // Comments always start with a RevisionColor built from true, so ColorOptions is never
            // null after construction.
            ColorOptions = new RevisionColor(true);
        }
    }
}
