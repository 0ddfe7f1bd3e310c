namespace Telerik.Windows.Documents.Model.Revisions
{
    /// <summary>
    /// Describes how structure revisions are decorated and colored.
    /// </summary>
    public class StructureRevisionOptions
    {
        /// <summary>
        /// Gets or sets the decoration of the revision.
        /// </summary>
        public RevisionDecoration Decoration { get; set; }

        /// <summary>
        /// Gets or sets the color options of the revision.
        /// </summary>
        public RevisionColor ColorOptions { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StructureRevisionOptions"/> class.
        /// </summary>
        public StructureRevisionOptions()
        {
            // By-author colouring by default; Decoration keeps its default until the other
            // constructor sets it.
            this.ColorOptions = RevisionColors.ByAuthor;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StructureRevisionOptions"/> class.
        /// </summary>
        /// <param name="decoration">The decoration.</param>
        public StructureRevisionOptions(RevisionDecoration decoration)
            : this()
        {
            this.Decoration = decoration;
        }
    }
}
